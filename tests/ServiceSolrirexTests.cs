/*
 * Starts the ServiceSolrirex executable from the install folder and checks that it registers
 * itself under the user's Run key and launches the uploader on its timer, with each run counted
 * from SELog.txt. A second test builds the service form in-process, where its timer interval is
 * checked and the uploader cannot be found, so a failed start is logged. The MainFrm tests open
 * the settings dialog or press the service button and watch the process list and the button
 * caption. Dispose kills every service process, so no test sees a service left by another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Check_Solrirex;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class ServiceSolrirexTests : IDisposable
    {
        /// <summary>
        /// The same log is read by TorveVoTests through Log(), so the service and the uploader
        /// write to one file.
        /// </summary>
        static readonly string LogFile = Path.Combine(Db.LogDir, "SELog.txt");

        internal static string Log() => File.ReadAllText(LogFile);

        /// <summary>
        /// Counts only lines that begin with the run text. The failure line checked in the second
        /// test starts with another word, so failed starts are not counted. With no log file yet
        /// the count is 0.
        /// </summary>
        static int Runs() => File.Exists(LogFile) ? Log().Split('\n').Count(l => l.StartsWith("اجرای بروزرسانی اطلاعات")) : 0;

        /// <summary>Opened anew each time: Mono reads a key's values from disk only when no open key holds it.</summary>
        static string RunValue()
        {
            // Returns null when the Run key or the ServiceSolrirex value is absent.
            using (var run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
                return (string)run?.GetValue("ServiceSolrirex");
        }

        /// <summary>
        /// xUnit builds and disposes one instance per test, so this runs after every test.
        /// </summary>
        public void Dispose()
        {
            foreach (var p in Process.GetProcessesByName("ServiceSolrirex")) p.Kill();
        }

        [Fact]
        public void ServiceRegistersAndRunsTheUploaderEveryHoursforupdateMinutes()
        {
            TorveVoTests.Accounts();
            // One hour gives a 60000 ms timer, so the 120000 ms wait below leaves room for a
            // second tick.
            Db.Exec(Db.Check, "UPDATE [Company] SET Hoursforupdate = 1");
            // Baselines let the asserts count only batches and runs from this start.
            int before = Desk.Batches("CMP-1", "all", "addCompanies"), runs = Runs();
            Directory.SetCurrentDirectory(Desk.Install);
            Process.Start(Desk.Install + "\\Service\\ServiceSolrirex.exe");
            Desk.Pump(() => Desk.Batches("CMP-1", "all", "addCompanies") > before && RunValue() != null, 60000);
            // Exactly one batch within the first minute, so the first upload comes at start and
            // not after the first interval.
            Assert.Equal(before + 1, Desk.Batches("CMP-1", "all", "addCompanies"));
            Assert.EndsWith("ServiceSolrirex.exe", RunValue());
            Desk.Pump(() => Desk.Batches("CMP-1", "all", "addCompanies") > before + 1, 120000);
            Assert.Equal(before + 2, Desk.Batches("CMP-1", "all", "addCompanies"));
            Assert.Equal(runs + 2, Runs());
        }

        [Fact]
        public void ServiceWaitsHoursforupdateAndLogsAFailedStart()
        {
            Db.Fresh();
            // 180 hours must become 180 × 60000 = 10,800,000 ms on timer_update.
            Db.Exec(Db.Check, "UPDATE [Company] SET Hoursforupdate = 180");
            // In this process the service's own folder is mono's, which holds no TorveVo.exe.
            using (var service = new ServiceSolrirex.ServiceFrm())
                Assert.Equal(180 * 60000, Desk.Field<Timer>(service, "timer_update").Interval);
            Assert.Contains("خطا در اجرای بروزرسانی اطلاعات", Log());
        }

        /// <summary>
        /// Calls the private timer handler directly, so the caption is refreshed at once and does
        /// not wait for the timer.
        /// </summary>
        static string Tick(MainFrm main)
        {
            typeof(MainFrm).GetMethod("timer_process_running_Tick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
            return Desk.Find<Button>(main, "button_service").Text;
        }

        [Fact]
        public void FirstStartOpensTheSettingsThenStartsTheService()
        {
            Db.Fresh();
            Directory.SetCurrentDirectory(Desk.Install);
            // Closes SettingFrm when it opens. A null action leaves every other form alone.
            using (new Modal(f => f is SettingFrm ? () => f.Close() : (Action)null))
            using (var main = new MainFrm())
            {
                main.Show();
                Desk.Pump(() => Process.GetProcessesByName("ServiceSolrirex").Length > 0);
            }
            Assert.NotEmpty(Process.GetProcessesByName("ServiceSolrirex"));
        }

        [Fact]
        public void ServiceButtonStartsAndStopsTheService()
        {
            Db.Fresh(Db.Accounting());
            Directory.SetCurrentDirectory(Desk.Install);
            using (var main = new MainFrm())
            {
                main.Show();
                Assert.Equal("شروع سرویس", Tick(main));
                Desk.Click(main, "button_service");
                Desk.Pump(() => Process.GetProcessesByName("ServiceSolrirex").Length > 0);
                // The first click also stores the service folder, with its trailing backslash, in
                // Company.ServicePath.
                Assert.Equal(Desk.Install + "\\Service\\", Db.Scalar(Db.Check, "SELECT ServicePath FROM [Company]"));
                Assert.Equal("توقف سرویس", Tick(main));

                Desk.Click(main, "button_service");
                Desk.Pump(() => Process.GetProcessesByName("ServiceSolrirex").Length == 0);
                Assert.Equal("شروع سرویس", Tick(main));
            }
        }
    }
}
