/*
 * Reads the names of the selected fiscal years from the CheckDB database and turns each into an
 * FYearCLS carrying the given company id. It posts them as one JSON array to APIs.AddFyear and
 * reads back a CMYResultCLS. A SQL or web failure is logged and gives false. Otherwise the result
 * is true only when the reply's code parses to 200.
 */
using Newtonsoft.Json;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;

namespace TorveVo
{
    class AddFYear
    {
        private static bool AddNewFYear(string cmpID)
        {
            // The catalog is appended to the SyncUser connection string, so the read goes to
            // CheckDB.
            SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SyncUser"].ConnectionString + ";Initial Catalog = CheckDB");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            // Only years flagged Selected = 1 are uploaded; other fiscal years are skipped.
            cmd.CommandText = "SELECT [Name] FROM [FYear] WHERE Selected = @selected";
            // The name is given without the @ prefix; SqlClient still binds it to @selected.
            cmd.Parameters.AddWithValue("selected", 1);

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
                // Close is repeated here because an exception in Open or Fill skips the Close
                // inside the try.
                sqlConnection.Close();
                LogWriter.Write(err.Message + "خطای دیتابیس برای سال مالی");
                return false;
            }
            // No selected year means nothing to send, reported as success.
            if (dt.Rows.Count == 0)
            {
                return true;
            };


            // One record per selected row, and all of them carry the same company id.
            FYearCLS[] Fyears = new FYearCLS[dt.Rows.Count];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Fyears[i] = new FYearCLS(cmpID, dt.Rows[i]["Name"].ToString());
            }
            // Sent as plain JSON, not compressed or wrapped in CompressedData, to a v1 endpoint.
            string a = Newtonsoft.Json.JsonConvert.SerializeObject(Fyears);
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.AddFyear);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";
            // With Expect100Continue off, the body goes out with the headers instead of waiting
            // for a 100 Continue reply.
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

                // GetResponse throws a WebException for an error HTTP status, so such a reply is
                // logged and returns false in the catch below.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    cresult = Newtonsoft.Json.JsonConvert.DeserializeObject<CMYResultCLS>(streamReader.ReadToEnd());

                }
            }
            catch (WebException ex)
            {
                LogWriter.Write(ex.Message + "هشدار در ارسال سال مالی");
                return false;
            }

            // The code arrives as text, and this parse sits outside both catch blocks, so a null
            // or non-numeric code throws instead of returning false.
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }

        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmID)
        {
            return AddNewFYear(cmID);
        }
    }

    
}
