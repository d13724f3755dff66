/*
 * Startup sets the names that INIT and ConnectionString use, then runs the Splash login.
 * OknoGlowne opens only when UserController reports a login, and INIT.UNLOAD runs either way once
 * the last window closes.
 */
using System;
using System.Windows.Forms;
using ADMIN;

namespace DRANOLIO
{
    static class Program
    {
        /// <summary>
        /// Start programu: splash z logowaniem, potem okno główne
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            INIT.splashHeader = "DRANOLIO";
            INIT.splashProgramName = "DRANOLIO";
            ConnectionString.defaultDBName = "DRANOLIO";
            Application.Run(new Splash(false));
            if (UserController.isLoggedIn)
                Application.Run(new OknoGlowne());
            INIT.UNLOAD();
        }
    }
}
