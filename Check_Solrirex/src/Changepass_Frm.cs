/*
 * Reads the [Login] table and checks the typed current password against the first row's Password.
 * It then checks that the new password and its repeat agree, and updates that row by its ID
 * through the same connection object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Check_Solrirex
{
    /// <summary>
    /// Changes [Login].Password of the first Login row when the current password matches and the
    /// new one is typed twice alike.
    /// </summary>
    public class Changepass_Frm : Form
    {
        private TextBox textBox_current, textBox_new, textBox_repeat;
        private Button button_ok;

        public Changepass_Frm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            textBox_current = FormFields.Add(this, "textBox_current", "رمز عبور فعلی", 0);
            textBox_new = FormFields.Add(this, "textBox_new", "رمز عبور جدید", 1);
            textBox_repeat = FormFields.Add(this, "textBox_repeat", "تکرار رمز عبور", 2);
            textBox_current.PasswordChar = textBox_new.PasswordChar = textBox_repeat.PasswordChar = '*';
            button_ok = FormFields.AddButton(this, "button_ok", "تایید", 20, 3, new EventHandler(button_ok_Click));
            FormFields.Dialog(this, "تغییر رمز", 4);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Every Login row is read, but only row 0 is checked and updated.
            cmd.CommandText = "SELECT * FROM [Login]";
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
                MessageBox.Show(ex.Message, "خطای دیتابیس");
                LogWriter.Write(ex.Message + "خطای دیتابیس");
                return;
            }
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("اطلاعات ورود به نرم افزار یافت نشد");
                return;
            }
            // The comparison is exact and untrimmed, so a stored empty password matches an empty
            // box.
            if (dt.Rows[0]["Password"].ToString() != textBox_current.Text)
            {
                MessageBox.Show("رمز عبور فعلی صحیح نیست");
                return;
            }
            // Only equality is checked, so an empty new password typed empty twice is accepted.
            if (textBox_new.Text != textBox_repeat.Text)
            {
                MessageBox.Show("رمز عبور جدید با تکرار آن یکسان نیست");
                return;
            }
            SqlCommand update = new SqlCommand();
            // The connection that was closed after the read is reopened for the update.
            update.Connection = conn;
            update.CommandText = "UPDATE [Login] SET [Password] = @pass where [ID] = @id";
            // The ID is read from row 0 as text and parsed, so the column must hold an integer.
            update.Parameters.AddWithValue("@id", int.Parse(dt.Rows[0]["ID"].ToString()));
            update.Parameters.AddWithValue("@pass", textBox_new.Text);
            try
            {
                conn.Open();
                update.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException)
            {
                MessageBox.Show("خطای ارتباط با دیتابیس");
                return;
            }
            MessageBox.Show("رمز عبور با موفقیت تغییر کرد");
            this.Close();
        }
    }
}
