using System;
using System.Windows.Forms;

namespace Check_Solrirex
{
    /// <summary>
    /// Activation by buying in the program: makes the software code from the company name and
    /// the cellphone, opens the payment page for it, then asks the vendor whether it was paid.
    /// </summary>
    public class ActiveBySWFrm : Form
    {
        private TextBox textBox_company, textBox_mobile;
        private Button button_buy;

        public ActiveBySWFrm()
        {
            textBox_company = FormFields.Add(this, "textBox_company", "نام شرکت", 0);
            textBox_mobile = FormFields.Add(this, "textBox_mobile", "تلفن همراه", 1);
            button_buy = FormFields.AddButton(this, "button_buy", "خرید و فعال سازی", 20, 2, new EventHandler(button_buy_Click));
            FormFields.Dialog(this, "فعال سازی نرم افزار", 3);
        }

        private void button_buy_Click(object sender, EventArgs e)
        {
            if (textBox_company.Text.Trim() == "" || textBox_mobile.Text.Trim() == "")
            {
                MessageBox.Show("لطفا نام شرکت و تلفن همراه را وارد نمایید");
                return;
            }
            string swcode = new CodeGeneration().MyCodeGenerator(textBox_company.Text + textBox_mobile.Text, textBox_mobile.Text);
            PaymentFrm payment = new PaymentFrm(Activation.Payment + Uri.EscapeDataString(swcode));
            payment.ShowDialog();
            if (Activation.Verify(swcode, textBox_mobile.Text) && Activation.SaveCompany(textBox_company.Text, swcode))
            {
                this.Close();
            }
        }
    }
}
