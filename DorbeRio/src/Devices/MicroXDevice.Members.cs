using System.Windows.Forms;
using IxtaVex.Devices;
using DorbeRio.OpCodes;
using DorbeRio.Forms.Common.Setup;
using SettingsFile = DorbeRio.Settings.SettingsFile;

namespace DorbeRio.Devices
{
    /// <summary>Told when a calibration sent to the device was read back (success: it matches).</summary>
    public delegate void OnDeviceCalibratedDelegate(GenericDevice device, bool success);

    public abstract partial class MicroXDevice
    {
        /// <summary>Takes the devices off the autosetup queue (processAutosetupQueue); started by the first one queued.</summary>
        static System.Threading.Thread autosetupQueueThread;

        // The same firmware features under the name part of the devices use.
        public bool SupportsYuvalV1 { get { return SupportsMivaraV1; } }
        public bool SupportsYuvalV2 { get { return SupportsMivaraV2; } }

        /// <summary>
        /// Opens the initial setup wizard: a setup file applied with the serial number typed in, or
        /// the manual setup dialog. On OK the setup file chosen is handed back in setupPath and kept
        /// as the last template.
        /// </summary>
        protected DialogResult StartInitialSetupWizard(ref string setupPath)
        {
            // A logger the autosetup file fits is handed to the autosetup queue instead.
            if (SettingsFile.BaseSettings.AutosetupCheck.IsActive(this))
            {
                lock (autosetupQueue)
                {
                    autosetupQueue.Enqueue(this);
                    if (autosetupQueueThread == null)
                    {
                        autosetupQueueThread = new System.Threading.Thread(processAutosetupQueue) { IsBackground = true, Name = "Autosetup Queue" };
                        autosetupQueueThread.Start();
                    }
                }
                return DialogResult.None;
            }
            // The wizard is a window of the program's own thread; a caller on another thread waits for it there.
            if (ParentForm != null && ParentForm.InvokeRequired)
            {
                string path = setupPath;
                DialogResult shown = (DialogResult)ParentForm.Invoke(new System.Func<DialogResult>(() => StartInitialSetupWizard(ref path)));
                setupPath = path;
                return shown;
            }
            using (InitialSetup wizard = new InitialSetup(this))
            {
                wizard.ManualSetup = OpenSetupDialog;
                wizard.SerialNumber = SerialNumber;
                DialogResult result = wizard.ShowDialog(ParentForm);
                if (result == DialogResult.OK && !string.IsNullOrEmpty(wizard.setupFilePath))
                {
                    setupPath = wizard.setupFilePath;
                    SettingsFile.DorbeRioSettings.LastTemplateSetupFile = setupPath;
                }
                return result;
            }
        }

        /// <summary>Marks a time stamp on the next sample; families without the command answer MethodNotAvailable.</summary>
        public virtual APIResult MarkTimeStamp(OpCodeInvokerArgs args)
        {
            if (OpCodes.MarkTimeStamp == null)
                return APIResult.MethodNotAvailable;
            OpCodes.MarkTimeStamp.Run();
            return APIResult.Success;
        }

        /// <summary>Sends the staged memory size (OpCodes.SetMemorySize); no reply is awaited.</summary>
        public virtual APIResult SetMemorySize(OpCodeInvokerArgs args)
        {
            OpCodes.SetMemorySize.Run();
            return APIResult.Success;
        }
    }
}
