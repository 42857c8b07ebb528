/*
 * Base for one test in a tester. Subclasses supply the text, whether the user must confirm, the
 * test method and the details. TestItem runs testMethod and routes YES to the (object, EventArgs)
 * OnOKButtonPressed and NO to userValidationTimedOut. Write builds a line-per-entry details log.
 * Custom serialization stores the result, setup path, resolution, minimum battery voltage and
 * details; entries missing on load fall back to default instances.
 */
using System;

using System.Threading;
using System.Runtime.Serialization;

using DorbeRio;
using DorbeRio.Settings;
using DorbeRio.Devices;
using DorbeRio.Definitions.General;
using DorbeRio.Sensors.Types;
using DorbeRio.Forms.Common.Test;

using IxtaVex.Devices;

namespace DorbeRio.Testers.Generic
{
    [Serializable]
    public abstract class TestTemplate : ISerializable
    {
        protected const int TIMEOUT = 30000;

        public abstract string Text
        {
            get;
        }

        public ResultEnum Passed
        {
            get;
            protected set;
        }

        public abstract bool RequiresUserInterference
        {
            get;
        }

        public string setupFilePath
        {
            get;
            protected set;
        }

        protected Tester parentTester
        {
            get;
            set;
        }

        /// <summary>
        /// Read live from the parent tester's dialog, so it needs parentTester; a deserialized
        /// template uses savedResolution instead.
        /// </summary>
        protected float resolution
        {
            get
            {
                return parentTester.AutoSetupAndTestDlg.Resolution;
                
            }
        }

        protected float minBatteryVoltage
        {
            get
            {
                return parentTester.AutoSetupAndTestDlg.MinBatteryVoltage;
            }
        }

        /// <summary>
        /// Set only by the deserialization constructor, from the values written when the template
        /// was saved.
        /// </summary>
        protected float savedResolution
        {
            get;
            set;
        }

        protected float savedMinBatteryVoltage
        {
            get;
            set;
        }

        protected string details
        {
            get;
            set;
        }
        public string Details { get { return details; } }

        protected bool okPressed
        {
            get;
            set;
        }

        protected MicroXDevice deviceInfo;
        /// <summary>
        /// Set by onDeviceReconnected so a derived test waiting for the device can continue.
        /// </summary>
        protected readonly ManualResetEvent mre = new ManualResetEvent(false);
        protected OnDeviceReconnectedDelegate onDeviceReconnectedHandler;
        protected DorbeRio.Forms.Common.Test.ShowInstructionsDelegate showInstructions;
        protected DorbeRio.Devices.BoolParameterDelegate onDeviceTestCompleteHandler;
        protected string[] instructions;

        public TestTemplate(MicroXDevice deviceInfo, string setupFilePath, DorbeRio.Forms.Common.Test.ShowInstructionsDelegate showInstructions, Tester parentTester)
        {
            this.setupFilePath = setupFilePath;
            this.deviceInfo = deviceInfo;
            this.showInstructions = showInstructions;
            this.parentTester = parentTester;
            onDeviceReconnectedHandler = new OnDeviceReconnectedDelegate(onDeviceReconnected);
            onDeviceTestCompleteHandler = new DorbeRio.Devices.BoolParameterDelegate(onDeviceTestComplete);
        }

        protected virtual void onDeviceReconnected(GenericDevice deviceInfo)
        {
            // Only a MicroXDevice with the same serial number counts; the handler is removed from
            // the old instance before the new one replaces it.
            if (deviceInfo is MicroXDevice && this.deviceInfo.SerialNumber == deviceInfo.SerialNumber)
            {
                this.deviceInfo.RemoveWaitForDeviceToReconnect(onDeviceReconnectedHandler);
                this.deviceInfo = deviceInfo as MicroXDevice;
                mre.Set();
            }
        }

        protected virtual void onDeviceTestComplete(bool passed)
        {
        }

        protected abstract void fillDetails();

        public abstract ResultEnum testMethod();
        /// <summary>
        /// Runs when the user presses NO in the test row: the result becomes TIMED_OUT and details
        /// are filled.
        /// </summary>
        public void userValidationTimedOut()
        {
            Passed = ResultEnum.TIMED_OUT;
            okPressed = false;
            fillDetails();
        }

        /// <summary>
        /// Unlike the public event-handler overload, which only sets okPressed, this one also sets
        /// Passed to OK and fills details.
        /// </summary>
        protected void OnOKButtonPressed()
        {
            Passed = ResultEnum.OK;
            okPressed = true;
            fillDetails();
        }

        protected void WriteOperationTimedOut()
        {
            Write("Operation TIMED OUT waiting for user input");
        }

        /// <summary>
        /// The first entry starts the log with no newline, and later ones go on new lines, so
        /// Write("a") then Write("b") gives "a", a newline, then "b".
        /// </summary>
        protected void Write(string log)
        {
            if (details == null)
                details = string.Empty;
            else
                details += Environment.NewLine;
            details += log;
        }

        protected void Write(string log, ResultEnum result)
        {
            Write(log);
            // The verdict is appended with no space, and any result other than OK, TIMED_OUT
            // included, prints FAILED.
            details += result == ResultEnum.OK ? "PASSED" : "FAILED";
        }

        /// <summary>
        /// Restores only saved values; deviceInfo and parentTester stay null, so the live
        /// resolution and battery properties can't be read.
        /// </summary>
        public TestTemplate(SerializationInfo info, StreamingContext ctxt)
        {
            Passed = (ResultEnum)GetSerializationValue(ref info, "Passed", typeof(ResultEnum));
            setupFilePath = (string)GetSerializationValue(ref info, "setupFilePath", typeof(string));
            savedResolution = (float)GetSerializationValue(ref info, "resolution", typeof(float));
            savedMinBatteryVoltage = (float)GetSerializationValue(ref info, "minBatteryVoltage", typeof(float));
            details = (string)GetSerializationValue(ref info, "details", typeof(string));
        }
        protected object GetSerializationValue(ref SerializationInfo info, string Name, Type type)
        {
            try
            {
                // A missing entry throws, and the catch returns a new instance of the type, which
                // for a float or an enum is zero.
                return info.GetValue(Name, type);
            }
            catch (Exception)
            {
                return Activator.CreateInstance(type);
            }
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("Passed", Passed, typeof(ResultEnum));
            // The deserialization constructor doesn't read this back, since each subclass computes
            // the property.
            info.AddValue("RequiresUserInterference", RequiresUserInterference, typeof(bool));
            info.AddValue("setupFilePath", setupFilePath, typeof(string));
            // A live template writes its dialog's values, and a deserialized one writes back what
            // it was loaded with.
            info.AddValue("resolution", parentTester != null ? resolution : savedResolution, typeof(float));
            info.AddValue("minBatteryVoltage", parentTester != null ? minBatteryVoltage : savedMinBatteryVoltage, typeof(float));
            info.AddValue("details", details, typeof(string));
        }

        /// <summary>
        /// This is the overload TestItem attaches to the YES button.
        /// </summary>
        public virtual void OnOKButtonPressed(object sender, EventArgs e)
        {
            okPressed = true;
        }
    }
}
