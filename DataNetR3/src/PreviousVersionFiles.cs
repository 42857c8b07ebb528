using System;
using System.IO;

namespace DataNet
{
    /// <summary>
    /// Readers of the files the program's previous version ("DataNet") left: the alarm store, the
    /// settings and the logger data files. They read a file written by the same encrypted
    /// serializer as the current files and hand the object on for conversion; a file that isn't
    /// readable that way counts as not loaded.
    /// </summary>
    internal static class PreviousVersionFile
    {
        public static object Read(FileInfo File)
        {
            if (File == null || !File.Exists)
                return null;
            try
            {
                return new AuxiliaryLibrary.Tools.IO(File.FullName, false).DecryptAndDeserialize<object>();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class AlarmDB
    {
        /// <summary>The alarm store read by the last LoadAlarmDB that succeeded.</summary>
        public static object DataNetAlarmDB;

        public static bool LoadAlarmDB(FileInfo AlarmDBFile)
        {
            object Loaded = PreviousVersionFile.Read(AlarmDBFile);
            if (Loaded == null)
                return false;
            DataNetAlarmDB = Loaded;
            return true;
        }
    }

    public static class SettingsFile
    {
        /// <summary>The settings read by the last LoadSettings that succeeded.</summary>
        public static object DataNetSettings;

        public static bool LoadSettings(FileInfo SettingsFileInfo)
        {
            object Loaded = PreviousVersionFile.Read(SettingsFileInfo);
            if (Loaded == null)
                return false;
            DataNetSettings = Loaded;
            return true;
        }
    }

    public static class DataFileWrapper
    {
        /// <summary>The device a data file of the previous version holds, or null.</summary>
        public static object LoadDataFile(FileInfo DataFile)
        {
            return PreviousVersionFile.Read(DataFile);
        }
    }
}
