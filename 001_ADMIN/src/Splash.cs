/*
 * Runs a startup splash window that fades in and then steps through a timer-driven startup
 * sequence: initialization, a database connection check with a delayed retry, a check of the users
 * table with login, and a final launch step. The window then closes itself. The `step` field is
 * the shared cursor. Each `timerInit_Tick` stops the timer, handles the current step, and then
 * advances and restarts it or returns early to repeat the step. At step 3 the sequence halts while
 * `timerLogin` grows the window to reveal the login fields. A successful `myButtonLogin_Click`
 * restarts `timerInit` at step 4. With `only_SPLASH` the window shows just an OK button and the
 * sequence never starts.
 */
namespace ADMIN {
    using ADMIN.D_BASE;
    using ADMIN.Properties;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Management;
    using System.Windows.Forms;

    public class Splash : Form {
        /// <summary>
        /// When true, step 1 zeroes `TimerWaiting`, so step 2 skips its countdown.
        /// </summary>
        public static bool fastRun;
        /// <summary>
        /// Current position in the startup sequence, starting at 1. The form closes once it passes
        /// the progress bar's `Maximum`.
        /// </summary>
        private int step = 1;
        private int MaxHeight = 480;
        /// <summary>
        /// Target height for the login expansion in `timerLogin_Tick`. `RememberMeCFG` lowers it by
        /// 20 when the remember-me checkbox is hidden.
        /// </summary>
        private int _maxHeight = 480;
        /// <summary>
        /// Set by the resume constructor so the first tick runs as soon as fade-in ends, without
        /// waiting one timer interval.
        /// </summary>
        private bool no_halt;
        private bool _only_SPLASH;
        /// <summary>
        /// Number of ticks in the step 2 countdown. For example, `stepsSpeed` 30 ms and
        /// `WaitAfterRun` 3 give 1000/30*3 = 100 ticks, about 3 s. Step 1 recomputes it after
        /// `INIT.INITIALIZE`, so this initial value only applies when step 1 is skipped.
        /// </summary>
        private int TimerWaiting = (int)(1000.0 / INIT.stepsSpeed * INIT.WaitAfterRun);
        /// <summary>
        /// Failed connection attempts, also reused as a tick counter between retries in step 2.
        /// </summary>
        private int dbErrors;
        /// <summary>
        /// Login attempts left. Each failure decrements it, and the program exits when it reaches
        /// 0.
        /// </summary>
        private int proby = 4;
        /// <summary>
        /// Once true, further login clicks do nothing.
        /// </summary>
        private bool isLoggedIn;
        private IContainer components;
        private System.Windows.Forms.Timer timerInit;
        private System.Windows.Forms.Timer timerOpacity;
        private Label label4;
        private Label label3;
        private ProgressBar myProgressBarLoading;
        private Label label2;
        private Label label1;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label5;
        private Label label6;
        private Button myButtonCancel;
        private Button myButtonLogin;
        private Label label7;
        private System.Windows.Forms.Timer timerLogin;
        private CheckBox checkBox1;
        private Label label8;
        private Label label9;
        private ErrorProvider errorProvider1;
        private Label label10;
        private Panel panel1;
        private Button button1;
        private Label label11;
        private PictureBox pictureBox1;
        private Button button2;

        /// <summary>
        /// Each call moves both buttons another 20 pixels up, so the layout assumes it runs once
        /// per form.
        /// </summary>
        public void RememberMeCFG() {
            checkBox1.Visible = INIT.AllowRememberMe;
            if (!INIT.AllowRememberMe) {
                _maxHeight = MaxHeight - 20;
                myButtonCancel.Top -= 20;
                myButtonLogin.Top -= 20;
            }
        }

