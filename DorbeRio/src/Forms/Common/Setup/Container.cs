using System;
using System.Drawing;
using System.Windows.Forms;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup
{
    /// <summary>
    /// The body of the setup form: the setup pages in a tab control and the buttons that write the
    /// setup (and optionally run the logger), save or load a setup file, or close the form. The
    /// wrapper that built the pages applies them (GenericSetup.Setup).
    /// </summary>
    public class Container : UserControl
    {
        public readonly Common.TabControl SetupTabControl;
        public readonly Button SetupBtn;
        public readonly Button SetupAndRunBtn;
        public readonly Button CloseBtn;
        public readonly Button SaveBtn;
        public readonly Button LoadBtn;

        private readonly GenericSetup wrapper;
        private readonly MicroXDevice deviceInfo;

        public Container(GenericSetup wrapper, MicroXDevice deviceInfo)
        {
            this.wrapper = wrapper;
            this.deviceInfo = deviceInfo;
            this.Name = "SetupContainer";
            this.Dock = DockStyle.Fill;

            SetupTabControl = new Common.TabControl();
            SetupTabControl.Name = "SetupTabControl";
            SetupTabControl.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Name = "ButtonsPanel";
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 36;
            buttons.Padding = new Padding(4);

            CloseBtn = NewButton("CloseBtn", "Close");
            CloseBtn.DialogResult = DialogResult.Cancel;
            SetupAndRunBtn = NewButton("SetupAndRunBtn", "Setup && Run");
            SetupBtn = NewButton("SetupBtn", "Setup");
            LoadBtn = NewButton("LoadBtn", "Load...");
            SaveBtn = NewButton("SaveBtn", "Save...");
            buttons.Controls.AddRange(new Control[] { CloseBtn, SetupAndRunBtn, SetupBtn, LoadBtn, SaveBtn });

            SetupBtn.Click += delegate { ApplySetup(false); };
            SetupAndRunBtn.Click += delegate { ApplySetup(true); };
            SaveBtn.Click += delegate { SaveSetupFile(); };
            LoadBtn.Click += delegate { LoadSetupFile(); };

            Controls.Add(SetupTabControl);
            Controls.Add(buttons);
        }

        private static Button NewButton(string name, string text)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Size = new Size(96, 26);
            return button;
        }

        /// <summary>Setup and run is offered only while no delayed start (timer, push to run) is chosen.</summary>
        public void EnableSetupAndRun(bool Enable)
        {
            SetupAndRunBtn.Enabled = Enable;
        }

        /// <summary>
        /// Checks every page; the first page with an invalid entry is shown and nothing is written.
        /// Otherwise the pages are written to the logger and the form closes.
        /// </summary>
        public bool ApplySetup(bool RunDevice)
        {
            if (!SetupTabControl.ValidateContent())
                return false;
            wrapper.ApplySetup(RunDevice);
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
            return true;
        }

        /// <summary>Saves the logger's setup to a setup file.</summary>
        public void SaveSetupFile()
        {
            deviceInfo.SaveDeviceConfiguration();
        }

        /// <summary>Writes a setup file to the logger; the form closes since its pages no longer show the logger's setup.</summary>
        public void LoadSetupFile()
        {
            deviceInfo.LoadDeviceConfiguration();
            Form form = FindForm();
            if (form != null)
                form.Close();
        }
    }
}
