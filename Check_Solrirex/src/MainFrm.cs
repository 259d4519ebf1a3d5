/*
 * Main window that lists active users from the [User] table in a read-only grid and opens the add,
 * edit and settings dialogs. It also starts and stops an external ServiceSolrirex process. On load
 * it reads the first [Company] row to decide whether first-run setup is needed and to set the
 * window title, and it exits the application if that table is empty. The service button's text
 * doubles as its state: the click handler compares it against the started and stoped fields, and a
 * 5-second timer rewrites it from the live process list. Each database call builds its own
 * SqlConnection from Setting.connStr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace Check_Solrirex
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Text shown while no service process runs. button_service_Click starts the service only
        /// when the button text equals this exact string, so it must stay identical to the designer
        /// text of button_service.
        /// </summary>
        private string started = "شروع سرویس";
        /// <summary>
        /// Text shown while the service runs; a click while the button carries this text looks for
        /// the process and kills it.
        /// </summary>
        private string stoped = "توقف سرویس";
        
        public MainFrm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Escape, Insert and Delete are handled only when no modifier is held, so Ctrl+Delete or
        /// Shift+Insert fall through to base.ProcessDialogKey. Returning true marks the key as
        /// consumed, so the grid never sees it. Insert and Delete go through PerformClick, so the
        /// same row checks and confirmation apply as for a mouse click.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            if (ModifierKeys == Keys.None && keyData == Keys.Insert)
            {
                button_new.PerformClick();
                return true;
            }
            if (ModifierKeys == Keys.None && keyData == Keys.Delete)
            {
                button_delete.PerformClick();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Returns true when the first [Company] row has an empty Directory value and false when it
        /// has one. For example, an empty Directory gives true, and MainFrm_Load then opens
        /// SettingFrm. An empty table ends the process through Environment.Exit. A SqlException
        /// shows the message, closes the form and reports true.
        /// </summary>
        private bool IsFirstTime()
        {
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
                adapter.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                MessageBox.Show(ex.Message, "خطای دیتابیس");
                LogWriter.Write(ex.Message + "خطای دیتابیس");
                this.Close();
                return true;
            }
            //اگر سطر فاقد اطلاعات باشد 
            if(dt.Rows.Count==0)
            {
                MessageBox.Show("مشکل در قفل نرم افزاری");
                LogWriter.Write("مشکل در قفل نرم افزاری");
                System.Environment.Exit(0);
                return false;
            }
            // ToString on a DBNull value gives an empty string, so a NULL Directory also counts as
            // unset.
            if (dt.Rows[0]["Directory"].ToString()!="")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The order matters here: first-run setup runs before the timer is enabled, the grid is
        /// filled before its columns are renamed, and the title is read last.
        /// </summary>
        private void MainFrm_Load(object sender, EventArgs e)
        {
            if (IsFirstTime())
            {
                SettingFrm sframe = new SettingFrm();
                sframe.ShowDialog();
                // Called with null arguments, which the handler never reads. It starts the service
                // because the button still carries its designer start text at this point.
                button_service_Click(null, null);
            }
            // Replaces the designer fonts of every top-level control, the grid included, with size
            // 14; the emergency button is set back to 11 just after.
            foreach (Control control in this.Controls)
            {
                control.Font = new Font("Benyamin", 14, FontStyle.Regular);
            }
            button_emergenysend.Font = new Font("Benyamin", 11, FontStyle.Regular);
            timer_process_running.Enabled = true;
            // The button stays disabled until the first timer tick, 5000 ms later, sets its text
            // from the service's actual state. Its designer text is the start text, which the
            // first-run call above relies on.
            button_service.Enabled = false;
            load_data();
            // These indexes follow the column order of SELECT * on [User]. Column 0 holds the ID
            // that edit and delete read, so it must stay first even while hidden. A failed read
            // (logged by load_data) leaves the grid without columns.
            if (USerDGV.Columns.Count != 0)
            {
                USerDGV.Columns[0].HeaderText = "ای دی";
                USerDGV.Columns[0].Visible = false;
                USerDGV.Columns[1].HeaderText = "نام";
                USerDGV.Columns[2].HeaderText = "فامیل";
                USerDGV.Columns[3].HeaderText = "موبایل";
                USerDGV.Columns[4].Visible = false;
                USerDGV.Columns[5].HeaderText = "نام کاربری";
                USerDGV.Columns[6].Visible = false;
                USerDGV.Columns[7].Visible = false;
                USerDGV.Columns[8].Visible = false;
                USerDGV.Columns[9].Visible = false;
            }

            formtextfil();
        }
        // عنوان فرم
        private void formtextfil()
        {
            // Sets the window title from the Name column of the first [Company] row. A
            // SqlException is only logged, and the designer title stays. An empty table exits the
            // application, as in IsFirstTime.
            try
            {
                SqlConnection conn = new SqlConnection(Setting.connStr);
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = "SELECT * FROM [Company]";
                
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                conn.Open();
                adapter.Fill(dt);
                conn.Close();
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("قفل نرم افزاری دچار مشکل شده است");
                    LogWriter.Write("قفل نرم افزاری دچار مشکل شده است");
                    System.Environment.Exit(0);
                    return;
                }
                this.Text = dt.Rows[0]["Name"].ToString();
            }
            catch (SqlException ex)
            {
                LogWriter.Write("خطا در خواندن اسم شرکت" + ex.Message);
            }
        }
        // بارگزاری دیتا در گرید ویو
        private void load_data()
        {
            // Binds the grid to a new DataTable on every call, so changes made in the dialogs
            // appear after each reload. On a SqlException the grid keeps its previous data source,
            // and the error is only logged.
            try
            {
                SqlConnection conn = new SqlConnection(Setting.connStr);
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = "SELECT * FROM [User] where Active =@active";
                // Only rows with Active = 1 are listed; other rows stay in the table but never
                // show here.
                cmd.Parameters.AddWithValue("@active", 1);

                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;

                conn.Open();
                adapter.Fill(dt);
                conn.Close();
                USerDGV.DataSource = dt;

            }
            catch (SqlException ex)
            {
                LogWriter.Write("خطا در بارگزاری اطلاعات گرید ویو" + ex.Message);
            }
        }
        // دکمه حذف
        private void button_delete_Click(object sender, EventArgs e)
        {
           
            // With FullRowSelect and MultiSelect off, at most one row can be selected; zero
            // occurs, for example, when the grid is empty.
            if (USerDGV.SelectedRows.Count <=0)
            {
                MessageBox.Show("لطفا یک ردیف را به صورت کامل انتخاب نمایید");
                return;
            }
            if (MessageBox.Show("آیا مایل به حذف اطلاعات هستید", "هشدار", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The ID is read from the hidden column 0 of the current row and passed as a
                // parameter to the DELETE.
                int id = int.Parse(USerDGV.CurrentRow.Cells[0].Value.ToString());

                SqlConnection conn = new SqlConnection(Setting.connStr);
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = "DELETE FROM [User] where ID = @ID";

                cmd.Parameters.AddWithValue("@ID", id);
                try
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();

                    conn.Close();
                }
                catch (SqlException ex)
                {
                    // On a failed delete, the method returns before the success message and the
                    // grid reload.
                    conn.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                MessageBox.Show("کاربر مورد نظر با موفقیت حذف شد");
                // Reloads so that the deleted row disappears from the grid.
                load_data();
            }
            else
            {
                return;
            }
        }
        private void button_edite_Click(object sender, EventArgs e)
        {
            // Any exception in this block, such as a null cell or a non-numeric ID rejected by
            // int.Parse, is reported with the same select-a-row message.
            try
            {
                if (USerDGV.SelectedRows.Count<=0)
                {
                    MessageBox.Show("لطفا یک ردیف را به صورت کامل انتخاب نمایید");
                    return;
                }
                int id = int.Parse(USerDGV.CurrentRow.Cells[0].Value.ToString());
                if (id < 0)
                {
                    MessageBox.Show("لطفا یک ردیف را انتخاب نمایید");
                    return;
                }
                // The dialog receives the ID through its constructor; button_new_Click uses the
                // parameterless constructor for a new record.
                AddCustomer_Frm cframe = new AddCustomer_Frm(id);
                cframe.ShowDialog();
                // The grid reloads after the modal dialog closes, whether or not anything was
                // saved.
                load_data();
            }
            catch (Exception)
            {
                MessageBox.Show("لطفا یک ردیف را به صورت کامل انتخاب نمایید");
                return;
            }
        }
        private void button_new_Click(object sender, EventArgs e)
        {
            AddCustomer_Frm aframe = new AddCustomer_Frm();
            aframe.ShowDialog();
            // The grid reloads after the modal dialog closes so that a newly added user appears.
            load_data();
        }
        private void button_setting_Click(object sender, EventArgs e)
        {
            SettingFrm sframe = new SettingFrm();
            sframe.ShowDialog();
        }

        /// <summary>
        /// Runs every 5000 ms and matches any process named ServiceSolrirex, whoever started it.
        /// The label therefore corrects itself when the service starts or stops outside this form.
        /// </summary>
        private void timer_process_running_Tick(object sender, EventArgs e)
        {
            // GetProcessesByName takes the process name without the .exe extension.
            if (Process.GetProcessesByName("ServiceSolrirex").Length!=0)
            {
                button_service.Enabled = true;
                button_service.Text = stoped;
                Image img = global::Check_Solrirex.Properties.Resources.ResourceManager.GetObject("stopservice") as Image;
                // This runs every 5 seconds, so each replaced image is disposed instead of being
                // left for the garbage collector.
                button_service.Image?.Dispose();
                button_service.Image = img;

            }
            else
            {
                button_service.Enabled = true;
                button_service.Text = started;
                Image img = global::Check_Solrirex.Properties.Resources.ResourceManager.GetObject("startservice") as Image;
                button_service.Image?.Dispose();
                button_service.Image = img;
            }
        }
        //ذخیره محل سرویس در دیتابیس
        private void save_servicelocation_todB(string location)
        {
            
                //تعیین سطر کمپانی
                SqlConnection connCompany = new SqlConnection(Setting.connStr);
                // Writes the service folder into ServicePath of the first [Company] row, which it
                // finds by that row's ID. The same connection object serves both the read and the
                // update; it is closed in between and reopened. A read failure closes the form and
                // skips the update. An update failure is only shown and logged.
                SqlCommand cmdC = new SqlCommand();
                cmdC.Connection = connCompany;
                cmdC.CommandText = "SELECT * FROM [Company]";
                DataTable dtC = new DataTable();
                SqlDataAdapter adapterC = new SqlDataAdapter();
                adapterC.SelectCommand = cmdC;

                try
                {
                    connCompany.Open();
                    adapterC.Fill(dtC);
                    connCompany.Close();
                }
                catch (SqlException ex)
                {
                    connCompany.Close();
                    MessageBox.Show(ex.Message, "خطای دیتابیس");
                    LogWriter.Write(ex.Message + "خطای دیتابیس");
                    this.Close();
                    return;
                }
                //اگر سطر فاقد اطلاعات باشد 
                if (dtC.Rows.Count == 0)
                {
                    MessageBox.Show("مشکل در قفل نرم افزاری");
                    LogWriter.Write("مشکل در قفل نرم افزاری");
                    System.Environment.Exit(0);
                    return;
                }
                // If int.Parse throws here, the exception reaches the catch in
                // button_service_Click, which shows and logs it.
                int cmid = int.Parse(dtC.Rows[0]["ID"].ToString());
                //ثبت آدرس سرویس در دیتابیس
                SqlCommand setCommand = new SqlCommand();
                setCommand.Connection = connCompany;
                setCommand.CommandText = "UPDATE [Company] SET [ServicePath] = @c where [ID] = @id";
                setCommand.Parameters.AddWithValue("@id", cmid);
                setCommand.Parameters.AddWithValue("@c", location);

                try
                {
                    connCompany.Open();
                    setCommand.ExecuteNonQuery();
                    connCompany.Close();
                }
                catch (SqlException)
                {
                    connCompany.Close();
                    MessageBox.Show("خطای ارتباط با دیتابیس");
                    LogWriter.Write("خطای ارتباط با دیتابیس");
                }
        }

        //اجرای سرویس
        private void button_service_Click(object sender, EventArgs e)
        {
            // The button text is the state: the service starts only when the text equals started
            // and stops only when it equals stoped. Any other text does nothing.
            if (button_service.Text == started)
            {
                try
                {
                    // The path is built from the current working directory. For example, C:\App
                    // gives C:\App\Service\ServiceSolrirex.exe, and the folder with its trailing
                    // backslash, C:\App\Service\, is what gets saved.
                    string startpath = System.IO.Directory.GetCurrentDirectory() + "\\Service\\";
                    Process.Start(startpath + "ServiceSolrirex.exe");
                    Image img = global::Check_Solrirex.Properties.Resources.ResourceManager.GetObject("stopservice") as Image;
                    // The label flips at once rather than waiting for the timer. If Process.Start
                    // throws, none of these steps run and no path is saved.
                    button_service.Image = img;
                    button_service.Text = stoped;
                    save_servicelocation_todB(startpath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    LogWriter.Write(ex.Message);
                }
            }
            else if(button_service.Text == stoped)
            {
                
                try
                {
                    Process[] catchprocesses = Process.GetProcessesByName("ServiceSolrirex");
                    if ( catchprocesses.Length != 0)
                    {
                        // Only the first matching process is killed. If several are running, the
                        // next timer tick still finds one and shows the stop text again.
                        catchprocesses[0].Kill();
                        
                        button_service.Text = started;
                        Image img = global::Check_Solrirex.Properties.Resources.ResourceManager.GetObject("startservice") as Image;
                        button_service.Image = img;
                    }
                    else
                    {
                        // No process was found, so it has already exited. The text stays at stoped
                        // here, and the next timer tick switches it to started.
                        button_service.Text = stoped;
                        Image img = global::Check_Solrirex.Properties.Resources.ResourceManager.GetObject("stopservice") as Image;
                        button_service.Image = img;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    LogWriter.Write(ex.Message);
                }
            }
        }
        //ارسال اضطراری سند
        private void button_emergenysend_Click(object sender, EventArgs e)
        {
            // The button is disabled while launching and re-enabled on both paths. Process.Start
            // returns without waiting for TorveVo.exe to finish, so the button becomes usable
            // again almost at once.
            button_emergenysend.Enabled = false;
            try
            {
                string exefile = System.IO.Directory.GetCurrentDirectory() + "\\Service\\" + "TorveVo.exe";
                Process.Start(exefile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                button_emergenysend.Enabled = true;
                return;
            }
            button_emergenysend.Enabled = true;
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
