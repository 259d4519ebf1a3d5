/*
 * Uploads the cheque rows of one year's database together with readable names for their accounts.
 * fillhesabdata loads the Kol, Moeen and Tafsili tables into instance fields. ADD then reads the
 * selected cheques and fills four name fields on each by looking up its codes in those tables. The
 * list is posted compressed and wrapped in a CompressedData. fillhesabdata must run first on the
 * same instance, because ReadHesab selects from the loaded tables. A reply code of 200 means
 * success, and no cheques means success with no request.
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
    class AddCheck
    {
        /// <summary>
        /// Lookup tables for the three account levels, filled by fillhesabdata and read only by
        /// ReadHesab.
        /// </summary>
        private DataTable ktable, Mtable, Ttable;

        public void fillhesabdata(string dbyear)
        {
            var dbname = "db_" + dbyear;
            ktable = Table.ReadNewTableData(dbname, "tbl_Kol");
            Mtable = Table.ReadNewTableData(dbname, "tbl_Moeen");
            Ttable = Table.ReadNewTableData(dbname, "tbl_Tafsili");
        }



        private bool AddNewCheck(string cmpID,string dbyear)
        {
            string dbname = "db_" + dbyear;
            DataTable dt = ReadNewTableData(dbname, "tbl_Check");
            if (dt == null) return false;
            CompressResponse cresult = new CompressResponse();
            if (dt.Rows.Count != 0)
            {
                CheckCLS[] Checks = new CheckCLS[dt.Rows.Count];
                
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Checks[i] = new CheckCLS(dt.Rows[i], cmpID, dbyear, null, DateTime.Now.ToShortDateString());

                    #region hesab

                    // Each cheque names four accounts (bank, VP, Taraf and Acc), each as a Kol,
                    // Moeen and Tafsili code triple, and every triple is resolved to a name the
                    // same way.
                    string k, m, t;

                    k = Checks[i].Bank_K;
                    m = Checks[i].Bank_M;
                    t = Checks[i].Bank_T;
                    Checks[i].bank_text = ReadHesab(k,m,t);

                    //VP
                    k = Checks[i].VP_K;
                    m = Checks[i].VP_M;
                    t = Checks[i].VP_T;
                    Checks[i].vp_text = ReadHesab(k, m, t);

                    //Taraf
                    k = Checks[i].Taraf_K;
                    m = Checks[i].Taraf_M;
                    t = Checks[i].Taraf_T;
                    Checks[i].taraf_text = ReadHesab(k, m, t);


                    //Acc
                    k = Checks[i].Acc_K;
                    m = Checks[i].Acc_M;
                    t = Checks[i].Acc_T;
                    Checks[i].account_text = ReadHesab(k, m, t);
                    #endregion
                }

                string b = Newtonsoft.Json.JsonConvert.SerializeObject(Checks);
                b = Compressor.Compress(b);

                b = Newtonsoft.Json.JsonConvert.SerializeObject(new CompressedData(cmpID, dbyear, b));
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(APIs.V3AddCheck);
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
                    LogWriter.Write(ex.Message + "خطا در ارسال اطلاعات چک ها");
                    return false;
                }
            }
            else
            {
                return true;
            }
            // Only a parsed reply code of 200 counts as success.
            if (int.Parse(cresult.code) == 200)
                return true;

            return false;
        }


        /// <summary>
        /// Resolves a code triple to the name of its most specific defined level. A nonzero Tafsili
        /// code is looked up with all three codes; otherwise a nonzero Moeen code is looked up with
        /// the Kol code; otherwise the Kol code is looked up alone. For kk "1", mm "12" and tt "",
        /// the Tafsili code becomes 0, so the Moeen table is queried with Code = 12 AND KolCode =
        /// 1. No match, or all codes zero, gives the fixed fallback text.
        /// </summary>
        private string ReadHesab(string kk, string mm, string tt)
        {
            // A null Kol code gives the fallback at once, while null Moeen or Tafsili codes become
            // 0 in ConvertToint.
            if (kk == null) return "تعریف نشده";
            int k = ConvertToint(kk); 
            int m = ConvertToint(mm); 
            int t = ConvertToint(tt); 
            

            if (t != 0)
            {
                // When several rows match, the first one's CName is used.
                DataRow[] drows = Ttable.Select("Code = " + t + " AND MoeenCode = " + m + " AND KolCode = " + k);
                if (drows.Length == 0)
                    return "تعریف نشده";
                else
                    return drows[0]["CName"].ToString();
            }
            if (m != 0)
            {
                DataRow[] drows = Mtable.Select("Code = " + m + " AND KolCode = " + k);
                if (drows.Length == 0)
                    return "تعریف نشده";
                else
                    return drows[0]["CName"].ToString();
            }
            if (k != 0)
            {
                DataRow[] drows = ktable.Select("Code = " + k);
                if (drows.Length == 0)
                    return "تعریف نشده";
                else
                    return drows[0]["CName"].ToString();
            }
                

            return "تعریف نشده";
        }

        /// <summary>
        /// Any parse failure, including null, empty, non-numeric or out-of-range text, yields 0,
        /// which ReadHesab treats as an absent level.
        /// </summary>
        private int ConvertToint(string x)
        {
            try
            {
                return int.Parse(x);
            }
            catch (Exception)
            {
                return 0;
            }
        }


        private DataTable ReadNewTableData(string dbname, string tbl)
        {
            SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SyncUser"].ConnectionString + ";Initial Catalog = " + dbname);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            // Selects cheques with IsActive 1 or Vos_Pas 3; the tbl argument appears only in the
            // failure log.
            cmd.CommandText = "SELECT * FROM [tbl_Check] WHERE IsActive = @is OR Vos_Pas = @vp";

            cmd.Parameters.AddWithValue("@is", 1);
            cmd.Parameters.AddWithValue("@vp", 3);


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
                // An SQL failure is logged with the database and table names and returns null,
                // which AddNewCheck reports as false.
                sqlConnection.Close();
                LogWriter.Write(err.Message + "دیتابیس " + dbname + tbl);
                return null;
            }
            return dt;
        }



        /// <summary>
        /// The upload's result: false when the read or the send failed.
        /// </summary>
        public bool ADD(string cmpID, string dbyear)
        {
            return AddNewCheck(cmpID, dbyear);
        }

    }

   
}
