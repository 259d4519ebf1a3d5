/*
 * Reads company data from the CheckDB database and sends it to the server. GetCID returns the Code
 * of the first Company row, or the text "ERROR" when the query fails or the table is empty. ADD
 * looks up one company by code, maps it to a CMYCLS and posts it as plain JSON without
 * compression. It succeeds only on a reply code of 200.
 */
using Newtonsoft.Json;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;

namespace TorveVo
{
    class CMP
    {
        public string company_id;
    }
    class CHK
    {
        public string company_id;
        public string year;
    }
    static class AddCompany
    {
        public static string GetCID()
        {
            // Unlike the yearly uploads, this always opens the fixed CheckDB catalog.
            SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SyncUser"].ConnectionString + ";Initial Catalog = CheckDB");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            cmd.CommandText = "SELECT * FROM [Company]";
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
                sqlConnection.Close();
                LogWriter.Write(err.Message + " خطای دیتابیس در اطلاعات شرکت");
                // Callers must compare the result with "ERROR", since no exception or null signals
                // a failure.
                return "ERROR";
            }
            if (dt.Rows.Count == 0)
            {
                LogWriter.Write("no company detected");
                return "ERROR";
            };


            // When there are several companies, only the first returned row is used; the query has
            // no ORDER BY, so the server decides which row that is.
            return dt.Rows[0]["Code"].ToString();
        }

        private static bool AddNewCompany(string cmpID)
        {
            SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SyncUser"].ConnectionString + ";Initial Catalog = CheckDB");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            cmd.CommandText = "SELECT * FROM [Company] WHERE Code = @c";
            cmd.Parameters.AddWithValue("@c", cmpID);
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
                sqlConnection.Close();
                LogWriter.Write(err.Message + " خطای دیتابیس در اطلاعات شرکت");
                return false;
            }
            // Unlike GetCID, this needs a row with the given code, and finding none is logged and
            // reported as false.
            if (dt.Rows.Count == 0)
            {
                LogWriter.Write("no company detected");
                return false;
            };
            CMYResultCLS cresult = new CMYResultCLS();
            
            
            // Only the first matching row is sent.
            CMYCLS cmp = new CMYCLS(dt.Rows[0]);
            
          
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.AddCompany);
                string b = JsonConvert.SerializeObject(cmp);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
                // Sends the body at once instead of waiting for an HTTP 100-Continue reply.
                httpWebRequest.ServicePoint.Expect100Continue = false;
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                    
                        streamWriter.Write(b);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        cresult = JsonConvert.DeserializeObject<CMYResultCLS>(streamReader.ReadToEnd());
                    
                    }
                }
                catch (WebException ex)
                {
                    // A failed connection, or an error HTTP status that makes GetResponse throw,
                    // is logged and reported as false.
                    LogWriter.Write(ex.Message + "هشدار در ارسال دادههای شرکت");
                    return false;
                }

            if (int.Parse(cresult.code) == 200)
                    return true;

            return false;
        }

        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmID)
        {
            return AddNewCompany(cmID);
        }
    }
}
