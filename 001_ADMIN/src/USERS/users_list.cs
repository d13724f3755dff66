/*
 * Shows the program's user accounts in a read-only grid and lets an operator add, edit, delete or
 * restore a user, print the list, copy it to the clipboard and reset column widths. A three-way
 * combo box filters the list to active, deleted or all users. That filter's selected index is the
 * shared state: it sets the query parameters, the print title and whether the delete button
 * removes or restores. Every filter change, refresh and finished dialog goes through fillMe, which
 * reruns the parameterised query and rebinds the grid. Column widths and form size are restored on
 * load and saved on closing.
 */
namespace ADMIN.USERS
{
    using ADMIN.PRINT;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class users_list : Form
    {
        private IContainer components = null;
        private DataGridView dataGridView1;
        /// <summary>
        /// Column widths the grid has when the form loads, before saved widths are applied; the
        /// reset link writes them back. Empty until LOAD_GRID runs.
        /// </summary>
        private string defaultGridWidths = "";
        private LinkLabel linkLabel1;
        private LinkLabel linkLabel_reset_kolumn;
        private LinkLabel refresh_list_Label;
        private string select_QUERY = ("SELECT userID, userName, userLogin, \r\ncase userAccessLevel\r\nWHEN 0 THEN @p0\r\nWHEN 1 THEN @p1\r\nWHEN 2 THEN @p2\r\nWHEN 3 THEN @p3\r\nWHEN 4 THEN @p4\r\nEND as userRole\r\n, userEmail, (case isDeleted when 0 then 1 else 0 end) as Aktywny\r\nFROM     " + UserController.USERS_TABLE + " where (isDeleted=@p5 OR @p6=1) " + " AND userID>-1 ORDER BY userID");
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonADD;
        private ToolStripButton toolStripButtonDEL;
        private ToolStripButton toolStripButtonEDIT;
        private ToolStripComboBox toolStripComboBox1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private DataGridViewCheckBoxColumn Aktywny;
        private DataGridViewTextBoxColumn uAccessLevel;
        private DataGridViewTextBoxColumn uEmail;
        private DataGridViewTextBoxColumn uID;
        private DataGridViewTextBoxColumn uLogin;
        private DataGridViewTextBoxColumn uName;
        private ToolStripMenuItem drukujToolStripMenuItem;
        private ToolStripMenuItem print_previewToolStripMenuItem;

        public users_list()
        {
            this.InitializeComponent();
        }

        private void drukujToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The title suffix follows the filter: index 1 means deleted, index 2 means all, and
            // any other index, 0 included, means currently employed.
            string nazwa_wydruku = "WYDRUK UŻYTKOWNIKÓW " + ((this.toolStripComboBox1.SelectedIndex == 1) ? " -  usunięci z bazy." : ((this.toolStripComboBox1.SelectedIndex == 2) ? " - wszyscy." : " - aktualnie zatrudnieni."));
            // The preview handler makes the same call but passes true as the first argument.
            printer.print(false, true, nazwa_wydruku, ref this.dataGridView1, base.Font);
        }

