/*
 * Holds the autosetup file currently assigned by path and ID, and counts as active only while a
 * file path is set. Assign resets all state before copying the new file info. RunCheck asks the
 * user to confirm on the form's UI thread unless that prompt has been suppressed. ReportProgress
 * passes each device status to a registered callback and flags the first success for each serial
 * number since the last reset. For reports to go anywhere, AssignReportProgressDelegate must be
 * called before them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxtaVex.Properties;
using System.Windows.Forms;
using DataNetR3.Controls;
using IxtaVex.Devices;

namespace IxtaVex.Settings
{
    public class Autosetup
    {
        private ReportAutosetupProgressDelegate reportAutosetupProgress;

        private CheckedMessageBox checkedMessageBox = new CheckedMessageBox();

        private string _file;
        public string File
        {
            get
            {
                return _file;
            }
            set
            {
                // Every assignment, including the null set by Initialize, re-initializes the
                // prompt state.
                _file = value;
                checkedMessageBox.Initialize();
            }
        }

        public Production.SetupFileID ID { get; set;}

        public bool Active
        {
            get
            {
                // Only File counts here, so an ID without a file leaves autosetup inactive.
                return File != null;
            }
        }

        public bool RunAfterSetup
        {
            get
            {
                return checkedMessageBox.RunAfterSetup;
            }
        }

        public void Initialize()
        {
            File = null;
            ID = null;
            // After this, a device that succeeds again is reported as new.
            SNs.Clear();
        }

        public void Assign(Production.AutosetupFileInfo autosetupFileInfo)
        {
            Initialize();
            // Any exception is swallowed, so File and ID keep whatever was set before it. For
            // example, a null argument leaves both null.
            try
            {
                File = autosetupFileInfo.FileName;
                ID = autosetupFileInfo.ID;
            }
            catch
            {
            }
        }

        public bool RunCheck(Form parent)
        {
            bool returnValue = true;
            // Once the prompt is suppressed, the method returns true without showing a dialog.
            if (!checkedMessageBox.DontPromptAgain)
            {
                // Invoke runs the delegate synchronously on the form's thread, so returnValue is
                // set before the return. Only Cancel gives false.
                parent.Invoke(new MethodInvoker(
                    delegate
                    {
                        if (checkedMessageBox.ShowDialog(parent) == DialogResult.Cancel)
                        {
                            returnValue = false;
                        }
                    }
                ));
            }
            return returnValue;
        }

        private List<UInt32> SNs = new List<UInt32>();

        public void ReportProgress(GenericDevice deviceInfo, StatusEnum status)
        {
            // Without a callback the report is dropped and the serial number is not recorded.
            if (reportAutosetupProgress != null)
            {
                Boolean newDevice = false;
                // For example, serial 1001 reporting SUCCESS gives true the first time and false
                // afterwards. FAILED or PROCESSING never records the serial.
                if (status == StatusEnum.SUCCESS &&
                    !SNs.Contains(deviceInfo.SerialNumber))
                {
                    newDevice = true;
                    SNs.Add(deviceInfo.SerialNumber);
                }


                reportAutosetupProgress(deviceInfo, status, newDevice);
            }
        }

        public void AssignReportProgressDelegate (ReportAutosetupProgressDelegate reportAutosetupProgress)
        {
            this.reportAutosetupProgress = reportAutosetupProgress;
        }

        public Boolean CompatibleWith (GenericDevice deviceInfo)
        {
            // The device's ID must be non-null, because its Equals is the one called.
            if (deviceInfo.ID.Equals (ID))
            {
                return true;
            }
            return false;
        }

        public Boolean IsActive (GenericDevice deviceInfo)
        {
            return Active && CompatibleWith(deviceInfo);
        }

        public static String GetText (StatusEnum status)
        {
            switch(status)
            {
                case StatusEnum.SUCCESS:
                    return SettingsFile.BaseSettings.GetString ("MSG1518");
                case StatusEnum.FAILED:
                    return SettingsFile.BaseSettings.GetString ("MSG411");
                case StatusEnum.PROCESSING:
                    return SettingsFile.BaseSettings.GetString("MSG1891");
            }
            // Status values outside the three cases give an empty string.
            return String.Empty;
        }


        public enum StatusEnum
        {
            PROCESSING = 0x00,
            FAILED = 0x01,
            SUCCESS = 0x02
        }
    }
}
