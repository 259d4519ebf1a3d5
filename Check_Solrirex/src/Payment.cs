/*
 * A payment dialog that hands a purchase URL to the shell, then lets the user finish or cancel;
 * neither path checks the payment itself. Two plain classes follow, each holding
 * payment-verification values in public string fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Diagnostics;

namespace Check_Solrirex
{
    public partial class PaymentFrm : Form
    {
        string URL;
        /// <summary>
        /// Makes the window fixed-size with no minimize or maximize box, overriding the designer
        /// settings. The url is kept for button_buy_Click.
        /// </summary>
        public PaymentFrm(string url)
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.URL = url;
        }
        private void PaymentFrm_Load(object sender, EventArgs e)
        {
            label1.Text = "هزینه خرید فعال سازی نرم افزار\nبیست هزار تومان\nمی باشد\nجهت ادامه خرید، بر روی کلید خرید کلیک کنید";
        }
        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The buy button is disabled so the page opens once. The finish button, disabled in the
        /// designer, becomes clickable, and the panel turns green to mark the next step.
        /// Process.Start receives the URL itself, so opening it depends on shell execution.
        /// </summary>
        private void button_buy_Click(object sender, EventArgs e)
        {
            button_buy.Enabled = false;
            Process.Start(URL);
            button_end.Enabled = true;
            panel1.BackColor = Color.Green;
            label1.Text = "پس از پایان موفقیت امیز پرداخت\n" +
                "بر روی دکمه تایید نهایی کلیک کنید\n" +
                "در صورت بروز مشکل در فرایند پرداخت\n" +
                "صفحه راببندید و دوباره تلاش کنید";
        }

        private void button_end_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
   
    class PaymentVerificationResultCLS
    {
        public string msg;
        public string customer_purchase;
        public string status;
    }
    class PeymentVerificationCLS
    {
        public string software_code;
        public string cellphone;
        /// <summary>
        /// Fills both fields in one call: swcode goes to software_code, and mobile goes to
        /// cellphone.
        /// </summary>
        public void set(string swcode, string mobile)
        {
            this.software_code = swcode;
            this.cellphone = mobile;
        }
    }
}
