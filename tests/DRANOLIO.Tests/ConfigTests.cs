/*
 * Checks that Config keeps values through a real write and reread. Each test gets its own program
 * folder from Ui.NewProgramFolder and writes values with Config's writers. WriteConfig then puts
 * them in Config.ini, and Load_config reads them back, so the asserts test both the file's text
 * and the values parsed from it. AccessRulesTests checks group names and access levels on
 * GroupController and UserController. These work on static state, so the test ends with LogOut to
 * leave no level behind for later tests.
 */
using System;
using System.IO;
using ADMIN;
using Xunit;

namespace DRANOLIO.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Called after WriteConfig so that the reads which follow see values parsed back from
        /// Config.ini and not those kept in memory from the writes; the second flag is off, so the
        /// file is read as plain text.
        /// </summary>
        private static void Reload()
        {
            Config.Load_config(true, false, true);
        }

        [Fact]
        public void PlainEncryptedAndMultiLineValuesSurviveAFreshRead()
        {
            string dir = Ui.NewProgramFolder();
            Config.WriteValue("Main", "Port", 587);
            Config.WriteValue("Main", "Path", @"C:\dane\plik.txt");
            // The secret holds an '=' and a backslash, so the round trip also checks that the
            // encoding keeps the key=value split and the escapes intact.
            Config.WriteEncryptedValue("Main", "Password", "tajne=hasło\\x");
            // A CRLF, a tab and a literal backslash-n in one value check that the multi-line
            // encoding is reversible and does not mistake the literal "\n" for a real line break.
            Config.WriteMultiLineValue("Main", "Body", "linia 1\r\n\tlinia 2\\n");
            Config.WriteConfig();

            string file = File.ReadAllText(Path.Combine(dir, "Config.ini"));
            // Neither the secret nor the raw CRLF of the multi-line value may reach the file; a
            // raw line break would split the value into extra ini lines.
            Assert.DoesNotContain("tajne", file);
            Assert.DoesNotContain("linia 1\r\n", file);

            Reload();
            Assert.Equal(587, Config.ReadIntValue("Main", "Port", 0));
            Assert.Equal(@"C:\dane\plik.txt", Config.ReadValue("Main", "Path"));
            Assert.Equal("tajne=hasło\\x", Config.ReadEncryptedValue("Main", "Password"));
            Assert.Equal("linia 1\r\n\tlinia 2\\n", Config.ReadMultiLineValue("Main", "Body"));
            // missing keys and unreadable values give the defaults
            Assert.Equal("x", Config.ReadValue("Main", "Brak", "x"));
            // Path holds text that is neither a bool nor an int, so both typed readers fall back
            // to their defaults rather than throwing.
            Assert.True(Config.ReadBoolValue("Main", "Path", true));
            Assert.Equal(7, Config.ReadIntValue("Main", "Path", 7));
            // A value that was not written encrypted gives "" from ReadEncryptedValue.
            Assert.Equal("", Config.ReadEncryptedValue("Main", "Path"));
        }

        [Fact]
        public void EncryptedFileIsReadOnlyWithItsFlags()
        {
            string dir = Ui.NewProgramFolder();
            // With the second flag set the whole file is written encrypted, so the plain value
            // must not show in the file; loading again with the same flags brings it back.
            Config.Load_config(true, true, false);
            Config.WriteValue("S", "K", "wartość");
            Config.WriteConfig();
            Assert.DoesNotContain("wartość", File.ReadAllText(Path.Combine(dir, "Config.ini")));
            Config.Load_config(true, true, false);
            Assert.Equal("wartość", Config.ReadValue("S", "K"));

            // A plain file written by hand is read only when the third flag is true; with it false
            // the same key comes back as "".
            File.WriteAllText(Path.Combine(dir, "Config.ini"), "[S]\r\nK=jawny\r\n");
            Config.Load_config(true, true, true);
            Assert.Equal("jawny", Config.ReadValue("S", "K"));
            Config.Load_config(true, true, false);
            Assert.Equal("", Config.ReadValue("S", "K"));
        }

        [Fact]
        public void RemoveRenameAndCloneKeepTheOtherValues()
        {
            Ui.NewProgramFolder();
            Config.WriteValue("A", "k1", "1");
            Config.WriteValue("A", "k2", "2");
            Config.WriteValue("B", "k1", "b");
            Config.WriteValue("A", "k3", "3");

            // RemoveValue reports whether a key was there: true the first time, false once it is
            // gone.
            Assert.True(Config.RemoveValue("A", "k2"));
            Assert.False(Config.RemoveValue("A", "k2"));
            // The rename moves the value: the old key reads as "" and the new one holds "3".
            Config.RenameKeyName("A", "k3", "trzy");
            Assert.Equal("", Config.ReadValue("A", "k3"));
            Assert.Equal("3", Config.ReadValue("A", "trzy"));

            Assert.Equal("C", Config.CloneSection("A", "C"));
            Assert.Equal("Brak", Config.CloneSection("Brak", "D"));
            // C was cloned after the rename of k3, so after the reload C must hold "trzy" while A2
            // keeps k1; section B must be untouched.
            Config.RenameSectionName("A", "A2");
            Assert.False(Config.IsSectionExists("A"));
            Config.WriteConfig();
            Reload();
            Assert.Equal("1", Config.ReadValue("A2", "k1"));
            Assert.Equal("3", Config.ReadValue("C", "trzy"));
            Assert.Equal("b", Config.ReadValue("B", "k1"));
            Assert.False(Config.IsSectionExists("D"));
        }

        [Fact]
        public void SectionsPerMachineAndUser()
        {
            Ui.NewProgramFolder();
            // Per-user sections carry the prefix machine name, "_", user name, "_".
            string mux = Environment.MachineName + "_" + Environment.UserName + "_";
            INIT.useMultiUserConfig = true;
            Assert.Equal(mux + "Main", Config.machine("Main"));
            // machine() does not add the prefix a second time to a name that already carries it.
            Assert.Equal(mux + "Main", Config.machine(mux + "Main"));

            Config.WriteValue("Main", "k", "wspólna");
            // CloneSectionToMachineName copies the common section into the prefixed one and
            // returns the prefixed name.
            Assert.Equal(mux + "Main", Config.CloneSectionToMachineName("Main"));
            Assert.Equal("wspólna", Config.ReadValue(mux + "Main", "k"));

            // no common section: copied from another user's section on this machine
            Config.WriteValue(Environment.MachineName + "_inny_Druk", "k", "innego");
            Assert.Equal(mux + "Druk", Config.CloneSectionToMachineNameFromOtherMachineOrSection("Druk"));
            Assert.Equal("innego", Config.ReadValue(mux + "Druk", "k"));

            // With the flag off, machine() returns names unchanged; the flag is static, so it is
            // set back to true for the other tests.
            INIT.useMultiUserConfig = false;
            Assert.Equal("Main", Config.machine("Main"));
            INIT.useMultiUserConfig = true;
        }
    }

    public class AccessRulesTests
    {
        [Fact]
        public void GroupsAndAccessLevels()
        {
            // Group names are looked up by level index; both Length and -1 fall outside the list
            // and give NoAccesLevelText.
            Assert.Equal("Użytkownicy", GroupController.getUserGroupName(2));
            Assert.Equal(GroupController.NoAccesLevelText, GroupController.getUserGroupName(GroupController.Length));
            Assert.Equal(GroupController.NoAccesLevelText, GroupController.getUserGroupName(-1));
            Assert.Equal(0, GroupController.getUserAccesLevelByName("ADMINISTRATORZY"));
            Assert.Equal((int)uprawnienia.NoAccess, GroupController.getUserAccesLevelByName("nikt"));
            Assert.Equal((int)uprawnienia.NoAccess, GroupController.Length);
            // IsInRole gives true for "Goście" with 4 and false with 0, and true for
            // NoAccesLevelText with 0.
            Assert.True(GroupController.IsInRole("Goście", 4));
            Assert.False(GroupController.IsInRole("Goście", 0));
            Assert.True(GroupController.IsInRole(GroupController.NoAccesLevelText, 0));

            // After LogOut the user has no access at all, not even Guest.
            UserController.LogOut();
            Assert.True(UserController.noAccess());
            Assert.False(UserController.haveAcces(uprawnienia.Guest));
            // haveAcces holds for every level up to the current one: Uzytkownik covers Guest and
            // itself but not UzytkownikZaawansowany, and only Administrator makes isAdmin true.
            UserController.userAccessLevel = uprawnienia.Uzytkownik;
            Assert.True(UserController.haveAcces(uprawnienia.Guest));
            Assert.True(UserController.haveAcces(uprawnienia.Uzytkownik));
            Assert.False(UserController.haveAcces(uprawnienia.UzytkownikZaawansowany));
            Assert.False(UserController.isAdmin());
            UserController.userAccessLevel = uprawnienia.Administrator;
            Assert.True(UserController.isAdmin());
            Assert.Equal("Administratorzy", GroupController.getCurrentUserGroupName());
            UserController.LogOut();
        }
    }
}
