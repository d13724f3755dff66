/*
 * Wraps one SqlCommand on its own SqlConnection so callers can run a single query without handling
 * exceptions. Each execute method opens the connection if needed, clears lastError and runs the
 * command. On any exception it records the message, logs it and returns null, false or an empty
 * DataSet instead. The connection stays open between calls, and the reader from DB_READ stays open
 * until Dispose, which the caller must call. CHECK_DB uses it to look up a table name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ADMIN
{
    /// <summary>
    /// Jedno polecenie SQL na własnym połączeniu. Błąd nie jest rzucany: trafia do lastError
    /// ("" po sukcesie) i do logu.
    /// </summary>
    public class DB_PROCKI : IDisposable
    {
        public SqlDataReader myReader;
        public string lastError = "";
        private SqlConnection conn;
        private SqlCommand cmd;

        public DB_PROCKI(string SQL) : this(SQL, ConnectionString.GetConnString())
        {
        }

        public DB_PROCKI(string SQL, string Conn)
        {
            conn = new SqlConnection(Conn);
            cmd = new SqlCommand(SQL, conn);
        }

        public void DB_Add_Param(string name, object value)
        {
            // The @ is added here, so callers pass p1 for @p1. A null value is sent as DBNull.
            cmd.Parameters.AddWithValue("@" + name, value ?? DBNull.Value);
        }

        private void Open()
        {
            lastError = "";
            if (conn.State != ConnectionState.Open)
                conn.Open();
        }

        private void Error(Exception e)
        {
            // Mono's SqlException.Message repeats the server's messages; they are taken from Errors
            SqlException se = e as SqlException;
            // Server errors that carry the same text collapse into one line, and different
            // messages are joined by CRLF.
            lastError = se == null ? e.Message : String.Join("\r\n", se.Errors.Cast<SqlError>().Select(x => x.Message).Distinct().ToArray());
            Log.AddException(e);
        }

        public object DB_ExecuteNonQuery()
        {
            try
            {
                Open();
                // Returns the boxed number of affected rows. Null means the command failed.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e) { Error(e); }
            return null;
        }

        public object DB_ExecuteScalar()
        {
            try
            {
                Open();
                return cmd.ExecuteScalar();
            }
            catch (Exception e) { Error(e); }
            return null;
        }

        /// <summary>
        /// Otwiera myReader; true gdy zapytanie zwróciło wiersze
        /// </summary>
        public bool DB_READ()
        {
            try
            {
                Open();
                myReader = cmd.ExecuteReader();
                return myReader.HasRows;
            }
            catch (Exception e) { Error(e); }
            return false;
        }

        public DataSet DB_Dataset()
        {
            DataSet ds = new DataSet();
            try
            {
                Open();
                new SqlDataAdapter(cmd).Fill(ds);
            }
            catch (Exception e) { Error(e); }
            // Never null, so callers must check lastError to tell an empty result from a failure.
            return ds;
        }

        public void Dispose()
        {
            if (myReader != null)
                myReader.Close();
            cmd.Dispose();
            conn.Dispose();
        }
    }

    public static class CHECK_DB
    {
        public static bool IS_TABLE_EXISTS(string table)
        {
            DB_PROCKI db = new DB_PROCKI("select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME = @p1", ConnectionString.GetConnString());
            db.DB_Add_Param("p1", table);
            object o = db.DB_ExecuteScalar();
            db.Dispose();
            // A failed query leaves o null. The count matches TABLE_NAME in any schema, so a table
            // with the same name in another schema also counts.
            return !PROCKI.isDBNull(o) && Convert.ToInt32(o) > 0;
        }
    }
}
