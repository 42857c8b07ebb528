/*
 * Part of the main MDI window that builds the map, sensor and offline child views and switches
 * between them from the toolbar. It also combines device alarm states into a looping alarm sound,
 * periodically saves device data files, and runs device commands (stop, run, reset, turn off, stop
 * all) behind password or CFR reason prompts with audit entries. It loads a date range of logged
 * data into the offline view. The Create methods must run before any Show or Hide method, because
 * those use the child form fields directly. Shared state includes the child form fields, ViewSize,
 * CurrentProjectFileName, MinimumOneDeviceIsInAlarmOn and the inShowMapView guard. Most methods
 * catch every exception and report it only when PrintDEBUGMessages is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Media;
using System.Text;
using System.Windows.Forms;
using CFR;
using DataNetAPI;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Settings;
using LocalizationLibrary;
using Microsoft.Win32;
using DorbeRio.Devices;

namespace DataNetR3
{
    public partial class DataNetFormParent : System.Windows.Forms.Form
    {
        /// <summary>
        /// Saves each device's data file when it reports new data. For a device's first passes it
        /// also keeps the flag raised, so later passes save again even without new samples.
        /// </summary>
        private void SaveAllDevicesDataFiles()
        {
            // The outer try covers failures outside any single device, such as walking the list
            // itself. The inner try keeps one device's failure from stopping the save of the rest.
            try
            {
                foreach (GenericDevice di in SettingsFile.BaseSettings.DeviceInfoList)
                {
                    try
                    {
                        // Devices whose flag is false are skipped here, but the counter step below
                        // still runs for them.
                        if (di.NewDataWasAddedSinceLastSave)
                        {
                            di.SaveDataFile();
                        }
                        
                        // While the device's counter is below 5, the flag is set back to true
                        // after this pass, so the next pass saves that device even with no new
                        // data, and each such pass is logged. Example: a counter of 4 sets the
                        // flag and becomes 5; from then on a device saves only when new data
                        // raises the flag.
                        if (di.saveDataFilesCounter < 5)
                        {
                            WriteToLogAlways("SaveAllDevicesDataFiles" + di.saveDataFilesCounter.ToString());
                            di.NewDataWasAddedSinceLastSave = true;
                        }
                        // The counter grows on every pass that reaches this line, saved or not. A
                        // pass whose SaveDataFile throws jumps to the catch and is not counted.
                        di.saveDataFilesCounter++;
                        // Pumps pending window messages between devices so the UI stays responsive
                        // during a long save loop. Queued user actions can therefore run in the
                        // middle of this pass.
                        Application.DoEvents();
                    }
                    catch (System.Exception err)
                    {
                        // Errors are swallowed. They reach the log and a message box only when
                        // PrintDEBUGMessages is set, the same rule used by the other handlers in
                        // this file.
                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        {
                            WriteToLog("ERROR SaveAllDevicesDataFiles \n" + err.Message + "\n");
                            MessageBox.Show("ERROR SaveAllDevicesDataFiles" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR SaveAllDevicesDataFiles \n" + err.Message + "\n");
                    MessageBox.Show("ERROR SaveAllDevicesDataFiles" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Plays a given sound file once through the shared AlarmPlayer. SoundPlayer.Play runs
        /// asynchronously, so this returns before the sound ends. Setting SoundLocation also
        /// changes the file that later PlayLooping calls in PlayAlarm(bool) will use.
        /// </summary>
        private void PlayAlarm(string FileName)
        {
            try
            {
                AlarmPlayer.SoundLocation = FileName;
                AlarmPlayer.Play();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR PlayAlarm \n" + err.Message + "\n");
                    MessageBox.Show("ERROR PlayAlarm" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Starts or stops the looping alarm on the shared AlarmPlayer. It does nothing when the
        /// player has not been created.
        /// </summary>
        private void PlayAlarm(bool Play)
        {
            try
            {
                if(AlarmPlayer!=null)
                {
                    if (Play)     //this has to run only one time when status changes
                    {
                        // When the mute button is checked, an alarm that starts stays silent, and
                        // Stop also ends any sound still playing. The mute state is read only at
                        // the moment of this call.
                        if (MainToolStripMuteAlarmButton.Checked)
                        {
                            AlarmPlayer.Stop();
                        }
                        else
                        {
                            // PlayLooping repeats the current SoundLocation until Stop is called,
                            // either on mute or on a later transition to false.
                            AlarmPlayer.PlayLooping();
                        }
                    }
                    else
                    {
                        AlarmPlayer.Stop();
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR PlayAlarm bool\n" + err.Message + "\n");
                    MessageBox.Show("ERROR Alarm sound file cannot be found" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Combines all loggers into one alarm flag and changes the sound only on a transition.
        /// Example: no logger in alarm but the network manager reports one gives true; if the
        /// stored flag was false, it becomes true and PlayAlarm(true) starts the loop; a repeat
        /// call with the same result changes nothing.
        /// </summary>
        private void UpdateAlarmStatus()
        {
            try
            {
                bool CurrentAlarmStatus = false;
                foreach (GenericLogger di in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    // DataNetDevice loggers are skipped in this loop and the loop stops at the
                    // first other logger in alarm. The DataNet side is covered by
                    // DataNetNetworksManager.AlarmStatus, which is asked only when no other logger
                    // is already in alarm.
                    if (!(di is DataNetDevice) && di.AlarmStatus == true)
                    {
                        CurrentAlarmStatus = true;
                        break;
                    }
                }
                if(CurrentAlarmStatus==false)
                {
                    CurrentAlarmStatus=DataNetNetworksManager.AlarmStatus();
                }

                // Comparing with MinimumOneDeviceIsInAlarmOn keeps PlayAlarm from restarting
                // playback on every call while the status is unchanged.
                if (MinimumOneDeviceIsInAlarmOn != CurrentAlarmStatus)
                {
                    MinimumOneDeviceIsInAlarmOn = CurrentAlarmStatus;
                    PlayAlarm(CurrentAlarmStatus);
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR UpdateAlarmStatus \n" + err.Message + "\n");
                    MessageBox.Show("ERROR UpdateAlarmStatus" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Builds the map child with this form as its owner. It routes its device menu events to
        /// DeviceMenuEvent here, loads the device icon boxes and places it under this MDI parent.
        /// In ProductionMode the debug buttons file is loaded before the map's debug menu is
        /// refreshed from it.
        /// </summary>
        private void CreateMapView()
        {
            try
            {
                this.MapViewChildForm = new MapView(this);
                MapViewChildForm.DeviceMenuEvent += new DeviceMenuEventHandler(DeviceMenuEvent);
                MapViewChildForm.SetDeviceMenuEvent();
                MapViewChildForm.LoadAllDeviceIconBoxes();
                MapViewChildForm.MdiParent = this;
                if (SettingsFile.BaseSettings.ProductionMode)
                {
                    DebugButtonsFileClass.LoadDebugButtonsFile();
                    MapViewChildForm.UpdateDebugMenu();
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CreateMapView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR CreateMapView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// The sensor view uses its own nested SensorView.DeviceMenuEventHandler type, but its
        /// device menu events reach the same DeviceMenuEvent method as the map view's.
        /// </summary>
        private void CreateSensorView()
        {
            try
            {
                this.SensorViewChildForm = new SensorView();
                SensorViewChildForm.DeviceMenuEvent += new SensorView.DeviceMenuEventHandler(DeviceMenuEvent);
                SensorViewChildForm.MdiParent = this;
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CreateSensorView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR CreateSensorView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// The offline view takes the CelsiusMode value at creation time. It opens in normal state
        /// at the top-left of the MDI client area, sends its info messages to the log, and starts
        /// with the offline menus disabled.
        /// </summary>
        private void CreateOfflineView()
        {
            try
            {
                this.OfflineViewChildForm = new DataViewForm(SettingsFile.BaseSettings.CelsiusMode);
                OfflineViewChildForm.MdiParent = this;
                OfflineViewChildForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                OfflineViewChildForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                OfflineViewChildForm.Location = new System.Drawing.Point(0, 0);
                OfflineViewChildForm.InfoMessageEvent +=new DataViewForm.InfoMessageEventHandler(WriteToLogInfoMessage);
                this.EnableOfflineViewMenus(false);
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CreateOfflineView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR CreateOfflineView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }


        //--------------------- MAP VIEW ------------------------------
        private void ShowMapView()
        {
            // Re-entry guard: while a call is in progress, any nested call returns at once. The
            // catch below also clears the flag so that one failure does not block later calls.
            if (inShowMapView) return;

            try
            {
                inShowMapView = true;

                // The alarm colour legend is shown only with the sensor view, so it is turned off
                // here.
                ShowAlarmColorLegend(false);

                SensorViewChildForm.CloseToolTip();
                
                // The map takes the shared ViewSize. The sensor view is shrunk to 0×0 further down
                // instead of being hidden, while the offline view is only deselected through
                // HideOfflineView.
                MapViewChildForm.Size = ViewSize;
                MapViewChildForm.Activate();
                if (!MapViewChildForm.Visible)
                {
                    MapViewChildForm.Visible = true;
                }
                MainToolStripMapViewButton.Checked = true;

                UpdateTransmissionStrengthLegend();
                SensorViewChildForm.Size = new System.Drawing.Size(0, 0);
                this.HideOfflineView();
                // This runs after HideOfflineView has unchecked the offline button, because
                // UpdateSoftwareTitle reads that button to decide whether a file name belongs in
                // the title.
                UpdateSoftwareTitle();
                // The flag is cleared before the menus are enabled, so EnableMapViewMenus runs
                // outside the guarded section.
                inShowMapView = false;
                this.EnableMapViewMenus(true);
            }
            catch (System.Exception err)
            {
                inShowMapView = false;
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ShowMapView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR ShowMapView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Sets the Print menu for the map view. Disabling always disables it. Enabling checks the
        /// PrintMapAndSensorsView privilege only in CFRMode with the map visible. Example: CFRMode
        /// on, Enable true, map hidden takes the else branch and enables Print with no privilege
        /// check.
        /// </summary>
        private void EnableMapViewMenus(bool Enable)
        {
            try
            {
                //determine if any options can be changed when in realtime mode
                if (SettingsFile.BaseSettings.CFRMode && Enable && MapViewChildForm.Visible)
                {
                    this.printToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.PrintMapAndSensorsView);
                }
                else
                {
                    this.printToolStripMenuItem.Enabled = Enable;
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR EnableSensorViewMenus \n" + err.Message + "\n");
                    MessageBox.Show("ERROR EnableSensorViewMenus" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Only unchecks the map button and disables Print. The map form itself is not resized
        /// here; ShowSensorsView shrinks it.
        /// </summary>
        private void HideMapView()
        {
            try
            {
                MainToolStripMapViewButton.Checked = false;
                EnableMapViewMenus(false);
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR HideMapView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR HideMapView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }


        //------------- SENSOR VIEW ------------------
        private void ShowSensorsView()
        {
            // Mirrors ShowMapView for the sensor view: it sizes and activates this view, then
            // shrinks the map to 0×0 after closing its tooltip.
            try
            {
                SensorViewChildForm.Size = ViewSize;
                // Checked before Activate, so the child activation it raises finds the buttons
                // in step and does not click the sensor view button again.
                MainToolStripSensorViewButton.Checked = true;
                SensorViewChildForm.Activate();
                if (!SensorViewChildForm.Visible)
                {
                    SensorViewChildForm.Visible = true;
                }
                
                MapViewChildForm.CloseDeviceToolTip();
                MapViewChildForm.Size = new System.Drawing.Size(0, 0);
                
                // The colour legend is shown only for this view.
                ShowAlarmColorLegend(true);
                UpdateTransmissionStrengthLegend();

                // Only loggers whose StatusRun is true get their sensor panels refreshed here,
                // each with a false second argument. Stopped loggers keep whatever the view
                // already shows.
                foreach (GenericLogger di in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    if (di.StatusRun)
                    {
                        SensorViewChildForm.UpdateDeviceSensors(di, false);
                    }
                }


                this.EnableSensorViewMenus(true);
                // HideOfflineView runs before UpdateSoftwareTitle so the title no longer includes
                // the offline project's file name.
                this.HideOfflineView();
                this.UpdateSoftwareTitle();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ShowSensorsView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR ShowSensorsView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Same rule as EnableMapViewMenus, applied to the sensor view mode menu and the
        /// SensorsViewCustomerization privilege.
        /// </summary>
        private void EnableSensorViewMenus(bool Enable)
        {
            try
            {
                //determine if any options can be changed when in realtime mode
                if (SettingsFile.BaseSettings.CFRMode && Enable && SensorViewChildForm.Visible)
                {
                    this.ChangeSensorViewModeToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SensorsViewCustomerization);
                }
                else
                {
                    this.ChangeSensorViewModeToolStripMenuItem.Enabled = Enable;
                    
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR EnableSensorViewMenus \n" + err.Message + "\n");
                    MessageBox.Show("ERROR EnableSensorViewMenus" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Disables the sensor view mode menu with no CFR check and unchecks the button. The sensor
        /// form keeps its size until ShowMapView shrinks it.
        /// </summary>
        private void HideSensorsView()
        {
            try
            {
                this.ChangeSensorViewModeToolStripMenuItem.Enabled = false;
                MainToolStripSensorViewButton.Checked = false;
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR HideSensorsView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR HideSensorsView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        //------------- OFFLINE VIEW ------------------
        private void ShowOfflineView()
        {
            // Shows the offline view at ViewSize, turns the colour legend off and closes the
            // tooltips of both other views. Unlike the other Show methods, it does not shrink the
            // map or sensor view.
            try
            {
                ShowAlarmColorLegend(false);
                UpdateTransmissionStrengthLegend();

                if (!OfflineViewChildForm.Visible)
                {
                    OfflineViewChildForm.Visible = true;
                }
                OfflineViewChildForm.Size = ViewSize;
                // The offline button is checked before UpdateSoftwareTitle runs, so the title can
                // include the loaded project's file name.
                MainToolStripOfflineViewButton.Checked = true;
                OfflineViewChildForm.Activate();

                MapViewChildForm.CloseDeviceToolTip();
                SensorViewChildForm.CloseToolTip();

                // Refreshes the offline grid state each time the view is shown.
                OfflineViewChildForm.UpdateGridState();
                this.UpdateSoftwareTitle();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ShowOfflineView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR ShowOfflineView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }


        /// <summary>
        /// Builds the window title from three flag-based branches, checked in order:
        /// JalneriaVersion, then ZallanexVersion, then the default. A file name is added only when
        /// the offline button is checked and CurrentProjectFileName is not empty. Example: a
        /// project path ending in Run1.prj in the default branch gives the app title, " - ", then
        /// "Run1.prj".
        /// </summary>
        private void UpdateSoftwareTitle()
        {
            try
            {
                if (SettingsFile.BaseSettings.JalneriaVersion)
                {
                    if (MainToolStripOfflineViewButton.Checked && CurrentProjectFileName != "")
                    {
                        // In this branch the separator between the app title and the file name is
                        // the localized string MSG2173, and the no-file title appends MSG2172.
                        this.Text = SettingsFile.DataNetSettings.GetAppTitle() + SettingsFile.BaseSettings.GetString("MSG2173") + Path.GetFileName(CurrentProjectFileName);
                    }
                    else
                    {
                        this.Text = SettingsFile.DataNetSettings.GetAppTitle() + SettingsFile.BaseSettings.GetString("MSG2172");
                    }
                }
                else if (SettingsFile.BaseSettings.ZallanexVersion)
                {
                    // This branch uses a fixed literal title, with no app title and no file name.
                    this.Text = "BriteRel Software";
                }
                else
                {
                    if (MainToolStripOfflineViewButton.Checked && CurrentProjectFileName != "")
                    {
                        this.Text = SettingsFile.DataNetSettings.GetAppTitle() + " - " + Path.GetFileName(CurrentProjectFileName);
                    }
                    else
                    {
                        this.Text = SettingsFile.DataNetSettings.GetAppTitle();
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR UpdateSoftwareTitle \n" + err.Message + "\n");
                    MessageBox.Show("ERROR UpdateSoftwareTitle" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Only unchecks the offline button. The offline form keeps its size and visibility.
        /// </summary>
        private void HideOfflineView()
        {
            try
            {
                MainToolStripOfflineViewButton.Checked = false;
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR HideOfflineView \n" + err.Message + "\n");
                    MessageBox.Show("ERROR HideOfflineView" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }


        //------------------------- MAIN TOOLSTRIP --------------------
        private void MainToolStripMapViewButton_Click(object sender, System.EventArgs e)
        {
            // The map is shown first, then the other two buttons are unchecked. HideSensorsView
            // also disables the sensor view mode menu that ShowMapView leaves untouched.
            try
            {
                ShowMapView();
                HideSensorsView();
                HideOfflineView();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR MainToolStripMapViewButton_Click \n" + err.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripMapViewButton_Click" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void MainToolStripSensorViewButton_Click(object sender, System.EventArgs e)
        {
            // The map is deselected and its Print menu disabled before the sensor view takes over
            // the shared ViewSize.
            try
            {
                HideMapView();
                ShowSensorsView();
                HideOfflineView();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR MainToolStripSensorViewButton_Click \n" + err.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripSensorViewButton_Click" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void MainToolStripOfflineViewButton_Click(object sender, System.EventArgs e)
        {
            // Both live views are deselected first; ShowOfflineView then checks its own button and
            // rebuilds the title.
            try
            {
                HideMapView();
                HideSensorsView();
                ShowOfflineView();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR MainToolStripOfflineViewButton_Click \n" + err.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripOfflineViewButton_Click" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Loads a date range of logged data for the devices chosen in OpenDataFileForm and shows
        /// it in the offline view. A false result from SaveCurrentlyOpenOfflineProject ends the
        /// method with nothing changed.
        /// </summary>
        private void OpenFromToLoadDataDialog()
        {
            try
            {
                if (!SaveCurrentlyOpenOfflineProject())
                {
                    return;
                }
                SettingsFile.DataNetSettings.AddUnknownDevices();
                // The project name is cleared before the dialog opens. Even a cancelled dialog
                // leaves the title without the previous file name once UpdateSoftwareTitle runs at
                // the end.
                CurrentProjectFileName = "";
                OpenDataFileForm ODF = new OpenDataFileForm();
                if (ODF.ShowDialog(this) == DialogResult.OK)
                {
                    // These Now values are placeholders; GetFromToDates overwrites both through
                    // its out parameters.
                    DateTime dtFromDate = DateTime.Now;
                    DateTime dtToDate = DateTime.Now;
                    DeviceList<GenericDevice> SelectedDevices = ODF.GetSelectedDevices();
                    DeviceList<GenericLogger> ExtractedDevices = new DeviceList<GenericLogger>();

                    ODF.GetFromToDates(out dtFromDate, out dtToDate);

                    foreach (GenericLogger DeviceInfo in SelectedDevices.Get<GenericLogger>())
                    {
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            // In CFRMode an audit entry is written for each selected logger before
                            // its data is loaded, so the entry exists even when that logger has
                            // nothing in the range.
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.UploadDataFile, "", DeviceInfo.SerialNumber, "", SettingsFile.BaseSettings.GetString("MSG1798") + " " + DeviceInfo.Comment + " ; " + dtFromDate.ToString() + " - " + dtToDate.ToString());
                        }
                      

                        GenericLogger RequestedDevice = (GenericLogger)DeviceInfo.LoadDataFromTo(dtFromDate, dtToDate);
                        // A null result or one without sampled data produces a message naming the
                        // device's comment and serial number. Example: of three selected loggers,
                        // one empty range gives one message and two devices shown.
                        if (RequestedDevice != null && RequestedDevice.ContainsSampledData())
                        {
                            ExtractedDevices.Add(RequestedDevice);
                        }
                        else
                        {
                            MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1492") + DeviceInfo.Comment + " " + SettingsFile.BaseSettings.GetString("MSG2174") + DeviceInfo.SerialNumber + SettingsFile.BaseSettings.GetString("MSG1493"), SettingsFile.BaseSettings.ProductName);
                        }
                    }
                    
                    if (ExtractedDevices.Count > 0)
                    {
                        // The sync dialog's result is not examined. The offline view is cleared
                        // and filled once the dialog closes.
                        SyncLoadedDataDialog SynchDialog = new SyncLoadedDataDialog(ExtractedDevices, dtFromDate);
                        SynchDialog.ShowDialog(this);
                        OfflineViewChildForm.RemoveAllDataFromControls();
                        OfflineViewChildForm.ShowHistoryData(ExtractedDevices, null, dtFromDate);
                        if (!MainToolStripOfflineViewButton.Checked)
                        {
                            // Switching through the click handler also deselects the map and
                            // sensor views. This is skipped when the offline view is already
                            // checked.
                            MainToolStripOfflineViewButton_Click(this, new System.EventArgs());
                        }
                    }
                }
                UpdateSoftwareTitle();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR OpenFromToLoadDataDialog \n" + err.Message + "\n");
                    MessageBox.Show("ERROR OpenFromToLoadDataDialog" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void MainToolStripOpenFileButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // All the work and its error handling happen in OpenFromToLoadDataDialog.
                OpenFromToLoadDataDialog();
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR MainToolStripOpenFileButton_Click \n" + err.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripOpenFileButton_Click" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Opens the multi-setup dialog through the map view's current selection list, passing the
        /// clicked device. The password gate below returns early when the password form is not
        /// confirmed.
        /// </summary>
        public void OpenMultiSetupDialog(GenericDevice ClickedDevice)
        {
            try
            {
                if (SettingsFile.BaseSettings.JalneriaVersion)
                {
                    // In the Jalneria version these two device types need a password before the
                    // setup dialog may open.
                    if ((ClickedDevice is MicroLiteIDevice) || (ClickedDevice is MicroLiteIIDevice))
                    {
                        PasswordForm PSW = new PasswordForm("jalneria", false);
                        if (PSW.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }

                MapViewChildForm.SelectedDeviceList.OpenMultiSetupDialog(ClickedDevice);
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR OpenMultiSetupDialog \n" + err.Message + "\n");
                    MessageBox.Show("ERROR OpenMultiSetupDialog" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
    
        //--------------- DEVICE OPERREATIONS --------------
        private void StopLogger(GenericDevice DeviceInfo)
        {
            // Stops one device. In CFRMode the reason prompt comes first, and cancelling it
            // returns before anything is sent. An audit entry is written only when Stop returns
            // APIResult.OK. No password is asked here.
            try
            {
                string CFRReason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm RFForm = new ReasonForm();
                    if (RFForm.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    CFRReason = RFForm.GetReason();
                }
                if (DeviceInfo.Stop(true) == APIResult.OK)
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Stop, CFRReason, DeviceInfo.SerialNumber, "", DeviceInfo.DeviceNameInformationStringForDB);
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR StopLogger \n" + err.Message + "\n");
                    MessageBox.Show("ERROR StopLogger" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Starts one logger. The || short-circuits, so a MicroXDevice skips the MSG428
        /// confirmation; any other logger runs only after Yes. The CFR reason prompt and audit
        /// entry follow the same rule as StopLogger.
        /// </summary>
        private void RunLogger(GenericLogger LoggerInfo)
        {
            try
            {
                if (LoggerInfo is MicroXDevice || MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG428"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string CFRReason = "";
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        ReasonForm RFForm = new ReasonForm();
                        if (RFForm.ShowDialog(this) == DialogResult.Cancel)
                            return;
                        CFRReason = RFForm.GetReason();
                    }

                    if (LoggerInfo.Run() == APIResult.OK)
                    {
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Run, CFRReason, LoggerInfo.SerialNumber, "", LoggerInfo.DeviceNameInformationStringForDB);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR RunLogger \n" + err.Message + "\n");
                    MessageBox.Show("ERROR RunLogger" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Picks the devices a command applies to. Null means every device in the settings list. A
        /// map selection of more than one device wins over the passed device, without checking that
        /// it is part of the selection. Otherwise the result is a list holding just that device. An
        /// exception gives null.
        /// </summary>
        private List<GenericDevice> GetDeviceListForCommand(GenericDevice DeviceInfo)
        {
            try
            {
                if (DeviceInfo == null)
                {
                    return SettingsFile.BaseSettings.DeviceInfoList.ToDeviceList();
                }
                else if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                {
                    return MapViewChildForm.SelectedDeviceList;
                }
                else
                {
                    return new DeviceList<GenericDevice> { DeviceInfo };
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR GetDeviceListForCommand \n" + err.Message + "\n");
                    MessageBox.Show("ERROR GetDeviceListForCommand" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
                return null;
            }
        }

        /// <summary>
        /// Resets a single device. Outside CFRMode a password is required; in CFRMode a reason is
        /// required instead. The list always holds exactly one device, so Reset is always called
        /// with false.
        /// </summary>
        private void ResetDataNetDevice(GenericDevice DeviceInfo)
        {
            try
            {

                if (!SettingsFile.BaseSettings.CFRMode)
                {
                    if (!CheckPassword())
                    {
                        return;
                    }
                }

                DeviceList<GenericDevice> DeviceList = new DeviceList<GenericDevice>();

                DeviceList.Add(DeviceInfo);

                string CFRReason = "";

                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm RFForm = new ReasonForm();

                    if (RFForm.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    CFRReason = RFForm.GetReason();
                }

                foreach (GenericDevice di in DeviceList)
                {
                    if (di.Reset(DeviceList.Count > 1) == APIResult.OK)
                    {
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Reset, CFRReason, di.SerialNumber, "",di.DeviceNameInformationStringForDB);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ResetDataNetDevice \n" + err.Message + "\n");
                    MessageBox.Show("ERROR ResetDataNetDevice" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }


        
        /// <summary>
        /// Turns off one device or the map's multi-device selection. More than one target asks for
        /// MSG1224 confirmation before the CFR reason prompt.
        /// </summary>
        private void TurnOffDevice(GenericDevice DeviceInfo)
        {
            try
            {
                if (!SettingsFile.BaseSettings.CFRMode)
                {
                    if (!CheckPassword())
                    {
                        return;
                    }
                }

                List<GenericDevice> DeviceList = GetDeviceListForCommand(DeviceInfo);

                if (DeviceList.Count > 1)
                {
                    if (MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1224"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                string CFRReason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm RFForm = new ReasonForm();
                    if (RFForm.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    CFRReason = RFForm.GetReason();
                }

                foreach (GenericDevice di in DeviceList)
                {
                    // The Count > 1 flag tells each device it is part of a batch. An audit entry
                    // is written per device only when TurnOff returns APIResult.OK.
                    if (di.TurnOff(DeviceList.Count > 1) == APIResult.OK)
                    {
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.TurnOffUSB, CFRReason, di.SerialNumber, "", di.DeviceNameInformationStringForDB);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR TurnOffDevice \n" + err.Message + "\n");
                    MessageBox.Show("ERROR TurnOffDevice" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void StopAll()
        {
            // A null list means every device in the settings list; see below.
            StopAll(null);
        }

        /// <summary>
        /// Stops every device in the given list, or every known device when the list is null.
        /// CFRMode asks for a reason; otherwise a password is required.
        /// </summary>
        private void StopAll(List<GenericDevice> SelectedDeviceList)
        {
            try
            {
                string CFRReason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm RFForm = new ReasonForm();
                    if (RFForm.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    CFRReason = RFForm.GetReason();
                    // A summary audit entry with serial -1 is written right after the reason is
                    // given, before any device is stopped, so it is recorded even if every stop
                    // later fails.
                    if (SelectedDeviceList == null)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.StopAllLoggers, CFRReason, -1, "", "");
                    }
                    else
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Stop, CFRReason, -1, "", SettingsFile.BaseSettings.GetString("MSG951"));
                    }
                }
                else
                {
                    if (!this.CheckPassword())
                    {
                        return;
                    }
                }

                if (SelectedDeviceList == null)
                {
                    SelectedDeviceList = SettingsFile.BaseSettings.DeviceInfoList.ToDeviceList();
                }

                foreach (GenericDevice di in SelectedDeviceList)
                {
                    // Stop(true) is used for every device. Per-device audit entries follow only
                    // the successful stops.
                    if (di.Stop(true) == APIResult.OK)
                    {
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Stop, CFRReason, di.SerialNumber, "", di.DeviceNameInformationStringForDB);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR StopAll\n" + err.Message + "\n");
                    MessageBox.Show("ERROR StopAll\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void RunAll()
        {
            // The cast makes the call bind to the RunAll overload that takes a
            // DeviceList<GenericDevice>.
            RunAll((DeviceList<GenericDevice>)null);

        }
    }
}
