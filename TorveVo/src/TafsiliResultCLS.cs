/*
 * Holds a reply's message, status and check id as text.
 */
namespace TorveVo
{
    class TafsiliResultCLS
    {
        public string msg;
        public string status;
        public string check_id;
    }
}
