// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Tools.Validation, the check of
// text typed into names, comments and reasons. Written from its callers; the rule is the one CFR.CFRSettingsFile
// applies to its own fields.
using System.Windows.Forms;

namespace AuxiliaryLibrary.Tools
{
    public static class Validation
    {
        /// <summary>
        /// Printable ASCII except space, double quote, ampersand, apostrophe, backslash and tilde; also Esc,
        /// Enter, Backspace, Ctrl+C, Ctrl+V, Ctrl+X and the degree sign (176).
        /// </summary>
        public static bool ValidateKey(byte AsciiChar)
        {
            if (AsciiChar >= 32 && AsciiChar <= 127)
                return !(AsciiChar == '"' || AsciiChar == '&' || AsciiChar == '\'' || AsciiChar == '\\' || AsciiChar == '~' || AsciiChar == ' ');
            return AsciiChar == 27 || AsciiChar == 13 || AsciiChar == 8 || AsciiChar == 3 || AsciiChar == 22 || AsciiChar == 24 || AsciiChar == 176;
        }

        /// <summary>
        /// True when every character passes ValidateKey. Otherwise the first character refused is shown to the user
        /// (text MSG414 from the program's strings, when the program has subscribed them) and false is returned.
        /// </summary>
        public static bool ValidateString(string Text)
        {
            if (Text == null)
                return true;
            foreach (char c in Text)
            {
                if (!ValidateKey((byte)c))
                {
                    string message = Settings.SettingsFile.GetMSG("MSG414");
                    if (message != null)
                        MessageBox.Show("'" + c + "': " + message, Settings.SettingsFile.ProjectName);
                    return false;
                }
            }
            return true;
        }
    }
}
