// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Utilities, the shared data folder
// and small helpers. Written from its callers.
using System;
using System.Text;
using System.Windows.Forms;

namespace AuxiliaryLibrary
{
    public static class Utilities
    {
        public enum StringTypeEnum
        {
            /// <summary>Upper-case letters and digits.</summary>
            UpperCase,
            /// <summary>Upper- and lower-case letters and digits.</summary>
            Full
        }

        static readonly Random random = new Random();

        /// <summary>
        /// The folder for data shared by the program's users, without a trailing separator. Windows: the common
        /// application data folder. Unix (Mono): that folder (/usr/share) is not writable, so the user's data folder
        /// ($XDG_DATA_HOME or ~/.local/share) is used instead.
        /// </summary>
        public static string AllUsersPath
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
                    return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).TrimEnd('/');
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).TrimEnd('\\');
            }
        }

        /// <summary>The digits of the text, in order: "COM12" gives "12", "+1 (555) 010" gives "1555010".</summary>
        public static string ExtractNumbers(string Text)
        {
            StringBuilder digits = new StringBuilder();
            if (Text != null)
                foreach (char c in Text)
                    if (c >= '0' && c <= '9')
                        digits.Append(c);
            return digits.ToString();
        }

        /// <summary>A random string of upper-case letters and digits.</summary>
        public static string GenerateString(int Length)
        {
            return GenerateString(Length, StringTypeEnum.UpperCase);
        }

        public static string GenerateString(int Length, StringTypeEnum StringType)
        {
            string chars = StringType == StringTypeEnum.Full
                ? "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789"
                : "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            StringBuilder text = new StringBuilder(Length);
            lock (random)
                for (int i = 0; i < Length; i++)
                    text.Append(chars[random.Next(chars.Length)]);
            return text.ToString();
        }

        /// <summary>Shows a delay in minutes in a time picker as hours and minutes of today (read back as Hour * 60 + Minute).</summary>
        public static void InitializeDateTimePicker(ref DateTimePicker Picker, short Minutes)
        {
            int minutes = Math.Max(0, Math.Min((int)Minutes, 24 * 60 - 1));
            if (string.IsNullOrEmpty(Picker.CustomFormat))
                Picker.CustomFormat = "HH:mm";
            Picker.Value = DateTime.Today.AddMinutes(minutes);
        }

        /// <summary>True when Type is BaseType or derives from (or implements) it.</summary>
        public static bool OfType(Type Type, Type BaseType)
        {
            return BaseType.IsAssignableFrom(Type);
        }
    }
}
