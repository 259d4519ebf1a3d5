/*
 * Runs SQL Server housekeeping on a connection the caller has already opened. It can check whether
 * a table exists in a named database, run a table-creation script read from a file, and drop the
 * CheckDB database together with its .mdf and .ldf files in the working directory. Every method
 * turns any exception into a false result, and only Create_Table logs it.
 */
using System.Data.SqlClient;
using System.IO;

namespace Check_Solrirex
{
    class DbCheck
    {
        /// <summary>
        /// This function determine whether the table is created or not
        /// </summary>
        /// <param name="conn"> MSSQLSERVER connection object</param>
        /// <param name="database"> Database name</param>
        /// <param name="name">Table name</param>
        /// <returns>true if table already created false if not</returns>
        public bool TableExists(SqlConnection conn, string database, string name)
        {
            try
            {
                // The database name is bracket-quoted with any ] doubled, and null becomes empty.
                // The USE also switches the connection's current database for any later commands
                // run on it.
                string exists = "use [" + (database ?? string.Empty).Replace("]", "]]") + "] " + "SELECT count(*) as Exist from INFORMATION_SCHEMA.TABLES where table_name = @name";
                SqlCommand sql = new SqlCommand(exists, conn);
                sql.Parameters.AddWithValue("@name", name ?? string.Empty);
                // Only a count of exactly 1 counts as existing, so a name matched in two schemas
                // returns false.
                int count = (int)sql.ExecuteScalar();
                if (count == 1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                // A failed query, such as on a closed connection or an unknown database, reads as
                // the table not existing.
                return false;
            }
        }


        /// <summary>
        /// This function creates the Database tables based on created query Sqls
        /// </summary>
        /// <param name="conn"> MSSQLSERVER connection object </param>
        /// <param name="database"> In current version it is rudundant </param>
        /// <param name="Queryname"> Sql code for creating table </param>
        /// <returns> true if creates table false if not </returns>
        public bool Create_Table(SqlConnection conn, string database, string Queryname)
        {

            try
            {
                // Queryname is a file path whose whole contents run as one command; the database
                // argument is not used.
                string Query = File.ReadAllText(Queryname);
                SqlCommand qr = new SqlCommand(Query, conn);
                qr.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                LogWriter.Write(e.Message + " ساخته نشد");
                return false;
            }
            return true;
        }


        /// <summary>
        /// This function drops and deletes Database
        /// </summary>
        /// <param name="conn"> MSSQLSERVER connection obj</param>
        /// <param name="database">In current version it is rudundant</param>
        /// <returns> true if drops table, false if not </returns>
        public bool DropDatabase(SqlConnection conn, string database)
        {
            try
            {
                // The session switches to master first because SQL Server will not drop the
                // database the session is using. The name is fixed, and the database argument is
                // ignored.
                string drop = "use master " + "DROP DATABASE [CheckDB]";
                SqlCommand sql = new SqlCommand(drop, conn);
                sql.ExecuteNonQuery();

                // The files are deleted only after the drop succeeds; if the drop throws, they
                // stay and false is returned.
                if (File.Exists(Directory.GetCurrentDirectory() + "\\CheckDB.mdf"))
                {
                    File.Delete(Directory.GetCurrentDirectory() + "\\CheckDB.mdf");
                }
                if (File.Exists(Directory.GetCurrentDirectory() + "\\CheckDB_log.ldf"))
                {
                    File.Delete(Directory.GetCurrentDirectory() + "\\CheckDB_log.ldf");
                }

            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Deletes the same two files without touching the server. If a file is still in use,
        /// File.Delete throws and the result is false.
        /// </summary>
        public bool Delete_DBfile()
        {
            try
            {
                if (File.Exists(Directory.GetCurrentDirectory() + "\\CheckDB.mdf"))
                {
                    File.Delete(Directory.GetCurrentDirectory() + "\\CheckDB.mdf");
                }
                if (File.Exists(Directory.GetCurrentDirectory() + "\\CheckDB_log.ldf"))
                {
                    File.Delete(Directory.GetCurrentDirectory() + "\\CheckDB_log.ldf");
                }
            }
            catch
            {
                return false;
            }
            return true;

        }
    }
}
