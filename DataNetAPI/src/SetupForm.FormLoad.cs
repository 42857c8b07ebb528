/*
 * Fills the setup dialog when it loads, from the device in DataNetDeviceInfo and, when several
 * devices are set up together, from DataNetDeviceInfoList. SetupForm_Load first reads GSM
 * contacts, comment, version, battery and serial number from the device it was given. It then may
 * swap DataNetDeviceInfo for the first non-router in the list, and branches by device type into
 * router, coordinator or logger setup. For loggers it matches list entries by model to pick which
 * device feeds the temperature, humidity, NTC10K and current controls, then fills timing, title
 * and mode flags. InitializeLoggersList blanks per-device fields when a list is present, while
 * InitializeGSMSettings and UpdateContactList build the contact controls; the steps share form
 * fields such as DataNetDeviceInfo, the DNL model fields and
 * LastNumberOfSamplesBetweenTransmissions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.LoggerStateResources;

namespace DataNetAPI
{
    public partial class SetupForm : Form
    {
        //*******************************************************************
        #region Events
        //*******************************************************************
        # region private void SetupForm_Load(object sender, EventArgs e)
        /// <summary>
        /// SetupForm_Load method.
        /// </summary>
        /// <param name="sender">SetupForm_Load object that handles the loading of the SetupForm.</param>
        /// <param name="e">Object that contains the event information of sender.</param>
        private void SetupForm_Load(object sender, EventArgs e)
        {
            // GSM contacts are looked up by the serial number of the device the form was given,
            // before the device-list step further down can replace DataNetDeviceInfo.
            InitializeGSMSettings();
            // Only production mode makes the serial number editable; outside it this step leaves
            // the text box's Enabled state as it is.
            if (SettingsFile.BaseSettings.ProductionMode)
            {
                SerialNumberTextBox.Enabled = true;
            }

            // A receiver acting as coordinator or substitute receiver shows its network name in
            // the comment box, and every other device shows its own comment. The cast in the else
            // branch throws InvalidCastException if DataNetDeviceInfo does not derive from
            // GenericDevice.
            if (DataNetDeviceInfo is DataNetReceiverDevice && DataNetDeviceInfo.IsCoordinatorOrSubstituteReceiver())
            {
                CommentTextBox.Text = ((DataNetReceiverDevice)DataNetDeviceInfo).NetworkName;
            }
            else
            {
                CommentTextBox.Text = ((GenericDevice)DataNetDeviceInfo).Comment;
            }

            if (SettingsFile.BaseSettings.ProductionMode)
            {
                // Auto-comment applies only when it is enabled and AutoCommentIndex points inside
                // the list. For example, three entries allow indexes 0 to 2, while index 3 fails
                // the last test and leaves the controls editable.
                if (SettingsFile.DataNetAPISettings.UseAutoComment && SettingsFile.DataNetAPISettings.AutoCommentList != null &&
                    SettingsFile.DataNetAPISettings.AutoCommentList.Count > 0 &&
                    SettingsFile.DataNetAPISettings.AutoCommentList.Count > SettingsFile.DataNetAPISettings.AutoCommentIndex)
                {
                    // The chained assignment disables the comment box, its LCD option and label,
                    // and both temperature unit buttons in one statement, so the user cannot
                    // change them in this mode.
                    CommentOnLCDLabel.Enabled = CommentOnLCD.Enabled =
                        CommentTextBox.Enabled = FahrenheitRadioButton.Enabled = CelsiusRadioButton.Enabled = false;
                }
            }           

            // Like the comment above, these three fields come from the device passed in, not the
            // one chosen from the list below. InitializeLoggersList later replaces them with
            // placeholders when a device list is present.
            VersionTextBox.Text = ((GenericDevice)DataNetDeviceInfo).GetVersionString();
            BatteryLabel.Text = ((GenericDevice)DataNetDeviceInfo).GetBatteryString();
            SerialNumberTextBox.Text = ((GenericDevice)DataNetDeviceInfo).SerialNumber.ToString();

            // The battery images are read from LoggerStatesResource only while
            // GenericDevice.LoggerStatesResourceLock is held. This serializes the access with any
            // other code that takes the same lock.
            lock (GenericDevice.LoggerStatesResourceLock)
            {
                #region Battery

                // A level of 200 or more selects the AC image. Below that, the bands are 0–25,
                // 26–50, 51–75 and 76–100; for example, 60 fails the <26 and <51 tests and gets
                // SetupBatteryL3. A level from 101 to 199 matches no band and leaves the picture
                // unchanged.
                if (((GenericDevice)DataNetDeviceInfo).BatteryLevel >= 200)
                    BatteryPictureBox.Image = LoggerStatesResource.BatteryLevelAC;
                else
                    if (((GenericDevice)DataNetDeviceInfo).BatteryLevel < 26)
                        BatteryPictureBox.Image = LoggerStatesResource.SetupBatteryL1;
                    else
                        if (((GenericDevice)DataNetDeviceInfo).BatteryLevel < 51)
                            BatteryPictureBox.Image = LoggerStatesResource.SetupBatteryL2;
                        else
                            if (((GenericDevice)DataNetDeviceInfo).BatteryLevel < 76)
                                BatteryPictureBox.Image = LoggerStatesResource.SetupBatteryL3;
                            else
                                if (((GenericDevice)DataNetDeviceInfo).BatteryLevel < 101)
                                {
                                    BatteryPictureBox.Image = LoggerStatesResource.SetupBatteryL4;
                                }
                #endregion
            }

            #region DataNetDeviceInfo

            // With several devices selected, the first entry that is neither a ZigBee router nor a
            // DNR800 becomes DataNetDeviceInfo, and every step after this reads from it. If every
            // entry is a router type, DataNetDeviceInfo keeps the device it already had.
            if (DataNetDeviceInfoList != null)
            {
                foreach (DataNetDevice parInfo in DataNetDeviceInfoList)
                {
                    if (parInfo.DeviceType != DeviceTypeEnum.ZigBeeRouter &&
                        parInfo.DeviceType != DeviceTypeEnum.DNR800)
                    {
                        DataNetDeviceInfo = parInfo;
                        break;
                    }
                }
            }

            // Index 0 holds the MSG435 text and indexes 1 to 10 hold the numbers 1 to 10, so a
            // combo index equals the sample count it shows. A stored count of 3 selects index 3,
            // shown as "3"; a count of 0 selects the MSG435 entry; any value of 11 or more falls
            // back to index 0.
            AveragingComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG435"));
            for (byte Counter = 1; Counter <= 10; Counter++)
            {
                AveragingComboBox.Items.Add(Counter.ToString());
            }

            #region Settings

            // Averaging
            if (DataNetDeviceInfo.NumberOfSamplesToAverage < AveragingComboBox.Items.Count)
                AveragingComboBox.SelectedIndex = DataNetDeviceInfo.NumberOfSamplesToAverage;
            else
                AveragingComboBox.SelectedIndex = 0;

            #endregion Settings

            // Reception quality is read after the list step, so with several devices it reflects
            // the chosen one. InitializeLoggersList then overwrites the label with MSG434.
            ReceptionLabel.Text = DataNetDeviceInfo.GetReceptionQualityString();

            // Logger Type
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeRouter || 
                DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNR800)
            {
                // Routers and DNR800 units switch the form to router mode and skip all logger
                // setup below. InitializeLoggersList then builds the logger list page, but only
                // when DataNetDeviceInfoList is not null.
                ChangeToRouterMode();
                InitializeLoggersList();
            }
            else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                // A coordinator gets its own layout and skips the sensor, timing, title and
                // DaqLink setup that the logger branch performs.
                ChangeToCoordinatorMode();
            }
            else
            {
                #region Start Recording & Time Between Samples

                // Every remaining device type is treated as a logger, starting with the sample
                // interval controls.
                InitializeTimeBetweenSamples();

                // LastNumberOfSamplesBetweenTransmissions gets 1 when the device reports a value
                // not above 0, so it is at least 1 while the sensor steps run. The Times region
                // reassigns it from the device before InitializeTimeBetweenTransmissions.
                if (DataNetDeviceInfo.NumberOfSamplesBetweenTransmissions > 0)
                    LastNumberOfSamplesBetweenTransmissions = DataNetDeviceInfo.NumberOfSamplesBetweenTransmissions;
                else
                    LastNumberOfSamplesBetweenTransmissions = 1;
                #endregion

                // Both radio buttons are set from one flag, so exactly one of them ends up
                // checked.
                CelsiusRadioButton.Checked = DataNetDeviceInfo.ShowTemperatureInCelsius;
                FahrenheitRadioButton.Checked = !DataNetDeviceInfo.ShowTemperatureInCelsius;

                // The internal temperature controls are first filled from sensor 0 of the main
                // device. With a device list, this may be repeated below from the model chosen as
                // the temperature source.
                UpdateSensorInfo(DataNetDeviceInfo.SensorInfoList[0],
                                 InternalTemperatureLabel,
                                 TemperatureCheckBox,
                                 TemperatureHighAlarmCheckBox,
                                 TemperatureHighAlarmTextBox,
                                 TemperatureHighWarningCheckBox,
                                 TemperatureHighWarningTextBox,
                                 TemperatureLowAlarmCheckBox,
                                 TemperatureLowAlarmTextBox,
                                 TemperatureLowWarningCheckBox,
                                 TemperatureLowWarningTextBox);

                #region Temperature & Humidity
                // With a device list, each model family is looked up by type, so temperature,
                // humidity and external inputs can come from different devices. Without a list,
                // the else branch uses the single device directly.
                if (DataNetDeviceInfoList != null)
                {
                    DataNetDevice dataNetDeviceInfoHumidity = null;
                    DataNetDevice dataNetDeviceInfoTemperature = null;

                    // Each Find result is indexed at 0 to take its first match. The 910 family
                    // covers DNL910, DNL910PA and USB910, and the null checks below treat a model
                    // with no match as absent.
                    DNL910Device = DataNetDeviceInfoList.Find(delegate(DataNetDevice SearchedDataNetDeviceInfo) { return SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910; })[0];
                    // The chained assignment gives the 920-family match to DNL920Device,
                    // DataNetDeviceInfo and the humidity source in one statement. A 920-family
                    // device, when present, therefore becomes the main device for the rest of the
                    // method.
                    dataNetDeviceInfoHumidity = DataNetDeviceInfo = DNL920Device = DataNetDeviceInfoList.Find(delegate(DataNetDevice SearchedDataNetDeviceInfo) { return SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 || SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA || SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920; })[0];
                    DNL804Device = DataNetDeviceInfoList.Find(delegate(DataNetDevice SearchedDataNetDeviceInfo) { return SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804; })[0];
                    DNL808Device = DataNetDeviceInfoList.Find(delegate(DataNetDevice SearchedDataNetDeviceInfo) { return SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808; })[0];
                    DNL810Device = DataNetDeviceInfoList.Find(delegate(DataNetDevice SearchedDataNetDeviceInfo) { return SearchedDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL810; })[0];

                    // If no 920-family device was found, the main device falls back in the order
                    // 910, 810, 808, 804. For example, a list holding only a DNL808 and a DNL804
                    // ends with the DNL808 as the main device.
                    if (DataNetDeviceInfo == null)
                    {
                        DataNetDeviceInfo = DNL910Device;
                    }

                    if (DataNetDeviceInfo == null)
                    {
                        DataNetDeviceInfo = DNL810Device;
                    }

                    if (DataNetDeviceInfo == null)
                    {
                        DataNetDeviceInfo = DNL808Device;
                    }

                    if (DataNetDeviceInfo == null)
                    {
                        DataNetDeviceInfo = DNL804Device;
                    }

                    // Humidity comes from a 920-family device, or else a DNL810. When neither
                    // exists, the else branch below reads sensor 1 of the main device instead.
                    if (dataNetDeviceInfoHumidity == null)
                    {
                        dataNetDeviceInfoHumidity = DNL810Device;
                    }

                    // Temperature prefers a 910-family device, then a 920-family one, then a
                    // DNL810. For example, a list of a DNL910 and a DNL920 takes temperature from
                    // the 910 and humidity from the 920, while the 920 is the main device.
                    dataNetDeviceInfoTemperature = DNL910Device;

                    if (dataNetDeviceInfoTemperature == null)
                    {
                        dataNetDeviceInfoTemperature = DNL920Device;
                    }

                    if (dataNetDeviceInfoTemperature == null)
                    {
                        dataNetDeviceInfoTemperature = DNL810Device;
                    }

                    // When no temperature source is found, the temperature controls keep the
                    // values set from the main device above.
                    if (dataNetDeviceInfoTemperature != null)
                    {
                        UpdateSensorInfo(dataNetDeviceInfoTemperature.SensorInfoList[0],
                                         InternalTemperatureLabel,
                                         TemperatureCheckBox,
                                         TemperatureHighAlarmCheckBox,
                                         TemperatureHighAlarmTextBox,
                                         TemperatureHighWarningCheckBox,
                                         TemperatureHighWarningTextBox,
                                         TemperatureLowAlarmCheckBox,
                                         TemperatureLowAlarmTextBox,
                                         TemperatureLowWarningCheckBox,
                                         TemperatureLowWarningTextBox);
                    }

                    // Sensor 1 is always paired with the humidity controls, just as sensor 0 is
                    // with the temperature controls.
                    if (dataNetDeviceInfoHumidity != null)
                    {
                        UpdateSensorInfo(dataNetDeviceInfoHumidity.SensorInfoList[1],
                                         InternalHumidityLabel,
                                         HumidityCheckBox,
                                         HumidityHighAlarmCheckBox,
                                         HumidityHighAlarmTextBox,
                                         HumidityHighWarningCheckBox,
                                         HumidityHighWarningTextBox,
                                         HumidityLowAlarmCheckBox,
                                         HumidityLowAlarmTextBox,
                                         HumidityLowWarningCheckBox,
                                         HumidityLowWarningTextBox);
                    }
                    else
                    {
                        UpdateSensorInfo(DataNetDeviceInfo.SensorInfoList[1],
                                         InternalHumidityLabel,
                                         HumidityCheckBox,
                                         HumidityHighAlarmCheckBox,
                                         HumidityHighAlarmTextBox,
                                         HumidityHighWarningCheckBox,
                                         HumidityHighWarningTextBox,
                                         HumidityLowAlarmCheckBox,
                                         HumidityLowAlarmTextBox,
                                         HumidityLowWarningCheckBox,
                                         HumidityLowWarningTextBox);
                    }
                }
                else
                {
                    // With a single device, humidity is read from its own sensor 1. The device is
                    // then stored in the model field matching its type, so the NTC10K, current and
                    // internal-sensor checks below can find it.
                    UpdateSensorInfo(DataNetDeviceInfo.SensorInfoList[1],
                                         InternalHumidityLabel,
                                         HumidityCheckBox,
                                         HumidityHighAlarmCheckBox,
                                         HumidityHighAlarmTextBox,
                                         HumidityHighWarningCheckBox,
                                         HumidityHighWarningTextBox,
                                         HumidityLowAlarmCheckBox,
                                         HumidityLowAlarmTextBox,
                                         HumidityLowWarningCheckBox,
                                         HumidityLowWarningTextBox);

                    // Types outside these five families match no branch and leave every model
                    // field as it was.
                    if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910)
                        DNL910Device = DataNetDeviceInfo;
                    else
                        if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
                            DNL920Device = DataNetDeviceInfo;
                        else
                            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL810)
                                DNL810Device = DataNetDeviceInfo;
                            else
                                if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
                                    DNL808Device = DataNetDeviceInfo;
                                else
                                    if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
                                        DNL804Device = DataNetDeviceInfo;
                }
                #endregion

                #region External Sensors

                // Only the 910 and 920 families, including their PA and USB types, fill the four
                // external channels from sensors 2 to 5. The leading argument 0 to 3 pairs with
                // External1 to External4.
                if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
                {
                    UpdateSensorInfo(0, DataNetDeviceInfo.SensorInfoList[2],
                                     External1Label,
                                     External1CheckBox,
                                     External1ComboBox,
                                     External1NameTextBox,
                                     External1HighAlarmCheckBox,
                                     External1HighAlarmTextBox,
                                     External1HighWarningCheckBox,
                                     External1HighWarningTextBox,
                                     External1LowAlarmCheckBox,
                                     External1LowAlarmTextBox,
                                     External1LowWarningCheckBox,
                                     External1LowWarningTextBox);

                    UpdateSensorInfo(1, DataNetDeviceInfo.SensorInfoList[3],
                                     External2Label,
                                     External2CheckBox,
                                     External2ComboBox,
                                     External2NameTextBox,
                                     External2HighAlarmCheckBox,
                                     External2HighAlarmTextBox,
                                     External2HighWarningCheckBox,
                                     External2HighWarningTextBox,
                                     External2LowAlarmCheckBox,
                                     External2LowAlarmTextBox,
                                     External2LowWarningCheckBox,
                                     External2LowWarningTextBox);

                    UpdateSensorInfo(2, DataNetDeviceInfo.SensorInfoList[4],
                                     External3Label,
                                     External3CheckBox,
                                     External3ComboBox,
                                     External3NameTextBox,
                                     External3HighAlarmCheckBox,
                                     External3HighAlarmTextBox,
                                     External3HighWarningCheckBox,
                                     External3HighWarningTextBox,
                                     External3LowAlarmCheckBox,
                                     External3LowAlarmTextBox,
                                     External3LowWarningCheckBox,
                                     External3LowWarningTextBox);

                    UpdateSensorInfo(3, DataNetDeviceInfo.SensorInfoList[5],
                                     External4Label,
                                     External4CheckBox,
                                     External4ComboBox,
                                     External4NameTextBox,
                                     External4HighAlarmCheckBox,
                                     External4HighAlarmTextBox,
                                     External4HighWarningCheckBox,
                                     External4HighWarningTextBox,
                                     External4LowAlarmCheckBox,
                                     External4LowAlarmTextBox,
                                     External4LowWarningCheckBox,
                                     External4LowWarningTextBox);

                    // An NTC10K input is shown only when a DNL808 is known, reading that device's
                    // sensor 2. No checkbox is passed to UpdateSensorInfo here; instead the
                    // checkbox is forced visible and checked afterwards.
                    if (DNL808Device != null)
                    {
                        UpdateSensorInfo(DNL808Device.SensorInfoList[2], null, null,
                                         ExternalNTC10KHighAlarmCheckBox,
                                         ExternalNTC10KHighAlarmTextBox,
                                         ExternalNTC10KHighWarningCheckBox,
                                         ExternalNTC10KHighWarningTextBox,
                                         ExternalNTC10KLowAlarmCheckBox,
                                         ExternalNTC10KLowAlarmTextBox,
                                         ExternalNTC10KLowWarningCheckBox,
                                         ExternalNTC10KLowWarningTextBox);

                        ExternalNTC10KCheckBox.Visible = ExternalNTC10KCheckBox.Checked = true;
                    }
                    else
                    {
                        // With no DNL808, UpdateSensorInfo receives a null sensor together with
                        // the label, and the checkbox is hidden and unchecked.
                        UpdateSensorInfo(null, ExternalNTC10KLabel, null,
                                         ExternalNTC10KHighAlarmCheckBox,
                                         ExternalNTC10KHighAlarmTextBox,
                                         ExternalNTC10KHighWarningCheckBox,
                                         ExternalNTC10KHighWarningTextBox,
                                         ExternalNTC10KLowAlarmCheckBox,
                                         ExternalNTC10KLowAlarmTextBox,
                                         ExternalNTC10KLowWarningCheckBox,
                                         ExternalNTC10KLowWarningTextBox);
                        ExternalNTC10KCheckBox.Visible = ExternalNTC10KCheckBox.Checked = false;
                    }

                    // The current input follows the same pattern. It uses sensor 2 of the DNL804
                    // when one is known, or otherwise a null sensor with ExternalCurrentLabel.
                    if (DNL804Device != null)
                    {
                        UpdateSensorInfo(0, DNL804Device.SensorInfoList[2], null,
                                         ExternalCurrentCheckBox,
                                         ExternalCurrentComboBox,
                                         ExternalCurrentNameTextBox,
                                         ExternalCurrentHighAlarmCheckBox,
                                         ExternalCurrentHighAlarmTextBox,
                                         ExternalCurrentHighWarningCheckBox,
                                         ExternalCurrentHighWarningTextBox,
                                         ExternalCurrentLowAlarmCheckBox,
                                         ExternalCurrentLowAlarmTextBox,
                                         ExternalCurrentLowWarningCheckBox,
                                         ExternalCurrentLowWarningTextBox);

                        ExternalCurrentCheckBox.Visible = ExternalCurrentCheckBox.Checked = true;
                    }
                    else
                    {
                        UpdateSensorInfo(0, null, ExternalCurrentLabel,
                                         ExternalCurrentCheckBox,
                                         ExternalCurrentComboBox,
                                         ExternalCurrentNameTextBox,
                                         ExternalCurrentHighAlarmCheckBox,
                                         ExternalCurrentHighAlarmTextBox,
                                         ExternalCurrentHighWarningCheckBox,
                                         ExternalCurrentHighWarningTextBox,
                                         ExternalCurrentLowAlarmCheckBox,
                                         ExternalCurrentLowAlarmTextBox,
                                         ExternalCurrentLowWarningCheckBox,
                                         ExternalCurrentLowWarningTextBox);
                        ExternalCurrentCheckBox.Visible = ExternalCurrentCheckBox.Checked = false;
                    }
                }
                else
                {
                    // External Sensors
                    UpdateSensorInfo(0, null, External1Label,
                                     External1CheckBox,
                                     External1ComboBox,
                                     External1NameTextBox,
                                     External1HighAlarmCheckBox,
                                     External1HighAlarmTextBox,
                                     External1HighWarningCheckBox,
                                     External1HighWarningTextBox,
                                     External1LowAlarmCheckBox,
                                     External1LowAlarmTextBox,
                                     External1LowWarningCheckBox,
                                     External1LowWarningTextBox);

                    // All four external channels get a null sensor for device types outside the
                    // 910 and 920 families.
                    UpdateSensorInfo(1, null, External2Label,
                                     External2CheckBox,
                                     External2ComboBox,
                                     External2NameTextBox,
                                     External2HighAlarmCheckBox,
                                     External2HighAlarmTextBox,
                                     External2HighWarningCheckBox,
                                     External2HighWarningTextBox,
                                     External2LowAlarmCheckBox,
                                     External2LowAlarmTextBox,
                                     External2LowWarningCheckBox,
                                     External2LowWarningTextBox);

                    UpdateSensorInfo(2, null, External3Label,
                                     External3CheckBox,
                                     External3ComboBox,
                                     External3NameTextBox,
                                     External3HighAlarmCheckBox,
                                     External3HighAlarmTextBox,
                                     External3HighWarningCheckBox,
                                     External3HighWarningTextBox,
                                     External3LowAlarmCheckBox,
                                     External3LowAlarmTextBox,
                                     External3LowWarningCheckBox,
                                     External3LowWarningTextBox);

                    UpdateSensorInfo(3, null, External4Label,
                                     External4CheckBox,
                                     External4ComboBox,
                                     External4NameTextBox,
                                     External4HighAlarmCheckBox,
                                     External4HighAlarmTextBox,
                                     External4HighWarningCheckBox,
                                     External4HighWarningTextBox,
                                     External4LowAlarmCheckBox,
                                     External4LowAlarmTextBox,
                                     External4LowWarningCheckBox,
                                     External4LowWarningTextBox);

                    // These devices also have the temperature unit choice and the
                    // sound-alarm-on-warning option hidden.
                    TemperatureUnitsLabel.Visible = CelsiusRadioButton.Visible = FahrenheitRadioButton.Visible = false;
                    SoundAlarmOnWarningCheckBox.Visible = false;

                    // The humidity controls are reset with a null sensor unless the main device is
                    // a DNL810. This replaces whatever the humidity step above filled in.
                    if (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL810)
                    {
                        UpdateSensorInfo(null, InternalHumidityLabel, HumidityCheckBox, HumidityHighAlarmCheckBox, HumidityHighAlarmTextBox, HumidityHighWarningCheckBox, HumidityHighWarningTextBox, HumidityLowAlarmCheckBox, HumidityLowAlarmTextBox, HumidityLowWarningCheckBox, HumidityLowWarningTextBox);
                    }

                    // A known DNL808 feeds the NTC10K controls from its sensor 2, just as in the
                    // 910/920 branch.
                    if (DNL808Device != null)
                    {
                        UpdateSensorInfo(DNL808Device.SensorInfoList[2], null, null,
                                         ExternalNTC10KHighAlarmCheckBox,
                                         ExternalNTC10KHighAlarmTextBox,
                                         ExternalNTC10KHighWarningCheckBox,
                                         ExternalNTC10KHighWarningTextBox,
                                         ExternalNTC10KLowAlarmCheckBox,
                                         ExternalNTC10KLowAlarmTextBox,
                                         ExternalNTC10KLowWarningCheckBox,
                                         ExternalNTC10KLowWarningTextBox);

                        ExternalNTC10KCheckBox.Visible = ExternalNTC10KCheckBox.Checked = true;
                    }
                    else
                    {
                        // Without a known DNL808, a main device of type DNL808 uses its own sensor
                        // 2. Unlike the branch above, this call passes ExternalNTC10KCheckBox to
                        // UpdateSensorInfo.
                        if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
                        {
                            UpdateSensorInfo(DataNetDeviceInfo.SensorInfoList[2],
                                             null,
                                             ExternalNTC10KCheckBox,
                                             ExternalNTC10KHighAlarmCheckBox,
                                             ExternalNTC10KHighAlarmTextBox,
                                             ExternalNTC10KHighWarningCheckBox,
                                             ExternalNTC10KHighWarningTextBox,
                                             ExternalNTC10KLowAlarmCheckBox,
                                             ExternalNTC10KLowAlarmTextBox,
                                             ExternalNTC10KLowWarningCheckBox,
                                             ExternalNTC10KLowWarningTextBox);

                            ExternalNTC10KCheckBox.Visible = ExternalNTC10KCheckBox.Checked = true;
                        }
                        else
                        {
                            UpdateSensorInfo(null, ExternalNTC10KLabel, null,
                                             ExternalNTC10KHighAlarmCheckBox,
                                             ExternalNTC10KHighAlarmTextBox,
                                             ExternalNTC10KHighWarningCheckBox,
                                             ExternalNTC10KHighWarningTextBox,
                                             ExternalNTC10KLowAlarmCheckBox,
                                             ExternalNTC10KLowAlarmTextBox,
                                             ExternalNTC10KLowWarningCheckBox,
                                             ExternalNTC10KLowWarningTextBox);
                            ExternalNTC10KCheckBox.Visible = ExternalNTC10KCheckBox.Checked = false;
                        }
                    }

                    // A known DNL804 feeds the current controls from its sensor 2, with the
                    // checkbox shown and checked.
                    if (DNL804Device != null)
                    {
                        UpdateSensorInfo(0, DNL804Device.SensorInfoList[2], null,
                                         ExternalCurrentCheckBox,
                                         ExternalCurrentComboBox,
                                         ExternalCurrentNameTextBox,
                                         ExternalCurrentHighAlarmCheckBox,
                                         ExternalCurrentHighAlarmTextBox,
                                         ExternalCurrentHighWarningCheckBox,
                                         ExternalCurrentHighWarningTextBox,
                                         ExternalCurrentLowAlarmCheckBox,
                                         ExternalCurrentLowAlarmTextBox,
                                         ExternalCurrentLowWarningCheckBox,
                                         ExternalCurrentLowWarningTextBox);

                        ExternalCurrentCheckBox.Visible = ExternalCurrentCheckBox.Checked = true;
                    }
                    else
                    {
                        // Without a known DNL804, a main device of type DNL804 uses its own sensor
                        // 2. Any other device gets a null sensor, and the current checkbox is
                        // hidden and unchecked.
                        if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
                        {
                            UpdateSensorInfo(0,
                                             DataNetDeviceInfo.SensorInfoList[2],
                                             null,
                                             ExternalCurrentCheckBox,
                                             ExternalCurrentComboBox,
                                             ExternalCurrentNameTextBox,
                                             ExternalCurrentHighAlarmCheckBox,
                                             ExternalCurrentHighAlarmTextBox,
                                             ExternalCurrentHighWarningCheckBox,
                                             ExternalCurrentHighWarningTextBox,
                                             ExternalCurrentLowAlarmCheckBox,
                                             ExternalCurrentLowAlarmTextBox,
                                             ExternalCurrentLowWarningCheckBox,
                                             ExternalCurrentLowWarningTextBox);

                            ExternalCurrentCheckBox.Visible = ExternalCurrentCheckBox.Checked = true;
                        }
                        else
                        {
                            UpdateSensorInfo(0, null, ExternalCurrentLabel,
                                         ExternalCurrentCheckBox,
                                         ExternalCurrentComboBox,
                                         ExternalCurrentNameTextBox,
                                         ExternalCurrentHighAlarmCheckBox,
                                         ExternalCurrentHighAlarmTextBox,
                                         ExternalCurrentHighWarningCheckBox,
                                         ExternalCurrentHighWarningTextBox,
                                         ExternalCurrentLowAlarmCheckBox,
                                         ExternalCurrentLowAlarmTextBox,
                                         ExternalCurrentLowWarningCheckBox,
                                         ExternalCurrentLowWarningTextBox);
                            ExternalCurrentCheckBox.Visible = ExternalCurrentCheckBox.Checked = false;
                        }
                    }
                    // Internal Sensors
                    if (DNL920Device == null && DNL910Device == null && DNL810Device == null)
                    {
                        // The internal temperature controls are reset with a null sensor only when
                        // no 920, 910 or 810 device is known, for example in a setup of only
                        // DNL808 and DNL804 units.
                        UpdateSensorInfo(null, InternalTemperatureLabel, TemperatureCheckBox, TemperatureHighAlarmCheckBox, TemperatureHighAlarmTextBox, TemperatureHighWarningCheckBox, TemperatureHighWarningTextBox, TemperatureLowAlarmCheckBox, TemperatureLowAlarmTextBox, TemperatureLowWarningCheckBox, TemperatureLowWarningTextBox);
                    }
                }

                // The current checkbox is disabled on every logger path, so its checked state
                // comes only from the code above, not from the user.
                ExternalCurrentCheckBox.Enabled = false;
                // The sensor type and custom name labels show only when a 920, 910 or 804 device
                // is known, or when the main device is one of those types.
                SensorTypeLabel.Visible =
                    CustomSensorNameLabel.Visible =
                    (DNL920Device != null || DNL910Device != null || DNL804Device != null ||
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 ||
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA ||
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920 ||
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || 
                     DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804);
                #endregion External Sensors

                #region Times

                // Number Of Samples Between Transmissions
                LastNumberOfSamplesBetweenTransmissions = DataNetDeviceInfo.NumberOfSamplesBetweenTransmissions;
                // InitializeTimeBetweenTransmissions runs after
                // LastNumberOfSamplesBetweenTransmissions has been set from the device just above.
                InitializeTimeBetweenTransmissions();

                // All three pickers are loaded from the device first, so
                // ValidateAlarmPreAlarmDelay runs only once both delay pickers hold the device's
                // values.
                InitializeDateTimePicker(AlarmDelayDateTimePicker, DataNetDeviceInfo.AlarmDelay);
                InitializeDateTimePicker(PreAlarmDelayDateTimePicker, DataNetDeviceInfo.PreAlarmDelay);
                InitializeDateTimePicker(AlarmDurationDateTimePicker, DataNetDeviceInfo.AlarmDuration);

                ValidateAlarmPreAlarmDelay();

                SoundAlarmOnWarningCheckBox.Checked = DataNetDeviceInfo.IndicateAlarmOnPreAlarm;

                #endregion Times

                #region Extended Property Window Title

                // A running device gets the MSG433 text appended to the title only when one device
                // at most is being set up. A list of two or more entries leaves the title
                // unchanged.
                if (DataNetDeviceInfo.StatusRun)
                {
                    if (DataNetDeviceInfoList == null || (DataNetDeviceInfoList != null && DataNetDeviceInfoList.Count < 2))
                    {
                        this.Text = this.Text + " " + SettingsFile.BaseSettings.GetString("MSG433");
                    }
                }
                
                // The network name is appended after a run of spaces when
                // AllLoggersAreFromTheSameNetwork accepts the list, except for DaqLink devices.
                if (DataNetDevice.AllLoggersAreFromTheSameNetwork(DataNetDeviceInfoList) && !DataNetDeviceInfo.IsDaqLink)
                {
                    this.Text = this.Text + "                         " + DataNetDeviceInfo.NetworkNameFullString;
                }
                #endregion Extended Property Window Title

                // This call runs after every per-device value is filled. With a device list, the
                // identity, battery and reception fields set earlier are therefore replaced by
                // placeholders.
                InitializeLoggersList();

                if (DataNetDeviceInfo.IsDaqLink)
                {
                    // For DaqLink devices LoggerMode2 is read as bits: value 2 drives the cyclic
                    // checkbox and value 1 the anti-tamper one. For example, LoggerMode2 = 3
                    // checks both boxes and 2 checks only cyclic.
                    CyclicCheckBox.Checked = !((DataNetDeviceInfo.LoggerMode2 & 2) == 0);

                    // In CFR mode, anti-tamper is forced on and locked whatever the device bit
                    // says. Otherwise it mirrors bit value 1 and stays editable.
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        AntiTamperModeCheckBox.Checked = true;
                        AntiTamperModeCheckBox.Enabled = false;
                    }
                    else
                    {
                        AntiTamperModeCheckBox.Checked = !((DataNetDeviceInfo.LoggerMode2 & 1) == 0);
                        AntiTamperModeCheckBox.Enabled = true;
                    }
                }
            }
            #endregion DataNetDeviceInfo

            #region GSM

            // The GSM tab is removed by its key when the main device, which may be the one chosen
            // from the list, does not report GSM support.
            if (!((GenericDevice)DataNetDeviceInfo).GSMSupported)
            {
                SetupTabControl.TabPages.RemoveByKey("GSMSettings");
            }

            #endregion GSM
        }
        /// <summary>
        /// Initializes GSM Settings.
        /// </summary>
        private void InitializeGSMSettings()
        {
            // With no TCP-to-COM device list configured, no contacts are loaded and the contact
            // panel keeps whatever controls it already has.
            if (SettingsFile.BaseSettings.TCPToComDeviceList == null)
                return;

            // The device is matched by serial number. A null result means it has no TCP-to-COM
            // entry, and no contacts are shown.
            TCPToComDevice tcpToComDevice = SettingsFile.BaseSettings.TCPToComDeviceList.GetTCPToComDeviceIfExists(((GenericDevice)DataNetDeviceInfo).SerialNumber);

            if (tcpToComDevice != null)
            {
                // At most two GSM contacts are shown; any extra ones trigger the limit message in
                // UpdateContactList.
                UpdateContactList(tcpToComDevice.GSMContactInfoList.ToArray(), 2);
            }
        }
        /// <summary>
        /// Updates de contact list
        /// </summary>
        /// <param name="Contacts">Contacts to add.</param>
        /// <param name="MaxContacts">Max Contacts allowed.</param>
        private void UpdateContactList(BaseContactInformation[] Contacts, int MaxContacts)
        {
            // The panel is cleared first, so each call replaces the shown contacts rather than
            // adding to them, and the count check below starts from zero.
            ContactInfoFlowLayout.Controls.Clear();
            
            foreach (BaseContactInformation parBaseContactInfoInstance in Contacts)
            {
                // Every entry is cast to ContactInformation before the count check. An entry of
                // another type therefore throws InvalidCastException, even if it would not have
                // been shown.
                ContactInformation parContactInfoInstance = (ContactInformation)parBaseContactInfoInstance;

                // Controls are added while the panel holds fewer than MaxContacts. For example,
                // three contacts with MaxContacts 2 add the first two; the third shows the limit
                // message and ends the loop.
                if (ContactInfoFlowLayout.Controls.Count < MaxContacts)
                {
                    DataNetAPI.Controls.ContactControl parControl = new DataNetAPI.Controls.ContactControl(parContactInfoInstance);
                    // Each control gets RemoveContactControl as its remove callback, so removing a
                    // contact from the panel goes through this form's handler.
                    parControl.RemoveContactControl = new DataNetAPI.Controls.RemoveContactControlDelegate(RemoveContactControl);
                    ContactInfoFlowLayout.Controls.Add(parControl);
                }
                else
                {
                    // The message joins the MSG1368 text, the limit number and the MSG1369 text,
                    // and it is shown once before the loop stops.
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1368") + MaxContacts + SettingsFile.BaseSettings.GetString("MSG1369"));
                    break;
                }
            }

        }
        /// <summary>
        /// Intializes the loggers list.
        /// </summary>
        private void InitializeLoggersList()
        {
            // This method does nothing for a single device. With a device list, it fills the
            // logger list page and disables or blanks every field that belongs to one device only.
            if (DataNetDeviceInfoList != null)
            {
                InitializeLoggerListPage();
                
                CommentLabel.Enabled = false;
                CommentTextBox.TextAlign = HorizontalAlignment.Center;
                // MSG397 is the shared placeholder for the comment, serial number and version
                // boxes. The next line disables the comment box together with its LCD option and
                // label.
                CommentTextBox.Text = SettingsFile.BaseSettings.GetString("MSG397");
                CommentOnLCDLabel.Enabled = CommentOnLCD.Enabled = CommentTextBox.Enabled = false;

                SerialNumberLabel.Enabled = false;
                SerialNumberTextBox.Text = SettingsFile.BaseSettings.GetString("MSG397");
                SerialNumberTextBox.Enabled = false;

                FirmwareVersionLabel.Enabled = false;
                VersionTextBox.Text = SettingsFile.BaseSettings.GetString("MSG397");
                VersionTextBox.Enabled = false;

                // The battery image is hidden, and the battery, reception and recording time
                // labels get fixed texts and are disabled in place of any single device's value.
                BatteryPictureBox.Visible = false;
                BatteryLabel.Text = SettingsFile.BaseSettings.GetString("MSG432");
                BatteryLabel.Enabled = false;

                ReceptionLabel.Text = SettingsFile.BaseSettings.GetString("MSG434");
                ReceptionLabel.Enabled = false;
                RecordingTimeLabel.Text = SettingsFile.BaseSettings.GetString("MSG1042");
                RecordingTimeLabel.Enabled = false;
            }
        }
        #endregion private void SetupForm_Load(object sender, EventArgs e)
        #endregion Events
    }
}
