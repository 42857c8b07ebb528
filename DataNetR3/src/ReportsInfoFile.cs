/*
 * Stores report profiles and the reports folder path in a binary file under the all-users settings
 * folder, kept in one shared static instance. Loading starts from a fresh instance and replaces it
 * with the file's contents if the file exists. Whether or not that works, it then ensures a
 * reports folder exists and turns each profile's saved contact IDs back into contact objects.
 * Saving reverses this: contact objects become ID lists, then the whole instance is written. The
 * static methods all dereference the shared instance, so loading should come first.
 */
using IxtaVex.Devices;
using IxtaVex.Report;
using IxtaVex;
using IxtaVex.Settings;
using AuxiliaryLibrary;
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace DataNetR3
{
    /// <summary>
    /// Only instance data (profile list, counter, folder paths) goes into the file; the static
    /// members manage the shared instance.
    /// </summary>
    [Serializable()]
    internal class ReportsInfoFile
    {
        public ReportsInfoFile()
        {
            if (ReportProfileList == null)
                ReportProfileList = new List<ReportProfileInformation>();
        }

        [NonSerialized]
        private static string DataNetReportsInfoFileName = IxtaVex.Settings.SettingsFile.AllUsersPath + @"\ReportsInfo.dri";

        /// <summary>
        /// Shared instance that every static method reads and writes; each load replaces it.
        /// </summary>
        [NonSerialized]
        public static ReportsInfoFile DataNetReportsInfoFile;


        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {

        }


        public static void SaveDataNetReportsInfoFile()
        {
            // If nothing was loaded, an empty instance is written, so the file always exists after
            // a save.
            if (DataNetReportsInfoFile == null)
                DataNetReportsInfoFile = new ReportsInfoFile();
            // Must run before serializing, because only the ID lists, not the linked contact
            // objects, are turned back into contacts on load.
            SaveContacts();
            BinaryFormatter formatter = new BinaryFormatter();
            // FileMode.Create truncates any existing file, so the whole instance is rewritten each
            // time.
            Stream stream = new FileStream(DataNetReportsInfoFileName, FileMode.Create, FileAccess.Write, FileShare.None);
            formatter.Serialize(stream, DataNetReportsInfoFile);
            stream.Close();
        }

        public static void LoadDataNetReportsInfoFile(SList<IxtaVex.ContactInformation> ContactsInfoList, SList<IxtaVex.GroupContactsInformation> GroupContactsInfoList)
        {
            // A fresh instance comes first, so a missing or unreadable file leaves empty defaults
            // in place.
            DataNetReportsInfoFile = new ReportsInfoFile();

            try
            {
                FileInfo DataNetReportsInfoFileInfo = new FileInfo(DataNetReportsInfoFileName);

                if (DataNetReportsInfoFileInfo.Exists)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new SavedFileBinder(new AllowAllAssemblyVersionsDeserializationBinder(Assembly.GetExecutingAssembly(), "DataNet", "DataNetR3"));
                    Stream stream = DataNetReportsInfoFileInfo.OpenRead();
                    DataNetReportsInfoFile = (ReportsInfoFile)formatter.Deserialize(stream);
                    stream.Close();
                }
            }
            catch (Exception E)
            {
                // Load errors only reach the console; the fresh instance from above stays in use.
                Console.WriteLine(E.Message);
            }
            finally
            {
                // Runs after success or failure alike, so the folder, profile list and contact
                // links are always set up before the settings initialize their reports.
                CreateReportsFolder();
                // Deserialization skips constructors and field initializers, so a file saved
                // without a list yields null here.
                if (DataNetReportsInfoFile.ReportProfileList == null)
                    DataNetReportsInfoFile.ReportProfileList = new List<ReportProfileInformation>();
                InitContacts(ContactsInfoList, GroupContactsInfoList);
                SettingsFile.DataNetSettings.InitializeBoomerangReport();
                SettingsFile.DataNetSettings.InitializeZallanexReports();
            }
        }

        /// <summary>
        /// For each profile, looks up each saved ID first among single contacts, then among group
        /// contacts. A single contact wins if both share an ID. IDs with no match are dropped: IDs
        /// [3, 7] where only 3 exists give a one-item list.
        /// </summary>
        private static void InitContacts(SList<IxtaVex.ContactInformation> ContactsInfoList, SList<IxtaVex.GroupContactsInformation> GroupContactsInfoList)
        {
            foreach (ReportProfileInformation ReportProfileInfo in DataNetReportsInfoFile.ReportProfileList)
            {
                SList<IxtaVex.BaseContactInformation> ContactList = new SList<IxtaVex.BaseContactInformation>();
                foreach (int ContactID in ReportProfileInfo.ContactIDList)
                {
                    IxtaVex.BaseContactInformation ContactInfo = ContactsInfoList.Find(delegate(IxtaVex.ContactInformation tmpContactInfo)
                    {
                        return tmpContactInfo.ContactID == ContactID;
                    });
                    if (ContactInfo == null)
                        ContactInfo = GroupContactsInfoList.Find(delegate(IxtaVex.GroupContactsInformation GroupContactsInfo)
                        {
                            return GroupContactsInfo.ContactID == ContactID;
                        });
                    if (ContactInfo != null)
                        ContactList.Add(ContactInfo);
                }
                ReportProfileInfo.ContactList = ContactList;
            }

        }

        /// <summary>
        /// A profile with a null contact list gets an empty ID list, not null.
        /// </summary>
        private static void SaveContacts()
        {
            foreach (ReportProfileInformation ReportProfileInfo in DataNetReportsInfoFile.ReportProfileList)
            {
                List<int> ContactIDList = new List<int>();
                if (ReportProfileInfo.ContactList != null)
                {
                    foreach (IxtaVex.BaseContactInformation ContactInfo in ReportProfileInfo.ContactList)
                        ContactIDList.Add(ContactInfo.ContactID);
                }
                ReportProfileInfo.ContactIDList = ContactIDList;
            }

        }

        /// <summary>
        /// Returns false only if both the default and fallback folders fail. An empty or null path
        /// becomes AllUsersPath + "\Reports\", and both path properties get the same value.
        /// </summary>
        public static bool CreateReportsFolder()
        {
            try
            {
                if (DataNetReportsInfoFile.ReportsFolderPath == null || DataNetReportsInfoFile.ReportsFolderPath == "")
                    DataNetReportsInfoFile.NewReportsFolderPath = DataNetReportsInfoFile.ReportsFolderPath = IxtaVex.Settings.SettingsFile.AllUsersPath + @"\Reports\";
                DirectoryInfo ReportFilesFolder = new DirectoryInfo(DataNetReportsInfoFile.ReportsFolderPath);
                if (!ReportFilesFolder.Exists)
                    ReportFilesFolder.Create();
                return true;
            }
            catch (Exception)
            {
                try
                {
                    // The flag limits this message to its first showing. A later failure still
                    // switches to the fallback folder without showing it again.
                    if (!SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath)
                    {
                        SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath = true;
                        IxtaVex.Forms.FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + DataNetReportsInfoFile.ReportsFolderPath + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"), 0);
                    }
                    // The fallback overwrites any user-chosen path. No separator is added here, so
                    // the alternative folder path must end with one.
                    DataNetReportsInfoFile.NewReportsFolderPath = DataNetReportsInfoFile.ReportsFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Reports\";
                    DirectoryInfo ReportFilesFolder = new DirectoryInfo(DataNetReportsInfoFile.ReportsFolderPath);
                    if (!ReportFilesFolder.Exists)
                        ReportFilesFolder.Create();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

        }

        public string ReportsFolderPath
        {
            get
            {
                return _ReportsFolderPath;
            }
            set
            {
                _ReportsFolderPath = value;
            }
        }

        public string NewReportsFolderPath
        {
            get
            {
                return _NewReportsFolderPath;
            }
            set
            {
                _NewReportsFolderPath = value;
            }
        }

        public List<ReportProfileInformation> ReportProfileList = new List<ReportProfileInformation>();

        public int ReportProfileCounter = 0;

        private string _ReportsFolderPath;
        private string _NewReportsFolderPath;
    }
}
