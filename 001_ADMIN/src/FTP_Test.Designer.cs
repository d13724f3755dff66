namespace ADMIN
{
    partial class FTP_Test
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.panel4 = new System.Windows.Forms.Panel();
            this.myLabel1 = new System.Windows.Forms.Label();
            this.timerTest = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.myButtonOK = new System.Windows.Forms.Button();
            this.LogBox = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Enabled = false;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(3);
            this.panel4.Size = new System.Drawing.Size(655, 2);
            this.panel4.TabIndex = 8;
            // 
            // myLabel1
            // 
            this.myLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.myLabel1.ForeColor = System.Drawing.Color.Maroon;
            this.myLabel1.Location = new System.Drawing.Point(12, 5);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(513, 28);
            this.myLabel1.TabIndex = 280;
            this.myLabel1.Text = "Proszę czekać testuję ...";
            this.myLabel1.Click += new System.EventHandler(this.myLabel1_Click);
            // 
            // timerTest
            // 
            this.timerTest.Tick += new System.EventHandler(this.timerTest_Tick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.myButtonOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 454);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(655, 70);
            this.panel2.TabIndex = 282;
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
            this.myButtonOK.Location = new System.Drawing.Point(262, 12);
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
            // LogBox
            // 
            this.LogBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LogBox.BackColor = System.Drawing.Color.White;
            this.LogBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LogBox.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LogBox.Location = new System.Drawing.Point(16, 36);
            this.LogBox.Multiline = true;
            this.LogBox.Name = "LogBox";
            this.LogBox.ReadOnly = true;
            this.LogBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.LogBox.Size = new System.Drawing.Size(627, 397);
            this.LogBox.TabIndex = 281;
            this.LogBox.TabStop = false;
            // 
            // FTP_Test
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 524);
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.LogBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FTP_Test";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Test połączenia FTP";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FTP_Test_FormClosing);
            this.Load += new System.EventHandler(this.FTP_Test_Load);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label myLabel1;
        private System.Windows.Forms.Timer timerTest;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button myButtonOK;
        private System.Windows.Forms.TextBox LogBox;
    }
}
