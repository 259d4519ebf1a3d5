/*
 * Collects a company name, a key and a cellphone in a three-row dialog. On the button, it asks
 * Activation to verify the key against the cellphone and then to save the company with that key,
 * closing only when both succeed.
 */
using System;
using System.Windows.Forms;

namespace Check_Solrirex
{
    /// <summary>
    /// Activation with a key bought on the vendor's site: the vendor verifies the key and the
    /// cellphone before the Company row is written.
    /// </summary>
    public class ActiveByWebFrm : Form
    {
        private TextBox textBox_company, textBox_key, textBox_mobile;
        private Button button_active;

        public ActiveByWebFrm()
        {
            textBox_company = FormFields.Add(this, "textBox_company", "نام شرکت", 0);
            textBox_key = FormFields.Add(this, "textBox_key", "کلید فعال سازی", 1);
            textBox_mobile = FormFields.Add(this, "textBox_mobile", "تلفن همراه", 2);
            button_active = FormFields.AddButton(this, "button_active", "فعال سازی", 20, 3, new EventHandler(button_active_Click));
            FormFields.Dialog(this, "فعال سازی با کلید", 4);
        }

        private void button_active_Click(object sender, EventArgs e)
        {
            if (textBox_company.Text.Trim() == "" || textBox_key.Text.Trim() == "" || textBox_mobile.Text.Trim() == "")
            {
                MessageBox.Show("لطفا نام شرکت، کلید و تلفن همراه را وارد نمایید");
                return;
            }
            // The && makes SaveCompany run only after Verify returns true, and on either false the
            // dialog stays open. Only the key is trimmed; the company and cellphone go through as
            // typed.
            if (Activation.Verify(textBox_key.Text.Trim(), textBox_mobile.Text) && Activation.SaveCompany(textBox_company.Text, textBox_key.Text.Trim()))
            {
                this.Close();
            }
        }
    }
}
