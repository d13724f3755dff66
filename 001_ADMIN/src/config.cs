/*
 * Gives the program static access to one INI settings file beside the executable, plus a dated
 * text log that records messages and exceptions. Config creates its shared INI_FILES instance
 * lazily on the first read or write. It remembers the last section used, so the key-only overloads
 * act on that section. Most Config methods catch errors, send them to Log.AddException and return
 * a default. Log builds its file path again on every write and opens, appends to and closes the
 * file for each message.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ADMIN
{
    public class Config
    {
        /// <summary>
        /// When false, every guarded read returns its default or "" and every guarded write does
        /// nothing, without touching ini.
        /// </summary>
        public static bool UseConfig = true;
        /// <summary>
        /// Shared by all Config members and created only by InitIni; it stays null until the first
        /// read, write or load.
        /// </summary>
        public static INI_FILES ini;

        public static string FileName = "Config.ini";
        /// <summary>
        /// Read only when INI_FILES is constructed, so changing these has no effect on an existing
        /// ini until Load_config is called with force_reload.
        /// </summary>
        public static bool IsEncrypted = false;
        public static bool AllowToNotEncrypted = true;
        /// <summary>
        /// Updated by ReadValue(Section, Key) and WriteValue(Section, Key, Value). The key-only
        /// overloads depend on call order: after WriteValue("A", ...), ReadValue("k") reads from
        /// section A.
        /// </summary>
        public static string LastSection = "";

        /// <summary>
        /// Creates ini only once. The path is exePathB joined directly to FileName, so exePathB
        /// must already end with a separator.
        /// </summary>
        private static void InitIni()
        {
            if (!UseConfig)
                return;

            if (ini == null)
            {
                ini = new INI_FILES(INIT.exePathB + FileName,IsEncrypted, AllowToNotEncrypted);
            }
        }

        public static void Load_config(bool force_reload, bool _IsEncrypted, bool _AllowToNotEncrypted)
        {
            if (!UseConfig)
                return;

            try
            {
                // Without force_reload the new flags are stored, but the existing ini is kept and
                // keeps its old settings.
                if (force_reload && ini!=null)
                {
                    ini.Dispose();
                    ini = null;
                }

                IsEncrypted = _IsEncrypted;
                AllowToNotEncrypted = _AllowToNotEncrypted;
                InitIni();
            }
            catch (Exception ex)
            { Log.AddException(ex); }
        }

        public static void WriteConfig()  
        {
            if (!UseConfig)
                return;

            try
            {
                InitIni();
                // Writes back to the same path InitIni loaded from.
                ini.WriteIni(INIT.exePathB + FileName);
            }
            catch (Exception ex)
            { Log.AddException(ex); }
        }

        public static bool ReadBoolValue(string Section, string Key, bool valueIfNull)
        {
            if (!UseConfig)
                return valueIfNull;

            try
            {
                // value starts at the default so that the caller gets valueIfNull whenever setBool
                // leaves it unchanged or throws.
                bool value = valueIfNull;
                PROCKI.setBool(Config.ReadValue(Section, Key), ref value,true);
                return value;
            }
            catch { }
            return valueIfNull;
        }

        public static int ReadIntValue(string Section, string Key, int valueIfNull)
        {
            if (!UseConfig)
                return valueIfNull;

            try
            {
                // Same pattern as ReadBoolValue: value is left at valueIfNull when the key is
                // missing or can't be parsed.
                int value = valueIfNull;
                PROCKI.setInt(Config.ReadValue(Section, Key), ref value,true);
                return value;
            }
            catch { }
            return valueIfNull;
        }

        public static double ReadDoubleValue(string Section, string Key, double valueIfNull)
        {
            if (!UseConfig)
                return valueIfNull;

            try
            {
                double value = valueIfNull;
                PROCKI.setDouble(Config.ReadValue(Section, Key), ref value,true);
                return value;
            }
            catch { }
            return valueIfNull;
        }

        public static string ReadValue(string Section, string Key)
        {
            if (!UseConfig)
                return "";

            try
            {
                // If InitIni throws, LastSection keeps its previous value and "" is returned.
                InitIni();
                LastSection = Section;
                return ini.ReadValue(Section, Key);
            }
            catch (Exception ex)
            { Log.AddException(ex); }
            return "";
        }

        public static string ReadValue(string Section, string Key, string valueIfNull)
        {
            // A null or empty stored value both give valueIfNull. For example, a key saved as ""
            // returns the default.
            string v = ReadValue(Section, Key);
            if (string.IsNullOrEmpty(v))
                v = valueIfNull;
            return v;
        }
        public static string ReadMultiLineValue(string Section, string Key, string valueIfNull)
        {
            string v = ReadValue(Section, Key);
            if (string.IsNullOrEmpty(v))
                v = valueIfNull;
            // The default also passes through StringToNonPrintingChars, in the same way as a
            // stored value.
            return v.StringToNonPrintingChars();

        }

        public static string ReadMultiLineValue(string Section, string Key)
        {
            return ReadValue(Section, Key).StringToNonPrintingChars();
        }

        public static string ReadValue(string Key)
        {
            if (!UseConfig)
                return "";

            return ReadValue(Config.LastSection, Key);
        }

        public static string ReadEncryptedValue(string Section, string Key)
        {
            if (!UseConfig)
                return "";

            try
            {
                // This reverses WriteEncryptedValue, which applies StringFromNonPrintingChars
                // first and encodes second. Any failure in decode is logged and returns "".
                return PROCKI.decode(Config.ReadValue(Section, Key)).StringToNonPrintingChars();
            }
            catch (Exception ex)
            { Log.AddException(ex); return ""; }
        }

        public static string ReadEncryptedValue(string Key)
        {
            if (!UseConfig)
                return "";

            return ReadEncryptedValue(Config.LastSection, Key);
        }

        public static void WriteEncryptedValue(string Section, string Key, object Value)
        {
            if (!UseConfig)
                return;

            // Value is stringified before conversion, so numbers and other objects are stored in
            // their ToString form.
            Config.WriteValue(Section, Key, PROCKI.encode(Value.ToString().StringFromNonPrintingChars()));
        }

        public static void WriteEncryptedValue(string Key, object Value)
        {
            if (!UseConfig)
                return;

            Config.WriteEncryptedValue(Config.LastSection, Key, Value);
        }

        public static bool RemoveValue(string Section, string Key)
        {
            if (!UseConfig)
                return false;

            return ini.RemoveValue(Section, Key);
        }

        public static void WriteValue(string Section, string Key, object Value) 
        {
            if (!UseConfig)
                return;

            try
            {
                InitIni();
                LastSection = Section;
                ini.WriteValue(Section, Key, Value);
            }
            catch (Exception ex)
            { Log.AddException(ex); }
        }

        public static void WriteValue(string Key, object Value)
        {
            if (!UseConfig)
                return;

            // Uses whichever section the last read or write touched, which is "" before any
            // section has been used.
            Config.WriteValue(LastSection, Key, Value);
        }

        public static void WriteMultiLineValue(string Section, string Key, string Value) 
        {
            Config.WriteValue(Section, Key, Value.StringFromNonPrintingChars());
        }

        public static bool IsSectionExists(string Section)
        {
            // Returns false while ini has not yet been created by a read or write, whatever the
            // file contains.
            return ini!=null && ini.getSectionLine(Section)>-1;
        }

        public static void RenameKeyName(string Section, string oldKey, string newKey)
        {
            if (ini!=null)
            ini.RenameKeyName(Section, oldKey, newKey);
        }

        public static void RenameSectionName(string Section, string newSection)
        {
            if (ini != null)
            ini.RenameSectionName(Section, newSection);
        }

        public static string CloneSection(string oldSection, string newSection)
        {
            if (ini != null)
                return ini.CloneSection(oldSection, newSection);

            // When ini is null, no clone is made and the caller gets the original name back.
            return oldSection;
        }

        public static string CloneSectionToMachineName(string oldSection)
        {
            if (ini != null)
            {                
                // This gives the same prefixed name that AddMachineToSection produces for reads
                // and writes.
                string newSection = AddMachineToSection(oldSection);
                return ini.CloneSection(oldSection, newSection);
            }

            return oldSection;
        }

        public static string CloneSectionToMachineNameFromOtherMachineOrSection(string oldSection)
        {
            string nw = CloneSectionToMachineName(oldSection);
            // The names are compared case-insensitively. If the machine-name clone gave back the
            // original name, a second attempt clones from a section whose name contains the
            // machine name.
            if (nw.ToLower() == oldSection.ToLower() && ini !=null)
            {
                string newSection = Config.AddMachineToSection(oldSection);
                return ini.CloneSectionBySectionFragment(oldSection, newSection, System.Environment.MachineName);
            }

            return nw;
        }

        /// <summary>
        /// Applies only when INIT.useMultiUserConfig is set. With machine "PC1" and user "USR",
        /// "Main" becomes "PC1_USR_Main". "PC1_USR_Main" is returned unchanged because it already
        /// contains the prefix, so repeated calls don't stack prefixes.
        /// </summary>
        public static string AddMachineToSection(string v)
        {
            if (INIT.useMultiUserConfig)
            {
                string mux = Environment.MachineName+"_"+System.Environment.UserName;
                if (v.IndexOf(mux) < 0)
                {                    
                    return mux + "_" + v;
                }
            }

            return v;
        }

        public static string machine(string v)
        {
            return Config.AddMachineToSection(v);
        }
    }



    public static class Log
    {
        /// <summary>
        /// Null until Init_log succeeds. Log.Add sets it again before each write.
        /// </summary>
        private static string filename;

        public static string getLogFileName()
        {
            return filename;
        }

        public static bool UseLogs = true;

        public static void Init_log(string path)
        {
            try
            {
                Directory.CreateDirectory(path + "LOGS");
                // path is concatenated without a separator, so it must end with one. The file name
                // comes from PROCKI.DateToStr of the current time.
                filename = path + "LOGS\\" + PROCKI.DateToStr(DateTime.Now, false, "_") + ".log";
            }
            catch { }
        }

        public enum Event
        {
            INIT, LOAD, CLOSE, CLICK
        }

        /// <summary>
        /// Walks up the Parent chain recursively and joins the names with "-&gt;", outermost first.
        /// If t is not a Control, the cast on the next check throws and the result stays "null".
        /// </summary>
        private static string nazwa(object t)
        {
            string result = "null";
            try
            {
                if (t != null && t is Control)
                {
                    result = ((Control)t).Name;
                }

                if (((Control)t).Parent != null)
                    result = nazwa(((Control)t).Parent) + "->" + result;
            }
            catch { }

            return result;
        }

        public static void Add(object t, Log.Event e)
        {
            Log.Add("[" + nazwa(t) + "] - " + e.ToString());
        }

        public static void Add(object t, Log.Event e, DialogResult dr)
        {
            Log.Add("[" + nazwa(t) + "] - " + e.ToString()+ " Dialog result: "+dr.ToString());
        }

        public static void Add(string Message) 
        {
            if (!UseLogs)
                return;

            // An empty or null message is replaced by a marker, so a line is still written.
            if (string.IsNullOrEmpty(Message))
                Message = "[?NULL MESSAGE?]";

            try
            {
                // The path is recomputed on every call, so each entry goes to the file named for
                // the date at write time. If Init_log fails, the previous filename is used.
                Init_log(INIT.exePathB);
                StreamWriter tw;
                // The column header is written only when the file is new.
                if (!File.Exists(filename))
                {
                    tw = File.CreateText(filename);
                    tw.WriteLine(" DATE \t TIME \t MESSAGE");
                }
                else
                    tw = File.AppendText(filename);

                tw.WriteLine(PROCKI.DateToStr(DateTime.Now, false, "-") + " " + PROCKI.TimeToStr(DateTime.Now, ":") + "\t " + Message);
                // The file is opened and closed for each message, so nothing stays locked between
                // writes.
                tw.Close();
                tw.Dispose();
            }
            catch { }
        }

        public static void AddException(Exception ex)
        {
            // The fields are separated by tabs, and the extra line breaks leave blank space
            // between exception entries.
            Add("ERROR : [" + ex.Message + "] \t [" + ex.Source + "] \t [" + ex.StackTrace + "] \t [" + ex.TargetSite + "] \t [" + ex.InnerException + "]\n\r\n\r");
        }

        public static void ShowException(Exception ex)
        {
            Log.AddException(ex);
            // The exception is logged before the dialog is shown, so a record exists even if the
            // dialog fails.
            MessageBox.ShowError("Wystąpił nieoczekiwany błąd :" + ex.Message);
        }

        public static void AddException(Exception ex, Control where)
        {
            // where must not be null, because where.Name is read before the message is built.
            Add("[" + where.Name + "] ERROR : [" + ex.Message + "] \t [" + ex.Source + "] \t [" + ex.StackTrace + "] \t [" + ex.TargetSite + "] \t [" + ex.InnerException + "]\n\r\n\r");
        }

        public static void AddSysExc(Exception ex, bool shortmesage, bool willclose)
        {
            try
            {
                Log.AddException(ex);
                // The extra log line is added only when willclose is true. Errors raised while
                // logging are swallowed.
                if (willclose)
                {
                    Log.Add(" SYSTEM ZOSTANIE ZAMKNIĘTY !!!");
                }
            }
            catch { }
        }
    }



}
