/*
 * Wraps FtpWebRequest in a small FTP client. The constructor stores the server and connection
 * options, request builds one configured request per command, and execute runs it and returns the
 * whole response body as bytes, or null after a failure. Each public operation is a single execute
 * call, so every command opens and closes its own request and no session state is kept between
 * calls. After a false, null or empty result, callers read lastError for the reason.
 */
using System;
using System.IO;
using System.Net;

namespace ADMIN
{
    /// <summary>
    /// Operacje na serwerze FTP (FtpWebRequest). Każda operacja zeruje lastError, a błąd
    /// zapisuje w nim i w logu.
    /// </summary>
    public class FTP
    {
        public string lastError = "";
        private string server;
        private string port;
        private string user;
        private string pass;
        private bool anonymous;
        private bool passive;
        private bool binary;
        private bool keepAlive;

        public FTP(string ServerName, string Port, string UserName, string Pass, bool AnnonymousLogin, bool PassiveMode, bool BinaryMode, bool KeepAlive)
        {
            // Trailing slashes are removed here so that request can append exactly one slash
            // before the path.
            server = ServerName.TrimEnd('/');
            port = Port;
            user = UserName;
            pass = Pass;
            anonymous = AnnonymousLogin;
            passive = PassiveMode;
            binary = BinaryMode;
            keepAlive = KeepAlive;
        }

        private FtpWebRequest request(string path, string method)
        {
            // Port idzie za nazwę hosta, także gdy adres serwera zawiera katalog (ftp://host/pub)
            UriBuilder u = new UriBuilder(server);
            // A blank port keeps the port from the server address, or the scheme's default if it
            // has none. A non-numeric port makes int.Parse throw, and execute's catch turns that
            // into lastError.
            if (!PROCKI.textIsEmptyOrWhite(port))
                u.Port = int.Parse(port.Trim());
            u.Path = u.Path.TrimEnd('/') + "/" + PROCKI.removeBeginBackslashesAndSlashes(path);
            FtpWebRequest r = (FtpWebRequest)WebRequest.Create(u.Uri);
            r.Method = method;
            // With anonymous login set, the stored user and password are ignored.
            r.Credentials = anonymous ? new NetworkCredential("anonymous", "anonymous@") : new NetworkCredential(user, pass);
            r.UsePassive = passive;
            r.UseBinary = binary;
            r.KeepAlive = keepAlive; // Mono i tak kończy każde polecenie QUIT
            return r;
        }

        /// <summary>
        /// Wykonuje polecenie i zwraca treść odpowiedzi; null po błędzie
        /// </summary>
        private byte[] execute(string path, string method, byte[] upload, string renameTo)
        {
            lastError = "";
            try
            {
                FtpWebRequest r = request(path, method);
                if (renameTo != null)
                    r.RenameTo = renameTo;
                if (upload != null)
                {
                    // ContentLength is set before the request stream is opened. That stream is
                    // closed by its using block before GetResponse, so the whole upload is sent
                    // first.
                    r.ContentLength = upload.Length;
                    using (Stream s = r.GetRequestStream())
                        s.Write(upload, 0, upload.Length);
                }
                using (FtpWebResponse resp = (FtpWebResponse)r.GetResponse())
                using (Stream s = resp.GetResponseStream())
                using (MemoryStream m = new MemoryStream())
                {
                    // Commands that return no data (MKD, DELE, RNFR/RNTO) yield an empty array,
                    // not null. That is why every caller treats any non-null result as success.
                    s.CopyTo(m);
                    return m.ToArray();
                }
            }
            catch (Exception e)
            {
                // Mono wkleja odpowiedź serwera do komunikatu razem z CRLF i kropką;
                // czytelniejsza jest sama odpowiedź, np. "550 Not enough privileges."
                FtpWebResponse fr = e is WebException ? ((WebException)e).Response as FtpWebResponse : null;
                // The server's status line is preferred over the exception text. Non-FTP failures,
                // such as a bad port or URI, fall back to e.Message.
                lastError = fr != null && !String.IsNullOrEmpty(fr.StatusDescription) ? fr.StatusDescription.Trim() : e.Message;
                Log.AddException(e);
            }
            return null;
        }

        public bool doConnect(string dir)
        {
            // Success means the server answered, the login was accepted and the directory could be
            // listed.
            return execute(PROCKI.addSlash(dir), WebRequestMethods.Ftp.ListDirectory, null, null) != null;
        }

        /// <summary>
        /// Każde polecenie zamyka swoją odpowiedź, więc po rozłączeniu nie zostaje otwarte połączenie
        /// </summary>
        public bool doDisconnect()
        {
            // Nothing is closed here; only the previous error is cleared.
            lastError = "";
            return true;
        }

        public string[] directoryListSimple(string dir)
        {
            byte[] b = execute(PROCKI.addSlash(dir), WebRequestMethods.Ftp.ListDirectory, null, null);
            if (b == null)
                return new string[0];
            // The listing is decoded as UTF-8 and split on CRLF or LF, dropping empty lines. A
            // failed listing also returns an empty array, so only lastError tells it apart from an
            // empty directory.
            return System.Text.Encoding.UTF8.GetString(b).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool DirectoryExists(string dir)
        {
            return doConnect(dir);
        }

        public bool createDirectory(string dir)
        {
            return execute(dir, WebRequestMethods.Ftp.MakeDirectory, null, null) != null;
        }

        public bool deleteDirectory(string dir)
        {
            return execute(dir, WebRequestMethods.Ftp.RemoveDirectory, null, null) != null;
        }

        public bool deleteFile(string file)
        {
            return execute(file, WebRequestMethods.Ftp.DeleteFile, null, null) != null;
        }

        /// <summary>
        /// Nowa nazwa jest względna do katalogu, w którym leży plik
        /// </summary>
        public bool rename(string from, string to)
        {
            return execute(from, WebRequestMethods.Ftp.Rename, null, to) != null;
        }

        public bool uploadFileFromArray(string file, byte[] data)
        {
            return execute(file, WebRequestMethods.Ftp.UploadFile, data, null) != null;
        }

        public byte[] downloadFileToArray(string file)
        {
            // Returns null on failure, but an empty array for an empty file.
            return execute(file, WebRequestMethods.Ftp.DownloadFile, null, null);
        }
    }
}
