/*
 * Shows a borderless, centred title for 1.5 seconds. The timer tick then hides the splash, runs
 * MainFrm modally, and closes the splash once MainFrm returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Check_Solrirex
{
    /// <summary>
    /// Shown for a moment at start, then hides and opens MainFrm modally; it closes when MainFrm
    /// closes, which ends Program.Main.
    /// </summary>
    public class splashscreen : Form
    {
        private Label label_title;
        private Timer timer_splash;

        public splashscreen()
        {
            label_title = new Label();
            label_title.Dock = DockStyle.Fill;
            label_title.TextAlign = ContentAlignment.MiddleCenter;
            label_title.Font = new Font("Benyamin", 20F);
            label_title.Text = "سامانه چک سولریکس";
            timer_splash = new Timer();
            timer_splash.Interval = 1500;
            timer_splash.Tick += new EventHandler(timer_splash_Tick);
            this.Controls.Add(label_title);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(400, 200);
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(splashscreen_Load);
        }

        private void splashscreen_Load(object sender, EventArgs e)
        {
            // The timer starts in Load, so the delay counts from when the form is about to show.
            timer_splash.Start();
        }

        private void timer_splash_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first because ShowDialog below runs a nested message loop in
            // which the timer would keep ticking and open more MainFrm windows.
            timer_splash.Stop();
            this.Hide();
            MainFrm main = new MainFrm();
            main.ShowDialog();
            // This line is reached only after MainFrm has closed.
            this.Close();
        }
    }
}
