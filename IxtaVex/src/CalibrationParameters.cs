using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using IxtaVex.Devices;
using AuxiliaryLibrary.Tools;
using System.Windows.Forms;
using IxtaVex.Settings;
using System.IO;
using System.ComponentModel;

namespace IxtaVex
{
    /// <summary>
    /// List of per-device calibration entries that is stored on disk only in encrypted form through
    /// IO.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CalibrationParameterList : SList<CalibrationParameters>
    {
        public CalibrationParameterList()
            : base()
        {

        }

        // The special constructor is used to deserialize values.
        public CalibrationParameterList(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #region Load/Save
        /// <summary>
        /// Saves calibration Settings into the specified Path plus File Name
        /// </summary>
        /// <param name="CPL"></param>
        /// <param name="FilePathName"></param>
        public static void Save(CalibrationParameterList CPL, string FilePathName)
        {
            // Never assigned, so the Close call in the catch never runs; the using block releases
            // the file.
            Stream stream = null;
            try
            {
                // The file handle is released by the using block even when the exception below is
                // thrown.
                using (IO tmpIO = new IO(FilePathName, false))
                {
                    if (tmpIO.Valid) 
                        tmpIO.EncryptAndSerialize(CPL);
                    else
                        throw new Exception("Encoutered an error saving " + tmpIO.FileName);
                }
            }
            catch (Exception ex) {if (stream != null) stream.Close(); MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1096") + "\n" + ex.Message, SettingsFile.BaseSettings.ProductName); }
        }
        /// <summary>
        /// Loads calibration Settings from inside specified FilePathName
        /// </summary>
        /// <param name="FilePathName"></param>
        public static CalibrationParameterList Load(string FilePathName)
        {
            // Stays null when loading fails, so callers must check for null.
            CalibrationParameterList CPL = null;
            try
            {
                using (IO tmpIO = new IO(FilePathName, false))
                {
                    if (tmpIO.Valid) 
                        CPL = (CalibrationParameterList)tmpIO.DecryptAndDeserialize<CalibrationParameterList>();
                    else
                        throw new Exception("Encoutered an error loading " + tmpIO.FileName);
                }
            }
            catch (System.InvalidCastException ex)
            { MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG737") + "\n" + ex.Message, SettingsFile.BaseSettings.ProductName); }
            catch (Exception ex)
            { MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG690") + "\n" + ex.Message, SettingsFile.BaseSettings.ProductName); }

            return CPL;
        }
        #endregion

    }

    /// <summary>
    /// Calibration for 32 channels: a factor and a zero offset for each, held in two parallel lists
    /// of equal length.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CalibrationParameters: ISerializable
    {
        /// <summary>
        /// Factor of 32768 is the neutral value, so a stored factor of 49152 means 1.5 times.
        /// </summary>
        public static readonly ushort FactorMultiplier = 32768;

        /// <summary>
        /// Calibration Factors per channel
        /// </summary>
        public List<UInt16> FactorArray;
        /// <summary>
        /// Zero Offsets per channel
        /// </summary>
        public List<Int16> ZeroArray;


        public CalibrationParameters()
            : base()
        {
            FactorArray = new List<ushort>();
            ZeroArray = new List<Int16>();

            // Every new instance starts with one neutral channel per sensor type value (0 to 255):
            // factor 32768, offset 0.
            for (int iNum = 0; iNum < 256; iNum++)
            {
                FactorArray.Add(FactorMultiplier);
                ZeroArray.Add(0);
            }
        }

        /// <summary>
        /// Gets a copy of itself and not the reference
        /// </summary>
        /// <returns></returns>
        public CalibrationParameters GetCopy()
        {
            // The constructor already fills 32 channels, so both lists are replaced before copying
            // to avoid a 64-entry result.
            CalibrationParameters Result = new CalibrationParameters();
            Result.FactorArray = new List<ushort>();
            Result.ZeroArray = new List<Int16>();

            // Relies on ZeroArray being at least as long as FactorArray.
            for(int iNum = 0; iNum < FactorArray.Count; iNum++)
            {
                Result.FactorArray.Add(FactorArray[iNum]);
                Result.ZeroArray.Add(ZeroArray[iNum]);
            }

            return Result;
        }

        // The special constructor is used to deserialize values.
        public CalibrationParameters(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                FactorArray = (List<UInt16>)info.GetValue("FactorArray", typeof(List<UInt16>));
                ZeroArray = (List<Int16>)info.GetValue("ZeroArray", typeof(List<Int16>));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR CalibrationParameters CalibrationParameters - " + ex.Message);
            }
        }

        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserialization(StreamingContext ctxt)
        {
            // Files with fewer than 256 channels are padded with neutral values; the count is taken
            // from ZeroArray alone, so both lists must already be the same length.
            for (int iNum = ZeroArray.Count; iNum < 256; iNum++)
            {
                FactorArray.Add(FactorMultiplier);
                ZeroArray.Add(0);
            }
        }

        // This method is called when the object is to be serialized.
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("FactorArray", FactorArray);
                info.AddValue("ZeroArray", ZeroArray);
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR CalibrationParameters GetObjectData - " + ex.Message);
            }
        }

    }
}
