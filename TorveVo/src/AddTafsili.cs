/*
 * Uploads the tafsili accounts of one fiscal-year database. New tbl_Tafsili rows become TafsiliCLS
 * objects carrying a RemainCLS.TRemain balance. The array is serialised, compressed, wrapped with
 * the company ID and year, and POSTed as JSON. An empty table gives true without a request; a
 * failed read, a WebException or a body code other than 200 gives false.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;

namespace TorveVo
{
    class AddTafsili
    {
        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public static bool ADD(string cmpID, string dbyear)
        {
            return AddNewTafsili(cmpID, dbyear);
        }
        private static bool AddNewTafsili(string cmpID, string dbyear)
        {
            // For dbyear 1399 the database is db_1399, and the same name goes to the balance
            // query.
            string dbname = "db_" + dbyear;
            // Null on a read failure, which is logged there and reported as a failure.
            DataTable dt = Table.ReadNewTableData(dbname, "tbl_Tafsili");
            if (dt == null) return false;
            CompressResponse cresult = new CompressResponse();
            if (dt.Rows.Count != 0)
            {
                TafsiliCLS[] Tafsilis= new TafsiliCLS[dt.Rows.Count];


                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The last two arguments are a null and today's date as a short date string
                    // formatted by the current culture.
                    Tafsilis[i] = new TafsiliCLS(dt.Rows[i], cmpID, dbyear, null, DateTime.Now.ToShortDateString());
                    // Columns 0 to 2 are assumed to be the tafsili's own three codes in the order
                    // TRemain takes them; a reordered table gives wrong balances or a conversion
                    // error.
                    Tafsilis[i].Remain = RemainCLS.TRemain(Convert.ToInt32(dt.Rows[i][0].ToString()),
                        Convert.ToInt32(dt.Rows[i][1].ToString()), Convert.ToInt32(dt.Rows[i][2].ToString()), dbname).ToString();

                }
                string b = Newtonsoft.Json.JsonConvert.SerializeObject(Tafsilis);
                b = Compressor.Compress(b);

                // The JSON array is compressed and then carried as a string inside the
                // CompressedData JSON.
                b = Newtonsoft.Json.JsonConvert.SerializeObject(new CompressedData(cmpID, dbyear, b));
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.V3AddTafsili);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
                httpWebRequest.ServicePoint.Expect100Continue = false;
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(b);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    // Transport errors and non-success HTTP statuses raise WebException here; the
                    // catch logs a warning and returns false.
                    HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        cresult = Newtonsoft.Json.JsonConvert.DeserializeObject<CompressResponse>(streamReader.ReadToEnd());

                    }
                }
                catch (WebException ex)
                {
                    LogWriter.Write(ex.Message + "هشدار در ارسال اطلاعات حساب تفضیلی");
                    return false;
                }
            }
            else
            {
                return true;
            }
            // int.Parse needs the body to carry a numeric code, and only 200 counts as accepted.
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }
    }
}
