/*
 * Drives the desktop forms end to end against SQL Server databases set up by the Db helpers. Each
 * test opens forms, answers modal windows through Modal, and checks both the screen and the stored
 * rows. A Modal callback gets each form as it opens and returns an action to run on it, or null to
 * leave it. Messages collects the message box texts shown meanwhile.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Check_Solrirex;
using Xunit;

namespace Tests
{
    public class CheckSolrirexTests
    {
        /// <summary>
        /// This is the application assembly, handed to Desk.RunMain for full program starts.
        /// </summary>
        static readonly System.Reflection.Assembly App = typeof(MainFrm).Assembly;

        static bool TableExists(string name)
        {
            // Counts INFORMATION_SCHEMA rows for the name on the Db.Check connection; exactly one
            // match means the table exists.
            return (int)Db.Scalar(Db.Check, "SELECT count(*) from INFORMATION_SCHEMA.TABLES where table_name = @p0", name) == 1;
        }

        [Fact]
        public void FirstStartCreatesTheDatabaseAndOpensActivation()
        {
            // Dropping CheckDB makes this start a first run. The program must create the database,
            // report it, and open SelectFrm, which the handler records and closes.
            Db.Drop("CheckDB");
            bool activation = false;
            using (var modal = new Modal(f => f is SelectFrm ? () => { activation = true; f.Close(); } : (Action)null))
            {
                Desk.RunMain(App);
                Assert.Contains("پایگاه داده با موفقیت ساخته شد", modal.Messages);
            }
            Assert.True(activation);
            Assert.All(new[] { "Company", "Login", "User", "FYear" }, t => Assert.True(TableExists(t), t));
            var login = Db.Rows(Db.Check, "SELECT * FROM [Login]");
            Assert.Equal(1, login.Rows.Count);
            // A first run seeds one Login row with an empty password and no Company row.
            Assert.Equal("", login.Rows[0]["Password"]);
            Assert.Equal(0, (int)Db.Scalar(Db.Check, "SELECT count(*) FROM [Company]"));
        }

        [Fact]
        public void StartRebuildsFYearAndResetsWithoutCompany()
        {
            Db.Fresh(Db.Accounting("1400"));
            // With FYear dropped, a start must recreate it before it reaches MainFrm.
            Db.Exec(Db.Check, "DROP TABLE [FYear]");
            bool main = false;
            using (new Modal(f => f is MainFrm ? () => { main = true; f.Close(); } : (Action)null))
                Desk.RunMain(App);
            Assert.True(main);
            Assert.True(TableExists("FYear"));

            // Without a Company table the program reports the damage and resets by dropping
            // CheckDB, so db_id then returns NULL.
            Db.Exec(Db.Check, "DROP TABLE [Company]");
            using (var modal = new Modal())
            {
                Desk.RunMain(App);
                Assert.Contains("اطلاعات شرکت در پایگاه داده دچار مشکل شده است، نرم افزار به تنظیمات کارخانه برمیگردد", modal.Messages);
            }
            Assert.Equal(DBNull.Value, Db.Scalar(Db.Master, "SELECT db_id('CheckDB')"));
        }

        static MainFrm ShowMain()
        {
            var main = new MainFrm();
            main.Show();
            // Waits until the grid has columns, because it is filled after Show.
            Desk.Pump(() => Desk.Find<DataGridView>(main, "USerDGV").ColumnCount > 0);
            return main;
        }

        static void AddUser(string name, string username, int active)
        {
            // Inserts straight into [User]; passing 0 for active lets a test check that inactive
            // users are hidden.
            Db.Exec(Db.Check, "INSERT INTO [User](Name, Family, Mobile, Pass, Username, Active, Role) values (@p0, 'F', '0912', 'p', @p1, @p2, 1)", name, username, active);
        }

        [Fact]
        public void MainWindowShowsCompanyAndActiveUsers()
        {
            Db.Fresh(Db.Accounting());
            AddUser("علی", "ali", 1);
            AddUser("رضا", "reza", 0);
            using (var main = ShowMain())
            {
                Assert.Equal("شرکت آزمون", main.Text);
                var grid = Desk.Find<DataGridView>(main, "USerDGV");
                // Cell 5 holds the username, and only the active user appears.
                Assert.Equal(new[] { "ali" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value.ToString()));
            }
            // With [User] gone, the grid load fails, yet the title still shows the company and the
            // failure is written to the log.
            Db.Exec(Db.Check, "DROP TABLE [User]");
            using (var main = new MainFrm())
            {
                main.Show();
                Assert.Equal("شرکت آزمون", main.Text);
            }
            Assert.Contains("خطا در بارگزاری اطلاعات گرید ویو", ServiceSolrirexTests.Log());
        }

        /// <summary>
        /// Returns an action that fills the name, the username and a fixed password on an opened
        /// user form, then presses save.
        /// </summary>
        static Action Fill(Form f, string username, string name)
        {
            return () =>
            {
                Desk.Find<TextBox>(f, "textBox_name").Text = name;
                Desk.Find<TextBox>(f, "textBox_username").Text = username;
                Desk.Find<TextBox>(f, "textBox_pass").Text = "secret";
                Desk.Click(f, "button_save");
            };
        }

        [Fact]
        public void AddThenEditUser()
        {
            Db.Fresh(Db.Accounting());
            using (var main = ShowMain())
            {
                using (new Modal(f => f is AddCustomer_Frm ? Fill(f, "sara", "سارا") : null))
                    Desk.Click(main, "button_new");
                var user = Db.Rows(Db.Check, "SELECT * FROM [User]").Rows.Cast<DataRow>().Single();
                // A new user is stored as active with role 1 and a creation time.
                Assert.Equal(("sara", "secret", 1, 1), ((string)user["Username"], (string)user["Pass"], (int)user["Active"], (int)user["Role"]));
                Assert.NotEqual(DBNull.Value, user["CreateAT"]);

                var grid = Desk.Find<DataGridView>(main, "USerDGV");
                Assert.Equal(1, grid.Rows.Count);
                grid.Rows[0].Selected = true;
                // The edit form opens prefilled, so appending to the loaded name shows the row was
                // read before saving.
                using (new Modal(f => f is AddCustomer_Frm ? Fill(f, "sara2", Desk.Find<TextBox>(f, "textBox_name").Text + "!") : null))
                    Desk.Click(main, "button_edite");
                user = Db.Rows(Db.Check, "SELECT * FROM [User]").Rows.Cast<DataRow>().Single();
                Assert.Equal(("sara2", "سارا!"), ((string)user["Username"], (string)user["Name"]));
            }
        }

        [Fact]
        public void EmptyUsernameIsRefusedAndDeleteAsksFirst()
        {
            Db.Fresh(Db.Accounting());
            AddUser("علی", "ali", 1);
            using (var main = ShowMain())
            {
                // A blank username keeps the form open after save, so the action closes it itself.
                using (var modal = new Modal(f => f is AddCustomer_Frm ? () => { Fill(f, "", "x")(); f.Close(); } : (Action)null))
                {
                    Desk.Click(main, "button_new");
                    Assert.Contains("لطفا نام کاربری و رمز عبور را وارد نمایید", modal.Messages);
                }
                Assert.Equal(1, (int)Db.Scalar(Db.Check, "SELECT count(*) FROM [User]"));

                Desk.Find<DataGridView>(main, "USerDGV").Rows[0].Selected = true;
                using (var modal = new Modal())
                {
                    // The delete reports success, after which both the table and the grid are
                    // empty.
                    Desk.Click(main, "button_delete");
                    Assert.Contains("کاربر مورد نظر با موفقیت حذف شد", modal.Messages);
                }
                Assert.Equal(0, (int)Db.Scalar(Db.Check, "SELECT count(*) FROM [User]"));
                Assert.Equal(0, Desk.Find<DataGridView>(main, "USerDGV").Rows.Count);
            }
        }

        [Fact]
        public void SettingsStepTheIntervalAndStoreIt()
        {
            Db.Fresh(Db.Accounting());
            using (var settings = new SettingFrm())
            {
                settings.Show();
                var hours = Desk.Find<TextBox>(settings, "textBox_hours");
                Assert.Equal("120", hours.Text);
                // Two minus clicks take the default 120 down to 60. Two plus clicks then leave
                // 180, which button_ok stores in Company.Hoursforupdate.
                Desk.Click(settings, "pictureBox_Minus");
                Desk.Click(settings, "pictureBox_Minus");
                Assert.Equal("60", hours.Text);
                Desk.Click(settings, "pictureBox_Plus");
                Desk.Click(settings, "pictureBox_Plus");
                Desk.Click(settings, "button_ok");
            }
            Assert.Equal(180, (int)Db.Scalar(Db.Check, "SELECT Hoursforupdate FROM [Company]"));
        }

        static Modal ChooseFolder()
        {
            // Answers the folder dialog with OK, so the path set on the FolderBrowserDialog field
            // is used.
            return new Modal(f => f.GetType().Name == "DialogForm" ? () => { f.DialogResult = DialogResult.OK; } : (Action)null);
        }

        [Fact]
        public void SettingsFolderMustHoldDataAndRebuildsFYear()
        {
            Db.Fresh();
            string good = Db.Accounting("1399", "1400"), bad = Db.Accounting();
            // The second folder loses its DATA subfolder, so choosing it must be rejected and
            // leave Directory empty.
            System.IO.Directory.Delete(bad + "/DATA");
            using (var settings = new SettingFrm())
            {
                settings.Show();
                var dialog = Desk.Field<FolderBrowserDialog>(settings, "folderBrowserDialog_year");
                dialog.SelectedPath = bad;
                using (var modal = ChooseFolder())
                {
                    Desk.Click(settings, "button_selectdirectory");
                    Assert.Contains("مسیر انتخاب شده صحیح نیست", modal.Messages);
                }
                Assert.Equal("", Db.Scalar(Db.Check, "SELECT Directory FROM [Company]"));

                dialog.SelectedPath = good;
                using (ChooseFolder())
                    Desk.Click(settings, "button_selectdirectory");
            }
            Assert.Equal(good, Db.Scalar(Db.Check, "SELECT Directory FROM [Company]"));
            var years = Db.Rows(Db.Check, "SELECT Name, Selected FROM [FYear] ORDER BY Name").Rows.Cast<DataRow>();
            // Choosing the good folder stores its path and lists its two years in FYear, neither
            // of them selected.
            Assert.Equal(new[] { "1399:0", "1400:0" }, years.Select(r => r["Name"] + ":" + r["Selected"]));
        }

        [Fact]
        public void FiscalYearsSyncFromDataAndToggle()
        {
            string dir = Db.Accounting("1399", "1400");
            Db.Fresh(dir);
            Db.Exec(Db.Check, "INSERT INTO [FYear](Name, Selected) values ('1399', 0)");
            using (var form = new SelectFYearFrm())
            {
                form.Show();
                var grid = Desk.Find<DataGridView>(form, "dataGridView_Fyear");
                Assert.Equal(2, grid.Rows.Count);
                // Opening the form adds the missing 1400 from the folder and marks it as selected.
                Assert.Equal(1, (int)Db.Scalar(Db.Check, "SELECT Selected FROM [FYear] WHERE Name = '1400'"));
                grid.CurrentCell = grid.Rows[0].Cells["FName"];
                grid.Rows[0].Selected = true;
                using (var modal = new Modal())
                {
                    // The double-click handler is invoked by reflection with null arguments. It
                    // acts on the current row and selects 1399 without showing a message.
                    form.GetType().GetMethod("dataGridView_Fyear_CellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, null });
                    Assert.Empty(modal.Messages);
                }
                Assert.Equal(2, grid.Rows.Count);
            }
            Assert.Equal(1, (int)Db.Scalar(Db.Check, "SELECT Selected FROM [FYear] WHERE Name = '1399'"));
        }

        /// <summary>
        /// Types the current password and the same new one twice, presses OK, and closes the form,
        /// which stays open after a refused change.
        /// </summary>
        static Action Passwords(Form f, string current, string next)
        {
            return () =>
            {
                Desk.Find<TextBox>(f, "textBox_current").Text = current;
                Desk.Find<TextBox>(f, "textBox_new").Text = next;
                Desk.Find<TextBox>(f, "textBox_repeat").Text = next;
                Desk.Click(f, "button_ok");
                f.Close();
            };
        }

        [Fact]
        public void PasswordChangesOnlyWithTheCurrentOne()
        {
            Db.Fresh(Db.Accounting());
            using (var settings = new SettingFrm())
            {
                settings.Show();
                using (var modal = new Modal(f => f is Changepass_Frm ? Passwords(f, "wrong", "n1") : null))
                {
                    Desk.Click(settings, "button_passChange");
                    Assert.Contains("رمز عبور فعلی صحیح نیست", modal.Messages);
                }
                // A wrong current password leaves the stored empty password unchanged.
                Assert.Equal("", Db.Scalar(Db.Check, "SELECT Password FROM [Login]"));
                // An empty current password matches the seeded blank one, so the change goes
                // through.
                using (new Modal(f => f is Changepass_Frm ? Passwords(f, "", "n1") : null))
                    Desk.Click(settings, "button_passChange");
            }
            Assert.Equal("n1", Db.Scalar(Db.Check, "SELECT Password FROM [Login]"));
        }
    }
}
