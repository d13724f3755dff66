/*
 * A dialog that detaches a SQL Server database, by default the one named by
 * ConnectionString.defaultDBName, which fills the text box on load. Pressing start checks that the
 * name is not empty, asks for confirmation and builds a T-SQL batch run in master. The batch runs
 * over a connection made from the stored server and login but with no database name. The outcome
 * comes from DB_PROCKI.lastError: an empty value counts as success and closes the form, anything
 * else is shown. Load and close restore and save the form size and write log entries.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ADMIN.D_BASE
{
    public class DB_Detach : Form
    {
        private System.ComponentModel.IContainer components;
        private Button myButtonCancel;
        private Button myButtonStart;
        private Label label4;
        public TextBox textBoxDatabase;
        private Label label9;
        private ErrorProvider errorProvider1;
        private Panel panel2;
        private Panel panel4;
        private Label label12;
        private Label label3;

        public DB_Detach()
        {
            InitializeComponent();
        }

        private void myButtonStart_Click(object sender, EventArgs e)
        {
            // isValid runs first, so the confirmation box only appears once a name has been
            // entered.
            if (isValid() && MessageBox.Show("Czy na pewno chcesz odłączyć wybraną bazę danych ?", "UWAGA !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==  DialogResult.Yes )
                try
                {
                    string
                        serwer,
                        nazwa,
                        uzytkownik,
                        haslo;
                    bool auth;

                    ConnectionString.GetConnectionStringElements(out serwer, out auth, out nazwa, out uzytkownik, out haslo);
                    // An empty string replaces the stored database name held in nazwa.
                    string connString = ConnectionString.GenerateConnString(serwer, auth, "", uzytkownik, haslo);

                    // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and drops other sessions so
                    // sp_detach_db is not blocked by them. The bracketed placeholder must be
                    // replaced first. Otherwise the plain #DB# replacement would also match inside
                    // it. For the name a]b'c the batch gets [a]]b'c] and N'a]b''c'.
                    string
                        batch = ("" +
                                 "\r\n" +
                                 "USE [master]\r\n" +
                                 "   ALTER DATABASE [#DB#] SET  SINGLE_USER WITH ROLLBACK IMMEDIATE\r\n" +
                                 "   EXEC master.dbo.sp_detach_db @dbname = N'#DB#'\r\n" +
                                 "\r\n")
                            .Replace("[#DB#]", "[" + textBoxDatabase.Text.Replace("]", "]]") + "]")
                            .Replace("#DB#", textBoxDatabase.Text.Replace("'", "''"));

                    DB_PROCKI db = new DB_PROCKI(batch, connString);

                    db.DB_ExecuteNonQuery();
                    db.Dispose();
                    // An empty lastError is taken as success.
                    if (db.lastError != "")
                        MessageBox.ShowError("Wystąpił błąd:" + db.lastError);
                    else
                    {
                        MessageBox.Show(
                            "Baza danych została poprawnie odłączona" + Environment.NewLine +
                            Environment.NewLine +
                            "Nalezy sprawdzić i przetestować parametry połączenia z bazami" + Environment.NewLine +
                            Environment.NewLine +
                            "Należy także uruchomić program od nowa",
                            "Sukces !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The form closes only on success; after an error it stays open so the
                        // name can be changed.
                        Close();
                    }
                }
                catch (Exception exc)
                {
                    Log.ShowException(exc);
                }
        }

        private bool isValid()
        {
            bool result = true;
            // Clearing first removes an earlier mark once the field has been filled in.
            errorProvider1.Clear();
            if (String.IsNullOrEmpty(textBoxDatabase.Text))
            {
                errorProvider1.SetError(textBoxDatabase, "Należy podać nazwę bazy danych");
                result = false;
            }

            return result;
        }

        private void DB_Detach_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
            textBoxDatabase.Text = ConnectionString.defaultDBName;
        }

        private void DB_Detach_FormClosed(object sender, FormClosedEventArgs e)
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
            label4 = new System.Windows.Forms.Label();
            textBoxDatabase = new System.Windows.Forms.TextBox();
            label9 = new System.Windows.Forms.Label();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            myButtonCancel = new System.Windows.Forms.Button();
            myButtonStart = new System.Windows.Forms.Button();
            panel2 = new System.Windows.Forms.Panel();
            label12 = new System.Windows.Forms.Label();
            panel4 = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            //
            // label4
            //
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label4.ForeColor = System.Drawing.Color.DimGray;
            label4.Location = new System.Drawing.Point(187, 60);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(335, 43);
            label4.TabIndex = 269;
            label4.Text = "Wprowadź nazwę bazy danych, która będzie odłączona" + Environment.NewLine;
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
            myButtonStart.TabIndex = 266;
            myButtonStart.Text = "Odłącz";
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
            // label3
            //
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            label3.ForeColor = System.Drawing.Color.Red;
            label3.Location = new System.Drawing.Point(538, 37);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(13, 13);
            label3.TabIndex = 282;
            label3.Text = "*";
            //
            // DB_Detach
            //
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(590, 210);
            Controls.Add(panel2);
            Controls.Add(label4);
            Controls.Add(textBoxDatabase);
            Controls.Add(label9);
            Controls.Add(label3);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "DB_Detach";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Odłącz bazę danych na serwerze";
            FormClosed += DB_Detach_FormClosed;
            Load += DB_Detach_Load;
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
