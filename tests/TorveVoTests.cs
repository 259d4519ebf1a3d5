/*
 * Builds a CheckDB and a db_1400 year database, then runs the TorveVo uploader's entry point
 * in-process and checks, through Desk.Received and Desk.Batches, what it sent for each company,
 * year and kind. Accounts() is the shared seed and is also used by ServiceSolrirexTests. Other
 * tests cover a selected year whose database has no tables, starting the installed uploader from
 * MainFrm's button, and activation dialogs whose messages are caught by a Modal.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Check_Solrirex;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class TorveVoTests
    {
        const string Year = "db_1400";
        /// <summary>
        /// Connects to the year database with SQL login test/test; Accounts and the row-count check
        /// use it.
        /// </summary>
        static string YearDb => "Data Source=.;Initial Catalog=" + Year + ";Integrated Security=false;User ID=test;Password=test";

        /// <summary>
        /// CheckDB with two users, years 1400 (selected) and 1399, and a db_1400 of the
        /// accounting program with one row of each kind, a document without a kol code and a
        /// cheque whose counterparty is not defined.
        /// </summary>
        public static void Accounts()
        {
            Db.Fresh(Db.Accounting("1399", "1400"));
            // The fixed creation time is checked later to be sent as "2021-3-5 9:7:3", with no
            // zero padding.
            Db.Exec(Db.Check, "INSERT INTO [User](Name, Family, Mobile, Pass, Username, Active, Role, CreateAT) values ('a', 'b', '1', 'p', 'u1', 1, 1, @p0)", new DateTime(2021, 3, 5, 9, 7, 3));
            Db.Exec(Db.Check, "INSERT INTO [User](Name, Family, Mobile, Pass, Username, Active, Role) values ('c', 'd', '2', 'p', 'u2', 0, 1)");
            Db.Exec(Db.Check, "INSERT INTO [FYear](Name, Selected) values ('1400', 1)");
            Db.Exec(Db.Check, "INSERT INTO [FYear](Name, Selected) values ('1399', 0)");
            // Dropped and recreated, so each run starts from the same rows.
            Db.Drop(Year);
            Db.Exec(Db.Master, "CREATE DATABASE [" + Year + "]");
            foreach (var sql in new[]
            {
                "CREATE TABLE tbl_Kol(Code int, CName nvarchar(50))",
                "CREATE TABLE tbl_Moeen(KolCode int, Code int, CName nvarchar(50))",
                "CREATE TABLE tbl_Tafsili(KolCode int, MoeenCode int, Code int, CName nvarchar(50), AccNum nvarchar(20))",
                "CREATE TABLE tbl_Telephone(KolCode int, MoeenCode int, TafsiliCode int, CName nvarchar(50), Tel nvarchar(20), Mobile nvarchar(20), Address nvarchar(max), Email nvarchar(50))",
                "CREATE TABLE tbl_Document(ID int IDENTITY(1,1) PRIMARY KEY, KolCode int, MoeenCode int, TafsiliCode int, Sanad_Num int, SanadDate nvarchar(10), Bed bigint, Bes bigint, Comment nvarchar(max))",
                "CREATE TABLE tbl_Check(IsActive int, Vos_Pas int, Bank_K int, Bank_M int, Bank_T int, VP_K int, VP_M int, VP_T int, Taraf_K int, Taraf_M int, Taraf_T int, Acc_K int, Acc_M int, Acc_T int)",
                "CREATE VIEW VW_ListBed AS SELECT KolCode, MoeenCode, TafsiliCode, Bed - Bes AS Remain FROM tbl_Document",
                "INSERT INTO tbl_Kol values (1, N'بانک')",
                "INSERT INTO tbl_Moeen values (1, 10, N'ملت')",
                "INSERT INTO tbl_Tafsili values (1, 10, 100, N'جاری', '123')",
                "INSERT INTO tbl_Telephone values (1, 10, 100, N'احمد', '021', '0912', '', NULL)",
                "INSERT INTO tbl_Document(KolCode, MoeenCode, TafsiliCode, Sanad_Num, SanadDate, Bed, Bes, Comment) values (1, 10, 100, 1, '1400/01/02', 1500, 0, 'a')",
                "INSERT INTO tbl_Document(KolCode, MoeenCode, TafsiliCode, Sanad_Num, SanadDate, Bed, Bes, Comment) values (1, 10, 100, 2, '1400/01/01', 0, 300, 'b')",
                "INSERT INTO tbl_Document(KolCode, MoeenCode, TafsiliCode, Sanad_Num, SanadDate, Bed, Bes, Comment) values (NULL, 10, 100, 3, '1400/01/03', 9, 0, 'c')",
                "INSERT INTO tbl_Check values (1, 0, 1, 10, 100, 1, 10, 0, 7, 0, 0, 1, 0, 0)",
                "INSERT INTO tbl_Check values (0, 3, 1, 0, 0, 1, 0, 0, 1, 0, 0, 1, 0, 0)",
            })
                Db.Exec(YearDb, sql);
        }

        [Fact]
        public void UploadRunSendsEverythingOfTheSelectedYears()
        {
            Accounts();
            System.IO.Directory.CreateDirectory(Desk.Web);
            // Received data is stored under Desk.Web, so that folder must exist before Main runs.
            Desk.RunMain(Assembly.Load("TorveVo"));

            Assert.Equal("CMP-1", (string)Desk.Received("CMP-1", "all", "addCompanies")[0]["company_id"]);
            // Both users are sent, the inactive u2 too, in insertion order.
            Assert.Equal(new[] { "u1", "u2" }, Desk.Received("CMP-1", "all", "addUsers").Select(u => (string)u["username"]));
            Assert.Equal("2021-3-5 9:7:3", (string)Desk.Received("CMP-1", "all", "addUsers")[0]["created_at"]);
            Assert.NotNull(Desk.Received("CMP-1", "1400", "addYears"));
            // 1399 is not selected, so nothing is stored for it.
            Assert.False(System.IO.Directory.Exists(System.IO.Path.Combine(Desk.Web, "CMP-1", "1399")));

            Assert.Equal("1200", (string)Desk.Received("CMP-1", "1400", "kol").Single()["Remain"]);
            Assert.Equal(("10", "1200"), ((string)Desk.Received("CMP-1", "1400", "moeen").Single()["Code"], (string)Desk.Received("CMP-1", "1400", "moeen").Single()["Remain"]));
            Assert.Equal("1200", (string)Desk.Received("CMP-1", "1400", "tafsili").Single()["Remain"]);
            Assert.Equal("احمد", (string)Desk.Received("CMP-1", "1400", "phone").Single()["title"]);

            var cards = Desk.Received("CMP-1", "1400", "card");
            // Cards are ordered by SanadDate: number 2 (1400/01/01) comes before number 1
            // (1400/01/02).
            Assert.Equal(new[] { "2", "1" }, cards.Select(c => (string)c["Sanad_Num"]));
            // Only the two documents with a kol code are left after the run.
            Assert.Equal(2, (int)Db.Scalar(YearDb, "SELECT count(*) FROM tbl_Document"));

            var checks = Desk.Received("CMP-1", "1400", "check");
            Assert.Equal(2, checks.Count);
            // Each reference is shown by the name at its own level. The undefined taraf gets the
            // not-defined text.
            Assert.Equal(("جاری", "ملت", "تعریف نشده", "بانک"), ((string)checks[0]["bank_text"], (string)checks[0]["vp_text"], (string)checks[0]["taraf_text"], (string)checks[0]["account_text"]));
        }
    
        [Fact]
        public void UploadRunLogsAYearWithoutItsTablesAndGoesOn()
        {
            Accounts();
            // An empty db_1398 is selected together with 1400, so reading its first table fails.
            Db.Drop("db_1398");
            Db.Exec(Db.Master, "CREATE DATABASE [db_1398]");
            Db.Exec(Db.Check, "DELETE FROM [FYear]");
            Db.Exec(Db.Check, "INSERT INTO [FYear](Name, Selected) values ('1398', 1)");
            Db.Exec(Db.Check, "INSERT INTO [FYear](Name, Selected) values ('1400', 1)");
            int before = Desk.Batches("CMP-1", "1400", "check");
            Desk.RunMain(Assembly.Load("TorveVo"));
            // The failure for 1398 does not stop 1400: one more check batch still arrives.
            Assert.Equal(before + 1, Desk.Batches("CMP-1", "1400", "check"));
            // The logged error joins the database name and the table name.
            Assert.Contains("db_1398tbl_Kol", ServiceSolrirexTests.Log());
        }

        [Fact]
        public void UpdateButtonStartsTheInstalledUploader()
        {
            Accounts();
            int before = Desk.Batches("CMP-1", "all", "addCompanies");
            Directory.SetCurrentDirectory(Desk.Install);
            using (var main = new MainFrm())
            {
                main.Show();
                Desk.Click(main, "button_emergenysend");
                // Waits until a whole run has finished: the company and the 1400 cheques have both
                // been sent.
                Desk.Pump(() => Desk.Batches("CMP-1", "1400", "check") > 0 && Desk.Batches("CMP-1", "all", "addCompanies") > before, 60000);
            }
            Assert.Equal(before + 1, Desk.Batches("CMP-1", "all", "addCompanies"));
        }

        /// <summary>
        /// Returns the Modal's action for a form. PaymentFrm is only closed. Other forms get their
        /// text boxes filled, then the buy button on ActiveBySWFrm or the active button elsewhere,
        /// and are closed.
        /// </summary>
        static Action Activate(Form f, params (string, string)[] fields)
        {
            if (f is PaymentFrm) return () => Desk.Click(f, "button_close");
            return () =>
            {
                foreach (var (name, text) in fields) Desk.Find<TextBox>(f, name).Text = text;
                Desk.Click(f, f is ActiveBySWFrm ? "button_buy" : "button_active");
                f.Close();
            };
        }

        [Fact]
        public void ActivationIsRefusedByTheVendor()
        {
            Db.Fresh();
            // With no Company row the program counts as not activated.
            Db.Exec(Db.Check, "DELETE FROM [Company]");
            using (var modal = new Modal(f => f is PaymentFrm || f is ActiveBySWFrm ? Activate(f, ("textBox_company", "شرکت"), ("textBox_mobile", "0912")) : null))
            using (var form = new ActiveBySWFrm())
            {
                form.ShowDialog();
                // The vendor reports no payment for this software code, and the Modal has caught
                // that message box.
                Assert.Contains("پرداختی برای این کد نرم افزار ثبت نشده است", modal.Messages);
            }
            // The second path goes through SelectFrm's web button into ActiveByWebFrm, which also
            // sends a key.
            using (var modal = new Modal(f => f is SelectFrm ? () => Desk.Click(f, "button_Active_by_web")
                : f is ActiveByWebFrm ? Activate(f, ("textBox_company", "شرکت"), ("textBox_key", "KEY"), ("textBox_mobile", "0912")) : null))
            using (var form = new SelectFrm())
            {
                form.ShowDialog();
                Assert.Contains("پرداختی برای این کد نرم افزار ثبت نشده است", modal.Messages);
            }
            // Neither refusal may create a Company row.
            Assert.Equal(0, (int)Db.Scalar(Db.Check, "SELECT count(*) FROM [Company]"));
        }
    }
}
