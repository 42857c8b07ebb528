/*
 * Gathers serial numbers from every file with the .psn extension in a SerialNumbers folder, which
 * is resolved against the current directory. It merges them into one sorted list without
 * duplicates and offers static helpers to load or save a single list file. The List property
 * rereads the folder on every access, so it reflects files added since construction. Unreadable
 * files contribute nothing, because load errors are swallowed.
 */
using System;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;
using System.IO;
using System.Windows.Forms;

namespace IxtaVex.Production
{
    ///This class coordinates the serial numbers that can be programmed
    /// during production and that a user can import and export between computers.
	/// 
	/// Only unique serials are kept, duplicates are removed.
    public class SerialNumberCoordinator
    {
        public const string k_DirPath = "SerialNumbers";
        public const string k_FileExtention = ".psn";
        List<string> m_List;
        public SerialNumberCoordinator()
        {
            loadExistFiles();
        }
        public List<string> List
        {
            get
            {
                loadExistFiles();
                return m_List;
            }
        }
        private void loadExistFiles()
        {
            // A new list is created rather than the old one cleared, so a list returned by an
            // earlier List call is not changed by a reload; a missing folder leaves the result
            // empty.
            m_List = new List<string>();
            if (Directory.Exists(k_DirPath))
            {
                string[] files = Directory.GetFiles(k_DirPath);
                foreach (string file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    // The extension comparison is case-sensitive, so a file ending in ".PSN" is
                    // skipped.
                    if (fi.Extension.Equals(k_FileExtention))
                    {
                        try
                        {
                            m_List.AddRange(LoadListFromFile(file));
                        }
                        catch { }
                    }
                }
                deleteDuplicates();
            }
        }

        void deleteDuplicates()
        {
            // Sorting places equal strings next to each other so a single pass can drop them.
            // After each removal, i steps back to recheck the same slot; for example [a, a, a, b]
            // becomes [a, a, b] and then [a, b].
            m_List.Sort();
            for (int i = 0; i < m_List.Count - 1; i++)
            {
                if (m_List[i] == m_List[i + 1])
                {
                    m_List.RemoveAt(i);
                    --i;
                }
            }
        }
        public static string FileDialogFilter()
        {
            return "Production Serial File (*"+k_FileExtention+")|*"+k_FileExtention;
        }
        /// <summary>
        /// Returns an empty list instead of throwing when the file cannot be read.
        /// </summary>
        public static List<string> LoadListFromFile(string i_FilePath)
        {
            List<string> sl = new List<string>();
            try
            {
                IO io = new IO(i_FilePath);
                sl = io.DecryptAndDeserialize<List<string>>();
            }
            catch { }
            return sl;
        }
        /// <summary>
        /// Reports success as a bool; any exception is swallowed and yields false.
        /// </summary>
        public static bool SaveListToFile(string i_FilePath, List<string> i_List)
        {
            bool returnValue = false;
            try
            {
                IO io = new IO(i_FilePath);
                io.EncryptAndSerialize(i_List);
                returnValue = true;
            }
            catch { }
            return returnValue;
        }

    }
}
