using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CFR;

namespace Tests.CFRTests
{
    /// <summary>
    /// A CFR database made from the shipped template (Current.sql) in a folder of its own, opened
    /// through CFRDataBase as DataNetFormParent opens it, on a UI thread whose dialogs a script answers:
    /// each step waits for a form of its type to be on top and then acts on it; message boxes are
    /// counted and closed.
    /// </summary>
    internal sealed class CfrSession : IDisposable
    {
        internal readonly string Folder = Path.Combine(Path.GetTempPath(), "cfr-" + Guid.NewGuid().ToString("N"));
        internal CFRDataBase Db;
        internal readonly List<string> MessageBoxes = new List<string>();
        internal readonly List<bool> TimedOut = new List<bool>();
        private readonly Queue<KeyValuePair<string, Action<Form>>> Steps = new Queue<KeyValuePair<string, Action<Form>>>();
        private static readonly object OneAtATime = new object();

        internal CfrSession(string sql = "")
        {
            Monitor.Enter(OneAtATime);
            Directory.CreateDirectory(Folder);
            Sqlite(Path.Combine(Folder, "Current.mdb"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Current.sql")) + sql);
        }

        internal static void Sqlite(string file, string sql)
        {
            var start = new ProcessStartInfo("sqlite3", "\"" + file + "\"") { UseShellExecute = false, RedirectStandardInput = true };
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(sql);
                process.StandardInput.Close();
                process.WaitForExit();
            }
        }

        /// <summary>The next dialog of this type (by class name) gets this answer.</summary>
        internal CfrSession Then(string formType, Action<Form> answer)
        {
            Steps.Enqueue(new KeyValuePair<string, Action<Form>>(formType, answer));
            return this;
        }

        internal CfrSession Login(string userId, string password)
        {
            return Then("LoginForm", f => { Set(f, "UserIDTextBox", userId); Set(f, "PasswordTextBox", password); Click(f, "FormOKButton"); });
        }

        /// <summary>New User on the login form, then the new user's id and password, each typed twice.</summary>
        internal CfrSession NewUser(string userId, string password)
        {
            return Then("LoginForm", f => Click(f, "NewUserButton")).Then("NewUserLoginForm", f =>
            {
                Set(f, "NewUserIDTextBox", userId);
                Set(f, "ConfirmUserIDTextBox", userId);
                Set(f, "NewPasswordTextBox", password);
                Set(f, "ConfirmPasswordTextBox", password);
                Click(f, "FormOKButton");
            });
        }

        internal static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static void Set(Form form, string name, string text) { Get<Control>(form, name).Text = text; }

        internal static void Click(Form form, string name) { Get<Button>(form, name).PerformClick(); }

        /// <summary>Runs the job on the UI thread (the CFRDataBase is made there, first) while the steps answer the dialogs.</summary>
        internal T Run<T>(Func<Form, T> job)
        {
            T result = default(T);
            Exception error = null;
            Start(() =>
            {
                var host = new Form { ShowInTaskbar = false, Text = "host" };
                host.Shown += (s, e) =>
                {
                    try
                    {
                        if (Db == null)
                        {
                            Db = new CFRDataBase(host, DataBaseApplications.ApplicationDataNet, SysInfo.OEMInfo.ZallanexDataSuiteSuite[0], t => TimedOut.Add(t));
                            Db.CFRDBPath = Folder + "\\";
                        }
                        result = job(host);
                    }
                    catch (Exception x) { error = x; }
                    finally { host.Close(); }
                };
                Application.Run(host);
            });
            if (error != null)
                throw new Exception("UI job failed", error);
            return result;
        }

        /// <summary>Runs start (a program's Main) on a UI thread of its own while the steps answer its forms.</summary>
        internal void Start(Action start)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                Form seen = null;
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !f.InvokeRequired);   // this thread's forms only
                    if (top == null || top != seen) { seen = top; return; }   // act from the second tick on: Load has run
                    seen = null;
                    if (top.GetType().Name.Contains("MessageBox"))
                    {
                        var text = top.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        MessageBoxes.Add(text == null ? top.Text : (string)text.GetValue(top));
                        Button yes = top.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                        if (yes != null) yes.PerformClick(); else top.Close();
                    }
                    else if (Steps.Count > 0 && Steps.Peek().Key == top.GetType().Name)
                    {
                        // Posted, so that a dialog the answer opens does not run inside this tick (Mono's timer would wait for it).
                        Action<Form> answer = Steps.Dequeue().Value;
                        top.BeginInvoke((MethodInvoker)(() => answer(top)));
                    }
                };
                timer.Start();
                try { start(); }
                catch (Exception x) { error = x; }
                finally { timer.Stop(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(90000))
                throw new TimeoutException("UI steps left: " + string.Join(", ", Steps.Select(s => s.Key)) + "; messages: " + string.Join(" | ", MessageBoxes) + "; on top: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
            if (error != null)
                throw new Exception("UI start failed", error);
        }

        /// <summary>Pumps the UI thread until the condition holds (or 20 s pass).</summary>
        internal static void WaitFor(Func<bool> condition)
        {
            for (var clock = Stopwatch.StartNew(); !condition() && clock.Elapsed.TotalSeconds < 20; Thread.Sleep(20))
                Application.DoEvents();
        }

        internal object Scalar(string sql)
        {
            using (var command = new OdbcCommand(sql, Db.DataBaseConnection))
                return command.ExecuteScalar();
        }

        /// <summary>The action names of the audit trail, as the audit-trail view lists them.</summary>
        internal List<string> AuditActions()
        {
            return Db.GetAuditTrail().Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["ActionName"]).ToList();
        }

        public void Dispose()
        {
            try
            {
                if (Db != null)
                {
                    // The inactivity timer outlives the database object; stop it as a log-off does.
                    typeof(CFRDataBase).GetMethod("EndInactivityCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Db, null);
                    Db.Close();
                    // The settings file keeps the database folder: give it back its default.
                    Db.CFRDBPath = CFRSettingsFile.AllUsersPath;
                    CFRSettingsFile.DatPassSettings.SaveSettings();
                }
                Directory.Delete(Folder, true);
            }
            finally { Monitor.Exit(OneAtATime); }
        }
    }
}