        /// <summary>
        /// Collapses the window to 305 pixels high. The login controls sit at y 300 and below, so
        /// they stay hidden until `timerLogin` grows the form. It also sets the progress range from
        /// `INIT.MaxSteps` and the tick interval from `stepsSpeed`.
        /// </summary>
        public void Go() {
            InitializeComponent();
            Height = 305;
            myProgressBarLoading.Maximum = INIT.MaxSteps;
            myProgressBarLoading.Value = 1;
            timerInit.Interval = INIT.stepsSpeed;
            label7.Text = INIT.splashHeader;
            label3.Text = INIT.splashProgramName;
            Text = INIT.splashProgramName;
            label4.Text = INIT.splashCopyright;
            label11.Text = INIT.splashAdditionalInfo;
        }

        /// <summary>
        /// With `only_SPLASH` the progress panel is hidden and `timerOpacity_Tick` never starts the
        /// sequence, so the window just shows info until OK or Escape closes it.
        /// </summary>
        public Splash(bool only_SPLASH) {
            _only_SPLASH = only_SPLASH;
            Go();
            if (only_SPLASH) {
                panel1.Visible = false;
                button1.Visible = true;
                ActiveControl = button1;
            }
        }

        /// <summary>
        /// Resumes the sequence at `currentStep` instead of 1. `no_halt` makes the first tick run
        /// right after fade-in.
        /// </summary>
        public Splash(int currentStep) {
            Go();
            step = currentStep;
            no_halt = true;
            RememberMeCFG();
            UserController.ClearRemembered();
        }

        /// <summary>
        /// Steps run on the UI thread inside a timer tick, so `DoEvents` and `Refresh` force the
        /// new progress and status text to paint before the blocking work starts. `current` must
        /// lie within the progress bar's range or setting `Value` throws.
        /// </summary>
        private void SetStep(int current, string text) {
            myProgressBarLoading.Value = current;
            label2.Text = text;
            Application.DoEvents();
            label2.Refresh();
            Refresh();
            Application.DoEvents();
        }

