using System;
using System.Windows.Forms;
/*-----------------------------------*/
namespace ADMIN
{
    public partial class FTP_Test : Form
    {
        /// <summary>
        /// Connection settings from the constructor, passed unchanged to every FTP object the steps
        /// create; the parameterless constructor leaves them null or false.
        /// </summary>
        string ServerName;
        string Port;
        string UserName;
        string Pass;
        bool AnnonymousLogin;
        bool PassiveMode;
        bool BinaryMode;
        bool KeepAlive;

        /// <summary>
        /// Separator line written before the final verdict, both when step 1 fails and at the end
        /// of step 2.
        /// </summary>
        const string krecha = "---------------------------------------------------------------------";

        public FTP_Test()
        {
            InitializeComponent();
        }

        public FTP_Test(string ServerName,
            string Port,
            string UserName,
            string Pass,
            bool AnnonymousLogin,
            bool PassiveMode,
            bool BinaryMode,
            bool KeepAlive)
        {
            if (!ServerName.ToLower().StartsWith("ftp://"))
            {
                ServerName = "ftp://" + ServerName;
            }
            this.ServerName = ServerName;
            this.Port = Port;
            this.UserName = UserName;
            this.Pass = Pass;
            this.AnnonymousLogin = AnnonymousLogin;
            this.PassiveMode = PassiveMode;
            this.BinaryMode = BinaryMode;
            this.KeepAlive = KeepAlive;
            InitializeComponent();
        }

        /// <summary>
        /// Closing goes through FormClosing, which saves the window size.
        /// </summary>
        private void myButtonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FTP_Test_Load(object sender, EventArgs e)
        {
            // The steps run from timer ticks rather than here, so Load returns and the form can
            // appear before the first step starts.
            PROCKI.loadFormSize(this);
            Log.Add("[FTP] Test połączenia z serwerem - START");
            timerTest.Start();
        }

        /// <summary>
        /// Ends the sequence after a failed step 1 by writing the verdict and enabling the button;
        /// the timer stays stopped, so step 2 never runs.
        /// </summary>
        private void endWithERR()
        {
            addLog("\r\n" + krecha + "\r\n\t\t Test zakończony niepowodzeniem");
            myButtonOK.Enabled = true;
        }

        private void timerTest_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before a step and started again only after the step returns, so
            // each tick runs exactly one step; a failed step 1 returns before the restart. The
            // result of step 2 is ignored because it logs its own summary, and the next tick (step
            // 3) falls to default and enables the button.
            timerTest.Stop();
            step++;
            switch (step)
            {
                case 1:
                    if (Step1() == false)
                    {
                        endWithERR();
                        return;
                    }
                    break;
                case 2:
                    Step2();
                    break;
                default:
                    myButtonOK.Enabled = true;
                    return;
            }
            timerTest.Start();
        }

        /// <summary>
        /// Appends a line, moves the caret to the end and scrolls to it; Refresh repaints at once
        /// because the steps hold the UI thread until they return. The same text also goes to Log.
        /// </summary>
        void addLog(string text)
        {
            LogBox.Text = LogBox.Text + text + "\r\n";
            LogBox.SelectionStart = LogBox.Text.Length;
            LogBox.ScrollToCaret();
            LogBox.Refresh();
            Log.Add(text);
        }

        /// <summary>
        /// Same as addLog but without the line break, so a label such as "Tworzenie katalogu" and
        /// the OK or BŁĄD from the next addLog share one line in the box, while Log.Add is called
        /// for each part separately.
        /// </summary>
        void addLogNoCR(string text)
        {
            LogBox.Text = LogBox.Text + text;
            LogBox.SelectionStart = LogBox.Text.Length;
            LogBox.ScrollToCaret();
            LogBox.Refresh();
            Log.Add(text);
        }

