/*
 * Keeps the logged-in user's data in static fields and moves it to and from the USERS table
 * through DB_PROCKI queries. LoginENC fills the fields, LogOut resets them, and SaveCurrentUser
 * writes them back through UpdateUser. AddNewUser, UpdateUser and DELETE_User record the current
 * login as the author of the change, or "SYSTEM" when nobody is logged in. Passwords are stored
 * and compared as the output of PROCKI.MD5String_Encryption, so Login hashes the typed text, while
 * LoginENC and the remembered-login path take the stored hash. Remembered logins are kept as
 * encrypted values in a per-machine Config section.
 */
using System;
using System.Windows.Forms;

namespace ADMIN
{
    public class UserController
    {
        /// <summary>
        /// Table name substituted into every SQL statement below, so changing it at runtime
        /// redirects all queries.
        /// </summary>
        public static string USERS_TABLE ="USERS";
        /// <summary>
        /// Base name of the Config section for remembered logins; it is passed through
        /// Config.machine before use.
        /// </summary>
        private const string Section = "USERS";
        #region dane aktywnego uzytkownika
        /// <summary>
        /// Fields of the active user, set by LoginENC and cleared by LogOut; userPassword holds the
        /// encrypted form, not the typed text.
        /// </summary>
        public static int userID;
        public static string userName;
        public static string userLogin;
        public static string userPassword;
        public static uprawnienia userAccessLevel;
        public static string userEmail;
        public static string userInfo;
        public static string userGuid;
        /// <summary>
        /// Set while SaveCurrentUser is writing and left true if the write fails.
        /// </summary>
        public static bool isDirty = false;
        public static bool isLoggedIn = false;
        public static bool autoLogin = false;


