/*
 * Holds program-wide startup settings as static fields and runs the start and shutdown sequence.
 * INITIALIZE opens the log in the program folder, loads the configuration and sets up SMTP before
 * it writes the start entry. UNLOAD saves the configuration, disposes the printer, clears the SQL
 * connection pools and logs the end. Exit always runs UNLOAD first, then ends the process either
 * at once or through the message loop.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using ADMIN.PRINT;

namespace ADMIN
{
    /// <summary>
    /// Ustawienia startowe programu oraz jego inicjalizacja i zamknięcie
    /// </summary>
    public static class INIT
    {
        public static string exePath = Application.StartupPath;
        /// <summary>
        /// Startup folder with a trailing backslash, so file names can be appended directly; the
        /// log is initialised with it.
        /// </summary>
        public static string exePathB = exePath + "\\";

        #region splash
        public static int stepsSpeed = 30;
        public static int WaitAfterRun = 3;
        public static int MaxSteps = 4;
        public static string splashHeader = "Program";
        public static string splashProgramName = "Program";
        public static string splashCopyright = "(c)'2015 A.B.";
        public static string splashAdditionalInfo = "";
        #endregion

        public static bool preventMultiRuns = false;
        public static bool UseDB = true;
        public static bool DBCheckAuthority = true;
        public static bool AllowRememberMe = true;
        public static bool useMultiUserConfig = true;
        public static string downloadDBurl = "https://www.microsoft.com/sql-server/sql-server-downloads";

        public static void INITIALIZE()
        {
            Log.Init_log(exePathB);
            Config.Load_config(true, false, true);
            SMTP.INIT();
            Log.Add("START " + splashProgramName);
        }

        /// <summary>
        /// Sprawdza połączenie z serwerem i bazą danych z bieżących ustawień
        /// </summary>
        public static bool CheckDBConnection()
        {
            // Returns true only when the scalar query recorded no error and gave back a value that
            // is neither null nor DBNull.
            DB_PROCKI db = new DB_PROCKI("Select GetDate()", ConnectionString.GetConnString());
            object o = db.DB_ExecuteScalar();
            db.Dispose();
            return db.lastError == "" && !PROCKI.isDBNull(o);
        }

        public static void UNLOAD()
        {
            Config.WriteConfig();
            printer.Dispose();
            SqlConnection.ClearAllPools();
            Log.Add("KONIEC " + splashProgramName);
        }

        /// <summary>
        /// Kończy program; natychmiast - bez powrotu do kodu wywołującego
        /// </summary>
        public static void Exit(bool natychmiast)
        {
            UNLOAD();
            // Environment.Exit ends the process here, so Application.Exit below runs only when
            // natychmiast is false, and in that case control returns to the caller.
            if (natychmiast)
                Environment.Exit(0);
            Application.Exit();
        }
    }
}