        /// <summary>
        /// WYKONYWANY JEST W PIERWSZUM KROKU
        /// </summary>
        bool Step1()
        {
            // Returns true only when connect, listing and disconnect succeed and ftp.lastError is
            // empty at the end; an exception is logged and gives false without the "1 - BŁĘDY"
            // line.
            try
            {
                bool ret = true;
                addLog("Test połączenia z serwerem - START");
                addLog("1 - Łączę ....");
                FTP ftp = new FTP(ServerName, Port, UserName, Pass, AnnonymousLogin, PassiveMode, BinaryMode, KeepAlive);
                if (ftp.doConnect("/"))
                {
                    string[] files = ftp.directoryListSimple("/");
                    if (ftp.lastError != "")
                    {
                        addLog("BŁĄD !!! " + ftp.lastError);
                        ret = false;
                    }
                    else
                    {
                        addLog("\tLiczba plików i katalogów w głównym folderze : " + files.Length.ToString());
                    }

                    if (ftp.doDisconnect())
                    {
                        ret = true;
                    }
                    else
                    {
                        addLog(" BŁĄD !!! nie rozłączono ...");
                        ret = false;
                    }
                }
                else
                {
                    addLog("BŁĄD !!! nie połączono ... " + ftp.lastError);
                    ret = false;
                }
                // Whatever the branches above set, a non-empty lastError here forces failure,
                // including an error from the listing when the disconnect afterwards succeeded.
                if (ftp.lastError != "")
                {
                    //poprostu była jakaś niedopatrzona błąd
                    ret = false;
                }
                if (ret == true)
                {
                    addLog("1 - OK \r\n");
                }
                else
                {
                    addLog("1 - BŁĘDY \r\n");
                }
                return ret;
            }
            catch (Exception e)
            {
                addLog("BŁĄD !!! " + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Builds 10 capital letters; Next(65, 90) excludes 90, so the codes run 65..89, 'A' to
        /// 'Y'. The seed is the low 32 bits of the current tick count, so two calls within the same
        /// tick return the same name.
        /// </summary>
        string RandomName()
        {
            Random rnd = new Random((Int32)DateTime.Now.Ticks);
            char znak;
            string naz = "";
            for (int i = 0; i < 10; i++)
            {
                znak = (Char)rnd.Next(65, 90);
                naz = naz + znak;
            }
            return naz;
        }
        /// <summary>
        /// WYKONYWANY JEST W DRUGIM KROKU
        /// </summary>
        bool Step2()
        {
            // Every operation runs even after an earlier one fails, so ret gathers all failures
            // and each line shows its own result; only an exception stops the sequence, and then
            // no verdict line is written.
            try
            {
                //---------------------------
                bool ret = true;
                addLog("2 - Sprawdzam uprawnienia ....");
                FTP ftp = new FTP(ServerName, Port, UserName, Pass, AnnonymousLogin, PassiveMode, BinaryMode, KeepAlive);
                string name1 = RandomName();
                // The pauses let the clock move on between RandomName calls, because their seeds
                // come from it.
                System.Threading.Thread.Sleep(1);
                string name2 = RandomName();
                System.Threading.Thread.Sleep(1);
                // name3 is a file path under name2, the name that name1 is renamed to below.
                string name3 = PROCKI.addSlash(name2) + RandomName();
                System.Threading.Thread.Sleep(1);
                string name4 = RandomName();

                addLogNoCR("\tTworzenie katalogu ... \t");
                if (ftp.createDirectory(name1) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tSprawdzenie katalogu ... \t");
                if (ftp.DirectoryExists(name1) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tZmiana nazwy katalogu ... \t");
                if (ftp.rename(name1, name2) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tWejście do katalogu ... \t");
                // Unlike the other checks, this one writes nothing on failure and leaves ret
                // unchanged; the label line stays open, and only the final lastError check can
                // turn the result to false.
                if (ftp.doConnect(name2) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                ftp.doDisconnect();


                addLogNoCR("\tUtworzenie w nim pliku ... \t");
                // The test file holds the bytes PROCKI.stringToBytes makes from "PLIK TESTOWY";
                // the read below only checks that data came back, not what it contains.
                if (ftp.uploadFileFromArray(name3, PROCKI.stringToBytes("PLIK TESTOWY")) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tOdczyt pliku ... \t\t");
                if (ftp.downloadFileToArray(name3) != null && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tZmiana nazwy pliku ... \t");
                if (ftp.rename(name3, name4) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tUsunięcie pliku ... \t\t");
                // The file is deleted as name4 inside name2 before the directory itself, so the
                // directory is empty when it is removed.
                if (ftp.deleteFile(PROCKI.addSlash(name2) + name4) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                addLogNoCR("\tUsunięcie katalogu ... \t");
                if (ftp.deleteDirectory(name2) && ftp.lastError == "")
                {
                    addLog(" OK");
                }
                else
                {
                    ret = false;
                    addLog(" BŁĄD " + ftp.lastError);
                }

                // As in Step1, a lastError left over from any operation forces failure.
                if (ftp.lastError != "")
                {
                    //poprostu była jakaś niedopatrzona błąd
                    ret = false;
                }


                // The verdict is written here; the tick handler ignores the return value and
                // enables the button on the next tick.
                if (ret == true)
                {
                    addLog("2 - OK \r\n\r\n" + krecha + "\r\n\t  Test zakończony powodzeniem !!!");
                }
                else
                {
                    addLog("2 - BŁĘDY \r\n\r\n" + krecha + "\r\n\t   Test zakończony ale wystąpiły błędy !!!");
                }
                return ret;
            }
            catch (Exception e)
            {
                addLog("BŁĄD !!! " + e.Message);
            }
            return false;
        }



        private void myLabel1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the window size with PROCKI.saveFormSize, the counterpart of the loadFormSize call
        /// in Load.
        /// </summary>
        private void FTP_Test_FormClosing(object sender, FormClosingEventArgs e)
        {
            PROCKI.saveFormSize(this);
        }

        /// <summary>
        /// Tick counter: 1 runs Step1, 2 runs Step2, and 3 or more ends the test; it is never
        /// reset, so each form runs the test once.
        /// </summary>
        int step = 0;

    }
}
