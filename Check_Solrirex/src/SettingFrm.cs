/*
 * Lets the user view and change two settings kept in the first row of the [Company] table: the
 * update interval shown in textBox_hours and the Solrirex install folder. On load the form reads
 * that row and fills the interval. If no stored folder with a DATA subfolder is found, it tries
 * the standard Program Files locations and stores the first one that qualifies. Each handler that
 * writes opens a SqlConnection from checkConnection, re-reads [Company] to get the row's ID, and
 * runs a parameterized UPDATE against that ID. Choosing a folder by hand also replaces every
 * [FYear] row with one unselected row per subfolder of DATA.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;

namespace Check_Solrirex
{
    public partial class SettingFrm : Form
    {
        /// <summary>
        /// Set once, when the class's static fields initialize; every query in this form connects
        /// with this string.
        /// </summary>
        private static readonly string checkConnection = Setting.connStr;

        public SettingFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each top-level control gets the 12-point font, and the children of groupBox1 set no font
        /// of their own, so they take groupBox1's. textBox_hours and button_passChange get their
        /// own sizes after the data load, so those later lines win over the loop.
        /// </summary>
        private void SettingFrm_Load(object sender, EventArgs e)
        {
            foreach (Control item in Controls)
            {
                item.Font = new Font("Benyamin", 12F);
            }
            load_data_from_database();
            textBox_hours.Font = new Font("Benyamin", 18F);
            button_passChange.Font = new Font("Benyamin", 10F);
        }

        /// <summary>
        /// Only Rows[0] of [Company] is used. A SqlException shows its message and closes the form,
        /// and an empty table exits the whole application before any control is filled.
        /// </summary>
        private void load_data_from_database()
        {
            SqlConnection conn = new SqlConnection(checkConnection);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [Company]";

            DataTable tbl = new DataTable();
            SqlDataAdapter adap = new SqlDataAdapter();
            adap.SelectCommand = cmd;
            try
            {
                conn.Open();
                adap.Fill(tbl);
                conn.Close();
            }
            catch (SqlException sqlerr)
            {
                MessageBox.Show(sqlerr.Message, "خطای دیتابیس");
                Close();
                return;
            }
            if (tbl.Rows.Count == 0)
            {
                MessageBox.Show("مشکل در قفل نرم افزاری");
                Application.Exit();
                return;
            }

            // A NULL or empty Hoursforupdate gives "" from ToString, so the box falls back to 120.
            if (tbl.Rows[0]["Hoursforupdate"].ToString() != "")
            {
                textBox_hours.Text = tbl.Rows[0]["Hoursforupdate"].ToString();
            }
            else
            {
                textBox_hours.Text = "120";
            }

           
                // A stored folder counts as found only if its DATA subfolder exists, so a stored
                // "D:\Solrirex" is checked as "D:\Solrirex\DATA". When that exists, nothing
                // changes and label_Situation keeps its designer text. When it is missing or
                // nothing is stored, the prompt text is set and Check_defult_path may replace it.
                if (tbl.Rows[0]["Directory"].ToString() != "")
                {
                    DirectoryInfo dirInfo;
                    dirInfo = new DirectoryInfo(tbl.Rows[0]["Directory"].ToString() + "\\DATA");
                    if (!dirInfo.Exists)
                    {
                        label_Situation.Text = "محل نصب نرم افزار پارسیان را مشخص نمایید ";
                        Check_defult_path();
                        return ;
                    }
                }
                else
                {
                    label_Situation.Text = " محل نصب نرم افزار پارسیان را مشخص نمایید";
                    Check_defult_path();
                }
        }

        /// <summary>
        /// The x86 location is tried first, so when both Program Files folders have a Solrirex\DATA
        /// subfolder, the x86 one is stored. If neither exists, the method returns without touching
        /// the database and the label keeps the prompt its caller set.
        /// </summary>
        private void Check_defult_path()
        {
            string path_64 = "C:\\Program Files\\Solrirex";
            string path_32 = "C:\\Program Files (x86)\\Solrirex";

            string tempPath = string.Empty;
            if (path_32.Contains("Solrirex") && Directory.Exists(path_32+"\\DATA"))
            {
                tempPath = path_32;
            }
            else if (path_64.Contains("Solrirex") && Directory.Exists(path_64 + "\\DATA"))
            {
                tempPath = path_64;
            }
            else
            {
                return;
            }

            SqlConnection conn = new SqlConnection(checkConnection);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [Company]";

            DataTable tbl = new DataTable();
            SqlDataAdapter adap = new SqlDataAdapter();
            adap.SelectCommand = cmd;
            try
            {
                conn.Open();
                adap.Fill(tbl);
                conn.Close();
            }
            catch (SqlException sqlerr)
            {
                MessageBox.Show(sqlerr.Message, "خطای دیتابیس");
                Close();
                return;
            }
            if (tbl.Rows.Count == 0)
            {
                MessageBox.Show("مشکل در قفل نرم افزاری");
                Application.Exit();
                return;
            }
            // The update targets the first row's ID, the same row load_data_from_database read the
            // folder from.
            int id = int.Parse(tbl.Rows[0]["ID"].ToString());

            // The connection object the select closed is reopened here for the update.
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "UPDATE [Company] SET [Directory] = @d where [ID] = @id";
            command.Parameters.AddWithValue("@id", id);
            command.Parameters.AddWithValue("@d", tempPath);
            
            try
            {
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException)
            {
                MessageBox.Show("خطای ارتباط با دیتابیس");
                return;
            }
            // The label is changed and Fyear.SolrirexFYearUpdate is called only after the folder
            // update succeeds. A failed update returns before both.
            label_Situation.Text = "متصل به پارسیان";
                Fyear.SolrirexFYearUpdate(tempPath);
        }

        /// <summary>
        /// Performs the same read-then-update as Save_Time: the box's text, parsed as an int, goes
        /// into Hoursforupdate of the first [Company] row.
        /// </summary>
        private void button_save_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(checkConnection);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [Company]";

            DataTable tbl = new DataTable();
            SqlDataAdapter adap = new SqlDataAdapter();
            adap.SelectCommand = cmd;
            try
            {
                conn.Open();
                adap.Fill(tbl);
                conn.Close();
            }
            catch (SqlException sqlerr)
            {
                MessageBox.Show(sqlerr.Message, "خطای دیتابیس");
                Close();
                return;
            }
            if (tbl.Rows.Count == 0)
            {
                MessageBox.Show("مشکل در قفل نرم افزاری");
                Application.Exit();
                return;
            }
            int id = int.Parse(tbl.Rows[0]["ID"].ToString());

            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "UPDATE [Company] SET [Hoursforupdate] = @h where [ID] = @id";
            command.Parameters.AddWithValue("@id", id);
            // textBox_hours is read-only, so its text comes only from the load or from the plus
            // and minus handlers.
            command.Parameters.AddWithValue("@h", int.Parse(textBox_hours.Text));

            try
            {
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException)
            {
                MessageBox.Show("خطای ارتباط با دیتابیس");
                return;
            }
        }

        /// <summary>
        /// Called by button_ok_Click. A failed update only shows a message, so the caller still
        /// goes on to close the form.
        /// </summary>
        private void Save_Time()
        {
            SqlConnection conn = new SqlConnection(checkConnection);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [Company]";

            DataTable tbl = new DataTable();
            SqlDataAdapter adap = new SqlDataAdapter();
            adap.SelectCommand = cmd;
            try
            {
                conn.Open();
                adap.Fill(tbl);
                conn.Close();
            }
            catch (SqlException sqlerr)
            {
                MessageBox.Show(sqlerr.Message, "خطای دیتابیس");
                Close();
                return;
            }
            if (tbl.Rows.Count == 0)
            {
                MessageBox.Show("مشکل در قفل نرم افزاری");
                Application.Exit();
                return;
            }
            int id = int.Parse(tbl.Rows[0]["ID"].ToString());

            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "UPDATE [Company] SET [Hoursforupdate] = @h where [ID] = @id";
            command.Parameters.AddWithValue("@id", id);
            command.Parameters.AddWithValue("@h", int.Parse(textBox_hours.Text));

            try
            {
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException)
            {
                MessageBox.Show("خطای ارتباط با دیتابیس");
            }
        }

        /// <summary>
        /// The chosen path must contain "Solrirex" (case-sensitive) and have a DATA subfolder. Then
        /// the folder is stored, and [FYear] is rebuilt from the subfolders of DATA.
        /// </summary>
        private void button_selectdirectory_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog_year.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowserDialog_year.SelectedPath;
                if (!path.Contains("Solrirex"))
                {
                    MessageBox.Show("مسیر انتخاب شده صحیح نیست");
                    return ;
                }
                // For a chosen "D:\Solrirex", the folder that must exist is "D:\Solrirex\DATA",
                // and it is also the folder whose subfolders become [FYear] rows.
                string check_dir = path + "\\DATA";
                if (!Directory.Exists(check_dir)) {
                    MessageBox.Show("مسیر انتخاب شده صحیح نیست");
                    return ;
                }
                
                    SqlConnection conn = new SqlConnection(checkConnection);
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT * FROM [Company]";

                    DataTable tbl = new DataTable();
                    SqlDataAdapter adap = new SqlDataAdapter();
                    adap.SelectCommand = cmd;
                    try
                    {
                        conn.Open();
                        adap.Fill(tbl);
                        conn.Close();
                    }
                    catch (SqlException sqlerr)
                    {
                        MessageBox.Show(sqlerr.Message, "خطای دیتابیس");
                        Close();
                        return;
                    }
                    if (tbl.Rows.Count == 0)
                    {
                        MessageBox.Show("مشکل در قفل نرم افزاری");
                        Application.Exit();
                        return;
                    }
                    int id = int.Parse(tbl.Rows[0]["ID"].ToString());

                    SqlCommand command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandText = "UPDATE [Company] SET [Directory] = @d where [ID] = @id";
                    command.Parameters.AddWithValue("@id", id);
                    command.Parameters.AddWithValue("@d", path);

                    try
                    {
                        conn.Open();
                        command.ExecuteNonQuery();
                        conn.Close();
                    }
                    catch (SqlException)
                    {
                        MessageBox.Show("خطای ارتباط با دیتابیس");
                        return;
                    }
                    // Reached only after Directory is stored. A failure in the [FYear] rebuild
                    // below therefore leaves the new folder saved and the label showing the
                    // connected text.
                    label_Situation.Text = "متصل به پارسیان";

                    // Subfolders are listed before anything is deleted, and only each folder's own
                    // name, not its full path, is inserted.
                    DirectoryInfo info = new DirectoryInfo(check_dir);
                    DirectoryInfo[] folders = info.GetDirectories();

                    SqlCommand deleteCommand = new SqlCommand();
                    deleteCommand.Connection = conn;
                    // All [FYear] rows are cleared first. If this delete fails, the method returns
                    // and the old rows stay.
                    deleteCommand.CommandText = "DELETE FROM [FYear]";

                    try
                    {
                        conn.Open();
                        deleteCommand.ExecuteNonQuery();
                        conn.Close();
                    }
                    catch (SqlException)
                    {
                        MessageBox.Show("خطای ارتباط با دیتابیس");
                        return;
                    }
                    // Inserts one row per subfolder, each with Selected = 0, so no year is marked
                    // selected after a rebuild. For example, DATA holding subfolders A and B
                    // yields rows (A, 0) and (B, 0). A failed insert stops the loop, leaving only
                    // the rows inserted before it.
                    foreach (var item in folders)
                    {
                        SqlCommand insertCommand = new SqlCommand();
                        insertCommand.Connection = conn;
                        insertCommand.CommandText = "INSERT INTO [FYear](Name, Selected) values (@Name, @Selected)";
                        insertCommand.Parameters.AddWithValue("@Name", item.Name);
                        insertCommand.Parameters.AddWithValue("@Selected", 0);
                       

                        try
                        {
                            conn.Open();
                            insertCommand.ExecuteNonQuery();
                            conn.Close();
                        }
                        catch (SqlException sqlerr)
                        {
                            MessageBox.Show(sqlerr.Message, "خطای ارتباط با دیتابیس");
                            break;
                        }
                    }
            }
        }
        /// <summary>
        /// The dialog is modal.
        /// </summary>
        private void button_passChange_Click(object sender, EventArgs e)
        {
            Changepass_Frm frm = new Changepass_Frm();
            frm.ShowDialog();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Save_Time writes the interval first, then the form closes.
            Save_Time();
            this.Close();
        }

        /// <summary>
        /// The designer wires this to pictureBox_Minus. It steps down by 60, and the stop is an
        /// equality check against 60, so from 120 one click gives 60 and further clicks leave 60.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            int time = int.Parse(textBox_hours.Text);
            if (time == 60)
            {
                return;
            }
            time -= 60;
            textBox_hours.Text = time.ToString();
        }

        /// <summary>
        /// Steps up by 60 with no upper limit, so 120 becomes 180. The value is saved only when
        /// button_ok is pressed.
        /// </summary>
        private void pictureBox_Plus_Click(object sender, EventArgs e)
        {
            int time = int.Parse(textBox_hours.Text);
            time += 60;
            textBox_hours.Text = time.ToString();
        }

        /// <summary>
        /// Opens SelectFYearFrm modally, so this form waits until it closes.
        /// </summary>
        private void button_FyearSelection_Click(object sender, EventArgs e)
        {
            SelectFYearFrm frm = new SelectFYearFrm();
            frm.ShowDialog();
        }
    }
}
