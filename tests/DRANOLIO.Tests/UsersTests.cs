/*
 * Exercises the user-administration forms and UserController against new databases: adding,
 * editing, deleting and restoring accounts in users_list, the password-change form's checks and
 * try counter, grid printing drawn page by page onto bitmaps, printer selection, and print
 * preview. Forms run on an STA thread through Ui.Sta, and Pump lets queued window messages finish
 * between steps. While it is in scope, Ui.Answers fills in or closes dialogs that it matches by
 * title or message text. UserController keeps the current user in static members that both the
 * forms and later logins change, so several checks log the administrator in again before going on.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using ADMIN;
using ADMIN.PRINT;
using ADMIN.USERS;
using Xunit;

namespace DRANOLIO.Tests
{
    public class UsersTests
    {
        /// <summary>
        /// Ten rounds of DoEvents with 20 ms sleeps, about 200 ms in all, give the form time to
        /// handle the messages raised by the previous step.
        /// </summary>
        private static void Pump()
        {
            for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(20); }
        }

        private static DataGridView Grid(users_list f)
        {
            return Ui.Get<DataGridView>(f, "dataGridView1");
        }

        /// <summary>Switches the list's view (0 active, 1 deleted, 2 all) and returns the logins shown.</summary>
        private static string[] View(users_list f, int view)
        {
            // The grid is read only after Pump, so that the view switch has taken effect before
            // rows are collected.
            Ui.Get<ToolStripComboBox>(f, "toolStripComboBox1").SelectedIndex = view;
            Pump();
            return Grid(f).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["uLogin"].Value).ToArray();
        }

        private static DataGridViewRow Select(users_list f, string login)
        {
            DataGridView g = Grid(f);
            // First throws if no row shows that login, so a missing account fails the test at this
            // lookup.
            DataGridViewRow row = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["uLogin"].Value == login);
            // Setting CurrentCell makes this row the current one, which the toolbar buttons then
            // act on.
            g.CurrentCell = row.Cells["uName"];
            return row;
        }

        private static void Type(Form f, string box, string text)
        {
            Ui.Get<TextBox>(f, box).Text = text;
        }

        [Fact]
        public void AdministratorAddsEditsDeletesAndRestoresAccountsInTheList()
        {
            Db.NewDatabaseWithAdmin();
            Assert.True(UserController.Login("admin", "admin"));
            string loadedName = null, loadedGroup = null;
            Ui.Sta(() =>
            {
                var list = new users_list();
                list.Show();
                Pump();
                DataGridView grid = Grid(list);
                // The add and edit dialogs are filled in and submitted from inside their handlers,
                // and the delete confirmation is answered Yes.
                var answers = new Ui.Answers()
                    .On("Nowy użytkownik", f =>
                    {
                        Type(f, "name_textBox", "Jan Kowalski");
                        Type(f, "login_textBox", "jan");
                        Type(f, "pass_textBox", "tajne1");
                        Type(f, "pass_conf_textBox", "tajne1");
                        Type(f, "email_textBox", "jan@example.com");
                        // Group index 3 is expected to appear in the list as "Użytkownicy z
                        // ograniczeniami".
                        Ui.Get<ComboBox>(f, "group_comboBox").SelectedIndex = 3;
                        Ui.Click(f, "myButtonStart");
                    })
                    .On("Edycja użytkownika", f =>
                    {
                        loadedName = Ui.Get<TextBox>(f, "name_textBox").Text;
                        loadedGroup = Ui.Get<ComboBox>(f, "group_comboBox").Text;
                        Type(f, "name_textBox", "Jan Nowak");
                        Type(f, "email_textBox", "nowak@example.com");
                        Type(f, "info_textBox", "magazyn");
                        Type(f, "pass_textBox", "nowe12");
                        Type(f, "pass_conf_textBox", "nowe12");
                        Ui.Get<ComboBox>(f, "group_comboBox").SelectedIndex = 1;
                        // Unticking active is what moves the account from the active view into the
                        // deleted view.
                        Ui.Get<CheckBox>(f, "active_checkBox").Checked = false;
                        Ui.Click(f, "myButtonStart");
                    })
                    .On("Czy na pewno chcesz usunąć", DialogResult.Yes);
                using (answers)
                {
                    // add: the new account is listed with its group name and can log in
                    Ui.Get<ToolStripButton>(list, "toolStripButtonADD").PerformClick();
                    // The add dialog has already been filled and submitted by its handler by the
                    // time PerformClick returns.
                    Assert.Equal(new[] { "admin", "jan" }, View(list, 0));
                    Assert.Equal("Użytkownicy z ograniczeniami", Select(list, "jan").Cells["uAccessLevel"].Value);
                    // Logging in as the new account replaces the current user, so admin logs back
                    // in before any further admin actions.
                    Assert.True(UserController.Login("jan", "tajne1"));
                    Assert.True(UserController.Login("admin", "admin"));

                    // edit by a double click: switching the account off moves it to the deleted view
                    DataGridViewRow jan = Select(list, "jan");
                    // Called directly with column 1 and the row's index, in place of a real double
                    // click.
                    Ui.Call(list, "dataGridView1_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, jan.Index));
                    // Editing leaves the administrator logged in.
                    Assert.True(UserController.isLoggedIn);
                    Assert.Equal(new[] { "admin" }, View(list, 0));
                    Assert.Equal(new[] { "jan" }, View(list, 1));
                    // After switching to view 1, row 0 is the only row, the edited account.
                    Assert.Equal("Jan Nowak", grid["uName", 0].Value);
                    Assert.Equal("Użytkownicy zaawansowani", grid["uAccessLevel", 0].Value);
                    Assert.Equal(false, grid["Aktywny", 0].Value);

                    // restore from the deleted view, then delete again from the active view
                    Assert.Equal("Przywróć użytkownika", Ui.Get<ToolStripButton>(list, "toolStripButtonDEL").Text);
                    // In the deleted view the button reads as restore, so the same click brings
                    // the account back.
                    Select(list, "jan");
                    Ui.Get<ToolStripButton>(list, "toolStripButtonDEL").PerformClick();
                    Assert.Empty(View(list, 1));
                    Assert.Equal(new[] { "admin", "jan" }, View(list, 0));
                    // The password set in the edit works once the account is restored.
                    Assert.True(UserController.Login("jan", "nowe12"));
                    Assert.True(UserController.Login("admin", "admin"));
                    Select(list, "jan");
                    Ui.Get<ToolStripButton>(list, "toolStripButtonDEL").PerformClick();
                    Assert.Equal(new[] { "admin" }, View(list, 0));

                    // all accounts: the deleted one unticked and pink
                    Assert.Equal(new[] { "admin", "jan" }, View(list, 2));
                    // In the all-accounts view the delete button is hidden.
                    Assert.False(Ui.Get<ToolStripButton>(list, "toolStripButtonDEL").Visible);
                    // The row colours are read only after a repaint has been pumped.
                    grid.Refresh();
                    Pump();
                    Assert.Equal(new object[] { true, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Aktywny"].Value).ToArray());
                    Assert.Equal(new[] { Color.Empty, Color.Pink }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.DefaultCellStyle.BackColor).ToArray());
                    // Only one confirmation was shown: the restore asked nothing and the second
                    // delete asked once.
                    Assert.Equal(new[] { "Czy na pewno chcesz usunąć wybranego użytkownika ?" }, answers.Seen.Where(s => s.StartsWith("Czy")).ToArray());
                }

                // widths and size are kept for the next opening; "reset kolumn" gives the designer's
                grid.Columns["uName"].Width = 321;
                list.Size = new Size(900, 500);
                list.Close();
                var again = new users_list();
                again.Show();
                Pump();
                Assert.Equal(new Size(900, 500), again.Size);
                Assert.Equal(321, Grid(again).Columns["uName"].Width);
                Ui.Call(again, "linkLabel_reset_kolumn_LinkClicked", null, null);
                Assert.Equal(200, Grid(again).Columns["uName"].Width);
                Ui.Call(again, "linkLabel1_LinkClicked", null, null);
                // The copied text splits into lines, and the header ends with a tab, so each cell
                // is followed by one.
                string[] copied = Clipboard.GetText().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal("Id uż.\tNazwisko i imię\tLogin\tGrupa użytkowników\tEmail\tAktywny\t", copied[0]);
                // A header line and one data line are expected.
                Assert.Equal(2, copied.Length);
                again.Close();
            });
            Assert.Equal("Jan Kowalski", loadedName);
            Assert.Equal("Użytkownicy z ograniczeniami", loadedGroup);
            // Id 2 is the account added above, since the new database holds only admin before it.
            Assert.True(UserController.GetUserDataByID(2, out string name, out string login, out string pass, out int group,
                out string email, out string info, out string guid, out bool deleted, out string cBy, out string cOn, out string mBy, out string mOn));
            // The record keeps the edit: group index 1, new email and info, marked deleted, and
            // last modified by admin.
            Assert.Equal(new object[] { "Jan Nowak", 1, "nowak@example.com", "magazyn", true, "admin" }, new object[] { name, group, email, info, deleted, mBy });
            // A deleted account cannot log in.
            Assert.False(UserController.Login("jan", "nowe12"));
        }

        [Fact]
        public void ChangePasswordMarksEachWrongFieldAndCountsTriesThenOnlyTheNewPasswordWorks()
        {
            Db.NewDatabaseWithAdmin();
            Assert.True(UserController.Login("admin", "admin"));
            Ui.Sta(() =>
            {
                // Collects only the visible validation labels in a fixed order, so each check
                // compares both which fields were flagged and the wording; label6 holds the try
                // counter.
                Func<Form, string[]> shown = f => new[] { "v_user_label", "v_old_pass_label", "v_new_pass_label", "v_new_pass_conf_label", "v_pass_ident_label", "label6" }
                    .Select(l => Ui.Get<Label>(f, l)).Where(l => l.Visible).Select(l => l.Text).ToArray();
                // Types all four fields and clicks the start button in one step.
                Action<Form, string, string, string, string> fill = (f, u, o, n, c) =>
                {
                    Type(f, "username_textBox", u); Type(f, "old_pass_textBox", o);
                    Type(f, "new_pass_textBox", n); Type(f, "new_pass_conf_textBox", c);
                    Ui.Click(f, "myButtonStart");
                };
                using (var answers = new Ui.Answers().On("Hasło zostało zmienione", DialogResult.OK))
                {
                    var f = new Change_pass();
                    f.Show();
                    Pump();
                    // All fields empty: each one is flagged, and 2 tries remain.
                    fill(f, "", "", "", "");
                    Assert.Equal(new[] { "Nalezy podać Login użytkownika", "Należy podać Stare Hasło !!!", "Należy podać Nowe Hasło !!!",
                        "Należy potwierdzić hasło !!!", "Podano nieprawidłowe parametry. Masz jescze 2 próby" }, shown(f));
                    // Every check fails at once: a wrong login and old password, a 3-character new
                    // password below the 4-character minimum, and a confirmation that does not
                    // match; 1 try remains.
                    fill(f, "Admin", "zle", "abc", "abcd");
                    Assert.Equal(new[] { "Podano zły login użytkownika !!!", "Stare Hasło jest nieprawidłowe !!!", "Nowe Hasło jest za krótkie (min. 4 znaki) !!!",
                        "Pola Nowe Hasło i Powtórz Nowe Hasło muszą się zgadzać !!!", "Podano nieprawidłowe parametry. Masz jescze 1 próbę" }, shown(f));
                    // After a failed try, the confirmation box is cleared.
                    Assert.Equal("", Ui.Get<TextBox>(f, "new_pass_conf_textBox").Text);
                    // The third try is valid, so the form closes with OK and only the success
                    // message has been shown.
                    fill(f, "admin", "admin", "nowe1", "nowe1");
                    Pump();
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                    Assert.False(f.Visible);
                    Assert.Single(answers.Seen);

                    // three wrong tries close the form and change nothing
                    var g = new Change_pass();
                    // A new form starts its own counter, so three mismatched confirmations close
                    // it with Cancel.
                    g.Show();
                    Pump();
                    for (int i = 0; i < 3; i++) fill(g, "admin", "nowe1", "nowe2", "inne2");
                    Assert.False(g.Visible);
                    Assert.Equal(DialogResult.Cancel, g.DialogResult);
                }
            });
            // Only the password from the first form works afterwards; the second form changed
            // nothing.
            Assert.False(UserController.Login("admin", "admin"));
            Assert.True(UserController.Login("admin", "nowe1"));
        }

        [Fact]
        public void PrintDrawsPagesWithTheirCountAndCutsTooLongText()
        {
            Ui.Sta(() =>
            {
                // A grid with a checkbox column, a 150-pixel text column and a hidden one; the
                // first row's 80 W characters are far wider than their column.
                var form = new Form();
                var grid = new DataGridView { AllowUserToAddRows = false, Dock = DockStyle.Fill };
                grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Aktywny", Width = 60 });
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Nazwa", Width = 150 });
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Ukryta", Width = 150, Visible = false });
                grid.Rows.Add(true, new string('W', 80), "x");
                // 100 rows in all, with ticks alternating.
                for (int i = 1; i < 100; i++) grid.Rows.Add(i % 2 == 0, "Wiersz " + i, "x");
                form.Controls.Add(grid);
                form.Show();
                Pump();

                // as print() sets it up before its PrintPage handler runs, drawing on a bitmap
                // instead of a printer
                var printer = (_do_not_use_directly)FormatterServices.GetUninitializedObject(typeof(_do_not_use_directly));
                Ui.Set(printer, "_tytul", "WYDRUK");
                Ui.Set(printer, "dataGridView1", grid);
                Ui.Set(printer, "curr_page", 1);
                Ui.Set(printer, "pages", 1);
                // The margins leave an 800 by 1000 area inside a page of 830 by 1040.
                var marginBounds = new Rectangle(15, 20, 800, 1000);
                int page = 0, lastRow = 0;
                bool more = true;
                var rowsOnPage = new System.Collections.Generic.List<int>();
                using (var font = new Font(FontFamily.GenericSansSerif, 9f))
                {
                    Ui.Set(printer, "_font", font);
                    // The limit of 20 pages stops the loop if HasMorePages were never to turn
                    // false.
                    while (more && page < 20)
                    {
                        using (var bmp = new Bitmap(830, 1040))
                        using (var g = Graphics.FromImage(bmp))
                        {
                            g.Clear(Color.White);
                            var e = new PrintPageEventArgs(g, marginBounds, new Rectangle(0, 0, 830, 1040), null);
                            page++;
                            Ui.Call(printer, "printDocument1_PrintPage", null, e);
                            more = e.HasMorePages;
                            // While more pages follow, curr_row is taken as the number of rows
                            // printed so far; after the last page all rows are done, so the grid's
                            // count is used.
                            int row = more ? Ui.Get<int>(printer, "curr_row") : grid.Rows.Count;
                            rowsOnPage.Add(row - lastRow);
                            lastRow = row;
                            if (page == 1)
                            {
                                // the first row's name is cut at its column: nothing is drawn right of it
                                int nameEnd = Ui.Get<int>(printer, "lm") + 30 + 60 + 5 + 150;
                                // Sums lm, the fixed offsets and the two visible column widths, 60
                                // and 150, then checks every second pixel from 25 pixels right of
                                // that point and inside the body area; a red value above 128 means
                                // no dark text spilled over.
                                for (int x = nameEnd + 25; x < marginBounds.Width; x += 2)
                                    for (int y = 70; y < marginBounds.Height - 30; y += 2)
                                        Assert.True(bmp.GetPixel(x, y).R > 128, "ink at " + x + "," + y);
                            }
                        }
                    }
                    // a caller's own print job: DrawToGraphics goes on from page to page as well
                    int drawn = 0;
                    // Each call gets the next page number and the page count from the loop above,
                    // and returns whether more pages follow; drawing stops at 20.
                    for (bool next = true; next && drawn < 20; )
                        using (var bmp = new Bitmap(830, 1040))
                        using (var g = Graphics.FromImage(bmp))
                            next = printer.DrawToGraphics(grid, 0, new PrintPageEventArgs(g, marginBounds, new Rectangle(0, 0, 830, 1040), null), font, ++drawn, page);
                    // Both drawing paths must give the same number of pages.
                    Assert.Equal(page, drawn);
                }
                int perPage = rowsOnPage[0];
                // Ceiling division: with 100 rows and 40 per page, (100 + 39) / 40 = 3 pages.
                int expected = (grid.Rows.Count + perPage - 1) / perPage;
                Assert.InRange(perPage, 10, 60);
                Assert.Equal(expected, page);
                Assert.Equal(expected, Ui.Get<int>(printer, "pages"));
                // Every page but the last holds the same number of rows as the first.
                Assert.All(rowsOnPage.Take(page - 1), n => Assert.Equal(perPage, n));
                form.Close();
            });
        }

        [Fact]
        public void DefaultPrinterModeUsesTheSystemsDefaultPrinterElseTheSavedOne()
        {
            Ui.NewProgramFolder();
            string section = Config.machine(printer.Section);
            Config.WriteValue(section, "PrinterName", "PDF2");
            // The saved name stays PDF2 in both runs: with the default mode on, the system's
            // default printer is expected, otherwise PDF2.
            foreach (bool useDefault in new[] { true, false })
            {
                Config.WriteValue(section, "UseDefaultPrinter", useDefault);
                using (var document = new PrintDocument())
                {
                    printer.configurePrinter(document);
                    Assert.Equal(useDefault ? printer.GetDefaultPrinterName() : "PDF2", document.PrinterSettings.PrinterName);
                }
            }
        }

        /// <summary>Takes the printer's place: counts the pages sent to it.</summary>
        private class PagesToPrinter : PrintController
        {
            /// <summary>
            /// Counts the pages started through this controller.
            /// </summary>
            public int Pages;

            /// <summary>
            /// Each page is drawn on a new bitmap, so nothing reaches a real printer.
            /// </summary>
            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                Pages++;
                return Graphics.FromImage(new Bitmap(850, 1100));
            }
        }

        [Fact]
        public void PrintPreviewShowsTheListAndSendsItToThePrinterOnlyWhenClosedWithOk()
        {
            Db.NewDatabaseWithAdmin();
            // 59 added accounts plus admin make 60 rows, which the preview checks below expect to
            // fill two pages.
            for (int i = 1; i < 60; i++)
                Assert.True(UserController.AddNewUser("Użytkownik " + i, "u" + i, "haslo", 4, "", ""));
            Assert.True(UserController.Login("admin", "admin"));
            var previewPages = new System.Collections.Generic.List<int>();
            var printedWhileOpen = new System.Collections.Generic.List<int>();
            bool ink = false, fontUsable = false;
            var toPrinter = new PagesToPrinter();
            Ui.Sta(() =>
            {
                var list = new users_list();
                list.Show();
                Pump();
                Action<DialogResult> preview = result =>
                {
                    // After Initialize, the document's controller is replaced so that anything
                    // sent to print is counted instead.
                    printer.Initialize();
                    Ui.Get<PrintDocument>(printer._printer, "printDocument1").PrintController = toPrinter;
                    // the preview window has no title of its own; one is given here to find it
                    Ui.Get<PrintPreviewDialog>(printer._printer, "printPreviewDialog1").Text = "Podgląd";
                    // The Print dialog is accepted through its accept button; errors are dismissed
                    // with OK.
                    using (new Ui.Answers()
                        .On("Print", f => f.AcceptButton.PerformClick())
                        .On("Podgląd", f =>
                        {
                            var control = ((PrintPreviewDialog)f).PrintPreviewControl;
                            // Waits up to 100 rounds of 20 ms until the preview control has filled
                            // page_infos.
                            for (int i = 0; i < 100 && Ui.Get<PreviewPageInfo[]>(control, "page_infos") == null; i++)
                            {
                                Application.DoEvents();
                                Thread.Sleep(20);
                            }
                            PreviewPageInfo[] pages = Ui.Get<PreviewPageInfo[]>(control, "page_infos");
                            previewPages.Add(pages.Length);
                            printedWhileOpen.Add(toPrinter.Pages);
                            var page = (Bitmap)pages.FirstOrDefault()?.Image;
                            // Scans the top quarter of the first page every 3 pixels and stops at
                            // the first dark pixel.
                            for (int x = 0; page != null && x < page.Width && !ink; x += 3)
                                for (int y = 0; y < page.Height / 4 && !ink; y += 3)
                                    ink = page.GetPixel(x, y).R < 128;
                            // The closing result decides whether the list is sent to the printer:
                            // OK prints it, Cancel does not.
                            f.DialogResult = result;
                        })
                        .On("Błąd", DialogResult.OK))
                    {
                        Ui.Get<ToolStripMenuItem>(list, "print_previewToolStripMenuItem").PerformClick();
                    }
                };
                preview(DialogResult.OK);
                // the program's end (INIT.UNLOAD) disposes the printer but not the list's font (every
                // form's default font); a print after it makes the printer anew
                printer.Dispose();
                // The list's font is still checked as usable after the printer has been disposed.
                fontUsable = list.Font.GetHeight() > 0;
                preview(DialogResult.Cancel);
                list.Close();
            });
            Assert.True(ink);
            Assert.True(fontUsable);
            // Both previews show 2 pages; nothing had been printed while the first was open, and
            // the 2 pages counted by the second come from the first one's OK, so Cancel added
            // none.
            Assert.Equal(new[] { 2, 2 }, previewPages);
            Assert.Equal(new[] { 0, 2 }, printedWhileOpen);
            Assert.Equal(2, toPrinter.Pages);
        }

        [Fact]
        public void UserControllerRefusesIncompleteUpdatesDeletedLoginsAndIgnoresLoginCase()
        {
            Db.NewDatabaseWithAdmin();
            Assert.True(UserController.AddNewUser("Ewa Lis", "Ewa", "haslo", 2, "", ""));
            Assert.True(UserController.Login("Ewa", "haslo"));
            int id = UserController.userID;
            string enc = PROCKI.MD5String_Encryption("haslo");
            // Each refused update lacks one part: an id of -1, an empty name, an empty login or an
            // empty password; the stored record is unchanged afterwards.
            Assert.False(UserController.UpdateUser(-1, "X", "Ewa", enc, 2, "", "", false));
            Assert.False(UserController.UpdateUser(id, "", "Ewa", enc, 2, "", "", false));
            Assert.False(UserController.UpdateUser(id, "X", "", enc, 2, "", "", false));
            Assert.False(UserController.UpdateUser(id, "X", "Ewa", "", 2, "", "", false));
            Assert.True(UserController.GetUserDataByID(id, out string name, out _, out string pass, out _, out _, out _, out _, out _, out _, out _, out _, out _));
            Assert.Equal(new[] { "Ewa Lis", enc }, new[] { name, pass });

            // The login match ignores case but does not accept a shorter prefix.
            Assert.True(UserController.UserExist("eWA"));
            Assert.False(UserController.UserExist("Ew"));

            // After the delete, a login with the stored hash is refused and no one is logged in.
            Assert.True(UserController.DELETE_User(id, true));
            Assert.False(UserController.LoginENC("Ewa", enc));
            Assert.False(UserController.isLoggedIn);
        }
    }
}
