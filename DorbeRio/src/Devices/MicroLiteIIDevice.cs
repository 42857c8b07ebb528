/*
 * Models one USB HID logger model, matched by vendor ID 0x10c4 and product ID 0xea70, on top of
 * MicroLogDevice. It turns the connected firmware version into feature flags and sets which unit
 * functions and memory sizes are offered. Memory size moves through the opcodes in a fixed order:
 * a status reply sets MemorySize from Status2, DefaultSetup copies it into the SetMemorySize
 * opcode, and Setup sends that opcode before the base setup runs. External sensor enums map to
 * sensor descriptors that the static constructor builds once and every instance shares.
 */
using DorbeRio.Forms.ML2;
using DorbeRio.OpCodes.EC8xx;
using IxtaVex;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using UsbLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DorbeRio.OpCodes;
using DorbeRio.Settings;


namespace DorbeRio.Devices
{
    [Serializable]
    public class MicroLiteIIDevice : MicroLogDevice
    {
        /// <summary>
        /// Shared sensor descriptors, each created once in the static constructor from the system
        /// sensor list.
        /// </summary>
        protected static readonly SensorInformation Current4_20mA;
        protected static readonly SensorInformation Voltage0_10V;
        protected static readonly SensorInformation NTC;
        protected static readonly SensorInformation PT100;

        /// <summary>
        /// Holds only three descriptors; PT100 is left out, though GetBySensorType can still return
        /// it. GetStaticSensors returns this same array, so every instance sees one shared object.
        /// </summary>
        protected static readonly SensorInformation[] Sensors;