        /// <summary>
        /// Reloads the grid for the current filter. It is called by a filter change, the refresh
        /// link and F5, and after the add, edit and delete actions.
        /// </summary>
        private void fillMe()
        {
            DB_PROCKI db = new DB_PROCKI(this.select_QUERY, ConnectionString.GetConnString());
            // Each role name is read by index, so listaUprawnien needs at least five entries or
            // this throws.
            db.DB_Add_Param("p0", GroupController.listaUprawnien[0]);
            db.DB_Add_Param("p1", GroupController.listaUprawnien[1]);
            db.DB_Add_Param("p2", GroupController.listaUprawnien[2]);
            db.DB_Add_Param("p3", GroupController.listaUprawnien[3]);
            db.DB_Add_Param("p4", GroupController.listaUprawnien[4]);
            // Worked cases: index 0 gives p5=0, p6=0, so only isDeleted=0 rows show. Index 1 gives
            // p5=1, p6=0, so only isDeleted=1 rows show. Index 2 gives p5=0, p6=1, so the OR
            // matches every row.
            int deleted = 0;
            int all = 0;
            if (this.toolStripComboBox1.SelectedIndex == 1)
            {
                deleted = 1;
            }
            if (this.toolStripComboBox1.SelectedIndex == 2)
            {
                all = 1;
            }
            db.DB_Add_Param("p5", deleted);
            db.DB_Add_Param("p6", all);
            // Grid columns pick their fields from this table by DataPropertyName, so the query's
            // column aliases must match them.
            // Aktywny comes back as an int; the check box column (under Mono) and the print's tick
            // boxes show only bool values, so the table is copied with that column as bool.
            DataTable data = db.DB_Dataset().Tables[0];
            // The clone has the columns but no rows, which is what lets the column's DataType
            // change before any data is added. ImportRow then copies each row into the bool-typed
            // column.
            DataTable table = data.Clone();
            table.Columns["Aktywny"].DataType = typeof(bool);
            foreach (DataRow row in data.Rows)
            {
                table.ImportRow(row);
            }
            this.dataGridView1.DataSource = table;
            db.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires every handler. The grid is read-only with single full-row
        /// selection, which the edit and delete handlers rely on when they read the current row.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(users_list));
            this.dataGridView1 = new DataGridView();
            this.uID = new DataGridViewTextBoxColumn();
            this.uName = new DataGridViewTextBoxColumn();
            this.uLogin = new DataGridViewTextBoxColumn();
            this.uAccessLevel = new DataGridViewTextBoxColumn();
            this.uEmail = new DataGridViewTextBoxColumn();
            this.Aktywny = new DataGridViewCheckBoxColumn();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonADD = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButtonEDIT = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonDEL = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.drukujToolStripMenuItem = new ToolStripMenuItem();
            this.print_previewToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripComboBox1 = new ToolStripComboBox();
            this.refresh_list_Label = new LinkLabel();
            this.linkLabel1 = new LinkLabel();
            this.linkLabel_reset_kolumn = new LinkLabel();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            this.toolStrip1.SuspendLayout();
            base.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.uID, this.uName, this.uLogin, this.uAccessLevel, this.uEmail, this.Aktywny });
            this.dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new Point(19, 34);
            this.dataGridView1.Margin = new Padding(4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 25;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(999, 533);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.dataGridView1_RowPrePaint);
            this.uID.DataPropertyName = "userID";
            this.uID.HeaderText = "Id uż.";
            this.uID.Name = "uID";
            this.uID.ReadOnly = true;
            this.uID.Width = 80;
            this.uName.DataPropertyName = "userName";
            this.uName.HeaderText = "Nazwisko i imię";
            this.uName.Name = "uName";
            this.uName.ReadOnly = true;
            this.uName.Width = 200;
            this.uLogin.DataPropertyName = "userLogin";
            this.uLogin.HeaderText = "Login";
            this.uLogin.Name = "uLogin";
            this.uLogin.ReadOnly = true;
            this.uLogin.Width = 150;
            this.uAccessLevel.DataPropertyName = "userRole";
            this.uAccessLevel.HeaderText = "Grupa użytkowników";
            this.uAccessLevel.Name = "uAccessLevel";
            this.uAccessLevel.ReadOnly = true;
            this.uAccessLevel.Width = 200;
            this.uEmail.DataPropertyName = "userEmail";
            this.uEmail.HeaderText = "Email";
            this.uEmail.Name = "uEmail";
            this.uEmail.ReadOnly = true;
            this.uEmail.Width = 200;
            this.Aktywny.DataPropertyName = "Aktywny";
            this.Aktywny.FalseValue = "0";
            this.Aktywny.HeaderText = "Aktywny";
            this.Aktywny.Name = "Aktywny";
            this.Aktywny.ReadOnly = true;
            this.Aktywny.TrueValue = "1";
            this.toolStrip1.ImageScalingSize = new Size(20, 20);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButtonADD, this.toolStripSeparator3, this.toolStripButtonEDIT, this.toolStripSeparator2, this.toolStripButtonDEL, this.toolStripSeparator1, this.toolStripDropDownButton1, this.toolStripSeparator4, this.toolStripLabel1, this.toolStripComboBox1 });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(1031, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "Pokaż użytkowników :";
            this.toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            this.toolStripButtonADD.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonADD.Image = (Image)resources.GetObject("toolStripButtonADD.Image");
            this.toolStripButtonADD.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonADD.Name = "toolStripButtonADD";
            this.toolStripButtonADD.Size = new Size(111, 22);
            this.toolStripButtonADD.Text = "Dodaj użytkownika";
            this.toolStripButtonADD.Click += new EventHandler(this.toolStripButton1_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            this.toolStripButtonEDIT.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonEDIT.Image = (Image)resources.GetObject("toolStripButtonEDIT.Image");
            this.toolStripButtonEDIT.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonEDIT.Name = "toolStripButtonEDIT";
            this.toolStripButtonEDIT.Size = new Size(114, 22);
            this.toolStripButtonEDIT.Text = "Edytuj Użytkownika";
            this.toolStripButtonEDIT.Click += new EventHandler(this.toolStripButton2_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            this.toolStripButtonDEL.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDEL.Image = (Image)resources.GetObject("toolStripButtonDEL.Image");
            this.toolStripButtonDEL.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDEL.Name = "toolStripButtonDEL";
            this.toolStripButtonDEL.Size = new Size(107, 22);
            this.toolStripButtonDEL.Text = "Usuń użytkownika";
            this.toolStripButtonDEL.Click += new EventHandler(this.toolStripButtonDEL_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { this.drukujToolStripMenuItem, this.print_previewToolStripMenuItem });
            this.toolStripDropDownButton1.Image = (Image)resources.GetObject("toolStripDropDownButton1.Image");
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(55, 22);
            this.toolStripDropDownButton1.Text = "Drukuj";
            this.drukujToolStripMenuItem.Name = "drukujToolStripMenuItem";
            this.drukujToolStripMenuItem.Size = new Size(167, 22);
            this.drukujToolStripMenuItem.Text = "Drukuj";
            this.drukujToolStripMenuItem.Click += new EventHandler(this.drukujToolStripMenuItem_Click);
            this.print_previewToolStripMenuItem.Name = "print_previewToolStripMenuItem";
            this.print_previewToolStripMenuItem.Size = new Size(167, 22);
            this.print_previewToolStripMenuItem.Text = "Podgląd wydruku";
            this.print_previewToolStripMenuItem.Click += new EventHandler(this.print_previewToolStripMenuItem_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(126, 22);
            this.toolStripLabel1.Text = " Pokaż użytkowników :";
            this.toolStripComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBox1.FlatStyle = FlatStyle.Standard;
            this.toolStripComboBox1.Items.AddRange(new object[] { "Aktywnych", "Usuniętych ", "Wszystkich użytkowników" });
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new Size(160, 25);
            this.toolStripComboBox1.SelectedIndexChanged += new EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
            this.refresh_list_Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.refresh_list_Label.AutoSize = true;
            this.refresh_list_Label.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.refresh_list_Label.Location = new Point(926, 575);
            this.refresh_list_Label.Margin = new Padding(4, 0, 4, 0);
            this.refresh_list_Label.Name = "refresh_list_Label";
            this.refresh_list_Label.Size = new Size(92, 13);
            this.refresh_list_Label.TabIndex = 2;
            this.refresh_list_Label.TabStop = true;
            this.refresh_list_Label.Text = "Odśwież listę  [F5]";
            this.refresh_list_Label.TextAlign = ContentAlignment.MiddleRight;
            this.refresh_list_Label.LinkClicked += new LinkLabelLinkClickedEventHandler(this.refresh_list_Label_LinkClicked);
            this.linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(16, 572);
            this.linkLabel1.Margin = new Padding(4, 0, 4, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(135, 13);
            this.linkLabel1.TabIndex = 12;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Skopiuj tabelę do schowka";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.linkLabel_reset_kolumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.linkLabel_reset_kolumn.AutoSize = true;
            this.linkLabel_reset_kolumn.Location = new Point(845, 575);
            this.linkLabel_reset_kolumn.Name = "linkLabel_reset_kolumn";
            this.linkLabel_reset_kolumn.Size = new Size(67, 13);
            this.linkLabel_reset_kolumn.TabIndex = 170;
            this.linkLabel_reset_kolumn.TabStop = true;
            this.linkLabel_reset_kolumn.Text = "reset kolumn";
            this.linkLabel_reset_kolumn.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_reset_kolumn_LinkClicked);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            base.ClientSize = new Size(1031, 599);
            base.Controls.Add(this.linkLabel_reset_kolumn);
            base.Controls.Add(this.linkLabel1);
            base.Controls.Add(this.refresh_list_Label);
            base.Controls.Add(this.toolStrip1);
            base.Controls.Add(this.dataGridView1);
            base.KeyPreview = true;
            base.Margin = new Padding(4);
            base.MinimizeBox = false;
            base.MinimumSize = new Size(261, 234);
            base.Name = "users_list";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Lista Użytkowników";
            base.FormClosing += new FormClosingEventHandler(this.users_list_FormClosing);
            base.Load += new EventHandler(this.users_list_Load);
            base.KeyUp += new KeyEventHandler(this.users_list_KeyUp);
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Order matters: the current widths are captured as defaults before loadGridWidths
        /// overwrites them with the saved ones. Otherwise the reset link would bring back the saved
        /// widths instead of those set in InitializeComponent.
        /// </summary>
        private void LOAD_GRID()
        {
            this.defaultGridWidths = PROCKI.getGridWidths(this.dataGridView1);
            PROCKI.loadGridWidths(this, this.dataGridView1);
            PROCKI.loadFormSize(this);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PROCKI.CopyDataGridToClipboard(this.dataGridView1);
        }

        private void linkLabel_reset_kolumn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PROCKI.setGridWidths(this.dataGridView1, this.defaultGridWidths);
        }

        private void print_previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string nazwa_wydruku = "WYDRUK UŻYTKOWNIKÓW " + ((this.toolStripComboBox1.SelectedIndex == 1) ? " -  usunięci z bazy." : ((this.toolStripComboBox1.SelectedIndex == 2) ? " - wszyscy." : " - aktualnie zatrudnieni."));
            printer.print(true, true, nazwa_wydruku, ref this.dataGridView1, base.Font);
        }

        private void refresh_list_Label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.fillMe();
        }

        /// <summary>
        /// Called from FormClosing, so widths and size persist for the next LOAD_GRID.
        /// </summary>
        private void SAVE_GRID()
        {
            PROCKI.saveGridWidths(this, this.dataGridView1);
            PROCKI.saveFormSize(this);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the new-user dialog modally and reloads the list once it closes, whatever the
        /// dialog's result. Exceptions are logged, not rethrown.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                Log.Add("[EDYCJA UŻYTKOWNIKÓW] Dodawanie użytkownika");
                new New_user().ShowDialog();
                this.fillMe();
            }
            catch (Exception exception)
            {
                Log.AddSysExc(exception, true, false);
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            Log.Add("[EDYCJA UŻYTKOWNIKÓW] Edycja użytkownika");
            try
            {
                // Edit needs a selected row. With full-row selection and MultiSelect off, the
                // selected row is normally the current row, whose first column (uID) holds the
                // user ID.
                if (this.dataGridView1.SelectedRows.Count > 0)
                {
                    // The unboxing cast needs the ID cell to hold an int; any other type throws
                    // and is logged by the catch below.
                    new Edit_userByAdmin((int)this.dataGridView1[0, this.dataGridView1.CurrentRow.Index].Value).ShowDialog();
                    this.fillMe();
                }
            }
            catch (Exception exception)
            {
                Log.AddSysExc(exception, true, false);
            }
        }

        /// <summary>
        /// In the active view (index 0) this deletes after a Yes/No confirmation. In the deleted
        /// view (index 1) it restores without asking. In the all-users view the button is hidden.
        /// </summary>
        private void toolStripButtonDEL_Click(object sender, EventArgs e)
        {
            bool proceed = true;
            if ((this.toolStripComboBox1.SelectedIndex == 0) && (MessageBox.Show("Czy na pewno chcesz usunąć wybranego użytkownika ?", "UWAGA !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes))
            {
                proceed = false;
            }
            if (proceed)
            {
                try
                {
                    if (this.dataGridView1.SelectedRows.Count > 0)
                    {
                        string operacja;
                        // The ID is read by column name here, while the edit handler uses column
                        // index 0; both address the uID column.
                        int userID = (int)this.dataGridView1["uID", this.dataGridView1.CurrentRow.Index].Value;
                        bool isDeleted = false;
                        // isDeleted is true only in the active view, so DELETE_User gets true to
                        // delete and false to restore.
                        if (this.toolStripComboBox1.SelectedIndex == 0)
                        {
                            operacja = "Kasowanie użytkownika";
                            isDeleted = true;
                        }
                        else
                        {
                            operacja = "Przywracanie skasowanego użytkownika";
                        }
                        // A false result is logged and shown to the user; the list is reloaded
                        // either way.
                        if (!UserController.DELETE_User(userID, isDeleted))
                        {
                            Log.Add("[EDYCJA UŻYTKOWNIKÓW] BŁĄD : Nie uaktualniono danych kierowcy w bazie - NIE WYKONANE POPRAWNIE POLECENIE UPDATE zwrócona wartość :1");
                            MessageBox.Show("Błąd - nie zmieniono danych kierowcy.\r\nW razie powtarzania się tego błędu\r\nSkontaktuj sie z administratorem systemu !!!", "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            Log.Add("[EDYCJA UŻYTKOWNIKÓW] " + operacja + " : [" + userID.ToString() + "]");
                        }
                        this.fillMe();
                    }
                }
                catch (Exception exception)
                {
                    Log.AddSysExc(exception, true, false);
                }
            }
        }

        /// <summary>
        /// Setting SelectedIndex in the Load handler fires this, so it also performs the first
        /// fill. The list is reloaded before the button is relabelled.
        /// </summary>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.fillMe();
                switch (this.toolStripComboBox1.SelectedIndex)
                {
                    case 0:
                        Log.Add("[EDYCJA UŻYTKOWNIKÓW] Odświeżenie listy użytkowników Widok:tylko aktywni użytk.");
                        this.toolStripButtonDEL.Visible = true;
                        this.toolStripSeparator1.Visible = true;
                        this.toolStripButtonDEL.Text = "Usuń użytkownika";
                        break;

                    case 1:
                        Log.Add("[EDYCJA UŻYTKOWNIKÓW] Odświeżenie listy użytkowników Widok:tylko usunięci użytk.");
                        this.toolStripButtonDEL.Visible = true;
                        this.toolStripSeparator1.Visible = true;
                        this.toolStripButtonDEL.Text = "Przywróć użytkownika";
                        break;

                    case 2:
                        Log.Add("[EDYCJA UŻYTKOWNIKÓW] Odświeżenie listy użytkowników Widok:wszyscy użytk.");
                        // The all-users view mixes active and deleted rows, so no single
                        // delete-or-restore action fits; the button and its separator are hidden.
                        this.toolStripButtonDEL.Visible = false;
                        this.toolStripSeparator1.Visible = false;
                        break;
                }
            }
            catch (Exception exception)
            {
                Log.AddSysExc(exception, true, false);
            }
        }

        /// <summary>
        /// Persists the layout before the form goes away.
        /// </summary>
        private void users_list_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SAVE_GRID();
            Log.Add("[EDYCJA UŻYTKOWNIKÓW] Koniec edycji");
        }

        /// <summary>
        /// KeyPreview is set on the form, so F5 reaches this even when the grid has focus.
        /// </summary>
        private void users_list_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                this.refresh_list_Label_LinkClicked(null, null);
            }
        }

        private void users_list_Load(object sender, EventArgs e)
        {
            PROCKI.loadFormSize(this);
            Log.Add("[EDYCJA UŻYTKOWNIKÓW] ====================");
            // Changing from the initial index of -1 to 0 raises SelectedIndexChanged, which fills
            // the grid before LOAD_GRID captures the widths.
            this.toolStripComboBox1.SelectedIndex = 0;
            this.LOAD_GRID();
            // Keeps a restored form width no wider than the primary screen's working area; after
            // LOAD_GRID, which restores the saved size again.
            if (base.Width > Screen.PrimaryScreen.WorkingArea.Width)
            {
                base.Width = Screen.PrimaryScreen.WorkingArea.Width;
                base.Left = 0;
            }
        }

        /// <summary>
        /// A double-click acts as the edit button; the edit handler ignores its arguments.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.toolStripButton2_Click(sender, null);
        }

        /// <summary>
        /// Shades inactive users' rows pink, with a red selection background and white selection
        /// text.
        /// </summary>
        private void dataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                // Aktywny holds bools after fillMe, so Convert.ToInt32 gives 0 for false. The
                // index check skips any row index at or beyond the row count.
                if ((e.RowIndex < this.dataGridView1.Rows.Count) && (Convert.ToInt32(this.dataGridView1["Aktywny", e.RowIndex].Value) == 0))
                {
                    this.dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Pink;
                    this.dataGridView1.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = Color.Red;
                    this.dataGridView1.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.White;
                }
            }
            catch (Exception exception)
            {
                // Painting errors are logged with different flags from the other handlers and
                // caught, so they do not propagate out of the paint event.
                Log.AddSysExc(exception, false, false);
            }
        }
    }
}