        private void timerInit_Tick(object sender, EventArgs e) {
            // Stopping first keeps ticks from piling up while a step blocks on message boxes or
            // database calls. Every branch that wants another tick must restart the timer itself.
            timerInit.Stop();
            if (step == 1) {
                SetStep(step, "Inicjalizacja ...");
                if (INIT.preventMultiRuns) {
                    Process currentProcess = Process.GetCurrentProcess();
                    // The count includes this process, so more than one means another instance
                    // with the same name is running.
                    if (Process.GetProcessesByName(currentProcess.ProcessName).Length > 1) {
                        Log.Add("---------- UWAGA ----\r\n");
                        MessageBox.Show("Program jest już uruchomiony !!!", currentProcess.ProcessName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Log.Add("-------------------------------\r\n");
                        DialogResult = DialogResult.Ignore;
                        INIT.Exit(true);
                    }
                }
                INIT.INITIALIZE();
                // Recomputed because `INITIALIZE` may change `stepsSpeed` and `WaitAfterRun`.
                TimerWaiting = (int)(1000.0 / INIT.stepsSpeed * INIT.WaitAfterRun);
                if (fastRun) {
                    TimerWaiting = 0;
                }
                RememberMeCFG();
                UserController.LogOut();
            }
            if (step == 2) {
                // Countdown: each tick consumes one unit and shows whole seconds left, for example
                // 99 ticks × 30 ms / 1000 = 2.97, shown as 2. The step repeats until the count
                // reaches 0 or `button2` zeroes it.
                if (TimerWaiting > 0) {
                    button2.Visible = true;
                    TimerWaiting -= 1;
                    label2.Text = "Inicjalizacja ..." + (int)(TimerWaiting * INIT.stepsSpeed / 1000.0);
                    timerInit.Start();
                    return;
                }
                button2.Visible = false;
                if (dbErrors == 0) {
                    SetStep(step, "Sprawdzam połączenie z serwerem ...");
                }
                else {
                    SetStep(step, "Sprawdzam połączenie z serwerem ... Błąd. Ponawiam.");
                }
                // Tries the connection on the first pass, or once `dbErrors` × `stepsSpeed`
                // reaches 10 s. With 30 ms ticks, a first failure sets `dbErrors` to 1 and the
                // else-branch counts it up to 334 (10020 ms) before the retry. A second failure
                // (`dbErrors` > 1) shows the dialog. If `UseDB` is false, both branches are
                // skipped and the step advances.
                if (INIT.UseDB && (dbErrors == 0 || (dbErrors * INIT.stepsSpeed) >= 10000)) {
                    if (!INIT.CheckDBConnection()) {
                        dbErrors += 1;
                        if (dbErrors<=1) {
                            timerInit.Start();
                            return;
                        }
                        if (MessageBox.Show("Nie można połączyć się z bazą danych.\r\nNależy skonfigurować połączenie z serwerem SQL i bazą.\r\nBez poprawnego połączenia program nie może zostać uruchomiony.\r\n \r\nCzy chcesz teraz uruchomić moduł zarządzania bazami danych ?\r\nPo konfiguracji program uruchomi się od nowa.", "BŁĄD", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes) {
                            Hide();
                            if (new DB_Cfg().ShowDialog() == DialogResult.Yes) {
                                // UNLOAD runs before Restart, which ends this run and closes this
                                // form, so nothing more runs here.
                                INIT.UNLOAD();
                                Application.Restart();
                                return;
                            }
                            else {
                                INIT.Exit(true);
                            }
                            Show();
                        }
                        else {
                            INIT.Exit(true);
                        }
                    }
                }
                else if (dbErrors != 0) {
                    dbErrors += 1;
                    timerInit.Start();
                    return;
                }
            }
            if (step == 3) {
                SetStep(step, "Sprawdzam użytkowników ...");
                // Without `UseDB` and `DBCheckAuthority`, step 3 only updates the status text and
                // advances.
                if (INIT.UseDB && INIT.DBCheckAuthority) {
                    if (CHECK_DB.IS_TABLE_EXISTS(UserController.USERS_TABLE)) {
                        DB_PROCKI db_procki = new DB_PROCKI("SELECT COUNT(1)  FROM [" + UserController.USERS_TABLE + "]", ConnectionString.GetConnString());
                        object userCount = db_procki.DB_ExecuteScalar();
                        db_procki.Dispose();
                        // A null, non-int or non-positive count is all treated as an empty users
                        // table.
                        if (PROCKI.isDBNull(userCount) || !(userCount is int) || (int)userCount <= 0) {
                            if (MessageBox.Show("Nie znaleziono żadnego użytkownika.\r\nCzy chcesz aby program utworzył konto administratora?\r\n\r\nOpcja zalecana", "Uwaga !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                                if (UserController.AddAdminToEmptyTable()) {
                                    MessageBox.Show("Utworzono administratora.\r\nNazwa użytkownika : admin\r\nHasło: admin\r\nZaleca się zmianę hasła po zalogowaniu", "UWAGA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else {
                                    MessageBox.Show("Nie utworzono użytkownika.\r\nWystąpił błąd. Wezwij administratora.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    INIT.Exit(true);
                                }
                            }
                            else {
                                INIT.Exit(true);
                            }
                        }
                    }
                    else if (MessageBox.Show("Nie znaleziono tabel bazy danych dotyczących użytkowników.\r\nCzy chcesz aby program utworzył tabele z domyślnymi ustawieniami?\r\n\r\nOpcja zalecana\r\nPo dodaniu tabel program uruchomi się od nowa.", "Uwaga !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                        if (UserController.Create_USERS_Table() && UserController.AddAdminToEmptyTable()) {
                            MessageBox.Show("Utworzono administratora.\r\nNazwa użytkownika : admin\r\nHasło: admin\r\nZaleca się zmianę hasła po zalogowaniu", "UWAGA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        INIT.UNLOAD();
                        Application.Restart();
                        return;
                    }
                    else {
                        INIT.Exit(true);
                    }
                    label2.Text = "Logowanie ....";
                    // `TryLogInRemembered` is evaluated first, so it runs even when remember-me is
                    // disabled. Unless it succeeds with remember-me allowed, the login panel
                    // opens. The step moves to 4 and the method returns without restarting
                    // `timerInit`; a successful login restarts it.
                    if (!UserController.TryLogInRemembered() || !INIT.AllowRememberMe) {
                        timerLogin.Start();
                        step++;
                        return;
                    }
                }
            }
            if (step == 4) {
                SetStep(step, "Uruchamiam ...");
            }
            step++;
            // For example, with `MaxStepps` 4, finishing step 4 makes `step` 5 and the window
            // closes.
            if (step > myProgressBarLoading.Maximum) {
                Close();
            }
            else {
                if (step > 2) {
                    myProgressBarLoading.Value += 1;
                }
                timerInit.Start();
            }
        }

        private void timerOpacity_Tick(object sender, EventArgs e) {
            // Fades in by 0.2 every 50 ms, reaching full opacity in about five ticks, before the
            // sequence starts.
            if (Opacity >= 1.0) {
                timerOpacity.Stop();
                if (!_only_SPLASH) {
                    if (no_halt) {
                        timerInit_Tick(null, null);
                    }
                    else
                        timerInit.Start();
                }
            }
            else {
                Opacity += 0.2;
            }
        }

        private void timerLogin_Tick(object sender, EventArgs e) {
            timerLogin.Stop();
            // Grows 20 pixels and moves up 10 per tick, so the window stays centred. From 305 to a
            // target of 460, eight ticks reach 465, then the height is clamped to 460. Both
            // buttons start disabled and are enabled only when the panel is fully open.
            if (Height < _maxHeight) {
                Height += 20;
                Top -= 10;
                timerLogin.Start();
            }
            else {
                Height = _maxHeight;
                myButtonCancel.Enabled = true;
                myButtonLogin.Enabled = true;
            }
        }

        private void myButtonLogin_Click(object sender, EventArgs e) {
            if (!isLoggedIn) {
                errorProvider1.Clear();
                bool is_error = false;
                if (PROCKI.textIsEmptyOrWhite(textBox1)) {
                    errorProvider1.SetError(textBox1, "Podaj nazwę użytkownika !!!");
                    is_error = true;
                }
                if (PROCKI.textIsEmptyOrWhite(textBox2)) {
                    errorProvider1.SetError(textBox2, "Podaj hasło !!!");
                    is_error = true;
                }
                // For an empty password this later check replaces the "Podaj hasło" message with
                // the too-short one.
                if (textBox2.Text.Length < 2) {
                    errorProvider1.SetError(textBox2, "Hasło jest za krótkie");
                    is_error = true;
                }
                if (!is_error) {
                    if (UserController.Login(textBox1.Text, textBox2.Text)) {
                        Log.Add("LOGOWANIE ... OK");
                        label8.Text = "Zalogowany !!!";
                        label10.Text = UserController.userName;
                        label10.Visible = true;
                        isLoggedIn = true;
                        // Resumes the halted sequence at step 4.
                        timerInit.Start();
                        if (checkBox1.Checked) {
                            UserController.RememberUserLogin();
                        }
                    }
                    else {
                        // Starting from 4, the first failure leaves 3, and the fourth failure
                        // reaches 0 and exits.
                        proby -= 1;
                        label9.Visible = true;
                        ActiveControl = textBox1;
                        string str = "Nieprawidłowe logowanie masz jeszcze ";
                        if (proby == 3) {
                            label9.Text = (str + "3 próby");
                        }
                        if (proby == 2) {
                            label9.Text = (str + "2 próby");
                        }
                        if (proby == 1) {
                            label9.Text = (str + "1 próbę");
                        }
                        if (proby == 0) {
                            label9.Text = (str + "0 prób. Zamykam program.");
                        }
                        Log.Add("LOGOWANIE ... BŁĄD - " + label9.Text);
                        if (proby < 1) {
                            INIT.Exit(false);
                        }
                    }
                }
            }
        }

        private void myButtonCancel_Click(object sender, EventArgs e) {
            label8.Text = "Anulowano .....";
            Application.DoEvents();
            INIT.Exit(false);
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            // Enter moves to the password field. Suppressing the key press stops the default Enter
            // handling.
            if (e.KeyCode == Keys.Return) {
                ActiveControl = textBox2;
                e.SuppressKeyPress = true;
            }
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                e.SuppressKeyPress = true;
                ActiveControl = myButtonLogin;
                // Enter in the password field submits the login directly.
                myButtonLogin_Click(null, null);
            }
        }

        private void Splash_Load(object sender, EventArgs e) {
        }

        private void button1_Click(object sender, EventArgs e) {
            Close();
        }

        private void button1_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        private void button2_Click(object sender, EventArgs e) {
            // Stopping before restarting resets the interval, so step 2 continues one full
            // interval later with no wait left.
            timerInit.Stop();
            TimerWaiting = 0;
            button2.Visible = false;
            timerInit.Start();
        }

        protected override void Dispose(bool disposing) {
            // `components` owns the three timers and the `ErrorProvider`, so disposing it releases
            // them.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. `timerOpacity` is enabled here with `Opacity` 0, so the fade-in
        /// starts as soon as the form runs. `timerInit`'s 30 ms interval is replaced in `Go`.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            timerInit = new System.Windows.Forms.Timer(components);
            timerOpacity = new System.Windows.Forms.Timer(components);
            label4 = new Label();
            label3 = new Label();
            myProgressBarLoading = new ProgressBar();
            label2 = new Label();
            label1 = new Label();
            textBox1 = new TextBox();
            textBox2 = new TextBox();
            label5 = new Label();
            label6 = new Label();
            myButtonCancel = new Button();
            myButtonLogin = new Button();
            label7 = new Label();
            timerLogin = new System.Windows.Forms.Timer(components);
            checkBox1 = new CheckBox();
            label8 = new Label();
            label9 = new Label();
            errorProvider1 = new ErrorProvider(components);
            label10 = new Label();
            button1 = new Button();
            panel1 = new Panel();
            button2 = new Button();
            label11 = new Label();
            pictureBox1 = new PictureBox();
            ((ISupportInitialize)errorProvider1).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            timerInit.Interval = 30;
            timerInit.Tick += new EventHandler(timerInit_Tick);
            timerOpacity.Enabled = true;
            timerOpacity.Interval = 50;
            timerOpacity.Tick += new EventHandler(timerOpacity_Tick);
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label4.ForeColor = Color.Yellow;
            label4.Location = new Point(3, 256);
            label4.Name = "label4";
            label4.Size = new Size(80, 13);
            label4.TabIndex = 9;
            label4.Text = "(c)'2015 A.B.";
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Font = new Font("Microsoft Sans Serif", 21f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label3.ForeColor = Color.Yellow;
            label3.Location = new Point(12, 69);
            label3.Name = "label3";
            label3.Size = new Size(123, 32);
            label3.TabIndex = 8;
            label3.Text = "Program";
            myProgressBarLoading.Location = new Point(13, 34);
            myProgressBarLoading.Maximum = 10;
            myProgressBarLoading.Name = "myProgressBarLoading";
            myProgressBarLoading.Size = new Size(346, 19);
            myProgressBarLoading.TabIndex = 6;
            myProgressBarLoading.Value = 1;
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label2.ForeColor = Color.Yellow;
            label2.Location = new Point(13, 57);
            label2.Name = "label2";
            label2.Size = new Size(346, 33);
            label2.TabIndex = 7;
            label2.Text = "Odczytuję konfigurację ...";
            label2.TextAlign = ContentAlignment.TopRight;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label1.ForeColor = Color.Yellow;
            label1.Location = new Point(10, 0);
            label1.Name = "label1";
            label1.Size = new Size(202, 31);
            label1.TabIndex = 5;
            label1.Text = "Uruchamiam program";
            label1.TextAlign = ContentAlignment.BottomLeft;
            textBox1.BackColor = Color.FromArgb(255, 255, 192);
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 238);
            textBox1.Location = new Point(536, 323);
            textBox1.Margin = new Padding(2);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(170, 23);
            textBox1.TabIndex = 10;
            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
            textBox2.BackColor = Color.FromArgb(255, 255, 192);
            textBox2.BorderStyle = BorderStyle.FixedSingle;
            textBox2.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 238);
            textBox2.Location = new Point(536, 358);
            textBox2.Margin = new Padding(2);
            textBox2.Name = "textBox2";
            textBox2.PasswordChar = '●';
            textBox2.Size = new Size(170, 23);
            textBox2.TabIndex = 11;
            textBox2.KeyDown += new KeyEventHandler(textBox2_KeyDown);
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label5.ForeColor = Color.White;
            label5.Location = new Point(299, 323);
            label5.Margin = new Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new Size(232, 27);
            label5.TabIndex = 12;
            label5.Text = "Nazwa użytkownika";
            label5.TextAlign = ContentAlignment.MiddleRight;
            label6.BackColor = Color.Transparent;
            label6.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label6.ForeColor = Color.White;
            label6.Location = new Point(303, 358);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(228, 27);
            label6.TabIndex = 13;
            label6.Text = "Hasło";
            label6.TextAlign = ContentAlignment.MiddleRight;
            myButtonCancel.BackColor = Color.Gainsboro;
            myButtonCancel.Enabled = false;
            myButtonCancel.FlatAppearance.BorderColor = Color.Gray;
            myButtonCancel.FlatStyle = FlatStyle.Flat;
            myButtonCancel.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);
            myButtonCancel.Image = Resources.Very_Small_Symbol_Delete;
            myButtonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            myButtonCancel.Location = new Point(640, 418);
            myButtonCancel.Margin = new Padding(1);
            myButtonCancel.Name = "myButtonCancel";
            myButtonCancel.Padding = new Padding(8, 2, 2, 2);
            myButtonCancel.Size = new Size(130, 48);
            myButtonCancel.TabIndex = 14;
            myButtonCancel.Text = "        Anuluj";
            myButtonCancel.TextAlign = ContentAlignment.MiddleRight;
            myButtonCancel.UseVisualStyleBackColor = false;
            myButtonCancel.Click += new EventHandler(myButtonCancel_Click);
            myButtonLogin.BackColor = Color.Gainsboro;
            myButtonLogin.Enabled = false;
            myButtonLogin.FlatAppearance.BorderColor = Color.Gray;
            myButtonLogin.FlatStyle = FlatStyle.Flat;
            myButtonLogin.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);
            myButtonLogin.Image = Resources.Very_Small_Symbol_Check;
            myButtonLogin.ImageAlign = ContentAlignment.MiddleLeft;
            myButtonLogin.Location = new Point(459, 418);
            myButtonLogin.Margin = new Padding(1);
            myButtonLogin.Name = "myButtonLogin";
            myButtonLogin.Padding = new Padding(8, 2, 2, 2);
            myButtonLogin.Size = new Size(130, 48);
            myButtonLogin.TabIndex = 13;
            myButtonLogin.Text = "Zaloguj";
            myButtonLogin.TextAlign = ContentAlignment.MiddleRight;
            myButtonLogin.UseVisualStyleBackColor = false;
            myButtonLogin.Click += new EventHandler(myButtonLogin_Click);
            label7.BackColor = Color.Transparent;
            label7.Font = new Font("Microsoft Sans Serif", 21f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 238);
            label7.ForeColor = Color.Navy;
            label7.Location = new Point(95, 5);
            label7.Name = "label7";
            label7.Size = new Size(688, 64);
            label7.TabIndex = 276;
            label7.Text = "Program";
            label7.TextAlign = ContentAlignment.MiddleRight;
            timerLogin.Interval = 30;
            timerLogin.Tick += new EventHandler(timerLogin_Tick);
            checkBox1.AutoSize = true;
            checkBox1.BackColor = Color.Transparent;
            checkBox1.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 238);
            checkBox1.ForeColor = Color.Navy;
            checkBox1.Location = new Point(531, 383);
            checkBox1.Margin = new Padding(2);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(149, 17);
            checkBox1.TabIndex = 12;
            checkBox1.Text = "Włącz autologowanie";
            checkBox1.UseVisualStyleBackColor = false;
            checkBox1.Visible = false;
            label8.AutoSize = true;
            label8.BackColor = Color.Transparent;
            label8.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label8.ForeColor = Color.Navy;
            label8.Location = new Point(2, 312);
            label8.Margin = new Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new Size(95, 20);
            label8.TabIndex = 278;
            label8.Text = "Logowanie";
            label9.BackColor = Color.Transparent;
            label9.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label9.ForeColor = Color.FromArgb(255, 192, 192);
            label9.Location = new Point(380, 301);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(361, 19);
            label9.TabIndex = 279;
            label9.Text = "Nieprawidłowe logowanie masz jeszcze 3 próby";
            label9.TextAlign = ContentAlignment.MiddleLeft;
            label9.Visible = false;
            errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            label10.AutoSize = true;
            label10.BackColor = Color.Transparent;
            label10.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label10.ForeColor = Color.Navy;
            label10.Location = new Point(3, 441);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(81, 17);
            label10.TabIndex = 280;
            label10.Text = "userName";
            label10.Visible = false;
            button1.BackColor = Color.Gainsboro;
            button1.FlatAppearance.BorderColor = Color.Gray;
            button1.FlatStyle = FlatStyle.Flat;
            button1.Font = new Font("Microsoft Sans Serif", 10f);
            button1.Image = Resources.Very_Small_Symbol_Check;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(640, 225);
            button1.Margin = new Padding(1);
            button1.Name = "button1";
            button1.Padding = new Padding(8, 2, 2, 2);
            button1.Size = new Size(130, 48);
            button1.TabIndex = 281;
            button1.Text = "OK";
            button1.TextAlign = ContentAlignment.MiddleRight;
            button1.UseVisualStyleBackColor = false;
            button1.Visible = false;
            button1.KeyUp += new KeyEventHandler(button1_KeyUp);
            button1.Click += new EventHandler(button1_Click);
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(button2);
            panel1.Controls.Add(myProgressBarLoading);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(label2);
            panel1.Location = new Point(411, 183);
            panel1.Margin = new Padding(2);
            panel1.Name = "panel1";
            panel1.Size = new Size(368, 95);
            panel1.TabIndex = 282;
            button2.BackColor = Color.Gainsboro;
            button2.FlatAppearance.BorderColor = Color.Gray;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Location = new Point(218, 5);
            button2.Name = "button2";
            button2.Size = new Size(141, 23);
            button2.TabIndex = 8;
            button2.Text = "Pomiń czas oczekiwania";
            button2.UseVisualStyleBackColor = false;
            button2.Visible = false;
            button2.Click += new EventHandler(button2_Click);
            label11.BackColor = Color.Transparent;
            label11.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label11.ForeColor = Color.Yellow;
            label11.Location = new Point(26, 111);
            label11.Name = "label11";
            label11.Size = new Size(341, 125);
            label11.TabIndex = 283;
            label11.Text = "Additional info";
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Image = Resources.logo;
            pictureBox1.Location = new Point(8, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(81, 61);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 284;
            pictureBox1.TabStop = false;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(64, 64, 64);
            BackgroundImage = Resources.splash;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(790, 480);
            Controls.Add(pictureBox1);
            Controls.Add(label11);
            Controls.Add(panel1);
            Controls.Add(button1);
            Controls.Add(label10);
            Controls.Add(label9);
            Controls.Add(label8);
            Controls.Add(checkBox1);
            Controls.Add(label7);
            Controls.Add(myButtonCancel);
            Controls.Add(myButtonLogin);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(textBox2);
            Controls.Add(textBox1);
            Controls.Add(label4);
            Controls.Add(label3);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "Splash";
            Opacity = 0.0;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Splash";
            TopMost = true;
            TransparencyKey = Color.FromArgb(255, 0, 128);
            Load += new EventHandler(Splash_Load);
            ((ISupportInitialize)errorProvider1).EndInit();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
