/*
 * Presents the database-setup actions as buttons, each opening its own modal dialog and then
 * disposing it. After the attach, detach, SQL script, create-database and connection-editor
 * dialogs close, Config.WriteConfig is called, while the test dialog writes nothing. Setting the
 * default connection also sets a flag that the close button turns into DialogResult.Yes, which
 * lets the caller restart the program. Exceptions from any action go to Log.ShowException, so the
 * form stays open after a failure. The window size is restored on Load and saved on FormClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.SqlClient;

namespace ADMIN.D_BASE
{
	public class DB_Cfg : Form
	{
		/// <summary>
		/// Set only by the default-connection action and read only in myButtonZatwierdz_Click; it
		/// stays set once raised, even if later dialogs change the settings again.
		/// </summary>
		private bool shouldBeRestarted = false;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button myButtonZatwierdz;
		private System.Windows.Forms.Button myButtonEditSQLConn;
		private System.Windows.Forms.Button myButtonCreateDB;
		private System.Windows.Forms.Button myButtonSetDefConnectionString;
		private System.Windows.Forms.Button myButtonInstallServer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button myButtonTest;
		private Button button1;
		private Button button2;
		private Button button3;
		private Panel panel2;
		private Panel panel4;
		private Label label1;



		public DB_Cfg()
		{
			InitializeComponent();

		
		}

		/// <summary>
		/// Overwrites the connection settings only after the user answers Yes; on No nothing
		/// changes and the restart flag keeps its value.
		/// </summary>
		private void myButtonSetDefConnString_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show("Czy jesteś pewien że chcesz ustawić parametry\r\n" +
									"połączenia na domyślne?\r\n\r\n" +
									"W przypadku niestandartowych konfiguracji\r\n" +
									"program może przestać działać.\r\n\r\n" +
									"Ustawić parametry połączenia z bazą danych ?", "Uwaga", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Points the connection at the local .\SQLEXPRESS instance with the default
					// database name and empty user and password.
					ConnectionString.SetConnString(".\\SQLEXPRESS", true, ConnectionString.defaultDBName, "", "");
				
					shouldBeRestarted = true;
					// Written after the flag is set, so a WriteConfig exception is logged but the
					// restart prompt still appears on close.
					Config.WriteConfig();

				}

			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);

			}

		}

		/// <summary>
		/// Passes INIT.downloadDBurl to Win32.ShellExecute with the Open verb and no window handle.
		/// </summary>
		private void myButtonInstalServer_Click(object sender, EventArgs e)
		{
			try
			{
				var url = INIT.downloadDBurl;
				Win32.ShellExecute(
			  0,
			  "Open",
			  url,
			  "",
			  "",
			  (int)Win32.ShowCommands.SW_SHOWNORMAL
			);



			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);

			}

		}

		/// <summary>
		/// Without the restart flag, or when the user declines, Close leaves DialogResult unset, so
		/// a modal caller sees Cancel rather than Yes.
		/// </summary>
		private void myButtonZatwierdz_Click(object sender, EventArgs e)
		{
			if (shouldBeRestarted == true)
			{
				if (MessageBox.Show("Powinieneś uruchomić program od nowa.\r\n\r\n" +
									"Czy uruchomić program jeszcze raz?", "Uwaga", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					DialogResult = DialogResult.Yes;
				
				}

			}

			this.Close();


		}

		/// <summary>
		/// The connection editor's own result is ignored, and the configuration is written whether
		/// or not the user changed anything.
		/// </summary>
		private void myButtonEditSQLConn_Click(object sender, EventArgs e)
		{
			try
			{
				var frm = new DB_Cfg_conn_Str();
				frm.ShowDialog();
				frm.Dispose();

				Config.WriteConfig();

			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);

			}

		}

		private void myButtonCreateDB_Click(object sender, EventArgs e)
		{
			try
			{
				var frm = new DB_InstallScript();
				frm.ShowDialog();
				frm.Dispose();

				Config.WriteConfig();

			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);

			}

		}

		/// <summary>
		/// Only reads the settings, so unlike the other dialogs it is followed by no WriteConfig.
		/// </summary>
		private void myButtonTest_Click(object sender, EventArgs e)
		{
			try
			{

				var frm = new DB_Test();
				frm.ShowDialog();
				frm.Dispose();


			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);

			}


		}

		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				var frm = new DB_Attach();
				frm.ShowDialog();
				frm.Dispose();

				Config.WriteConfig();

			}
			catch (Exception Ex) { Log.ShowException(Ex); }
		}



		private void DB_Cfg_Load(object sender, EventArgs e)
		{
			PROCKI.loadFormSize(this);

			Log.Add(this, Log.Event.LOAD);
		}

		private void DB_Cfg_FormClosed(object sender, FormClosedEventArgs e)
		{



			PROCKI.saveFormSize(this);

			Log.Add(this, Log.Event.CLOSE);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			try
			{
				var frm = new DB_Detach();
				frm.ShowDialog();
				frm.Dispose();

				Config.WriteConfig();
			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);
			}
		}

		private void button3_Click(object sender, EventArgs e)
		{
			try
			{
				var frm = new DB_SQLScript();
				frm.ShowDialog();
				frm.Dispose();

				Config.WriteConfig();
			}
			catch (Exception Ex)
			{
				Log.ShowException(Ex);
			}

		}

		/// <summary>
		/// Releases the designer container together with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.myButtonTest = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.myButtonEditSQLConn = new System.Windows.Forms.Button();
            this.myButtonCreateDB = new System.Windows.Forms.Button();
            this.myButtonSetDefConnectionString = new System.Windows.Forms.Button();
            this.myButtonInstallServer = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.myButtonZatwierdz = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // myButtonTest
            // 
            this.myButtonTest.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonTest.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.myButtonTest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonTest.Location = new System.Drawing.Point(478, 230);
            this.myButtonTest.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.myButtonTest.Name = "myButtonTest";
            this.myButtonTest.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.myButtonTest.Size = new System.Drawing.Size(175, 32);
            this.myButtonTest.TabIndex = 263;
            this.myButtonTest.Text = "Włącz test";
            this.myButtonTest.UseVisualStyleBackColor = false;
            this.myButtonTest.Click += new System.EventHandler(this.myButtonTest_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(26, 286);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(453, 17);
            this.label2.TabIndex = 262;
            this.label2.Text = "* Po wywołaniu niektórych opcji należy uruchomić program jeszcze raz.\r\n";
            // 
            // myButtonEditSQLConn
            // 
            this.myButtonEditSQLConn.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonEditSQLConn.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonEditSQLConn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonEditSQLConn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonEditSQLConn.Location = new System.Drawing.Point(29, 126);
            this.myButtonEditSQLConn.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.myButtonEditSQLConn.Name = "myButtonEditSQLConn";
            this.myButtonEditSQLConn.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.myButtonEditSQLConn.Size = new System.Drawing.Size(301, 36);
            this.myButtonEditSQLConn.TabIndex = 261;
            this.myButtonEditSQLConn.Text = "3. Edytuj  parametry połączenia z bazą danych";
            this.myButtonEditSQLConn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonEditSQLConn.UseVisualStyleBackColor = false;
            this.myButtonEditSQLConn.Click += new System.EventHandler(this.myButtonEditSQLConn_Click);
            // 
            // myButtonCreateDB
            // 
            this.myButtonCreateDB.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonCreateDB.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonCreateDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonCreateDB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonCreateDB.Location = new System.Drawing.Point(29, 177);
            this.myButtonCreateDB.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.myButtonCreateDB.Name = "myButtonCreateDB";
            this.myButtonCreateDB.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.myButtonCreateDB.Size = new System.Drawing.Size(301, 36);
            this.myButtonCreateDB.TabIndex = 260;
            this.myButtonCreateDB.Text = "4. Utwórz bazę danych na serwerze ";
            this.myButtonCreateDB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonCreateDB.UseVisualStyleBackColor = false;
            this.myButtonCreateDB.Click += new System.EventHandler(this.myButtonCreateDB_Click);
            // 
            // myButtonSetDefConnectionString
            // 
            this.myButtonSetDefConnectionString.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonSetDefConnectionString.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonSetDefConnectionString.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonSetDefConnectionString.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonSetDefConnectionString.Location = new System.Drawing.Point(29, 73);
            this.myButtonSetDefConnectionString.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.myButtonSetDefConnectionString.Name = "myButtonSetDefConnectionString";
            this.myButtonSetDefConnectionString.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.myButtonSetDefConnectionString.Size = new System.Drawing.Size(301, 36);
            this.myButtonSetDefConnectionString.TabIndex = 259;
            this.myButtonSetDefConnectionString.Text = "2. Ustaw domyślne parametry połączenia z bazą danych";
            this.myButtonSetDefConnectionString.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonSetDefConnectionString.UseVisualStyleBackColor = false;
            this.myButtonSetDefConnectionString.Click += new System.EventHandler(this.myButtonSetDefConnString_Click);
            // 
            // myButtonInstallServer
            // 
            this.myButtonInstallServer.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonInstallServer.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonInstallServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonInstallServer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonInstallServer.Location = new System.Drawing.Point(29, 23);
            this.myButtonInstallServer.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.myButtonInstallServer.Name = "myButtonInstallServer";
            this.myButtonInstallServer.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.myButtonInstallServer.Size = new System.Drawing.Size(301, 36);
            this.myButtonInstallServer.TabIndex = 258;
            this.myButtonInstallServer.Text = "1. Zainstaluj nowy serwer baz danych MSSQL ";
            this.myButtonInstallServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonInstallServer.UseVisualStyleBackColor = false;
            this.myButtonInstallServer.Click += new System.EventHandler(this.myButtonInstalServer_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Gainsboro;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(352, 23);
            this.button1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.button1.Name = "button1";
            this.button1.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.button1.Size = new System.Drawing.Size(301, 36);
            this.button1.TabIndex = 264;
            this.button1.Text = "Podłącz istniejącą bazę danych do serwera";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Gainsboro;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(352, 73);
            this.button2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.button2.Name = "button2";
            this.button2.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.button2.Size = new System.Drawing.Size(301, 36);
            this.button2.TabIndex = 265;
            this.button2.Text = "Odłącz istniejącą bazę danych od serwera";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Gainsboro;
            this.button3.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.Location = new System.Drawing.Point(352, 126);
            this.button3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.button3.Name = "button3";
            this.button3.Padding = new System.Windows.Forms.Padding(8, 2, 2, 2);
            this.button3.Size = new System.Drawing.Size(301, 36);
            this.button3.TabIndex = 266;
            this.button3.Text = "Wykonaj polecenie SQL";
            this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // myButtonZatwierdz
            // 
            this.myButtonZatwierdz.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonZatwierdz.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonZatwierdz.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonZatwierdz.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.myButtonZatwierdz.Image = global::ADMIN.Properties.Resources.Very_Small_Symbol_Check;
            this.myButtonZatwierdz.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonZatwierdz.Location = new System.Drawing.Point(286, 12);
            this.myButtonZatwierdz.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.myButtonZatwierdz.Name = "myButtonZatwierdz";
            this.myButtonZatwierdz.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            this.myButtonZatwierdz.Size = new System.Drawing.Size(130, 48);
            this.myButtonZatwierdz.TabIndex = 244;
            this.myButtonZatwierdz.Text = "Zamknij";
            this.myButtonZatwierdz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myButtonZatwierdz.UseVisualStyleBackColor = false;
            this.myButtonZatwierdz.Click += new System.EventHandler(this.myButtonZatwierdz_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.myButtonZatwierdz);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 326);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(684, 70);
            this.panel2.TabIndex = 279;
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
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(26, 230);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(426, 34);
            this.label1.TabIndex = 280;
            this.label1.Text = "Nie wiesz co zrobić?\r\nSpróbuj przetestować serwer bazę danych i parametry połączeni" +
    "a.\r\n";
            // 
            // DB_Cfg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(684, 396);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.myButtonTest);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.myButtonEditSQLConn);
            this.Controls.Add(this.myButtonCreateDB);
            this.Controls.Add(this.myButtonSetDefConnectionString);
            this.Controls.Add(this.myButtonInstallServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DB_Cfg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Konfiguracja bazy danych";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DB_Cfg_FormClosed);
            this.Load += new System.EventHandler(this.DB_Cfg_Load);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
