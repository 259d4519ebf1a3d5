/*
 * A role record keyed by the given company id, with a fixed title, active set to "1" and null
 * timestamps.
 */
namespace TorveVo
{
    class RoleCLS
    {   public string id;
        public string title;
        public string active;
        public string created_at;
        public string updated_at;


        public RoleCLS(string CID)
        {
            id = CID;
            title = "کاربر اصلی";
            active = "1";
        }
    }
}
