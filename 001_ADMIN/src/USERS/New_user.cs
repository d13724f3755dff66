/*
 * Dialog that validates a new account's fields and hands them to UserController.AddNewUser. The
 * group list comes from GroupController.listaUprawnien and starts at the index of
 * uprawnienia.Uzytkownik. The selected index is passed on as the group, so the list order and the
 * enum values must match. Each failed check marks its box through errorProvider1. Only when every
 * check passes is the user added, logged and the dialog closed with OK.
 */
#pragma warning disable IDE0058, IDE0060
using System;
using System.Windows.Forms;

namespace ADMIN.USERS
{
    public partial class New_user : Form
    {
        public New_user()
        {
            InitializeComponent();
            group_comboBox.Items.AddRange(GroupController.listaUprawnien);
            group_comboBox.SelectedIndex = (int)uprawnienia.Uzytkownik;
        }

        /// <summary>
        /// Always returns false, so callers store the result in is_valid. Focus moves to c only
        /// while is_valid is still true, which makes it land on the first failing box of the pass.
        /// </summary>
        private bool SetErr(Control c, string msg, bool is_valid)
        {
            errorProvider1.SetError(c, msg);
            if (is_valid)
                ActiveControl = c;
            return false;
        }

        private void myButtonStart_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the marks left by the previous click.
                errorProvider1.Clear();
                bool is_valid = true;
                string name = name_textBox.Text.Trim();
                string login = login_textBox.Text.Trim();
                if (name == "")
                    is_valid = SetErr(name_textBox, "Należy podać nazwę użytkownika !!!", is_valid);
                if (login == "")
                    is_valid = SetErr(login_textBox, "Należy podać login użytkownika !!!", is_valid);
                else if (UserController.UserExist(login))
                    is_valid = SetErr(login_textBox, "Login jest już zajęty !!!", is_valid);
                // The password is not trimmed, so spaces count toward the 4-character minimum: "ab
                // " has length 4 and passes.
                if (pass_textBox.Text == "")
                    is_valid = SetErr(pass_textBox, "Należy podać hasło !!!", is_valid);
                else if (pass_textBox.Text.Length < 4)
                    is_valid = SetErr(pass_textBox, "Hasło jest za krótkie (min. 4 znaki) !!!", is_valid);
                // The mismatch check needs a non-empty password, so an empty password gives one
                // error, on its own box only.
                if (pass_conf_textBox.Text == "")
                    is_valid = SetErr(pass_conf_textBox, "Należy potwierdzić hasło !!!", is_valid);
                else if (pass_textBox.Text != "" && pass_textBox.Text != pass_conf_textBox.Text)
                    is_valid = SetErr(pass_conf_textBox, "Hasła muszą się zgadzać !!!", is_valid);
                if (!is_valid)
                    return;
                if (UserController.AddNewUser(name, login, pass_textBox.Text, group_comboBox.SelectedIndex, email_textBox.Text.Trim(), info_textBox.Text))
                {
                    Log.Add("[EDYCJA UŻYTKOWNIKÓW] Dodano użytkownika " + login);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                    MessageBox.Show("Nie dodano użytkownika !!!", "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Log.AddSysExc(ex, true, false);
            }
        }

        private void New_user_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
        }

        private void New_user_FormClosing(object sender, FormClosingEventArgs e)
        {
            PROCKI.saveFormSize(this);
            Log.Add(this, Log.Event.CLOSE);
        }

        private void myButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
