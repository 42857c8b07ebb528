/*
 * Builds the main MDI window's menus, toolbar, status strip and helper components, applying
 * localized resources and wiring their events to handlers elsewhere in this class.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

using Microsoft.Win32;

using IxtaVex;
using DataNetAPI;
using DataNetR3.Controls;

#pragma warning disable 618

namespace DataNetR3
{
    #region Other

    /// <summary>
    /// Base data net main form class.
    /// </summary>
    public partial class DataNetFormParent : Form
    {
        #region Initialize Form
        
        #region Initialize Components

        /// <summary>
        /// Layout of the three strips and the form stays suspended while items are added, then
        /// resumes once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataNetFormParent));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveProjectAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BackupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.LogOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DataNetNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowAllNetworkPathsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshAllNetworkConnectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DefineSensorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeSensorViewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LockMapViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManageContactsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailAlarmNotificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SMSAlarmNotificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddAlarmReasonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DetectDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RunAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autosetupModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSetupFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneSetupFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.SpecialDevicesStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.CoolTrakToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DewPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MKTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FOPasteurizationMainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FunctionsParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FOPasteurizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HistogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportToExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportProfileSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DebugButtonsSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FirmwareWrapperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resistorValueConverterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autocorrectSampleTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.RegisterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.MainToolStripOpenFileButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MainToolStripMapViewButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripSensorViewButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripOfflineViewButton = new System.Windows.Forms.ToolStripButton();
            this.LoggerMenuToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.RunAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.StopAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MainToolStripMuteAlarmButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripEmailAlarmNotificationsButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripSMSAlarmNotificationsButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripGSMConnectionButton = new System.Windows.Forms.ToolStripLabel();
            this.AlarmReasonToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.MainToolStripCelsiusButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripFahrenheitButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ReportProfileManagerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ReportBrowsertoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.FirmwareUpdateCenterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripDataNetQueueManagementButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.UTCToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.UTCToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SearchControl = new DataNetR3.Controls.SearchToolStripControl();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.DataNetStatusConsole = new System.Windows.Forms.ToolStripStatusLabel();
            this.TransmissionStrengthLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TransmissionStrengthLowLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TransmissionStrengthMediumLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TransmissionStrengthHighLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.AlarmColorsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.AlarmLowLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.AlarmPreLowLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.AlarmNormalLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.AlarmPreHighLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.AlarmHighLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mySaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.myOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.TaskbarIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.smtp1 = new Dart.PowerTCP.Mail.Smtp(this.components);
            this.Worker = new System.ComponentModel.BackgroundWorker();
            this.ftpInst = new EnterpriseDT.Net.Ftp.FTPConnection(this.components);            
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.viewMenu,
            this.DataNetNetworkToolStripMenuItem,
            this.toolsMenu,
            this.DeviceToolStripMenuItem,
            this.AnalysisToolStripMenuItem,
            this.ReportToolStripMenuItem,
            this.productionToolStripMenuItem,
            this.helpMenu,
            this.viewReportsToolStripMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip_ItemClicked);
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenToolStripMenuItem,
            this.OpenProjectToolStripMenuItem,
            this.toolStripSeparator3,
            this.SaveToolStripMenuItem,
            this.SaveProjectAsToolStripMenuItem,
            this.BackupToolStripMenuItem,
            this.RestoreToolStripMenuItem,
            this.toolStripSeparator4,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.toolStripSeparator5,
            this.LogOffToolStripMenuItem,
            this.exitToolStripMenuItem});
            resources.ApplyResources(this.fileMenu, "fileMenu");
            this.fileMenu.Name = "fileMenu";
            resources.ApplyResources(this.OpenToolStripMenuItem, "OpenToolStripMenuItem");
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            resources.ApplyResources(this.OpenProjectToolStripMenuItem, "OpenProjectToolStripMenuItem");
            this.OpenProjectToolStripMenuItem.Name = "OpenProjectToolStripMenuItem";
            this.OpenProjectToolStripMenuItem.Click += new System.EventHandler(this.OpenProjectToolStripMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            resources.ApplyResources(this.SaveToolStripMenuItem, "SaveToolStripMenuItem");
            this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            this.SaveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            this.SaveProjectAsToolStripMenuItem.Name = "SaveProjectAsToolStripMenuItem";
            resources.ApplyResources(this.SaveProjectAsToolStripMenuItem, "SaveProjectAsToolStripMenuItem");
            this.SaveProjectAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
            this.BackupToolStripMenuItem.Name = "BackupToolStripMenuItem";
            resources.ApplyResources(this.BackupToolStripMenuItem, "BackupToolStripMenuItem");
            this.BackupToolStripMenuItem.Click += new System.EventHandler(this.BackupToolStripMenuItem_Click);
            this.RestoreToolStripMenuItem.Name = "RestoreToolStripMenuItem";
            resources.ApplyResources(this.RestoreToolStripMenuItem, "RestoreToolStripMenuItem");
            this.RestoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItem_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
            resources.ApplyResources(this.printSetupToolStripMenuItem, "printSetupToolStripMenuItem");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.LogOffToolStripMenuItem.Name = "LogOffToolStripMenuItem";
            resources.ApplyResources(this.LogOffToolStripMenuItem, "LogOffToolStripMenuItem");
            this.LogOffToolStripMenuItem.Click += new System.EventHandler(this.LogOffToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarToolStripMenuItem,
            this.statusBarToolStripMenuItem});
            this.viewMenu.Name = "viewMenu";
            resources.ApplyResources(this.viewMenu, "viewMenu");
            this.toolBarToolStripMenuItem.Checked = true;
            this.toolBarToolStripMenuItem.CheckOnClick = true;
            this.toolBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBarToolStripMenuItem.Name = "toolBarToolStripMenuItem";
            resources.ApplyResources(this.toolBarToolStripMenuItem, "toolBarToolStripMenuItem");
            this.toolBarToolStripMenuItem.Click += new System.EventHandler(this.ToolBarToolStripMenuItem_Click);
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            resources.ApplyResources(this.statusBarToolStripMenuItem, "statusBarToolStripMenuItem");
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.StatusBarToolStripMenuItem_Click);
            this.DataNetNetworkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowAllNetworkPathsToolStripMenuItem,
            this.RefreshAllNetworkConnectionsToolStripMenuItem});
            this.DataNetNetworkToolStripMenuItem.Name = "DataNetNetworkToolStripMenuItem";
            resources.ApplyResources(this.DataNetNetworkToolStripMenuItem, "DataNetNetworkToolStripMenuItem");
            this.DataNetNetworkToolStripMenuItem.DropDownOpening += new System.EventHandler(this.DataNetNetworkToolStripMenuItem_DropDownOpening);
            this.ShowAllNetworkPathsToolStripMenuItem.Name = "ShowAllNetworkPathsToolStripMenuItem";
            resources.ApplyResources(this.ShowAllNetworkPathsToolStripMenuItem, "ShowAllNetworkPathsToolStripMenuItem");
            this.ShowAllNetworkPathsToolStripMenuItem.Click += new System.EventHandler(this.ShowAllNetworkPathsToolStripMenuItem_Click);
            this.RefreshAllNetworkConnectionsToolStripMenuItem.Name = "RefreshAllNetworkConnectionsToolStripMenuItem";
            resources.ApplyResources(this.RefreshAllNetworkConnectionsToolStripMenuItem, "RefreshAllNetworkConnectionsToolStripMenuItem");
            this.RefreshAllNetworkConnectionsToolStripMenuItem.Click += new System.EventHandler(this.RefreshAllNetworkConnectionsToolStripMenuItem_Click);
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DefineSensorToolStripMenuItem,
            this.ChangeSensorViewModeToolStripMenuItem,
            this.LockMapViewToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.ManageContactsToolStripMenuItem,
            this.EmailAlarmNotificationToolStripMenuItem,
            this.SMSAlarmNotificationToolStripMenuItem,
            this.UpdateCenterToolStripMenuItem,
            this.AddAlarmReasonToolStripMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            resources.ApplyResources(this.toolsMenu, "toolsMenu");
            this.DefineSensorToolStripMenuItem.Name = "DefineSensorToolStripMenuItem";
            resources.ApplyResources(this.DefineSensorToolStripMenuItem, "DefineSensorToolStripMenuItem");
            this.DefineSensorToolStripMenuItem.Click += new System.EventHandler(this.DefineSensorToolStripMenuItem_Click);
            this.ChangeSensorViewModeToolStripMenuItem.Name = "ChangeSensorViewModeToolStripMenuItem";
            resources.ApplyResources(this.ChangeSensorViewModeToolStripMenuItem, "ChangeSensorViewModeToolStripMenuItem");
            this.ChangeSensorViewModeToolStripMenuItem.Click += new System.EventHandler(this.changeSensorViewModeToolStripMenuItem_Click);
            this.LockMapViewToolStripMenuItem.Checked = true;
            this.LockMapViewToolStripMenuItem.CheckOnClick = true;
            this.LockMapViewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LockMapViewToolStripMenuItem.Name = "LockMapViewToolStripMenuItem";
            resources.ApplyResources(this.LockMapViewToolStripMenuItem, "LockMapViewToolStripMenuItem");
            this.LockMapViewToolStripMenuItem.Click += new System.EventHandler(this.LockMapViewToolStripMenuItem_Click);
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            this.ManageContactsToolStripMenuItem.Name = "ManageContactsToolStripMenuItem";
            resources.ApplyResources(this.ManageContactsToolStripMenuItem, "ManageContactsToolStripMenuItem");
            this.ManageContactsToolStripMenuItem.Click += new System.EventHandler(this.ManageContactsToolStripMenuItem_Click);
            this.EmailAlarmNotificationToolStripMenuItem.Name = "EmailAlarmNotificationToolStripMenuItem";
            resources.ApplyResources(this.EmailAlarmNotificationToolStripMenuItem, "EmailAlarmNotificationToolStripMenuItem");
            this.EmailAlarmNotificationToolStripMenuItem.Click += new System.EventHandler(this.EmailAlarmNotification);
            this.SMSAlarmNotificationToolStripMenuItem.Name = "SMSAlarmNotificationToolStripMenuItem";
            resources.ApplyResources(this.SMSAlarmNotificationToolStripMenuItem, "SMSAlarmNotificationToolStripMenuItem");
            this.SMSAlarmNotificationToolStripMenuItem.Click += new System.EventHandler(this.SMSAlarmNotification);
            this.UpdateCenterToolStripMenuItem.Name = "UpdateCenterToolStripMenuItem";
            resources.ApplyResources(this.UpdateCenterToolStripMenuItem, "UpdateCenterToolStripMenuItem");
            this.UpdateCenterToolStripMenuItem.Click += new System.EventHandler(this.UpdateCenterToolStripMenuItem_Click);
            this.AddAlarmReasonToolStripMenuItem.Name = "AddAlarmReasonToolStripMenuItem";
            resources.ApplyResources(this.AddAlarmReasonToolStripMenuItem, "AddAlarmReasonToolStripMenuItem");
            this.AddAlarmReasonToolStripMenuItem.Click += new System.EventHandler(this.AddAlarmReasonToolStripMenuItem_Click);
            this.DeviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DetectDeviceToolStripMenuItem,
            this.StopAllToolStripMenuItem,
            this.RunAllToolStripMenuItem,
            this.autosetupModeToolStripMenuItem,
            this.SpecialDevicesStripSeparator,
            this.CoolTrakToolStripMenuItem});
            this.DeviceToolStripMenuItem.Name = "DeviceToolStripMenuItem";
            resources.ApplyResources(this.DeviceToolStripMenuItem, "DeviceToolStripMenuItem");
            this.DeviceToolStripMenuItem.DropDownOpening += new System.EventHandler(this.DeviceToolStripMenuItem_DropDownOpening);
            this.DetectDeviceToolStripMenuItem.Name = "DetectDeviceToolStripMenuItem";
            resources.ApplyResources(this.DetectDeviceToolStripMenuItem, "DetectDeviceToolStripMenuItem");
            this.DetectDeviceToolStripMenuItem.Click += new System.EventHandler(this.DetectDeviceToolStripMenuItem_Click);
            this.StopAllToolStripMenuItem.Name = "StopAllToolStripMenuItem";
            resources.ApplyResources(this.StopAllToolStripMenuItem, "StopAllToolStripMenuItem");
            this.StopAllToolStripMenuItem.Click += new System.EventHandler(this.StopAllToolStripMenuItem_Click);
            this.RunAllToolStripMenuItem.Name = "RunAllToolStripMenuItem";
            resources.ApplyResources(this.RunAllToolStripMenuItem, "RunAllToolStripMenuItem");
            this.RunAllToolStripMenuItem.Click += new System.EventHandler(this.RunAllToolStripMenuItem_Click);
            this.autosetupModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSetupFileToolStripMenuItem,
            this.noneSetupFileToolStripMenuItem,
            this.toolStripSeparator12});
            this.autosetupModeToolStripMenuItem.Name = "autosetupModeToolStripMenuItem";
            resources.ApplyResources(this.autosetupModeToolStripMenuItem, "autosetupModeToolStripMenuItem");            
            this.addSetupFileToolStripMenuItem.Name = "addSetupFileToolStripMenuItem";
            resources.ApplyResources(this.addSetupFileToolStripMenuItem, "addSetupFileToolStripMenuItem");
            this.addSetupFileToolStripMenuItem.Click += new System.EventHandler(this.addSetupFileToolStripMenuItem_Click);
            this.noneSetupFileToolStripMenuItem.Checked = true;
            this.noneSetupFileToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.noneSetupFileToolStripMenuItem.Name = "noneSetupFileToolStripMenuItem";
            resources.ApplyResources(this.noneSetupFileToolStripMenuItem, "noneSetupFileToolStripMenuItem");
            this.noneSetupFileToolStripMenuItem.Click += new System.EventHandler(this.setupFileToolStripMenuItem_Click);            
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            this.SpecialDevicesStripSeparator.Name = "SpecialDevicesStripSeparator";
            resources.ApplyResources(this.SpecialDevicesStripSeparator, "SpecialDevicesStripSeparator");
            this.CoolTrakToolStripMenuItem.Name = "CoolTrakToolStripMenuItem";
            resources.ApplyResources(this.CoolTrakToolStripMenuItem, "CoolTrakToolStripMenuItem");
            this.CoolTrakToolStripMenuItem.Click += new System.EventHandler(this.GSMDeviceToolStripMenuItem_Click);
            this.AnalysisToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DewPointToolStripMenuItem,
            this.MKTToolStripMenuItem,FOPasteurizationMainToolStripMenuItem,
            this.HistogramToolStripMenuItem,
            this.toolStripSeparator6,
            this.ExportToolStripMenuItem});
            this.AnalysisToolStripMenuItem.Name = "AnalysisToolStripMenuItem";
            resources.ApplyResources(this.AnalysisToolStripMenuItem, "AnalysisToolStripMenuItem");
            this.AnalysisToolStripMenuItem.DropDownOpening += new System.EventHandler(this.AnalysisToolStripMenuItem_DropDownOpening);
            this.DewPointToolStripMenuItem.Name = "DewPointToolStripMenuItem";
            resources.ApplyResources(this.DewPointToolStripMenuItem, "DewPointToolStripMenuItem");
            this.DewPointToolStripMenuItem.Click += new System.EventHandler(this.DewPointToolStripMenuItem_Click);
            this.MKTToolStripMenuItem.Name = "MKTToolStripMenuItem";
            resources.ApplyResources(this.MKTToolStripMenuItem, "MKTToolStripMenuItem");
            this.MKTToolStripMenuItem.Click += new System.EventHandler(this.MKTToolStripMenuItem_Click);
            this.FOPasteurizationMainToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FunctionsParametersToolStripMenuItem,
            this.FOPasteurizationToolStripMenuItem
            });
            this.FOPasteurizationMainToolStripMenuItem.Name = "FOPasteurizationMainToolStripMenuItem";
            resources.ApplyResources(this.FOPasteurizationMainToolStripMenuItem, "FOPasteurizationMainToolStripMenuItem");
            this.FunctionsParametersToolStripMenuItem.Name = "FunctionsParametersToolStripMenuItem";
            resources.ApplyResources(this.FunctionsParametersToolStripMenuItem, "FunctionsParametersToolStripMenuItem");
            this.FunctionsParametersToolStripMenuItem.Click += new System.EventHandler(this.functionsParametersToolStripMenuItem_Click);
            this.FOPasteurizationToolStripMenuItem.Name = "FOPasteurizationToolStripMenuItem";
            resources.ApplyResources(this.FOPasteurizationToolStripMenuItem, "FOPasteurizationToolStripMenuItem");
            this.FOPasteurizationToolStripMenuItem.Click += new System.EventHandler(this.FOPasteurizationToolStripMenuItem_Click);
            this.HistogramToolStripMenuItem.Name = "HistogramToolStripMenuItem";
            resources.ApplyResources(this.HistogramToolStripMenuItem, "HistogramToolStripMenuItem");
            this.HistogramToolStripMenuItem.Click += new System.EventHandler(this.HistogramToolStripMenuItem_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.ExportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportToExcelToolStripMenuItem,
            this.ExportToCSVToolStripMenuItem});
            this.ExportToolStripMenuItem.Name = "ExportToolStripMenuItem";
            resources.ApplyResources(this.ExportToolStripMenuItem, "ExportToolStripMenuItem");
            this.ExportToExcelToolStripMenuItem.Name = "ExportToExcelToolStripMenuItem";
            resources.ApplyResources(this.ExportToExcelToolStripMenuItem, "ExportToExcelToolStripMenuItem");
            this.ExportToExcelToolStripMenuItem.Click += new System.EventHandler(this.ExportToExcelToolStripMenuItem_Click);
            this.ExportToCSVToolStripMenuItem.Name = "ExportToCSVToolStripMenuItem";
            resources.ApplyResources(this.ExportToCSVToolStripMenuItem, "ExportToCSVToolStripMenuItem");
            this.ExportToCSVToolStripMenuItem.Click += new System.EventHandler(this.ExportToCSVToolStripMenuItem_Click);
            this.ReportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReportProfileSetupToolStripMenuItem,
            this.ReportBrowserToolStripMenuItem});
            this.ReportToolStripMenuItem.Name = "ReportToolStripMenuItem";
            resources.ApplyResources(this.ReportToolStripMenuItem, "ReportToolStripMenuItem");
            this.ReportProfileSetupToolStripMenuItem.Name = "ReportProfileSetupToolStripMenuItem";
            resources.ApplyResources(this.ReportProfileSetupToolStripMenuItem, "ReportProfileSetupToolStripMenuItem");
            this.ReportProfileSetupToolStripMenuItem.Click += new System.EventHandler(this.ReportProfileSetupToolStripMenuItem_Click);
            this.ReportBrowserToolStripMenuItem.Name = "ReportBrowserToolStripMenuItem";
            resources.ApplyResources(this.ReportBrowserToolStripMenuItem, "ReportBrowserToolStripMenuItem");
            this.ReportBrowserToolStripMenuItem.Click += new System.EventHandler(this.ReportBrowserToolStripMenuItem_Click);
            this.productionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DebugButtonsSettingsToolStripMenuItem,
            this.FirmwareWrapperToolStripMenuItem,
            this.resistorValueConverterToolStripMenuItem,
            this.autocorrectSampleTimeToolStripMenuItem});
            this.productionToolStripMenuItem.Name = "productionToolStripMenuItem";
            resources.ApplyResources(this.productionToolStripMenuItem, "productionToolStripMenuItem");
            this.DebugButtonsSettingsToolStripMenuItem.Name = "DebugButtonsSettingsToolStripMenuItem";
            resources.ApplyResources(this.DebugButtonsSettingsToolStripMenuItem, "DebugButtonsSettingsToolStripMenuItem");
            this.DebugButtonsSettingsToolStripMenuItem.Click += new System.EventHandler(this.DebugButtonsSettingsToolStripMenuItem_Click);
            this.FirmwareWrapperToolStripMenuItem.Name = "FirmwareWrapperToolStripMenuItem";
            resources.ApplyResources(this.FirmwareWrapperToolStripMenuItem, "FirmwareWrapperToolStripMenuItem");
            this.FirmwareWrapperToolStripMenuItem.Click += new System.EventHandler(this.FirmwareWrapperToolStripMenuItem_Click);
            this.resistorValueConverterToolStripMenuItem.Name = "resistorValueConverterToolStripMenuItem";
            resources.ApplyResources(this.resistorValueConverterToolStripMenuItem, "resistorValueConverterToolStripMenuItem");
            this.resistorValueConverterToolStripMenuItem.Click += new System.EventHandler(this.resistorValueConverterToolStripMenuItem_Click);
            this.autocorrectSampleTimeToolStripMenuItem.CheckOnClick = true;
            this.autocorrectSampleTimeToolStripMenuItem.Name = "autocorrectSampleTimeToolStripMenuItem";
            resources.ApplyResources(this.autocorrectSampleTimeToolStripMenuItem, "autocorrectSampleTimeToolStripMenuItem");
            this.autocorrectSampleTimeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.autocorrectSampleTimeToolStripMenuItem_CheckedChanged);
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.CheckForUpdatesToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.indexToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.toolStripSeparator8,
            this.RegisterMenuItem,
            this.aboutToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            resources.ApplyResources(this.helpMenu, "helpMenu");
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.CheckForUpdatesToolStripMenuItem.Name = "CheckForUpdatesToolStripMenuItem";
            resources.ApplyResources(this.CheckForUpdatesToolStripMenuItem, "CheckForUpdatesToolStripMenuItem");
            this.CheckForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdatesToolStripMenuItem_Click);
            this.languageToolStripMenuItem.Image = global::DataNetR3.Properties.Resources.langiconclassic_r9_c23;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            resources.ApplyResources(this.indexToolStripMenuItem, "indexToolStripMenuItem");
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            resources.ApplyResources(this.searchToolStripMenuItem, "searchToolStripMenuItem");
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.RegisterMenuItem.Name = "RegisterMenuItem";
            resources.ApplyResources(this.RegisterMenuItem, "RegisterMenuItem");
            this.RegisterMenuItem.Click += new System.EventHandler(this.RegisterMenuItem_Click);
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.viewReportsToolStripMenuItem.Name = "viewReportsToolStripMenuItem";
            resources.ApplyResources(this.viewReportsToolStripMenuItem, "viewReportsToolStripMenuItem");
            this.viewReportsToolStripMenuItem.Click += new System.EventHandler(this.viewReportsToolStripMenuItem_Click);
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainToolStripOpenFileButton,
            this.toolStripSeparator1,
            this.MainToolStripMapViewButton,
            this.MainToolStripSensorViewButton,
            this.MainToolStripOfflineViewButton,
            this.LoggerMenuToolStripSeparator,
            this.RunAllToolStripButton,
            this.StopAllToolStripButton,
            this.toolStripSeparator2,
            this.MainToolStripMuteAlarmButton,
            this.MainToolStripEmailAlarmNotificationsButton,
            this.MainToolStripSMSAlarmNotificationsButton,
            this.MainToolStripGSMConnectionButton,
            this.AlarmReasonToolStripButton,            
            this.toolStripSeparator9,
            this.MainToolStripCelsiusButton,
            this.MainToolStripFahrenheitButton,
            this.toolStripSeparator7,
            this.ReportProfileManagerToolStripButton,
            this.ReportBrowsertoolStripButton,
            this.FirmwareUpdateCenterToolStripButton,
            this.MainToolStripDataNetQueueManagementButton,
            this.toolStripSeparator10,
            this.UTCToolStripLabel,
            this.UTCToolStripComboBox,
            this.helpToolStripButton,
            this.SearchControl});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            this.MainToolStripOpenFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripOpenFileButton.Image = global::DataNetR3.Properties.Resources.OpenFileIcon;
            resources.ApplyResources(this.MainToolStripOpenFileButton, "MainToolStripOpenFileButton");
            this.MainToolStripOpenFileButton.Name = "MainToolStripOpenFileButton";
            this.MainToolStripOpenFileButton.Click += new System.EventHandler(this.MainToolStripOpenFileButton_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.MainToolStripMapViewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripMapViewButton.Image = global::DataNetR3.Properties.Resources.MapViewIcon;
            resources.ApplyResources(this.MainToolStripMapViewButton, "MainToolStripMapViewButton");
            this.MainToolStripMapViewButton.Name = "MainToolStripMapViewButton";
            this.MainToolStripMapViewButton.Click += new System.EventHandler(this.MainToolStripMapViewButton_Click);
            this.MainToolStripSensorViewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripSensorViewButton.Image = global::DataNetR3.Properties.Resources.SensorsViewIcon;
            resources.ApplyResources(this.MainToolStripSensorViewButton, "MainToolStripSensorViewButton");
            this.MainToolStripSensorViewButton.Name = "MainToolStripSensorViewButton";
            this.MainToolStripSensorViewButton.CheckedChanged += new System.EventHandler(this.MainToolStripSensorViewButton_CheckedChanged);
            this.MainToolStripSensorViewButton.Click += new System.EventHandler(this.MainToolStripSensorViewButton_Click);
            this.MainToolStripOfflineViewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripOfflineViewButton.Image = global::DataNetR3.Properties.Resources.OfflineViewIcon;
            resources.ApplyResources(this.MainToolStripOfflineViewButton, "MainToolStripOfflineViewButton");
            this.MainToolStripOfflineViewButton.Name = "MainToolStripOfflineViewButton";
            this.MainToolStripOfflineViewButton.CheckedChanged += new System.EventHandler(this.MainToolStripOfflineViewButton_CheckedChanged);
            this.MainToolStripOfflineViewButton.Click += new System.EventHandler(this.MainToolStripOfflineViewButton_Click);
            this.LoggerMenuToolStripSeparator.Name = "LoggerMenuToolStripSeparator";
            resources.ApplyResources(this.LoggerMenuToolStripSeparator, "LoggerMenuToolStripSeparator");
            this.RunAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RunAllToolStripButton.Image = global::DataNetR3.Properties.Resources.RunIcon;
            resources.ApplyResources(this.RunAllToolStripButton, "RunAllToolStripButton");
            this.RunAllToolStripButton.Name = "RunAllToolStripButton";
            this.RunAllToolStripButton.Click += new System.EventHandler(this.RunAllToolStripButton_Click);
            this.StopAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.StopAllToolStripButton, "StopAllToolStripButton");
            this.StopAllToolStripButton.Name = "StopAllToolStripButton";
            this.StopAllToolStripButton.Click += new System.EventHandler(this.StopAllToolStripButton_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.MainToolStripMuteAlarmButton.CheckOnClick = true;
            this.MainToolStripMuteAlarmButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripMuteAlarmButton.Image = global::DataNetR3.Properties.Resources.SpeakerOnIcon;
            resources.ApplyResources(this.MainToolStripMuteAlarmButton, "MainToolStripMuteAlarmButton");
            this.MainToolStripMuteAlarmButton.Name = "MainToolStripMuteAlarmButton";
            this.MainToolStripMuteAlarmButton.CheckedChanged += new System.EventHandler(this.MainToolStripMuteAlarmButton_CheckedChanged);
            // MainToolStripEmailAlarmNotificationsButton
            this.MainToolStripEmailAlarmNotificationsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripEmailAlarmNotificationsButton.Image = global::DataNetR3.Properties.Resources.eMailIcon;
            resources.ApplyResources(this.MainToolStripEmailAlarmNotificationsButton, "MainToolStripEmailAlarmNotificationsButton");
            this.MainToolStripEmailAlarmNotificationsButton.Name = "MainToolStripEmailAlarmNotificationsButton";
            this.MainToolStripEmailAlarmNotificationsButton.Click += new System.EventHandler(this.EmailAlarmNotification);
            // MainToolStripSMSAlarmNotificationsButton
            this.MainToolStripSMSAlarmNotificationsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripSMSAlarmNotificationsButton.Image = global::DataNetR3.Properties.Resources.SMSIcon;
            resources.ApplyResources(this.MainToolStripSMSAlarmNotificationsButton, "MainToolStripSMSAlarmNotificationsButton");
            this.MainToolStripSMSAlarmNotificationsButton.Name = "MainToolStripSMSAlarmNotificationsButton";
            this.MainToolStripSMSAlarmNotificationsButton.Click += new System.EventHandler(this.SMSAlarmNotification);
            // MainToolStripGSMConnectionButton
            resources.ApplyResources(this.MainToolStripGSMConnectionButton, "MainToolStripGSMConnectionButton");
            this.MainToolStripGSMConnectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripGSMConnectionButton.Image = global::DataNetR3.Properties.Resources.GSMDisconnectedIcon;
            this.MainToolStripGSMConnectionButton.Name = "MainToolStripGSMConnectionButton";
            // AlarmReasonToolStripButton
            this.AlarmReasonToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.AlarmReasonToolStripButton, "AlarmReasonToolStripButton");
            this.AlarmReasonToolStripButton.Image = global::DataNetR3.Properties.Resources.AlarmReasonsToFillOffIcon;            
            this.AlarmReasonToolStripButton.Name = "AlarmReasonToolStripButton";
            this.AlarmReasonToolStripButton.Click += new EventHandler(this.AlarmReasonToolStripButton_Click);
            // toolStripSeparator9
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // MainToolStripCelsiusButton
            this.MainToolStripCelsiusButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripCelsiusButton.Image = global::DataNetR3.Properties.Resources.CelsiusIcon;
            resources.ApplyResources(this.MainToolStripCelsiusButton, "MainToolStripCelsiusButton");
            this.MainToolStripCelsiusButton.Name = "MainToolStripCelsiusButton";
            this.MainToolStripCelsiusButton.Click += new EventHandler(this.MainToolStripCelsiusButton_Click);
            // MainToolStripFahrenheitButton
            this.MainToolStripFahrenheitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MainToolStripFahrenheitButton.Image = global::DataNetR3.Properties.Resources.FahrenheitIcon;            
            resources.ApplyResources(this.MainToolStripFahrenheitButton, "MainToolStripFahrenheitButton");
            this.MainToolStripFahrenheitButton.Name = "MainToolStripFahrenheitButton";
            this.MainToolStripFahrenheitButton.Click += new EventHandler(this.MainToolStripFahrenheitButton_Click);
            // toolStripSeparator7
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");            
            // ReportProfileManagerToolStripButton
            this.ReportProfileManagerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;            
            resources.ApplyResources(this.ReportProfileManagerToolStripButton, "ReportProfileManagerToolStripButton");            
            this.ReportProfileManagerToolStripButton.Name = "ReportProfileManagerToolStripButton";
            this.ReportProfileManagerToolStripButton.Click += new System.EventHandler(this.ReportToolStripButton_Click);
            // ReportBrowsertoolStripButton
            this.ReportBrowsertoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;            
            resources.ApplyResources(this.ReportBrowsertoolStripButton, "ReportBrowsertoolStripButton");            
            this.ReportBrowsertoolStripButton.Name = "ReportBrowsertoolStripButton";
            this.ReportBrowsertoolStripButton.Click += new System.EventHandler(this.ReportBrowsertoolStripButton_Click);
            // FirmwareUpdateCenterToolStripButton
            this.FirmwareUpdateCenterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;            
            resources.ApplyResources(this.FirmwareUpdateCenterToolStripButton, "FirmwareUpdateCenterToolStripButton");            
            this.FirmwareUpdateCenterToolStripButton.Name = "FirmwareUpdateCenterToolStripButton";
            this.FirmwareUpdateCenterToolStripButton.Click += new System.EventHandler(this.FirmwareUpdateCenterToolStripButton_Click);
            // MainToolStripDataNetQueueManagementButton
            this.MainToolStripDataNetQueueManagementButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.MainToolStripDataNetQueueManagementButton, "MainToolStripDataNetQueueManagementButton");
            this.MainToolStripDataNetQueueManagementButton.Name = "MainToolStripDataNetQueueManagementButton";
            this.MainToolStripDataNetQueueManagementButton.Click += new System.EventHandler(this.MainToolStripDataNetQueueManagementButton_Click);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            this.UTCToolStripLabel.Name = "UTCToolStripLabel";
            resources.ApplyResources(this.UTCToolStripLabel, "UTCToolStripLabel");
            this.UTCToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UTCToolStripComboBox.DropDownWidth = 250;
            resources.ApplyResources(this.UTCToolStripComboBox, "UTCToolStripComboBox");
            this.UTCToolStripComboBox.Name = "UTCToolStripComboBox";
            this.UTCToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.UTCToolStripComboBox_SelectedIndexChanged);
            // helpToolStripButton
            resources.ApplyResources(this.helpToolStripButton, "helpToolStripButton");
            this.helpToolStripButton.Name = "helpToolStripButton";
                        
            //SearchControl
            this.SearchControl.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.SearchControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.SearchControl, "SearchControl");
            this.SearchControl.Name = "SearchControl";            
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.DataNetStatusConsole,
            this.TransmissionStrengthLabel,
            this.TransmissionStrengthLowLabel,
            this.TransmissionStrengthMediumLabel,
            this.TransmissionStrengthHighLabel,
            this.AlarmColorsLabel,
            this.AlarmLowLabel,
            this.AlarmPreLowLabel,
            this.AlarmNormalLabel,
            this.AlarmPreHighLabel,
            this.AlarmHighLabel});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Step = 1;
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            resources.ApplyResources(this.DataNetStatusConsole, "DataNetStatusConsole");
            this.DataNetStatusConsole.Name = "DataNetStatusConsole";
            this.DataNetStatusConsole.Spring = true;
            this.TransmissionStrengthLabel.Name = "TransmissionStrengthLabel";
            resources.ApplyResources(this.TransmissionStrengthLabel, "TransmissionStrengthLabel");
            this.TransmissionStrengthLowLabel.BackColor = System.Drawing.Color.Red;
            this.TransmissionStrengthLowLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TransmissionStrengthLowLabel.Name = "TransmissionStrengthLowLabel";
            resources.ApplyResources(this.TransmissionStrengthLowLabel, "TransmissionStrengthLowLabel");
            this.TransmissionStrengthMediumLabel.BackColor = System.Drawing.Color.Yellow;
            this.TransmissionStrengthMediumLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TransmissionStrengthMediumLabel.Name = "TransmissionStrengthMediumLabel";
            resources.ApplyResources(this.TransmissionStrengthMediumLabel, "TransmissionStrengthMediumLabel");
            this.TransmissionStrengthHighLabel.BackColor = System.Drawing.Color.Green;
            this.TransmissionStrengthHighLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TransmissionStrengthHighLabel.Name = "TransmissionStrengthHighLabel";
            resources.ApplyResources(this.TransmissionStrengthHighLabel, "TransmissionStrengthHighLabel");
            this.AlarmColorsLabel.Name = "AlarmColorsLabel";
            resources.ApplyResources(this.AlarmColorsLabel, "AlarmColorsLabel");
            this.AlarmLowLabel.BackColor = System.Drawing.Color.DodgerBlue;
            this.AlarmLowLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AlarmLowLabel.Name = "AlarmLowLabel";
            resources.ApplyResources(this.AlarmLowLabel, "AlarmLowLabel");
            this.AlarmPreLowLabel.BackColor = System.Drawing.Color.LightSkyBlue;
            this.AlarmPreLowLabel.Name = "AlarmPreLowLabel";
            resources.ApplyResources(this.AlarmPreLowLabel, "AlarmPreLowLabel");
            this.AlarmNormalLabel.BackColor = System.Drawing.Color.LightGreen;
            this.AlarmNormalLabel.Name = "AlarmNormalLabel";
            resources.ApplyResources(this.AlarmNormalLabel, "AlarmNormalLabel");
            this.AlarmPreHighLabel.BackColor = System.Drawing.Color.Orange;
            this.AlarmPreHighLabel.Name = "AlarmPreHighLabel";
            resources.ApplyResources(this.AlarmPreHighLabel, "AlarmPreHighLabel");
            this.AlarmHighLabel.BackColor = System.Drawing.Color.Red;
            this.AlarmHighLabel.Name = "AlarmHighLabel";
            resources.ApplyResources(this.AlarmHighLabel, "AlarmHighLabel");
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            this.TaskbarIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            resources.ApplyResources(this.TaskbarIcon, "TaskbarIcon");
            this.TaskbarIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TaskbarIcon_MouseDoubleClick);            
            //smtp1     
            this.smtp1.DnsServers = ((System.Collections.Specialized.StringCollection)(resources.GetObject("smtp1.DnsServers")));
            this.smtp1.DnsServerTimeout = 3000;
            this.smtp1.Editor = smtp1;
            this.smtp1.HelloName = "workstation.example";
            this.smtp1.MailFrom = null;
            // ftpInst
            this.ftpInst.ParentControl = this;
            this.ftpInst.Timeout = 0;
            this.ftpInst.TransferNotifyInterval = 4096L;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "DataNetFormParent";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataNetFormParent_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DataNetFormParent_FormClosed);
            this.Load += new System.EventHandler(this.DataNetFormParent_Load);
            this.MdiChildActivate += new System.EventHandler(this.DataNetFormParent_MdiChildActivate);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DataNetFormParent_KeyPress);
            this.Move += new System.EventHandler(this.DataNetFormParent_Move);
            this.Resize += new System.EventHandler(this.DataNetFormParent_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion

    }

    #endregion
}
