/*
 * Uploads the telephone rows of one fiscal-year database. New tbl_Telephone rows become PhoneCLS
 * objects, and the array is serialised, compressed, wrapped with the company ID and year, then
 * POSTed as JSON. No balance is computed. Returns true for an empty table or a body code of 200,
 * and false for a failed read or a WebException.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;

namespace TorveVo
{
    class AddTell
    {
        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmpID,string dbyear)
        {
            return AddNewTel(cmpID,dbyear);
        }

        /// <summary>
        /// The database name is built inline, so year 1400 reads db_1400.
        /// </summary>
        private static bool AddNewTel(string cmpID,string dbyear)
        {
            // Null on a read failure, which is logged there and reported as a failure.
            DataTable dt = Table.ReadNewTableData("db_"+dbyear, "tbl_Telephone");
            if (dt == null) return false;
            CompressResponse cresult = new CompressResponse();
            // An empty table returns true below without any request.
            if (dt.Rows.Count != 0)
            {
                PhoneCLS[] Phones = new PhoneCLS[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Rows are mapped as they stand and stamped with the company, the year, a null
                    // and today's culture-formatted short date.
                    Phones[i] = new PhoneCLS(dt.Rows[i], cmpID, dbyear,null, DateTime.Now.ToShortDateString());
                    
                }
                string b = Newtonsoft.Json.JsonConvert.SerializeObject(Phones);
                b = Compressor.Compress(b);

                // The compressed array travels as a string field inside a second JSON object.
                b = Newtonsoft.Json.JsonConvert.SerializeObject(new CompressedData(cmpID, dbyear, b));
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.V3AddTell);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
                // Unlike most uploads this leaves Expect100Continue at its default.
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(b);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    // Non-success HTTP statuses and connection errors throw WebException here, so
                    // the method logs the error and returns false.
                    HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        cresult = Newtonsoft.Json.JsonConvert.DeserializeObject<CompressResponse>(streamReader.ReadToEnd());

                    }
                }
                catch (WebException ex)
                {
                    LogWriter.Write(ex.Message + "هشدار در ارسال اطلاعات تلفن");
                    return false;
                }
            }
            else
            {
                return true;
            }
            // A missing or non-numeric code throws here.
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }


    }
}
