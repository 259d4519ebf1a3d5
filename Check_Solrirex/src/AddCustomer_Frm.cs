/*
 * One dialog both adds and edits a [User] row, chosen by the id field. A negative id means a new
 * row; any other value loads that row on Load and later updates it. Save validates the input,
 * builds an INSERT or UPDATE whose common parameters are shared, runs it, and closes only on
 * success. Database errors are shown and logged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Check_Solrirex
{
    /// <summary>
    /// Adds a user to [User], or edits the user whose ID it is given. A new user is Active = 1
    /// and Role = 1, so MainFrm lists it.
    /// </summary>
    public class AddCustomer_Frm : Form
    {
        /// <summary>
        /// The value -1 marks add mode; the parameterised constructor replaces it with the ID to
        /// edit.
        /// </summary>
        private int id = -1;
        private TextBox textBox_name, textBox_family, textBox_mobile, textBox_username, textBox_pass;
        private Button button_save, button_close;

        public AddCustomer_Frm()
        {
            InitializeComponent();
        }

        public AddCustomer_Frm(int id)
        {
            InitializeComponent();
            this.id = id;
        }

        /// <summary>
        /// Places five captioned boxes on rows 0 to 4 and the save and cancel buttons side by side
        /// on row 5, at x 250 and 20. The six-row dialog is 40 + 6 × 45 = 310 pixels high.
        /// </summary>
        private void InitializeComponent()
        {
            textBox_name = FormFields.Add(this, "textBox_name", "نام", 0);
            textBox_family = FormFields.Add(this, "textBox_family", "فامیل", 1);
            textBox_mobile = FormFields.Add(this, "textBox_mobile", "موبایل", 2);
            textBox_username = FormFields.Add(this, "textBox_username", "نام کاربری", 3);
            textBox_pass = FormFields.Add(this, "textBox_pass", "رمز عبور", 4);
            button_save = FormFields.AddButton(this, "button_save", "ذخیره", 250, 5, new EventHandler(button_save_Click));
            button_close = FormFields.AddButton(this, "button_close", "انصراف", 20, 5, new EventHandler(button_close_Click));
            FormFields.Dialog(this, "اطلاعات کاربر", 6);
            this.Load += new EventHandler(AddCustomer_Frm_Load);
        }

        private void AddCustomer_Frm_Load(object sender, EventArgs e)
        {
            // In add mode the boxes stay empty and the query is skipped.
            if (id < 0)
            {
                return;
            }
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [User] where ID = @ID";
            cmd.Parameters.AddWithValue("@ID", id);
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
                // A failed read closes the dialog, so no edit goes ahead on empty boxes.
                this.Close();
                return;
            }
            // An ID that matches no row closes the dialog with a notice.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("کاربر مورد نظر یافت نشد");
                this.Close();
                return;
            }
            textBox_name.Text = dt.Rows[0]["Name"].ToString();
            textBox_family.Text = dt.Rows[0]["Family"].ToString();
            textBox_mobile.Text = dt.Rows[0]["Mobile"].ToString();
            textBox_username.Text = dt.Rows[0]["Username"].ToString();
            textBox_pass.Text = dt.Rows[0]["Pass"].ToString();
        }

        private void button_save_Click(object sender, EventArgs e)
        {
            // Only username and password are required, and whitespace alone counts as empty. Name,
            // family and mobile may be blank and are saved as typed.
            if (textBox_username.Text.Trim() == "" || textBox_pass.Text.Trim() == "")
            {
                MessageBox.Show("لطفا نام کاربری و رمز عبور را وارد نمایید");
                return;
            }
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            if (id < 0)
            {
                cmd.CommandText = "INSERT INTO [User](Name, Family, Mobile, Pass, Username, Active, Role, CreateAT, UpdateAT) values (@Name, @Family, @Mobile, @Pass, @Username, @Active, @Role, @CreateAT, @UpdateAT)";
                cmd.Parameters.AddWithValue("@Active", 1);
                cmd.Parameters.AddWithValue("@Role", 1);
                // CreateAT is set only on insert, so an edit keeps the row's creation time while
                // UpdateAT below is refreshed on every save.
                cmd.Parameters.AddWithValue("@CreateAT", DateTime.Now);
            }
            else
            {
                cmd.CommandText = "UPDATE [User] SET [Name]=@Name, [Family]=@Family, [Mobile]=@Mobile, [Pass]=@Pass, [Username]=@Username, [UpdateAT]=@UpdateAT where ID = @ID";
                cmd.Parameters.AddWithValue("@ID", id);
            }
            // Both statements share these parameters and SqlClient matches them by name, so adding
            // them after the branch-specific ones works for either statement.
            cmd.Parameters.AddWithValue("@Name", textBox_name.Text);
            cmd.Parameters.AddWithValue("@Family", textBox_family.Text);
            cmd.Parameters.AddWithValue("@Mobile", textBox_mobile.Text);
            cmd.Parameters.AddWithValue("@Pass", textBox_pass.Text);
            cmd.Parameters.AddWithValue("@Username", textBox_username.Text);
            cmd.Parameters.AddWithValue("@UpdateAT", DateTime.Now);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException ex)
            {
                // On failure the dialog stays open with the input kept, so the user can retry.
                MessageBox.Show(ex.Message, "خطای دیتابیس");
                LogWriter.Write(ex.Message + "خطا در ذخیره اطلاعات کاربر");
                return;
            }
            MessageBox.Show("اطلاعات کاربر با موفقیت ذخیره شد");
            this.Close();
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
