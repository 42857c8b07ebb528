// Stands in for LanguageForm of the LocalizationLibrary (not in the tree): the Help>Language dialog of
// DataNetFormParent.CallbacksAndLanguage.cs. The user picks a UI language; on OK the caller stores CultureInfo.LCID and restarts.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SandboxHeaderSpace;

namespace LocalizationLibrary
{
    public class LanguageForm : Form
    {
        private readonly List<CultureInfo> Cultures = new List<CultureInfo>();
        private readonly ListBox LanguageListBox = new ListBox();

        /// <summary>
        /// Language is the LCID kept in the settings (below 1 while none was chosen); that language, else the
        /// current UI language, is selected. The choices are English (the neutral resources) and the culture
        /// folders beside the program.
        /// </summary>
        public LanguageForm(int Language)
        {
            Cultures.Add(new CultureInfo("en-US"));
            CultureInfo[] Available = SandboxHeader.GetAvailableCultures();
            if (Available != null)
                foreach (CultureInfo Culture in Available)
                    if (Culture.LCID != Cultures[0].LCID)
                        Cultures.Add(Culture);

            int Current = Language > 0 ? Language : CultureInfo.CurrentUICulture.LCID;
            foreach (CultureInfo Culture in Cultures)
                LanguageListBox.Items.Add(Culture.NativeName);
            LanguageListBox.SelectedIndex = System.Math.Max(0, Cultures.FindIndex(c => c.LCID == Current));
            LanguageListBox.SetBounds(12, 12, 236, 160);
            LanguageListBox.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };

            Button ButtonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(92, 184, 75, 23) };
            Button ButtonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(173, 184, 75, 23) };

            Text = "Language";
            ClientSize = new Size(260, 219);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = ButtonOK;
            CancelButton = ButtonCancel;
            Controls.AddRange(new Control[] { LanguageListBox, ButtonOK, ButtonCancel });
        }

        /// <summary>The language selected in the list.</summary>
        public CultureInfo CultureInfo
        {
            get { return Cultures[LanguageListBox.SelectedIndex]; }
        }
    }
}
