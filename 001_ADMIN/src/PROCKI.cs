/*
 * Shared helpers for the whole program: text and number parsing into ref variables, date
 * formatting with chosen separators, MD5 hashing, AES text encryption used for INI files, and form
 * helpers. The form helpers store window sizes and grid column widths through Config in a
 * per-machine FORMS section, and the save variants write the configuration to disk at once.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace ADMIN
{
    /// <summary>
    /// Procedury pomocnicze wspólne dla całego programu
    /// </summary>
    public static class PROCKI
    {
        private const string Forms = "FORMS";
        /// <summary>
        /// MD5 gives 16 bytes, so encode and decode use a 128-bit AES key.
        /// </summary>
        private static readonly byte[] klucz = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("ADMIN.Config.ini"));

        #region tekst i liczby
        public static bool textIsEmptyOrWhite(string s)
        {
            // True for null, "" and whitespace-only text such as "   ".
            return String.IsNullOrEmpty(s) || s.Trim() == "";
        }

        public static bool textIsEmptyOrWhite(TextBox t)
        {
            return textIsEmptyOrWhite(t.Text);
        }

        /// <summary>
        /// Zamienia tekst na wartość; tekst nieprawidłowy zostawia wartość bez zmian gdy keepIfInvalid,
        /// w przeciwnym razie ustawia false.
        /// </summary>
        public static void setBool(string s, ref bool value, bool keepIfInvalid)
        {
            bool b;
            int i;
            // bool.TryParse is tried before int, so "True" and "false" parse by name, "2" gives
            // true and "0" false; anything else is kept or set to false.
            s = (s ?? "").Trim();
            if (bool.TryParse(s, out b)) value = b;
            else if (int.TryParse(s, out i)) value = i != 0;
            else if (!keepIfInvalid) value = false;
        }

        public static void setInt(string s, ref int value, bool keepIfInvalid)
        {
            int i;
            if (int.TryParse((s ?? "").Trim(), out i)) value = i;
            else if (!keepIfInvalid) value = 0;
        }

        public static void setDouble(string s, ref double value, bool keepIfInvalid)
        {
            double d;
            // Comma becomes dot and the invariant culture is used, so "3,5" and "3.5" both give
            // 3.5, while "1,234.5" turns into "1.234.5" and does not parse.
            s = (s ?? "").Trim().Replace(',', '.');
            if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) value = d;
            else if (!keepIfInvalid) value = 0;
        }

        public static bool IsNotNull(object o)
        {
            return o != null;
        }

        /// <summary>
        /// null i DBNull traktowane są tak samo
        /// </summary>
        public static bool isDBNull(object o)
        {
            return o == null || o is DBNull;
        }

        public static byte[] stringToBytes(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        public static string addSlash(string s)
        {
            // Only a forward slash is checked, so a path ending with a backslash still gets "/"
            // added.
            return s.EndsWith("/") ? s : s + "/";
        }

        public static string removeBeginChar(string s, char c)
        {
            // TrimStart strips every leading copy, so "//a" with '/' gives "a".
            return s.TrimStart(c);
        }

        public static string removeBeginBackslashesAndSlashes(string s)
        {
            return s.TrimStart('\\', '/');
        }
        #endregion

        #region daty
        /// <summary>
        /// rrrr-mm-dd, albo dd-mm-rrrr gdy odwrotnie
        /// </summary>
        public static string DateToStr(DateTime d, bool odwrotnie, string separator)
        {
            // The separator is quoted so the format string reads it as literal text and not as a
            // specifier such as '/' or ':'.
            return odwrotnie ? d.ToString("dd'" + separator + "'MM'" + separator + "'yyyy")
                             : d.ToString("yyyy'" + separator + "'MM'" + separator + "'dd");
        }

        public static string TimeToStr(DateTime d, string separator)
        {
            return d.ToString("HH'" + separator + "'mm'" + separator + "'ss");
        }

        public static string DateTimeToStr(DateTime d, bool odwrotnie, string dateSeparator, string timeSeparator, string between, bool sekundy)
        {
            string t = TimeToStr(d, timeSeparator);
            // Without seconds, the last two digits and one separator are cut: "14:05:09" with ":"
            // is 8 long, 8 - 2 - 1 = 5, giving "14:05".
            if (!sekundy) t = t.Substring(0, t.Length - 2 - timeSeparator.Length);
            return DateToStr(d, odwrotnie, dateSeparator) + between + t;
        }
        #endregion

        #region szyfrowanie
        public static string MD5String_Encryption(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)))
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// Szyfruje tekst (AES) do postaci base64, którą można zapisać w pliku INI
        /// </summary>
        public static string encode(string s)
        {
            // Null or empty input returns "" without encrypting, and decode mirrors this.
            if (String.IsNullOrEmpty(s)) return "";
            using (Aes aes = Aes.Create())
            {
                aes.Key = klucz;
                aes.IV = new byte[16];
                byte[] b = Encoding.UTF8.GetBytes(s);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }

        public static string decode(string s)
        {
            if (String.IsNullOrEmpty(s)) return "";
            using (Aes aes = Aes.Create())
            {
                aes.Key = klucz;
                aes.IV = new byte[16];
                // Text that isn't valid base64 or doesn't decrypt throws here; INI_FILES relies on
                // that to detect an unencrypted file.
                byte[] b = Convert.FromBase64String(s);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }
        #endregion

        #region formularze
        public static void CenterMeOnScreen(Form f)
        {
            Rectangle r = Screen.FromControl(f).WorkingArea;
            // Centers within the working area of the screen holding the form, so taskbar space is
            // excluded; a 600x400 form on a 1920x1040 area at the origin lands at (660, 320).
            f.Location = new Point(r.Left + (r.Width - f.Width) / 2, r.Top + (r.Height - f.Height) / 2);
        }

        public static void loadFormSize(Form f)
        {
            string s = Config.machine(Forms);
            int w = Config.ReadIntValue(s, f.Name + "_Width", 0);
            int h = Config.ReadIntValue(s, f.Name + "_Height", 0);
            // Missing keys read as 0, so the designer size stays unless both width and height were
            // saved.
            if (w > 0 && h > 0)
                f.Size = new Size(w, h);
        }

        public static void saveFormSize(Form f)
        {
            string s = Config.machine(Forms);
            Config.WriteValue(s, f.Name + "_Width", f.Width);
            Config.WriteValue(s, f.Name + "_Height", f.Height);
            Config.WriteConfig();
        }

        /// <summary>
        /// Szerokości kolumn oddzielone średnikami, w kolejności kolumn
        /// </summary>
        public static string getGridWidths(DataGridView grid)
        {
            string s = "";
            foreach (DataGridViewColumn c in grid.Columns)
                s += c.Width + ";";
            return s;
        }

        public static void setGridWidths(DataGridView grid, string widths)
        {
            // RemoveEmptyEntries drops the trailing empty piece; widths apply by position, extra
            // entries are ignored, and entries that aren't positive numbers leave the column
            // unchanged.
            string[] w = (widths ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < w.Length && i < grid.Columns.Count; i++)
            {
                int v = 0;
                setInt(w[i], ref v, true);
                if (v > 0) grid.Columns[i].Width = v;
            }
        }

        public static void loadGridWidths(Form f, DataGridView grid)
        {
            setGridWidths(grid, Config.ReadValue(Config.machine(Forms), f.Name + "_" + grid.Name));
        }

        public static void saveGridWidths(Form f, DataGridView grid)
        {
            Config.WriteValue(Config.machine(Forms), f.Name + "_" + grid.Name, getGridWidths(grid));
            Config.WriteConfig();
        }

        /// <summary>
        /// Kopiuje nagłówki i widoczne wiersze tabeli do schowka (kolumny oddzielone tabulatorem)
        /// </summary>
        public static void CopyDataGridToClipboard(DataGridView grid)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn c in grid.Columns)
                if (c.Visible) sb.Append(c.HeaderText).Append('\t');
            sb.AppendLine();
            foreach (DataGridViewRow r in grid.Rows)
            {
                foreach (DataGridViewCell c in r.Cells)
                    if (c.Visible) sb.Append(Convert.ToString(c.Value)).Append('\t');
                sb.AppendLine();
            }
            Clipboard.SetText(sb.ToString());
        }
        #endregion
    }
}
