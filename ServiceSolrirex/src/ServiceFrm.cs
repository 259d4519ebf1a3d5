using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ServiceSolrirex
{
    /// <summary>
    /// The service's window, out of sight. It runs TorveVo.exe from the service's own folder once
    /// at start, then again every Hoursforupdate minutes of the first Company row, read again
    /// before each wait since the settings can change it.
    /// </summary>
    public class ServiceFrm : Form
    {
        private Timer timer_update;

        public ServiceFrm()
        {
            this.ShowInTaskbar = false;
            // Shown but fully transparent: Mono ticks no timer of a main form that never shows.
            this.Opacity = 0;
            this.Text = "ServiceSolrirex";
            timer_update = new Timer();
            timer_update.Tick += new EventHandler(timer_update_Tick);
            RunUpdate();
        }

        private void timer_update_Tick(object sender, EventArgs e)
        {
            RunUpdate();
        }

        private void RunUpdate()
        {
            timer_update.Stop();
            string exefile = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "TorveVo.exe");
            try
            {
                Process.Start(exefile);
                LogWriter.Write("اجرای بروزرسانی اطلاعات");
            }
            catch (Exception ex)
            {
                LogWriter.Write(ex.Message + " خطا در اجرای بروزرسانی اطلاعات " + exefile);
            }
            timer_update.Interval = ReadMinutes() * 60000;
            timer_update.Start();
        }

        /// <summary>
        /// The wait in minutes from the first Company row; 120 when it is empty or can't be read,
        /// as the settings form shows it.
        /// </summary>
        private int ReadMinutes()
        {
            SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = CheckDB");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT [Hoursforupdate] FROM [Company]";
            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            try
            {
                conn.Open();
                da.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                LogWriter.Write(ex.Message + "خطای دیتابیس");
                return 120;
            }
            if (dt.Rows.Count == 0 || dt.Rows[0]["Hoursforupdate"].ToString() == "")
            {
                return 120;
            }
            return int.Parse(dt.Rows[0]["Hoursforupdate"].ToString());
        }
    }
}
