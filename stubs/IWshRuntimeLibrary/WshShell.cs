// Stands in for the Windows Script Host object model (COM interop IWshRuntimeLibrary), which only Windows has: the
// shell object makes a shortcut, and saving it writes a Windows shell link (.lnk, the MS-SHLLINK format) with the
// target, working folder, description, icon and window style the caller set.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        int WindowStyle { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>A shortcut to be saved at PathLink; an existing one there is overwritten on Save.</summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private const int HasName = 0x4, HasRelativePath = 0x8, HasWorkingDir = 0x10, HasIconLocation = 0x40, IsUnicode = 0x80;
        private static readonly byte[] LinkCLSID = new Guid("00021401-0000-0000-C000-000000000046").ToByteArray();

        private readonly string PathLink;
        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string WorkingDirectory { get; set; }
        public string IconLocation { get; set; }
        public int WindowStyle { get; set; }

        public WshShortcut(string PathLink)
        {
            this.PathLink = PathLink;
            WindowStyle = 1;
        }

        public void Save()
        {
            int Flags = IsUnicode;
            if (!string.IsNullOrEmpty(Description)) Flags |= HasName;
            if (!string.IsNullOrEmpty(TargetPath)) Flags |= HasRelativePath;
            if (!string.IsNullOrEmpty(WorkingDirectory)) Flags |= HasWorkingDir;
            if (!string.IsNullOrEmpty(IconLocation)) Flags |= HasIconLocation;

            using (BinaryWriter Writer = new BinaryWriter(File.Create(PathLink)))
            {
                Writer.Write(0x4C);                      // HeaderSize
                Writer.Write(LinkCLSID);
                Writer.Write(Flags);
                Writer.Write(0);                         // FileAttributes
                Writer.Write(0L); Writer.Write(0L); Writer.Write(0L); // creation, access, write times
                Writer.Write(0);                         // FileSize
                Writer.Write(0);                         // IconIndex
                // Minimized (7) and maximized (3) are kept; every other style opens a normal window.
                Writer.Write(WindowStyle == 3 || WindowStyle == 7 ? WindowStyle : 1);
                Writer.Write((short)0);                  // HotKey
                Writer.Write((short)0); Writer.Write(0); Writer.Write(0); // reserved
                // StringData, in the order the format sets: name, relative path, working folder, icon.
                foreach (string Value in new string[] { Description, TargetPath, WorkingDirectory, IconLocation })
                {
                    if (string.IsNullOrEmpty(Value))
                        continue;
                    Writer.Write((ushort)Value.Length);
                    Writer.Write(Encoding.Unicode.GetBytes(Value));
                }
                Writer.Write(0);                         // TerminalBlock
            }
        }
    }
}
