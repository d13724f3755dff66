/*
 * Runs a change-password dialog for the logged-in user. The OK handler checks all four fields,
 * compares the login and old password against UserController's stored values, then asks
 * UserController.changePassword to apply the new one. The proby counter, reset to 3 on Load,
 * allows three failed submissions before the dialog closes itself with Cancel. Enter in each field
 * moves focus down the form. FormClosing saves the window size and logs a cancellation whenever
 * the dialog result is not OK.
 */
#pragma warning disable IDE0058, IDE0060
using System;
using System.Windows.Forms;
using ADMIN.USERS;

namespace ADMIN.USERS
{
    public partial class Change_pass : Form
    {
        public Change_pass()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks every field in one pass so all errors show together, each through its red label
        /// and errorProvider1. The checks run from the bottom field up to the top, so whichever
        /// ActiveControl assignment runs last leaves focus on the highest invalid field.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Hide the messages from the previous submission before checking again.
                v_user_label.Visible = false;
                v_old_pass_label.Visible = false;
                v_new_pass_label.Visible = false;
                v_pass_ident_label.Visible = false;
                v_new_pass_conf_label.Visible = false;
                errorProvider1.Clear();
                bool is_valid = true;
                if (new_pass_conf_textBox.Text == "")
                {
                    v_new_pass_conf_label.Visible = true;
                    ActiveControl = new_pass_conf_textBox;
                    v_new_pass_conf_label.Text = "Należy potwierdzić hasło !!!";
                    is_valid = false;
                    errorProvider1.SetError(new_pass_conf_textBox, v_new_pass_conf_label.Text);
                }
                // An empty new password and one under four characters share one label, so only one
                // of the two messages shows.
                if (new_pass_textBox.Text == "")
                {
                    v_new_pass_label.Visible = true;
                    ActiveControl = new_pass_textBox;
                    is_valid = false;
                    v_new_pass_label.Text = "Należy podać Nowe Hasło !!!";
                    errorProvider1.SetError(new_pass_textBox, v_new_pass_label.Text);
                }
                else if (new_pass_textBox.Text.Length < 4)
                {
                    v_new_pass_label.Visible = true;
                    ActiveControl = new_pass_textBox;
                    is_valid = false;
                    v_new_pass_label.Text = "Nowe Hasło jest za krótkie (min. 4 znaki) !!!";
                    errorProvider1.SetError(new_pass_textBox, v_new_pass_label.Text);
                }
                // This runs in addition to the empty checks above. On a mismatch the confirmation
                // box is emptied so it must be retyped, and a second press of OK then reports it
                // as empty as well.
                if (new_pass_textBox.Text != new_pass_conf_textBox.Text)
                {
                    v_pass_ident_label.Visible = true;
                    ActiveControl = new_pass_conf_textBox;
                    new_pass_conf_textBox.Text = "";
                    is_valid = false;
                    errorProvider1.SetError(new_pass_conf_textBox, v_pass_ident_label.Text);
                }
                // The old password is checked for a match only when it is given: its text is
                // passed through PROCKI.MD5String_Encryption and the result is compared with
                // UserController.userPassword. The login below is compared in the same way with
                // UserController.userLogin.
                if (old_pass_textBox.Text == "")
                {
                    v_old_pass_label.Visible = true;
                    ActiveControl = old_pass_textBox;
                    is_valid = false;
                    v_old_pass_label.Text = "Należy podać Stare Hasło !!!";
                    errorProvider1.SetError(old_pass_textBox, v_old_pass_label.Text);
                }
                else if (PROCKI.MD5String_Encryption(old_pass_textBox.Text) != UserController.userPassword)
                {
                    v_old_pass_label.Visible = true;
                    ActiveControl = old_pass_textBox;
                    is_valid = false;
                    v_old_pass_label.Text = "Stare Hasło jest nieprawidłowe !!!";
                    errorProvider1.SetError(old_pass_textBox, v_old_pass_label.Text);
                }
                if (username_textBox.Text == "")
                {
                    v_user_label.Visible = true;
                    ActiveControl = username_textBox;
                    is_valid = false;
                    v_user_label.Text = "Nalezy podać Login użytkownika";
                    errorProvider1.SetError(username_textBox, v_user_label.Text);
                }
                else if (username_textBox.Text != UserController.userLogin)
                {
                    v_user_label.Visible = true;
                    ActiveControl = username_textBox;
                    is_valid = false;
                    v_user_label.Text = "Podano zły login użytkownika !!!";
                    errorProvider1.SetError(username_textBox, v_user_label.Text);
                }
                if (is_valid)
                {
                    // The raw values of all four fields are handed over. A false return is logged
                    // and the dialog ends with Cancel, so FormClosing also logs it as cancelled.
                    if (!UserController.changePassword(username_textBox.Text, old_pass_textBox.Text, new_pass_textBox.Text, new_pass_conf_textBox.Text))
                    {
                        Log.Add("[ZMIANA HASŁA] BŁĄD :Nie zmieniono hasła - nie wykonano poprawnie polecenia UPDATE");
                        MessageBox.Show("Nie zmieniono hasła !!!", "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        DialogResult = DialogResult.OK;
                        Log.Add("[ZMIANA HASŁA] Hasło zostało zmienione ");
                        MessageBox.Show("Hasło zostało zmienione", "Informacja !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Close runs on both outcomes, so one valid submission always ends the dialog.
                    Close();
                }
                else
                {
                    // Each failed submission uses one try. Example: 3 becomes 2 and shows "
                    // próby", the next failure gives 1 and " próbę", and the third reaches 0 and
                    // closes with Cancel.
                    proby--;
                    if (proby == 0)
                    {
                        DialogResult = DialogResult.Cancel;
                        Log.Add("[ZMIANA HASŁA] Podano nieprawidłowe parametry.");
                        Close();
                    }
                    else
                    {
                        label6.Visible = true;
                        string str;
                        if (proby == 2)
                            str = " próby";
                        else
                            str = " próbę";
                        label6.Text = "Podano nieprawidłowe parametry. Masz jescze " + proby.ToString() + str;
                        Log.Add("[ZMIANA HASŁA] Podano nieprawidłowe parametry. Masz jescze " + proby.ToString() + str);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged instead of escaping the click handler.
                Log.AddSysExc(ex, true, false);
            }
        }

        private void Change_pass_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
            // The try counter is reset here, not in the constructor, so each time the dialog loads
            // it starts with three tries.
            proby = 3;
            label6.Visible = false;
        }

        private void Change_pass_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This handler also runs for the Cancel button and for Esc, since the designer makes
            // myButtonCancel the form's CancelButton with DialogResult.Cancel.
            PROCKI.saveFormSize(this);
            if (DialogResult != DialogResult.OK)
            {
                Log.Add("[ZMIANA HASŁA] Nie poprawiono użytkownika -Anulowano");
            }
            Log.Add(this, Log.Event.CLOSE);
        }

        private void myButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void username_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on a non-empty field moves focus to the next field, and suppressing the key
            // stops the Enter from reaching the text box. An empty field keeps focus. The other
            // three handlers follow the same pattern.
            if (e.KeyCode != Keys.Return || string.IsNullOrEmpty(username_textBox.Text))
                return;
            ActiveControl = old_pass_textBox;
            e.SuppressKeyPress = true;
        }

        private void old_pass_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return || string.IsNullOrEmpty(old_pass_textBox.Text))
                return;
            ActiveControl = new_pass_textBox;
            e.SuppressKeyPress = true;
        }

        private void new_pass_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return || string.IsNullOrEmpty(new_pass_textBox.Text))
                return;
            ActiveControl = new_pass_conf_textBox;
            e.SuppressKeyPress = true;
        }

        private void new_pass_conf_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return || string.IsNullOrEmpty(new_pass_conf_textBox.Text))
                return;
            // The last field sends focus to the OK button without clicking it, so submitting still
            // needs a separate action.
            ActiveControl = myButtonStart;
            e.SuppressKeyPress = true;
        }

        private void label12_Click(object sender, EventArgs e)
        {
        }
    }
}
