/*
 * Attaches an existing database file to the configured SQL Server. On Podłącz the two fields are
 * validated, and a connection string is built from the saved server and credentials but with no
 * database. master.dbo.sp_attach_db is then run with the typed name and file path as parameters.
 * Failures caught by DB_PROCKI come back through lastError and are shown in a message box, while
 * other exceptions go to Log.ShowException. Loading restores the saved form size and pre-fills the
 * default database name, and closing saves the size; both are logged.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ADMIN.D_BASE
{
    public class DB_Attach : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label9;
        public TextBox textBoxDatabase;
        private Label label1;
        public TextBox textBoxFile;
        private Button buttonFile;
        private Label label3;
        private Label label5;
        private OpenFileDialog openFileDialog1;
        private ErrorProvider errorProvider1;
        private Button myButtonCancel;
        private Button myButtonStart;
        private Panel panel2;
        private Label label12;
        private Panel panel4;

        public DB_Attach()
        {
            InitializeComponent();
        }

        private void myButtonStart_Click(object sender, EventArgs e)
        {
            // Invalid input only marks the fields, and nothing is run.
            if (isValid())
                try
                {
                    string
                        serwer,
                        nazwa,
                        uzytkownik,
                        haslo;
                    bool auth;

                    // The saved database name is read here but is not used for this connection.
                    ConnectionString.GetConnectionStringElements(out serwer, out auth, out nazwa, out uzytkownik, out haslo);
                    // An empty database name gives a server-only connection.
                    string connString = ConnectionString.GenerateConnString(serwer, auth, "", uzytkownik, haslo);

                    // The name and path are bound as parameters, so quotes or spaces in them need
                    // no escaping.
                    DB_PROCKI db = new DB_PROCKI("EXEC master.dbo.sp_attach_db @dbname = @p1, @filename1 = @p2", connString);
                    db.DB_Add_Param("p1", textBoxDatabase.Text);
                    db.DB_Add_Param("p2", textBoxFile.Text);

                    db.DB_ExecuteNonQuery();
                    db.Dispose();
                    // lastError is a plain field, so it can still be read after Dispose. An empty
                    // string means the attach succeeded.
                    if (db.lastError != "")
                        MessageBox.ShowError("Wystąpił błąd:" + db.lastError);
                    else
                    {
                        MessageBox.Show(
                            "Baza danych została poprawnie podłączona" + Environment.NewLine +
                            Environment.NewLine +
                            "Nalezy sprawdzić i przetestować parametry połączenia z bazami" + Environment.NewLine +
                            Environment.NewLine +
                            "Należy także uruchomić program od nowa",
                            "Sukces !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Closes only on success; after an error the form stays open for another
                        // try.
                        Close();
                    }
                }
                catch (Exception exc)
                {
                    Log.ShowException(exc);
                }
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            // Only a confirmed choice overwrites the path. Cancelling the dialog keeps what was
            // typed.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxFile.Text = openFileDialog1.FileName;
        }

        private bool isValid()
        {
            bool result = true;
            // Clearing first removes marks left by an earlier click. Both fields are always
            // checked, so every missing one is marked at once.
            errorProvider1.Clear();
            if (String.IsNullOrEmpty(textBoxDatabase.Text))
            {
                errorProvider1.SetError(textBoxDatabase, "Należy podać nazwę bazy danych");
                result = false;
            }
            if (String.IsNullOrEmpty(textBoxFile.Text))
            {
                errorProvider1.SetError(textBoxFile, "Należy wskazać plik bazy danych");
                result = false;
            }

            return result;
        }

        private void DB_Attach_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
            // Uses ConnectionString.defaultDBName, the same value passed as the database default
            // when settings are read.
            textBoxDatabase.Text = ConnectionString.defaultDBName;
        }

        private void DB_Attach_FormClosed(object sender, FormClosedEventArgs e)
        {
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
            label9 = new System.Windows.Forms.Label();
            textBoxDatabase = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            textBoxFile = new System.Windows.Forms.TextBox();
            buttonFile = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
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
            // label9
            //
            label9.BackColor = System.Drawing.Color.Transparent;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label9.ForeColor = System.Drawing.Color.Navy;
            label9.Location = new System.Drawing.Point(0, 36);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(184, 24);
            label9.TabIndex = 268;
            label9.Text = "Nazwa bazy danych:";
            label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxDatabase
            //
            textBoxDatabase.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            textBoxDatabase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBoxDatabase.Location = new System.Drawing.Point(190, 34);
            textBoxDatabase.Name = "textBoxDatabase";
            textBoxDatabase.Size = new System.Drawing.Size(351, 23);
            textBoxDatabase.TabIndex = 267;
            //
            // label1
            //
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label1.ForeColor = System.Drawing.Color.Navy;
            label1.Location = new System.Drawing.Point(0, 72);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(184, 24);
            label1.TabIndex = 270;
            label1.Text = "Plik bazy danych (.mdf):";
            label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxFile
            //
            textBoxFile.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            textBoxFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBoxFile.Location = new System.Drawing.Point(190, 70);
            textBoxFile.Name = "textBoxFile";
            textBoxFile.Size = new System.Drawing.Size(311, 23);
            textBoxFile.TabIndex = 269;
            //
            // buttonFile
            //
            buttonFile.BackColor = System.Drawing.Color.Gainsboro;
            buttonFile.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            buttonFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            buttonFile.Location = new System.Drawing.Point(505, 69);
            buttonFile.Margin = new System.Windows.Forms.Padding(1);
            buttonFile.Name = "buttonFile";
            buttonFile.Size = new System.Drawing.Size(36, 25);
            buttonFile.TabIndex = 271;
            buttonFile.Text = "...";
            buttonFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            buttonFile.UseVisualStyleBackColor = false;
            buttonFile.Click += buttonFile_Click;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label3.ForeColor = System.Drawing.Color.Red;
            label3.Location = new System.Drawing.Point(544, 37);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(13, 13);
            label3.TabIndex = 282;
            label3.Text = "*";
            //
            // label5
            //
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label5.ForeColor = System.Drawing.Color.Red;
            label5.Location = new System.Drawing.Point(544, 73);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(13, 13);
            label5.TabIndex = 283;
            label5.Text = "*";
            //
            // openFileDialog1
            //
            openFileDialog1.Filter = "MDF|*.mdf|LDF|*.ldf|Wszystkie pliki|*.*";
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
            myButtonStart.Text = "Podłącz";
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
            panel2.Location = new System.Drawing.Point(0, 140);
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
            // DB_Attach
            //
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(590, 210);
            Controls.Add(panel2);
            Controls.Add(label9);
            Controls.Add(textBoxDatabase);
            Controls.Add(label1);
            Controls.Add(textBoxFile);
            Controls.Add(buttonFile);
            Controls.Add(label3);
            Controls.Add(label5);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "DB_Attach";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Podłącz bazę danych do serwera";
            FormClosed += DB_Attach_FormClosed;
            Load += DB_Attach_Load;
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