        protected override bool requiresFWUpdateNotification
        {
            get
            {
                try
                {
                    // True only when the device runs below 1.0 and the bundled upload firmware is
                    // above 1.0; for example 0.9 against 1.01 gives true, and 1.0 against 1.01
                    // gives false. Any exception during the check gives false, so the property
                    // never throws.
                    return FirmwareVersion < 1.0f && OpCodes.FirmwareUpload.FirmwareVersion > 1.0f;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override bool SupportsMivaraV1
        {
            get
            {
                return FirmwareVersion >= 1.0f;
            }
        }
        public override Version ThresholdOldestFW
        {
            get
            {
                // A device at 1.01 or later reports 1.0 as its threshold; older ones get an empty
                // Version, which is 0.0.
                if (FirmwareVersion >= 1.01f)
                {
                    return new Version(1, 0);
                }
                else
                {
                    return new Version();
                }
            }
        }

        public override bool SupportsMivaraV2
        {
            get
            {
                return FirmwareVersion >= 1.01f;
            }
        }

        public new static Type Type
        {
            get
            {
                return typeof(MicroLiteIIDevice);
            }
        }

        public static UInt32 SerialNumberProductionIndex;

        public static string staticFirmwareDeviceName
        {
            get { return "MicroLite II"; }
        }

        public override float SupportedFirmwareVersion
        {
            get { return 0.86f; }
        }

        /// <summary>
        /// Compares the full three-part version, so 0.0.79 gives false and 0.0.80 gives true.
        /// </summary>
        public override bool SupportsAveraging { get { return FullFirmwareVersion >= new System.Version(0, 0, 80); } }
        public override bool DeviceSupportsBoomerang { get { return true; } }

        protected override bool HasFirmwareBuild { get { return FirmwareVersion >= 1.0f; } }
        public override Version MinimumFirmwareForBoomerang
        {
            get
            {
                return new Version(0, 0, 67);
            }
        }

        #region Constructors

        /// <summary>
        /// Throws so that every instance has to come from the UID, coordinator or serialization
        /// constructors.
        /// </summary>
        public MicroLiteIIDevice()
        {
            throw new NotSupportedException();
        }

        public MicroLiteIIDevice(string UID)
            : base(UID)
        {
        }

        protected override void CustomInitialization()
        {
            // Sets SetupForm to a wrapper bound to this device's UID and this instance.
            SetupForm = new SetupWrapper(UID, this);
        }

        public MicroLiteIIDevice(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
            : base(UID, SetDeviceMethod, ParentCoordinator)
        {
        }
        #endregion

        protected static readonly DeviceDescription _DeviceID = new DeviceDescription(0x10c4, 0xea70, Win32Usb.HIDGuid);

        public static Type GetDeviceType(UInt32 VID, UInt32 PID)
        {
            // Returns MicroLiteIIDevice's type, read from the declaring type of this method, when
            // the pair matches; any other pair gives null.
            if (DeviceID.Matches(VID, PID))
            {
                return MethodInfo.GetCurrentMethod().DeclaringType;
            }
            return null;
        }

        protected override void OnStatusArrived()
        {
            // MemorySize is set before the base handler runs, so code in the base handler sees the
            // size from this status reply.
            MemorySize = OpCodes.Status2.MemorySizeObject;
            base.OnStatusArrived();
        }

        protected override APIResult DefaultSetup(SensorInformation SensorInfo)
        {
            ((SetMemorySize)((ISetMemorySize)OpCodes.SetMemorySize)).MemorySize = MemorySize.Type;
            OpCodes.Setup.Comment = Comment;

            return base.DefaultSetup(SensorInfo);
        }

        public override APIResult Setup()
        {
            // The memory size opcode goes out before the rest of the base setup.
            InvokeOpCode(GenericOpCodeEnum.SetMemorySize);

            return base.Setup();
        }

        /// <inheritdoc/>
        public override APIResult SetMemorySize(DorbeRio.OpCodes.OpCodeInvokerArgs args)
        {
            // Ignores args and runs the opcode with whatever MemorySize was last given to it,
            // normally by DefaultSetup. Returns Success whatever Run did.
            OpCodes.SetMemorySize.Run();

            return APIResult.Success;
        }


        public override SensorTypeEnum ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum SensorType)
        {
            switch (SensorType)
            {
                case ExternalSensorTypeEnum.Current_4_20mA:
                    return SensorTypeEnum.Current_4_20mA;
                case ExternalSensorTypeEnum.NTC:
                    return SensorTypeEnum.NTC;
                case ExternalSensorTypeEnum.PT100:
                    return SensorTypeEnum.PT100;
                case ExternalSensorTypeEnum.Voltage_0_10V:
                    return SensorTypeEnum.Voltage_0_10V;
                default:
                    // Any value not listed above becomes PTC.
                    return SensorTypeEnum.PTC;

            }
        }

        public override SensorInformation GetBySensorType(ExternalSensorTypeEnum value)
        {
            switch (value)
            {
                case ExternalSensorTypeEnum.Current_4_20mA:
                    return Current4_20mA;
                case ExternalSensorTypeEnum.NTC:
                    return NTC;
                case ExternalSensorTypeEnum.Voltage_0_10V:
                    return Voltage0_10V;
                case ExternalSensorTypeEnum.PT100:
                    return PT100;
                default:
                    // Unlisted values fall back to the 4–20 mA descriptor.
                    return Current4_20mA;
            }
        }

        public override void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            // Makes a new SensorInformation from the system template with the alarm delay worker
            // attached, then fills in its external sensor details. The shared static descriptors
            // are left untouched.
            SensorInfo = SensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.Voltage_0_10V], AlarmDelayWorker_DoWork);
            FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
        }

