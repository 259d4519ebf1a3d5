/*
 * Sums the Remain column of the VW_ListBed view in a named database, filtered by one, two or three
 * codes. Each method builds its own connection from the SolrirexUser connection string, with the
 * database name appended as Initial Catalog. It fills a DataTable with a parameterised query and
 * adds every non-empty Remain value as a 64-bit integer. A SqlException is logged with a fixed
 * suffix and returns 0, so callers cannot tell a failure from a zero balance.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;

namespace TorveVo
{
    static class RemainCLS
    {
        public static Int64 KRemain(int kc , string DBName)
        {
            Int64 remain = 0;

            // DBName is appended after the configured string, and when a connection string repeats
            // a keyword the last value is used, so this catalog overrides any earlier one.
            SqlConnection myConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = " + DBName);
            System.Data.SqlClient.SqlCommand sqlComm2 = new System.Data.SqlClient.SqlCommand();

            sqlComm2.Connection = myConnection;
            sqlComm2.CommandText = "SELECT * FROM [VW_ListBed] WHERE KolCode = @kolcode";

            sqlComm2.Parameters.AddWithValue("@kolcode", kc);

            DataTable dataTbl = new DataTable();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter();
            sqlAdapter.SelectCommand = sqlComm2;

            try
            {
                // The connection is open only around Fill and is closed on both the success path
                // and the SqlException path; other exception types are not caught here.
                myConnection.Open();
                sqlAdapter.Fill(dataTbl);
                myConnection.Close();
            }
            catch (SqlException e)
            {
                myConnection.Close();
                LogWriter.Write(e.Message + "مشکل در ریمین کل");
                return 0;
            }

            foreach (DataRow tbl in dataTbl.Rows)
            {
                string rr = tbl["Remain"].ToString();
                // Rows whose Remain is null are skipped because it reads as an empty string; for
                // example, values 100, null and -40 sum to 60.
                if (rr!="")
                {
                    // The text must be an integer; a value such as 12.5 makes Convert.ToInt64
                    // throw a FormatException, which is not caught.
                    remain += Convert.ToInt64(rr);
                }
                
                
            }
            return remain;
        }

        public static Int64 MRemain(int kc, int mc , string DBName)
        {
            Int64 remain = 0;

            SqlConnection myConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = " + DBName);
            System.Data.SqlClient.SqlCommand sqlComm2 = new System.Data.SqlClient.SqlCommand();

            sqlComm2.Connection = myConnection;
            // Narrows by MoeenCode as well as KolCode; the other steps match KRemain.
            sqlComm2.CommandText = "SELECT * FROM [VW_ListBed] WHERE KolCode = @kolcode and MoeenCode = @moeincode";

            sqlComm2.Parameters.AddWithValue("@kolcode", kc);
            sqlComm2.Parameters.AddWithValue("@moeincode", mc);

            DataTable dataTbl = new DataTable();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter();
            sqlAdapter.SelectCommand = sqlComm2;

            try
            {
                myConnection.Open();
                sqlAdapter.Fill(dataTbl);
                myConnection.Close();
            }
            catch (SqlException e)
            {
                myConnection.Close();
                LogWriter.Write(e.Message + "مشکل در ریمین معین");
                return 0;
            }

            foreach (DataRow tbl in dataTbl.Rows)
            {
                string rr = tbl["Remain"].ToString();
                if (rr != "")
                {
                    remain += Convert.ToInt64(rr);
                }
            }
            return remain;
        }

        public static Int64 TRemain(int kc, int mc,int tc, string DBName)
        {
            Int64 remain = 0;

            SqlConnection sqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = " + DBName);
            System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand();

            sqlComm.Connection = sqlConn;
            // Adds TafsiliCode as a third filter; the other steps match KRemain.
            sqlComm.CommandText = "SELECT * FROM [VW_ListBed] WHERE KolCode = @kolcode and MoeenCode = @moeincode and TafsiliCode = @tfc";

            sqlComm.Parameters.AddWithValue("@kolcode", kc);
            sqlComm.Parameters.AddWithValue("@moeincode", mc);
            sqlComm.Parameters.AddWithValue("@tfc", tc);


            DataTable dataTbl = new DataTable();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter();
            sqlAdapter.SelectCommand = sqlComm;
            try
            {
                sqlConn.Open();
                sqlAdapter.Fill(dataTbl);
                sqlConn.Close();
            }
            catch (SqlException e)
            {
                sqlConn.Close();
                LogWriter.Write(e.Message + "مشکل در ریمین تفضیلی");
                return 0;
            }

            foreach (DataRow tbl in dataTbl.Rows)
            {
                string rr = tbl["Remain"].ToString();
                if (rr != "")
                {
                    remain += Convert.ToInt64(rr);
                }
            }
            return remain;
        }
    }

    
}
