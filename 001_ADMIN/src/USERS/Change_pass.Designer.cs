#pragma warning disable IDE0058, IDE0060
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ADMIN.USERS
{
    public partial class Change_pass : Form
    {
        private int proby;
        private IContainer components = null;
        private Label label5;
        private Label label4;
        private Label label3;
        private TextBox new_pass_conf_textBox;
        private TextBox new_pass_textBox;
        private TextBox old_pass_textBox;
        private TextBox username_textBox;
        private Label label2;
        private Label v_new_pass_conf_label;
        private Label v_user_label;
        private Label v_old_pass_label;
        private Label v_pass_ident_label;
        private Label label12;
        private Label v_new_pass_label;
        private Label label6;
        private Panel panel2;
        private Panel panel4;
        private Label label7;
        private Button myButtonCancel;
        private Button myButtonStart;
        private ErrorProvider errorProvider1;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            new_pass_conf_textBox = new TextBox();
            new_pass_textBox = new TextBox();
            old_pass_textBox = new TextBox();
            username_textBox = new TextBox();
            label2 = new Label();
            v_new_pass_conf_label = new Label();
            v_user_label = new Label();
            v_old_pass_label = new Label();
            v_pass_ident_label = new Label();
            label12 = new Label();
            v_new_pass_label = new Label();
            label6 = new Label();
            panel2 = new Panel();
            myButtonCancel = new Button();
            myButtonStart = new Button();
            panel4 = new Panel();
            label7 = new Label();
            errorProvider1 = new ErrorProvider(components);
            label1 = new Label();
            label8 = new Label();
            label9 = new Label();
            label10 = new Label();
            panel2.SuspendLayout();
            ((ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // label5
            // 
            label5.Font = new Font("Microsoft Sans Serif", 10f);
            label5.ForeColor = Color.Navy;
            label5.Location = new Point(41, 215);
            label5.Name = "label5";
            label5.Size = new Size(176, 20);
            label5.TabIndex = 12;
            label5.Text = "Powtórz Nowe Hasło :";
            label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Font = new Font("Microsoft Sans Serif", 10f);
            label4.ForeColor = Color.Navy;
            label4.Location = new Point(41, 113);
            label4.Name = "label4";
            label4.Size = new Size(176, 20);
            label4.TabIndex = 11;
            label4.Text = "Stare Hasło :";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Font = new Font("Microsoft Sans Serif", 10f);
            label3.ForeColor = Color.Navy;
            label3.Location = new Point(41, 62);
            label3.Name = "label3";
            label3.Size = new Size(176, 20);
            label3.TabIndex = 10;
            label3.Text = "Login użytkownika :";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // new_pass_conf_textBox
            // 
            new_pass_conf_textBox.BackColor = Color.FromArgb(255, 224, 192);
            new_pass_conf_textBox.BorderStyle = BorderStyle.FixedSingle;
            new_pass_conf_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            new_pass_conf_textBox.Location = new Point(223, 213);
            new_pass_conf_textBox.Name = "new_pass_conf_textBox";
            new_pass_conf_textBox.PasswordChar = '●';
            new_pass_conf_textBox.Size = new Size(311, 23);
            new_pass_conf_textBox.TabIndex = 18;
            new_pass_conf_textBox.UseSystemPasswordChar = true;
            new_pass_conf_textBox.KeyDown += new_pass_conf_textBox_KeyDown;
            // 
            // new_pass_textBox
            // 
            new_pass_textBox.BackColor = Color.FromArgb(255, 224, 192);
            new_pass_textBox.BorderStyle = BorderStyle.FixedSingle;
            new_pass_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            new_pass_textBox.Location = new Point(223, 162);
            new_pass_textBox.Name = "new_pass_textBox";
            new_pass_textBox.PasswordChar = '●';
            new_pass_textBox.Size = new Size(311, 23);
            new_pass_textBox.TabIndex = 17;
            new_pass_textBox.UseSystemPasswordChar = true;
            new_pass_textBox.KeyDown += new_pass_textBox_KeyDown;
            // 
            // old_pass_textBox
            // 
            old_pass_textBox.BackColor = Color.FromArgb(255, 224, 192);
            old_pass_textBox.BorderStyle = BorderStyle.FixedSingle;
            old_pass_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            old_pass_textBox.Location = new Point(223, 111);
            old_pass_textBox.Name = "old_pass_textBox";
            old_pass_textBox.PasswordChar = '●';
            old_pass_textBox.Size = new Size(311, 23);
            old_pass_textBox.TabIndex = 16;
            old_pass_textBox.UseSystemPasswordChar = true;
            old_pass_textBox.KeyDown += old_pass_textBox_KeyDown;
            // 
            // username_textBox
            // 
            username_textBox.BackColor = Color.FromArgb(255, 224, 192);
            username_textBox.BorderStyle = BorderStyle.FixedSingle;
            username_textBox.Font = new Font("Microsoft Sans Serif", 10f);
            username_textBox.Location = new Point(223, 60);
            username_textBox.Name = "username_textBox";
            username_textBox.Size = new Size(311, 23);
            username_textBox.TabIndex = 15;
            username_textBox.KeyDown += username_textBox_KeyDown;
            // 
            // label2
            // 
            label2.Font = new Font("Microsoft Sans Serif", 10f);
            label2.ForeColor = Color.Navy;
            label2.Location = new Point(41, 164);
            label2.Name = "label2";
            label2.Size = new Size(176, 20);
            label2.TabIndex = 13;
            label2.Text = "Nowe Hasło :";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // v_new_pass_conf_label
            // 
            v_new_pass_conf_label.AutoSize = true;
            v_new_pass_conf_label.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            v_new_pass_conf_label.ForeColor = Color.Red;
            v_new_pass_conf_label.Location = new Point(220, 195);
            v_new_pass_conf_label.Name = "v_new_pass_conf_label";
            v_new_pass_conf_label.Size = new Size(133, 13);
            v_new_pass_conf_label.TabIndex = 35;
            v_new_pass_conf_label.Text = "Należy potwierdzić hasło !!!";
            v_new_pass_conf_label.Visible = false;
            // 
            // v_user_label
            // 
            v_user_label.AutoSize = true;
            v_user_label.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            v_user_label.ForeColor = Color.Red;
            v_user_label.Location = new Point(220, 42);
            v_user_label.Name = "v_user_label";
            v_user_label.Size = new Size(171, 13);
            v_user_label.TabIndex = 33;
            v_user_label.Text = "Należy podać Login użytkownika !!!";
            v_user_label.Visible = false;
            // 
            // v_old_pass_label
            // 
            v_old_pass_label.AutoSize = true;
            v_old_pass_label.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            v_old_pass_label.ForeColor = Color.Red;
            v_old_pass_label.Location = new Point(220, 93);
            v_old_pass_label.Name = "v_old_pass_label";
            v_old_pass_label.Size = new Size(139, 13);
            v_old_pass_label.TabIndex = 32;
            v_old_pass_label.Text = "Należy podać Stare Hasło !!!";
            v_old_pass_label.Visible = false;
            // 
            // v_pass_ident_label
            // 
            v_pass_ident_label.AutoSize = true;
            v_pass_ident_label.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            v_pass_ident_label.ForeColor = Color.Red;
            v_pass_ident_label.Location = new Point(220, 242);
            v_pass_ident_label.Name = "v_pass_ident_label";
            v_pass_ident_label.Size = new Size(295, 13);
            v_pass_ident_label.TabIndex = 31;
            v_pass_ident_label.Text = "Pola Nowe Hasło i Powtórz Nowe Hasło muszą się zgadzać !!!";
            v_pass_ident_label.Visible = false;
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
            label12.Click += label12_Click;
            // 
            // v_new_pass_label
            // 
            v_new_pass_label.AutoSize = true;
            v_new_pass_label.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            v_new_pass_label.ForeColor = Color.Red;
            v_new_pass_label.Location = new Point(220, 144);
            v_new_pass_label.Name = "v_new_pass_label";
            v_new_pass_label.Size = new Size(141, 13);
            v_new_pass_label.TabIndex = 36;
            v_new_pass_label.Text = "Należy podać Nowe Hasło !!!";
            v_new_pass_label.Visible = false;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label6.ForeColor = Color.Red;
            label6.Location = new Point(220, 260);
            label6.Name = "label6";
            label6.Size = new Size(241, 13);
            label6.TabIndex = 37;
            label6.Text = "Podano zły login lub hasło.   Masz jeszcze 3 próby";
            label6.Visible = false;
            // 
            // panel2
            // 
            panel2.BackColor = Color.WhiteSmoke;
            panel2.Controls.Add(myButtonCancel);
            panel2.Controls.Add(myButtonStart);
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(label12);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 319);
            panel2.Name = "panel2";
            panel2.Size = new Size(622, 80);
            panel2.TabIndex = 141;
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
            myButtonStart.Click += button1_Click;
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
            label7.Size = new Size(117, 20);
            label7.TabIndex = 149;
            label7.Text = "Zmiana hasła";
            // 
            // errorProvider1
            // 
            errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label1.ForeColor = Color.Red;
            label1.Location = new Point(537, 65);
            label1.Name = "label1";
            label1.Size = new Size(13, 13);
            label1.TabIndex = 150;
            label1.Text = "*";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label8.ForeColor = Color.Red;
            label8.Location = new Point(537, 116);
            label8.Name = "label8";
            label8.Size = new Size(13, 13);
            label8.TabIndex = 151;
            label8.Text = "*";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label9.ForeColor = Color.Red;
            label9.Location = new Point(537, 167);
            label9.Name = "label9";
            label9.Size = new Size(13, 13);
            label9.TabIndex = 152;
            label9.Text = "*";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label10.ForeColor = Color.Red;
            label10.Location = new Point(537, 218);
            label10.Name = "label10";
            label10.Size = new Size(13, 13);
            label10.TabIndex = 153;
            label10.Text = "*";
            // 
            // Change_pass
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            CancelButton = myButtonCancel;
            ClientSize = new Size(622, 399);
            Controls.Add(new_pass_conf_textBox);
            Controls.Add(username_textBox);
            Controls.Add(new_pass_textBox);
            Controls.Add(old_pass_textBox);
            Controls.Add(label7);
            Controls.Add(panel2);
            Controls.Add(label6);
            Controls.Add(v_new_pass_label);
            Controls.Add(v_new_pass_conf_label);
            Controls.Add(v_user_label);
            Controls.Add(v_old_pass_label);
            Controls.Add(v_pass_ident_label);
            Controls.Add(label2);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label10);
            Controls.Add(label9);
            Controls.Add(label8);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Change_pass";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zmiana hasła";
            FormClosing += Change_pass_FormClosing;
            Load += Change_pass_Load;
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
