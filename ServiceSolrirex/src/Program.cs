/*
 * Keeps a single running instance, registers the executable to start at user logon, then shows
 * ServiceFrm.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ServiceSolrirex
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The current process is counted too, so more than one means another copy is already
            // running.
            if (System.Diagnostics.Process.GetProcessesByName("ServiceSolrirex").Length > 1)
            {
                System.Environment.Exit(0);
                return;
            }
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            // The Run value is rewritten on every start with the current executable path.
            key.SetValue("ServiceSolrirex", Application.ExecutablePath);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ServiceFrm());
        }
    }
}
