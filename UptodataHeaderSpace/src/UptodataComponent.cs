using System;
using SandboxHeaderSpace;

namespace UptodataHeaderSpace
{
    /// <summary>
    /// One installable part of an update: its files, the editions it applies to and its revision. It
    /// is downloaded as the cabinet GUID.cab.
    /// </summary>
    [Serializable]
    public class UptodataComponent
    {
        public string GUID = UptodataHeader.GenerateGUID();
        public string Name;
        public string Description;
        public int Revision;
        public FileItem FileItems = new FileItem();
        public UptodataVersionContainer Versions = new UptodataVersionContainer();
        /// <summary>
        /// Sizes in kB.
        /// </summary>
        public ulong CompressedSize, UncompressedSize;
        /// <summary>
        /// The component updates the updater itself; it is installed before, and apart from, the rest.
        /// </summary>
        public bool UptodataClient;
        /// <summary>
        /// Installing it means shutting the program down first.
        /// </summary>
        public bool ShutDown;
        public bool IsSilentInstall;
        /// <summary>
        /// The component is to be uninstalled.
        /// </summary>
        public bool IsRemove;
        public bool IsChecked = true;
        /// <summary>
        /// Edited since the last upload; FileHasChanged: its files, and so its cabinet, are new.
        /// </summary>
        public bool Changed, FileHasChanged;

        /// <summary>
        /// True when the edition is among those ticked for this component.
        /// </summary>
        public bool AppliesToVersion(SoftwareDescription Software)
        {
            SoftwareDescription Edition = Versions[Software];
            return Edition != null && Edition.Checked;
        }

        public ComparisonResultEnum CompareTo(UptodataComponent Other)
        {
            if (Revision < Other.Revision) return ComparisonResultEnum.Older;
            if (Revision > Other.Revision) return ComparisonResultEnum.Newer;
            return ComparisonResultEnum.Same;
        }
    }
}
