/*
 * Appends timestamped messages to SELog.txt in a folder whose path comes from the ServicePath
 * column of the Company table in the CheckDB database. Write and CreateLogFile both call
 * get_location, so every log write first runs a database query. File errors are swallowed
 * silently, while database problems show a message box.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace ServiceSolrirex
{
   public static class LogWriter
    {
        public static void CreateLogFile()
        {
            String path = get_location();
            path += @"\SELog.txt";
            // Any exception from creating the file is ignored, so logging never throws to the
            // caller.
            try
            {
                if(!File.Exists(path))
                {
                    File.CreateText(path).Close();
                }
            }catch(Exception){}
        }

        public static void Write(string msg)
        {
            try
            {
                String path = get_location() + @"\SELog.txt";
                if (!File.Exists(path))
                {
                    // CreateLogFile calls get_location again, so a missing file costs a second
                    // query.
                    CreateLogFile();
                }
                // Each entry is the message, three spaces, the local long time and a newline, with
                // no date.
                msg += "   "+DateTime.Now.ToLongTimeString() + Environment.NewLine;
                System.IO.StreamWriter file = new System.IO.StreamWriter(path, true);
                file.Write(msg);
                file.Flush();
                file.Close();
            }
            catch(Exception){}
        }
        static System.String get_location()
        {
            // Adds an Initial Catalog setting to the configured SolrirexUser connection string.
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString +
                ";Initial Catalog = CheckDB");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.CommandText = "SELECT [ServicePath] FROM [Company]";
            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            try
            {
                con.Open();
                da.Fill(dt);
                con.Close();
            }
            catch (SqlException exc)
            {
                con.Close();
                MessageBox.Show(exc.Message, "خطای دیتابیس");
                // When "" is returned, the caller's path becomes just "\SELog.txt", which is
                // relative to the current drive's root.
                return "";
            }
            if (dt.Rows.Count != 0)
            {
                // Only the first row is read.
                if(dt.Rows[0]["ServicePath"].ToString()!="")
                return dt.Rows[0]["ServicePath"].ToString();
                else
                {
                    MessageBox.Show("عدم شناسایی قفل نرم افزاری");
                    // An empty ServicePath ends the whole process after the message box.
                    System.Environment.Exit(0);
                    return "";
                }
            }
            else
                MessageBox.Show("خطا در برقرار اتصال به دیتابیس");
            return "";
            
        }
    }
}
