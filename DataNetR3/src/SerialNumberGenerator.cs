/*
 * Builds a fixed dialog where the user picks a first serial number and a count. On Save it writes
 * that run of consecutive numbers, through SerialNumberCoordinator, to a file chosen in a save
 * dialog. GenerateList reads both up-down controls only when Save is clicked. A failed write is
 * reported in a message box, and the dialog stays open since Save sets no DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Production;

namespace DataNetR3
{
    /// <summary>
    /// Production>Serial numbers: makes a run of consecutive serial numbers and saves it as a
    /// production serial file, the kind the serial-number coordinator reads from its folder.
    /// </summary>
    public class SerialNumberGenerator : Form
    {
        private readonly NumericUpDown FirstSerialNumberUpDown = new NumericUpDown();
        private readonly NumericUpDown CountUpDown = new NumericUpDown();

        public SerialNumberGenerator()
        {
            Label FirstLabel = new Label { Text = "First serial number:", Bounds = new Rectangle(12, 15, 130, 20) };
            FirstSerialNumberUpDown.Bounds = new Rectangle(148, 12, 120, 20);
            // Serial numbers range from 1 to uint.MaxValue, and GenerateList stops at that same
            // upper bound.
            FirstSerialNumberUpDown.Maximum = uint.MaxValue;
            FirstSerialNumberUpDown.Minimum = 1;
            Label CountLabel = new Label { Text = "How many:", Bounds = new Rectangle(12, 41, 130, 20) };
            CountUpDown.Bounds = new Rectangle(148, 38, 120, 20);
            CountUpDown.Minimum = 1;
            CountUpDown.Maximum = 100000;

            Button SaveButton = new Button { Text = "Save...", Bounds = new Rectangle(112, 72, 75, 23) };
            SaveButton.Click += new EventHandler(SaveButton_Click);
            Button CloseButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(193, 72, 75, 23) };

            Text = "Serial numbers";
            ClientSize = new Size(280, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = CloseButton;
            Controls.AddRange(new Control[] { FirstLabel, FirstSerialNumberUpDown, CountLabel, CountUpDown, SaveButton, CloseButton });
        }

        /// <summary>The serial numbers from the first one on, as many as asked.</summary>
        private List<string> GenerateList()
        {
            List<string> SerialNumbers = new List<string>();
            // Working in ulong keeps First + Index from wrapping past uint.MaxValue, so the loop
            // test can end the run there. For example, first 4294967290 with count 10 gives only
            // six numbers, 4294967290 to 4294967295.
            ulong First = (ulong)FirstSerialNumberUpDown.Value;
            for (ulong Index = 0; Index < (ulong)CountUpDown.Value && First + Index <= uint.MaxValue; Index++)
                SerialNumbers.Add((First + Index).ToString());
            return SerialNumbers;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog Dialog = new SaveFileDialog())
            {
                // Both the filter and the write go through SerialNumberCoordinator. Cancelling the
                // dialog returns without generating or writing anything.
                Dialog.Filter = SerialNumberCoordinator.FileDialogFilter();
                if (Dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (!SerialNumberCoordinator.SaveListToFile(Dialog.FileName, GenerateList()))
                    MessageBox.Show(this, "The file could not be written.", Text);
            }
        }
    }
}
