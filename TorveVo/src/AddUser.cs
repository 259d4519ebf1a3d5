/*
 * Reads every row of the User table from the CheckDB catalog, builds one UserCLS per row tagged
 * with the given company id, and posts them as one JSON array to the AddUser endpoint. The public
 * ADD passes straight to the private worker, which returns true when the reply's code is 200 or
 * the table is empty; logged database and web failures give false.
 */
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace TorveVo
{
    class AddUser
    {
        private static bool AddNewUser(string cmpID)
        {
            SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SyncUser"].ConnectionString + ";Initial Catalog = CheckDB");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            // All users are sent, with no filtering by company; each is tagged with cmpID.
            cmd.CommandText = "SELECT * FROM [User]";
            DataTable dt = new DataTable();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = cmd;
            try
            {
                sqlConnection.Open();
                sda.Fill(dt);
                sqlConnection.Close();
            }
            catch (SqlException err)
            {
                // Close is repeated here because the try's own Close is skipped when Open or Fill
                // throws.
                sqlConnection.Close();
                LogWriter.Write(err.Message + "خطای دیتابیس برای کاربران");
                return false;
            }
            // No users is reported as success with nothing sent.
            if (dt.Rows.Count == 0)
            {
                return true;
            };


            // Sized to the row count so the loop maps row i to user i; with 3 rows, Users[0] to
            // Users[2] are filled.
            UserCLS[] Users = new UserCLS[dt.Rows.Count];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Users[i] = new UserCLS(dt.Rows[i],cmpID);
            }
            // Plain JSON without compression, matching the v1 AddUser endpoint.
            string a = Newtonsoft.Json.JsonConvert.SerializeObject(Users);
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.AddUser);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";
            // Turning off Expect100Continue sends the body at once without waiting for a 100
            // Continue reply.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            CMYResultCLS cresult = new CMYResultCLS();
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {

                    streamWriter.Write(a);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                // GetResponse throws WebException on error HTTP statuses, which the catch turns
                // into false.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    cresult = Newtonsoft.Json.JsonConvert.DeserializeObject<CMYResultCLS>(streamReader.ReadToEnd());

                }
            }
            catch (WebException ex)
            {
                LogWriter.Write(ex.Message + "هشدار در ارسال دادههای کاربر");
                return false;
            }

            // int.Parse throws on a code that is not a number, so such a reply raises an exception
            // instead of returning false.
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }

        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmID)
        {
            return AddNewUser(cmID);
        }
    }
}
