/*
 * Base for a device test session. The constructor creates the setup dialog, and then subclasses
 * create their test templates through loadTests and expose them through GetTesters. Started and
 * Ended stamp the times, and Started also copies the device description. Details and AllPassed
 * combine the results of all templates. Save and Load write and read the whole tester through IO's
 * encrypted serialization, and custom serialization keeps the setup path, times and description.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Devices;
using DorbeRio.Definitions.General;
using AuxiliaryLibrary.Tools;

namespace DorbeRio.Testers.Generic
{
    [Serializable]
    public abstract class Tester : ISerializable
    {
        public static readonly string TEST_FILE_EXTENSION = ".MXTest";
        /// <summary>
        /// Gives "Logger Setup File (*.MXTest)|*.MXTest" for file dialogs.
        /// </summary>
        public static readonly string TEST_FILE_FILTER = "Logger Setup File (*" + TEST_FILE_EXTENSION + ")|*" + TEST_FILE_EXTENSION;

        protected const int SLEEP_PERIOD = 400;

        public DorbeRio.Forms.Common.Test.AutoSetupAndTest AutoSetupAndTestDlg;
        public MicroXDevice deviceInfo { get; protected set; }

        public string setupFilePath { get; protected set; }
        public DateTime startTime { get; protected set; }
        public DateTime endTime { get; protected set; }
        public Dictionary<string, string> Details
        {
            get
            {
                // Built fresh on each read and keyed by each test's Text; two tests with the same
                // Text make Add throw an ArgumentException.
                Dictionary<string, string> retVal = new Dictionary<string, string>();

                foreach (TestTemplate test in GetTesters())
                {
                    retVal.Add(test.Text, test.Details);
                }

                return retVal;
            }
        }
        public ResultEnum AllPassed
        {
            get
            {
                foreach (TestTemplate test in GetTesters())
                {
                    // Any result other than OK, such as TIMED_OUT, makes the run ERROR; an empty
                    // test list gives OK.
                    if (test.Passed != ResultEnum.OK)
                        return ResultEnum.ERROR;
                }
                return ResultEnum.OK;
            }
        }
        public DeviceDescription Description = new DeviceDescription();

        public Tester(MicroXDevice deviceInfo, string setupFilePath)
        {
            this.deviceInfo = deviceInfo;
            this.setupFilePath = setupFilePath;
            AutoSetupAndTestDlg = new AutoSetupAndTest(setupFilePath, deviceInfo, this);
            // Called from this constructor before any derived constructor body runs, so overrides
            // can rely only on the fields set above, including the dialog that templates read
            // through parentTester.
            loadTests();
        }
        public void Started()
        {
            startTime = DateTime.Now;
            // Copies the device values when testing begins, so the saved report keeps them as they
            // were then.
            Description.Set(deviceInfo);
        }
        public void Ended()
        {
            endTime = DateTime.Now;
        }
        public void Save(string path)
        {
            Stream stream = null;
            // Errors, including the invalid-file one thrown below, are written to the console and
            // not rethrown, so the caller isn't told whether saving worked.
            try
            {
                using (IO iO = new IO(path, false))
                {
                    if (iO.Valid)
                    {
                        iO.EncryptAndSerialize<Tester>(this);
                    }
                    else
                    {
                        throw new Exception("Encountered an error saving " + iO.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                if (stream != null)
                    stream.Close();
            }
        }
        public static Tester Load(string path)
        {
            // Returns null on any failure, after writing the message to the console, so callers
            // must check for null.
            Tester tester = null;
            try
            {
                using (IO iO = new IO(path, false))
                {
                    if (iO.Valid)
                    {
                        tester = iO.DecryptAndDeserialize<Tester>();
                    }
                    else
                    {
                        throw new Exception("Encountered an error loading " + iO.FileName);
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                Console.Write(ex.Message);
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }

            return tester;
        }

        protected abstract void loadTests();

        /// <summary>
        /// Restores only the setup path, times and description; deviceInfo and the dialog stay
        /// unset, and loadTests isn't called.
        /// </summary>
        public Tester(SerializationInfo info, StreamingContext ctxt)
        {
            setupFilePath = (string)GetSerializationValue(ref info, "setupFilePath", typeof(string));
            startTime = (DateTime)GetSerializationValue(ref info, "startTime", typeof(DateTime));
            endTime = (DateTime)GetSerializationValue(ref info, "endTime", typeof(DateTime));
            Description = (DeviceDescription)GetSerializationValue(ref info, "Description", typeof(DeviceDescription));
        }
        protected object GetSerializationValue(ref SerializationInfo info, string Name, Type type)
        {
            try
            {
                return info.GetValue(Name, type);
            }
            catch (Exception)
            {
                // A missing entry yields a default instance: DateTime.MinValue for the times and
                // an empty DeviceDescription.
                return Activator.CreateInstance(type);
            }
        }
        /// <summary>
        /// Writes the four keys the deserialization constructor reads; an override that skips the
        /// base call leaves those values at their defaults on load.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("setupFilePath", setupFilePath, typeof(string));
            info.AddValue("startTime", startTime, typeof(DateTime));
            info.AddValue("endTime", endTime, typeof(DateTime));
            info.AddValue("Description", Description, typeof(DeviceDescription));
        }

        public abstract void ShowDialog(IWin32Window parent);

        public abstract TestTemplate[] GetTesters();
    }
}
