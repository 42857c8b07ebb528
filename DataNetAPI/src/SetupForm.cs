using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using IxtaVex;
using DataNetAPI.Controls;


namespace DataNetAPI
{
    /// <summary>
    /// Form used to configure the setup parameters of the devices.
    /// </summary>
    public partial class SetupForm : Form
    {
        /// <summary>
        /// Create a SetupForm object.
        /// </summary>
        /// <param name="DataNetDeviceInfo">The DataNetDevice object from which all available data should be sent.</param>
        /// <param name="DataNetDeviceInfoList">The list of DataNetDevice objects available.</param>
        public SetupForm(DataNetDevice DataNetDeviceInfo, DeviceList<DataNetDevice> DataNetDeviceInfoList)
        {
            this.ShowInTaskbar = false;
            // CommandList always holds six entries: slots 0 to 3 are the per-sensor commands of
            // the standard loggers, slot 4 serves the DNL808 and slot 5 the DNL804. The accessors
            // below index these slots directly, so removing an entry breaks them.
            this.CommandList = new List<CommandParameters>();
            this.CommandList.Add(new CommandParameters());
            this.CommandList.Add(new CommandParameters());
            this.CommandList.Add(new CommandParameters());
            this.CommandList.Add(new CommandParameters());
            this.CommandList.Add(new CommandParameters());
            this.CommandList.Add(new CommandParameters());
            this.DataNetDeviceInfo = DataNetDeviceInfo;
            this.DataNetDeviceInfoList = DataNetDeviceInfoList;
            // The fields above are set before InitializeComponent, so anything the designer code
            // runs can already see the command slots and the device list.
            InitializeComponent();

            //Si ha sido configurado para usar el icono de Datanet como icono para las ventanas, lo pone en lugar del de por defecto.
            this.Icon = SettingsFile.BaseSettings.GetIcon();

            //Si no hay lista de device sse borra la tabPage que la contiene
            if (DataNetDeviceInfoList == null)
            {
                // ReSharper disable once PossibleNullReferenceException
                this.SetupTabControl.TabPages.Remove(this.DeviceListPage);
            }

            //Si es DaqLink puede que haya que cambiar los mensajes de cada dispositivo.
            if (DataNetDeviceInfo.IsDaqLink && !DataNetDeviceInfo.GSMSupported)
            {
                // For DaqLink loggers without GSM the transmission interval label is reused to
                // show the interval between alarms instead.
                this.TimeBetweenTransmissionsLabel.Text = SettingsFile.BaseSettings.GetString("MSG850");  // "Intervalo entre alarmas:";
            }
            else
            {
                // The extra transmissions interval label is only kept for DaqLink loggers without
                // GSM support.
                this.TransmissionsIntervalLabel.Visible = false;
            }
            //no tiene sentido reconfigurar los enviados
            if (DataNetDeviceInfo.IsDaqLink)
            {
                // The reception label is hidden but its position is kept, because the cyclic
                // checkbox is moved into that spot just below.
                this.ReceptionLabel.Visible = false;
                //el checkbox para cuando rellamar solo existe en 250s sin llamadas gsm
                this.AntiTamperModeCheckBox.Visible = !DataNetDeviceInfo.GSMSupported;
                this.CyclicCheckBox.Visible = true;
                this.CyclicCheckBox.Location = this.ReceptionLabel.Location;
            }
        }

