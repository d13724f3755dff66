/*
 * Gathers small shared pieces: a MessageBox wrapper that code in the ADMIN namespace uses in place
 * of the WinForms one, the access-level enum, a shell32 import, and two string extensions. The
 * extensions escape control characters so a multi-line value fits on one INI line, and restore
 * them on reading.
 */
using System.Windows.Forms;

namespace ADMIN
{
    /// <summary>
    /// Okna komunikatów programu
    /// </summary>
    public static class MessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The full name is required, because inside ADMIN a bare MessageBox.Show would call
            // this method again.
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }

        public static void ShowError(string text)
        {
            Show(text, "BŁĄD !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Poziomy dostępu w kolejności GroupController.listaUprawnien
    /// </summary>
    public enum uprawnienia
    {
        Administrator = 0,
        UzytkownikZaawansowany = 1,
        Uzytkownik = 2,
        UzytkownikZOgraniczeniami = 3,
        Guest = 4,
        NoAccess = 5
    }

    public static class Win32
    {
        public enum ShowCommands
        {
            /// <summary>
            /// These values are passed as the int nShowCmd argument of ShellExecute.
            /// </summary>
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1
        }

        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        public static extern System.IntPtr ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
    }

    /// <summary>
    /// Zapis wartości wieloliniowych w jednej linii pliku INI: znaki sterujące jako \r, \n, \t, \xNN
    /// </summary>
    public static class StringExtensions
    {
        public static string StringFromNonPrintingChars(this string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s ?? "")
            {
                // Backslash is doubled so it can't be read back as an escape; "a", tab, "b"
                // becomes a\tb with a literal backslash and t, and char 1 becomes \x01.
                if (c == '\\') sb.Append("\\\\");
                else if (c == '\r') sb.Append("\\r");
                else if (c == '\n') sb.Append("\\n");
                else if (c == '\t') sb.Append("\\t");
                else if (c < ' ') sb.Append("\\x").Append(((int)c).ToString("X2"));
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string StringToNonPrintingChars(this string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            s = s ?? "";
            for (int i = 0; i < s.Length; i++)
            {
                // A lone backslash at the end is copied as is; after a backslash, r, n, t and xNN
                // are decoded, and any other character, a second backslash included, is kept
                // alone.
                if (s[i] != '\\' || i == s.Length - 1) { sb.Append(s[i]); continue; }
                char n = s[++i];
                if (n == 'r') sb.Append('\r');
                else if (n == 'n') sb.Append('\n');
                else if (n == 't') sb.Append('\t');
                else if (n == 'x' && i + 2 < s.Length) { sb.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 2), 16)); i += 2; }
                else sb.Append(n);
            }
            return sb.ToString();
        }
    }
}
