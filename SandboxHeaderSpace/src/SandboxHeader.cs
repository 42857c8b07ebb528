/*
 * Holds shared constants and finds the culture subfolders next to the executable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace SandboxHeaderSpace
{
    public static class SandboxHeader
    {
        public static CultureInfo[] GetAvailableCultures()
        {
            DirectoryInfo ExecutableDirectory = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
            DirectoryInfo[] Cultures = ExecutableDirectory.GetDirectories();
            List<CultureInfo> CultureList = new List<CultureInfo>();

            foreach (DirectoryInfo Culture in Cultures)
            {
                // Only five-character names with a dash at index 2, such as de-DE, are tried;
                // names like en or zh-Hans are skipped.
                if (Culture.Name.Length == 5 && Culture.Name[2] == '-')
                {
                    try
                    {
                        // A name the runtime rejects throws here and is dropped without notice.
                        CultureList.Add(new CultureInfo(Culture.Name));
                    }
                    catch (Exception e) { }
                }
            }

            if (CultureList.Count > 0)
            {
                return CultureList.ToArray();
            }

            // When no folder qualifies, this returns null rather than an empty array, so callers
            // must check for null.
            return null;
        }

        public static string AuxiliaryFile = "CmdUtility.exe";
        public static char[] InvalidChars = new char[] { '/', '\\', ':', '*', '?', '<', '>', '|' };
    }
}
