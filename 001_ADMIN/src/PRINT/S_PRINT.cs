using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ADMIN;


namespace ADMIN.PRINT
{
    /// <summary>
    /// Obsługa drukowania
    /// </summary>
    public struct printer
    {
        public static _do_not_use_directly _printer;
        private static bool _init;
        public static string Section = "PRINTER";
        private static bool _drukarka_default = true;
        private static string _drukarka_nazwa = "";
        /// <summary>
        /// Określa tryb wyboru drukarki
        /// </summary>
        public static bool drukarka_default
        {
            get
            {
                // Each read loads the value from the machine settings again, so a change made
                // elsewhere is picked up; true is passed for use when the setting can't be read.
                PROCKI.setBool(Config.ReadValue(Config.machine(Section), "UseDefaultPrinter"), ref _drukarka_default, true);
                return _drukarka_default;
            }
            set
            {
                _drukarka_default = value;
                Config.WriteValue(Config.machine(Section), "UseDefaultPrinter", _drukarka_default);
            }
        }
        /// <summary>
        /// Pobiera nazwę drukarki domyślnej
        /// </summary>
        /// <returns>Nazwa drukarki domyślnej dla systemu</returns>
        public static string GetDefaultPrinterName()
        {
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            return pd.PrinterSettings.PrinterName;
        }
        /// <summary>
        /// Pobiera nazwę drukarki
        /// </summary>
        /// <returns>Jeżeli ustawiony tryb drukarki domyślnej to zwraca nazwę drukarki domyślnej ale jeżeli zwraca nazwę ustawioną w konfiguracji</returns>
        public static string GetCurrentPrinterName()
        {
            if (drukarka_default) return GetDefaultPrinterName();
            else return drukarka_nazwa;
        }
        /// <summary>
        /// Określa nazwę drukarki
        /// </summary>
        public static string drukarka_nazwa
        {
            get
            {
                _drukarka_nazwa = Config.ReadValue(Config.machine(Section), "PrinterName");
                return _drukarka_nazwa;
            }
            set
            {
                _drukarka_nazwa = value;
                Config.WriteValue(Config.machine(Section), "PrinterName", _drukarka_nazwa);
            }
        }
        /// <summary>
        /// Konfiguruje drukarkę dokumentu wydruku na podstawie wartości przechowywanych z konfiguracji
        /// </summary>
        /// <param name="printDocument1"></param>
        public static void configurePrinter(PrintDocument printDocument1)
        {
            string machine = Config.machine(Section);
            string drukarka = "";
            string strona = "";
            bool default_p = false;
            bool landscape = false;
            int marginesy = 20;
            int liczba_kopii = 1;
            bool dopasuj = true;
            int DPI = 300;
            bool pion = true;
            bool poziom = true;
            // The values for copies, fitting, DPI and the two direction options are read here, but
            // only printer, paper, margins and orientation are applied to the document; with the
            // default-printer mode on, the system's default printer is used, not the saved name.
            drukarka = Config.ReadValue(machine, "PrinterName", drukarka);
            strona = Config.ReadValue(machine, "PageName", strona);
            default_p = Config.ReadBoolValue(machine, "UseDefaultPrinter", default_p);
            landscape = Config.ReadBoolValue(machine, "Landscape", landscape);
            marginesy = Config.ReadIntValue(machine, "marginesy", marginesy);
            liczba_kopii = Config.ReadIntValue(machine, "kopie", liczba_kopii);
            dopasuj = Config.ReadBoolValue(machine, "dopasuj", dopasuj);
            DPI = Config.ReadIntValue(machine, "DPI", DPI);
            pion = Config.ReadBoolValue(machine, "pion", pion);
            poziom = Config.ReadBoolValue(machine, "poziom", poziom);

            // The printer is set before the paper sizes are listed, so the list comes from the
            // configured printer. When no paper name matches, the document keeps its current size.
            printDocument1.PrinterSettings.PrinterName = default_p ? printer.GetDefaultPrinterName() : drukarka;
            foreach (PaperSize item in printDocument1.DefaultPageSettings.PrinterSettings.PaperSizes)
			{
                if (item.PaperName == strona)
                {
                    printDocument1.DefaultPageSettings.PaperSize = item;
                }
			}
            // One margin value from the settings is used on all four sides, and it replaces the
            // defaults set in InitializeComponent.
            printDocument1.DefaultPageSettings.Margins = new Margins(
                marginesy,
                marginesy,
                marginesy,
                marginesy);
            printDocument1.DefaultPageSettings.Landscape = landscape;
        }
        public static bool init
        {
            get { return _init; }
            set { _init = value; }
        }
        /// <summary>
        /// Inicjalizuje moduł drukarki
        /// </summary>
        public static void Initialize()
        {
            // The print object is made only once and then reused; every call to print goes through
            // here first.
            if (!_init)
            {
                _printer = new _do_not_use_directly();
                _init = true;
            }
        }
        /// <summary>
        /// De-inicjalizuje moduł drukarki
        /// </summary>
        public static void Dispose()
        {
            if (_init)
                _printer.Dispose();
            _init = false;
        }
        /// <summary>
        /// Drukuje raport zawarty w kontrolce DataGridView
        /// </summary>
        /// <param name="preview">Określa czy wydruk ma być odbyty po kolejnym wydruku na ekranie</param>
        /// <param name="printer_setup">Określa czy dialog wyboru drukarki ma się wywołac czy nie</param>
        /// <param name="tytul">Tytuł wydruku</param>
        /// <param name="grid">Kontrolka DataGridView z której dane mają byc drukowane</param>
        /// <param name="font">Czcionka wydruku</param>
        public static void print(bool preview, bool printer_setup, string tytul, ref DataGridView grid, Font font)
        {
            try
            {
                Initialize();
                if (!preview)
                {
                    _printer.print(printer_setup, tytul, ref grid, font);
                }
                else
                {
                    _printer.print_with_preview(tytul, ref grid, font);
                }            
            }
            catch(Exception ex)
            {
                // Any exception while starting a print is logged and shown to the user instead of
                // being passed on to the caller.
                Log.AddSysExc(ex, false, false);
                MessageBox.Show("Błąd podczas inicjowania drukowania !!!", "BŁĄD !!!",  MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
    public class _do_not_use_directly
    {
        private int lineH = 35;
        private int lOfs = 10;
        /// <summary>
        /// Tytuł wydruku
        /// </summary>
        private string _tytul;
        /// <summary>
        /// Kontrolka z której pobierane są dane do wydruku
        /// </summary>
        private DataGridView dataGridView1;
        /// <summary>
        /// Obiekt dialogu podglądu wydruku
        /// </summary>
        private PrintPreviewDialog printPreviewDialog1;
        /// <summary>
        /// Obiekt dokumentu wydruku
        /// </summary>
        private PrintDocument printDocument1;
        /// <summary>
        /// Obiekt dialogu konfiguracji wydruku
        /// </summary>
        private PrintDialog printDialog1;
        /// <summary>
        /// Czcionka wydruku
        /// </summary>
        private System.Drawing.Font _font;
        /// <summary>
        /// Powierzchnia rysowania bieżącej strony
        /// </summary>
        private System.Drawing.Graphics g;
        /// <summary>
        /// Lewy margines
        /// </summary>
        private int lm;
        /// <summary>
        /// Prostokąt z rozmiarem obszaru roboczego. 
        /// </summary>
        private System.Drawing.RectangleF rect;
        /// <summary>
        /// Pala wysokości wersza drukowanego 
        /// </summary>
        private int rowPosition;
        /// <summary>
        /// Pala szerokości kolumny drukowanej
        /// </summary>
        private int columnPosition;
        /// <summary>
        /// Szerokość kolumny Lp.
        /// </summary>
        private int firstColumn;
        /// <summary>
        /// Bieżący numer wersza
        /// </summary>
        private int curr_row;
        /// <summary>
        /// Numer bieżącej strony wydruku
        /// </summary>
        private int curr_page;
        /// <summary>
        /// Liczba stron wydruku
        /// </summary>
        private int pages;
        /// <summary>
        /// Typ drukowanego obszaru (reserved)
        /// </summary>
        private int print_type;
        public _do_not_use_directly()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Inicjalizuje modułu wydruku i konfiguruje obiekty
        /// </summary>
        private void InitializeComponent()
        {
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            printDialog1 = new System.Windows.Forms.PrintDialog();
            printDialog1.UseEXDialog = true;
            printDialog1.Document = printDocument1;
            printPreviewDialog1.Document = printDocument1;
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            printPreviewDialog1.Width = 800;
            printPreviewDialog1.Height = 600;
            printDocument1.DefaultPageSettings.Margins.Bottom = 20;
            printDocument1.DefaultPageSettings.Margins.Left = 15;
            printDocument1.DefaultPageSettings.Margins.Right = 10;
            printDocument1.DefaultPageSettings.Margins.Top = 20;
            printDocument1.OriginAtMargins = true;
        }
        /// <summary>
        /// Zwalnia zasoby obiektów
        /// </summary>
        public void Dispose()
        {
            // The font passed in by the caller is kept in _font only while printing; it stays the
            // caller's, so only the dialogs and the document are disposed here.
            printPreviewDialog1.Dispose();
            printDialog1.Dispose();
            printDocument1.Dispose();
        }
        /// <summary>
        /// Procedura drukowania kolejnej strony wydruku. Wydruk odbywa się do końca strony lub zakończenia danych do wydruku
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Only print_type 0 is drawn; for any other value the handler draws nothing and
            // HasMorePages stays at its default.
            if (print_type == 0)
            {
                System.Drawing.Font boldFont = new System.Drawing.Font(_font, System.Drawing.FontStyle.Bold);
                g = e.Graphics;
                rect = e.MarginBounds;
                float h = e.Graphics.MeasureString("Dy", _font).Height;
                // Row height is 1.5 times the font height; lOfs is half the extra space, which
                // centres the text vertically in the row. Example: h = 20 gives lineH 30 and lOfs
                // 5.
                lineH = (int)(h + (h / 2));
                lOfs = (int)Math.Abs(((h - lineH) / 2));
                int yOfs = 0;
                e.HasMorePages = DrawDataGridView(boldFont, yOfs);
                boldFont.Dispose();
            }
        }
        /// <summary>
        /// Rysuje etykietę tekstową w obszarze roboczym z zadanym wyrównaniem w poziomie
        /// </summary>
        /// <param name="tekst">Wyświetlany tekst</param>
        /// <param name="type"> 1 - prawe wyrównanie ; 2 - wystrodkowanie ; lewe wyrównanie jeżeli type nie jest w przedziale 1-2 (wartości przypisane listę typu TextAlign)</param>
        /// <param name="y">Początek linii w pionie</param>
        private void DrawString(string tekst, System.Drawing.Font myfont, System.Drawing.RectangleF rect, int type, float x, float y)
        {
            float rw = rect.Width;
            float pocx;
            float sset = g.MeasureString(tekst, myfont).Width;
            if (sset > rw)
            {
                // Characters are cut one by one until the text fits, and "..." is then added.
                // After the ellipsis the text may again be slightly wider than rw, so sset is
                // measured again.
                while (g.MeasureString(tekst, myfont).Width > rw)
                    tekst = tekst.Remove(tekst.Length - 1);
                tekst = tekst + "...";
                sset = g.MeasureString(tekst, myfont).Width;
            }
            // Type 3 draws at x itself, while the default case also adds the left margin lm. Table
            // cells always pass 1, 2 or 3.
            switch (type)
            {
                case 1:
                    pocx = x + rw - sset;
                    break;
                case 2:
                    pocx = x + (rw - sset) / 2;
                    break;
                case 3:
                    pocx = x;
                    break;
                default:
                    pocx = x + lm;
                    break;
            }
            g.DrawString(tekst, myfont, System.Drawing.Brushes.Black, pocx, y);
        }
        private void DrawString(string tekst, System.Drawing.Font myfont, System.Drawing.RectangleF rect, int type, float x, float y, System.Drawing.Color C)
        {
            float rw = rect.Width;
            float pocx;
            float sset = g.MeasureString(tekst, myfont).Width;
            if (sset > rw)
            {
                while (g.MeasureString(tekst, myfont).Width > rw)
                    tekst = tekst.Remove(tekst.Length - 1);
                tekst = tekst + "...";
                sset = g.MeasureString(tekst, myfont).Width;
            }
            switch (type)
            {
                case 1:
                    pocx = x + rw - sset;
                    break;
                case 2:
                    pocx = x + (rw - sset) / 2;
                    break;
                case 3:
                    pocx = x;
                    break;
                default:
                    pocx = x + lm;
                    break;
            }
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(C))
                g.DrawString(tekst, myfont, brush, pocx, y);
        }
        /// <summary>
        /// Rysuje zawartość kontrolki DataGridView
        /// </summary>
        /// <param name="grid">Kontrolka z której pobierane są dane</param>
        /// <param name="startOfset">Startowa odległość od górnej krawędzi strony. Dotyczy wyrysowania pierwszej strony</param>
        /// <param name="e">Uchwyt obiektu wydruku</param>
        /// <param name="f">Czcionka używana przy wydruku</param>
        /// <param name="cp">Bieżąca strona</param>
        /// <param name="p">Liczba stron</param>
        /// <returns>Określenie czy jest to wydruk na bieżącej stronie strony</returns>
        public bool DrawToGraphics(System.Windows.Forms.DataGridView grid, int startOfset, System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Font f, int cp, int p)
        {
            // Lets a caller draw the grid into its own print job. The caller passes in the current
            // page and page count and gets back whether more pages follow; curr_row is reset to 0
            // on page 1, and each later page goes on from the first row not yet drawn.
            curr_page = cp;
            if (cp == 1)
                curr_row = 0;
            pages = p;
            g = e.Graphics;
            _font = f;
            dataGridView1 = grid;

            System.Drawing.Font boldFont = new System.Drawing.Font(_font, System.Drawing.FontStyle.Bold);
            rect = e.MarginBounds;
            float h = e.Graphics.MeasureString("Dy", _font).Height;
            lineH = (int)(h + (h / 2));
            lOfs = (int)Math.Abs(((h - lineH) / 2));
            e.HasMorePages = DrawDataGridView(boldFont, startOfset);
            return e.HasMorePages;
        }
        /// <summary>
        /// Podrzędna procedura drukowania kontrolki
        /// </summary>
        /// <param name="boldFont"></param>
        /// <param name="yOfs">Startowa odległość od górnej krawędzi strony. Dotyczy wyrysowania pierwszej strony</param>
        /// <returns>Określenie czy jest to wydruk na bieżącej stronie strony</returns>
        private bool DrawDataGridView(System.Drawing.Font boldFont, int yOfs)
        {
            System.Drawing.Font tFont = new Font("Arial", 10, FontStyle.Bold);
            lm = 50;
            rowPosition = 15;
            columnPosition = lm;
            // The date and user lines are right-aligned at y = 15 and y = 30 on every page; the
            // title is drawn only on page one.
            DrawString("Data wydruku :" + PROCKI.DateToStr(DateTime.Now, false, "."), this._font, rect, 1, 0, 15);
            DrawString("Użytkownik :" + UserController.userName, this._font, rect, 1, 0, 30);
            if (curr_page == 1)
            {
                DrawString(_tytul, tFont, rect, 2, 0, 50);
            }
            tFont.Dispose();
            //wyliczanie szerokosci kolumn            
            int szer_sum = 0;
            firstColumn = 30;
            int rowCount = dataGridView1.Rows.Count;
            // The numbering column widens by 10 units from 100 rows and again from 1000 rows, so
            // three- and four-digit row numbers have room.
            if (rowCount > 99)
            {
                firstColumn += 10;
            }
            if (rowCount > 999)
            {
                firstColumn += 10;
            }
            columnPosition += firstColumn;
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                // A visible column is kept only if it ends before the right edge, with 5 units of
                // spacing. Columns that don't fit are left off the page rather than wrapped onto
                // another page.
                if (col.Visible == true && (columnPosition + col.Width + 5) < rect.Width)
                {
                    columnPosition += col.Width + 5;
                    szer_sum = columnPosition;
                }
            }
            // Centres the printed table in the working area: lm grows by half the space left over
            // after the columns that fit. Example: width 700 and szer_sum 500 give lm = 50 + 100 =
            // 150. The same width test is used in DrawHeader and DrawGridBody, so header and body
            // drop the same columns.
            lm = lm + ((int)rect.Width - szer_sum) / 2;
            columnPosition = lm;

            // The table header starts 85 units below the top, under the print date, user and title
            // lines, moved down further by yOfs.
            rowPosition = 85 + yOfs;
            DrawHeader(boldFont);
            return DrawGridBody();
        }
        /// <summary>
        /// Izolowanie wyrysowania zawartości kontrolki na pojedynczą stronę
        /// </summary>
        /// <returns>Określenie czy jest to wydruk na bieżącej stronie strony</returns>
        private bool DrawGridBody()
        {
            for (int j = curr_row; j < dataGridView1.Rows.Count; j++)
            {
                System.Windows.Forms.DataGridViewRow dr = dataGridView1.Rows[j];
                System.Drawing.Font rF;
                if ((dr.DefaultCellStyle.Font) != null)
                    rF = dr.DefaultCellStyle.Font;
                else
                    rF = _font;
                columnPosition = lm;
                g.DrawString(Convert.ToString(j + 1), _font, System.Drawing.Brushes.Black, columnPosition, rowPosition + lOfs);
                columnPosition = columnPosition + firstColumn;
                for (int i = 0; i < dr.Cells.Count; i++)
                {
                    if (dr.Cells[i].Visible == true)
                    {
                        try
                        {
                            int ali = 3;
                            if (dataGridView1.Columns[i].DefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.MiddleRight ||
                                dataGridView1.Columns[i].DefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.BottomRight ||
                                dataGridView1.Columns[i].DefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.TopRight)
                            {
                                ali = 1;
                            }
                            if (dataGridView1.Columns[i].DefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter ||
                                dataGridView1.Columns[i].DefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.BottomCenter ||
                                dataGridView1.Columns[i].DefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.TopCenter)
                            {
                                ali = 2;
                            }
                            System.Drawing.Color CC = dr.Cells[i].Style.ForeColor;
                            // A fully transparent (or unset) fore colour is replaced with black so
                            // the cell text still shows on paper.
                            if (CC.A < 1)
                                CC = System.Drawing.Color.Black;
                            if ((columnPosition + dr.Cells[i].Size.Width + 5) < rect.Width)
                            {
                                object value = null;
                                if (dr.Cells[i] != null)
                                    value = dr.Cells[i].Value;
                                if (value is DateTime)
                                {
                                    
                                    try
                                    {
                                        string ss = PROCKI.DateTimeToStr(Convert.ToDateTime(value), false, "-", ":", " ", true);
                                        DrawString(ss, rF, System.Drawing.RectangleF.FromLTRB(0, 0, dr.Cells[i].Size.Width, 0), ali, columnPosition, rowPosition + lOfs, CC);
                                    }
                                    catch
                                    {
                                    }								
                                }
                                else if (value is bool)
                                {
                                    // A bool cell is drawn as a 10x10 box placed near the middle
                                    // of the cell, with a two-stroke tick when the value is true.
                                    int Xx = columnPosition + dr.Cells[i].Size.Width / 2 - 10;
                                    int Yy = rowPosition + lOfs;
                                    g.DrawRectangle(Pens.Black, Xx, Yy, 10, 10);
                                    if (Convert.ToBoolean(value) == true)
                                    {
                                        using (System.Drawing.Pen ppp = new System.Drawing.Pen(Color.Black, 2))
                                        {
                                            g.DrawLine(ppp, Xx + 2, Yy + 5, Xx + 5, Yy + 8);
                                            g.DrawLine(ppp, Xx + 8, Yy + 3, Xx + 5, Yy + 8);
                                        }
                                    }
                                }
                                else
                                {
                                    string out_s = "";
                                    // DBNull and null values are printed as an empty string.
                                    if (!PROCKI.isDBNull(value))
                                        out_s = (value).ToString();
                                    DrawString(out_s, rF, System.Drawing.RectangleF.FromLTRB(0, 0, dr.Cells[i].Size.Width, 0), ali, columnPosition, rowPosition + lOfs, CC);
                                }
                                columnPosition = columnPosition + dr.Cells[i].Size.Width + 5;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Draws a line along the top edge of each row, from the left margin to the end of
                // the last printed column.
                g.DrawLine(Pens.Black, new Point(lm, rowPosition), new Point(columnPosition, rowPosition));
                rowPosition += lineH;
                // A page break is taken only when the bottom limit (40 units above the margin
                // height) is passed and at least one row is still left, so the last row never
                // opens an empty trailing page.
                if (rowPosition > rect.Height - 40 && j < dataGridView1.Rows.Count - 1)
                {

                    if (curr_page == 1)
                    {
                        // The total page count is estimated only once, on the first page, from how
                        // many rows fit on it (j + 1 rows). Example: 250 rows with 40 on page one
                        // gives 249 / 40 = 6, and 6 * 39 < 249 adds one, so 7. Later pages reuse
                        // this figure, so the count is right only when every page holds as many
                        // rows as the first.
                        pages = (dataGridView1.Rows.Count - 1) / (j + 1);
                        if (pages * j < dataGridView1.Rows.Count - 1)
                            pages += 1;
                    }
                    DrawString("Strona " + curr_page.ToString() + " z " + pages.ToString(), this._font, rect, 1, 0, rect.Height - 15);
                    // curr_row and curr_page survive between PrintPage calls; the next call starts
                    // drawing at the first row not yet printed, and returning true sets
                    // HasMorePages.
                    curr_row = j + 1;
                    curr_page += 1;
                    g.DrawLine(Pens.Black, new Point(lm, rowPosition), new Point(columnPosition, rowPosition));
                    return true;
                }
            }
            // Closes the last row with a bottom line and writes the page counter on the final
            // page.
            g.DrawLine(Pens.Black, new Point(lm, rowPosition), new Point(columnPosition, rowPosition));
            DrawString("Strona " + curr_page.ToString() + " z " + pages.ToString(), this._font, rect, 1, 0, rect.Height - 15);
            return false;
        }
        /// <summary>
        /// Wyrysowaniie nagłówka tabeli
        /// </summary>
        /// <returns>Bieżące współrzędne wiersza do kolejnego wyrysowania</returns>
        private int DrawHeader(System.Drawing.Font boldFont)
        {
            g.DrawString("Lp", boldFont, System.Drawing.Brushes.Black, columnPosition, rowPosition);
            columnPosition = columnPosition + firstColumn;
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                if (col.Visible == true && (columnPosition + col.Width + 5) < rect.Width)
                {
                    int ali = 3;
                    if (dataGridView1.ColumnHeadersDefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.MiddleRight ||
                        dataGridView1.ColumnHeadersDefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.BottomRight ||
                        dataGridView1.ColumnHeadersDefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.TopRight)
                    {
                        ali = 1;
                    }
                    if (dataGridView1.ColumnHeadersDefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter ||
                        dataGridView1.ColumnHeadersDefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.BottomCenter ||
                        dataGridView1.ColumnHeadersDefaultCellStyle.Alignment == System.Windows.Forms.DataGridViewContentAlignment.TopCenter)
                    {
                        ali = 2;
                    }
                    this.DrawString(col.HeaderText, boldFont, System.Drawing.RectangleF.FromLTRB(0, 0, col.Width, 0), ali, columnPosition, rowPosition);
                    columnPosition = columnPosition + col.Width + 5;
                }
            }
            float h = g.MeasureString("Dy", boldFont).Height;
            // The gap below the header is 1.25 times the height of the bold font.
            rowPosition = rowPosition + (int)(h + (h / 4));
            
            return columnPosition;
        }
        /// <summary>
        /// Procedura wydruku kontrolki DataGridView z podglądem wydruku w zależności od ustawień przechowywanych w konfiguracji
        /// </summary>
        /// <param name="tytul">Tytuł z wydruku</param>
        /// <param name="grid">Kontrolka DataGridView z której dane mają byc drukowane</param>
        /// <param name="font">Czcionka wydruku</param>
        public void print_with_preview(string tytul, ref DataGridView grid, System.Drawing.Font font)
        {
            this._tytul = tytul;
            dataGridView1 = grid;
            printDocument1.DocumentName = tytul;
            // The printer name is taken from the settings on every print. The default-printer
            // setting takes precedence over a saved name.
            string drukarka = printer.drukarka_nazwa;
            if (printer.drukarka_default)
            {
                drukarka = printer.GetDefaultPrinterName();
            }
            printDocument1.PrinterSettings.PrinterName = drukarka;
            printDialog1.PrinterSettings.PrinterName = drukarka;
            _font = font;
            // Page and row counters are reset before each job, because the PrintPage handler
            // carries them over from one page to the next.
            curr_page = 1;
            curr_row = 0;
            pages = 1;
            print_type = 0;
            try
            {
                Log.Add("[DRUKOWANIE] z podglądem");
                // The preview is shown only after the printer dialog is confirmed, and printing
                // starts only if the preview then closes with OK.
                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The printer dialog may leave its own print controller on the document (Mono
                    // does), which the preview would keep and print with; the preview gets none, so
                    // it draws the pages with its own, and the printer's is put back for Print().
                    PrintController drukarka_kontroler = printDocument1.PrintController;
                    printDocument1.PrintController = null;
                    DialogResult podglad = printPreviewDialog1.ShowDialog();
                    printDocument1.PrintController = drukarka_kontroler;
                    if (podglad == DialogResult.OK)
                    {
                        // The preview ran the pages through and left the counters at its last
                        // page, so the print starts again from page one.
                        curr_page = 1;
                        curr_row = 0;
                        pages = 1;
                        printDocument1.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.AddSysExc(ex, false, false);
                MessageBox.Show("Błąd podczas drukowania !!!", "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Procedura wydruku kontrolki DataGridView
        /// </summary>
        /// <param name="show">Play pokazania dialogu wyboru i konfiguracji drukarki</param>
        /// <param name="tytul">Tytuł z wydruku</param>
        /// <param name="grid">Kontrolka DataGridView z której dane mają byc drukowane</param>
        /// <param name="font">Czcionka wydruku</param>
        public void print(bool show, string tytul, ref DataGridView grid, System.Drawing.Font font)
        {

            this._tytul = tytul;
            dataGridView1 = grid;
            printDocument1.DocumentName = tytul;

            this._font = font;
            string drukarka = printer.drukarka_nazwa;
            if (printer.drukarka_default)
            {
                drukarka = printer.GetDefaultPrinterName();
            }
            printDocument1.PrinterSettings.PrinterName = drukarka;
            printDialog1.PrinterSettings.PrinterName = drukarka;
            curr_page = 1;
            curr_row = 0;
            pages = 1;
            print_type = 0;
            try
            {
                Log.Add("[DRUKOWANIE] bez podglądu");
                // Without the dialog, the job goes straight to the printer chosen above.
                if (show)
                {
                    if (printDialog1.ShowDialog() == DialogResult.OK)
                    {
                        printDocument1.Print();
                    }
                }
                else
                {
                    printDocument1.Print();
                }

            }
            catch (Exception ex)
            {
                Log.AddSysExc(ex, false, false);
                MessageBox.Show("Błąd podczas drukowania !!!", "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
