/*
 * Creates a SQL Server database and/or runs a chosen SQL script on the server set up for the
 * program, showing progress in a log box. The Start handler checks the inputs, swaps the settings
 * panel for the log panel and starts a timer. The timer tick then runs every step on the UI
 * thread: a test query, a lookup of the database name, an optional drop, cleanup of old data
 * files, CREATE DATABASE, and finally TableCreator, which runs the script file. The check boxes
 * pick the route, and each step reports through addLog to both the log box and the program log.
 */
using System;
using System.Windows.Forms;
using ADMIN.Properties;
using System.Threading;
using System.IO;

namespace ADMIN.D_BASE
{
    public partial class DB_InstallScript : Form
    {
        public DB_InstallScript()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Restores the saved size, fills in the configured default database name, then fits the
        /// form to panel1 alone. Height minus ClientSize.Height is the title bar and border, so
        /// with panel1 at Top 12 and Height 423 and a 30-pixel frame the form becomes 465 high.
        /// </summary>
        private void DB_InstallScript_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD); 
            textBoxDatabase.Text = ConnectionString.defaultDBName;
            this.Height = panel1.Top + panel1.Height + (this.Height - ClientSize.Height);
            panel2.Visible = false;
            PROCKI.CenterMeOnScreen(this);
        }

        private void myButtonStart_Click(object sender, EventArgs e)
        {
            // The script file is only required when it will be read; with "create only" checked,
            // TableCreator never opens it.
            if (!checkBox2.Checked && !File.Exists(textBoxScriptFile.Text))
            {
                MessageBox.ShowError("Brak pliku ze skryptem");
                return;
            }

            // Both names are pasted into SQL text inside [ ] and N'...' by string Replace, so a
            // closing bracket or a quote is rejected before anything runs.
            if (textBoxDatabase.Text.IndexOfAny(new char[] { ']', '\'' }) >= 0 || textBoxdbo.Text.IndexOfAny(new char[] { ']', '\'' }) >= 0)
            {
                MessageBox.ShowError("Nieprawidłowa nazwa bazy danych lub użytkownika");
                return;
            }

            this.panel1.Visible = false;
            this.panel2.Visible = true;
            // panel2 is moved up to panel1's position and the form is resized to panel2 by the
            // same frame arithmetic used in Load.
            this.panel2.Top = this.panel1.Top;
            this.Height = panel2.Top + panel2.Height + this.Height - this.ClientRectangle.Height;
            PROCKI.CenterMeOnScreen(this);
            // The work runs from the timer, so this handler returns and the log panel is painted
            // before the blocking database calls begin.
            this.timerGoScript.Start();       
        }

        /// <summary>
        /// Appends one line, moves the caret to the end and scrolls to it; Refresh forces a repaint
        /// because the tick keeps the UI thread busy between messages.
        /// </summary>
        private void addLog(string text)
        {
            labelTest.Text += text + "\r\n";
            labelTest.SelectionStart = labelTest.Text.Length;
            labelTest.ScrollToCaret();
            labelTest.Refresh();

            Log.Add(text);
        }

        private void timerGoScript_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the run happens once; the DoEvents calls below pump
            // messages and could otherwise deliver another Tick into this handler.
            timerGoScript.Stop();

            addLog("Testuję połączenie proszę czekać ....\r\nKrok1. Sprawdzam połączenie z serwerem");
            Application.DoEvents();
            this.Refresh();
            Application.DoEvents();
            Thread.Sleep(500);

            try
            {
                string sSqlCmd = "Select GetDate()";
                string sErr = "";
                string clineTest = "\r\n--------------------------------------------------------------\r\n";

                string serv = "";
                bool winAuth;
                string user, dbname, pass;
                ConnectionString.GetConnectionStringElements(out serv, out winAuth, out dbname, out user, out pass);
                // The connection string is built with an empty database name instead of the
                // configured one, so the commands are not tied to the target database.
                string strconn = ConnectionString.GenerateConnString(serv, winAuth, "", user, pass);

                DB_PROCKI db = new DB_PROCKI(sSqlCmd, strconn);

                // Step 1 passes only when lastError is empty and the GetDate result is neither
                // null nor DBNull.
                object res = db.DB_ExecuteScalar();
                sErr = db.lastError;
                db.Dispose();

                if ((sErr == "") && PROCKI.IsNotNull(res) && !(PROCKI.isDBNull(res)))
                {
                    addLog("Krok 1. - Test połączenia - Ok.\r\nData i czas serwera: " + res.ToString());

                    // checkBox1 ("script only", checked by default) skips the lookup and creation
                    // and runs the script as step 2 against the connection with no database name.
                    if (!checkBox1.Checked)
                    {
                        addLog("Krok 2. Sprawdzam czy jest już baza danych");
                        Application.DoEvents();
                        this.Refresh();
                        Application.DoEvents();

                        // The name goes in as a parameter; no row gives a null scalar, which means
                        // the database does not exist.
                        db = new DB_PROCKI("select name from master.dbo.sysdatabases where name=@p1", strconn);
                        db.DB_Add_Param("p1", textBoxDatabase.Text);
                        res = db.DB_ExecuteScalar();
                        sErr = db.lastError;
                        db.Dispose();

                        bool ok = true;
                        bool istnieje = false;

                        // A found database counts as existing only when "drop if exists" is
                        // unchecked. With it checked, istnieje stays false and the database is
                        // dropped and recreated below.
                        if ((sErr == "") && PROCKI.IsNotNull(res) && !(PROCKI.isDBNull(res)) && !myCheckBoxDelIfExists.Checked)
                        {
                            istnieje = true;
                            addLog("Krok 2. - Sprawdzanie bazy danych - Błąd.\r\nBaza została znaleziona.");

                            // Declining the warning sets ok to false, which ends at the "cannot
                            // install" log line with nothing changed.
                            if (MessageBox.Show("Instalacja skryptów w istniejącej bazie może spowodować konflikty i złe działanie bazy danych.\r\n" + " Czy mimo wszystko chcesz instalować skrypty w istniejącej bazie danych ", "UWAGA", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                            {
                                ok = false;
                            }
                        }

                        if (ok)
                        {
                            // A failed lookup stops here: nothing is dropped or created and the
                            // script is not run.
                            if (sErr != "")
                            {
                                addLog("Krok 2. - Sprawdzanie bazy danych - Błąd.\r\nZapytanie o bazę danych zwróciło wartość:\r\n" + db.lastError);
                                addLog("Test nie przebiegł pomyślnie - wystąpiły błędy");
                            }
                            else
                            {
                                if (!istnieje)
                                {
                                    addLog("Krok 2. - Sprawdzanie bazy danych - OK\r\nBrak wybranej bazy danych można zainstalować.");

                                    addLog("Krok 3. - Instalacja bazy danych ..");

                                    // The drop runs only when the box is checked and a name is
                                    // given; its result is not checked, and the CREATE step that
                                    // follows reports any failure.
                                    if (myCheckBoxDelIfExists.Checked && !String.IsNullOrEmpty(textBoxDatabase.Text))
                                    {
                                        db = new DB_PROCKI(@"  USE [master]
/****** Object:  Database [#DB#]    Script Date: 11/21/2010 14:47:37 ******/
IF  EXISTS (SELECT name FROM sys.databases WHERE name = N'#DB#')
DROP DATABASE [#DB#]

".Replace("#DB#", textBoxDatabase.Text), strconn);
                                        db.DB_ExecuteNonQuery(); 
                                        db.Dispose();
                                    }

                                    // Data and log files go to a Data folder under the program
                                    // path. Leftover .mdf and .ldf files with the same name are
                                    // deleted first; errors while creating the folder or deleting
                                    // are caught and ignored.
                                    string fn=INIT.exePathB + @"Data\";
                                    try
                                    {
                                        if (!Directory.Exists(fn))
                                        {
                                            Directory.CreateDirectory(fn);
                                        }
                                        if (File.Exists(fn + textBoxDatabase.Text + ".mdf"))
                                        {
                                            File.Delete(fn + textBoxDatabase.Text + ".mdf");
                                        }
                                        if (File.Exists(fn + textBoxDatabase.Text + ".ldf"))
                                        {
                                            File.Delete(fn + textBoxDatabase.Text + ".ldf");
                                        }
                                    }
                                    catch
                                    { }

                                    // GO is a batch separator for client tools, not T-SQL, so
                                    // every "GO" plus CRLF is replaced with a bare CRLF and the
                                    // text is sent as one command. #FN# ends with a backslash, so
                                    // the name Shop gives the file path Data\Shop.mdf under the
                                    // program path. The closing select returns the name, which
                                    // becomes the scalar result.
                                    db = new DB_PROCKI(@"
USE [master]
GO

/****** Object:  Database [#DB#]    Script Date: 11/21/2010 14:52:57 ******/
CREATE DATABASE [#DB#]
 CONTAINMENT = NONE
 ON  PRIMARY 
( NAME = N'#DB#', FILENAME = N'#FN##DB#.mdf' , SIZE = 5120KB  , MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB )
 LOG ON 
( NAME = N'#DB#_log', FILENAME = N'#FN##DB#.ldf' , SIZE = 1024KB , MAXSIZE = 2048GB , FILEGROWTH = 10%)
GO

ALTER DATABASE [#DB#] SET COMPATIBILITY_LEVEL = 120
GO

IF (1 = FULLTEXTSERVICEPROPERTY('IsFullTextInstalled'))
begin
EXEC [#DB#].[dbo].[sp_fulltext_database] @action = 'enable'
end
GO

ALTER DATABASE [#DB#] SET ANSI_NULL_DEFAULT OFF 
GO

ALTER DATABASE [#DB#] SET ANSI_NULLS OFF 
GO

ALTER DATABASE [#DB#] SET ANSI_PADDING OFF 
GO

ALTER DATABASE [#DB#] SET ANSI_WARNINGS OFF 
GO

ALTER DATABASE [#DB#] SET ARITHABORT OFF 
GO

ALTER DATABASE [#DB#] SET AUTO_CLOSE ON 
GO

ALTER DATABASE [#DB#] SET AUTO_CREATE_STATISTICS ON 
GO

ALTER DATABASE [#DB#] SET AUTO_SHRINK OFF 
GO

ALTER DATABASE [#DB#] SET AUTO_UPDATE_STATISTICS ON 
GO

ALTER DATABASE [#DB#] SET CURSOR_CLOSE_ON_COMMIT OFF 
GO

ALTER DATABASE [#DB#] SET CURSOR_DEFAULT  GLOBAL 
GO

ALTER DATABASE [#DB#] SET CONCAT_NULL_YIELDS_NULL OFF 
GO

ALTER DATABASE [#DB#] SET NUMERIC_ROUNDABORT OFF 
GO

ALTER DATABASE [#DB#] SET QUOTED_IDENTIFIER OFF 
GO

ALTER DATABASE [#DB#] SET RECURSIVE_TRIGGERS OFF 
GO

ALTER DATABASE [#DB#] SET  ENABLE_BROKER 
GO

ALTER DATABASE [#DB#] SET AUTO_UPDATE_STATISTICS_ASYNC OFF 
GO

ALTER DATABASE [#DB#] SET DATE_CORRELATION_OPTIMIZATION OFF 
GO

ALTER DATABASE [#DB#] SET TRUSTWORTHY OFF 
GO

ALTER DATABASE [#DB#] SET ALLOW_SNAPSHOT_ISOLATION OFF 
GO

ALTER DATABASE [#DB#] SET PARAMETERIZATION SIMPLE 
GO

ALTER DATABASE [#DB#] SET READ_COMMITTED_SNAPSHOT OFF 
GO

ALTER DATABASE [#DB#] SET HONOR_BROKER_PRIORITY OFF 
GO

ALTER DATABASE [#DB#] SET  READ_WRITE 
GO

ALTER DATABASE [#DB#] SET RECOVERY SIMPLE 
GO

ALTER DATABASE [#DB#] SET  MULTI_USER 
GO

ALTER DATABASE [#DB#] SET PAGE_VERIFY CHECKSUM  
GO

ALTER DATABASE [#DB#] SET DB_CHAINING OFF 
GO



select name from master.dbo.sysdatabases where name='#DB#'
".Replace("#DB#", textBoxDatabase.Text).Replace("#FN#", fn).Replace("GO\r\n", "\r\n"), strconn);

                                    res = db.DB_ExecuteScalar();
                                    sErr = db.lastError;
                                    db.Dispose();
                                    // Creation is confirmed only if the returned name matches the
                                    // entered one, ignoring case.
                                    if ((sErr == "") && PROCKI.IsNotNull(res) && !(PROCKI.isDBNull(res)) && res.ToString().ToLower() == textBoxDatabase.Text.ToLower())
                                    {
                                        addLog("Krok 3. - Instalacja bazy danych .. OK");

                                        // After a fresh creation, the script runs as step 4.
                                        TableCreator("4", strconn);                                        
                                    }
                                    else
                                    {
                                        addLog("Krok 3. - Instalacja bazy danych .. Błąd :" + sErr);
                                    }
                                }
                                else
                                {
                                    addLog("Krok3. - baza została znaleziona lecz kontynuujemy..");

                                    // When the user has agreed to reuse an existing database, the
                                    // script still runs as step 4 without creating anything.
                                    TableCreator("4", strconn);
                                }
                            }
                        }
                        else
                        {
                            addLog("Krok 2 - Nie można zainstalować bazy danych");
                        }
                    }
                    else
                    {
                        TableCreator("2", strconn);    
                    }

                }
                else if (sErr != "")
                {
                    // These failure texts are written straight to the box, so unlike addLog they
                    // do not reach the program log.
                    labelTest.Text += "\r\nKrok 1. - Test połączenia z serwerem- Błąd\r\nWystąpił błąd połączenia z serwerem:\r\n" + sErr + clineTest
                            + "\r\nTest nie przebiegł pomyślnie - wystąpiły błędy";
                }
                else
                {
                    labelTest.Text += "Krok 1. - Test połączenia z serwerem- Błąd\r\nSerwer bazy danych nie odpowiedział poprawnie" + clineTest
                            +"\r\nTest nie przebiegł pomyślnie - wystąpiły błędy";
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box, and the tick still goes on to the lines
                // below, so Close is enabled.
                MessageBox.Show("Wystąpił błąd :\r\n" + ex.Message, "Nieokreślony błąd w procedurze testu", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Application.DoEvents();
            this.Refresh();
            Application.DoEvents();
            Thread.Sleep(500);

            // Close is enabled only after the whole run, so the dialog cannot be left through this
            // button while the steps are running.
            myButtonOK.Enabled = true;
        }

        /// <summary>
        /// Reads the whole script, strips GO lines, changes [dbo]. prefixes to the schema typed in
        /// the user box, and fills in #DB# and #DBO#. It then runs everything as one command, so
        /// the step passes or fails as a whole. For example, with user app, [dbo].[T] becomes
        /// [app].[T]. It returns true on an empty lastError or when "create only" skips the script,
        /// and false otherwise.
        /// </summary>
        private bool TableCreator(string step, string connstr)
        {
            if (!checkBox2.Checked)
            {
                string s1 = File.ReadAllText(textBoxScriptFile.Text);

                addLog("Krok " + step + ". - Instalacja tabel bazy danych ... ");
                DB_PROCKI db = new DB_PROCKI(s1.Replace("GO\r\n", "\r\n")
                    .Replace("[dbo].", "[" + textBoxdbo.Text + "].")
                    .Replace("#DB#", textBoxDatabase.Text)
                    .Replace("#DBO#",textBoxdbo.Text),connstr);
               
                object res =db.DB_ExecuteScalar();
                string sErr = db.lastError;
                db.Dispose();

                if (sErr == "")
                {
                    addLog("Krok " + step + "- Pomyślnie zainstalowano tabele bazy danych");
                    return true;
                }
                else
                {
                    addLog("Krok " + step + "- Błąd w instalacji baz danych: " + sErr);
                    return false;
                }
            }
            else
            {
                addLog("Krok " + step + ". - Instalacja tabel bazy danych ... Pominięto");

                return true;
            }
        }

        private void myButtonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The file browser starts in the installScrpt folder under the program path if it
            // exists, and in the program folder otherwise.
            if (Directory.Exists(INIT.exePathB + "installScrpt"))
            {
                openFileDialog1.InitialDirectory = INIT.exePathB + "installScrpt";
            }
            else
            {
                openFileDialog1.InitialDirectory = INIT.exePath;
            }

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxScriptFile.Text = openFileDialog1.FileName;
            }
        }

        private void myButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves the size restored in Load and logs the close; this runs for both Close and Cancel.
        /// </summary>
        private void DB_InstallScript_FormClosed(object sender, FormClosedEventArgs e)
        {
            PROCKI.saveFormSize(this);
            Log.Add(this, Log.Event.CLOSE); 
        }

        /// <summary>
        /// "Create only" disables the script inputs and clears "script only", so the two options
        /// cannot both be checked. Unchecking it enables them again but does not check checkBox1
        /// back.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            textBoxScriptFile.Enabled = !checkBox2.Checked;
            button1.Enabled = !checkBox2.Checked;
            checkBox1.Enabled = !checkBox2.Checked;
            if (checkBox2.Checked)
                checkBox1.Checked = false;
        }
    }
}
