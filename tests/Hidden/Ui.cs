using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using Tests.DataNetR3Tests;
using Xunit;

namespace Tests.HiddenTests
{
    /// <summary>The program as Program.Main runs it (the main window tests' AppSession), for the hidden jobs.</summary>
    [CollectionDefinition("Hidden jobs", DisableParallelization = true)]
    public class HiddenJobsCollection : ICollectionFixture<HiddenJobsFixture> { }

    public sealed class HiddenJobsFixture : IDisposable
    {
        internal readonly AppSession App = new AppSession();
        public HiddenJobsFixture() { Ui.Parent = App.Main; }
        public void Dispose() { App.Dispose(); }

        /// <summary>Runs a test's body on the program's UI thread; what it throws is thrown here.</summary>
        internal void OnUi(Action body)
        {
            Exception error = null;
            App.Run(m => { try { body(); } catch (Exception x) { error = x; } return 0; });
            if (error != null) throw new Exception(App.Seen(), error);
        }
    }

    /// <summary>Calls into the main window and answers the dialogs its handlers open.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        static Exception Failure;

        /// <summary>The main window of the running program (the collection's session).</summary>
        public static DataNetFormParent Parent;

        public static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Any).Invoke(owner, args);
        }

        /// <summary>Runs a menu handler of the main window as the menu's Click would.</summary>
        public static void Click(string handler)
        {
            Call(Parent, handler, Parent, EventArgs.Empty);
        }

        /// <summary>
        /// Runs open() (which shows a modal dialog); each form that appears meanwhile is handed once to answer
        /// on the UI loop. Forms still open after the time allowed are closed, so a test never hangs.
        /// </summary>
        public static void Drive(Action open, Action<Form> answer, int seconds = 30)
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            DateTime end = DateTime.Now.AddSeconds(seconds);
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.Visible && seen.Add(f))
                    {
                        Form form = f;
                        form.BeginInvoke(new Action(() =>
                        {
                            try { answer(form); }
                            catch (Exception ex) { Failure = Failure ?? ex; if (form.Modal) form.Close(); }
                        }));
                    }
                    else if (DateTime.Now > end && f.Visible && f.Modal)
                        f.Close();
                }
            };
            Failure = null;
            timer.Start();
            try { open(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (Failure != null) throw new Exception("While answering a dialog", Failure);
        }

        /// <summary>Types a path into Mono's file dialog form and confirms it.</summary>
        public static bool AnswerFileDialog(Form form, string path)
        {
            if (!form.GetType().FullName.EndsWith("CommonDialog+DialogForm")) return false;
            object dialog = Get<object>(form, "owner");
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
            return true;
        }
    }
}