        /// <summary>
        /// Returns a new list of CommandParameters containing the parameters that should be sent to each sensor in the SetupForm.
        /// </summary>
        /// <param name="CurtrentDataNetDeviceInfo">The current DataNetDevice object.</param>
        /// <returns>Returns the new list of commands if the device is found in the control list, null otherwhise.</returns>
        public List<CommandParameters> GetCommandListCopy(DataNetDevice CurtrentDataNetDeviceInfo)
        {
            //comprube si el dispositivo esta en la tabla
            var myIndex = this.DataNetDeviceInfoList.FindIndex(DeviceInfo => DeviceInfo == CurtrentDataNetDeviceInfo);
            // The index found in DataNetDeviceInfoList is used as a grid row index, so the two
            // must stay in the same order; a device missing from the list or beyond the grid rows
            // yields null instead of a command list.
            if (myIndex < 0 || myIndex >= DeviceGridView.Rows.Count)
            {
                return null;
            }
            // Column 1 of the grid holds the device comment; a null cell is cast to a null comment
            // without error.
            var DeviceComment = (string)DeviceGridView.Rows[myIndex].Cells[1].Value;
            var returnValue = new List<CommandParameters>();
            // DNL804 and DNL808 loggers receive a single command from their own slot; every other
            // model receives the four per-sensor commands from slots 0 to 3.
            if (CurtrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
            {
                // Each command is copied before it is adjusted, so the per-device comment and
                // humidity change never alter the shared entries in CommandList.
                returnValue.Add(GetAdjustedCommand(CurtrentDataNetDeviceInfo, new CommandParameters(CommandList[5]), DeviceComment));
            }
            else if (CurtrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
            {
                returnValue.Add(GetAdjustedCommand(CurtrentDataNetDeviceInfo, new CommandParameters(CommandList[4]), DeviceComment));
            }
            else
            {
                for (var i = 0; i < 4; i++)
                {
                    returnValue.Add(GetAdjustedCommand(CurtrentDataNetDeviceInfo, new CommandParameters(CommandList[i]), DeviceComment));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns a SetupCommandParameters structure with the the commands for setup the device.
        /// </summary>
        /// <param name="CurrentDataNetDeviceInfo">The current DataNetDevice object.</param>
        /// <returns>The final structure with all the parameters to configure the device.</returns>
        public SetupCommandParameters GetSetupCommandParameters(DataNetDevice CurrentDataNetDeviceInfo)
        {
            // The logger-wide fields come from one slot only: slot 4 for DNL808, slot 5 for
            // DNL804, otherwise slot 0. The DNL808 branch adds no sensor parameters at all.
            var setupCommandParameters = new SetupCommandParameters(CurrentDataNetDeviceInfo);
            // copia los datos del LCD del sensor 0 a los campos del dataLogger
            if (CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
            {
                setupCommandParameters.UpdateLoggerParameters(CommandList[4]);
            }
            else if (CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
            {
                setupCommandParameters.UpdateLoggerParameters(CommandList[5]);
                setupCommandParameters.UpdateSensorParameters(CommandList[5]);
            }
            else
            {
                setupCommandParameters.UpdateLoggerParameters(CommandList[0]);
                for (var i = 0; i < 4; i++)
                {
                    setupCommandParameters.UpdateSensorParameters(CommandList[i]);
                }
            }

            // Names, units and the grid comment are only copied when a device list exists; without
            // one and in production mode the serial number typed for slot 0 is used instead.
            if (DataNetDeviceInfoList != null && DataNetDeviceInfoList.Count > 0)
            {
                //si el datanet es de las antiguas tenemos que copiar manualmente los nombres de los sensores
                if (CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
                {
                    for (var i = (byte)0; i < 4; i++)
                    {
                        // For these models SensorInfoList entries 2 to 5 match setup sensors 0 to
                        // 3. The name and unit are only kept when the same kind of sensor is still
                        // set up in that slot.
                        if (CurrentDataNetDeviceInfo.SensorInfoList[2 + i].SensorExists && CurrentDataNetDeviceInfo.SensorInfoList[2 + i].SensorType == setupCommandParameters.SensorInfoArray[i].SensorType)
                        {
                            //si es el mismo tipo de sensor copiamos los nombrs y las unidades
                            setupCommandParameters.SensorInfoArray[i].SensorName = CurrentDataNetDeviceInfo.SensorInfoList[2 + i].SensorName;
                            setupCommandParameters.SensorInfoArray[i].SensorUnit = CurrentDataNetDeviceInfo.SensorInfoList[2 + i].SensorUnit;
                        }
                    }

                }
                //tb copiamos el commentario de la grid (si esta en el listado)
                //comprube si el dispositivo esta en la tabla
                var myIndex = this.DataNetDeviceInfoList.FindIndex(DeviceInfo => DeviceInfo == CurrentDataNetDeviceInfo);
                // The same list index to grid row rule as in GetCommandListCopy applies; if it
                // fails, the comment that came from the command parameters stays as it is.
                if (myIndex >= 0 && myIndex < DeviceGridView.Rows.Count)
                {
                    setupCommandParameters.Comment = (string)DeviceGridView.Rows[myIndex].Cells[1].Value;
                }
            }
            else if (SettingsFile.BaseSettings.ProductionMode)
            {
                setupCommandParameters.SerialNumber = CommandList[0].SerialNumber;
            }
            // The device is set again after all the updates, so the result always points to the
            // device passed in.
            setupCommandParameters.DataNetDeviceInfo = CurrentDataNetDeviceInfo;
            return setupCommandParameters;
        }

        /// <summary>
        /// Adds some special features to a sensor command.
        /// </summary>
        /// <param name="CurtrentDataNetDeviceInfo">The current DataNetDevice object.</param>
        /// <param name="NewCommandParameters">The command parameters to be adjusted.</param>
        /// <param name="DeviceComment">The comment of the DataNetDevice.</param>
        /// <returns>The adjusted command.</returns>
        public CommandParameters GetAdjustedCommand(DataNetDevice CurtrentDataNetDeviceInfo, CommandParameters NewCommandParameters, string DeviceComment)
        {
            // The passed command object is changed in place and returned, so callers pass in a
            // copy when the original must stay unchanged.
            NewCommandParameters.DataNetDeviceInfo = CurtrentDataNetDeviceInfo;
            NewCommandParameters.Comment = DeviceComment;
            //Debe desabilitarse la humedad interna si este sensor se encuentra ausente.
            if (!CurtrentDataNetDeviceInfo.SensorInfoList[1].SensorExists)
            {
                NewCommandParameters.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
            }

            return NewCommandParameters;
        }

        /// <summary>
        /// List with all the available commands based on the visible controls in the SetupForm.
        /// </summary>
        public List<CommandParameters> CommandList;
        /// <summary>
        /// DataNetDevice instance used for Parameters initialization.
        /// </summary>

        private DataNetDevice DataNetDeviceInfo;
        /// <summary>
        /// DataNetDevice instance used for DNL910 initialization.
        /// </summary>
        private DataNetDevice DNL910Device;
        /// <summary>
        /// DataNetDevice instance used for DNL920 initialization.
        /// </summary>
        private DataNetDevice DNL920Device;
        /// <summary>
        /// DataNetDevice instance used for DNL804 initialization.
        /// </summary>
        private DataNetDevice DNL804Device;
        /// <summary>
        /// DataNetDevice instance used for DNL808 initialization.
        /// </summary>
        private DataNetDevice DNL808Device;
        /// <summary>
        /// DataNetDevice instance used for DNL810 initialization.
        /// </summary>
        private DataNetDevice DNL810Device;

        /// <summary>
        /// DataNetDevice list with all the available instances.
        /// </summary>
        private DeviceList<DataNetDevice> DataNetDeviceInfoList;
        private IContainer components;
        private Label CommentLabel;
        private TextBox CommentTextBox;
        private CheckBox TemperatureCheckBox;
        private CheckBox HumidityCheckBox;
        private ComboBox External1ComboBox;
        private ComboBox External2ComboBox;
        private ComboBox External3ComboBox;
        private ComboBox External4ComboBox;
        private Label FirmwareVersionLabel;
        private TextBox VersionTextBox;
        private Label BatteryLabel;
        private Label HighAlarmLabel;
        private Label LowAlarmLabel;
        private Button SendSetupButton;
        private DateTimePicker TimeBetweenSamplesDateTimePicker;
        private Label TimeBetweenSamplesLabel;
        private Label TimeBetweenTransmissionsLabel;
        private RadioButton CelsiusRadioButton;
        private RadioButton FahrenheitRadioButton;
        private Label TemperatureUnitsLabel;
        private CheckBox External1CheckBox;
        private CheckBox External2CheckBox;
        private CheckBox External3CheckBox;
        private CheckBox External4CheckBox;
        private TextBox TemperatureLowAlarmTextBox;
        private TextBox HumidityLowAlarmTextBox;
        private TextBox External2LowAlarmTextBox;
        private TextBox External3LowAlarmTextBox;
        private TextBox External4LowAlarmTextBox;
        private TextBox External1LowAlarmTextBox;
        private TextBox External1HighAlarmTextBox;
        private TextBox External4HighAlarmTextBox;
        private TextBox External3HighAlarmTextBox;
        private TextBox External2HighAlarmTextBox;
        private TextBox HumidityHighAlarmTextBox;
        private TextBox TemperatureHighAlarmTextBox;
        private ComboBox TimeBetweenTransmissionsComboBox;
        private Button CloseButton;
        private TextBox External1NameTextBox;
        private TextBox External2NameTextBox;
        private TextBox External3NameTextBox;
        private TextBox External4NameTextBox;
        private Label ReceptionLabel;
        private Button SendSetupAndRunButton;
        private TabControl SetupTabControl;
        private TabPage DeviceSetupPage;
        private TabPage AlarmSetupPage;
        private Label LowWarningLabel;
        private Label HighWarningLabel;
        private TextBox TemperatureLowWarningTextBox;
        private TextBox External1HighWarningTextBox;
        private TextBox HumidityLowWarningTextBox;
        private TextBox External4HighWarningTextBox;
        private TextBox External2LowWarningTextBox;
        private TextBox External3HighWarningTextBox;
        private TextBox External3LowWarningTextBox;
        private TextBox External2HighWarningTextBox;
        private TextBox External4LowWarningTextBox;
        private TextBox HumidityHighWarningTextBox;
        private TextBox External1LowWarningTextBox;
        private TextBox TemperatureHighWarningTextBox;
        private CheckBox HumidityHighWarningCheckBox;
        private CheckBox External1HighWarningCheckBox;
        private CheckBox External3HighWarningCheckBox;
        private CheckBox External2HighWarningCheckBox;
        private CheckBox External4HighWarningCheckBox;
        private CheckBox TemperatureHighWarningCheckBox;
        private CheckBox HumidityLowWarningCheckBox;
        private CheckBox External1LowWarningCheckBox;
        private CheckBox External3LowWarningCheckBox;
        private CheckBox External2LowWarningCheckBox;
        private CheckBox External4LowWarningCheckBox;
        private CheckBox TemperatureLowWarningCheckBox;
        private CheckBox HumidityLowAlarmCheckBox;
        private CheckBox External1LowAlarmCheckBox;
        private CheckBox External3LowAlarmCheckBox;
        private CheckBox External2LowAlarmCheckBox;
        private CheckBox External4LowAlarmCheckBox;
        private CheckBox TemperatureLowAlarmCheckBox;
        private CheckBox HumidityHighAlarmCheckBox;
        private CheckBox External1HighAlarmCheckBox;
        private CheckBox External3HighAlarmCheckBox;
        private CheckBox External2HighAlarmCheckBox;
        private CheckBox External4HighAlarmCheckBox;
        private CheckBox TemperatureHighAlarmCheckBox;
        private Label External4Label;
        private Label External3Label;
        private Label External2Label;
        private Label External1Label;
        private Label InternalHumidityLabel;
        private Label InternalTemperatureLabel;
        private Label AlarmDurationLabel;
        private Label AlarmDelayLabel;
        private DateTimePicker AlarmDurationDateTimePicker;
        private DateTimePicker AlarmDelayDateTimePicker;
        private Label label1;
        private CheckBox SoundAlarmOnWarningCheckBox;
        private TextBox SerialNumberTextBox;
        private Label SerialNumberLabel;
        private TabPage DeviceListPage;
        private DataGridView DeviceGridView;
        private DataGridViewTextBoxColumn SerialNumberColumn;
        private DataGridViewTextBoxColumn CommentColumn;
        private PictureBox BatteryPictureBox;
        private ComboBox AveragingComboBox;
        private Label AveragingLabel;
        private Label label2;
        private DateTimePicker PreAlarmDelayDateTimePicker;
        private Label PreAlarmDelayLabel;
        private Label CustomSensorNameLabel;
        private Label SensorTypeLabel;
        private PictureBox pictureBox1;
        private Label RecordingTimeLabel;
        private Label CommentOnLCDLabel;
        private Label CommentOnLCD;
        private Label ExternalNTC10KLabel;
        private CheckBox ExternalNTC10KLowAlarmCheckBox;
        private CheckBox ExternalNTC10KHighAlarmCheckBox;
        private CheckBox ExternalNTC10KLowWarningCheckBox;
        private CheckBox ExternalNTC10KHighWarningCheckBox;
        private TextBox ExternalNTC10KHighWarningTextBox;
        private TextBox ExternalNTC10KLowWarningTextBox;
        private TextBox ExternalNTC10KHighAlarmTextBox;
        private TextBox ExternalNTC10KLowAlarmTextBox;
        private CheckBox ExternalNTC10KCheckBox;
        private CheckBox ExternalCurrentCheckBox;
        private Label ExternalCurrentLabel;
        private CheckBox ExternalCurrentLowAlarmCheckBox;
        private CheckBox ExternalCurrentHighAlarmCheckBox;
        private CheckBox ExternalCurrentLowWarningCheckBox;
        private CheckBox ExternalCurrentHighWarningCheckBox;
        private TextBox ExternalCurrentHighWarningTextBox;
        private TextBox ExternalCurrentLowWarningTextBox;
        private TextBox ExternalCurrentHighAlarmTextBox;
        private TextBox ExternalCurrentLowAlarmTextBox;
        private TextBox ExternalCurrentNameTextBox;
        private ComboBox ExternalCurrentComboBox;
        private CheckBox CyclicCheckBox;
        private CheckBox AntiTamperModeCheckBox;
        private Label TransmissionsIntervalLabel;
        /// <summary>
        /// Starts at 1, so a first comparison against the previous number of samples never sees
        /// zero.
        /// </summary>
        private byte LastNumberOfSamplesBetweenTransmissions = 1;
        private TabPage GSMSettings;
        private TextBox GSMPortTextBox;
        private Label GSMPortLabel;
        private TextBox DNSTextBox;
        private Label DNSLabel;
        private GroupBox AlarmSettingsGroup;
        private CheckBox SendSMSOnAlarmCheckBox;
        private GroupBox ConnectivitySettingsGroup;
        private Button AddContactsButton;
        private FlowLayoutPanel ContactInfoFlowLayout;
        private Label label5;
        /// <summary>
        /// The decimal separator is read once, from the culture of the thread that creates the
        /// form; later culture changes are not picked up.
        /// </summary>
        private string DecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>
        /// Returns the List of contacts to be used for GSM transmission.
        /// </summary>
        public List<ContactInformation> GSMContactInfoList
        {
            get
            {
                var returnValue = new List<ContactInformation>();
                // Every control in the contact panel is cast to ContactControl, so adding any
                // other control type there makes this getter throw.
                foreach (ContactControl myContactControl in ContactInfoFlowLayout.Controls)
                {
                    returnValue.Add(myContactControl.ContactInfo);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// IP port number used for GSM communication.
        /// </summary>
        public uint GSMPort
        {
            get
            {
                // An empty box or missing control gives port 0, which marks an unset port.
                if (GSMPortTextBox == null || GSMPortTextBox.Text == "")
                {
                    return 0;
                }
                uint retorno = 0;
                try
                {
                    // Text that is not a number, is negative or exceeds the uint range also gives
                    // 0 rather than an error.
                    retorno = uint.Parse(GSMPortTextBox.Text);
                }
                catch (Exception)
                {
                    //ignore
                }
                return retorno;
            }
            set
            {
                GSMPortTextBox.Text = value.ToString();
            }
        }

        /// <summary>
        /// IP address of the DNS used for GSM communication.
        /// </summary>
        public string GSMDNSAddress
        {
            get
            {
                // This checks the port textbox, not DNSTextBox, so a missing DNS textbox is not
                // caught here.
                if (GSMPortTextBox == null)
                {
                    return "";
                }
                return DNSTextBox.Text;
            }
            set
            {
                DNSTextBox.Text = value;
            }
        }
    }
}
