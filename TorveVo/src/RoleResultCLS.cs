/*
 * Holds a reply's message, status and role id, all as text.
 */
namespace TorveVo
{
    class RoleResultCLS
    {
       public string  msg;
       public string status;
       public string role_id;
    }
}