        public override void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            SensorInfo = SensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.Current_4_20mA], AlarmDelayWorker_DoWork);
            FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
        }

        public override void AddExternalNTCSensor(out SensorInformation SensorInfo)
        {
            // Takes the active flag from the last status opcode and the worker from this instance.
            AddExternalNTCSensor(out SensorInfo, OpCodes.Status.ExternalSensorActive, AlarmDelayWorker_DoWork);
        }

        public override void AddExternalNTCSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            SensorInfo = SensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC], AlarmDelayWorker_DoWork);
            FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
        }

        public override SensorInformation[] GetStaticSensors()
        {
            return Sensors;
        }

        public override bool LegitExternalSensorType(SensorTypeEnum sensorTypeEnum)
        {
            if (ExternalSensorSelectable)
            {
                // In production or support mode, only 4–20 mA and 0–10 V are accepted.
                return sensorTypeEnum == SensorTypeEnum.Current_4_20mA || sensorTypeEnum == SensorTypeEnum.Voltage_0_10V;
            }
            else
            {
                // Outside those modes, only the type already held at index 2 is accepted, so
                // SensorInfoList needs at least three entries or the indexer throws.
                return sensorTypeEnum == SensorInfoList[2].SensorType;
            }
        }
        

        #region UnitEvents
        public override bool ExternalSensorSelectable { get { return SettingsFile.BaseSettings.ProductionMode || SettingsFile.BaseSettings.SupportMode; } }
      
        /// <summary>
        /// Uses the EC6xx online and offline images.
        /// </summary>
        public override Image DeviceOfflineImage { get { return Properties.Resources.EC6xxOffline; } }
        public override Image DeviceOnlineImage { get { return Properties.Resources.EC6xxOnline; } }

        public override bool TimeStampEnabled
        {
            get { return true; }
        }

        public override int TreeViewImageIndex
        {
            get
            {
                // The index is the key 14. Each read builds a new ImageKey and converts the icon
                // to a bitmap again.
                return MicroLiteIIDevice.TreeViewImageKey.Key;
            }
        }

        public static ImageKey TreeViewImageKey
        {
            get
            {
                return new ImageKey(14, Properties.Resources.MicroLiteTreeView.ToBitmap());
            }

        }

        #endregion

        public static DeviceDescription DeviceID
        {
            get
            {
                return _DeviceID;
            }
        }

        public override string FirmwareDeviceName
        {
            get
            {
                return staticFirmwareDeviceName;
            }
        }

        public override string DeviceTypeName
        {
            get
            {
                try
                {
                    // Joins the device type name and the memory size name with a space and passes
                    // the result through OEM string adjustment. A missing dictionary key, a null
                    // MemorySize or any other failure returns the settings string looked up by
                    // MSG1715.
                    var value = DeviceTypes.Names[DeviceType] + " " + MemorySize.Name;
                    SettingsFile.BaseSettings.SoftwareInfo.OEMizeString(ref value);
                    return value;
                }
                catch
                {
                    return SettingsFile.BaseSettings.GetString("MSG1715");
                }
            }
        }

        public override UnitFunctionalityEnum[] UnitFunctionalities
        {
            get
            {
                // Starts from the base list, then adds TestMode in production mode only,
                // StopOnKeyPress, MemorySize, and ShowMinMax and LEDOnAlarmMode from firmware
                // 1.01.
                var fnc = new List<UnitFunctionalityEnum>();
                fnc.AddRange(base.UnitFunctionalities);
                if (SettingsFile.BaseSettings.ProductionMode) { fnc.Add(UnitFunctionalityEnum.TestMode); }
                fnc.Add(UnitFunctionalityEnum.StopOnKeyPress);
                fnc.Add(UnitFunctionalityEnum.MemorySize);
                if (SupportsMivaraV2)
                {
                    fnc.Add(UnitFunctionalityEnum.ShowMinMax);
                    fnc.Add(UnitFunctionalityEnum.LEDOnAlarmMode);
                }

                // DeepSleep is removed last so that it is gone even when the base list holds it.
                // List.Remove drops only its first occurrence.
                fnc.Remove(UnitFunctionalityEnum.DeepSleep);
                return fnc.ToArray();
            }
        }

        public override MemorySizeInfo[] AvailableMemorySizes
        {
            get
            {
                // Offers two sizes, 8000 and 32000, named by the enum's ToString. Each read builds
                // a new array.
                return new List<MemorySizeInfo>() { new MemorySizeInfo(MemorySizeEnum._8K, MemorySizeEnum._8K.ToString(), 8000), new MemorySizeInfo(MemorySizeEnum._32K, MemorySizeEnum._32K.ToString(), 32000) }.ToArray();
            }
        }

        static MicroLiteIIDevice()
        {
            // Runs once per type, before first use. Each descriptor is a system copy of the
            // matching entry in the system list.
            Current4_20mA = SystemSensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.Current_4_20mA]);
            Voltage0_10V = SystemSensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.Voltage_0_10V]);
            NTC = SystemSensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC]);
            PT100 = SystemSensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.PT100]);
            Sensors = new SensorInformation[] { Current4_20mA, Voltage0_10V, NTC };
        }

        /// <summary>
        /// Used by serialization to rebuild an instance; all state restoration is done by the base
        /// class.
        /// </summary>
        public MicroLiteIIDevice(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

    }
}
