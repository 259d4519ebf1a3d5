/*
 * Mirrors the subfolders of dir\DATA into the FYear table, one row per folder name with a Selected
 * flag of 1 or 0, and lets callers toggle that flag by ID and read the first selected name. Each
 * method builds its own connection from Setting.connStr and opens and closes it around every
 * single command, so nothing is held between calls. Only SqlException is caught; it is logged with
 * a fixed message and turned into false, -1 or "ERROR". The table must first be filled by
 * SolrirexFYearUpdate or TruncateAndUpdate before the ID-based methods find anything.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;

namespace Check_Solrirex
{
    static class Fyear
    {
        /// <summary>
        /// This function read FYear Folder
        /// </summary>
        public static bool SolrirexFYearUpdate(string dir)
        {
            SqlConnection conn = new SqlConnection(Setting.connStr);
            DirectoryInfo directoryInfo = new DirectoryInfo(dir + "\\DATA");
            // The folder list is read before any database work, so a missing DATA folder throws to
            // the caller instead of returning false.
            DirectoryInfo[] subdir = directoryInfo.GetDirectories();



            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [FYear]";
            DataTable dt = new DataTable();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = cmd;

            try
            {
                conn.Open();
                sda.Fill(dt);
                // Close is also called in the catch, so a failed Fill does not leave the
                // connection open.
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write(ex.Message + "خطای دیتابیس در موقع خواندن اطلاعات سال مالی");
                return false;
            }
            if (dt == null)
            {
                //true base fresh update
                if (!TruncateAndUpdate(dir))
                {
                    return false;
                }
                return true;
            }
            // An empty table is rebuilt from scratch by TruncateAndUpdate, which inserts every
            // folder with Selected = 1.
            if (dt.Rows.Count == 0)
            {
                //true base fresh update
                if (!TruncateAndUpdate(dir))
                {
                    return false;
                }
                return true;
            }
            // Each folder name is compared, case-sensitively, with the Name column of every row.
            // For example, with folders X and Y and only an X row, just Y is inserted, as
            // selected. Rows whose folder is gone are kept.
            foreach (DirectoryInfo item in subdir)
            {
                Boolean isNew = true;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (item.Name == dt.Rows[i]["Name"].ToString())
                    {
                        isNew = false;
                        break;
                    }
                }
                if (isNew == true)
                {
                    // A fresh command per insert keeps parameters from piling up on the one used
                    // before.
                    cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "INSERT INTO [FYear](Name, Selected) values (@Name, @Selected)";
                    cmd.Parameters.AddWithValue("@Name", item.Name);
                    cmd.Parameters.AddWithValue("@Selected", 1);
                    try
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                    catch (SqlException ex)
                    {
                        conn.Close();
                        LogWriter.Write(ex.Message + "خطای ارتباط با دیتابیس در زمان به روز رسانی اطلاعات سال مالی");
                        // Inserts already made stay in the table, since each one commits on its
                        // own.
                        return false;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Empties FYear and refills it with one selected row per folder. The folders are listed
        /// before the truncate, so a missing DATA folder throws before any rows are removed.
        /// </summary>
        public static bool TruncateAndUpdate(string dir)
        {
            SqlConnection conn = new SqlConnection(Setting.connStr);
            DirectoryInfo directoryInfo = new DirectoryInfo(dir + "\\DATA");
            DirectoryInfo[] subdir = directoryInfo.GetDirectories();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "TRUNCATE TABLE [FYear]";
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write("در پاک کردن اطلاعات سال مالی خطای ارتباط با دیتابیس" + ex.Message);
                return false;
            }

            // If an insert fails, the loop stops with false, leaving the table holding only the
            // folders inserted so far.
            foreach (DirectoryInfo item in subdir)
            {
                cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = "INSERT INTO [FYear](Name, Selected) values (@Name, @Selected)";
                cmd.Parameters.AddWithValue("@Name", item.Name);
                cmd.Parameters.AddWithValue("@Selected", 1);
                try
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
                catch (SqlException ex)
                {
                    conn.Close();
                    LogWriter.Write(ex.Message + "خطای ارتباط با دیتابیس در زمان به روز رسانی اطلاعات سال مالی");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the Selected value of the row with this ID, or -1 when the query fails or no row
        /// matches. The value is parsed from its text form, so it must read as an integer.
        /// </summary>
        public static Int32 ReadSelect(Int32 id)
        {
            //1 in db if selected 0 if not
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [FYear] WHERE ID = @ID";
            cmd.Parameters.AddWithValue("@ID", id);
            DataTable dt = new DataTable();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = cmd;
            try
            {
                conn.Open();
                sda.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write(ex.Message + "خطای دیتابیس در موقع خواندن اطلاعات سال مالی همون سکلتد یا دیسلکتد");
                return -1;
            }
            if (dt == null)
            {
                return -1;
            }
            if (dt.Rows.Count == 0)
            {
                return -1;
            }
            return Int32.Parse(dt.Rows[0]["Selected"].ToString());
        }


        public static bool SolrirexFyearSelect(Int32 id)
        {
            // -1 covers both a database error and an unknown ID, and no update is made in either
            // case.
            Int32 selected = ReadSelect(id);
            if (selected == -1)
            {
                //IT MEANS THAT THERE IS NOT THIS ID IN FYEAR DATABASE
                return false;
            }
            // Flips the flag: 1 becomes 0 and 0 becomes 1.
            selected = (selected + 1) % 2;


            // The read above and this update run on separate connections with no transaction, so a
            // change made in between is overwritten.
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "UPDATE [FYear] SET [Selected]=@Selected where ID = @ID";
            cmd.Parameters.AddWithValue("@ID", id);
            cmd.Parameters.AddWithValue("@Selected", selected);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write("خطای ارتباط با دیتابیس زمان به روز رسانی سال مالی" + ex.Message);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Sets Selected to 0 on every row currently at 1, one UPDATE per row. A failure stops the
        /// loop, leaving the earlier rows already cleared.
        /// </summary>
        private static bool SolrirexFyearSelectReset()
        {
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [FYear] WHERE [Selected] = @Selected";
            // The flag is passed as the string "1", which SQL Server converts to the column's
            // type.
            cmd.Parameters.AddWithValue("@Selected", "1");
            DataTable dt = new DataTable();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = cmd;
            try
            {
                conn.Open();
                sda.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write(ex.Message + "خطای دیتابیس در موقع خواندن اطلاعات سال مالی");
                return false;
            }

            if (dt.Rows.Count != 0)
            {
                for (Int32 i = 0; i < dt.Rows.Count; i++)
                {
                    Int32 id = Convert.ToInt32(dt.Rows[i]["ID"].ToString());
                    cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "UPDATE [FYear] SET [Selected]=@Selected where ID = @ID";
                    cmd.Parameters.AddWithValue("@ID", id);
                    cmd.Parameters.AddWithValue("@Selected", "0");
                    try
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                    catch (SqlException ex)
                    {
                        conn.Close();
                        LogWriter.Write("خطای ارتباط با دیتابیس زمان به روز رسانی سال مالی" + ex.Message);
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Returns the Name of the first row with Selected = 1. With no ORDER BY, the server
        /// decides which selected row comes first.
        /// </summary>
        public static String SolrirexSelectedFyear()
        {
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [FYear] WHERE [Selected] = @Selected";
            cmd.Parameters.AddWithValue("@Selected", "1");

            DataTable dt = new DataTable();
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = cmd;
            try
            {
                conn.Open();
                sda.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write(ex.Message + "خطای دیتابیس در موقع خواندن اطلاعات سال مالی");
                return "ERROR";
            }
            if (dt.Rows.Count != 0)
            {
                return dt.Rows[0]["Name"].ToString();
            }
            // The same "ERROR" text is returned both when no row is selected and when the query
            // fails.
            return "ERROR";
        }
    }
}
