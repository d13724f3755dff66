/*
 * Stores and rebuilds the SQL Server connection settings. GetConnectionStringElements reads the
 * server, authentication flag, database, user and password from the SQL section of Config.
 * SetConnString writes the same five keys back. GenerateConnString turns any five values into a
 * connection string. GetConnString chains the read and the build, so every call reflects the
 * settings as they are currently saved.
 */
using System.Data.SqlClient;

namespace ADMIN
{
    /// <summary>
    /// Parametry połączenia z serwerem SQL przechowywane w konfiguracji (hasło zaszyfrowane)
    /// </summary>
    public static class ConnectionString
    {
        /// <summary>
        /// Public and writable. It is passed as the database default when settings are read, and it
        /// pre-fills the name on the attach form.
        /// </summary>
        public static string defaultDBName = "ADMIN";
        private const string Section = "SQL";

        public static void GetConnectionStringElements(out string serwer, out bool winAuth, out string baza, out string uzytkownik, out string haslo)
        {
            serwer = Config.ReadValue(Section, "Server", ".\\SQLEXPRESS");
            winAuth = Config.ReadBoolValue(Section, "WindowsAuthentication", true);
            baza = Config.ReadValue(Section, "Database", defaultDBName);
            uzytkownik = Config.ReadValue(Section, "User");
            haslo = Config.ReadEncryptedValue(Section, "Password");
        }

        public static void SetConnString(string serwer, bool winAuth, string baza, string uzytkownik, string haslo)
        {
            Config.WriteValue(Section, "Server", serwer);
            Config.WriteValue(Section, "WindowsAuthentication", winAuth);
            Config.WriteValue(Section, "Database", baza);
            Config.WriteValue(Section, "User", uzytkownik);
            Config.WriteEncryptedValue(Section, "Password", haslo);
        }

        /// <summary>
        /// Pusta nazwa bazy daje połączenie tylko z serwerem
        /// </summary>
        public static string GenerateConnString(string serwer, bool winAuth, string baza, string uzytkownik, string haslo)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.DataSource = serwer;
            if (!string.IsNullOrEmpty(baza))
                b.InitialCatalog = baza;
            // With winAuth true, server .\SQLEXPRESS and database ADMIN, the result is Data
            // Source=.\SQLEXPRESS;Initial Catalog=ADMIN;Integrated Security=True. User and
            // password are left out even if they are given.
            b.IntegratedSecurity = winAuth;
            if (!winAuth)
            {
                b.UserID = uzytkownik;
                b.Password = haslo;
            }
            return b.ConnectionString;
        }

        public static string GetConnString()
        {
            string serwer, baza, uzytkownik, haslo;
            bool winAuth;
            GetConnectionStringElements(out serwer, out winAuth, out baza, out uzytkownik, out haslo);
            return GenerateConnString(serwer, winAuth, baza, uzytkownik, haslo);
        }
    }
}
