/*
 * Runs FTP_Test, SMTP and HTTP against servers on 127.0.0.1. The FTP and SMTP servers' ports and
 * folders come from environment variables read through Env, and the HTTP server is an HttpListener
 * started by Serve for one request. The asserts check the FTP form's log, the messages delivered
 * to the Maildir, Config.ini and the program's log file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ADMIN;
using Xunit;

namespace DRANOLIO.Tests
{
    /// <summary>
    /// FTP, SMTP and HTTP against real servers on 127.0.0.1: pyftpdlib (tests/ftpserver.py) and
    /// aiosmtpd, started by tests/run (TEST_FTP_PORT, TEST_FTP_ROOT, TEST_SMTP_PORT, TEST_MAILDIR),
    /// and an HttpListener started here.
    /// </summary>
    public class NetworkTests
    {
        /// <summary>
        /// A missing variable fails the test with its name, instead of letting the test run against
        /// no server.
        /// </summary>
        private static string Env(string name)
        {
            string v = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(v), name + " is not set (run bash tests/run)");
            return v;
        }

        /// <summary>
        /// Gives "" when nothing has been logged yet and the log file does not exist.
        /// </summary>
        private static string ReadLog()
        {
            return File.Exists(Log.getLogFileName()) ? File.ReadAllText(Log.getLogFileName()) : "";
        }

        /// <summary>Opens FTP_Test as the main window does and returns its log when OK is enabled.</summary>
        private static string RunFtpTest(string user, string pass, bool anonymous)
        {
            Ui.NewProgramFolder();
            string text = null;
            // FTP_Test runs as a main window under Application.Run rather than ShowDialog. A timer
            // polls the OK button and closes the form when it is enabled or after 90 s; on timeout
            // text stays null and the assert below fails.
            Ui.Sta(() =>
            {
                var form = new FTP_Test("127.0.0.1", Env("TEST_FTP_PORT"), user, pass, anonymous, true, true, true);
                DateTime end = DateTime.Now.AddSeconds(90);
                var t = new System.Windows.Forms.Timer { Interval = 100 };
                t.Tick += (s, e) =>
                {
                    bool done = Ui.Get<Button>(form, "myButtonOK").Enabled;
                    if (!done && DateTime.Now < end) return;
                    t.Stop();
                    if (done) text = Ui.Get<TextBox>(form, "LogBox").Text;
                    form.Close();
                };
                t.Start();
                Application.Run(form);
                t.Dispose();
            });
            Assert.True(text != null, "FTP_Test did not finish");
            return text;
        }

        [Fact]
        public void FtpTestWithWriteRightsEndsEveryLineWithOkAndLeavesTheFolderClean()
        {
            string log = RunFtpTest("jan", "haslo", false);
            // Lines that start with a tab and contain " ... " are the single FTP operations; all
            // nine must end in " OK".
            string[] ops = log.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)
                .Where(l => l.StartsWith("\t") && l.Contains(" ... ")).ToArray();
            Assert.Equal(9, ops.Length);
            Assert.All(ops, l => Assert.EndsWith(" OK", l));
            Assert.Contains("1 - OK", log);
            Assert.Contains("2 - OK", log);
            Assert.Contains("Test zakończony powodzeniem !!!", log);
            // An empty root shows that the test removed everything it created on the server.
            Assert.Empty(Directory.GetFileSystemEntries(Env("TEST_FTP_ROOT")));
        }

        [Fact]
        public void FtpTestWithReadOnlyRightsReportsEachRefusedOperation()
        {
            // Anonymous is ticked over a user with write rights: the server must see anonymous,
            // which may only read.
            string log = RunFtpTest("jan", "haslo", true);
            Assert.Contains("1 - OK", log);
            Assert.Contains("\tTworzenie katalogu ... \t BŁĄD 550 Not enough privileges.", log);
            Assert.Contains("\tUsunięcie katalogu ... \t BŁĄD 550", log);
            // Eight operations are refused with 550.
            Assert.Equal(8, Regex.Matches(log, "BŁĄD 550 ").Count);
            Assert.Contains("2 - BŁĘDY", log);
            Assert.DoesNotContain("powodzeniem", log);
            Assert.Empty(Directory.GetFileSystemEntries(Env("TEST_FTP_ROOT")));
        }

        [Fact]
        public void FtpTestWithAWrongPasswordFailsInStepOne()
        {
            string log = RunFtpTest("jan", "zle-haslo", false);
            Assert.Contains("BŁĄD !!! nie połączono ...", log);
            Assert.Contains("Test zakończony niepowodzeniem", log);
            Assert.DoesNotContain("2 - Sprawdzam", log);
            // The server's 530 answer to the wrong password reaches the program's log.
            Assert.Contains("530", ReadLog());
        }

        /// <summary>The Maildir message whose Subject is the given one, with its base64 parts decoded.</summary>
        private static string[] Delivered(string subject, out string message)
        {
            // Single fails unless exactly one delivered file carries the subject, which is why
            // tests add a random id to their subjects.
            string file = Directory.GetFiles(Path.Combine(Env("TEST_MAILDIR"), "new"))
                .Single(f => File.ReadAllText(f).Contains("Subject: " + subject));
            message = File.ReadAllText(file);
            // Each base64 part is found by its header line, the further header lines up to the
            // blank line are skipped, and the encoded block is captured, line breaks included.
            // Each block is decoded as UTF-8, body first, then attachment, in message order.
            return Regex.Matches(message, @"base64\r?\n(?:[^\r\n]+\r?\n)*\r?\n([A-Za-z0-9+/=\r\n]+)")
                .Cast<Match>().Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value))).ToArray();
        }

        [Fact]
        public void MailSettingsSurviveAFreshReadAndMessagesArriveWithTheirAttachment()
        {
            string dir = Ui.NewProgramFolder();
            string saved = Path.Combine(dir, "zapisany.txt"), given = Path.Combine(dir, "raport.txt");
            File.WriteAllText(saved, "załącznik z ustawień");
            // 5000 extra characters make the attachment's base64 span many lines, which the
            // capture in Delivered must join.
            File.WriteAllText(given, "raport\r\nzażółć gęślą jaźń\r\n" + new string('x', 5000));
            string body = "Dzień dobry,\r\n\tw załączniku raport.";
            SMTP.setParameters("127.0.0.1", int.Parse(Env("TEST_SMTP_PORT")), "skrzynka-jan", "Tajne#Haslo1", body,
                false, false, "nadawca@example.com", "DRANOLIO", "odbiorca@example.com", "Raport", saved);
            string ini = File.ReadAllText(Path.Combine(dir, "Config.ini"));
            // The mailbox user and password are stored encrypted, so neither appears in
            // Config.ini.
            Assert.DoesNotContain("skrzynka-jan", ini);
            Assert.DoesNotContain("Tajne#Haslo1", ini);

            // Every SMTP field is set to a value unlike the saved one before loadCFG, so each
            // match below proves that field was read from the file.
            SMTP.Host = SMTP.UserName = SMTP.Password = SMTP.BODY = SMTP.FromEmail = SMTP.FromDisplayName = SMTP.ToEmail = SMTP.Subject = SMTP.AttachmentFileToSend = null;
            SMTP.Port = 0;
            SMTP.SSL = SMTP.IsHTML = true;
            Config.Load_config(true, false, true);
            SMTP.loadCFG();
            Assert.Equal(new object[] { "127.0.0.1", int.Parse(Env("TEST_SMTP_PORT")), "skrzynka-jan", "Tajne#Haslo1", body, false, false,
                    "nadawca@example.com", "DRANOLIO", "odbiorca@example.com", "Raport", saved },
                new object[] { SMTP.Host, SMTP.Port, SMTP.UserName, SMTP.Password, SMTP.BODY, SMTP.SSL, SMTP.IsHTML,
                    SMTP.FromEmail, SMTP.FromDisplayName, SMTP.ToEmail, SMTP.Subject, SMTP.AttachmentFileToSend });

            string id = Guid.NewGuid().ToString("N").Substring(0, 8), message;
            Assert.True(SMTP.SendMessageA("odbiorca@example.com", "Raport " + id, body, false, given), SMTP.lastError);
            string[] parts = Delivered("Raport " + id, out message);
            Assert.Contains("To: odbiorca@example.com", message);
            Assert.Contains("filename=raport.txt", message);
            Assert.Equal(new[] { body, File.ReadAllText(given) }, parts);

            // no file given: the saved AttachmentFileToSend goes instead
            Assert.True(SMTP.SendMessageA("odbiorca@example.com", "Brak " + id, body, false, Path.Combine(dir, "brak.txt")), SMTP.lastError);
            Assert.Equal(new[] { body, "załącznik z ustawień" }, Delivered("Brak " + id, out message));

            // lastError is cleared so that the next check sees only the new error.
            SMTP.lastError = "";
            Assert.False(SMTP.SendMessage("nie adres", "Zły " + id, body, false));
            Assert.Contains("e-mail address", SMTP.lastError);
            // Nothing listens on port 1, so the send fails with a refused connection.
            SMTP.Port = 1;
            Assert.False(SMTP.SendMessage("odbiorca@example.com", "Port " + id, body, false));
            Assert.Contains("refused", SMTP.lastError);
            // a send that fails lets go of the attachment's file too
            Assert.False(SMTP.SendMessageA("odbiorca@example.com", "Port " + id, body, false, given));
            // Writing to the file after the failed send checks that the send did not leave it
            // open.
            File.WriteAllText(given, "nowy raport");
        }

        /// <summary>Serves one request: echoes method and body, or 404 for /brak.</summary>
        private static string Serve(Func<string, string> call, out string seen)
        {
            int port;
            // Binding to port 0 lets the system pick a free port, which is read and released for
            // the HttpListener.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            string got = null;
            // Serves one request, records the method, path, content type and body separated by
            // spaces, and answers 404 for /brak and 200 otherwise.
            var server = new Thread(() =>
            {
                HttpListenerContext c;
                // When no request comes, closing the listener ends GetContext with this exception.
                try { c = http.GetContext(); } catch (HttpListenerException) { return; } // closed unused
                using (var r = new StreamReader(c.Request.InputStream))
                    got = c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " " + c.Request.ContentType + " " + r.ReadToEnd();
                byte[] b = Encoding.UTF8.GetBytes("odpowiedź na " + c.Request.HttpMethod);
                c.Response.StatusCode = c.Request.Url.AbsolutePath == "/brak" ? 404 : 200;
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            });
            server.Start();
            try
            {
                string result = call("127.0.0.1:" + port);
                // seen is read only after the thread has ended, so its write is complete;
                // http.Close in finally stops a thread still waiting.
                Assert.True(server.Join(10000));
                seen = got;
                return result;
            }
            finally { http.Close(); }
        }

        [Fact]
        public void HttpGetAndPostReturnTheBodyAndFailuresAreLogged()
        {
            Ui.NewProgramFolder();
            string seen;
            // GET is given an address without a scheme and still reaches the server; a GET sends
            // no content type or body, hence the two trailing spaces.
            Assert.Equal("odpowiedź na GET", Serve(a => HTTP.GET(a + "/dane"), out seen));
            Assert.Equal("GET /dane  ", seen);
            // POST sends its data as form-urlencoded, unchanged.
            Assert.Equal("odpowiedź na POST", Serve(a => HTTP.POST("http://" + a + "/zapis", "imie=J%C3%B3zef&id=7"), out seen));
            Assert.Equal("POST /zapis application/x-www-form-urlencoded imie=J%C3%B3zef&id=7", seen);

            // An HTTP error gives "" and the exception's message is written to the program's log.
            Assert.Equal("", Serve(a => HTTP.GET(a + "/brak"), out seen));
            Assert.Contains("ERROR : [The remote server returned an error: (404) Not Found.]", ReadLog());
        }

        [Fact]
        public void CheckHttpUrlAddsTheSchemeOnlyWhereItIsMissing()
        {
            Assert.Equal("http://example.com", HTTP.CHECK_HTTP_URL("example.com"));
            Assert.Equal("http://example.com", HTTP.CHECK_HTTP_URL("://example.com"));
            Assert.Equal("https://x", HTTP.CHECK_HTTP_URL("https://x"));
            // Empty and whitespace-only input comes back unchanged.
            Assert.Equal("", HTTP.CHECK_HTTP_URL(""));
            Assert.Equal("  ", HTTP.CHECK_HTTP_URL("  "));
        }
    }
}
