using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;

namespace Tests.HiddenTests
{
    /// <summary>The main window (built once, as Program.Main builds it) and a way to answer the dialogs its handlers open.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        static DataNetFormParent parent;

        public static DataNetFormParent Parent
        {
            get
            {
                if (parent == null)
                {
                    parent = new DataNetFormParent();
                    DataNetR3.SettingsFile.ParentForm = parent;
                }
                return parent;
            }
        }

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
                        form.BeginInvoke(new Action(() => answer(form)));
                    }
                    else if (DateTime.Now > end && f.Visible && f.Modal)
                        f.Close();
                }
            };
            timer.Start();
            try { open(); }
            finally { timer.Stop(); timer.Dispose(); }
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