        #endregion
        #region SQL
        /// <summary>
        /// tworzy tabele uzytkownikow i ustawia default data
        /// </summary>
        public static bool Create_USERS_Table()
        {
            string SQLquery = @"USE [#DB#]
GO

/****** Object:  Table [dbo].[#USERS#]    Script Date: 11/15/2013 18:38:47 ******/
SET ANSI_NULLS ON
GO

SET QUOTED_IDENTIFIER ON
GO

CREATE TABLE [dbo].[#USERS#](
	[userID] [int] IDENTITY(1,1) NOT NULL,
	[userName] [nvarchar](50) NOT NULL,
	[userLogin] [nvarchar](50) NOT NULL,
	[userPassword] [nvarchar](50) NOT NULL,
	[userAccessLevel] [int] NOT NULL,
	[userEmail] [nvarchar](50) NULL,
	[userInfo] [nvarchar](500) NULL,
	[userGuid] [uniqueidentifier] NULL,
	[isDeleted] [bit] NOT NULL,
	[createdBy] [nvarchar](50) NULL,
	[createdOn] [datetime] NULL,
	[modifiedBy] [nvarchar](50) NULL,
	[modifiedOn] [datetime] NULL,
 CONSTRAINT [PK_#USERS#] PRIMARY KEY CLUSTERED 
(
	[userID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]

ALTER TABLE [dbo].[#USERS#] ADD  CONSTRAINT [DF_#USERS#_userGuid]  DEFAULT (newid()) FOR [userGuid]
GO

ALTER TABLE [dbo].[#USERS#] ADD  CONSTRAINT [DF_#USERS#_isDeleted]  DEFAULT ((0)) FOR [isDeleted]
GO

ALTER TABLE [dbo].[#USERS#] ADD  CONSTRAINT [DF_#USERS#_createdOn]  DEFAULT (getdate()) FOR [createdOn]
GO


";
                // Fills the table and database placeholders and drops the "GO" separator lines,
                // because GO is a batch separator for SQL tools and not a T-SQL statement the
                // server accepts.
                SQLquery = SQLquery.Replace("#USERS#", USERS_TABLE).Replace("#DB#", ConnectionString.defaultDBName).Replace("GO\r\n", "");
            string Conn = ConnectionString.GetConnString();
            DB_PROCKI NowyDB = new DB_PROCKI(SQLquery, Conn);
            object o = NowyDB.DB_ExecuteNonQuery();
            string error = NowyDB.lastError;
            NowyDB.Dispose();
            // Success needs both an empty lastError and a non-null, non-DBNull result from
            // DB_ExecuteNonQuery; the outcome is logged either way.
            if(error == "" && PROCKI.IsNotNull(o) && ! PROCKI.isDBNull(o))
            {
                Log.Add("Utworznono tabelę bazy danych " + USERS_TABLE);
                return true;
            }
            else
            {
                Log.Add("Nie utworznono tabeli bazy danych " + USERS_TABLE + "błąd\r\n" + error);
                return false;
            }
        }
        public static bool AddAdminToEmptyTable()
        {
            // Seeds the default administrator account; the password goes through AddNewUser, so it
            // is stored hashed.
            return AddNewUser("Administrator", "admin", "admin", (int)uprawnienia.Administrator, "", "");
        }
        public static bool AddNewUser(string uName, string uLogin, string uPass, int uAccessLevel, string uEmail, string uInfo)
        {
            bool Wynik = false;
            try
            {
                DB_PROCKI dbp;
                dbp = new DB_PROCKI(" INSERT INTO [dbo].["+ USERS_TABLE +"]\r\n" +
                                        @"           ([userName]
           ,[userLogin]
           ,[userPassword]
           ,[userAccessLevel]
           ,[userEmail]
           ,[userInfo]
           ,[createdBy]
)
     VALUES
           
           (@p1,@p2,@p3,@p4,@p5,@p6,@p7)");

                dbp.DB_Add_Param("p1", uName);
                dbp.DB_Add_Param("p2", uLogin);
                // The plain password is hashed here, so callers pass the typed text, unlike
                // UpdateUser, which takes an already encrypted value.
                dbp.DB_Add_Param("p3", PROCKI.MD5String_Encryption(uPass));
                dbp.DB_Add_Param("p4", uAccessLevel);
                dbp.DB_Add_Param("p5", uEmail);
                dbp.DB_Add_Param("p6", uInfo);
                string p7 = UserController.userLogin;
                // When nobody is logged in, for example while seeding the admin account, the row
                // is attributed to "SYSTEM".
                if (String.IsNullOrEmpty(p7)) { p7 = "SYSTEM"; }
                dbp.DB_Add_Param("p7", p7);
                dbp.DB_ExecuteNonQuery();
                // Success is judged only by lastError; thrown exceptions are logged and leave the
                // result false.
                if (String.IsNullOrEmpty(dbp.lastError)) Wynik = true;
                dbp.Dispose();
            }
            catch (Exception e) { Log.AddException(e); }
            return Wynik;
        }
        public static bool UpdateUser(int ID, string uName, string uLogin, string uPassENC, int uAccessLevel, string uEmail, string uInfo, bool isDeleted)
        {
            // Required fields are checked before any database work, and an empty encrypted
            // password is rejected, so callers must pass the existing hash when the password does
            // not change.
            if (ID < 0 || String.IsNullOrEmpty(uName) || String.IsNullOrEmpty(uLogin) || String.IsNullOrEmpty(uPassENC)) return false;
            bool Wynik = false;
            // An out-of-range level is stored as uprawnienia.NoAccess instead of failing the
            // update.
            if (uAccessLevel < 0 || uAccessLevel > GroupController.Length) uAccessLevel = (int)uprawnienia.NoAccess;
            try
            {
                DB_PROCKI dbp;
                // The UPDATE runs only when the ID and the login (compared case-insensitively)
                // belong to the same row, so this method never changes a login. When they don't
                // match, nothing is written but no error arises, and the method still returns
                // true.
                dbp = new DB_PROCKI(@"
IF EXISTS( SELECT  userID as uID FROM " + USERS_TABLE + @" WHERE LOWER(userLogin) = LOWER(@login) AND userID=@ID)
UPDATE [" + USERS_TABLE + @"]
   SET [userName] = @p1
      ,[userPassword] = @p2
      ,[userAccessLevel] = @p3
      ,[userEmail] = @p4
      ,[userInfo] = @p5
      ,[isDeleted] = @p6

      ,[modifiedBy] = @p7
      ,[modifiedOn] = GetDate()
 WHERE userID=@ID");
                dbp.DB_Add_Param("p1", uName);
                // uPassENC is written as given, without hashing.
                dbp.DB_Add_Param("p2", uPassENC);
                dbp.DB_Add_Param("p3", uAccessLevel);
                dbp.DB_Add_Param("p4", uEmail);
                dbp.DB_Add_Param("p5", uInfo);
                dbp.DB_Add_Param("p6", isDeleted);
                string p7 = UserController.userLogin;
                if (String.IsNullOrEmpty(p7)) { p7 = "SYSTEM"; }
                dbp.DB_Add_Param("p7", p7);

                dbp.DB_Add_Param("ID", ID);
                dbp.DB_Add_Param("login", uLogin);

                dbp.DB_ExecuteNonQuery();
                if (String.IsNullOrEmpty(dbp.lastError)) Wynik = true;
                dbp.Dispose();
            }
            catch (Exception e) { Log.AddException(e); }
            return Wynik;
        }
        #region usuwanie uzytkownika
        public static bool DELETE_User(int ID, bool isDeleted)
        {
            // IDs of zero or below are rejected without a query.
            if (ID <= 0) return false;
            bool Wynik = false;
            try
            {
                DB_PROCKI dbp;
                // Soft delete: only the isDeleted flag and the modification fields change, so
                // passing false restores the user. The count check turns an unknown ID into a
                // silent no-op.
                dbp = new DB_PROCKI(@"
if (SELECT count(userID) AS ile FROM " + USERS_TABLE + " WHERE (userID = @uID))=1 " +
@"
UPDATE [" + USERS_TABLE + @"]
   SET [isDeleted] = @p1
      ,[modifiedBy] = @p2
      ,[modifiedOn] = GetDate()
 WHERE userID=@uID");
                dbp.DB_Add_Param("p1", isDeleted);
                string p2 = UserController.userLogin;
                if (String.IsNullOrEmpty(p2)) { p2 = "SYSTEM"; }
                dbp.DB_Add_Param("p2", p2);

                dbp.DB_Add_Param("uID", ID);
                dbp.DB_ExecuteNonQuery();
                if (String.IsNullOrEmpty(dbp.lastError)) Wynik = true;
                dbp.Dispose();
            }
            catch (Exception e) { Log.AddException(e); }
            return Wynik;
        }
        #endregion

        #endregion SQL
        #region obsluga uzytkownikow
        public static bool SaveCurrentUser()
        {
            // Marks the state as unsaved first, so a failed write leaves isDirty true; isDeleted
            // is always sent as false.
            isDirty = true;
            bool saveFlag = UserController.UpdateUser(userID, userName, userLogin, userPassword, (int)userAccessLevel, userEmail, userInfo, false);
            if (saveFlag) isDirty = false;
            return saveFlag;
        }
        public static bool Login(string Login, string Password)
        {
            // Hashes the typed password and delegates; TryLogInRemembered calls LoginENC directly
            // because it already holds the stored hash.
            return LoginENC(Login, PROCKI.MD5String_Encryption(Password));
        }
        public static bool LoginENC(string Login, string EncryptedPassword)
        {
            DB_PROCKI dbp = null;
            bool Wynik = false;
            try
            {
                // Cleared first, so a failed attempt leaves the session marked logged out while
                // the previous user fields stay as they were.
                isLoggedIn = false;
                // The login is matched exactly here, unlike the case-insensitive comparisons in
                // UpdateUser and UserExist, and deleted users cannot log in.
                dbp = new DB_PROCKI(@"SELECT userID, userName, userLogin, userPassword, userAccessLevel, userEmail, userInfo, userGuid
FROM  " + USERS_TABLE + @"
WHERE (userLogin = @p1) AND (userPassword = @p2) AND (isDeleted = 0)");

                dbp.DB_Add_Param("p1", Login);
                dbp.DB_Add_Param("p2", EncryptedPassword);

                if (dbp.DB_READ())
                {
                    // Only the first returned row is read.
                    dbp.myReader.Read();
                    userID = (int)dbp.myReader[0];
                    userName = dbp.myReader[1].ToString();
                    userLogin = dbp.myReader[2].ToString();
                    userPassword = dbp.myReader[3].ToString();
                    int tmpInt = (int)uprawnienia.NoAccess;
                    // tmpInt is preset to NoAccess before PROCKI.setInt parses the stored level.
                    PROCKI.setInt(dbp.myReader[4].ToString(), ref tmpInt, true);
                    userAccessLevel = (uprawnienia)tmpInt;
                    userEmail = dbp.myReader[5].ToString();
                    userInfo = dbp.myReader[6].ToString();
                    userGuid = dbp.myReader[7].ToString();

                    isLoggedIn = true;
                    Wynik = true;
                }
            }
            catch (Exception e) { Log.AddException(e); Wynik = false; isLoggedIn = false; }
            // The reader wrapper is disposed on every path, including after an exception.
            if (dbp != null)
                dbp.Dispose();
            return Wynik;
        }
        public static void LogOut()
        {
            // userID becomes -1, a value UpdateUser rejects, so SaveCurrentUser fails after
            // logout.
            userID = -1;
            userName = "";
            userLogin = "";
            userPassword = "";
            userAccessLevel = uprawnienia.NoAccess;
            userEmail = "";
            userInfo = "";
            userGuid = "";
            isDirty = false;
            isLoggedIn = false;
        }
        public static bool UserExist(String login)
        {
            bool wynik = false;
            DB_PROCKI dbp;
            // Counts matching logins case-insensitively with deleted users included, so a
            // soft-deleted login still counts.
            dbp = new DB_PROCKI("SELECT count(userID) AS ile FROM " + USERS_TABLE + " WHERE (LOWER(userLogin) = LOWER(@login))");
            dbp.DB_Add_Param("login", login);
            object o = dbp.DB_ExecuteScalar();
            dbp.Dispose();
            if (PROCKI.IsNotNull(o) && Convert.ToInt32(o) > 0) wynik = true;
            return wynik;
        }
        #endregion obsluga uzytkownikow
        #region control user login
        /// <summary>
        /// zmiana hasla aktywnego uzytkownika
        /// </summary>
        /// <param name="newPass"></param>
        /// <param name="confirmPass"></param>
        public static bool changePassword(string uLogin, string oldPass, string newPass, string confirmPass)
        {
            // All four checks must pass: a non-empty new password, a matching confirmation, uLogin
            // equal to the active user, and the hashed old password equal to the stored hash.
            if (!String.IsNullOrEmpty(newPass) && newPass == confirmPass
                && UserController.userLogin == uLogin
                && PROCKI.MD5String_Encryption(oldPass) == UserController.userPassword)
            {
                string oldPassword = userPassword;
                userPassword = PROCKI.MD5String_Encryption(newPass);
                bool saved = SaveCurrentUser();
                if (!saved)
                {
                    // Restores the previous hash so memory stays in line with the database when
                    // the save fails.
                    userPassword = oldPassword;
                }
                return saved;
            }
            return false;
        }
        #endregion
        public static bool GetUserDataByID(int uID,
            out string uName, out string uLogin, out string uPassENC, out int uAccessLevel,
            out string uEmail, out string uInfo, out string uGuid, out bool isDeleted, 
            out string createdBy, out string createdOn, out string modifiedBy, out string modifiedOn)
        {
            DB_PROCKI dbp = null;
            bool Wynik = false;

            // Outputs are preset, so a missing row or an exception returns these defaults;
            // isDeleted defaults to true.
            uName = "";
            uLogin = "";
            uPassENC = "";
            uAccessLevel = (int)uprawnienia.NoAccess;
            uEmail = "";
            uInfo = "";
            uGuid = "";
            isDeleted = true;
            createdBy = "";
            createdOn = "";
            modifiedBy = "";
            modifiedOn = "";
            try
            {
                dbp = new DB_PROCKI(@"SELECT 
[userID],   [userName],  [userLogin],  [userPassword],  [userAccessLevel],
[userEmail],[userInfo],  [userGuid],   [isDeleted],

[createdBy],  [createdOn],  [modifiedBy],  [modifiedOn]

FROM  " + USERS_TABLE + @"
WHERE (userID= @p1)");

                dbp.DB_Add_Param("p1", uID);

                if (dbp.DB_READ())
                {
                    dbp.myReader.Read();
                    // Reassigning uID, which is passed by value, has no effect for the caller.
                    uID = (int)dbp.myReader[0];
                    uName = dbp.myReader[1].ToString();
                    uLogin = dbp.myReader[2].ToString();
                    uPassENC = dbp.myReader[3].ToString();
                    int tmpInt = (int)uprawnienia.NoAccess;
                    PROCKI.setInt(dbp.myReader[4].ToString(), ref tmpInt, true);
                    uAccessLevel = tmpInt;
                    uEmail = dbp.myReader[5].ToString();
                    uInfo = dbp.myReader[6].ToString();
                    uGuid = dbp.myReader[7].ToString();
                    PROCKI.setBool(dbp.myReader[8].ToString(), ref isDeleted, true);

                    createdBy = dbp.myReader[9].ToString();
                    // Dates are returned as text via ToString, and a NULL column gives an empty
                    // string.
                    createdOn = dbp.myReader[10].ToString();
                    modifiedBy = dbp.myReader[11].ToString();
                    modifiedOn = dbp.myReader[12].ToString();

                    Wynik = true;
                }
            }
            catch (Exception e) { Log.AddException(e); Wynik = false; }
            if (dbp != null)
                dbp.Dispose();
            return Wynik;
        }


        #region sprawdzenie uprawnien
        public static bool haveAcces(uprawnienia upraw)
        {
            // Passes when the current level's number is at or below the requested one; for
            // example, a current level of 2 passes a check for 3 but fails a check for 1.
            if ((int)userAccessLevel <= (int)upraw)return true;
            else return false;
        }
        public static bool isAdmin()
        {
            if (userAccessLevel == uprawnienia.Administrator) return true;
            else return false;
        }
        public static bool isGuest()
        {
            if (userAccessLevel == uprawnienia.Guest) return true;
            else return false;
        }
        public static bool noAccess()
        {
            if (userAccessLevel == uprawnienia.NoAccess) return true;
            else return false;
        }
        #endregion
        #region obsluga autologin
        public static void RememberUserLogin()
        {
            // Values go to a per-machine section built from Section, and WriteConfig then persists
            // them; the stored password is the hash held in userPassword.
            string SEKCJA = Config.machine(Section);
            Config.WriteEncryptedValue(SEKCJA, "AutoLogon", "True");
            Config.WriteEncryptedValue(SEKCJA, "UserLogin", UserController.userLogin);
            Config.WriteEncryptedValue(SEKCJA, "UserPass", UserController.userPassword);
            UserController.autoLogin = true;
            Config.WriteConfig();
        }

        public static bool TryLogInRemembered()
        {
            bool autologin = false;
            string SEKCJA = Config.machine(Section);
            PROCKI.setBool(Config.ReadEncryptedValue(SEKCJA, "AutoLogon"), ref  autologin, true);
            if (autologin)
            {
                // The current session is cleared before the stored credentials are tried.
                UserController.LogOut();
                string ul = Config.ReadEncryptedValue(SEKCJA, "UserLogin");
                string up = Config.ReadEncryptedValue(SEKCJA, "UserPass");
                if (UserController.LoginENC(ul, up))
                {
                    return true;
                }
                else
                {
                    UserController.LogOut();
                    // A remembered login that no longer works is removed, so later starts don't
                    // retry it.
                    UserController.ClearRemembered();
                    return false;
                }
            }
            return false;
        }
        public static void ClearRemembered()
        {
            // Removes the three keys and persists the change; the autoLogin field is left
            // unchanged.
            string SEKCJA = Config.machine(Section);
            Config.RemoveValue(SEKCJA, "AutoLogon");
            Config.RemoveValue(SEKCJA, "UserLogin");
            Config.RemoveValue(SEKCJA, "UserPass");
            Config.WriteConfig();
        }
        #endregion


    }
}
