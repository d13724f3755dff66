/*
 * Sends e-mail through System.Net.Mail with SMTP settings held in static fields and stored in
 * Config under the "SMTP" section. INIT or loadCFG fills the fields, using defaults for host, port
 * 587, SSL and HTML. setParameters replaces the fields and saves them at once, and saveCFG writes
 * the user name and password through the encrypted Config calls. The full-parameter SendMessage
 * and SendMessageA do the sending. The shorter overloads take the missing arguments from the
 * static fields and, for a file path, first wrap an existing file in an Attachment. Every send
 * returns true on success or false after an exception, with the reason in lastError.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
/*----------------*/
namespace ADMIN
{
    public class SMTP
    {
        /*************************/
        private const string Section = "SMTP";

        /// <summary>
        /// Settings used by the short overloads; they stay empty until INIT, loadCFG or
        /// setParameters runs, and the atachments array is not saved by saveCFG.
        /// </summary>
        public static string Host;
        public static int Port;
        public static string UserName;
        public static string Password;
        public static string BODY;

        public static bool SSL;
        public static bool IsHTML;
        /*********************/
        public static string FromEmail;
        public static string FromDisplayName;
        public static string ToEmail;
        public static string Subject;
        /******ATTACHMENTS*******/
        public static Attachment[] atachments;
        /// <summary>
        /// Path of a file that SendMessageA attaches when it gets null or an empty array and the
        /// file exists; unlike atachments, it is stored in the config.
        /// </summary>
        public static string AttachmentFileToSend;

        /*o ostatnim bledzie*/
        public static string lastError = "";
        /*slijajacy blad*/
        private static void LogException(Exception ex)
        {
            // Only failure paths write lastError, and a later successful send does not clear it,
            // so read it only after a false result.
            Log.AddException(ex);
            // The reason of a failed send (e.g. a refused connection) is in the inner exception.
            lastError = ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message;
        }
        /**************************/


        //#####################################################


