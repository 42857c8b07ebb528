/*
 * Identifies a setup file by device type name and firmware version, shown as "Name (1.2)", with an
 * equality test.
 */
using System;

namespace IxtaVex.Production
{
    [Serializable]
    public class SetupFileID : IEquatable<SetupFileID>
    {
        /// <summary>
        /// Must be unique per device type
        /// </summary>
        public String DeviceTypeName { get; protected set; }

        /// <summary>
        /// The firmware version this setupfile can advise
        /// </summary>
        public System.Version FirmwareVersion { get; protected set; }

        public SetupFileID(System.Version fwVersion, String deviceTypeName)
        {
            FirmwareVersion = fwVersion;
            DeviceTypeName = deviceTypeName;
        }

        public override string ToString()
        {
            return DeviceTypeName + " (" + FirmwareVersion.ToString() + ")";
        }

        /// <summary>
        /// Versions are compared by value. When this name contains "65535K", that text is removed
        /// from it, and "65535K", "32K" and "8K" are removed from the other name, so "Dev65535K"
        /// matches "Dev32K". Otherwise the names must match exactly.
        /// </summary>
        public bool Equals(SetupFileID other)
        {
            if (DeviceTypeName.Contains("65535K"))
            {
                return FirmwareVersion == other.FirmwareVersion && DeviceTypeName.Replace("65535K", "") == other.DeviceTypeName.Replace("65535K", "").Replace("32K", "").Replace("8K", "");
            }
            else
            {
                return DeviceTypeName == other.DeviceTypeName && FirmwareVersion == other.FirmwareVersion;
            }
        }
    } 
}
