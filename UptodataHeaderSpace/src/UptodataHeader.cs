using System;
using System.IO;
using System.Windows.Forms;
using SandboxHeaderSpace;

namespace UptodataHeaderSpace
{
    /// <summary>
    /// Names and places the updater shares: the metafile's name, the server's root folder, the local
    /// folder of component cabinets, the copy utility, and where each destination folder lies.
    /// </summary>
    public static class UptodataHeader
    {
        public static string MetafileName = "Settings.Uptodata";
        public static string RootApp = "/";
        public static string CabFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Cab");
        public static string CmdUtilityFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), SandboxHeader.AuxiliaryFile);
        public static string TemporaryUptodataInfoFile;

        public static string GenerateGUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The folder that a destination name (a SpecialFolderEnum name, as the top folders of a component
        /// cabinet are named) stands for; Application is the program's own folder. Throws for other names.
        /// </summary>
        public static string ParseDest(string Name)
        {
            SpecialFolderEnum Folder = (SpecialFolderEnum)Enum.Parse(typeof(SpecialFolderEnum), Name, true);
            if (!Enum.IsDefined(typeof(SpecialFolderEnum), Folder)) throw new ArgumentException(Name);
            if (Folder == SpecialFolderEnum.Application) return Path.GetDirectoryName(Application.ExecutablePath);
            return Environment.GetFolderPath((Environment.SpecialFolder)(int)Folder);
        }

        /// <summary>
        /// Where an installed file lies, or null when its destination folder does not exist on this system.
        /// </summary>
        public static string GetCurrentPath(SpecialFolderEnum RootDestination, string RelativePath)
        {
            string Root = ParseDest(RootDestination.ToString());
            if (string.IsNullOrEmpty(Root)) return null;
            return Path.Combine(Root, RelativePath.TrimStart('\\', '/'));
        }
    }
}
