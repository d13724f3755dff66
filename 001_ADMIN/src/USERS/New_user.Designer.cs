#pragma warning disable IDE0058, IDE0060
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ADMIN.USERS
{
    public partial class New_user : Form
    {
        private IContainer components = null;
        private TextBox name_textBox;
        private TextBox login_textBox;
        private TextBox pass_textBox;
        private TextBox pass_conf_textBox;
        private ComboBox group_comboBox;
        private TextBox email_textBox;
        private TextBox info_textBox;
        private Label label1;
        private Label label9;
        private Label label2;
        private Label label10;
        private Label label3;
        private Label label11;
        private Label label4;
        private Label label13;
        private Label label5;
        private Label label6;
        private Label label8;
        private Label label12;
        private Panel panel2;
        private Panel panel4;
        private Label label7;
        private Button myButtonCancel;
        private Button myButtonStart;
        private ErrorProvider errorProvider1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            name_textBox = new TextBox();
            login_textBox = new TextBox();
            pass_textBox = new TextBox();
            pass_conf_textBox = new TextBox();
            group_comboBox = new ComboBox();
            email_textBox = new TextBox();
            info_textBox = new TextBox();
            label1 = new Label();
            label9 = new Label();
            label2 = new Label();
            label10 = new Label();
            label3 = new Label();
            label11 = new Label();
            label4 = new Label();
            label13 = new Label();
            label5 = new Label();
            label6 = new Label();
            label8 = new Label();
            label12 = new Label();
            panel2 = new Panel();
            panel4 = new Panel();
            label7 = new Label();
            myButtonCancel = new Button();
            myButtonStart = new Button();
            errorProvider1 = new ErrorProvider(components);
            panel2.SuspendLayout();
            ((ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Font = new Font("Microsoft Sans Serif", 10f);
            label1.ForeColor = Color.Navy;
            label1.Location = new Point(41, 52);
            label1.Name = "label1";
            label1.Size = new Size(176, 20);
            label1.TabIndex = 30;
            label1.Text = "Nazwisko i imię :";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // name_textBox
            // 
            name_textBox.BackColor = Color.FromArgb(255, 224, 192);
            name_textBox.BorderStyle = BorderStyle.FixedSingle;
            name_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            name_textBox.Location = new Point(223, 50);
            name_textBox.Name = "name_textBox";
            name_textBox.Size = new Size(311, 23);
            name_textBox.TabIndex = 10;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label9.ForeColor = Color.Red;
            label9.Location = new Point(537, 55);
            label9.Name = "label9";
            label9.Size = new Size(13, 13);
            label9.TabIndex = 50;
            label9.Text = "*";
            // 
            // label2
            // 
            label2.Font = new Font("Microsoft Sans Serif", 10f);
            label2.ForeColor = Color.Navy;
            label2.Location = new Point(41, 92);
            label2.Name = "label2";
            label2.Size = new Size(176, 20);
            label2.TabIndex = 31;
            label2.Text = "Login :";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // login_textBox
            // 
            login_textBox.BackColor = Color.FromArgb(255, 224, 192);
            login_textBox.BorderStyle = BorderStyle.FixedSingle;
            login_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            login_textBox.Location = new Point(223, 90);
            login_textBox.Name = "login_textBox";
            login_textBox.Size = new Size(311, 23);
            login_textBox.TabIndex = 11;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label10.ForeColor = Color.Red;
            label10.Location = new Point(537, 95);
            label10.Name = "label10";
            label10.Size = new Size(13, 13);
            label10.TabIndex = 51;
            label10.Text = "*";
            // 
            // label3
            // 
            label3.Font = new Font("Microsoft Sans Serif", 10f);
            label3.ForeColor = Color.Navy;
            label3.Location = new Point(41, 132);
            label3.Name = "label3";
            label3.Size = new Size(176, 20);
            label3.TabIndex = 32;
            label3.Text = "Hasło :";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pass_textBox
            // 
            pass_textBox.BackColor = Color.FromArgb(255, 224, 192);
            pass_textBox.BorderStyle = BorderStyle.FixedSingle;
            pass_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            pass_textBox.Location = new Point(223, 130);
            pass_textBox.Name = "pass_textBox";
            pass_textBox.PasswordChar = '●';
            pass_textBox.Size = new Size(311, 23);
            pass_textBox.TabIndex = 12;
            pass_textBox.UseSystemPasswordChar = true;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label11.ForeColor = Color.Red;
            label11.Location = new Point(537, 135);
            label11.Name = "label11";
            label11.Size = new Size(13, 13);
            label11.TabIndex = 52;
            label11.Text = "*";
            // 
            // label4
            // 
            label4.Font = new Font("Microsoft Sans Serif", 10f);
            label4.ForeColor = Color.Navy;
            label4.Location = new Point(41, 172);
            label4.Name = "label4";
            label4.Size = new Size(176, 20);
            label4.TabIndex = 33;
            label4.Text = "Powtórz hasło :";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pass_conf_textBox
            // 
            pass_conf_textBox.BackColor = Color.FromArgb(255, 224, 192);
            pass_conf_textBox.BorderStyle = BorderStyle.FixedSingle;
            pass_conf_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            pass_conf_textBox.Location = new Point(223, 170);
            pass_conf_textBox.Name = "pass_conf_textBox";
            pass_conf_textBox.PasswordChar = '●';
            pass_conf_textBox.Size = new Size(311, 23);
            pass_conf_textBox.TabIndex = 13;
            pass_conf_textBox.UseSystemPasswordChar = true;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label13.ForeColor = Color.Red;
            label13.Location = new Point(537, 175);
            label13.Name = "label13";
            label13.Size = new Size(13, 13);
            label13.TabIndex = 53;
            label13.Text = "*";
            // 
            // label5
            // 
            label5.Font = new Font("Microsoft Sans Serif", 10f);
            label5.ForeColor = Color.Navy;
            label5.Location = new Point(41, 212);
            label5.Name = "label5";
            label5.Size = new Size(176, 20);
            label5.TabIndex = 34;
            label5.Text = "Grupa :";
            label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // group_comboBox
            // 
            group_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            group_comboBox.FlatStyle = FlatStyle.Flat;
            group_comboBox.Font = new Font("Microsoft Sans Serif", 10f);
            group_comboBox.FormattingEnabled = true;
            group_comboBox.Location = new Point(223, 210);
            group_comboBox.Name = "group_comboBox";
            group_comboBox.Size = new Size(311, 24);
            group_comboBox.TabIndex = 14;
            // 
            // label6
            // 
            label6.Font = new Font("Microsoft Sans Serif", 10f);
            label6.ForeColor = Color.Navy;
            label6.Location = new Point(41, 252);
            label6.Name = "label6";
            label6.Size = new Size(176, 20);
            label6.TabIndex = 35;
            label6.Text = "Email :";
            label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // email_textBox
            // 
            email_textBox.BorderStyle = BorderStyle.FixedSingle;
            email_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            email_textBox.Location = new Point(223, 250);
            email_textBox.Name = "email_textBox";
            email_textBox.Size = new Size(311, 23);
            email_textBox.TabIndex = 15;
            // 
            // label8
            // 
            label8.Font = new Font("Microsoft Sans Serif", 10f);
            label8.ForeColor = Color.Navy;
            label8.Location = new Point(41, 292);
            label8.Name = "label8";
            label8.Size = new Size(176, 20);
            label8.TabIndex = 36;
            label8.Text = "Informacje :";
            label8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // info_textBox
            // 
            info_textBox.BorderStyle = BorderStyle.FixedSingle;
            info_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            info_textBox.Location = new Point(223, 290);
            info_textBox.Multiline = true;
            info_textBox.Name = "info_textBox";
            info_textBox.ScrollBars = ScrollBars.Vertical;
            info_textBox.Size = new Size(311, 70);
            info_textBox.TabIndex = 16;
            // 
            // panel2
            // 
            panel2.BackColor = Color.WhiteSmoke;
            panel2.Controls.Add(myButtonCancel);
            panel2.Controls.Add(myButtonStart);
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(label12);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 380);
            panel2.Name = "panel2";
            panel2.Size = new Size(622, 80);
            panel2.TabIndex = 141;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label12.ForeColor = Color.Red;
            label12.Location = new Point(37, 34);
            label12.Name = "label12";
            label12.Size = new Size(91, 13);
            label12.TabIndex = 30;
            label12.Text = "* pola wymagane";
            // 
            // myButtonCancel
            // 
            myButtonCancel.BackColor = Color.Gainsboro;
            myButtonCancel.DialogResult = DialogResult.Cancel;
            myButtonCancel.FlatAppearance.BorderColor = Color.Gray;
            myButtonCancel.FlatStyle = FlatStyle.Flat;
            myButtonCancel.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);
            myButtonCancel.Image = Properties.Resources.Very_Small_Symbol_Delete;
            myButtonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            myButtonCancel.Location = new Point(453, 18);
            myButtonCancel.Margin = new Padding(1);
            myButtonCancel.Name = "myButtonCancel";
            myButtonCancel.Padding = new Padding(5, 2, 2, 2);
            myButtonCancel.Size = new Size(130, 48);
            myButtonCancel.TabIndex = 275;
            myButtonCancel.Text = "        Anuluj";
            myButtonCancel.TextAlign = ContentAlignment.MiddleRight;
            myButtonCancel.UseVisualStyleBackColor = false;
            myButtonCancel.Click += myButtonCancel_Click;
            // 
            // myButtonStart
            // 
            myButtonStart.BackColor = Color.Gainsboro;
            myButtonStart.FlatAppearance.BorderColor = Color.Gray;
            myButtonStart.FlatStyle = FlatStyle.Flat;
            myButtonStart.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);
            myButtonStart.Image = Properties.Resources.Very_Small_Symbol_Check;
            myButtonStart.ImageAlign = ContentAlignment.MiddleLeft;
            myButtonStart.Location = new Point(271, 18);
            myButtonStart.Margin = new Padding(1);
            myButtonStart.Name = "myButtonStart";
            myButtonStart.Padding = new Padding(5, 2, 2, 2);
            myButtonStart.Size = new Size(130, 48);
            myButtonStart.TabIndex = 274;
            myButtonStart.Text = "OK   ";
            myButtonStart.TextAlign = ContentAlignment.MiddleRight;
            myButtonStart.UseVisualStyleBackColor = false;
            myButtonStart.Click += myButtonStart_Click;
            // 
            // panel4
            // 
            panel4.BackColor = Color.LightGray;
            panel4.Dock = DockStyle.Top;
            panel4.Enabled = false;
            panel4.Location = new Point(0, 0);
            panel4.Name = "panel4";
            panel4.Padding = new Padding(3);
            panel4.Size = new Size(622, 2);
            panel4.TabIndex = 8;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label7.ForeColor = Color.FromArgb(192, 64, 0);
            label7.Location = new Point(12, 9);
            label7.Name = "label7";
            label7.Size = new Size(150, 20);
            label7.TabIndex = 149;
            label7.Text = "Nowy użytkownik";
            // 
            // errorProvider1
            // 
            errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            // 
            // New_user
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            CancelButton = myButtonCancel;
            ClientSize = new Size(622, 460);
            Controls.Add(name_textBox);
            Controls.Add(login_textBox);
            Controls.Add(pass_textBox);
            Controls.Add(pass_conf_textBox);
            Controls.Add(group_comboBox);
            Controls.Add(email_textBox);
            Controls.Add(info_textBox);
            Controls.Add(label1);
            Controls.Add(label9);
            Controls.Add(label2);
            Controls.Add(label10);
            Controls.Add(label3);
            Controls.Add(label11);
            Controls.Add(label4);
            Controls.Add(label13);
            Controls.Add(label5);
            Controls.Add(label6);
            Controls.Add(label8);
            Controls.Add(panel2);
            Controls.Add(label7);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "New_user";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Nowy użytkownik";
            FormClosing += New_user_FormClosing;
            Load += New_user_Load;
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
