/*
 * Main window shown after login: it displays who is logged in and their group, and opens each
 * module as a modal dialog. pokazUzytkownika refreshes the labels from UserController and
 * GroupController and enables the user-list button only for admins. It runs on Load and again
 * after a user switch. Changing the database configuration unloads INIT and restarts the
 * application. The FTP box passes its fields to FTP_Test as raw text without checking them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ADMIN;
using ADMIN.D_BASE;
using ADMIN.USERS;

namespace DRANOLIO
{
	/// <summary>
	/// Okno główne: kto jest zalogowany i przyciski otwierające moduły programu
	/// </summary>
	public class OknoGlowne : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label labelUser;
		private Label labelGroup;
		private Button buttonUsers;
		private Button buttonPassword;
		private Button buttonDB;
		private Button buttonCards;
		private Button buttonUser;
		private Button buttonAbout;
		private GroupBox groupBoxFTP;
		private TextBox textBoxFtpServer;
		private TextBox textBoxFtpPort;
		private TextBox textBoxFtpUser;
		private TextBox textBoxFtpPass;
		private Label labelFtp0;
		private Label labelFtp1;
		private Label labelFtp2;
		private Label labelFtp3;
		private CheckBox checkBoxAnonymous;
		private CheckBox checkBoxPassive;
		private CheckBox checkBoxBinary;
		private CheckBox checkBoxKeepAlive;
		private Button buttonFtp;
		private Button myButtonZamknij;
		private Panel panel2;
		private Panel panel4;

		public OknoGlowne()
		{
			InitializeComponent();
		}

		private void pokazUzytkownika()
		{
			labelUser.Text = "Zalogowany: " + UserController.userName + " (" + UserController.userLogin + ")";
			labelGroup.Text = "Grupa: " + GroupController.getCurrentUserGroupName();
			// Lista użytkowników służy do zarządzania kontami innych osób
			buttonUsers.Enabled = UserController.isAdmin();
		}

		private void OknoGlowne_Load(object sender, EventArgs e)
		{
			PROCKI.loadFormSize(this);
			Log.Add(this, Log.Event.LOAD);
			// Replaces the designer caption with the name set in INIT before the window is first
			// shown.
			Text = INIT.splashProgramName;
			pokazUzytkownika();
		}

		private void OknoGlowne_FormClosed(object sender, FormClosedEventArgs e)
		{
			PROCKI.saveFormSize(this);
			Log.Add(this, Log.Event.CLOSE);
		}

		private void buttonUsers_Click(object sender, EventArgs e)
		{
			new users_list().ShowDialog();
		}

		private void buttonPassword_Click(object sender, EventArgs e)
		{
			new Change_pass().ShowDialog();
		}

		private void buttonDB_Click(object sender, EventArgs e)
		{
			// Only DialogResult.Yes from DB_Cfg triggers the restart. UNLOAD runs first so INIT is
			// released before Application.Restart closes this instance and starts a new one.
			if (new DB_Cfg().ShowDialog() == DialogResult.Yes)
			{
				INIT.UNLOAD();
				Application.Restart();
			}
		}

		private void buttonCards_Click(object sender, EventArgs e)
		{
			new EdytorKart("").ShowDialog();
		}

		private void buttonUser_Click(object sender, EventArgs e)
		{
			// Splash od kroku logowania; anulowanie kończy program
			Hide();
			// The window is hidden while the splash runs. The labels are refreshed afterwards,
			// because the logged-in user and group may have changed.
			new Splash(3).ShowDialog();
			pokazUzytkownika();
			Show();
		}

		private void buttonAbout_Click(object sender, EventArgs e)
		{
			new Splash(true).ShowDialog();
		}

		private void buttonFtp_Click(object sender, EventArgs e)
		{
			// The port goes through as text, with 21 as the designer default; passive and binary
			// mode start checked.
			new FTP_Test(textBoxFtpServer.Text, textBoxFtpPort.Text, textBoxFtpUser.Text, textBoxFtpPass.Text,
				checkBoxAnonymous.Checked, checkBoxPassive.Checked, checkBoxBinary.Checked, checkBoxKeepAlive.Checked).ShowDialog();
		}

		private void myButtonZamknij_Click(object sender, EventArgs e)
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelUser = new System.Windows.Forms.Label();
			this.labelGroup = new System.Windows.Forms.Label();
			this.buttonUsers = new System.Windows.Forms.Button();
			this.buttonPassword = new System.Windows.Forms.Button();
			this.buttonDB = new System.Windows.Forms.Button();
			this.buttonCards = new System.Windows.Forms.Button();
			this.buttonUser = new System.Windows.Forms.Button();
			this.buttonAbout = new System.Windows.Forms.Button();
			this.groupBoxFTP = new System.Windows.Forms.GroupBox();
			this.textBoxFtpServer = new System.Windows.Forms.TextBox();
			this.labelFtp0 = new System.Windows.Forms.Label();
			this.textBoxFtpPort = new System.Windows.Forms.TextBox();
			this.labelFtp1 = new System.Windows.Forms.Label();
			this.textBoxFtpUser = new System.Windows.Forms.TextBox();
			this.labelFtp2 = new System.Windows.Forms.Label();
			this.textBoxFtpPass = new System.Windows.Forms.TextBox();
			this.labelFtp3 = new System.Windows.Forms.Label();
			this.checkBoxAnonymous = new System.Windows.Forms.CheckBox();
			this.checkBoxPassive = new System.Windows.Forms.CheckBox();
			this.checkBoxBinary = new System.Windows.Forms.CheckBox();
			this.checkBoxKeepAlive = new System.Windows.Forms.CheckBox();
			this.buttonFtp = new System.Windows.Forms.Button();
			this.myButtonZamknij = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.groupBoxFTP.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelUser
			// 
			this.labelUser.AutoSize = true;
			this.labelUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelUser.ForeColor = System.Drawing.Color.Navy;
			this.labelUser.Location = new System.Drawing.Point(26, 15);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(90, 17);
			this.labelUser.TabIndex = 0;
			this.labelUser.Text = "Zalogowany:";
			// 
			// labelGroup
			// 
			this.labelGroup.AutoSize = true;
			this.labelGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelGroup.ForeColor = System.Drawing.Color.Navy;
			this.labelGroup.Location = new System.Drawing.Point(26, 35);
			this.labelGroup.Name = "labelGroup";
			this.labelGroup.Size = new System.Drawing.Size(90, 17);
			this.labelGroup.TabIndex = 0;
			this.labelGroup.Text = "Grupa:";
			// 
			// buttonUsers
			// 
			this.buttonUsers.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonUsers.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonUsers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUsers.Location = new System.Drawing.Point(29, 70);
			this.buttonUsers.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonUsers.Name = "buttonUsers";
			this.buttonUsers.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonUsers.Size = new System.Drawing.Size(301, 36);
			this.buttonUsers.TabIndex = 1;
			this.buttonUsers.Text = "Lista użytkowników";
			this.buttonUsers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonUsers.UseVisualStyleBackColor = false;
			this.buttonUsers.Click += new System.EventHandler(this.buttonUsers_Click);
			// 
			// buttonPassword
			// 
			this.buttonPassword.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonPassword.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPassword.Location = new System.Drawing.Point(29, 116);
			this.buttonPassword.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonPassword.Name = "buttonPassword";
			this.buttonPassword.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonPassword.Size = new System.Drawing.Size(301, 36);
			this.buttonPassword.TabIndex = 2;
			this.buttonPassword.Text = "Zmiana hasła";
			this.buttonPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonPassword.UseVisualStyleBackColor = false;
			this.buttonPassword.Click += new System.EventHandler(this.buttonPassword_Click);
			// 
			// buttonDB
			// 
			this.buttonDB.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonDB.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDB.Location = new System.Drawing.Point(29, 162);
			this.buttonDB.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonDB.Name = "buttonDB";
			this.buttonDB.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonDB.Size = new System.Drawing.Size(301, 36);
			this.buttonDB.TabIndex = 3;
			this.buttonDB.Text = "Konfiguracja bazy danych";
			this.buttonDB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonDB.UseVisualStyleBackColor = false;
			this.buttonDB.Click += new System.EventHandler(this.buttonDB_Click);
			// 
			// buttonCards
			// 
			this.buttonCards.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonCards.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonCards.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCards.Location = new System.Drawing.Point(29, 208);
			this.buttonCards.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonCards.Name = "buttonCards";
			this.buttonCards.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonCards.Size = new System.Drawing.Size(301, 36);
			this.buttonCards.TabIndex = 4;
			this.buttonCards.Text = "Edytor kart RFID";
			this.buttonCards.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonCards.UseVisualStyleBackColor = false;
			this.buttonCards.Click += new System.EventHandler(this.buttonCards_Click);
			// 
			// buttonUser
			// 
			this.buttonUser.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonUser.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUser.Location = new System.Drawing.Point(29, 254);
			this.buttonUser.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonUser.Name = "buttonUser";
			this.buttonUser.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonUser.Size = new System.Drawing.Size(301, 36);
			this.buttonUser.TabIndex = 5;
			this.buttonUser.Text = "Zmień użytkownika";
			this.buttonUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonUser.UseVisualStyleBackColor = false;
			this.buttonUser.Click += new System.EventHandler(this.buttonUser_Click);
			// 
			// buttonAbout
			// 
			this.buttonAbout.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonAbout.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAbout.Location = new System.Drawing.Point(29, 300);
			this.buttonAbout.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonAbout.Size = new System.Drawing.Size(301, 36);
			this.buttonAbout.TabIndex = 6;
			this.buttonAbout.Text = "O programie";
			this.buttonAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonAbout.UseVisualStyleBackColor = false;
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// groupBoxFTP
			// 
			this.groupBoxFTP.Controls.Add(this.textBoxFtpServer);
			this.groupBoxFTP.Controls.Add(this.textBoxFtpPort);
			this.groupBoxFTP.Controls.Add(this.textBoxFtpUser);
			this.groupBoxFTP.Controls.Add(this.textBoxFtpPass);
			this.groupBoxFTP.Controls.Add(this.labelFtp0);
			this.groupBoxFTP.Controls.Add(this.labelFtp1);
			this.groupBoxFTP.Controls.Add(this.labelFtp2);
			this.groupBoxFTP.Controls.Add(this.labelFtp3);
			this.groupBoxFTP.Controls.Add(this.checkBoxAnonymous);
			this.groupBoxFTP.Controls.Add(this.checkBoxPassive);
			this.groupBoxFTP.Controls.Add(this.checkBoxBinary);
			this.groupBoxFTP.Controls.Add(this.checkBoxKeepAlive);
			this.groupBoxFTP.Controls.Add(this.buttonFtp);
			this.groupBoxFTP.ForeColor = System.Drawing.Color.Navy;
			this.groupBoxFTP.Location = new System.Drawing.Point(352, 70);
			this.groupBoxFTP.Name = "groupBoxFTP";
			this.groupBoxFTP.Size = new System.Drawing.Size(301, 292);
			this.groupBoxFTP.TabIndex = 10;
			this.groupBoxFTP.TabStop = false;
			this.groupBoxFTP.Text = "Test połączenia FTP";
			// 
			// labelFtp0
			// 
			this.labelFtp0.Location = new System.Drawing.Point(6, 25);
			this.labelFtp0.Name = "labelFtp0";
			this.labelFtp0.Size = new System.Drawing.Size(90, 20);
			this.labelFtp0.TabIndex = 20;
			this.labelFtp0.Text = "Serwer:";
			this.labelFtp0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxFtpServer
			// 
			this.textBoxFtpServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this.textBoxFtpServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFtpServer.Location = new System.Drawing.Point(100, 25);
			this.textBoxFtpServer.Name = "textBoxFtpServer";
			this.textBoxFtpServer.Size = new System.Drawing.Size(185, 20);
			this.textBoxFtpServer.TabIndex = 11;
			// 
			// labelFtp1
			// 
			this.labelFtp1.Location = new System.Drawing.Point(6, 55);
			this.labelFtp1.Name = "labelFtp1";
			this.labelFtp1.Size = new System.Drawing.Size(90, 20);
			this.labelFtp1.TabIndex = 21;
			this.labelFtp1.Text = "Port:";
			this.labelFtp1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxFtpPort
			// 
			this.textBoxFtpPort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this.textBoxFtpPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFtpPort.Location = new System.Drawing.Point(100, 55);
			this.textBoxFtpPort.Name = "textBoxFtpPort";
			this.textBoxFtpPort.Size = new System.Drawing.Size(185, 20);
			this.textBoxFtpPort.TabIndex = 12;
			this.textBoxFtpPort.Text = "21";
			// 
			// labelFtp2
			// 
			this.labelFtp2.Location = new System.Drawing.Point(6, 85);
			this.labelFtp2.Name = "labelFtp2";
			this.labelFtp2.Size = new System.Drawing.Size(90, 20);
			this.labelFtp2.TabIndex = 22;
			this.labelFtp2.Text = "Użytkownik:";
			this.labelFtp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxFtpUser
			// 
			this.textBoxFtpUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this.textBoxFtpUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFtpUser.Location = new System.Drawing.Point(100, 85);
			this.textBoxFtpUser.Name = "textBoxFtpUser";
			this.textBoxFtpUser.Size = new System.Drawing.Size(185, 20);
			this.textBoxFtpUser.TabIndex = 13;
			// 
			// labelFtp3
			// 
			this.labelFtp3.Location = new System.Drawing.Point(6, 115);
			this.labelFtp3.Name = "labelFtp3";
			this.labelFtp3.Size = new System.Drawing.Size(90, 20);
			this.labelFtp3.TabIndex = 23;
			this.labelFtp3.Text = "Hasło:";
			this.labelFtp3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxFtpPass
			// 
			this.textBoxFtpPass.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this.textBoxFtpPass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFtpPass.Location = new System.Drawing.Point(100, 115);
			this.textBoxFtpPass.Name = "textBoxFtpPass";
			this.textBoxFtpPass.PasswordChar = '*';
			this.textBoxFtpPass.Size = new System.Drawing.Size(185, 20);
			this.textBoxFtpPass.TabIndex = 14;
			// 
			// checkBoxAnonymous
			// 
			this.checkBoxAnonymous.AutoSize = true;
			this.checkBoxAnonymous.Location = new System.Drawing.Point(100, 145);
			this.checkBoxAnonymous.Name = "checkBoxAnonymous";
			this.checkBoxAnonymous.Size = new System.Drawing.Size(150, 17);
			this.checkBoxAnonymous.TabIndex = 15;
			this.checkBoxAnonymous.Text = "Logowanie anonimowe";
			this.checkBoxAnonymous.UseVisualStyleBackColor = true;
			// 
			// checkBoxPassive
			// 
			this.checkBoxPassive.AutoSize = true;
			this.checkBoxPassive.Checked = true;
			this.checkBoxPassive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxPassive.Location = new System.Drawing.Point(100, 168);
			this.checkBoxPassive.Name = "checkBoxPassive";
			this.checkBoxPassive.Size = new System.Drawing.Size(150, 17);
			this.checkBoxPassive.TabIndex = 16;
			this.checkBoxPassive.Text = "Tryb pasywny";
			this.checkBoxPassive.UseVisualStyleBackColor = true;
			// 
			// checkBoxBinary
			// 
			this.checkBoxBinary.AutoSize = true;
			this.checkBoxBinary.Checked = true;
			this.checkBoxBinary.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxBinary.Location = new System.Drawing.Point(100, 191);
			this.checkBoxBinary.Name = "checkBoxBinary";
			this.checkBoxBinary.Size = new System.Drawing.Size(150, 17);
			this.checkBoxBinary.TabIndex = 17;
			this.checkBoxBinary.Text = "Tryb binarny";
			this.checkBoxBinary.UseVisualStyleBackColor = true;
			// 
			// checkBoxKeepAlive
			// 
			this.checkBoxKeepAlive.AutoSize = true;
			this.checkBoxKeepAlive.Location = new System.Drawing.Point(100, 214);
			this.checkBoxKeepAlive.Name = "checkBoxKeepAlive";
			this.checkBoxKeepAlive.Size = new System.Drawing.Size(150, 17);
			this.checkBoxKeepAlive.TabIndex = 18;
			this.checkBoxKeepAlive.Text = "Utrzymuj połączenie";
			this.checkBoxKeepAlive.UseVisualStyleBackColor = true;
			// 
			// buttonFtp
			// 
			this.buttonFtp.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonFtp.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.buttonFtp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFtp.Location = new System.Drawing.Point(100, 245);
			this.buttonFtp.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.buttonFtp.Name = "buttonFtp";
			this.buttonFtp.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
			this.buttonFtp.Size = new System.Drawing.Size(185, 32);
			this.buttonFtp.TabIndex = 19;
			this.buttonFtp.Text = "Testuj połączenie FTP";
			this.buttonFtp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonFtp.UseVisualStyleBackColor = false;
			this.buttonFtp.Click += new System.EventHandler(this.buttonFtp_Click);
			// 
			// myButtonZamknij
			// 
			this.myButtonZamknij.BackColor = System.Drawing.Color.Gainsboro;
			this.myButtonZamknij.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.myButtonZamknij.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.myButtonZamknij.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.myButtonZamknij.Image = global::DRANOLIO.Properties.Resources.Very_Small_Symbol_Check;
			this.myButtonZamknij.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.myButtonZamknij.Location = new System.Drawing.Point(286, 12);
			this.myButtonZamknij.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.myButtonZamknij.Name = "myButtonZamknij";
			this.myButtonZamknij.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
			this.myButtonZamknij.Size = new System.Drawing.Size(130, 48);
			this.myButtonZamknij.TabIndex = 30;
			this.myButtonZamknij.Text = "Zamknij";
			this.myButtonZamknij.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myButtonZamknij.UseVisualStyleBackColor = false;
			this.myButtonZamknij.Click += new System.EventHandler(this.myButtonZamknij_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.myButtonZamknij);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 380);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(684, 70);
			this.panel2.TabIndex = 31;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.LightGray;
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Enabled = false;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.panel4.Size = new System.Drawing.Size(684, 2);
			this.panel4.TabIndex = 8;
			// 
			// OknoGlowne
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(684, 450);
			this.Controls.Add(this.labelUser);
			this.Controls.Add(this.labelGroup);
			this.Controls.Add(this.buttonUsers);
			this.Controls.Add(this.buttonPassword);
			this.Controls.Add(this.buttonDB);
			this.Controls.Add(this.buttonCards);
			this.Controls.Add(this.buttonUser);
			this.Controls.Add(this.buttonAbout);
			this.Controls.Add(this.groupBoxFTP);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "OknoGlowne";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DRANOLIO";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OknoGlowne_FormClosed);
			this.Load += new System.EventHandler(this.OknoGlowne_Load);
			this.groupBoxFTP.ResumeLayout(false);
			this.groupBoxFTP.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
