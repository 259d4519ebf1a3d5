/*
 * Starts the program after making sure only one copy runs and that the CheckDB database on the
 * configured SQL Server exists and has its tables. Over one connection from the SolrirexUser
 * connection string it asks for the database id. When there is none, it creates the database files
 * in the working directory, runs four table scripts through DbCheck.Create_Table and adds one
 * Login row. It then checks the Company, FYear, Login and User tables: a missing Company table
 * drops the whole database, and any other missing table is recreated. Last, it reads Company
 * through Setting.connStr and opens one of two forms, depending on whether any rows came back.
 */
namespace Check_Solrirex
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using System.Data;
    using System.IO;

    internal static class Program
    {
        /// <summary>
        /// Most failures below show a message, write it through LogWriter and return, so Main ends
        /// without opening any form.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // The list includes the current process, so a count above one means another process
            // with the same name is already running.
            if (Process.GetProcessesByName("Check_Solrirex").Length > 1)
            {
                MessageBox.Show("یک نسخه از این نرم افزار در حال اجرا می باشد");
                Application.Exit();
                return;
            }

            // One DbCheck instance serves every create, drop and table-existence call below, all
            // against the same open connection.
            DbCheck dbCheck = new DbCheck();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SqlConnection checkAccessingDatabase = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString);
            try
            {
                // If the connection cannot open, the server's message is shown and startup stops
                // before anything else has run.
                checkAccessingDatabase.Open();
            }
            catch (SqlException e)
            {
                MessageBox.Show(e.Message, "باز کردن اتصال به کلیت دیتابیس");
                Application.Exit();
                return;
            }
            // db_id yields NULL when no database has that name, and ExecuteScalar returns that as
            // DBNull.Value. The first call only tests that the query runs at all; the check below
            // runs it again to read the result.
            var queryDatabaseId = new SqlCommand("SELECT db_id('CheckDB')", checkAccessingDatabase);
            try
            {
                queryDatabaseId.ExecuteScalar();
            }
            catch (Exception)
            {
                MessageBox.Show("جق الخالق");
                return;
            }
            if (queryDatabaseId.ExecuteScalar() == DBNull.Value)
            {
                try
                {
                    try
                    {
                        dbCheck.Delete_DBfile();
                        // Doubling single quotes keeps a path with an apostrophe, such as
                        // C:\it's\app, valid inside the N'...' literals of the CREATE DATABASE
                        // text.
                        string currentDirectory = Directory.GetCurrentDirectory().Replace("'", "''");
                        // The data file starts at 4096KB and grows by 1024KB with no cap. The log
                        // starts at 1024KB and grows by 10% up to 2048GB. Both files go in the
                        // process's current directory, which need not be the executable's folder.
                        new SqlCommand("CREATE DATABASE [CheckDB] ON  PRIMARY ( NAME = N'CheckDB', FILENAME = N'" + currentDirectory + "\\CheckDB.mdf' , SIZE = 4096KB , MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB ) LOG ON  ( NAME = N'CheckDB_log', FILENAME = N'" + currentDirectory + "\\CheckDB_log.ldf' , SIZE = 1024KB , MAXSIZE = 2048GB , FILEGROWTH = 10%)", checkAccessingDatabase).ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        MessageBox.Show(ex.Message);
                        MessageBox.Show("پایگاه داده های اصلی ساخته نشد");
                        LogWriter.Write(ex.Message + "پایگاه داده اصلی ساخته نشد");
                        return;
                    }
                    MessageBox.Show("پایگاه داده های اصلی ساخته شد");
                    // Company is built first, and it is the only table whose failure drops
                    // CheckDB, so the next start finds no database id and repeats the whole
                    // creation path.
                    if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_Company.txt"))
                    {
                        MessageBox.Show("پایگاه داده شرکت ساخته نشد");
                        LogWriter.Write("پایگاه داده شرکت ساخته نشد");
                        if (!dbCheck.DropDatabase(checkAccessingDatabase, "CheckDB"))
                        {
                            MessageBox.Show("خطا در حذف پایگاه داده");
                            LogWriter.Write("خطا در حذف پایگاه داده");
                            return;
                        }
                        MessageBox.Show("نرم افزار بسته خواهد شد، مجددا نرم افزار را اجرا نمایید و کلید نرم افزار خود را وارد نمایید");

                        return;
                    }
                    // A failure for Login, User or Fyear returns without dropping the database; on
                    // the next start, the table-existence checks below recreate whichever of those
                    // tables is missing.
                    if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_Login.txt"))
                    {
                        MessageBox.Show("پایگاه داده اندروید ساخته نشد");
                        LogWriter.Write("پایگاه داده اندروید ساخته نشد");
                        return;
                    }
                    if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_User.txt"))
                    {
                        MessageBox.Show("پایگاه داده کاربران ساخته نشد");
                        LogWriter.Write("پایگاه داده کاربران ساخته نشد");
                        return;
                    }
                    if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_Fyear.txt"))
                    {
                        MessageBox.Show("پایگاه داده سال مالی ساخته نشد");
                        LogWriter.Write("پایگاه داده سال مالی ساخته نشد");
                        return;
                    }

                    MessageBox.Show("پایگاه داده با موفقیت ساخته شد");

                    try
                    {
                        // Adds one Login row with Active and Role both set to 1, passing the
                        // values as parameters rather than in the SQL text. A failure here is
                        // shown and logged, but startup continues.
                        var insertQuery = "insert into [Login](Password,Active,Role) values(@pass,@active,@role)";
                        var inscmd = new SqlCommand
                        {
                            Connection = checkAccessingDatabase,
                            CommandText = insertQuery
                        };
                        inscmd.Parameters.AddWithValue("@pass", "");
                        inscmd.Parameters.AddWithValue("@active", 1);
                        inscmd.Parameters.AddWithValue("@role", 1);
                        inscmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        MessageBox.Show(ex.Message);
                        LogWriter.Write(ex.Message + "مشکل پایگاه داده");
                    }

                }
                catch (SqlException ex)
                {
                    // Catches SqlExceptions raised in the creation path outside the inner handlers
                    // and stops startup.
                    MessageBox.Show(ex.Message);
                    LogWriter.Write(ex.Message + "مشکل پایگاه داده");
                    return;
                }

            }

            // These checks run on every start, including right after creation. A missing Company
            // table drops the whole database and exits, so the next run rebuilds it from scratch.
            if (!dbCheck.TableExists(checkAccessingDatabase, "CheckDB", "Company"))
            {
                MessageBox.Show("اطلاعات شرکت در پایگاه داده دچار مشکل شده است، نرم افزار به تنظیمات کارخانه برمیگردد");
                LogWriter.Write("اطلاعات شرکت در پایگاه داده دچار مشکل شده است، نرم افزار به تنظیمات کارخانه برمیگردد");


                if (!dbCheck.DropDatabase(checkAccessingDatabase, "CheckDB"))
                {
                    MessageBox.Show("خطا در حذف پایگاه داده");
                    LogWriter.Write("خطا در حذف پایگاه داده");
                    return;
                }
                MessageBox.Show("نرم افزار بسته خواهد شد، مجددا نرم افزار را اجرا نمایید و کلید نرم افزار خود را وارد نمایید");
                LogWriter.Write("نرم افزار بسته خواهد شد، مجددا نرم افزار را اجرا نمایید و کلید نرم افزار خود را وارد نمایید");
                return;
            }
            // FYear, Login and User are each recreated on their own if missing, and startup
            // continues.
            if (!dbCheck.TableExists(checkAccessingDatabase, "CheckDB", "FYear"))
            {

                MessageBox.Show("اطلاعات سال مالی دچار مشکل شده است، تنظیمات مجدد انجام می شود");
                LogWriter.Write("اطلاعات سال مالی دچار مشکل شده است، تنظیمات مجدد انجام می شود");
                if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_Fyear.txt"))
                {
                    MessageBox.Show("پایگاه داده سال مالی ساخته نشد");
                    LogWriter.Write("پایگاه داده سال مالی ساخته نشد");
                    return;
                }
                
            }
            // Repairs run in the order FYear, Login, User, and a failed recreation returns before
            // the later tables are checked.
            if (!dbCheck.TableExists(checkAccessingDatabase, "CheckDB", "Login"))
            {
                MessageBox.Show("اطلاعات ورود به نرم افزار دچار مشکل شده است، اطلاعات در حال بازنشانی است");
                LogWriter.Write("اطلاعات ورود به نرم افزار دچار مشکل شده است، اطلاعات در حال بازنشانی است");
                if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_Login.txt"))
                {
                    MessageBox.Show("پایگاه داده اندروید ساخته نشد");
                    LogWriter.Write("پایگاه داده اندروید ساخته نشد");
                    return;
                }
            }
            if (!dbCheck.TableExists(checkAccessingDatabase, "CheckDB", "User"))
            {
                MessageBox.Show("اطلاعات کاربری نرم افزار اندروید دچار مشکل شده است، اطلاعات در حال بازنشانی است");
                LogWriter.Write("اطلاعات کاربری نرم افزار اندروید دچار مشکل شده است، اطلاعات در حال بازنشانی است");
                if (!dbCheck.Create_Table(checkAccessingDatabase, "CheckDB", "Create_User.txt"))
                {
                    MessageBox.Show("پایگاه داده کاربران ساخته نشد");
                    LogWriter.Write("پایگاه داده کاربران ساخته نشد");
                    return;
                }
            }

            // The setup connection is closed here. The Company read uses its own connection, built
            // from Setting.connStr rather than the SolrirexUser string.
            checkAccessingDatabase.Close();
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [Company]";
            DataTable dt = new DataTable();
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = cmd;
            try
            {
                conn.Open();
                // Fill copies every Company row into dt. The connection is closed on both the
                // success path and the SqlException path.
                adapter.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                MessageBox.Show("خطا در ارتباط با دیتابیس، لطفا با پشتیبانی تماس بگیرید");
                LogWriter.Write(ex.Message + "خطای دیتابیس");
                return;
            }
            // With no Company rows, SelectFrm opens; with one or more rows, splashscreen opens.
            // Both are shown modally with ShowDialog, so Main, and with it the process, ends when
            // that dialog closes.
            if (dt.Rows.Count == 0)
            {
                SelectFrm ActivePage = new SelectFrm();
                ActivePage.ShowDialog();
            }
            else
            {
                splashscreen form = new splashscreen();
                form.ShowDialog();
            }
        }
    }
}
