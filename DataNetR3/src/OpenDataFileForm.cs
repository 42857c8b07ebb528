/*
 * Builds a modal dialog that lists the configured loggers as checkable items and offers a
 * date-time range. OK is refused until at least one logger is ticked and the start lies strictly
 * before the end. Items are added in the order of the Loggers field, so GetSelectedDevices can map
 * a checked index straight back to a logger. The caller shows the dialog and, on DialogResult.OK,
 * reads the choice through GetSelectedDevices and GetFromToDates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Devices;

namespace DataNetR3
{
    /// <summary>
    /// File>Open: the user ticks the loggers whose recorded data is wanted and gives the date range
    /// to load. The caller reads the choice through GetSelectedDevices and GetFromToDates.
    /// </summary>
    public class OpenDataFileForm : Form
    {
        private readonly CheckedListBox DevicesCheckedListBox = new CheckedListBox();
        private readonly DateTimePicker FromDateTimePicker = new DateTimePicker();
        private readonly DateTimePicker ToDateTimePicker = new DateTimePicker();
        /// <summary>
        /// Kept so that list positions can be turned back into logger objects, because item i of
        /// the list is the text of Loggers[i].
        /// </summary>
        private readonly DeviceList<GenericLogger> Loggers;

        public OpenDataFileForm()
        {
            Loggers = SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>();
            // Each item reads as the comment followed by the serial number in brackets; this text
            // is only for display, since the selection is resolved by index.
            foreach (GenericLogger Logger in Loggers)
                DevicesCheckedListBox.Items.Add(Logger.Comment + " (" + Logger.SerialNumber + ")");

            Label DevicesLabel = new Label { Text = "Loggers:", Bounds = new Rectangle(12, 9, 360, 18) };
            DevicesCheckedListBox.Bounds = new Rectangle(12, 30, 360, 160);
            DevicesCheckedListBox.CheckOnClick = true;
            Label FromLabel = new Label { Text = "From:", Bounds = new Rectangle(12, 203, 50, 20) };
            Label ToLabel = new Label { Text = "To:", Bounds = new Rectangle(12, 231, 50, 20) };
            foreach (DateTimePicker Picker in new DateTimePicker[] { FromDateTimePicker, ToDateTimePicker })
            {
                Picker.Format = DateTimePickerFormat.Custom;
                Picker.CustomFormat = "dd/MM/yyyy HH:mm";
            }
            FromDateTimePicker.Bounds = new Rectangle(68, 200, 180, 20);
            ToDateTimePicker.Bounds = new Rectangle(68, 228, 180, 20);
            // The default range ends now and starts at midnight seven days back, so a dialog
            // opened at 15:30 spans midnight a week ago to 15:30 today.
            ToDateTimePicker.Value = DateTime.Now;
            FromDateTimePicker.Value = DateTime.Today.AddDays(-7);

            Button FormOKButton = new Button { Text = "OK", Bounds = new Rectangle(216, 262, 75, 23) };
            FormOKButton.Click += new EventHandler(FormOKButton_Click);
            // Cancel closes through its DialogResult without any checks, while OK has none of its
            // own, so closing on OK or Enter depends on the click handler.
            Button FormCancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(297, 262, 75, 23) };

            Text = "Open data";
            ClientSize = new Size(384, 297);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = FormOKButton;
            CancelButton = FormCancelButton;
            Controls.AddRange(new Control[] { DevicesLabel, DevicesCheckedListBox, FromLabel, FromDateTimePicker, ToLabel, ToDateTimePicker, FormOKButton, FormCancelButton });
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // Returning without setting DialogResult keeps the dialog open so the user can correct
            // the input.
            if (DevicesCheckedListBox.CheckedIndices.Count == 0)
            {
                MessageBox.Show(this, "Select at least one logger.", Text);
                return;
            }
            // Equal times are refused too, so an accepted range always has a positive length.
            if (FromDateTimePicker.Value >= ToDateTimePicker.Value)
            {
                MessageBox.Show(this, "The start of the range must come before its end.", Text);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>The loggers ticked in the list.</summary>
        public DeviceList<GenericDevice> GetSelectedDevices()
        {
            DeviceList<GenericDevice> Selected = new DeviceList<GenericDevice>();
            // A new list is built on every call from the checked positions, which index Loggers
            // directly.
            foreach (int Index in DevicesCheckedListBox.CheckedIndices)
                Selected.Add(Loggers[Index]);
            return Selected;
        }

        public void GetFromToDates(out DateTime FromDate, out DateTime ToDate)
        {
            FromDate = FromDateTimePicker.Value;
            ToDate = ToDateTimePicker.Value;
        }
    }
}
