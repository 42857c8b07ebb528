using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SandboxHeaderSpace;

namespace UptodataHeaderSpace
{
    /// <summary>
    /// The update metafile: the components of a release, binary-serialized. The server holds the
    /// release's metafile; the local one records what is installed.
    /// </summary>
    [Serializable]
    public class UptodataFile
    {
        public string Name;
        public UptodataComponentContainer ComponentContainer = new UptodataComponentContainer();
        [NonSerialized]
        private string path;

        /// <summary>
        /// The file it was loaded from or is saved to.
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public bool Valid { get { return CheckIntegrity(); } }

        public static UptodataFile Create(string Name)
        {
            return new UptodataFile { Name = Name };
        }

        /// <summary>
        /// A new, empty metafile that saves to FullPath; nothing is written until it is updated.
        /// </summary>
        public static UptodataFile Create(string InternalName, string FullPath)
        {
            return new UptodataFile { Name = InternalName, Path = FullPath };
        }

        public static UptodataFile Load(string Path)
        {
            using (FileStream Stream = File.OpenRead(Path))
            {
                UptodataFile Metafile = (UptodataFile)new BinaryFormatter().Deserialize(Stream);
                Metafile.Path = Path;
                return Metafile;
            }
        }

        public void Save()
        {
            using (FileStream Stream = File.Create(Path))
                new BinaryFormatter().Serialize(Stream, this);
        }

        /// <summary>
        /// True when every component has a GUID of its own and a file list.
        /// </summary>
        public bool CheckIntegrity()
        {
            if (ComponentContainer == null) return false;
            System.Collections.Generic.HashSet<string> GUIDs = new System.Collections.Generic.HashSet<string>();
            foreach (UptodataComponent Component in ComponentContainer)
                if (string.IsNullOrEmpty(Component.GUID) || !GUIDs.Add(Component.GUID) || Component.FileItems == null)
                    return false;
            return true;
        }

        public bool Contains(string GUID)
        {
            return ComponentContainer.Contains(GUID);
        }

        /// <summary>
        /// The components of this metafile that Local lacks or holds in an older revision, and those to
        /// uninstall that Local holds; with SoftwareIDs, only those applying to one of them.
        /// </summary>
        public UptodataComponentContainer GetComponents(UptodataFile Local, SoftwareDescription[] SoftwareIDs)
        {
            UptodataComponentContainer Components = new UptodataComponentContainer();
            foreach (UptodataComponent Component in ComponentContainer)
            {
                UptodataComponent Installed = Local == null ? null : Local.ComponentContainer[Component.GUID];
                if (Component.IsRemove ? Installed == null : Installed != null && Component.CompareTo(Installed) != ComparisonResultEnum.Newer)
                    continue;
                if (SoftwareIDs != null && !Array.Exists(SoftwareIDs, Software => Component.AppliesToVersion(Software)))
                    continue;
                Components.Add(Component);
            }
            return Components;
        }

        /// <summary>
        /// Records the components as installed (those to uninstall as gone) and saves the metafile.
        /// </summary>
        public void Update(UptodataComponentContainer Components)
        {
            foreach (UptodataComponent Component in Components)
            {
                if (Component.IsRemove) ComponentContainer.Remove(Component.GUID);
                else ComponentContainer.Add(Component);
            }
            if (Path != null) Save();
        }
    }
}
