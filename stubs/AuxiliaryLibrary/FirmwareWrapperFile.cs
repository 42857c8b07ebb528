// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.FirmwareWrapperFile, the firmware
// package that DataNetR3's FirmwareWrapperForm saves and the devices (DataNetAPI, DorbeRio) load: one firmware image
// per device name plus the radio stack image. Written from its callers; stored through Tools.IO.
using System;
using System.Collections;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;

namespace AuxiliaryLibrary
{
    [Serializable]
    public class DeviceFirmwareInformation
    {
        public DeviceFirmwareInformation(string DeviceName)
        {
            this.DeviceName = DeviceName;
            FirmwareFileName = "";
        }

        public string DeviceName { get; private set; }
        public float FirmwareVersion { get; set; }
        /// <summary>The name of the file the image was read from.</summary>
        public string FirmwareFileName { get; set; }
        /// <summary>The image, from its first memory address on.</summary>
        public byte[] FirmwareByteArray { get; set; }
        public int FirmwareFirstMemoryAddress { get; set; }
    }

    /// <summary>The device images of a package, by position or by device name.</summary>
    [Serializable]
    public class DeviceFirmwareList : IEnumerable<DeviceFirmwareInformation>
    {
        readonly List<DeviceFirmwareInformation> items = new List<DeviceFirmwareInformation>();

        public int Count
        {
            get { return items.Count; }
        }

        public DeviceFirmwareInformation this[int Index]
        {
            get { return items[Index]; }
        }

        /// <summary>The entry of that device name, or null when the package has none.</summary>
        public DeviceFirmwareInformation this[string DeviceName]
        {
            get { return items.Find(item => item.DeviceName == DeviceName); }
        }

        /// <summary>True when the list has entries and each has a name used by no other entry.</summary>
        public bool Valid
        {
            get
            {
                HashSet<string> names = new HashSet<string>();
                foreach (DeviceFirmwareInformation item in items)
                    if (string.IsNullOrEmpty(item.DeviceName) || !names.Add(item.DeviceName))
                        return false;
                return items.Count > 0;
            }
        }

        /// <summary>True when every one of the names has an entry.</summary>
        public bool ContainsList(IEnumerable<string> DeviceNames)
        {
            foreach (string name in DeviceNames)
                if (this[name] == null)
                    return false;
            return true;
        }

        public void RemoveAt(int Index)
        {
            items.RemoveAt(Index);
        }

        internal void Add(string DeviceName)
        {
            if (this[DeviceName] == null)
                items.Add(new DeviceFirmwareInformation(DeviceName));
        }

        public IEnumerator<DeviceFirmwareInformation> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    [Serializable]
    public class FirmwareWrapperFile
    {
        public FirmwareWrapperFile(string[] DeviceNames)
        {
            DeviceFirmwareList = new DeviceFirmwareList();
            FirmwareDate = DateTime.Now;
            Comments = "";
            StackFileName = "";
            Set(DeviceNames);
        }

        public DeviceFirmwareList DeviceFirmwareList { get; private set; }
        public DateTime FirmwareDate { get; set; }
        public string Comments { get; set; }
        public float StackVersion { get; set; }
        public byte StackVersionBuild { get; set; }
        public string StackFileName { get; set; }
        /// <summary>The radio stack image, already cut into the blocks the coordinator sends.</summary>
        public byte[] StackByteArray { get; set; }

        /// <summary>Adds an entry for each device name the package does not have yet; entries already there are kept.</summary>
        public void Set(string[] DeviceNames)
        {
            if (DeviceNames != null)
                foreach (string name in DeviceNames)
                    if (!string.IsNullOrEmpty(name))
                        DeviceFirmwareList.Add(name);
        }

        /// <summary>A complete package: a valid list whose every entry has an image and a version.</summary>
        public bool Valid
        {
            get
            {
                if (!DeviceFirmwareList.Valid)
                    return false;
                foreach (DeviceFirmwareInformation item in DeviceFirmwareList)
                    if (item.FirmwareByteArray == null || item.FirmwareByteArray.Length == 0 || item.FirmwareVersion <= 0)
                        return false;
                return true;
            }
        }

        /// <summary>One line per device image ("name version (file)"), then the stack line.</summary>
        public string[] GetFirmwareInfos()
        {
            List<string> infos = new List<string>();
            foreach (DeviceFirmwareInformation item in DeviceFirmwareList)
                infos.Add(item.DeviceName + " " + item.FirmwareVersion.ToString("f2") + " (" + item.FirmwareFileName + ")");
            if (StackByteArray != null)
                infos.Add("Stack " + StackVersion.ToString("f2") + "." + StackVersionBuild + " (" + StackFileName + ")");
            return infos.ToArray();
        }

        public void SaveFirmwareWrapperFile(string FileName)
        {
            new IO(FileName).EncryptAndSerialize(this);
        }

        /// <summary>The package in the file, or null when the file is missing, damaged or holds something else.</summary>
        public static FirmwareWrapperFile LoadFirmwareWrapperFile(string FileName)
        {
            try
            {
                IO file = new IO(FileName, false);
                if (!System.IO.File.Exists(FileName) || !file.Valid)
                    return null;
                return file.DecryptAndDeserialize<object>() as FirmwareWrapperFile;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
