/*
 * Lets the user pick one of two activation paths: each button hides this form, shows
 * ActiveByWebFrm or ActiveBySWFrm modally, and closes this form once that dialog returns. The
 * constructor makes the window a centered, fixed-size dialog with no minimize or maximize buttons.
 */
using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

namespace Check_Solrirex
{
    public partial class SelectFrm : Form
    {
        public SelectFrm()
        {
            InitializeComponent();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private void SelectFrm_Load(object sender, EventArgs e)
        {
            foreach (Control c in this.Controls)
            {
                c.Font = new Font("Benyamin", 12);
            }
        }

        private void button_Active_by_web_Click(object sender, EventArgs e)
        {
            ActiveByWebFrm newActiveByWeb = new ActiveByWebFrm();
            // Hiding first leaves only the activation dialog visible, and Close runs only after
            // ShowDialog returns when that dialog is dismissed.
            this.Hide();
            newActiveByWeb.ShowDialog();
            this.Close();
        }

        private void button_active_by_sw_Click(object sender, EventArgs e)
        {
            ActiveBySWFrm newActiveBySW = new ActiveBySWFrm();
            this.Hide();
            newActiveBySW.ShowDialog();
            this.Close();
        }


    }
}
