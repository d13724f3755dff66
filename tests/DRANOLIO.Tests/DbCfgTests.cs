/*
 * Drives the database setup forms (DB_Cfg, DB_Cfg_conn_Str, DB_Test, DB_InstallScript, DB_Detach,
 * DB_Attach, DB_SQLScript) as a user would. Show opens each form modally on an STA thread, runs
 * one action once the form is visible and answers the message boxes by their text through
 * Ui.Answers. It closes the form when a condition holds. Tests then check the form's log text,
 * which boxes appeared, Config.ini, and the server itself through direct queries made with
 * DB_PROCKI using the sa login from Db. Db.NewDatabase or Ui.NewProgramFolder sets up the program
 * folder and connection settings each test starts from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ADMIN;
using ADMIN.D_BASE;
using Xunit;

namespace DRANOLIO.Tests
{
    /// <summary>
    /// The database setup dialogs of "Konfiguracja bazy danych" (DB_Cfg) on the SQL Server
    /// stand-in started by tests/run, each driven through its own form.
    /// </summary>
    public class DbCfgTests
    {
        /// <summary>
        /// What one shown form left behind: the ShowDialog result, the texts of the boxes that were
        /// answered, and the text read from the form before it closed.
        /// </summary>
        private class Run
        {
            public DialogResult Result;
            public List<string> Seen;
            public string Text;
        }

        /// <summary>
        /// Shows the form modally on an STA thread, its boxes answered by keys (a DialogResult or
        /// an Action&lt;Form&gt;). Once it is visible, act runs; then the form is closed when until
        /// holds (at once without it) unless it closed itself; read gives Run.Text just before.
        /// A run over 60 s closes every window and fails.
        /// </summary>
        private static Run Show<T>(Func<T> create, Action<T> act, Func<T, bool> until = null, Func<T, string> read = null,
            params object[] answers) where T : Form
        {
            var run = new Run();
            bool timedOut = false;
            Ui.Sta(() =>
            {
                using (var a = new Ui.Answers())
                {
                    // Answers come in pairs of box text and reply; a DialogResult reply is passed
                    // as it is, and any other reply must be an Action<Form> that handles the box
                    // itself.
                    for (int i = 0; i < answers.Length; i += 2)
                    {
                        if (answers[i + 1] is DialogResult r) a.On((string)answers[i], r);
                        else a.On((string)answers[i], (Action<Form>)answers[i + 1]);
                    }
                    T form = create();
                    // acted makes act run only once. busy stops a tick from re-entering while act
                    // or until has a modal box open whose message loop keeps pumping this timer.
                    bool acted = false, busy = false;
                    var t = new Timer { Interval = 100 };
                    // Mono does not fire a timer again while its handler waits in a box's loop: the limit has its own
                    var limit = new Timer { Interval = 60000 };
                    limit.Tick += (s, e) =>
                    {
                        limit.Stop();
                        t.Stop();
                        timedOut = true;
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.DialogResult = DialogResult.Cancel;
                    };
                    limit.Start();
                    t.Tick += (s, e) =>
                    {
                        // Ticks before the form is shown, or while an earlier tick is still busy,
                        // do nothing.
                        if (busy || !form.Visible) return;
                        busy = true;
                        if (!acted) { acted = true; act?.Invoke(form); }
                        // Visible is checked again because act may already have closed the form.
                        if (form.Visible && (until == null || until(form)))
                        {
                            t.Stop();
                            if (read != null) run.Text = read(form);
                            form.Close();
                        }
                        busy = false;
                    };
                    t.Start();
                    run.Result = form.ShowDialog();
                    // For a form that closed itself, the text is read after ShowDialog returns.
                    if (read != null && run.Text == null) run.Text = read(form);
                    t.Dispose();
                    limit.Dispose();
                    run.Seen = a.Seen;
                }
            });
            // Checked here, after the STA thread has ended, so the failure is reported on the
            // test's own thread.
            Assert.False(timedOut, "the window did not finish");
            return run;
        }

        /// <summary>
        /// The setup forms enable their OK button only when their work has ended, so this is the
        /// done condition for runs that go on after the click.
        /// </summary>
        private static bool Finished(Form f)
        {
            return Ui.Get<Button>(f, "myButtonOK").Enabled;
        }

        /// <summary>
        /// DB_Test starts by itself, so no action is given; the test waits until it is done and
        /// returns its log.
        /// </summary>
        private static Run RunTest(Func<DB_Test> create)
        {
            return Show(create, null, Finished, f => Ui.Get<TextBox>(f, "LogBox").Text);
        }

        private static string ServerOnly()
        {
            return ConnectionString.GenerateConnString(Db.Server, false, "", "sa", Db.Password);
        }

        /// <summary>
        /// An empty database connects to the login's default database; the error text is taken from
        /// lastError after the call, "" meaning success.
        /// </summary>
        private static object Scalar(string sql, string database, out string error)
        {
            var db = new DB_PROCKI(sql, ConnectionString.GenerateConnString(Db.Server, false, database, "sa", Db.Password));
            object o = db.DB_ExecuteScalar();
            db.Dispose();
            error = db.lastError;
            return o;
        }

        /// <summary>
        /// Fails the test on any SQL error, so a caller gets only real results.
        /// </summary>
        private static object Scalar(string sql, string database = "")
        {
            string error;
            object o = Scalar(sql, database, out error);
            Assert.Equal("", error);
            return o;
        }

        /// <summary>
        /// True only when the server lists exactly one database with that name.
        /// </summary>
        private static bool Exists(string database)
        {
            return Convert.ToInt32(Scalar("select count(*) from master.dbo.sysdatabases where name = '" + database + "'")) == 1;
        }

        /// <summary>
        /// Scripts are written with LF only; each LF becomes CRLF so GO lines stand on their own
        /// lines as the installer expects. Text that already has CRLF would get a doubled CR.
        /// </summary>
        private static string WriteScript(string text)
        {
            string file = Path.Combine(INIT.exePath, "skrypt.sql");
            File.WriteAllText(file, text.Replace("\n", "\r\n"));
            return file;
        }

        /// <summary>DB_InstallScript with the given settings, run to its end; its log in Run.Text.</summary>
        private static Run Install(string database, string script, bool scriptOnly, bool skipScript = false, bool delete = false,
            string owner = "dbo", params object[] answers)
        {
            return Show(() => new DB_InstallScript(), f =>
            {
                Ui.Get<TextBox>(f, "textBoxDatabase").Text = database;
                Ui.Get<TextBox>(f, "textBoxdbo").Text = owner;
                Ui.Get<TextBox>(f, "textBoxScriptFile").Text = script;
                Ui.Get<CheckBox>(f, "checkBox1").Checked = scriptOnly;
                Ui.Get<CheckBox>(f, "checkBox2").Checked = skipScript;
                Ui.Get<CheckBox>(f, "myCheckBoxDelIfExists").Checked = delete;
                Ui.Click(f, "myButtonStart");
            }, f => !Ui.Get<Panel>(f, "panel2").Visible || Finished(f), f => Ui.Get<TextBox>(f, "labelTest").Text, answers);
        }

        [Fact]
        public void DefaultConnectionIsStoredOnlyWhenConfirmedAndThenClosingAsksForTheRestart()
        {
            string dir = Ui.NewProgramFolder();
            ConnectionString.SetConnString(Db.Server, false, "Inna", "sa", "x");
            Config.WriteConfig();

            // The first run declines the default connection: one box only, no Yes result, and
            // after a reload the stored database is still "Inna".
            var no = Show(() => new DB_Cfg(), f => { Ui.Click(f, "myButtonSetDefConnectionString"); Ui.Click(f, "myButtonZatwierdz"); },
                null, null, "Ustawić parametry połączenia", DialogResult.No);
            Assert.Single(no.Seen);
            Assert.NotEqual(DialogResult.Yes, no.Result);
            Config.Load_config(true, false, true);
            Assert.Equal("Inna", Config.ReadValue("SQL", "Database"));

            // Accepting stores the default connection, and closing asks for a restart; both boxes
            // are answered, so Seen has two entries and the dialog returns Yes.
            var yes = Show(() => new DB_Cfg(), f => { Ui.Click(f, "myButtonSetDefConnectionString"); Ui.Click(f, "myButtonZatwierdz"); },
                null, null, "Ustawić parametry połączenia", DialogResult.Yes, "Czy uruchomić program jeszcze raz?", DialogResult.Yes);
            Assert.Equal(2, yes.Seen.Count);
            Assert.Equal(DialogResult.Yes, yes.Result);

            Assert.Contains(@"Server=.\SQLEXPRESS", File.ReadAllText(Path.Combine(dir, "Config.ini")));
            Config.Load_config(true, false, true);
            string server, database, user, password;
            bool winAuth;
            ConnectionString.GetConnectionStringElements(out server, out winAuth, out database, out user, out password);
            // The default uses Windows authentication with an empty user and password and the
            // default database name.
            Assert.Equal(new object[] { @".\SQLEXPRESS", true, ConnectionString.defaultDBName, "", "" }, new object[] { server, winAuth, database, user, password });
        }

        [Fact]
        public void EditedConnectionShowsTheStoredValuesMarksEmptyFieldsAndIsSavedWithAnEncryptedPassword()
        {
            string name = Db.NewDatabase();
            string dir = INIT.exePath;
            object[] shown = null;
            var errors = new List<string>();
            // Records the values the edit form shows, then empties all four boxes and clicks
            // Start. Each box must get its own error and the form must stay open. Valid values are
            // then typed and saved.
            Action<Form> edit = f =>
            {
                shown = new object[] { Ui.Get<TextBox>(f, "textBoxServer").Text, Ui.Get<CheckBox>(f, "checkBoxWinAuth").Checked,
                    Ui.Get<TextBox>(f, "textBoxDatabase").Text, Ui.Get<TextBox>(f, "textBoxUser").Text, Ui.Get<TextBox>(f, "textBoxPassword").Text };
                foreach (string box in new[] { "textBoxServer", "textBoxDatabase", "textBoxUser", "textBoxPassword" })
                    Ui.Get<TextBox>(f, box).Text = "";
                Ui.Click(f, "myButtonStart");
                foreach (string box in new[] { "textBoxServer", "textBoxDatabase", "textBoxUser", "textBoxPassword" })
                    errors.Add(Ui.Error(f, box));
                Assert.True(f.Visible);
                Ui.Get<TextBox>(f, "textBoxServer").Text = Db.Server;
                Ui.Get<TextBox>(f, "textBoxDatabase").Text = "Inna";
                Ui.Get<TextBox>(f, "textBoxUser").Text = "jan";
                Ui.Get<TextBox>(f, "textBoxPassword").Text = "nowe hasło";
                Ui.Click(f, "myButtonStart");
            };
            var run = Show(() => new DB_Cfg(), f => { Ui.Click(f, "myButtonEditSQLConn"); Ui.Click(f, "myButtonZatwierdz"); },
                null, null, "Parametry połączenia z bazą danych", edit);

            // Editing the connection asks no restart question, unlike the default connection.
            Assert.Single(run.Seen); // no restart question
            Assert.Equal(new object[] { Db.Server, false, name, "sa", Db.Password }, shown);
            Assert.Equal(new[] { "Należy podać nazwę serwera", "Należy podać nazwę bazy danych", "Należy podać nazwę użytkownika", "Należy podać hasło" }, errors);
            string ini = File.ReadAllText(Path.Combine(dir, "Config.ini"));
            Assert.Contains("Database=Inna", ini);
            // The new password is stored encrypted: absent from the file in plain text but
            // readable with ReadEncryptedValue after a reload.
            Assert.DoesNotContain("nowe hasło", ini);
            Config.Load_config(true, false, true);
            Assert.Equal("nowe hasło", Config.ReadEncryptedValue("SQL", "Password"));
            Assert.Equal("jan", Config.ReadValue("SQL", "User"));
        }

        [Fact]
        public void ConnectionTestButtonTestsTheTypedValuesWithoutSavingThem()
        {
            string name = Db.NewDatabase();
            ConnectionString.SetConnString(Db.Server, false, name, "sa", "zle");
            string log = null;
            // The test form opens modally over DB_Cfg_conn_Str, so its reply starts its own timer
            // and closes it once it has finished, keeping its log.
            Action<Form> test = f =>
            {
                var t = new Timer { Interval = 100 };
                t.Tick += (s, e) => { if (!Finished(f)) return; t.Stop(); log = Ui.Get<TextBox>(f, "LogBox").Text; f.Close(); };
                t.Start();
            };
            var run = Show(() => new DB_Cfg_conn_Str(), f =>
            {
                Ui.Get<TextBox>(f, "textBoxPassword").Text = Db.Password;
                Ui.Click(f, "myButtonTest");
            }, null, null, "Test bazy danych", test);

            Assert.Single(run.Seen);
            Assert.Contains("Test zakończony powodzeniem", log);
            // The stored password is still the wrong one, so the test used the typed password
            // without saving it.
            Assert.Equal("zle", Config.ReadEncryptedValue("SQL", "Password"));
        }

        [Fact]
        public void TestPassesAllThreeStepsOnAGoodConfiguration()
        {
            string name = Db.NewDatabase();
            string log = RunTest(() => new DB_Test()).Text;
            Assert.Contains("Krok 1. - Test połączenia - Ok.\r\nData i czas serwera: ", log);
            Assert.Contains("Krok 2. - Sprawdzanie bazy danych - Ok.\r\nBaza została znaleziona", log);
            Assert.Contains("Sprawdzam bazę danych: " + name, log);
            Assert.EndsWith("Test zakończony powodzeniem\r\n", log);
        }

        [Fact]
        public void TestShowsItsOwnMessageForEmptyFieldsAWrongPasswordAndAMissingDatabase()
        {
            string name = Db.NewDatabase();

            // With every field empty, each missing value is reported and the test stops before
            // step 1 tries to connect.
            string empty = RunTest(() => new DB_Test("", false, "", "", "")).Text;
            foreach (string m in new[] { "Brak nazwy serwera", "Brak nazwy bazy danych", "Brak nazwy użytkownika", "Brak hasła", "Wystąpiły błędy" })
                Assert.Contains(m, empty);
            Assert.DoesNotContain("Krok 1", empty);

            // A wrong password stops after step 1, showing the server's login message.
            string password = RunTest(() => new DB_Test(Db.Server, false, name, "sa", "zle")).Text;
            Assert.Contains("Krok 1. - Test połączenia z serwerem- Błąd\r\nWystąpił błąd połączenia z serwerem:\r\nLogin failed for user 'sa'.", password);
            Assert.DoesNotContain("Krok 2", password);
            Assert.EndsWith("Test nie przebiegł pomyślnie - wystąpiły błędy\r\n", password);

            // A database name the server lacks passes step 1 and fails in step 2.
            string missing = RunTest(() => new DB_Test(Db.Server, false, "Brak" + name, "sa", Db.Password)).Text;
            Assert.Contains("Krok 1. - Test połączenia - Ok.", missing);
            Assert.Contains("Krok 2. - Sprawdzanie bazy danych - Błąd\r\nBrak wybranej bazy danych.", missing);
            Assert.EndsWith("Test nie przebiegł pomyślnie - wystąpiły błędy\r\n", missing);
        }

        [Fact]
        public void CreatesTheDatabaseInTheDataFolderAndRunsTheShippedScript()
        {
            Db.NewDatabase();
            // A fresh name of "N" and 12 hex digits starts with a letter and is not on the server
            // yet; NewDatabase above only prepares the settings and folder.
            string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "installScrpt", "DRANOLIO.sql");
            var run = Install(name, script, false);

            Assert.Empty(run.Seen);
            Assert.Contains("Krok 2. - Sprawdzanie bazy danych - OK", run.Text);
            Assert.Contains("Krok 3. - Instalacja bazy danych .. OK", run.Text);
            Assert.Contains("Krok 4- Pomyślnie zainstalowano tabele bazy danych", run.Text);
            // The new database's file is placed in the Data folder under the program folder.
            Assert.True(File.Exists(Path.Combine(INIT.exePath, "Data", name + ".mdf")));
            // the program's USERS table with its defaults
            ConnectionString.SetConnString(Db.Server, false, name, "sa", Db.Password);
            Assert.True(UserController.AddAdminToEmptyTable());
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from USERS where isDeleted = 0 and userGuid is not null and createdOn is not null", name)));
        }

        [Fact]
        public void ScriptOnlyRunsTheScriptInTheExistingDatabaseWithItsNamesFilledIn()
        {
            string name = Db.NewDatabase();
            // The installer replaces #DB# with the database name and #DBO# with the owner, so the
            // table is named T_dbo and its row holds the database's name.
            string script = WriteScript("USE [#DB#]\nGO\nCREATE TABLE [dbo].[T_#DBO#] (id int, baza nvarchar(50))\nGO\nINSERT INTO [dbo].[T_#DBO#] VALUES (1, '#DB#')\nGO\n");
            var run = Install(name, script, true);

            Assert.Contains("Krok 2. - Instalacja tabel bazy danych ... \r\nKrok 2- Pomyślnie zainstalowano tabele bazy danych", run.Text);
            // In script-only mode the steps are numbered differently, no database is created (no
            // step 3) and no Data folder appears.
            Assert.DoesNotContain("Krok 3", run.Text);
            Assert.Equal(name, Scalar("select baza from T_dbo where id = 1", name));
            Assert.False(Directory.Exists(Path.Combine(INIT.exePath, "Data")));

            // an error of the script is shown with the server's message
            run = Install(name, script, true);
            // Running the same script again fails on the existing table, and the server's message
            // reaches the log.
            Assert.Contains("Krok 2- Błąd w instalacji baz danych: There is already an object named", run.Text);
        }

        [Fact]
        public void SkipScriptCreatesAnEmptyDatabaseWithoutAScriptFile()
        {
            Db.NewDatabase();
            string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // With the script skipped, no script file is needed and the new database has no
            // tables.
            var run = Install(name, "", true, skipScript: true);

            Assert.Contains("Krok 3. - Instalacja bazy danych .. OK", run.Text);
            Assert.Contains("Krok 4. - Instalacja tabel bazy danych ... Pominięto", run.Text);
            Assert.True(Exists(name));
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from INFORMATION_SCHEMA.TABLES", name)));
        }

        [Fact]
        public void AnExistingDatabaseIsKeptWhenTheWarningIsDeclinedAndRecreatedWithDeleteIfExists()
        {
            string name = Db.NewDatabase();
            Scalar("create table STARA (id int)", name);

            // Declining the warning about an existing database leaves it as it was, its table
            // STARA included.
            var kept = Install(name, "", false, skipScript: true, answers: new object[] { "Instalacja skryptów w istniejącej bazie", DialogResult.No });
            Assert.Single(kept.Seen);
            Assert.Contains("Baza została znaleziona.", kept.Text);
            Assert.Contains("Krok 2 - Nie można zainstalować bazy danych", kept.Text);
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'STARA'", name)));

            // With delete-if-exists no warning is shown; the database is dropped and created anew,
            // empty, with its file in Data.
            var recreated = Install(name, "", false, skipScript: true, delete: true);
            Assert.Empty(recreated.Seen);
            Assert.Contains("Krok 3. - Instalacja bazy danych .. OK", recreated.Text);
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from INFORMATION_SCHEMA.TABLES", name)));
            Assert.True(File.Exists(Path.Combine(INIT.exePath, "Data", name + ".mdf")));
        }

        [Fact]
        public void InstallRefusesNamesThatWouldBreakTheScriptAndAMissingScriptFile()
        {
            Db.NewDatabase();
            string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string script = WriteScript("SELECT 1\n");
            const string refused = "Nieprawidłowa nazwa bazy danych lub użytkownika";
            // The three runs happen in order while the array is built: a "]" in the name, an
            // apostrophe in the owner and a missing script file. Each is refused with one box
            // before any log is written, and no database is created.
            foreach (var run in new[]
            {
                Install(name + "]", script, false, answers: new object[] { refused, DialogResult.OK }),
                Install(name, script, false, owner: "o'k", answers: new object[] { refused, DialogResult.OK }),
                Install(name, script + ".brak", false, answers: new object[] { "Brak pliku ze skryptem", DialogResult.OK }),
            })
            {
                Assert.Single(run.Seen);
                Assert.Equal("", run.Text);
            }
            Assert.False(Exists(name));
            Assert.False(Exists(name + "]"));
        }

        [Fact]
        public void ScriptButtonOpensTheProgramsInstallScriptFolder()
        {
            // the program's folder is the test's output, where DRANOLIO.csproj copies installScrpt
            string temp = Ui.NewProgramFolder();
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            Assert.True(File.Exists(Path.Combine(dir, "installScrpt", "DRANOLIO.sql")));
            var folders = new List<string>();
            // The test output has an installScrpt folder and the temporary folder has none. The
            // dialog starts in installScrpt when it exists and in the program folder itself
            // otherwise.
            foreach (string program in new[] { dir, temp })
            {
                // exePath and exePathB are set together; exePathB is the same path with a trailing
                // backslash.
                INIT.exePath = program;
                INIT.exePathB = program + "\\";
                Show(() => new DB_InstallScript(), f => { Ui.Click(f, "button1"); folders.Add(Ui.Get<OpenFileDialog>(f, "openFileDialog1").InitialDirectory); },
                    null, null, "Open", DialogResult.Cancel); // Mono's OpenFileDialog
            }
            Assert.Equal(new[] { dir + "\\installScrpt", temp }, folders);
        }

        [Fact]
        public void DetachedDatabaseKeepsItsFileAndAttachingItBackBringsBackItsRows()
        {
            string name = Db.NewDatabase();
            string file = Path.Combine(INIT.exePath, name + ".mdf");
            Scalar("create table WIERSZE (id int, tekst nvarchar(20)); insert into WIERSZE values (1, 'jeden'); insert into WIERSZE values (2, 'dwa')", name);

            // Detach asks for confirmation and then reports success; the database leaves the
            // server but its mdf file stays.
            var detach = Show(() => new DB_Detach(), f => { Ui.Get<TextBox>(f, "textBoxDatabase").Text = name; Ui.Click(f, "myButtonStart"); },
                null, null, "Czy na pewno chcesz odłączyć", DialogResult.Yes, "poprawnie odłączona", DialogResult.OK);
            Assert.Equal(2, detach.Seen.Count);
            Assert.False(Exists(name));
            Assert.True(File.Exists(file));

            // Attaching the same file under the same name brings back both rows.
            var attach = Show(() => new DB_Attach(), f =>
            {
                Ui.Get<TextBox>(f, "textBoxDatabase").Text = name;
                Ui.Get<TextBox>(f, "textBoxFile").Text = file;
                Ui.Click(f, "myButtonStart");
            }, null, null, "poprawnie podłączona", DialogResult.OK);
            Assert.Single(attach.Seen);
            Assert.True(Exists(name));
            Assert.Equal(2, Convert.ToInt32(Scalar("select count(*) from WIERSZE", name)));
            Assert.Equal("dwa", Scalar("select tekst from WIERSZE where id = 2", name));
        }

        [Fact]
        public void AttachAndDetachMarkAnEmptyNameAndAttachShowsTheServersError()
        {
            Db.NewDatabase();
            string[] marks = new string[3];
            // An empty name is marked on its box and no box is shown.
            var detach = Show(() => new DB_Detach(), f =>
            {
                Ui.Get<TextBox>(f, "textBoxDatabase").Text = "";
                Ui.Click(f, "myButtonStart");
                marks[0] = Ui.Error(f, "textBoxDatabase");
            });
            var attach = Show(() => new DB_Attach(), f =>
            {
                Ui.Get<TextBox>(f, "textBoxDatabase").Text = "";
                Ui.Click(f, "myButtonStart");
                marks[1] = Ui.Error(f, "textBoxDatabase");
                marks[2] = Ui.Error(f, "textBoxFile");
                // After the empty-field marks, a file that does not exist is tried; the server's
                // error is shown in a box, and no database "Brak" is created.
                Ui.Get<TextBox>(f, "textBoxDatabase").Text = "Brak";
                Ui.Get<TextBox>(f, "textBoxFile").Text = Path.Combine(INIT.exePath, "brak.mdf");
                Ui.Click(f, "myButtonStart");
            }, null, null, "Wystąpił błąd:Unable to open the physical file", DialogResult.OK);
            Assert.Empty(detach.Seen);
            Assert.Single(attach.Seen);
            Assert.Equal(new[] { "Należy podać nazwę bazy danych", "Należy podać nazwę bazy danych", "Należy wskazać plik bazy danych" }, marks);
            Assert.False(Exists("Brak"));
        }

        [Fact]
        public void SqlCommandShowsRowsNoRowsOrTheErrorAndCanConnectToTheServerOnly()
        {
            string name = Db.NewDatabaseWithAdmin();
            var results = new List<string>();
            Show(() => new DB_SQLScript(), f =>
            {
                var query = Ui.Get<TextBox>(f, "textBoxQUERY");
                // A leading "+" ticks checkBox1 and is stripped from the query. With it, the form
                // connects to the server only, so DB_NAME() gives master instead of the test
                // database.
                foreach (var q in new[] { "select userLogin, userName from USERS", "update USERS set userInfo = 'x'", "select * from NIEMA", "select DB_NAME()", "+select DB_NAME()" })
                {
                    Ui.Get<CheckBox>(f, "checkBox1").Checked = q.StartsWith("+");
                    query.Text = q.TrimStart('+');
                    Ui.Click(f, "myButtonStart");
                    results.Add(Ui.Get<TextBox>(f, "textBoxRESULT").Text);
                }
            });
            string nl = Environment.NewLine;
            // Each row is shown as its fields, each followed by ';', and then a newline. A command
            // with no result set gives a fixed message, and an error shows the server's message
            // after a prefix.
            Assert.Equal(new[]
            {
                "admin;Administrator;" + nl,
                "Polecenie wykonane ale nic nie zwrócono",
                "Wystąpił błąd:" + nl + "Invalid object name 'NIEMA'.",
                name + ";" + nl,
                "master;" + nl,
            }, results);
            // The update was really applied to the database.
            Assert.Equal("x", Scalar("select userInfo from USERS", name));
        }

        /// <summary>
        /// libc calls used to point file descriptor 1 at a file while the button is clicked.
        /// </summary>
        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int fd2);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc", EntryPoint = "open")] private static extern int open_(string path, int flags, int mode);

        [Fact]
        public void InstallServerOpensTheDownloadPageThroughShellExecute()
        {
            Ui.NewProgramFolder();
            string output = Path.Combine(INIT.exePath, "stdout.txt");
            var run = Show(() => new DB_Cfg(), f =>
            {
                // the shell32 stand-in prints to the process's standard output: fd 1 goes to a file meanwhile
                int saved = dup(1), fd = open_(output, 0x241, 420); // O_WRONLY | O_CREAT | O_TRUNC, 0644
                dup2(fd, 1);
                // The finally block restores standard output even when the click throws, and
                // closes both the file's descriptor and the saved copy.
                try { Ui.Click(f, "myButtonInstallServer"); }
                finally { dup2(saved, 1); close(fd); close(saved); }
            });
            Assert.Empty(run.Seen);
            // Clicking the install-server button asks the shell to open INIT.downloadDBurl.
            Assert.Equal("ShellExecute: Open " + INIT.downloadDBurl + "\n", File.ReadAllText(output));
        }
    }
}
