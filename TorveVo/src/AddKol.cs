/*
 * Uploads the Kol account rows of one year's database, each with a Remain value from
 * RemainCLS.KRemain. The rows go as a compressed list wrapped in a CompressedData, the same send
 * path the card and cheque uploads use. An empty table counts as success and sends no request.
 * After a send, only a reply code of 200 counts as success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace TorveVo
{
    class AddKol
    {
        
        private static bool AddNewKol(string cmpID,string dbyear)
        {
            string dbname = "db_" + dbyear;
            // A failed read returns null, which is logged there and reported as a failure.
            DataTable dt = Table.ReadNewTableData(dbname,"tbl_Kol");
            if (dt == null) return false;
            CompressResponse cresult = new CompressResponse();
            if (dt.Rows.Count != 0)
            { 
                KolCLS[] Kols = new KolCLS[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The creation stamp is null, and the update stamp is today's short date.
                    Kols[i] = new KolCLS(dt.Rows[i], cmpID,dbyear,null, DateTime.Now.ToShortDateString());
                    // The first column must hold an integer code, because Convert.ToInt32 throws
                    // on other text and nothing here catches that. For a first column of "3",
                    // KRemain is asked for code 3 in the year's database.
                    Kols[i].Remain = RemainCLS.KRemain(Convert.ToInt32(dt.Rows[i][0].ToString()),dbname).ToString();
                    
                }
                string b = Newtonsoft.Json.JsonConvert.SerializeObject(Kols);
                b = Compressor.Compress(b);

                b = Newtonsoft.Json.JsonConvert.SerializeObject(new CompressedData(cmpID, dbyear, b));
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.V3AddKol);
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
                        cresult = Newtonsoft.Json.JsonConvert.DeserializeObject<CompressResponse>(streamReader.ReadToEnd());

                    }
                }
                catch (WebException ex)
                {
                    // Send failures and error HTTP statuses are logged and reported as false.
                    LogWriter.Write(ex.Message + "هشدار در ارسال اطلاعات حساب کل");
                    return false;
                }
            }
            

            else
            {
               return true;
            }
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }


        


        



        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmpID, string dbyear)
        {
            return AddNewKol(cmpID, dbyear);
        }
    }
}
