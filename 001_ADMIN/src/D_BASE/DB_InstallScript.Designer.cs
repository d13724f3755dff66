namespace ADMIN.D_BASE
{
    partial class DB_InstallScript
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.myButtonCancel = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxScriptFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxdbo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.myCheckBoxDelIfExists = new System.Windows.Forms.CheckBox();
            this.myButtonStart = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDatabase = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.myButtonOK = new System.Windows.Forms.Button();
            this.labelTest = new System.Windows.Forms.TextBox();
            this.myLabel1 = new System.Windows.Forms.Label();
            this.timerGoScript = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox2);
            this.panel1.Controls.Add(this.myButtonCancel);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.textBoxScriptFile);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBoxdbo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.myCheckBoxDelIfExists);
            this.panel1.Controls.Add(this.myButtonStart);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.textBoxDatabase);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Location = new System.Drawing.Point(19, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(551, 423);
            this.panel1.TabIndex = 255;
            // 
            // checkBox2
            // 
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBox2.ForeColor = System.Drawing.Color.Navy;
            this.checkBox2.Location = new System.Drawing.Point(150, 162);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(266, 26);
            this.checkBox2.TabIndex = 266;
            this.checkBox2.Text = "Nie wykonuj skryptu - utwórz tylko bazę danych";
            this.checkBox2.UseVisualStyleBackColor = false;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // myButtonCancel
            // 
            this.myButtonCancel.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.myButtonCancel.Image = global::ADMIN.Properties.Resources.Very_Small_Symbol_Delete;
            this.myButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonCancel.Location = new System.Drawing.Point(321, 362);
            this.myButtonCancel.Margin = new System.Windows.Forms.Padding(1);
            this.myButtonCancel.Name = "myButtonCancel";
            this.myButtonCancel.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            this.myButtonCancel.Size = new System.Drawing.Size(130, 48);
            this.myButtonCancel.TabIndex = 265;
            this.myButtonCancel.Text = "        Anuluj";
            this.myButtonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myButtonCancel.UseVisualStyleBackColor = false;
            this.myButtonCancel.Click += new System.EventHandler(this.myButtonCancel_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBox1.ForeColor = System.Drawing.Color.Navy;
            this.checkBox1.Location = new System.Drawing.Point(150, 194);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(266, 26);
            this.checkBox1.TabIndex = 263;
            this.checkBox1.Text = "Wykonaj tylko skrypt - bez tworzenia bazy";
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Location = new System.Drawing.Point(170, 141);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(335, 18);
            this.label5.TabIndex = 262;
            this.label5.Text = "Należy oczywiście podac jej nazwę";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Location = new System.Drawing.Point(147, 255);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(398, 97);
            this.label3.TabIndex = 261;
            this.label3.Text = "Wybierz plik SQL ze skryptem instalacji bazy danych.\r\nProgam musi mieć zdefiniowane połączenie z bazą danych.\r\nW skrypcie można używać definicji \r\n#DB# - nazwa bazy danych\r\n#DBO# - nazwa użytkownika";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(477, 226);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(28, 23);
            this.button1.TabIndex = 260;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxScriptFile
            // 
            this.textBoxScriptFile.BackColor = System.Drawing.Color.White;
            this.textBoxScriptFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxScriptFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxScriptFile.Location = new System.Drawing.Point(150, 226);
            this.textBoxScriptFile.Name = "textBoxScriptFile";
            this.textBoxScriptFile.Size = new System.Drawing.Size(321, 23);
            this.textBoxScriptFile.TabIndex = 259;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(13, 231);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 24);
            this.label2.TabIndex = 258;
            this.label2.Text = "Skrypt instalacji:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxdbo
            // 
            this.textBoxdbo.BackColor = System.Drawing.Color.White;
            this.textBoxdbo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxdbo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxdbo.Location = new System.Drawing.Point(151, 95);
            this.textBoxdbo.Name = "textBoxdbo";
            this.textBoxdbo.Size = new System.Drawing.Size(339, 23);
            this.textBoxdbo.TabIndex = 257;
            this.textBoxdbo.Text = "dbo";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(23, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 24);
            this.label1.TabIndex = 256;
            this.label1.Text = "Użytkownik:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // myCheckBoxDelIfExists
            // 
            this.myCheckBoxDelIfExists.BackColor = System.Drawing.Color.Transparent;
            this.myCheckBoxDelIfExists.Cursor = System.Windows.Forms.Cursors.Hand;
            this.myCheckBoxDelIfExists.ForeColor = System.Drawing.Color.Navy;
            this.myCheckBoxDelIfExists.Location = new System.Drawing.Point(150, 123);
            this.myCheckBoxDelIfExists.Name = "myCheckBoxDelIfExists";
            this.myCheckBoxDelIfExists.Size = new System.Drawing.Size(266, 26);
            this.myCheckBoxDelIfExists.TabIndex = 255;
            this.myCheckBoxDelIfExists.Text = "Usuń bazę jeśli istnieje";
            this.myCheckBoxDelIfExists.UseVisualStyleBackColor = false;
            // 
            // myButtonStart
            // 
            this.myButtonStart.BackColor = System.Drawing.Color.Gainsboro;
            this.myButtonStart.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.myButtonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButtonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.myButtonStart.Image = global::ADMIN.Properties.Resources.Very_Small_Symbol_Check;
            this.myButtonStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myButtonStart.Location = new System.Drawing.Point(91, 362);
            this.myButtonStart.Margin = new System.Windows.Forms.Padding(1);
            this.myButtonStart.Name = "myButtonStart";
            this.myButtonStart.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            this.myButtonStart.Size = new System.Drawing.Size(130, 48);
            this.myButtonStart.TabIndex = 244;
            this.myButtonStart.Text = "START";
            this.myButtonStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myButtonStart.UseVisualStyleBackColor = false;
            this.myButtonStart.Click += new System.EventHandler(this.myButtonStart_Click);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.ForeColor = System.Drawing.Color.DimGray;
            this.label4.Location = new System.Drawing.Point(155, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(335, 43);
            this.label4.TabIndex = 254;
            this.label4.Text = "Wprowadź nazwę bazy danych która będzie utworzona.\r\nProgam musi mieć zdefiniowane połączenie z bazą danych.\r\nJeżeli skrypt zawiera nazwę nie trzeba podawać.\r\n";
            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.BackColor = System.Drawing.Color.White;
            this.textBoxDatabase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxDatabase.Location = new System.Drawing.Point(151, 3);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new System.Drawing.Size(339, 23);
            this.textBoxDatabase.TabIndex = 249;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Location = new System.Drawing.Point(6, 5);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(139, 24);
            this.label9.TabIndex = 253;
            this.label9.Text = "Nazwa bazy danych:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.myButtonOK);
            this.panel2.Controls.Add(this.labelTest);
            this.panel2.Controls.Add(this.myLabel1);
            this.panel2.Location = new System.Drawing.Point(19, 90);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(551, 423);
            this.panel2.TabIndex = 256;
            this.panel2.Visible = false;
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
            this.myButtonOK.Location = new System.Drawing.Point(200, 361);
            this.myButtonOK.Margin = new System.Windows.Forms.Padding(1);
            this.myButtonOK.Name = "myButtonOK";
            this.myButtonOK.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            this.myButtonOK.Size = new System.Drawing.Size(130, 48);
            this.myButtonOK.TabIndex = 247;
            this.myButtonOK.Text = "Zamknij";
            this.myButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myButtonOK.UseVisualStyleBackColor = false;
            this.myButtonOK.Click += new System.EventHandler(this.myButtonOK_Click);
            // 
            // labelTest
            // 
            this.labelTest.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelTest.Location = new System.Drawing.Point(15, 42);
            this.labelTest.Multiline = true;
            this.labelTest.Name = "labelTest";
            this.labelTest.ReadOnly = true;
            this.labelTest.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.labelTest.Size = new System.Drawing.Size(519, 303);
            this.labelTest.TabIndex = 246;
            this.labelTest.TabStop = false;
            // 
            // myLabel1
            // 
            this.myLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.myLabel1.ForeColor = System.Drawing.Color.Navy;
            this.myLabel1.Location = new System.Drawing.Point(11, 11);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(513, 28);
            this.myLabel1.TabIndex = 245;
            this.myLabel1.Text = "Proszę czekać instaluję bazę danych ...";
            // 
            // timerGoScript
            // 
            this.timerGoScript.Tick += new System.EventHandler(this.timerGoScript_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "SQL|*.sql|TXT|*.txt|*.*|*.*";
            // 
            // DB_InstallScript
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(588, 525);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DB_InstallScript";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Instalacja bazy danych";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DB_InstallScript_FormClosed);
            this.Load += new System.EventHandler(this.DB_InstallScript_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button myButtonStart;
        private System.Windows.Forms.Label myLabel1;
        private System.Windows.Forms.TextBox labelTest;
        private System.Windows.Forms.Timer timerGoScript;
        public System.Windows.Forms.TextBox textBoxDatabase;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button myButtonOK;
        private System.Windows.Forms.CheckBox myCheckBoxDelIfExists;
        public System.Windows.Forms.TextBox textBoxdbo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.TextBox textBoxScriptFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button myButtonCancel;
        private System.Windows.Forms.CheckBox checkBox2;
    }
}
