/*
 * A dialog that runs the SQL typed in the query box and writes the returned rows into the result
 * box, one line per row. The check box picks the connection: server only with no database name, or
 * the connection from ConnectionString.GetConnString(). When DB_READ gives no reader, the result
 * box tells an empty result from an error by whether lastError is empty.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ADMIN.D_BASE
{
    public class DB_SQLScript : Form
    {
        private System.ComponentModel.IContainer components;
        private OpenFileDialog openFileDialog1;
        private ErrorProvider errorProvider1;
        public TextBox textBoxQUERY;
        private Label label2;
        public TextBox textBoxRESULT;
        private CheckBox checkBox1;
        private Button myButtonCancel;
        private Button myButtonStart;

        public DB_SQLScript()
        {
            InitializeComponent();
        }

        private void DB_SQLScript_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add(this, Log.Event.LOAD);
        }


        private void DB_SQLScript_FormClosed(object sender, FormClosedEventArgs e)
        {
            PROCKI.saveFormSize(this);
            Log.Add(this, Log.Event.CLOSE);
        }


        private void button1_Click_1(object sender, EventArgs e)
        {
            string
                serwer,
                nazwa,
                uzytkownik,
                haslo;
            bool auth;

            ConnectionString.GetConnectionStringElements(out serwer, out auth, out nazwa, out uzytkownik, out haslo);
            // The server-level string is always built; the line below replaces it when the box is
            // unchecked.
            string connString = ConnectionString.GenerateConnString(serwer, auth, "", uzytkownik, haslo);

            if (!checkBox1.Checked)
                connString = ConnectionString.GetConnString();

            DB_PROCKI db = new DB_PROCKI(textBoxQUERY.Text, connString);

            // A true result means myReader is open and can be read.
            if (db.DB_READ())
            {
                // This clears the initial "Wynik :" text before rows are added.
                textBoxRESULT.Text = "";
                try
                {
                    while (db.myReader.Read())
                    {
                        string line = "";
                        for (int i = 0; i < db.myReader.FieldCount; i++)
                            line += db.myReader[i].ToString() + ";";
                        textBoxRESULT.Text += line + Environment.NewLine;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while the rows are read is shown as the other errors are, and the
                    // reader is still disposed below.
                    textBoxRESULT.Text += "Wystąpił błąd:" + Environment.NewLine + ex.Message;
                }
            }

            else
            {
                // No reader and no error means the command ran but returned no result set.
                if (db.lastError == "")
                    textBoxRESULT.Text = "Polecenie wykonane ale nic nie zwrócono";
                else
                    textBoxRESULT.Text = "Wystąpił błąd:" + Environment.NewLine + db.lastError;
            }

            // Reached after both branches, so the DB_PROCKI object is disposed whether rows were
            // read or not.
            db.Dispose();
        }


        private void button2_Click(object sender, EventArgs e)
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
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            label2 = new System.Windows.Forms.Label();
            textBoxQUERY = new System.Windows.Forms.TextBox();
            textBoxRESULT = new System.Windows.Forms.TextBox();
            checkBox1 = new System.Windows.Forms.CheckBox();
            myButtonCancel = new System.Windows.Forms.Button();
            myButtonStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            SuspendLayout();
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
            // label2
            //
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                238);
            label2.ForeColor = System.Drawing.Color.Navy;
            label2.Location = new System.Drawing.Point(9, 7);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(174, 17);
            label2.TabIndex = 270;
            label2.Text = "Skrypt SQL do wykonania:";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // textBoxQUERY
            //
            textBoxQUERY.BackColor = System.Drawing.Color.White;
            textBoxQUERY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxQUERY.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                238);
            textBoxQUERY.Location = new System.Drawing.Point(12, 27);
            textBoxQUERY.Multiline = true;
            textBoxQUERY.Name = "textBoxQUERY";
            textBoxQUERY.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            textBoxQUERY.Size = new System.Drawing.Size(682, 185);
            textBoxQUERY.TabIndex = 275;
            textBoxQUERY.Text = "Select GetDate()";
            textBoxQUERY.WordWrap = false;
            //
            // textBoxRESULT
            //
            textBoxRESULT.BackColor = System.Drawing.Color.White;
            textBoxRESULT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxRESULT.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                238);
            textBoxRESULT.Location = new System.Drawing.Point(12, 273);
            textBoxRESULT.Multiline = true;
            textBoxRESULT.Name = "textBoxRESULT";
            textBoxRESULT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            textBoxRESULT.Size = new System.Drawing.Size(682, 228);
            textBoxRESULT.TabIndex = 276;
            textBoxRESULT.Text = "Wynik :";
            textBoxRESULT.WordWrap = false;
            //
            // checkBox1
            //
            checkBox1.AutoSize = true;
            checkBox1.Location = new System.Drawing.Point(170, 232);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(288, 17);
            checkBox1.TabIndex = 280;
            checkBox1.Text = "Podłącz tylko do serwera (bez konkretnej bazy danych)";
            checkBox1.UseVisualStyleBackColor = true;
            //
            // myButtonCancel
            //
            myButtonCancel.BackColor = System.Drawing.Color.Gainsboro;
            myButtonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            myButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            myButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            myButtonCancel.Image = Properties.Resources.Very_Small_Symbol_Delete;
            myButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            myButtonCancel.Location = new System.Drawing.Point(564, 216);
            myButtonCancel.Margin = new System.Windows.Forms.Padding(1);
            myButtonCancel.Name = "myButtonCancel";
            myButtonCancel.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            myButtonCancel.Size = new System.Drawing.Size(130, 48);
            myButtonCancel.TabIndex = 282;
            myButtonCancel.Text = "        Anuluj";
            myButtonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            myButtonCancel.UseVisualStyleBackColor = false;
            myButtonCancel.Click += button2_Click;
            //
            // myButtonStart
            //
            myButtonStart.BackColor = System.Drawing.Color.Gainsboro;
            myButtonStart.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            myButtonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            myButtonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            myButtonStart.Image = Properties.Resources.Very_Small_Symbol_Check;
            myButtonStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            myButtonStart.Location = new System.Drawing.Point(13, 216);
            myButtonStart.Margin = new System.Windows.Forms.Padding(1);
            myButtonStart.Name = "myButtonStart";
            myButtonStart.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            myButtonStart.Size = new System.Drawing.Size(136, 48);
            myButtonStart.TabIndex = 281;
            myButtonStart.Text = "Wykonaj";
            myButtonStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            myButtonStart.UseVisualStyleBackColor = false;
            myButtonStart.Click += button1_Click_1;
            //
            // DB_SQLScript
            //
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(711, 513);
            Controls.Add(myButtonCancel);
            Controls.Add(myButtonStart);
            Controls.Add(checkBox1);
            Controls.Add(textBoxRESULT);
            Controls.Add(textBoxQUERY);
            Controls.Add(label2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "DB_SQLScript";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Wykonaj skrypt SQL";
            FormClosed += DB_SQLScript_FormClosed;
            Load += DB_SQLScript_Load;
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
