/*
 * Drives the start-up Splash form through real message loops to check first-run administrator
 * creation, login validation, remembered logins and the limit on wrong passwords. RunSplash runs
 * the form on an STA thread and feeds it one login action each time the login button is enabled
 * and the form visible, while Ui.Answers replies to the message boxes that appear meanwhile. Both
 * tests begin from a new database, and the remembered-login checks reload the config before each
 * read so that stored values are seen anew.
 */
using System;
using System.Windows.Forms;
using ADMIN;
using Xunit;

namespace DRANOLIO.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs Splash(false) to its end with the answers made on its own thread (a timer ticks only
        /// on the thread that starts it); each time the login form is ready, the next action types
        /// into it and clicks "Zaloguj".
        /// </summary>
        private static Splash RunSplash(Func<Ui.Answers> answers, params Action<Splash>[] logins)
        {
            // Set before the Splash is constructed, so the constructor already sees it.
            Splash.fastRun = true;
            Splash splash = null;
            Ui.Sta(() =>
            {
                splash = new Splash(false);
                int next = 0;
                // Created inside the Sta callback so its ticks arrive on the thread that runs the
                // form; polling every 150 ms lets each action wait until the form is ready again.
                var timer = new Timer { Interval = 150 };
                timer.Tick += (s, e) =>
                {
                    // Once next reaches logins.Length, further ticks do nothing; the Enabled and
                    // Visible checks keep an action from typing into a form that is busy or
                    // hidden.
                    if (next < logins.Length && Ui.Get<Button>(splash, "myButtonLogin").Enabled && splash.Visible)
                    {
                        logins[next++](splash);
                        Ui.Click(splash, "myButtonLogin");
                    }
                };
                timer.Start();
                // answers() is called on the form's thread and disposed when Application.Run
                // returns, so its replies apply only while this Splash runs.
                using (answers())
                    Application.Run(splash);
                timer.Stop();
            });
            // Returned after its loop ends so a caller can still read its controls, as the
            // wrong-password test does with label9.
            return splash;
        }

        private static Action<Splash> Type(string login, string password, bool remember = false)
        {
            return s =>
            {
                Ui.Get<TextBox>(s, "textBox1").Text = login;
                Ui.Get<TextBox>(s, "textBox2").Text = password;
                Ui.Get<CheckBox>(s, "checkBox1").Checked = remember;
            };
        }

        [Fact]
        public void StartOffersTheAdministratorThenLogsInAndRemembersTheLogin()
        {
            ConnectionString.defaultDBName = Db.NewDatabase();
            Assert.True(UserController.Create_USERS_Table());
            string empty = null, tooShort = null;
            Ui.Answers answers = null;
            // The actions run in order: blank fields, then a one-character password, then valid
            // details with remember ticked; each action first reads the errors that the previous
            // attempt left on the form.
            RunSplash(() => answers = new Ui.Answers()
                .On("Nie znaleziono żadnego użytkownika", DialogResult.Yes)
                .On("Utworzono administratora", DialogResult.OK),
                s => { Type("", "")(s); },
                s => { empty = Ui.Error(s, "textBox1"); tooShort = Ui.Error(s, "textBox2"); Type("admin", "a")(s); },
                s => { Assert.Equal("Hasło jest za krótkie", Ui.Error(s, "textBox2")); Type("admin", "admin", true)(s); });

            // Exactly two message boxes are expected: the offer to create an administrator and the
            // confirmation that it was created.
            Assert.Equal(2, answers.Seen.Count);
            Assert.Equal("Podaj nazwę użytkownika !!!", empty);
            Assert.Equal("Hasło jest za krótkie", tooShort);
            Assert.True(UserController.isLoggedIn);
            Assert.Equal("Administrator", UserController.userName);
            Assert.Equal("Administratorzy", GroupController.getCurrentUserGroupName());

            // the next start logs in by itself from the remembered login
            Config.Load_config(true, false, true);
            // The second run has no login actions, so it only ends logged in if the remembered
            // login is used without any typing.
            UserController.LogOut();
            RunSplash(() => new Ui.Answers());
            Assert.True(UserController.isLoggedIn);

            // until the stored login fails: then it is forgotten
            Assert.True(UserController.UpdateUser(UserController.userID, "Administrator", "admin", PROCKI.MD5String_Encryption("nowe"), 0, "", "", false));
            Config.Load_config(true, false, true);
            Assert.False(UserController.TryLogInRemembered());
            // Reloaded again so that the read sees what the failed remembered login left in the
            // config.
            Config.Load_config(true, false, true);
            Assert.Equal("", Config.ReadEncryptedValue(Config.machine("USERS"), "UserLogin"));
        }

        [Fact]
        public void FourthWrongPasswordEndsTheProgram()
        {
            ConnectionString.defaultDBName = Db.NewDatabaseWithAdmin();
            Config.WriteConfig();
            var labels = new System.Collections.Generic.List<string>();
            // Each action reads label9 before it types, so the first entry is the label from
            // before any attempt.
            Action<Splash> wrong = s => { labels.Add(Ui.Get<Label>(s, "label9").Text); Type("admin", "zle")(s); };
            var splash = RunSplash(() => new Ui.Answers(), wrong, wrong, wrong, wrong);
            // The entry from before any attempt is dropped, and the text after the fourth attempt
            // is read from the returned form.
            labels.RemoveAt(0);
            labels.Add(Ui.Get<Label>(splash, "label9").Text);

            Assert.False(UserController.isLoggedIn);
            // Cutting off the shared prefix leaves only the count: 3, 2 and 1 tries remaining,
            // then 0 with the closing notice.
            Assert.Equal(new[] { "3 próby", "2 próby", "1 próbę", "0 prób. Zamykam program." },
                labels.ConvertAll(l => l.Substring("Nieprawidłowe logowanie masz jeszcze ".Length)));
        }
    }
}
