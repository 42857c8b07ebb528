using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Devices;

namespace IxtaVex.Forms
{
    /// <summary>
    /// A window that shows debug lines of a device module; lines may come from any thread.
    /// </summary>
    public class DebugView : Form
    {
        private readonly TextBox OutputTextBox = new TextBox();

        public DebugView(string Title, string Name)
        {
            this.Text = Title + " - " + Name;
            this.Name = Name;
            ClientSize = new Size(600, 400);
            OutputTextBox.Multiline = true;
            OutputTextBox.ReadOnly = true;
            OutputTextBox.ScrollBars = ScrollBars.Both;
            OutputTextBox.WordWrap = false;
            OutputTextBox.Dock = DockStyle.Fill;
            Controls.Add(OutputTextBox);
        }

        public void Write(string Str, bool NewLine)
        {
            WriteLine(Str, NewLine, false);
        }

        public void WriteLine(string Str, bool NewLine)
        {
            WriteLine(Str, NewLine, false);
        }

        public void WriteLine(string Str, GenericDevice DeviceInfo)
        {
            WriteLine((DeviceInfo == null ? "" : DeviceInfo.SerialNumber + ": ") + Str, true, false);
        }

        /// <summary>
        /// Appends the text, with a time stamp in front when WithTime is set and a line break after
        /// it when NewLine is set.
        /// </summary>
        public void WriteLine(string Str, bool NewLine, bool WithTime)
        {
            string Text = (WithTime ? DateTime.Now.ToString("HH:mm:ss.fff ") : "") + Str + (NewLine ? Environment.NewLine : "");
            if (IsDisposed)
                return;
            if (InvokeRequired && IsHandleCreated)
                BeginInvoke(new MethodInvoker(delegate { OutputTextBox.AppendText(Text); }));
            else
                OutputTextBox.AppendText(Text);
        }
    }
}
