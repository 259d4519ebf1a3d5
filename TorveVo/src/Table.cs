/*
 * Helpers for SQL Server table housekeeping: they check that a table exists, run a script file,
 * truncate a table, copy a table into CheckDB and read a whole table into a DataTable. They differ
 * in who owns the connection. TableExists, TruncateTable and Duplicate open and close the
 * connection passed in, Create_Table needs it already open, and both readers build their own from
 * SolrirexUser. SQL errors are logged and returned as false or null.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TorveVo
{
    public static class Table
    {
        public static bool TableExists(System.Data.SqlClient.SqlConnection conn,string database,string name)
        {
            try
            {
                conn.Open();
                // Switches database inside the same batch, doubling ] so the name stays one
                // bracketed identifier; only a count of exactly 1 means the table exists, so
                // same-named tables in two schemas give false.
                var sqlexec = new System.Data.SqlClient.SqlCommand("use [" + (database ?? "").Replace("]", "]]") + "] SELECT count(*) as Exist from INFORMATION_SCHEMA.TABLES where table_name = @name", conn);
                sqlexec.Parameters.AddWithValue("@name", name ?? "");
                if ((int)sqlexec.ExecuteScalar() == 1)
                {
                    conn.Close();
                    return true;
                }
                else
                {
                    conn.Close();
                    return false;
                }
            }
            catch
            {
                // Any exception, including a failed Open, yields false, so an unreachable server
                // looks like a missing table.
                conn.Close();
                return false;
            }
        }

        public static bool Create_Table(System.Data.SqlClient.SqlConnection conn,string Queryname)
        {
            try
            {
                // The whole file is sent as one command; only SqlException is caught, so a missing
                // or unreadable file throws to the caller.
                var sqlexec = new System.Data.SqlClient.SqlCommand(System.IO.File.ReadAllText(Queryname), conn);
                sqlexec.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LogWriter.Write(e.Message + " ساخته نشد");
                return false;
            }
            return true;
        }

        /// <summary>
        /// این متد اطلاعات یه جدول رو حذف میکنه
        /// </summary>
        public static bool TruncateTable(string tblname, System.Data.SqlClient.SqlConnection myConnection)
        {
            System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand();

            sqlComm.Connection = myConnection;
            // TRUNCATE removes every row; if a foreign key references the table, SQL Server
            // refuses it, and that error is logged and returns false.
            sqlComm.CommandText = "TRUNCATE TABLE " + tblname ;
            

            try
            {
                myConnection.Open();
                sqlComm.ExecuteNonQuery();
                myConnection.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                myConnection.Close();
                LogWriter.Write(e.Message + "خطا در حذف اطلاعات جدول " + tblname);
                return false;
            }
            return true;
        }

        /// <summary>
        /// این متد اطلاعات داخل جداول رو از سال مالی قبل از دیتابیس چک برداری میکنه
        /// </summary>
        public static bool Duplicate(string tblname, System.Data.SqlClient.SqlConnection myConnection1, string dbyear ,string maintbl)
        {
            System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand();

            sqlComm.Connection = myConnection1;
            // SELECT INTO creates CheckDB.dbo.tblname, so it fails if that table already exists;
            // for example tblname "A", dbyear "Old" and maintbl "B" copy Old.dbo.B into
            // CheckDB.dbo.A.
            sqlComm.CommandText = "Select * into CheckDB.dbo." +tblname+ " from " + dbyear + ".dbo."+maintbl;
            
            try
            {
                myConnection1.Open();
                sqlComm.ExecuteNonQuery();
                myConnection1.Close();

            }
            catch (System.Data.SqlClient.SqlException e)
            {
                myConnection1.Close();
                LogWriter.Write(e.Message + "خطا در کپی اطلاعات جدول " + dbyear + maintbl);
                return false;
            }
            return true;
        }

        public static DataTable ReadOldTableData( string tblname)
        {
            // Always reads from CheckDB, the catalog Duplicate writes into; null means a
            // SqlException occurred.
            var myConnection2 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = CheckDB");

            System.Data.SqlClient.SqlCommand sqlComm2 = new System.Data.SqlClient.SqlCommand();

            sqlComm2.Connection = myConnection2;
            sqlComm2.CommandText = "SELECT * FROM " + tblname;

            DataTable dataTbl = new DataTable();
            System.Data.SqlClient.SqlDataAdapter sqlAdapter = new System.Data.SqlClient.SqlDataAdapter();
            sqlAdapter.SelectCommand = sqlComm2;
            try
            {
                myConnection2.Open();
                sqlAdapter.Fill(dataTbl);
                myConnection2.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                myConnection2.Close();
                LogWriter.Write(e.Message + "دیتابیس " + tblname);
                return null;
            }

            return dataTbl;
        }

        public static DataTable ReadNewTableData(string dbname, string tbl)
        {
            var myConnection2 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = " + dbname);

            System.Data.SqlClient.SqlCommand sqlComm2 = new System.Data.SqlClient.SqlCommand();

            sqlComm2.Connection = myConnection2;
            // Unlike ReadOldTableData, the name is bracketed with ] doubled, so it is read as a
            // single identifier.
            sqlComm2.CommandText = "SELECT * FROM [" + (tbl ?? "").Replace("]", "]]") + "]";

            DataTable dataTbl = new DataTable();
            System.Data.SqlClient.SqlDataAdapter sqlAdapter = new System.Data.SqlClient.SqlDataAdapter();
            sqlAdapter.SelectCommand = sqlComm2;
            try
            {
                myConnection2.Open();
                sqlAdapter.Fill(dataTbl);
                myConnection2.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                myConnection2.Close();
                LogWriter.Write(e.Message + "دیتابیس " + dbname + tbl);
                return null;
            }

            return dataTbl;
        }

    }
}
