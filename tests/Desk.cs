using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the modal windows the code opens: every message box is recorded and answered Yes
    /// (OK where there is no Yes), and each other form is handed once to the test's callback.
    /// </summary>
    public sealed class Modal : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        private readonly Func<Form, Action> onForm;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Modal(Func<Form, Action> onForm = null)
        {
            this.onForm = onForm;
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Visible || !seen.Add(f)) continue;
                Action act;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    act = () => f.DialogResult = DialogResult.Yes;
                }
                else act = onForm?.Invoke(f);
                if (act != null) f.BeginInvoke(act);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public static class Desk
    {
        public static readonly string Root = FindRoot();
        public static readonly string Install = Path.Combine(Root, "install");
        /// <summary>Where the web stand-in that run.sh starts keeps what it received.</summary>
        public static readonly string Web = Path.Combine(Root, "data", "web");

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Solrirex.sln"))) dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>The records of the newest batch the web stand-in stored for this company, year and endpoint.</summary>
        public static Newtonsoft.Json.Linq.JArray Received(string company, string year, string endpoint)
        {
            string dir = Path.Combine(Web, company, year);
            var last = Directory.Exists(dir) ? Directory.GetFiles(dir, endpoint + ".*.json").OrderBy(f => int.Parse(Path.GetFileName(f).Split('.')[1])).LastOrDefault() : null;
            return last == null ? null : Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(last));
        }

        /// <summary>How many batches the web stand-in stored for this company, year and endpoint.</summary>
        public static int Batches(string company, string year, string endpoint)
        {
            string dir = Path.Combine(Web, company, year);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, endpoint + ".*.json").Length : 0;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises Click the way a mouse click does, for buttons and picture boxes alike.</summary>
        public static void Click(Control root, string name)
        {
            var c = root.Controls.Find(name, true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static void Pump(Func<bool> until, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs the program's own Main in this process, in the install folder.</summary>
        public static void RunMain(Assembly program)
        {
            Directory.SetCurrentDirectory(Install);
            program.EntryPoint.Invoke(null, program.EntryPoint.GetParameters().Length == 0 ? null : new object[] { new string[0] });
        }
    }

    public static class Db
    {
        public const string Master = "Data Source=.;Integrated Security=false;User ID=test;Password=test";
        public const string Check = "Data Source=.;Initial Catalog=CheckDB;Integrated Security=false;User ID=test;Password=test";
        public static readonly string LogDir = Path.Combine(Path.GetTempPath(), "solrirex-log");

        static SqlCommand Command(SqlConnection conn, string sql, object[] args)
        {
            var cmd = new SqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        public static void Exec(string cs, string sql, params object[] args)
        {
            using (var conn = new SqlConnection(cs)) { conn.Open(); Command(conn, sql, args).ExecuteNonQuery(); }
        }

        public static object Scalar(string cs, string sql, params object[] args)
        {
            using (var conn = new SqlConnection(cs)) { conn.Open(); return Command(conn, sql, args).ExecuteScalar(); }
        }

        public static DataTable Rows(string cs, string sql, params object[] args)
        {
            var dt = new DataTable();
            using (var conn = new SqlConnection(cs)) new SqlDataAdapter(Command(conn, sql, args)).Fill(dt);
            return dt;
        }

        public static void Drop(string name)
        {
            if (Scalar(Master, "SELECT db_id('" + name + "')") != DBNull.Value) Exec(Master, "DROP DATABASE [" + name + "]");
        }

        /// <summary>
        /// A CheckDB as Program leaves it, from the shipped table scripts, with an activated
        /// Company row whose ServicePath is set, since LogWriter ends the process without one.
        /// </summary>
        public static void Fresh(string directory = "", string servicePath = null)
        {
            SqlConnection.ClearAllPools();
            Drop("CheckDB");
            Exec(Master, "CREATE DATABASE [CheckDB]");
            foreach (var script in new[] { "Company", "Login", "User", "Fyear" })
                Exec(Master, File.ReadAllText(Path.Combine(Desk.Install, "Create_" + script + ".txt")));
            Exec(Check, "INSERT INTO [Login](Password, Active, Role) values (@p0, 1, 1)", "");
            Directory.CreateDirectory(LogDir);
            Exec(Check, "INSERT INTO [Company](Name, Code, Directory, Hoursforupdate, ServicePath) values (@p0, @p1, @p2, 120, @p3)",
                "شرکت آزمون", "CMP-1", directory, servicePath ?? LogDir);
        }

        /// <summary>A folder of the accounting program: a path with "Solrirex" in it and DATA\year subfolders.</summary>
        public static string Accounting(params string[] years)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Solrirex-" + Guid.NewGuid().ToString("N"));
            foreach (var y in years) Directory.CreateDirectory(Path.Combine(dir, "DATA", y));
            Directory.CreateDirectory(Path.Combine(dir, "DATA"));
            return dir;
        }
    }
}
