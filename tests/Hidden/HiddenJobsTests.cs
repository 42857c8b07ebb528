/*
 * Runs the main window's hidden jobs one at a time on the UI thread: debug buttons, firmware
 * wrapper, resistor converter, serial number runs, sample-time toggle, queue limits, F0
 * parameters, time zone and custom sensors. Each test opens a job from its handler and fills the
 * form's controls, found by name, then calls its handlers. It then checks the result in the
 * settings, a saved file or another window. Dialogs opened during a call are handled by the lambda
 * passed to Ui.Drive, which picks what to do by form type. Most tests put back the settings or
 * files they changed, so the shared session stays usable for the rest of the collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuxiliaryLibrary;
using DataNetR3;
using IxtaVex.Production;
using IxtaVex.Sensors;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.HiddenTests
{
    /// <summary>The jobs this edition hides behind its settings, each run from the main window's handler.</summary>
    [Collection("Hidden jobs")]
    public class HiddenJobsTests
    {
        private readonly HiddenJobsFixture Session;
        public HiddenJobsTests(HiddenJobsFixture fixture) { Session = fixture; }

        static T Field<T>(object owner, string name) { return Ui.Get<T>(owner, name); }

        /// <summary>
        /// Sets ProductionMode for the duration of run only; the finally restores the earlier value
        /// even when run throws.
        /// </summary>
        static void Production(bool on, Action run)
        {
            bool was = BaseSettingsFile.BaseSettings.ProductionMode;
            BaseSettingsFile.BaseSettings.ProductionMode = on;
            try { run(); }
            finally { BaseSettingsFile.BaseSettings.ProductionMode = was; }
        }

        [Fact]
        public void DebugButtonsAreSavedAndShownInTheMapDebugMenu()
        {
            Session.OnUi(() =>
            {
                DataNetFormParent parent = Ui.Parent;
                Production(true, () =>
                {
                    // What the settings load does in production mode.
                    DataNetR3.SettingsFile.DataNetSettings.DebugButtonsFile = DebugButtonsFileClass.LoadDebugButtonsFile();
                    // A random suffix makes the name unique, so Single can find exactly this
                    // button in the reloaded file.
                    string name = "Reset " + Guid.NewGuid().ToString("N").Substring(0, 6);
                    Ui.Drive(() => Ui.Click("DebugButtonsSettingsToolStripMenuItem_Click"), form =>
                    {
                        if (form is DebugButtonsForm)
                        {
                            Ui.Call(form, "AddDebugButton_Click", form, EventArgs.Empty);
                            Ui.Call(form, "CloseButton_Click", form, EventArgs.Empty);
                        }
                        else if (form is DebugButtonInfoForm)
                        {
                            Field<TextBox>(form, "NameTextBox").Text = name;
                            Field<TextBox>(form, "OpCodeTextBox").Text = "1F";
                            Field<TextBox>(form, "ParametersTextBox").Text = "0A0B";
                            Ui.Call(form, "FormOKButton_Click", form, EventArgs.Empty);
                        }
                    });
                    // Reads the file back from disk rather than the in-memory list, so the check
                    // proves the button was saved; 1F typed as text must arrive as the number
                    // 0x1F.
                    DebugButtonInformation saved = DebugButtonsFileClass.LoadDebugButtonsFile().DebugButtonInfoList.Single(b => b.Name == name);
                    Assert.Equal(0x1F, saved.OPCode);
                    Assert.Equal("0A0B", saved.ParametersString);
                    MapView map = Field<MapView>(parent, "MapViewChildForm");
                    ToolStripMenuItem root = Field<ContextMenuStrip>(map, "LoggerContextMenuStrip").Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Custom Debug Menus");
                    Assert.Contains(root.DropDownItems.Cast<ToolStripItem>(), i => i.Text == name);
                    // Removes the button from memory and saves again, so the file on disk keeps no
                    // test button.
                    DataNetR3.SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList.RemoveAll(b => b.Name == name);
                    DebugButtonsFileClass.SaveDebugButtonsFile(DataNetR3.SettingsFile.DataNetSettings.DebugButtonsFile);
                });
            });
        }

        [Fact]
        public void FirmwareWrapperIsBuiltFromHexAndStackFiles()
        {
            Session.OnUi(() =>
            {
                string dir = Path.Combine(Path.GetTempPath(), "hidden-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                string hex = Path.Combine(dir, "logger.hex"), stack = Path.Combine(dir, "stack.ebl"), wrapper = Path.Combine(dir, "wrapper.fwr");
                // As a PIC's .hex starts: an extended linear address record, then the 16-byte data records.
                System.Text.StringBuilder records = new System.Text.StringBuilder(":020000040000FA\r\n");
                // 700 records of 16 bytes each, starting at 0x0800 and rising by 16, give the
                // 11200 firmware bytes and the first address that are asserted below.
                for (int r = 0; r < 700; r++)
                    records.Append(":10" + (0x0800 + r * 16).ToString("X4") + "00" + string.Concat(Enumerable.Range(0, 16).Select(b => ((r + b) & 0xFF).ToString("X2"))) + "00\r\n");
                File.WriteAllText(hex, records.ToString());
                // 10000 bytes is not a multiple of 128, so the stack ends in a 16-byte remainder.
                File.WriteAllBytes(stack, Enumerable.Range(0, 10000).Select(b => (byte)b).ToArray());
                // Holds the path that the next file dialog opened by the calls below is answered
                // with, so it is set before each call that asks for a file.
                string next = null;
                Ui.Drive(() => Ui.Click("FirmwareWrapperToolStripMenuItem_Click"), form =>
                {
                    if (form is FirmwareWrapperForm)
                    {
                        DataGridView grid = Field<DataGridView>(form, "FirmwareDataGridView");
                        next = hex;
                        for (int r = 0; r < grid.Rows.Count; r++)
                            Ui.Call(form, "FirmwareDataGridView_CellMouseDoubleClick", grid, new DataGridViewCellMouseEventArgs(2, r, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                        foreach (DataGridViewRow row in grid.Rows)
                            row.Cells[1].Value = "2.5";
                        next = stack;
                        Ui.Call(form, "LoadStackFileButton_Click", form, EventArgs.Empty);
                        Field<TextBox>(form, "StackVersionTextBox").Text = "4.1";
                        Field<RichTextBox>(form, "CommentsRichTextBox").Text = "build 7";
                        next = wrapper;
                        Ui.Call(form, "SaveButton_Click", form, EventArgs.Empty);
                        // Closing here ends the Drive callback for the main form once the save has
                        // been triggered.
                        form.Close();
                    }
                    else if (!Ui.AnswerFileDialog(form, next)) form.Close();
                });
                FirmwareWrapperFile read = FirmwareWrapperFile.LoadFirmwareWrapperFile(wrapper);
                Assert.Equal("build 7", read.Comments);
                // The assertion expects each 128-byte block of the stack to take 133 bytes: 10000
                // / 128 gives 78 full blocks, and the 16-byte remainder adds one more, so 79 * 133
                // = 10507.
                Assert.Equal(10000 / 128 * 133 + 133, read.StackByteArray.Length);
                DeviceFirmwareInformation first = read.DeviceFirmwareList.First();
                Assert.Equal(700 * 16, first.FirmwareByteArray.Length);
                Assert.Equal(0x0800, first.FirmwareFirstMemoryAddress);
                // The 2.5 typed into cell 1 of every row must come back as the version of the
                // first device.
                Assert.Equal(2.5f, first.FirmwareVersion);
                Directory.Delete(dir, true);
            });
        }

        [Fact]
        public void ResistorValueConverterShowsCountAndTemperature()
        {
            Session.OnUi(() =>
            {
                Ui.Click("resistorValueConverterToolStripMenuItem_Click");
                // Last takes the newest converter if several are open.
                Form dialog = Application.OpenForms.OfType<DataNetR3.Dialogs.ResistorValueConverterDialog>().Last();
                try
                {
                    Field<TextBox>(dialog, "ResistorValueTextBox").Text = "5";
                    // The real value label must show the NTC conversion of the same count,
                    // computed with the arguments true and false.
                    Assert.Equal("32768", Field<Label>(dialog, "DigitalValueLabel").Text);
                    Assert.Equal(SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC].GetSensorValueFromDigitalValue(32768, true, false).ToString(), Field<Label>(dialog, "RealValueLabel").Text);
                    Field<TextBox>(dialog, "ResistorValueTextBox").Text = "0";
                    // Entering 0 must not make the dialog show 65536.
                    Assert.NotEqual("65536", Field<Label>(dialog, "DigitalValueLabel").Text);
                }
                finally { dialog.Close(); }
            });
        }

        [Fact]
        public void SerialNumberGeneratorSavesARunTheCoordinatorReads()
        {
            Session.OnUi(() =>
            {
                string path = Path.Combine(Path.GetTempPath(), "hidden-" + Guid.NewGuid().ToString("N") + SerialNumberCoordinator.k_FileExtention);
                DataNetFormParent parent = Ui.Parent;
                Ui.Drive(() => Ui.Call(parent, "serialNumber_Click", parent, EventArgs.Empty), form =>
                {
                    if (form is SerialNumberGenerator)
                    {
                        // First number 30000100 with count 3 gives 30000100, 30000101 and
                        // 30000102, which the coordinator must read back in that order.
                        Field<NumericUpDown>(form, "FirstSerialNumberUpDown").Value = 30000100;
                        Field<NumericUpDown>(form, "CountUpDown").Value = 3;
                        Ui.Call(form, "SaveButton_Click", form, EventArgs.Empty);
                        form.Close();
                    }
                    else Ui.AnswerFileDialog(form, path);
                });
                Assert.Equal(new[] { "30000100", "30000101", "30000102" }, SerialNumberCoordinator.LoadListFromFile(path));
                File.Delete(path);
            });
        }

        [Fact]
        public void AutocorrectSampleTimeToggleSetsTheSetting()
        {
            Session.OnUi(() =>
            {
                ToolStripMenuItem item = Field<ToolStripMenuItem>(Ui.Parent, "autocorrectSampleTimeToolStripMenuItem");
                bool before = item.Checked;
                // Clicking twice checks that both directions reach the setting and leaves the item
                // as it was found.
                item.PerformClick();
                Assert.Equal(!before, DataNetR3.SettingsFile.DorbeRioSettings.AutocorrectSampleTime);
                item.PerformClick();
                Assert.Equal(before, DataNetR3.SettingsFile.DorbeRioSettings.AutocorrectSampleTime);
            });
        }

        [Fact]
        public void TestFormSetsTheCommandQueueLimits()
        {
            Session.OnUi(() =>
            {
                var api = DataNetAPI.SettingsFile.DataNetAPISettings;
                // Both limits are bytes and are saved here, so the finally can put them back even
                // if an assertion fails.
                byte commands = api.MaximumCommandsToHandle, firmware = api.MaximumDownloadFirmwareCommandsToHandle;
                try
                {
                    Ui.Drive(() => Ui.Click("MainToolStripDataNetQueueManagementButton_Click"), form =>
                    {
                        // Forms of any other type are left alone.
                        if (!(form is TestForm)) return;
                        Field<TextBox>(form, "MaximumCommandsTextBox").Text = "7";
                        Field<TextBox>(form, "MaximumDownloadFirmwareCommandsTextBox").Text = "3";
                        Ui.Call(form, "button1_Click", form, EventArgs.Empty);
                    });
                    Assert.Equal(7, api.MaximumCommandsToHandle);
                    Assert.Equal(3, api.MaximumDownloadFirmwareCommandsToHandle);
                }
                finally { api.MaximumCommandsToHandle = commands; api.MaximumDownloadFirmwareCommandsToHandle = firmware; }
            });
        }

        /// <summary>The F0 parameters set and read back in Celsius and in Fahrenheit, always stored in Celsius.</summary>
        [Fact]
        public void F0ParametersAreStored()
        {
            Session.OnUi(() =>
            {
                var was = DataNetR3.SettingsFile.DataNetSettings.FunctionsParameters;
                bool celsius = BaseSettingsFile.BaseSettings.CelsiusMode;
                // Reads the stored values straight from the settings, which stay in Celsius
                // whatever the display mode.
                Func<string> stored = () => DataNetR3.SettingsFile.DataNetSettings.FunctionsParameters.ReferenceTemperature + " " + DataNetR3.SettingsFile.DataNetSettings.FunctionsParameters.TemperatureOfBacteriumDeath;
                // The form from its handler: reads what its boxes show, types the values given (null: none), then OK.
                Func<string, string, string> enter = (referenceText, deathText) =>
                {
                    string shown = null;
                    Ui.Drive(() => Ui.Click("functionsParametersToolStripMenuItem_Click"), form =>
                    {
                        if (!(form is FunctionsParametersForm)) return;
                        TextBox referenceBox = Field<TextBox>(form, "ReferenceTemperatureTextBox"), deathBox = Field<TextBox>(form, "TemperatureOfBacteriumDeathTextBox");
                        shown = referenceBox.Text + " " + deathBox.Text;
                        if (referenceText != null) referenceBox.Text = referenceText;
                        if (deathText != null) deathBox.Text = deathText;
                        Field<Button>(form, "FormOKButton").PerformClick();
                    });
                    return shown;
                };
                try
                {
                    BaseSettingsFile.BaseSettings.CelsiusMode = true;
                    // In Celsius mode 118.5 and 12 are stored as typed.
                    enter("118.5", "12");
                    Assert.Equal("118.5 12", stored());
                    // In Fahrenheit the form shows and takes Fahrenheit; what it stores stays Celsius.
                    BaseSettingsFile.BaseSettings.CelsiusMode = false;
                    // 118.5 C shows as 245.30 F and 12 C as 53.60 F with two decimals; the 212 F
                    // typed for the death temperature must be stored as 100 C.
                    Assert.Equal("245.30 53.60", enter(null, "212"));
                    Assert.Equal("118.5 100", stored());
                    BaseSettingsFile.BaseSettings.CelsiusMode = true;
                    // Back in Celsius mode the form shows the stored 118.5 and 100 with two
                    // decimals, and nothing is typed.
                    Assert.Equal("118.50 100.00", enter(null, null));
                }
                finally { DataNetR3.SettingsFile.DataNetSettings.FunctionsParameters = was; BaseSettingsFile.BaseSettings.CelsiusMode = celsius; }
            });
        }

        [Fact]
        public void TimeZoneComboSetsTheZone()
        {
            Session.OnUi(() =>
            {
                DataNetFormParent parent = Ui.Parent;
                ToolStripComboBox combo = Field<ToolStripComboBox>(parent, "UTCToolStripComboBox");
                var zones = BaseSettingsFile.BaseSettings.TimeZoneCollection;
                BaseSettingsFile.BaseSettings.UTC0 = true;
                try
                {
                    // As the main window's load fills it when UTC0 is on.
                    combo.ComboBox.BindingContext = new BindingContext();
                    combo.ComboBox.DataSource = zones;
                    combo.ComboBox.DisplayMember = "DisplayName";
                    // A zone other than the current one is chosen, so the assertion can only pass
                    // if the selection really changed the setting; First throws if the collection
                    // holds only the current zone.
                    TimeZoneInfo other = zones.First(z => z.Id != BaseSettingsFile.BaseSettings.TimeZoneId);
                    combo.SelectedIndex = zones.IndexOf(other);
                    Assert.Equal(other.Id, BaseSettingsFile.BaseSettings.TimeZoneId);
                }
                finally { BaseSettingsFile.BaseSettings.UTC0 = false; }
            });
        }

        [Fact]
        public void DefineSensorAddsACustomSensor()
        {
            Session.OnUi(() =>
            {
                var list = BaseSettingsFile.BaseSettings.DefinedSensorList;
                string name = "Flow" + Guid.NewGuid().ToString("N").Substring(0, 4);
                Ui.Drive(() => Ui.Click("DefineSensorToolStripMenuItem_Click"), form =>
                {
                    if (form is DefineSensorsForm)
                    {
                        Ui.Call(form, "AddSensorButton_Click", form, EventArgs.Empty);
                        Field<TextBox>(form, "SensorNameTextBox").Text = name;
                        Field<TextBox>(form, "SensorUnitTextBox").Text = "l/h";
                        Field<TextBox>(form, "BaseSensorValue1TextBox").Text = "0";
                        Field<TextBox>(form, "NewDefinedSensor1TextBox").Text = "0";
                        Field<TextBox>(form, "BaseSensorValue2TextBox").Text = "100";
                        Field<TextBox>(form, "NewDefinedSensor2TextBox").Text = "50";
                        Ui.Call(form, "SaveButton_Click", form, EventArgs.Empty);
                        // Cancel closes the form after the save; a MessageBoxForm opened meanwhile
                        // is closed without reading it.
                        Ui.Call(form, "CancelButton_Click", form, EventArgs.Empty);
                    }
                    else if (form.GetType().Name == "MessageBoxForm") form.Close();
                });
                // The sensor must be in the shared list exactly once, and it is removed after the
                // check so the session does not keep it.
                SystemSensorInformation sensor = list.Single(s => s.SensorName == name);
                Assert.Equal("l/h", sensor.SensorUnit);
                list.Remove(sensor);
            });
        }
    }
}
