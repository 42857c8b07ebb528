using System;
using System.Threading;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>
    /// Runs the main window as the only instance of the program: a second start while the first
    /// one still runs shows a message and returns without opening its window.
    /// </summary>
    public static class SingleApplication
    {
        private static Mutex InstanceMutex;

        /// <summary>
        /// Runs the message loop of MainForm when no other instance holds the program's mutex.
        /// Returns false when another instance is running.
        /// </summary>
        public static bool Run(Form MainForm)
        {
            bool CreatedNew;
            InstanceMutex = new Mutex(true, "Local\\" + Application.ProductName + "." + typeof(SingleApplication).Assembly.GetName().Name, out CreatedNew);
            if (!CreatedNew)
            {
                MessageBox.Show(MainForm.Text + " is already running.", MainForm.Text);
                return false;
            }
            try
            {
                Application.Run(MainForm);
            }
            finally
            {
                InstanceMutex.ReleaseMutex();
            }
            return true;
        }
    }
}
