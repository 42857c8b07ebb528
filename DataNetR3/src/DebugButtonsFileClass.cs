/*
 * Defines the saved debug button record and a container holding a list of them. The container is
 * stored with BinaryFormatter in DebugButtonsFile.dbf under SettingsFile.AllUsersPath. Loading
 * restricts deserialization to the container, record, list and array types through a private
 * binder. A missing file, or any exception while loading, yields an empty container. Saving
 * overwrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using IxtaVex.Settings;


namespace DataNetR3
{
    [Serializable()]
    public class DebugButtonInformation
    {
        public string Name;
        public byte OPCode;
        public string ParametersString;

        #region Constructor

        /// <summary>
        /// Starts with empty strings and opcode 0, the values a newly added button shows in the
        /// editor.
        /// </summary>
        public DebugButtonInformation()
        {
            Name = "";
            OPCode = 0;
            ParametersString = "";
        }

        public DebugButtonInformation(string Name, byte OPCode, string ParametersString)
        {
            this.Name = Name;
            this.OPCode = OPCode;
            this.ParametersString = ParametersString;
        }

        #endregion
    }
    

    [Serializable()]
    public class DebugButtonsFileClass
    {
        #region Constructor

        public DebugButtonsFileClass()
        {
        }

        #endregion

        /// <summary>
        /// Initialized inline, so a new container, including the fallback from loading, holds an
        /// empty list rather than null.
        /// </summary>
        public List<DebugButtonInformation> DebugButtonInfoList = new List<DebugButtonInformation>();

        #region Methods

        /// <summary>
        /// When the file is absent, or opening or deserializing throws, this returns a fresh empty
        /// container instead of raising an exception.
        /// </summary>
        public static DebugButtonsFileClass LoadDebugButtonsFile()
        {
            try
            {
                FileInfo fileInfo = new FileInfo(SettingsFile.AllUsersPath + "\\DebugButtonsFile.dbf");
                if (fileInfo.Exists)
                {
                    // Open the file and deserialize the DebugButtonsFileClass object it contains
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new DebugButtonsBinder();
                    Stream stream = fileInfo.OpenRead();
                    DebugButtonsFileClass DebugButtonsFile = (DebugButtonsFileClass)formatter.Deserialize(stream);
                    stream.Close();
                    return DebugButtonsFile;
                }
            }
            catch (Exception) { return new DebugButtonsFileClass(); }
            return new DebugButtonsFileClass();
        }


        public static void SaveDebugButtonsFile(DebugButtonsFileClass DebugButtonsFile)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // FileMode.Create truncates an existing file, and FileShare.None blocks other opens of
            // the file during the write.
            Stream stream = new FileStream(SettingsFile.AllUsersPath + "\\DebugButtonsFile.dbf", FileMode.Create, FileAccess.Write, FileShare.None);
            formatter.Serialize(stream, DebugButtonsFile);
            stream.Close();
        }

        #endregion

        // Only the types of the debug buttons file may be read back
        private sealed class DebugButtonsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves with throwOnError false, so an unknown type yields null. Null matches
                // none of the allowed types and falls through to the exception.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                // The record array is allowed as well as the list, because a List<T> serializes
                // its backing array.
                if (type == typeof(DebugButtonsFileClass) || type == typeof(DebugButtonInformation) ||
                    type == typeof(List<DebugButtonInformation>) || type == typeof(DebugButtonInformation[]))
                    return type;
                throw new SerializationException("Unexpected type in debug buttons file.");
            }
        }
    }
}
