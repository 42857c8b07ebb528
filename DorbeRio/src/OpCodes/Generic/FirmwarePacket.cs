using System;

using AuxiliaryLibrary;
using AuxiliaryLibrary.Tools;

using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.Generic
{
    /// <summary>
    /// Serializable class containing firmware information and upload status
    /// </summary>
    [Serializable]
    public class FirmwarePacket
    {
        /// <summary>
        /// Gets progress percent
        /// </summary>
        public int ProgressPercent
        {
            get
            {
                // Counts bytes already copied into a report, since it reads NextByteIndex rather
                // than ByteIndex. Example: 64 of 256 bytes copied gives 25.
                return (int)(100.0f * this.NextByteIndex / this.TotalSize);
            }
        }
        /// <summary>
        /// Gets firmware version
        /// </summary>
        public float FirmwareVersion
        {
            get
            {
                return this.DeviceFirmwareInfo.FirmwareVersion;
            }
        }
        /// <summary>
        /// Gets whether the file finished uploading or not
        /// </summary>
        public bool FinishedUploading
        {
            get
            {
                // ByteIndex only moves in ShiftIndex, so a packet that was built but not yet
                // shifted does not count as uploaded.
                return this.ByteIndex >= this.TotalSize;
            }
        }
        /// <summary>
        /// Gets whether FirmwareWrapper has been initialized
        /// </summary>
        public bool FirmwareWrapperInitialized
        {
            get
            {
                // A retry can succeed once the settings wrapper becomes available. A successful
                // retry runs Reset, which returns both indexes to zero.
                if (this.DeviceFirmwareInfo != null)
                    return true;

                // Try Initializing FirmwareWrapper
                this.Initialize();

                // Check again
                if (this.DeviceFirmwareInfo != null)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Number of firmware data bytes in each packet
        /// </summary>
        private const byte FirmwarePacketLength = 32;

        /// <summary>
        /// Index of the byte being read
        /// </summary>
        /// <remarks>
        /// The index of the first byte in the next update packet
        /// </remarks>
        private Int32 ByteIndex;

        /// <summary>
        /// Index of the next byte to be read
        /// </summary>
        /// <remarks>
        /// The index of the first byte of the second next packet 
        /// </remarks>
        private Int32 NextByteIndex;

        /// <summary>
        /// Firmware device name
        /// </summary>
        private readonly String FirmwareDeviceName;

        /// <summary>
        /// Firmware total data size
        /// </summary>
        private Int64 TotalSize;

        /// <summary>
        /// Memory address of the last populated packet
        /// </summary>
        public Byte[] Address = new byte[2];

        /// <summary>
        /// Contains target device default firmware
        /// </summary>
        private DeviceFirmwareInformation DeviceFirmwareInfo;

        /// <summary>
        /// Returns an instance of this class
        /// </summary>
        /// <param name="FirmwareDeviceName">Targeted device name</param>
        public FirmwarePacket(String FirmwareDeviceName)
        {
            this.FirmwareDeviceName = FirmwareDeviceName;
            // If the settings wrapper is not loaded yet, DeviceFirmwareInfo stays null and
            // FirmwareWrapperInitialized retries later.
            this.Initialize();
        }

        /// <summary>
        /// Resets this instance
        /// </summary>
        private void Reset()
        {
            // Update TotalSize
            if (this.DeviceFirmwareInfo == null)
                this.TotalSize = 0;
            else
                this.TotalSize = this.DeviceFirmwareInfo.FirmwareByteArray.LongLength;

            // Reset indics and array
            this.NextByteIndex = this.ByteIndex = 0;
            // Address is cleared along with the indexes, so it never holds a value from before the
            // reset.
            OpCode.InitializeArray(ref this.Address);
        }

        /// <summary>
        /// Initializes this instance
        /// </summary>
        public Boolean Initialize()
        {
            // Returns without touching DeviceFirmwareInfo or the indexes, so any earlier state is
            // kept.
            if (SettingsFile.BaseSettings.FirmwareWrapper == null)
                return false;

            // Initialize
            this.DeviceFirmwareInfo = SettingsFile.BaseSettings.FirmwareWrapper.DeviceFirmwareList[this.FirmwareDeviceName];

            // Reset
            this.Reset();

            // Return Value
            return true;
        }

        /// <summary>
        /// Update firmware
        /// </summary>
        /// <param name="OutReport">Report to be sent</param>
        /// <param name="Index">Index of the report</param>
        /// <returns>Enumeration representing next status</returns>
        public FirmwareStatus UpdateFirmware(ref Byte[] OutReport, ref Int32 Index)
        {
            // Check for firmware wrapper
            if (!this.FirmwareWrapperInitialized)
                return FirmwareStatus.Error;

            // Required variables
            var FirmwareByteArray = this.DeviceFirmwareInfo.FirmwareByteArray;
            // The packet address is this first address plus ByteIndex.
            var StartPosition = this.DeviceFirmwareInfo.FirmwareFirstMemoryAddress;

            // Check whether the upload has finished
            if (this.FinishedUploading)
                return FirmwareStatus.EndOfFile;

            // Iterate over firmware
            try
            {
                // The address comes from ByteIndex but the data comes from NextByteIndex. They
                // match only when ShiftIndex runs between calls, so that the two indexes are equal
                // on entry.
                this.PopulateFirmwareData(ref OutReport, ref Index, StartPosition + this.ByteIndex, FirmwareByteArray);
            }
            catch (Exception)
            {
                // A final chunk shorter than 32 bytes ends in an out-of-range read. That exception
                // is logged here, not propagated, and the bytes copied before it stay in
                // OutReport.
                MicroXDevice.WriteToLog("Reached end of data");
            }

            // Ensure that the next packet is sent
            if (this.NextByteIndex < FirmwareByteArray.Length)
                return FirmwareStatus.NextPacketAvailable;

            // Shift Indexes
            this.ShiftIndex();

            // End of file
            return FirmwareStatus.EndOfFile;
        }

        /// <summary>
        /// Shifts ByteIndex to become equal to NextByteIndex
        /// </summary>
        public void ShiftIndex()
        {
            // Marks the packet just built as sent. Both the next packet address and
            // FinishedUploading depend on this.
            this.ByteIndex = this.NextByteIndex;
        }

        private void PopulateFirmwareData(ref Byte[] OutReport, ref Int32 Index, Int32 StartPosition, Byte[] FirmwareByteArray)
        {
            this.PopulateAddress(ref OutReport, ref Index, StartPosition, FirmwareByteArray);

            this.PopulateData(ref OutReport, ref Index, FirmwareByteArray);
        }
        private void PopulateData(ref Byte[] OutReport, ref Int32 Index, Byte[] FirmwareByteArray)
        {
            // Always copies 32 bytes, so OutReport needs room for 2 address bytes plus 32 data
            // bytes from the starting Index.
            for (int j = 0; j < FirmwarePacketLength; j++)
                OutReport[Index++] = FirmwareByteArray[this.NextByteIndex++];
        }
        private void PopulateAddress(ref Byte[] OutReport, ref Int32 Index, Int32 StartPosition, Byte[] FirmwareByteArray)
        {
            // The address is written high byte first and only its low 16 bits are kept. Example:
            // 0x1234 gives 0x12 then 0x34.
            this.Address[0] = OutReport[Index++] = (Byte)((StartPosition & 0xFF00) >> 8);
            this.Address[1] = OutReport[Index++] = (Byte)(StartPosition & 0xFF);
        }
    }
}
