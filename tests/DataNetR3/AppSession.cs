using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataNetR3;

namespace Tests.DataNetR3Tests
{
    /// <summary>
    /// The program's main window, made and shown as Program.Main makes it, on a UI thread of its own
    /// whose dialogs a script answers: each step waits for a form of its type to be on top and then acts
    /// on it; message boxes are counted and answered with Yes or OK.
    /// </summary>
    internal sealed class AppSession : IDisposable
    {
        internal DataNetFormParent Main;
        internal readonly List<string> MessageBoxes = new List<string>();
        /// <summary>The other modal forms that stood on top unanswered (a failing test says which).</summary>
        internal readonly List<string> Modals = new List<string>();
        private readonly Queue<KeyValuePair<string, Action<Form>>> Steps = new Queue<KeyValuePair<string, Action<Form>>>();
        private readonly Thread UI;
        private readonly ManualResetEvent Loaded = new ManualResetEvent(false);
        private Exception Error;
        /// <summary>Exceptions the UI thread left unhandled in the program's or a step's code, for the next Run to throw.</summary>
        private readonly List<Exception> Unhandled = new List<Exception>();
        private bool Exiting;
        /// <summary>When the main window was first shown (its Load has run).</summary>
        internal DateTime Started;

        internal AppSession()
        {
            UI = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                Form seen = null;
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                    if (top == null || top != seen) { seen = top; return; }   // act from the second tick on: Load has run
                    seen = null;
                    if (top.GetType().Name.Contains("MessageBox"))
                    {
                        var text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        MessageBoxes.Add(text == null ? top.Text : (string)text.GetValue(top));
                        Button yes = top.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes" || b.Text.Replace("&", "") == "OK");
                        if (yes != null) yes.PerformClick(); else top.Close();
                    }
                    else if (Steps.Count > 0 && Steps.Peek().Key == top.GetType().Name)
                    {
                        Action<Form> answer = Steps.Dequeue().Value;
                        top.BeginInvoke((MethodInvoker)(() => answer(top)));
                    }
                    else if (!Modals.Contains(top.GetType().Name))
                        Modals.Add(top.GetType().Name);
                };
                // Program.Main leaves the UI thread's unhandled exceptions to the framework (UnhandledExceptionMode.CatchException):
                // .NET shows its error dialog and the program goes on, while Mono, with no interactive user, writes the error
                // and exits the program (its "are you sure" answered, all later tests would find no window). The session goes
                // on as on .NET: an exception from the program's or a step's code fails the Run it came in, one from Mono's
                // window system alone (its double-buffered painting) is only written out. Exit keeps Mono's way.
                ThreadExceptionEventHandler unhandled = (s, e) =>
                {
                    Console.WriteLine(e.Exception);
                    if (Exiting)
                        Application.Exit();
                    else if (new StackTrace(e.Exception).GetFrames()?.Any(f => f.GetMethod()?.DeclaringType?.Assembly.GlobalAssemblyCache == false) == true)
                        lock (Unhandled) Unhandled.Add(e.Exception);
                };
                Application.ThreadException += unhandled;
                try
                {
                    Main = new DataNetFormParent();
                    Main.Shown += (s, e) => { Started = DateTime.Now; Loaded.Set(); };
                    timer.Start();
                    Application.Run(Main);
                }
                catch (Exception x) { Error = x; Loaded.Set(); }
                finally { timer.Stop(); Application.ThreadException -= unhandled; }
            });
            UI.SetApartmentState(ApartmentState.STA);
            UI.Start();
            if (!Loaded.WaitOne(120000) || Error != null)
                throw new Exception("The main window did not open", Error);
            // A start that failed part-way says so in a message box (answered above): the test of that program fails with it.
            string failed = MessageBoxes.ToArray().FirstOrDefault(m => m != null && m.StartsWith("ERROR DataNetFormParent_Load"));
            if (failed != null && Exit())
                throw new Exception(failed);
        }

        /// <summary>The next dialog of this type (by class name) gets this answer.</summary>
        /// <summary>The message boxes answered and the modal forms seen, for a failing test's message.</summary>
        internal string Seen()
        {
            return "messages: " + string.Join(" | ", MessageBoxes.ToArray()) + "; modal forms: " + string.Join(", ", Modals.ToArray());
        }

        internal AppSession Then(string formType, Action<Form> answer)
        {
            Steps.Enqueue(new KeyValuePair<string, Action<Form>>(formType, answer));
            return this;
        }

        /// <summary>Runs the job on the UI thread while the steps answer the dialogs it opens.</summary>
        internal T Run<T>(Func<DataNetFormParent, T> job)
        {
            // Mono makes the window's handle anew when ShowInTaskbar changes (minimized to the tray): wait for the new one.
            for (int i = 0; i < 100 && !Main.IsHandleCreated; i++)
                Thread.Sleep(50);
            IAsyncResult call = Main.BeginInvoke(job, Main);
            if (!call.AsyncWaitHandle.WaitOne(90000))
                throw new TimeoutException("UI steps left: " + string.Join(", ", Steps.Select(s => s.Key)) + "; messages: " + string.Join(" | ", MessageBoxes));
            T result = (T)Main.EndInvoke(call);
            lock (Unhandled)
                if (Unhandled.Count > 0)
                {
                    Exception first = Unhandled[0];
                    Unhandled.Clear();
                    throw new Exception("Unhandled on the UI thread: " + first.Message, first);
                }
            return result;
        }

        /// <summary>Calls a handler of the main window (a menu item's or button's Click) as the control would.</summary>
        internal void Click(string handler)
        {
            Run(m => typeof(DataNetFormParent).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { m, EventArgs.Empty }));
        }

        /// <summary>
        /// Right-clicks the control as a user does (Mono opens a context menu on the message a right button's release
        /// sends; a control without a menu of its own passes it to its parent) and clicks the item at the end of the
        /// path, each reached through the submenu before it. Every item on the way must show and be enabled.
        /// </summary>
        internal void RightClick(Control control, params string[] path)
        {
            Run(m =>
            {
                Point at = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
                object[] message = { Message.Create(control.Handle, 0x7B /* WM_CONTEXTMENU */, control.Handle, (IntPtr)(at.X | at.Y << 16)) };
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, message);
                Control owner = control;
                while (owner.ContextMenuStrip == null) owner = owner.Parent;
                ToolStripItemCollection items = owner.ContextMenuStrip.Items;
                try
                {
                    ToolStripMenuItem item = null;
                    foreach (string name in path)
                    {
                        if (item != null) { item.ShowDropDown(); items = item.DropDownItems; }
                        item = (ToolStripMenuItem)items[name];
                        string shown = string.Join(", ", items.OfType<ToolStripItem>().Where(i => i.Visible).Select(i => i.Name + (i.Enabled ? "" : " (disabled)")));
                        if (!item.Visible || !item.Enabled)
                        {
                            Steps.Clear();   // the dialogs the click was to open won't come
                            Xunit.Assert.Fail(name + " is not offered; the menu shows " + shown);
                        }
                    }
                    item.PerformClick();
                }
                finally { owner.ContextMenuStrip.Close(); }
                return 0;
            });
        }

        internal T Field<T>(string name)
        {
            return Run(m => (T)typeof(DataNetFormParent).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(m));
        }

        internal static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).First();
        }

        internal static void Click(Form form, string name) { Get<Button>(form, name).PerformClick(); }

        /// <summary>Pumps until the condition holds (or 20 s pass).</summary>
        internal static void WaitFor(Func<bool> condition)
        {
            for (var clock = Stopwatch.StartNew(); !condition() && clock.Elapsed.TotalSeconds < 20; Thread.Sleep(20))
                Application.DoEvents();
        }

        /// <summary>Closes the main window as File>Exit does and waits for the safe shutdown to end.</summary>
        internal bool Exit()
        {
            if (!UI.IsAlive)
                return true;
            Exiting = true;
            Main.BeginInvoke((MethodInvoker)(() => Main.Close()));
            return UI.Join(90000);
        }

        public void Dispose()
        {
            Exit();
        }
    }
}
