/*
 * Uploads the account-card rows of one year's database. It first deletes rows missing any of the
 * three account codes, reads the rest in SanadDate order and maps each row to a CardCLS. The list
 * is serialized with Json.NET, compressed by Compressor, wrapped in a CompressedData with the
 * company id and year, and posted. The reply is read into a CompressResponse, and only a code of
 * 200 counts as success. An empty table counts as success and sends no request.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;

namespace TorveVo
{
    class AddCard
    {
        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmpID, string dbyear)
        {
            return AddNewCard(cmpID, dbyear);
        }

        private static bool AddNewCard(string cmpID, string dbyear)
        {
            
            // The database name is the year with a "db_" prefix, so dbyear "7" reads from db_7.
            string dbname = "db_" + dbyear;
            // If either query fails ReadNewTableData returns null, reported as a failure.
            DataTable dt = ReadNewTableData(dbname, "tbl_Document");
            if (dt == null) return false;
            CompressResponse cresult = new CompressResponse();
            if (dt.Rows.Count != 0)
            {
                CardCLS[] Cards = new CardCLS[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The creation stamp is sent as null, and the update stamp is today's date in
                    // the machine culture's short format.
                    Cards[i] = new CardCLS(dt.Rows[i], cmpID, dbyear, null, DateTime.Now.ToShortDateString());
                    

                }
                string b = Newtonsoft.Json.JsonConvert.SerializeObject(Cards);
                b = Compressor.Compress(b);

                // The payload is serialized twice: the compressed card list becomes one string
                // field inside the outer JSON object.
                b = Newtonsoft.Json.JsonConvert.SerializeObject(new CompressedData(cmpID, dbyear, b));
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.V3AddCard);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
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
                        cresult = Newtonsoft.Json.JsonConvert.DeserializeObject<CompressResponse>(streamReader.ReadToEnd());

                    }
                }
                catch (WebException ex)
                {
                    // A failed send, or an error HTTP status that makes GetResponse throw, is
                    // logged and reported as false.
                    LogWriter.Write(ex.Message + "هشدار در ارسال اطلاعات کارت حساب");
                    return false;
                }
            }
            else
            {
                return true;
            }
            // Success rests on the code field of the reply, not on the HTTP status alone.
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }

        private static DataTable ReadNewTableData(string dbname, string tbl)
        {
            SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SyncUser"].ConnectionString + ";Initial Catalog = " + dbname);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;

            // Rows lacking a Kol, Moeen or Tafsili code are deleted from the table itself before
            // reading, so they are never sent and do not stay in the database.
            cmd.CommandText = "DELETE FROM " + tbl + " WHERE(KolCode IS NULL) OR (MoeenCode IS NULL) OR (TafsiliCode IS NULL)";

            try
            {
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
                sqlConnection.Close();
            }
            catch (SqlException err)
            {
                // An SQL failure in either step closes the connection, is logged and yields null,
                // which the caller turns into false.
                sqlConnection.Close();
                LogWriter.Write(err.Message + "دیتابیس حساب کارت");
                return null;
            }

            cmd.CommandText = "SELECT * FROM [" + tbl + "] ORDER BY SanadDate ASC";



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
                LogWriter.Write(err.Message + "دیتابیس کارت");
                return null;
            }
            return dt;
        }





    }
}
