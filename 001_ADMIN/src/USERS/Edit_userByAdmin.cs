/*
 * Lets an administrator edit an existing user account. The constructor stores the user ID and
 * fills the group list. The Load handler fetches the record and fills the controls, and the OK
 * handler checks the input and writes the record back. The login and stored password hash read on
 * load are kept in fields so that the save can reuse them. Form size and the open and close events
 * are saved and logged for the form's lifetime.
 */
#pragma warning disable IDE0058, IDE0060
using System;
using System.Windows.Forms;

namespace ADMIN.USERS
{
    public partial class Edit_userByAdmin : Form
    {
        public Edit_userByAdmin(int userID)
        {
            InitializeComponent();
            this.userID = userID;
            // The list index also serves as the access level, both when loading and when saving,
            // so the order of listaUprawnien must match the stored level values.
            group_comboBox.Items.AddRange(GroupController.listaUprawnien);
        }

        private void Edit_userByAdmin_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
            // If the user is not found, the form closes before any control is filled.
            if (!UserController.GetUserDataByID(userID, out string uName, out userLogin, out userPassENC, out int uAccessLevel,
                out string uEmail, out string uInfo, out string uGuid, out bool isDeleted,
                out string createdBy, out string createdOn, out string modifiedBy, out string modifiedOn))
            {
                MessageBox.ShowError("Nie znaleziono użytkownika");
                Close();
                return;
            }
            name_textBox.Text = uName;
            login_textBox.Text = userLogin;
            // A level outside the list, such as 5 with three groups, leaves nothing selected, and
            // a save then sends -1 as the access level.
            if (uAccessLevel >= 0 && uAccessLevel < group_comboBox.Items.Count)
                group_comboBox.SelectedIndex = uAccessLevel;
            email_textBox.Text = uEmail;
            info_textBox.Text = uInfo;
            // The checkbox shows the inverse of the deleted flag, and the save call negates it
            // back.
            active_checkBox.Checked = !isDeleted;
            created_label.Text = "Utworzył: " + createdBy + " " + createdOn;
            modified_label.Text = "Zmodyfikował: " + modifiedBy + " " + modifiedOn;
        }

        private void myButtonStart_Click(object sender, EventArgs e)
        {
            try
            {
                errorProvider1.Clear();
                bool is_valid = true;
                string name = name_textBox.Text.Trim();
                if (name == "")
                {
                    errorProvider1.SetError(name_textBox, "Należy podać nazwę użytkownika !!!");
                    ActiveControl = name_textBox;
                    is_valid = false;
                }
                // Typing in either box counts as a password change, so filling only the confirm
                // box fails the length check on the empty first box.
                bool newPass = pass_textBox.Text != "" || pass_conf_textBox.Text != "";
                if (newPass && pass_textBox.Text.Length < 4)
                {
                    errorProvider1.SetError(pass_textBox, "Hasło jest za krótkie (min. 4 znaki) !!!");
                    // Focus goes only to the first failing field, because is_valid is still true
                    // only for the first error.
                    if (is_valid)
                        ActiveControl = pass_textBox;
                    is_valid = false;
                }
                if (newPass && pass_textBox.Text != pass_conf_textBox.Text)
                {
                    errorProvider1.SetError(pass_conf_textBox, "Hasła muszą się zgadzać !!!");
                    if (is_valid)
                        ActiveControl = pass_conf_textBox;
                    is_valid = false;
                }
                if (!is_valid)
                    return;
                // If both password boxes are empty, the hash loaded earlier is reused. The login
                // sent is the one loaded, not the text in login_textBox.
                string passENC = newPass ? PROCKI.MD5String_Encryption(pass_textBox.Text) : userPassENC;
                if (UserController.UpdateUser(userID, name, userLogin, passENC, group_comboBox.SelectedIndex, email_textBox.Text.Trim(), info_textBox.Text, !active_checkBox.Checked))
                {
                    Log.Add("[EDYCJA UŻYTKOWNIKÓW] Zmieniono dane użytkownika " + userLogin);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                    MessageBox.Show("Nie zmieniono danych użytkownika !!!", "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Log.AddSysExc(ex, true, false);
            }
        }

        private void Edit_userByAdmin_FormClosing(object sender, FormClosingEventArgs e)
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
