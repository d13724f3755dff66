/*
 * Edits the saved SQL Server connection settings. Loading fills the fields from
 * ConnectionString.GetConnectionStringElements and sets which fields are enabled. The test button
 * hands the current field values to DB_Test without saving them. Zapisz validates, writes all five
 * values through SetConnString and closes with DialogResult.OK. Cancel closes without setting a
 * result, so a caller can tell a save from a dismissal by the OK result. The form size is restored
 * on load and saved on close, and both events are logged.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ADMIN.D_BASE
{
    public class DB_Cfg_conn_Str : Form
    {
        private System.ComponentModel.IContainer components;
        private Label labelServer;
        public TextBox textBoxServer;
        private CheckBox checkBoxWinAuth;
        private Label labelDatabase;
        public TextBox textBoxDatabase;
        private Label labelUser;
        public TextBox textBoxUser;
        private Label labelPassword;
        public TextBox textBoxPassword;
        private Button myButtonTest;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label5;
        private ErrorProvider errorProvider1;
        private Button myButtonCancel;
        private Button myButtonStart;
        private Panel panel2;
        private Label label12;
        private Panel panel4;

        public DB_Cfg_conn_Str()
        {
            InitializeComponent();
        }

        private void myButtonStart_Click(object sender, EventArgs e)
        {
            // Saving happens only after isValid passes. A failed check leaves the form open with
            // the fields marked.
            if (isValid())
                try
                {
                    // User and password are written even when Windows authentication is on, and
                    // GenerateConnString ignores them in that case.
                    ConnectionString.SetConnString(textBoxServer.Text, checkBoxWinAuth.Checked, textBoxDatabase.Text, textBoxUser.Text, textBoxPassword.Text);
                    // Set before Close so a modal caller sees OK. An exception from SetConnString
                    // skips both lines and keeps the form open.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                catch (Exception exc)
                {
                    Log.ShowException(exc);
                }
        }

        private void myButtonTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Tests the values as typed, whether saved or not.
                new DB_Test(textBoxServer.Text, checkBoxWinAuth.Checked, textBoxDatabase.Text, textBoxUser.Text, textBoxPassword.Text).ShowDialog();
            }
            catch (Exception exc)
            {
                Log.ShowException(exc);
            }
        }

        private void checkBoxWinAuth_CheckedChanged(object sender, EventArgs e)
        {
            // User name and password are used only with SQL Server authentication.
            textBoxUser.Enabled = !checkBoxWinAuth.Checked;
            textBoxPassword.Enabled = !checkBoxWinAuth.Checked;
        }

        /// <summary>
        /// Server and database are always required. User and password are checked only for SQL
        /// Server authentication, so an empty password is rejected there.
        /// </summary>
        private bool isValid()
        {
            bool result = true;
            // Clearing first removes marks from an earlier attempt, including marks on user and
            // password after switching to Windows authentication.
            errorProvider1.Clear();
            if (String.IsNullOrEmpty(textBoxServer.Text))
            {
                errorProvider1.SetError(textBoxServer, "Należy podać nazwę serwera");
                result = false;
            }
            if (String.IsNullOrEmpty(textBoxDatabase.Text))
            {
                errorProvider1.SetError(textBoxDatabase, "Należy podać nazwę bazy danych");
                result = false;
            }
            if (!checkBoxWinAuth.Checked)
            {
                if (String.IsNullOrEmpty(textBoxUser.Text))
                {
                    errorProvider1.SetError(textBoxUser, "Należy podać nazwę użytkownika");
                    result = false;
                }
                if (String.IsNullOrEmpty(textBoxPassword.Text))
                {
                    errorProvider1.SetError(textBoxPassword, "Należy podać hasło");
                    result = false;
                }
            }

            return result;
        }

        private void DB_Cfg_conn_Str_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
            string
                serwer,
                baza,
                uzytkownik,
                haslo;
            bool winAuth;

            // The password comes back from ReadEncryptedValue and is shown masked by PasswordChar.
            ConnectionString.GetConnectionStringElements(out serwer, out winAuth, out baza, out uzytkownik, out haslo);
            textBoxServer.Text = serwer;
            checkBoxWinAuth.Checked = winAuth;
            textBoxDatabase.Text = baza;
            textBoxUser.Text = uzytkownik;
            textBoxPassword.Text = haslo;
            // Sets the enabled state also when Checked did not change.
            checkBoxWinAuth_CheckedChanged(checkBoxWinAuth, EventArgs.Empty);
        }

        private void DB_Cfg_conn_Str_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, whether by save or cancel, so the size is saved either way.
            PROCKI.saveFormSize(this);
            Log.Add(this, Log.Event.CLOSE);
        }

        private void myButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            labelServer = new System.Windows.Forms.Label();
            textBoxServer = new System.Windows.Forms.TextBox();
            checkBoxWinAuth = new System.Windows.Forms.CheckBox();
            labelDatabase = new System.Windows.Forms.Label();
            textBoxDatabase = new System.Windows.Forms.TextBox();
            labelUser = new System.Windows.Forms.Label();
            textBoxUser = new System.Windows.Forms.TextBox();
            labelPassword = new System.Windows.Forms.Label();
            textBoxPassword = new System.Windows.Forms.TextBox();
            myButtonTest = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            myButtonCancel = new System.Windows.Forms.Button();
            myButtonStart = new System.Windows.Forms.Button();
            panel2 = new System.Windows.Forms.Panel();
            label12 = new System.Windows.Forms.Label();
            panel4 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            //
            // labelServer
            //
            labelServer.BackColor = System.Drawing.Color.Transparent;
            labelServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            labelServer.ForeColor = System.Drawing.Color.Navy;
            labelServer.Location = new System.Drawing.Point(0, 22);
            labelServer.Name = "labelServer";
            labelServer.Size = new System.Drawing.Size(184, 24);
            labelServer.TabIndex = 261;
            labelServer.Text = "Serwer:";
            labelServer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxServer
            //
            textBoxServer.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            textBoxServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBoxServer.Location = new System.Drawing.Point(190, 20);
            textBoxServer.Name = "textBoxServer";
            textBoxServer.Size = new System.Drawing.Size(351, 23);
            textBoxServer.TabIndex = 260;
            //
            // checkBoxWinAuth
            //
            checkBoxWinAuth.AutoSize = true;
            checkBoxWinAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            checkBoxWinAuth.ForeColor = System.Drawing.Color.Navy;
            checkBoxWinAuth.Location = new System.Drawing.Point(190, 52);
            checkBoxWinAuth.Name = "checkBoxWinAuth";
            checkBoxWinAuth.Size = new System.Drawing.Size(170, 21);
            checkBoxWinAuth.TabIndex = 262;
            checkBoxWinAuth.Text = "Autentykacja Windows";
            checkBoxWinAuth.UseVisualStyleBackColor = true;
            checkBoxWinAuth.CheckedChanged += checkBoxWinAuth_CheckedChanged;
            //
            // labelDatabase
            //
            labelDatabase.BackColor = System.Drawing.Color.Transparent;
            labelDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            labelDatabase.ForeColor = System.Drawing.Color.Navy;
            labelDatabase.Location = new System.Drawing.Point(0, 86);
            labelDatabase.Name = "labelDatabase";
            labelDatabase.Size = new System.Drawing.Size(184, 24);
            labelDatabase.TabIndex = 264;
            labelDatabase.Text = "Nazwa bazy danych:";
            labelDatabase.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxDatabase
            //
            textBoxDatabase.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            textBoxDatabase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBoxDatabase.Location = new System.Drawing.Point(190, 84);
            textBoxDatabase.Name = "textBoxDatabase";
            textBoxDatabase.Size = new System.Drawing.Size(351, 23);
            textBoxDatabase.TabIndex = 263;
            //
            // labelUser
            //
            labelUser.BackColor = System.Drawing.Color.Transparent;
            labelUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            labelUser.ForeColor = System.Drawing.Color.Navy;
            labelUser.Location = new System.Drawing.Point(0, 118);
            labelUser.Name = "labelUser";
            labelUser.Size = new System.Drawing.Size(184, 24);
            labelUser.TabIndex = 266;
            labelUser.Text = "Użytkownik:";
            labelUser.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxUser
            //
            textBoxUser.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            textBoxUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBoxUser.Location = new System.Drawing.Point(190, 116);
            textBoxUser.Name = "textBoxUser";
            textBoxUser.Size = new System.Drawing.Size(351, 23);
            textBoxUser.TabIndex = 265;
            //
            // labelPassword
            //
            labelPassword.BackColor = System.Drawing.Color.Transparent;
            labelPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            labelPassword.ForeColor = System.Drawing.Color.Navy;
            labelPassword.Location = new System.Drawing.Point(0, 150);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new System.Drawing.Size(184, 24);
            labelPassword.TabIndex = 268;
            labelPassword.Text = "Hasło:";
            labelPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxPassword
            //
            textBoxPassword.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            textBoxPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBoxPassword.Location = new System.Drawing.Point(190, 148);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new System.Drawing.Size(351, 23);
            textBoxPassword.TabIndex = 267;
            //
            // myButtonTest
            //
            myButtonTest.BackColor = System.Drawing.Color.Gainsboro;
            myButtonTest.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            myButtonTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            myButtonTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            myButtonTest.Location = new System.Drawing.Point(190, 184);
            myButtonTest.Margin = new System.Windows.Forms.Padding(1);
            myButtonTest.Name = "myButtonTest";
            myButtonTest.Size = new System.Drawing.Size(180, 30);
            myButtonTest.TabIndex = 269;
            myButtonTest.Text = "Testuj połączenie";
            myButtonTest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            myButtonTest.UseVisualStyleBackColor = false;
            myButtonTest.Click += myButtonTest_Click;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(544, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(13, 13);
            label1.TabIndex = 282;
            label1.Text = "*";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label2.ForeColor = System.Drawing.Color.Red;
            label2.Location = new System.Drawing.Point(544, 87);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(13, 13);
            label2.TabIndex = 283;
            label2.Text = "*";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label3.ForeColor = System.Drawing.Color.Red;
            label3.Location = new System.Drawing.Point(544, 119);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(13, 13);
            label3.TabIndex = 284;
            label3.Text = "*";
            //
            // label5
            //
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label5.ForeColor = System.Drawing.Color.Red;
            label5.Location = new System.Drawing.Point(544, 151);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(13, 13);
            label5.TabIndex = 285;
            label5.Text = "*";
            //
            // errorProvider1
            //
            errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            //
            // myButtonCancel
            //
            myButtonCancel.BackColor = System.Drawing.Color.Gainsboro;
            myButtonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            myButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            myButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            myButtonCancel.Image = Properties.Resources.Very_Small_Symbol_Delete;
            myButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            myButtonCancel.Location = new System.Drawing.Point(445, 11);
            myButtonCancel.Margin = new System.Windows.Forms.Padding(1);
            myButtonCancel.Name = "myButtonCancel";
            myButtonCancel.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            myButtonCancel.Size = new System.Drawing.Size(130, 48);
            myButtonCancel.TabIndex = 273;
            myButtonCancel.Text = "        Anuluj";
            myButtonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            myButtonCancel.UseVisualStyleBackColor = false;
            myButtonCancel.Click += myButtonCancel_Click;
            //
            // myButtonStart
            //
            myButtonStart.BackColor = System.Drawing.Color.Gainsboro;
            myButtonStart.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            myButtonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            myButtonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            myButtonStart.Image = Properties.Resources.Very_Small_Symbol_Check;
            myButtonStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            myButtonStart.Location = new System.Drawing.Point(279, 11);
            myButtonStart.Margin = new System.Windows.Forms.Padding(1);
            myButtonStart.Name = "myButtonStart";
            myButtonStart.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            myButtonStart.Size = new System.Drawing.Size(130, 48);
            myButtonStart.TabIndex = 272;
            myButtonStart.Text = "Zapisz";
            myButtonStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            myButtonStart.UseVisualStyleBackColor = false;
            myButtonStart.Click += myButtonStart_Click;
            //
            // panel2
            //
            panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            panel2.Controls.Add(label12);
            panel2.Controls.Add(myButtonCancel);
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(myButtonStart);
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 230);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(590, 70);
            panel2.TabIndex = 279;
            //
            // label12
            //
            label12.AutoSize = true;
            label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label12.ForeColor = System.Drawing.Color.Red;
            label12.Location = new System.Drawing.Point(22, 29);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(91, 13);
            label12.TabIndex = 274;
            label12.Text = "* pola wymagane";
            //
            // panel4
            //
            panel4.BackColor = System.Drawing.Color.LightGray;
            panel4.Dock = System.Windows.Forms.DockStyle.Top;
            panel4.Enabled = false;
            panel4.Location = new System.Drawing.Point(0, 0);
            panel4.Name = "panel4";
            panel4.Padding = new System.Windows.Forms.Padding(3);
            panel4.Size = new System.Drawing.Size(590, 2);
            panel4.TabIndex = 8;
            //
            // DB_Cfg_conn_Str
            //
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(590, 300);
            Controls.Add(panel2);
            Controls.Add(labelServer);
            Controls.Add(textBoxServer);
            Controls.Add(checkBoxWinAuth);
            Controls.Add(labelDatabase);
            Controls.Add(textBoxDatabase);
            Controls.Add(labelUser);
            Controls.Add(textBoxUser);
            Controls.Add(labelPassword);
            Controls.Add(textBoxPassword);
            Controls.Add(myButtonTest);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(label5);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "DB_Cfg_conn_Str";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Parametry połączenia z bazą danych";
            FormClosed += DB_Cfg_conn_Str_FormClosed;
            Load += DB_Cfg_conn_Str_Load;
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