        /*wysyla wybrana wiadomosc*/
        public static bool SendMessage(
                        string Host,
                        int Port,
                        string UserName,
                        string Password,
                        string BODY,
                        bool SSL,
                        bool IsHTML,
                        string FromEmail,
                        string FromDisplayName,
                        string ToEmail,
                        string Subject)
        {
            // Any exception, from an empty or malformed address in the MailAddress constructor to
            // a refused connection or login in Send, ends in the catch and gives false.
            try
            {
                SmtpClient client = new SmtpClient();
                client.Host = Host;
                client.Port = Port;
                client.EnableSsl = SSL;
                // Credentials are set even when UserName and Password are empty.
                client.Credentials = new NetworkCredential(UserName, Password);
                MailMessage mailMessage = new MailMessage(
                    new MailAddress(FromEmail, FromDisplayName),
                    new MailAddress(ToEmail));
                mailMessage.Subject = Subject;
                mailMessage.Body = BODY;
                mailMessage.IsBodyHtml = IsHTML;
                // The inner finally disposes the message and the client whether Send succeeds or
                // throws; a throw still reaches the outer catch.
                try
                {
                    client.Send(mailMessage);
                }
                finally
                {
                    mailMessage.Dispose();
                    client.Dispose();
                }
                return true;
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return false;
        }

        /*wysyla wybrana wiadomosc A - ATTACHMENTEM !!!*/
        public static bool SendMessageA(
                        string Host,
                        int Port,
                        string UserName,
                        string Password,
                        string BODY,
                        bool SSL,
                        bool IsHTML,
                        string FromEmail,
                        string FromDisplayName,
                        string ToEmail,
                        string Subject,
                        Attachment[] atachments)
        {
            try
            {
                SmtpClient client = new SmtpClient();
                client.Host = Host;
                client.Port = Port;
                client.EnableSsl = SSL;
                client.Credentials = new NetworkCredential(UserName, Password);
                MailMessage mailMessage = new MailMessage(
                    new MailAddress(FromEmail, FromDisplayName),
                    new MailAddress(ToEmail));
                mailMessage.Subject = Subject;
                mailMessage.Body = BODY;
                //ZALACZNIKI
                if (atachments == null || atachments.Length < 1)
                {
                    // This assigns the parameter, not the static field of the same name. Without
                    // attachments from the caller, it becomes a one-element array built from
                    // AttachmentFileToSend, or stays null when that file is missing; File.Exists
                    // returns false, not an exception, for a null or empty path.
                    atachments = null;
                    if (File.Exists(AttachmentFileToSend))
                    {
                        atachments = new Attachment[1];
                        atachments[0] = new Attachment(AttachmentFileToSend);
                    }
                }
                    // Null entries are skipped, so an array with gaps still sends the rest.
                    if (atachments != null && atachments.Length != 0)
                    {
                        foreach (var a in atachments)
                        {
                            if (a != null)
                            {
                                mailMessage.Attachments.Add(a);
                            }
                        }
                    }

                mailMessage.IsBodyHtml = IsHTML;
                try
                {
                    client.Send(mailMessage);
                }
                finally
                {
                    // After the send, sent or not, every attachment is disposed, which releases the
                    // files they were opened from, and so are the message and the client.
                    // Attachments passed in by the caller are disposed too, so the caller cannot
                    // reuse them. Cleanup errors are swallowed so they cannot turn a sent message
                    // into a false result.
                    try
                    {
                        if (mailMessage.Attachments != null)
                        {
                            foreach (var a in mailMessage.Attachments)
                            {
                                a.Dispose();
                            }
                        }
                        mailMessage.Dispose();
                        client.Dispose();
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (atachments != null)
                        {
                            foreach (var a in atachments)
                            {
                                a.Dispose();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // true is returned once Send has returned, whatever happens during cleanup.
                return true;
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return false;
        }
        /// <summary>
        /// Wraps AttachmentFile in an Attachment only when the file exists; otherwise it passes
        /// null, and the array overload falls back to AttachmentFileToSend. Example: AttachmentFile
        /// names a missing file and AttachmentFileToSend an existing one, so the stored file is
        /// sent instead.
        /// </summary>
        public static bool SendMessageA(
                        string Host,
                        int Port,
                        string UserName,
                        string Password,
                        string BODY,
                        bool SSL,
                        bool IsHTML,
                        string FromEmail,
                        string FromDisplayName,
                        string ToEmail,
                        string Subject,
                        string AttachmentFile)
        {
            try
            {
                Attachment[] atachments = null;
                if (File.Exists(AttachmentFile))
                {
                    atachments = new Attachment[1];
                    atachments[0] = new Attachment(AttachmentFile);
                }
                return SendMessageA(
                                Host,
                        Port,
                        UserName,
                        Password,
                        BODY,
                        SSL,
                        IsHTML,
                        FromEmail,
                        FromDisplayName,
                        ToEmail,
                        Subject,
                        atachments);
            }
            catch (Exception e)
            {
                // Catches a failure to open the file in the Attachment constructor; failures
                // during the send are already caught in the array overload.
                LogException(e);
            }
            return false;
        }
        /*********************************************/
        /*PRZECIAZENIE ZMIENNYCH DO METOD POWYZEJ*/
        public static bool SendMessage()
        {
            // Needs the static fields filled first: a null Host or FromEmail makes the send throw
            // inside, which returns false.
            return SendMessage(
                    Host,
                    Port,
                    UserName,
                    Password,
                    BODY,
                    SSL,
                    IsHTML,
                    FromEmail,
                    FromDisplayName,
                    ToEmail,
                    Subject);
        }

        public static bool SendMessageA()
        {
            // The send disposes what the static atachments array holds, so the array must be
            // filled again before another call; if it is left null or empty, AttachmentFileToSend
            // is attached instead when it exists.
            return SendMessageA(
                    Host,
                    Port,
                    UserName,
                    Password,
                    BODY,
                    SSL,
                    IsHTML,
                    FromEmail,
                    FromDisplayName,
                    ToEmail,
                    Subject,
                    atachments);
        }

        public static bool SendMessage(string ToEmail, string Subject, string BODY, bool IsHTML)
        {
            // Server, login and sender come from the static fields; the caller gives only the
            // recipient, subject, body and format.
            return SendMessage(
                  Host,
                  Port,
                  UserName,
                  Password,
                  BODY,
                  SSL,
                  IsHTML,
                  FromEmail,
                  FromDisplayName,
                  ToEmail,
                  Subject);
        }
        public static bool SendMessageA(string ToEmail, string Subject, string BODY, bool IsHTML, Attachment[] atachments)
        {
            // Same split as above, with the caller's attachments, which the send disposes.
            return SendMessageA(
                Host,
                Port,
                UserName,
                Password,
                BODY,
                SSL,
                IsHTML,
                FromEmail,
                FromDisplayName,
                ToEmail,
                Subject,
                atachments);
        }

        public static bool SendMessageA(string ToEmail, string Subject, string BODY, bool IsHTML, string AttachmentFile)
        {
            // Same as the file-path overload above, but with the stored server, login and sender
            // settings.
            try
            {
                Attachment[] atachments = null;
                if (File.Exists(AttachmentFile))
                {
                    atachments = new Attachment[1];
                    atachments[0] = new Attachment(AttachmentFile);
                }
                return SendMessageA(
                 Host,
                        Port,
                        UserName,
                        Password,
                        BODY,
                        SSL,
                        IsHTML,
                        FromEmail,
                        FromDisplayName,
                        ToEmail,
                        Subject,
                        atachments);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return false;
        }
        /*maszyna do ustawiania zmiennych*/
        public static void setParameters(
                        string _Host,
                        int _Port,
                        string _UserName,
                        string _Password,
                        string _BODY,
                        bool _SSL,
                        bool _IsHTML,
                        string _FromEmail,
                        string _FromDisplayName,
                        string _ToEmail,
                        string _Subject,
                        string _AttachmentFileToSend)
        {
            // atachments is not touched here; saveCFG runs at once, so every call rewrites the
            // whole section.
            Host = _Host;
            Port = _Port;
            UserName = _UserName;
            Password = _Password;
            BODY = _BODY;
            SSL = _SSL;
            IsHTML = _IsHTML;
            FromEmail = _FromEmail;
            FromDisplayName = _FromDisplayName;
            ToEmail = _ToEmail;
            Subject = _Subject;
            AttachmentFileToSend = _AttachmentFileToSend;
            saveCFG(); //AUTOMATYCZNIE ZAPISUJE KONFIGURACJE
        }

        public static void saveCFG()
        {
            // Uses the fixed "SMTP" section.
            saveCFG(Section);
        }
        public static void saveCFG(string section)
        {
            // Values go under the key that Config.machine returns for the section, the credentials
            // through the encrypted writer and BODY through the multi-line writer; WriteConfig is
            // called once, after all of them are written.
            string st = Config.machine(section);
            Config.WriteValue(st, "Host", Host);
            Config.WriteValue(st, "Port", Port);
            Config.WriteEncryptedValue(st, "UserName", UserName);
            Config.WriteEncryptedValue(st, "Password", Password);
            Config.WriteMultiLineValue(st, "BODY", BODY);
            Config.WriteValue(st, "SSL", SSL);
            Config.WriteValue(st, "IsHTML", IsHTML);
            Config.WriteValue(st, "FromEmail", FromEmail);
            Config.WriteValue(st, "FromDisplayName", FromDisplayName);
            Config.WriteValue(st, "ToEmail", ToEmail);
            Config.WriteValue(st, "Subject", Subject);
            Config.WriteValue(st, "AttachmentFileToSend", AttachmentFileToSend);
            Config.WriteConfig();
        }
        public static void INIT()
        {
            // Only loads the stored settings from the "SMTP" section.
            loadCFG();
        }
        public static void loadCFG()
        {
            loadCFG(Section);
        }
        public static void loadCFG(string section)
        {
            // Missing keys fall back to the given defaults for host, port, SSL and IsHTML; the
            // other fields take whatever the Config readers return without a default.
            string st = Config.machine(section);
            Host = Config.ReadValue(st, "Host", "smtp.gmail.com");
            Port = Config.ReadIntValue(st, "Port", 587);
            UserName = Config.ReadEncryptedValue(st, "UserName");
            Password = Config.ReadEncryptedValue(st, "Password");
            BODY = Config.ReadMultiLineValue(st, "BODY");
            SSL = Config.ReadBoolValue(st, "SSL", true);
            IsHTML = Config.ReadBoolValue(st, "IsHTML", true);
            FromEmail = Config.ReadValue(st, "FromEmail");
            FromDisplayName = Config.ReadValue(st, "FromDisplayName");
            ToEmail = Config.ReadValue(st, "ToEmail");
            Subject = Config.ReadValue(st, "Subject");
            AttachmentFileToSend = Config.ReadValue(st, "AttachmentFileToSend");
        }
    }


}
