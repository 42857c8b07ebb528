// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Security, the checks of the rights
// the program runs with (UAC and elevation on Windows; on Unix there is no UAC and root is the elevated user).
// Written from its callers.
using System;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AuxiliaryLibrary.Security
{
    /// <summary>Ends the program (or restarts it) when it cannot go on with the rights it has.</summary>
    public delegate void ExitDelegate();

    /// <summary>The rights level a program's manifest asks for.</summary>
    public enum PrivilegesLevelEnum
    {
        AsInvoker,
        Administrator
    }

    public static class Privileges
    {
        static bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX; }
        }

        /// <summary>Windows with User Account Control switched on; never on Unix.</summary>
        public static bool UACActivated
        {
            get
            {
                if (IsUnix)
                    return false;
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
                    {
                        object enableLUA = key == null ? null : key.GetValue("EnableLUA");
                        return enableLUA is int && (int)enableLUA != 0;
                    }
                }
                catch (Exception) { return false; }
            }
        }

        /// <summary>The process runs as an administrator (root on Unix).</summary>
        public static bool ProcessElevated
        {
            get
            {
                try
                {
                    if (IsUnix)
                        return Environment.UserName == "root";
                    return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch (Exception) { return false; }
            }
        }

        /// <summary>The user can create files in the folder (for a folder not made yet: in its nearest existing parent).</summary>
        public static bool HasWritePermissionOnDir(string Path)
        {
            try
            {
                DirectoryInfo folder = new DirectoryInfo(Path);
                while (folder != null && !folder.Exists)
                    folder = folder.Parent;
                if (folder == null)
                    return false;
                string probe = System.IO.Path.Combine(folder.FullName, "write-test-" + Guid.NewGuid().ToString("N"));
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose)) { }
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// True when the program has the rights it needs: UAC is off or the process is elevated. Otherwise the user
        /// is asked whether to restart with administrator rights; on yes Exit is called. False is returned whenever
        /// the rights are missing.
        /// </summary>
        /// <param name="Mandatory">true: the program cannot run on without the rights (the text says so).</param>
        public static bool CheckPrivileges(IWin32Window Owner, ExitDelegate Exit, bool Mandatory)
        {
            if (!UACActivated || ProcessElevated)
                return true;
            string text = Mandatory
                ? "This program needs administrator rights and will close. Restart it as an administrator now?"
                : "This action needs administrator rights. Restart the program as an administrator now?";
            if (MessageBox.Show(Owner, text, Settings.SettingsFile.ProjectName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes
                && Exit != null)
                Exit();
            return false;
        }
    }
}
