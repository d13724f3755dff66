/*
 * Keeps an INI file in memory as a list of raw lines. Sections are found by scanning for bracketed
 * headers, and keys by scanning the lines up to the next header. Every lookup and edit goes
 * through getSectionLine, sectionEnd and getKeyLine, which match names case-insensitively and take
 * the first match. Changes stay in the list until WriteIni rewrites the whole file, encrypted with
 * PROCKI.encode when the instance was opened as encrypted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ADMIN
{
    /// <summary>
    /// Plik INI trzymany w pamięci jako lista linii: [sekcja] i klucz=wartość.
    /// Zapisywany na dysk dopiero przez WriteIni; gdy IsEncrypted, cały plik jest szyfrowany.
    /// </summary>
    public class INI_FILES : IDisposable
    {
        private List<string> lines = new List<string>();
        private bool IsEncrypted;

        public INI_FILES(string FileName, bool IsEncrypted, bool AllowToNotEncrypted)
        {
            this.IsEncrypted = IsEncrypted;
            // A missing file leaves the list empty, so reads return "" and the first write creates
            // the section.
            if (!File.Exists(FileName))
                return;
            string text = File.ReadAllText(FileName, Encoding.UTF8);
            if (IsEncrypted)
            {
                // If decoding throws, text keeps the raw file content, or becomes empty; then
                // every read returns "" and a later WriteIni replaces the file with only newly
                // written values.
                try
                {
                    text = PROCKI.decode(text.Trim());
                }
                catch
                {
                    // Plik niezaszyfrowany czytany jest wprost tylko gdy to dozwolone
                    if (!AllowToNotEncrypted)
                        text = "";
                }
            }
            // Line endings are normalised to LF before splitting; an empty text still yields one
            // empty line.
            lines.AddRange(text.Replace("\r\n", "\n").Split('\n'));
        }

        public void Dispose()
        {
            lines.Clear();
        }

        public void WriteIni(string FileName)
        {
            string text = String.Join("\r\n", lines.ToArray());
            if (IsEncrypted)
                text = PROCKI.encode(text);
            File.WriteAllText(FileName, text, Encoding.UTF8);
        }

        private static string sectionName(string line)
        {
            string t = line.Trim();
            // Only a trimmed line wrapped in brackets is a header; inner spaces are kept, so "[ A
            // ]" gives " A " and does not match "A".
            if (t.StartsWith("[") && t.EndsWith("]"))
                return t.Substring(1, t.Length - 2);
            return null;
        }

        public int getSectionLine(string Section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string s = sectionName(lines[i]);
                if (s != null && String.Equals(s, Section, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Numer linii za ostatnią linią sekcji (początek następnej sekcji albo koniec pliku)
        /// </summary>
        private int sectionEnd(int sectionLine)
        {
            int i = sectionLine + 1;
            while (i < lines.Count && sectionName(lines[i]) == null)
                i++;
            return i;
        }

        private int getKeyLine(string Section, string Key)
        {
            int s = getSectionLine(Section);
            if (s < 0) return -1;
            int end = sectionEnd(s);
            for (int i = s + 1; i < end; i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 skips lines without '=' and lines that start with it; the key part is
                // trimmed before comparing, so "Width = 5" matches Width.
                if (eq > 0 && String.Equals(lines[i].Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string ReadValue(string Section, string Key)
        {
            int i = getKeyLine(Section, Key);
            if (i < 0) return "";
            // The value is everything after the first '=', untrimmed, so "Width = 5" reads " 5"; a
            // missing key and an empty value both give "".
            return lines[i].Substring(lines[i].IndexOf('=') + 1);
        }

        public void WriteValue(string Section, string Key, object Value)
        {
            // A found key has its whole line replaced, so the key takes the casing of Key;
            // Convert.ToString turns null into "".
            string line = Key + "=" + Convert.ToString(Value);
            int i = getKeyLine(Section, Key);
            if (i >= 0)
            {
                lines[i] = line;
                return;
            }
            int s = getSectionLine(Section);
            if (s < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(line);
                return;
            }
            // Nowy klucz trafia za ostatnią niepustą linię sekcji
            int end = sectionEnd(s);
            while (end > s + 1 && lines[end - 1].Trim() == "")
                end--;
            lines.Insert(end, line);
        }

        public bool RemoveValue(string Section, string Key)
        {
            int i = getKeyLine(Section, Key);
            if (i < 0) return false;
            lines.RemoveAt(i);
            return true;
        }

        public void RenameKeyName(string Section, string oldKey, string newKey)
        {
            int i = getKeyLine(Section, oldKey);
            if (i >= 0)
                lines[i] = newKey + lines[i].Substring(lines[i].IndexOf('='));
        }

        public void RenameSectionName(string Section, string newSection)
        {
            int s = getSectionLine(Section);
            if (s >= 0)
                lines[s] = "[" + newSection + "]";
        }

        /// <summary>
        /// Kopiuje klucze sekcji do nowej sekcji i zwraca jej nazwę; gdy nie ma czego kopiować,
        /// zwraca starą nazwę. Istniejąca sekcja docelowa nie jest nadpisywana.
        /// </summary>
        public string CloneSection(string oldSection, string newSection)
        {
            if (getSectionLine(newSection) >= 0)
                return newSection;
            int s = getSectionLine(oldSection);
            if (s < 0)
                return oldSection;
            // Copies the raw lines under the header, blanks included, and appends them under a new
            // header at the end of the file.
            List<string> copy = lines.GetRange(s + 1, sectionEnd(s) - s - 1);
            lines.Add("[" + newSection + "]");
            lines.AddRange(copy);
            return newSection;
        }

        /// <summary>
        /// Szuka sekcji, której nazwa zawiera fragment i kończy się nazwą oldSection
        /// (np. sekcji innego użytkownika tej samej maszyny) i kopiuje ją do newSection
        /// </summary>
        public string CloneSectionBySectionFragment(string oldSection, string newSection, string fragment)
        {
            foreach (string line in lines)
            {
                string s = sectionName(line);
                if (s != null && s.IndexOf(fragment, StringComparison.OrdinalIgnoreCase) >= 0
                    && s.EndsWith("_" + oldSection, StringComparison.OrdinalIgnoreCase)
                    && !String.Equals(s, newSection, StringComparison.OrdinalIgnoreCase))
                {
                    // Returning at once is required because CloneSection adds to the list being
                    // enumerated, and continuing the foreach would throw; the first matching
                    // section in file order is the one copied.
                    CloneSection(s, newSection);
                    return newSection;
                }
            }
            return oldSection;
        }
    }
}
