using System;
using ADMIN;

namespace DRANOLIO.Tests
{
    /// <summary>
    /// Databases on the SQL Server stand-in that tests/run starts (TEST_SQL_PORT, TEST_SQL_PASSWORD).
    /// </summary>
    public static class Db
    {
        public static string Server { get { return "127.0.0.1," + (Environment.GetEnvironmentVariable("TEST_SQL_PORT") ?? "14330"); } }
        public static string Password { get { return Environment.GetEnvironmentVariable("TEST_SQL_PASSWORD") ?? "Test!Haslo1"; } }

        /// <summary>
        /// A fresh program folder whose Config.ini points at a new empty database; returns its name.
        /// </summary>
        public static string NewDatabase()
        {
            string folder = Ui.NewProgramFolder();
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var db = new DB_PROCKI("CREATE DATABASE [" + name + "] ON PRIMARY (NAME = N'" + name + "', FILENAME = N'" + folder + "/" + name + ".mdf')",
                ConnectionString.GenerateConnString(Server, false, "", "sa", Password));
            db.DB_ExecuteNonQuery();
            db.Dispose();
            if (db.lastError != "") throw new Exception(db.lastError);
            ConnectionString.SetConnString(Server, false, name, "sa", Password);
            Config.WriteConfig();
            return name;
        }

        /// <summary>A new database with the USERS table and its first administrator (admin/admin).</summary>
        public static string NewDatabaseWithAdmin()
        {
            string name = NewDatabase();
            ConnectionString.defaultDBName = name;
            if (!UserController.Create_USERS_Table() || !UserController.AddAdminToEmptyTable())
                throw new Exception("USERS");
            return name;
        }
    }
}
