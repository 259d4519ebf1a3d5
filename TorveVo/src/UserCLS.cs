/*
 * Maps one user DataRow to a string record, attaching the caller's company id and turning the
 * creation and update times into an unpadded text form.
 */
using System;

namespace TorveVo
{
    class UserCLS
    {
        public string id;
        public string name;
        public string family;
        public string cellphone;
        public string username;
        public string password;
        public string status ;
        public string role_id;
        public string company_id ;
        public string created_at;
        public string updated_at;

        public UserCLS(System.Data.DataRow tbl,string CID)
        {
            id = tbl["ID"].ToString();
            // Empty Name, Family and Mobile stay empty strings rather than null, unlike the
            // timestamps below.
            name = (tbl["Name"].ToString()=="" ? "" : tbl["Name"].ToString()) ;
            family = (tbl["Family"].ToString() == "" ? "" : tbl["Family"].ToString());
            cellphone = (tbl["Mobile"].ToString() == "" ? "" : tbl["Mobile"].ToString());
            username = tbl["Username"].ToString();
            status = tbl["Active"].ToString();
            password = tbl["Pass"].ToString();
            role_id = tbl["Role"].ToString();
            // Empty CreateAT or UpdateAT gives null; other text goes through DateTime.Parse under
            // the current culture, which throws on text it cannot parse.
            created_at = (tbl["CreateAT"].ToString() == "" ? null: TimeToString(DateTime.Parse( tbl["CreateAT"].ToString())));
            updated_at = (tbl["UpdateAT"].ToString() == "" ? null : TimeToString(DateTime.Parse(tbl["UpdateAT"].ToString())));
            company_id = CID;
        }

        private string TimeToString(DateTime x)
        {
            // No field is zero-padded: month 3, day 5 and time 09:07:03 produce "-3-5 9:7:3" after
            // the year.
            return x.Year + "-" + x.Month + "-" + x.Day + " " + x.Hour + ":"+x.Minute+":"+x.Second; 
        }
    }
}
