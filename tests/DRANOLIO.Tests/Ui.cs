using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ADMIN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRANOLIO.Tests
{
    /// <summary>
    /// Test helpers: a UI thread, private members of forms, answers to modal windows and a fresh
    /// program folder (Config.ini, LOGS) for each test.
    /// </summary>
    public static class Ui
    {
        /// <summary>Runs the action on a new STA thread, as a WinForms program runs.</summary>
        public static void Sta(Action a)
        {
            Exception err = null;
            var t = new Thread(() => { try { a(); } catch (Exception e) { err = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (err != null) throw new Exception(err.Message, err);
        }

        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>The message the form's errorProvider1 shows beside a text box.</summary>
        public static string Error(Form f, string box)
        {
            return Get<ErrorProvider>(f, "errorProvider1").GetError(Get<TextBox>(f, box));
        }

        /// <summary>Text of a message box or the title of another modal window.</summary>
        public static string TextOf(Form f)
        {
            if (f.GetType().Name == "MessageBoxForm")
                return Get<string>(f, "msgbox_text");
            return f.Text;
        }

        /// <summary>
        /// Answers modal windows as they open: each handler gets the next window whose text
        /// (message or title) contains its key. Every window answered is recorded in Seen.
        /// </summary>
        public class Answers : IDisposable
        {
            public readonly List<string> Seen = new List<string>();
            private readonly List<KeyValuePair<string, Action<Form>>> handlers = new List<KeyValuePair<string, Action<Form>>>();
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            private readonly HashSet<Form> done = new HashSet<Form>();

            public Answers()
            {
                timer.Tick += Tick;
                timer.Start();
            }

            public Answers On(string key, Action<Form> act)
            {
                handlers.Add(new KeyValuePair<string, Action<Form>>(key, act));
                return this;
            }

            public Answers On(string key, DialogResult result)
            {
                return On(key, f => f.DialogResult = result);
            }

            private void Tick(object sender, EventArgs e)
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || done.Contains(f)) continue;
                    string text = TextOf(f);
                    int i = handlers.FindIndex(x => text.Contains(x.Key));
                    if (i < 0) continue;
                    var h = handlers[i];
                    handlers.RemoveAt(i);
                    done.Add(f);
                    Seen.Add(text);
                    h.Value(f);
                    return;
                }
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>A new program folder: Config.ini and LOGS go there, with a plain INI.</summary>
        public static string NewProgramFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dranolio-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            INIT.exePath = dir;
            INIT.exePathB = dir + Path.DirectorySeparatorChar;
            Config.Load_config(true, false, true);
            return dir;
        }
    }
}
