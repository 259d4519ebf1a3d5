/*
 * Holds a reply's message, status and user id as text.
 */
namespace TorveVo
{
    class UserResultCLS
    {
        public string msg;
        public string status;
        public string user_id;
    }
}
