using System;
using System.Collections;
using System.Collections.Generic;

namespace UptodataHeaderSpace
{
    /// <summary>
    /// A file or folder of a component (the fields FileFieldEnum names). A folder enumerates the items
    /// directly inside it.
    /// </summary>
    [Serializable]
    public class FileItem : IEnumerable<FileItem>
    {
        public string Name;
        public string GUID = UptodataHeader.GenerateGUID();
        /// <summary>
        /// Where the file lies on the machine the component was built on.
        /// </summary>
        public string FullName;
        public SpecialFolderEnum RootDestination = SpecialFolderEnum.Application;
        /// <summary>
        /// The path below RootDestination where the file is installed.
        /// </summary>
        public string RelativePath;
        public bool IsFile;
        public ulong kbSize;
        public readonly List<FileItem> Items = new List<FileItem>();

        public int Count { get { return Items.Count; } }

        public IEnumerator<FileItem> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
