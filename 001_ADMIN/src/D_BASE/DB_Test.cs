/*
 * Tests a SQL Server connection once, shortly after the form loads, and reports each step into a
 * read-only text box and the application log. The parameterless constructor takes the saved
 * connection settings, while the other constructor lets a caller test values it passes in
 * directly. The timer tick runs IsValid, TestStep1 and TestStep2 in order and stops at the first
 * failure. The close button stays disabled until that sequence finishes or throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using System.Data.SqlClient;
using ADMIN.Properties;

namespace ADMIN.D_BASE
{
	public class DB_Test : Form
	{
		
		/// <summary>
		/// Separator line written between blocks of the report.
		/// </summary>
		private string krecha = "--------------------------------------------------------------";
		private string serwer;
		private string dbase;
		private string username;
		private string pass;
		private bool winAuth;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label myLabel1;
		private System.Windows.Forms.TextBox LogBox;
		private System.Windows.Forms.Timer timerTest;
		private System.Windows.Forms.Button myButtonOK;
		private Panel panel2;
		private Panel panel4;

		/// <summary>
		/// Splits the saved connection string into the five fields that the test steps use.
		/// </summary>
		public DB_Test()
		{
			InitializeComponent();
			ConnectionString.GetConnectionStringElements(out serwer, out winAuth, out dbase, out username, out pass);


		}

		/// <summary>
		/// Tests the given values as they stand and does not read the saved connection string.
		/// </summary>
		public DB_Test(string serv, bool winauth, string dataB, string user, string psw)
		{
			InitializeComponent();

			this.serwer = serv;
			this.winAuth = winauth;
			this.dbase = dataB;
			this.username = user;
			this.pass = psw;

			
		}
		private void DB_Test_Load(object sender, EventArgs e)
		{
			PROCKI.loadFormSize(this);

			Log.Add(this, Log.Event.LOAD);


			// Starting the timer here, instead of running the test in Load, lets the form appear
			// before the blocking test begins on the UI thread.
			timerTest.Start();

		}

		/// <summary>
		/// Appends a line, moves the caret to the end and scrolls to it. It then repaints at once,
		/// because the UI thread is busy with the test and would not repaint on its own. Each line
		/// is also copied to Log.
		/// </summary>
		private void addLog(string text)
		{
			this.LogBox.Text = this.LogBox.Text + text + "\r\n";
			this.LogBox.SelectionStart = this.LogBox.Text.Length;
			this.LogBox.ScrollToCaret();
			this.LogBox.Refresh();

			Log.Add(text);
		}

		/// <summary>
		/// Checks every field instead of stopping at the first gap. For example, an empty server
		/// and database with winAuth set log two messages plus the summary and return false.
		/// </summary>
		private bool IsValid()
		{

			bool is_warn = false;

			if (String.IsNullOrEmpty(serwer))
			{
				is_warn = true;
				addLog("Brak nazwy serwera - Należy podać nazwę serwera");




			}

			if (String.IsNullOrEmpty(dbase))
			{
				is_warn = true;
				addLog("Brak nazwy bazy danych - Należy podać bazę danych");




			}

			// A user name and password are required only for SQL authentication.
			if (!winAuth)
			{
				if (String.IsNullOrEmpty(username))
				{
					is_warn = true;
					addLog("Brak nazwy użytkownika - Należy podać nazwę użytkownika");




				}

				if (String.IsNullOrEmpty(pass))
				{
					is_warn = true;
					addLog("Brak hasła - Należy podać hasło");




				}

			}

			if (is_warn)
			{
				addLog("\r\n Wystąpiły błędy - poprawnie skonfiguruj parametry połączenia z bazą danych");
				

			}

			return !is_warn;
		}

		/// <summary>
		/// Connects to the server with an empty database name, so this checks only that the server
		/// is reachable. Success needs an empty lastError and a result that is neither null nor
		/// DBNull.
		/// </summary>
		private bool TestStep1()
		{




			addLog("Testuję połączenie proszę czekać ....\r\n");
			addLog("\r\nKrok 1. Sprawdzam połączenie z serwerem: " + serwer);
			// Pumps messages and repaints so the log text shows before the blocking query.
			Application.DoEvents();
			this.Refresh();   
			Application.DoEvents();

			// Pauses for half a second on the UI thread before querying.
			System.Threading.Thread.Sleep(500);

			var insql = "Select GetDate()";
			var outs = "";

			string Con = ConnectionString.GenerateConnString(serwer,winAuth,"",username,pass);
			DB_PROCKI dbp = new DB_PROCKI(insql,Con);
			object obj = dbp.DB_ExecuteScalar();
			outs = dbp.lastError;
			dbp.Dispose();

			if (outs == "" && (PROCKI.IsNotNull(obj) && !PROCKI.isDBNull(obj)))
			{
				addLog("Krok 1. - Test połączenia - Ok.\r\nData i czas serwera: " + obj.ToString());
				addLog(krecha);
				addLog(" ");

				return true;

			}
			else
			{
				if (outs != "")
					addLog("Krok 1. - Test połączenia z serwerem- Błąd\r\nWystąpił błąd połączenia z serwerem:\r\n" + outs);
				else
					addLog("Krok 1. - Test połączenia z serwerem- Błąd\r\nSerwer bazy danych nie odpowiedział poprawnie");
			}
			addLog("");
			addLog(krecha);
			addLog("Możliwe przyczyny błędu: ");
			addLog(" a) Nie zainstaowano serwera baz danych spróbuj zainstalować serwer");
			addLog(" b) Podane parametry połączenia z serwerem (jego nazwa i typ weryfikacji są nieprawidłowe");
			addLog(" c) Jeżeli serwer znajduje się na innym komputerze może nie być poprawnie skonfigurowany do połączeń zdalnych");
			addLog(krecha);

			return false;
		}

		/// <summary>
		/// Looks up the database by name in master.dbo.sysdatabases. If no error was recorded and
		/// no row matched, the missing-database message is logged.
		/// </summary>
		private bool TestStep2()
		{

			// The query reads the server's list of databases, so it connects to the server alone: a
			// connection to a missing database would fail before the query runs.
			var Con = ConnectionString.GenerateConnString(this.serwer, this.winAuth, "", this.username, this.pass);


			addLog("\r\nKrok 2. Sprawdzam bazę danych: " + dbase);


			Application.DoEvents();
			this.Refresh();
			Application.DoEvents();

			var insql = "select name from master.dbo.sysdatabases where name=@p1";

			DB_PROCKI dbp = new DB_PROCKI(insql,Con);
			// The name is sent as a parameter, so it is not spliced into the SQL text.
			dbp.DB_Add_Param("p1", dbase);

			object obj = dbp.DB_ExecuteScalar();

			if (dbp.lastError == "" && (PROCKI.IsNotNull(obj) && !PROCKI.isDBNull(obj)))
			{
				addLog("Krok 2. - Sprawdzanie bazy danych - Ok.\r\nBaza została znaleziona");
				// Disposed on both exits: here on success, and at the end on failure.
				dbp.Dispose();
				return true;

			}
			else
			{
				if (dbp.lastError != "")
					addLog("Krok 2. - Sprawdzanie bazy danych - Błąd.\r\nZapytanie o bazę danych zwróciło wartość:\r\n" + dbp.lastError);
				else
					addLog("Krok 2. - Sprawdzanie bazy danych - Błąd\r\nBrak wybranej bazy danych.");
			}

			addLog(" ");
			addLog(krecha);
			addLog("Możliwe przyczyny błędu :");
			addLog(" a) Błędnie podano nazwę bazy danych w połączeniu z serwerem");
			addLog(" b) Wybrano nieprawidłwy serwer na którym nie ma szukanej bazy danych");
			addLog(" c) Baza danych nie została zainstalowana na wybranym serwerze");
			addLog(krecha);

			dbp.Dispose();
			return false;
		}


		private void timerTest_Tick(object sender, EventArgs e)
		{
			// Stopped first because the DoEvents calls inside the steps would otherwise dispatch
			// another Tick and start a nested test.
			timerTest.Stop();

			try
			{
				bool is_error = true;


				// && short-circuits, so a failed validation skips both queries and a failed step 1
				// skips step 2.
				if (IsValid() && TestStep1() && TestStep2())
					is_error = false;

				if (is_error == true)
				{

					addLog(krecha);
					addLog(" ");
					addLog("Test nie przebiegł pomyślnie - wystąpiły błędy");

				}
				else
				{
					addLog(krecha);
					addLog(" ");
					addLog("Test zakończony powodzeniem");
				}

			}
			catch (Exception Ex)
			{
				MessageBox.Show("Wystąpił błąd :\r\n" +
								Ex.Message, "Nieokreślony błąd w procedurze testu",
								MessageBoxButtons.OK, MessageBoxIcon.Error);



			}

			// Runs after both success and exception, so the user can always close the form.
			this.myButtonOK.Enabled = true;
			this.myLabel1.Text = "Wyniki testów :";

		}

		private void myButtonOK_Click(object sender, EventArgs e)
		{
			this.Close();

		}
		private void DB_Test_FormClosed(object sender, FormClosedEventArgs e)
		{
		
				PROCKI.saveFormSize(this);

				Log.Add(this, Log.Event.CLOSE);

		}

		/// <summary>
		/// Releases the designer container that owns timerTest.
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
			this.components = new System.ComponentModel.Container();
			this.LogBox = new System.Windows.Forms.TextBox();
			this.myLabel1 = new System.Windows.Forms.Label();
			this.timerTest = new System.Windows.Forms.Timer(this.components);
			this.myButtonOK = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// LogBox
			// 
			this.LogBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.LogBox.BackColor = System.Drawing.Color.White;
			this.LogBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LogBox.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LogBox.Location = new System.Drawing.Point(16, 40);
			this.LogBox.Multiline = true;
			this.LogBox.Name = "LogBox";
			this.LogBox.ReadOnly = true;
			this.LogBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.LogBox.Size = new System.Drawing.Size(565, 329);
			this.LogBox.TabIndex = 246;
			this.LogBox.TabStop = false;
			// 
			// myLabel1
			// 
			this.myLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.myLabel1.ForeColor = System.Drawing.Color.Maroon;
			this.myLabel1.Location = new System.Drawing.Point(12, 9);
			this.myLabel1.Name = "myLabel1";
			this.myLabel1.Size = new System.Drawing.Size(513, 28);
			this.myLabel1.TabIndex = 245;
			this.myLabel1.Text = "Proszę czekać testuję ...";
			// 
			// timerTest
			// 
			this.timerTest.Tick += new System.EventHandler(this.timerTest_Tick);
			// 
			// myButtonOK
			// 
			this.myButtonOK.BackColor = System.Drawing.Color.Gainsboro;
			this.myButtonOK.Enabled = false;
			this.myButtonOK.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.myButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.myButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.myButtonOK.Image = global::ADMIN.Properties.Resources.Very_Small_Symbol_Check;
			this.myButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.myButtonOK.Location = new System.Drawing.Point(231, 12);
			this.myButtonOK.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.myButtonOK.Name = "myButtonOK";
			this.myButtonOK.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
			this.myButtonOK.Size = new System.Drawing.Size(130, 48);
			this.myButtonOK.TabIndex = 247;
			this.myButtonOK.Text = "Zamknij";
			this.myButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myButtonOK.UseVisualStyleBackColor = false;
			this.myButtonOK.Click += new System.EventHandler(this.myButtonOK_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.myButtonOK);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 380);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(593, 70);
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
			this.panel4.Size = new System.Drawing.Size(593, 2);
			this.panel4.TabIndex = 8;
			// 
			// DB_Test
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(593, 450);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.LogBox);
			this.Controls.Add(this.myLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DB_Test";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Test bazy danych";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DB_Test_FormClosed);
			this.Load += new System.EventHandler(this.DB_Test_Load);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
