/*
 * Handles the main window's menu and toolbar actions: the offline project file, window layout and
 * view switching, options and settings dialogs, alarm muting, and receiver network commands. Most
 * of the work is forwarded to the offline, sensor and map child forms and to the shared
 * SettingsFile state. Opening and saving share CurrentProjectFileName: an empty name makes a save
 * go through the save dialog, and opening first asks SaveCurrentlyOpenOfflineProject whether
 * unsaved work may be replaced. View switching runs through the three main toolbar buttons' click
 * handlers, and CurrentActiveMdiChild remembers which view to restore after minimizing to the
 * taskbar icon or after a display change. In CFR mode, user actions are written to
 * SettingsFile.CFRDB, and the network commands first ask for a reason. Every method catches its
 * own exceptions and reports them only when PrintDEBUGMessages is set, so failures are otherwise
 * silent; SaveProjectFile rethrows after reporting.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using IxtaVex;
using DataNetAPI;
using IxtaVex.Devices;

using System.Security.Permissions;
using Microsoft.Win32;

namespace DataNetR3
{
    public partial class DataNetFormParent : Form
    {
        #region Offline File
        /// <summary>
        /// Saves without forcing the dialog, so an existing project file is overwritten in place
        /// and a new project prompts for a name. SaveProjectFile rethrows its errors, so this catch
        /// is where they stop.
        /// </summary>
        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveProjectFile(false);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR SaveToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR SaveToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Writes the offline project, choosing between overwriting and the save dialog. The window
        /// title is refreshed on every path that reaches the end, including a cancelled dialog.
        /// Unlike the other handlers here, it rethrows after logging, so callers decide what a
        /// failure means.
        /// </summary>
        private void SaveProjectFile(bool ForceSaveAs)
        {
            try
            {
                // No device list means no offline data is loaded, so there is nothing to save; the
                // user gets a message and no file is touched.
                if (OfflineViewChildForm.DataDeviceList == null)
                {
                    MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG595"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                // Goes to the dialog when no file name is known yet or when the caller forces Save
                // As; otherwise the current file is overwritten.
                if (CurrentProjectFileName == "" || ForceSaveAs == true)
                {
                    mySaveFileDialog.Filter = ProjectFilesFilter;
                    mySaveFileDialog.InitialDirectory = SettingsFile.BaseSettings.DataFilesFolderPath;
                    // Pre-filling with the current name lets Save As start from the existing file
                    // name; for a project that has never been saved it is empty.
                    mySaveFileDialog.FileName = CurrentProjectFileName;
                    if (mySaveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // In CFR mode, saving under a newly chosen name is logged as a created
                        // report with the chosen path.
                        if (SettingsFile.BaseSettings.CFRMode == true)
                        {
                            SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ReportCreated, "", -1, mySaveFileDialog.FileName, "");
                        }
                        // The name is recorded before the save runs, so if SaveProject throws,
                        // later saves still target this path.
                        CurrentProjectFileName = mySaveFileDialog.FileName;
                        OfflineViewChildForm.SaveProject(CurrentProjectFileName);
                    }
                }
                else
                {
                    // Overwriting an already named project is logged as an edit of that file.
                    if (SettingsFile.BaseSettings.CFRMode == true)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ProjectFileEdited, "", -1, CurrentProjectFileName, "");
                    }
                    OfflineViewChildForm.SaveProject(CurrentProjectFileName);
                }
                UpdateSoftwareTitle();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR SaveProjectFile \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR SaveProjectFile\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
                // Rethrowing makes SaveCurrentlyOpenOfflineProject return false, so an operation
                // waiting on the save, such as opening another project, is abandoned.
                throw;
            }
        }
        /// <summary>
        /// Asks what to do with unsaved offline work before something replaces it. True means the
        /// caller may go on and false means it must stop; with nothing unsaved it returns true
        /// without asking.
        /// </summary>
        private bool SaveCurrentlyOpenOfflineProject()
        {
            try
            {
                if (OfflineViewChildForm.NeedsToBeSaved == true)
                {
                    // In CFR mode, a user without the SaveProjectAutoDiscard privilege gets a
                    // Yes/No question instead of the save prompt: No stops the caller, and Yes
                    // lets it go on without saving here.
                    if (SettingsFile.BaseSettings.CFRMode == true && SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SaveProjectAutoDiscard) == false)
                    {
                        if (MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1800"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                        return true;
                    }

                    // Yes saves and then continues, No continues without saving, and Cancel stops
                    // the caller.
                    DialogResult Result = MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG596"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNoCancel);
                    if (Result == DialogResult.Cancel)
                    {
                        return false;
                    }
                    if (Result == DialogResult.Yes)
                    {
                        SaveProjectFile(false);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR SaveCurrentlyOpenOfflineProject \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR SaveCurrentlyOpenOfflineProject\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
                // Any failure, including a save that threw, counts as "do not continue", so
                // unsaved data is not replaced after an error.
                return false;
            }
        }
        /// <summary>
        /// Opens a project file into the offline view after the unsaved-work check, then switches
        /// to that view.
        /// </summary>
        private void OpenProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveCurrentlyOpenOfflineProject() == false)
                    return;
                // Cleared before the dialog, so even a cancelled dialog leaves no current file,
                // and the next Save goes through the save dialog.
                CurrentProjectFileName = "";
                myOpenFileDialog.Filter = ProjectFilesFilter;
                myOpenFileDialog.InitialDirectory = SettingsFile.BaseSettings.DataFilesFolderPath;
                if (myOpenFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Old data is removed from the offline controls before the new file is logged
                    // and loaded.
                    OfflineViewChildForm.RemoveAllDataFromControls();
                    if (SettingsFile.BaseSettings.CFRMode == true)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ProjectFileOpened, "", -1, myOpenFileDialog.FileName, "");
                    }
                    OfflineViewChildForm.LoadProject(myOpenFileDialog.FileName);
                    // Set only after LoadProject returns, so a load that throws leaves the name
                    // empty.
                    CurrentProjectFileName = myOpenFileDialog.FileName;
                    // Clicks the offline view button only when it is not already checked, bringing
                    // the loaded project into view.
                    if (MainToolStripOfflineViewButton.Checked == false)
                        MainToolStripOfflineViewButton_Click(this, new EventArgs());
                }
                UpdateSoftwareTitle();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR OpenProjectToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR OpenProjectToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Asks the offline view to build a dew point plot from the data it currently holds.
        /// </summary>
        private void DewPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OfflineViewChildForm.CreatDewPointPlot();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DewPointToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DewPointToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Asks the offline view to build the FOPasteurization plot from its current data.
        /// </summary>
        private void FOPasteurizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OfflineViewChildForm.CreatFOPasteurizationPlot();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR FOPasteurizationToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR FOPasteurizationToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Asks the offline view to build a histogram plot from its current data.
        /// </summary>
        private void HistogramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OfflineViewChildForm.CreatHistogramPlot();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR HistogramToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR HistogramToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// The argument true selects CSV output; the Excel handler below passes false to the same
        /// method.
        /// </summary>
        private void ExportToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OfflineViewChildForm.ExportToExcelOrCSV(true);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR ExportToCSVToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ExportToCSVToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        private void ExportToExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OfflineViewChildForm.ExportToExcelOrCSV(false);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR ExportToExcelToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ExportToExcelToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        #endregion

        #region Form Management
        /// <summary>
        /// Recomputes the area available to child views. Once the form has loaded, it also stores
        /// the window state and size in settings and resizes whichever view's button is checked.
        /// </summary>
        private void DataNetFormParent_Resize(object sender, EventArgs e)
        {
            try
            {
                // Client area minus the three strips and a 4-pixel margin each way; for example, a
                // 1000 x 800 client with strips of 24, 25 and 22 gives 996 x 725.
                ViewSize = new Size(this.ClientSize.Width - 4, this.ClientSize.Height - menuStrip.Size.Height - toolStrip.Size.Height - statusStrip.Size.Height - 4);
                // FormLoaded keeps resize events raised during construction from writing settings
                // or touching child forms.
                if (FormLoaded)
                {
                    // Minimized is never saved as the window state, so the stored value stays the
                    // last normal or maximized state.
                    if (WindowState != FormWindowState.Minimized)
                        SettingsFile.DataNetSettings.WindowState = WindowState;
                    SettingsFile.DataNetSettings.WindowSize = Size;
                    // Only the view whose toolbar button is checked is resized; the map view is
                    // laid out again by ShowMapView, and the offline view gets the new size and is
                    // shown again.
                    if (MainToolStripMapViewButton.Checked == true)
                    {
                        ShowMapView();
                    }
                    else if (MainToolStripSensorViewButton.Checked == true)
                    {
                        SensorViewChildForm.Size = ViewSize;
                    }
                    else if (MainToolStripOfflineViewButton.Checked == true)
                    {
                        OfflineViewChildForm.Size = ViewSize;
                        ShowOfflineView();
                    }
                }
                // With minimize-to-taskbar-icon enabled, minimizing remembers the active child and
                // removes the window from the taskbar; the ShowInTaskbar test lets this run once
                // per minimize, so later resize events do not overwrite the remembered child.
                if (WindowState == FormWindowState.Minimized && this.ShowInTaskbar == true && SettingsFile.DataNetSettings.MinimizeToTaskbarIcon == true)
                {
                    CurrentActiveMdiChild = ActiveMdiChild;
                    ShowInTaskbar = false;
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DataNetFormParent_Resize \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DataNetFormParent_Resize\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Double-clicking the taskbar icon brings the window back maximized, shows it in the
        /// taskbar again and re-shows the view remembered when it was minimized.
        /// </summary>
        private void TaskbarIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Maximized;
                ShowInTaskbar = true;
                UpdateViews();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR TaskbarIcon_MouseDoubleClick \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR TaskbarIcon_MouseDoubleClick\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// After a display change, clicks every view button in turn so each child form is laid out
        /// for the new screen, then returns to the view that was active.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Saved before the three clicks and put back afterwards, so UpdateViews re-shows
                // the view that was active before them, whatever the clicks do to the field.
                Form KeepActiveMdiChild = CurrentActiveMdiChild;
                MainToolStripMapViewButton_Click(this, new EventArgs());//Process form resize for all sub-forms
                MainToolStripSensorViewButton_Click(this, new EventArgs());
                MainToolStripOfflineViewButton_Click(this, new EventArgs());
                CurrentActiveMdiChild = KeepActiveMdiChild;
                UpdateViews();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR SystemEvents_DisplaySettingsChanged \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR SystemEvents_DisplaySettingsChanged\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Re-shows the remembered view by clicking its toolbar button; if CurrentActiveMdiChild
        /// matches none of the three child forms, nothing happens.
        /// </summary>
        private void UpdateViews()
        {
            try
            {
                if (CurrentActiveMdiChild == MapViewChildForm)
                {
                    MainToolStripMapViewButton_Click(this, new EventArgs());
                }
                else if (CurrentActiveMdiChild == SensorViewChildForm)
                {
                    MainToolStripSensorViewButton_Click(this, new EventArgs());
                }
                else if (CurrentActiveMdiChild == OfflineViewChildForm)
                {
                    MainToolStripOfflineViewButton_Click(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR UpdateViews \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR UpdateViews\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Copies the menu's check state into DeviceBox.LockMovement; in CFR mode the change is
        /// logged with one of two message strings, picked by the new state.
        /// </summary>
        private void LockMapViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IxtaVex.DeviceIconBox.DeviceBox.LockMovement = LockMapViewToolStripMenuItem.Checked;
                if (SettingsFile.BaseSettings.CFRMode == true)
                {
                    SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.MapViewLockChanged, "", -1, "", LockMapViewToolStripMenuItem.Checked ? SettingsFile.BaseSettings.GetString("MSG599") : SettingsFile.BaseSettings.GetString("MSG600"));
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR LockMapViewToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR LockMapViewToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Offline-only menus follow the offline view button: enabled while it is checked, disabled
        /// otherwise.
        /// </summary>
        private void MainToolStripOfflineViewButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                EnableOfflineViewMenus(MainToolStripOfflineViewButton.Checked);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR MainToolStripOfflineViewButton_CheckedChanged \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripOfflineViewButton_CheckedChanged\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Opens the options dialog on the offline device list. Before it is shown, the dialog is
        /// wired to this form's test and apply handlers and given the current GSM connection state.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataNetOptions = new DataNetOptionsForm(OfflineViewChildForm.DataDeviceList);
                DataNetOptions.TestEvent += new DataNetOptionsForm.TestEventHandler(DataNetOptions_TestEvent);
                DataNetOptions.ApplyChangesEvent += new DataNetOptionsForm.ApplyChangesEventHandler(DataNetOptions_ApplyChangesEvent);
                DataNetOptions.GSMConnectionStateChange(GSMIsConnected);
                if (DataNetOptions.ShowDialog(this) == DialogResult.OK)//Dialog is because this window has to be before data sending go back
                {
                    // Runs the apply handler once more after OK. It must come before the field is
                    // set to null below, because that handler reads DataNetOptions.
                    DataNetOptions_ApplyChangesEvent(sender, e);

                    // When the new reports folder path differs from the current one, an extra
                    // message is shown to the user.
                    if (ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath != ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath)
                    {
                        MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG954"), SettingsFile.BaseSettings.ProductName);
                    }
                }
                DataNetOptions = null;
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR optionsToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR optionsToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Pushes accepted option changes into running components. GSM is reinitialized only when
        /// its settings changed and a manager exists; then the offline view and the map background
        /// are refreshed from settings.
        /// </summary>
        private void DataNetOptions_ApplyChangesEvent(object sender, EventArgs e)
        {
            try
            {
                // When called from a thread other than the UI thread, Invoke re-runs this method
                // on the UI thread and waits for it, and this call then returns.
                if (this.InvokeRequired == true)
                {
                    GeneralEventCallback ReturnValue = new GeneralEventCallback(DataNetOptions_ApplyChangesEvent);
                    this.Invoke(ReturnValue, new object[] { sender, e });
                    return;
                }
                if (DataNetOptions.GetGSMSettingsWereChanged() == true && GSMManager != null)
                {
                    GSMManager.InitializeGSM(SettingsFile.BaseSettings.GSMInfo);
                }
                OfflineViewChildForm.UpdateAffectedComponentsFromOptionsChanges();
                MapViewChildForm.UpdateBackgroundSizeModeFromSettings();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DataNetOptions_ApplyChangesEvent \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DataNetOptions_ApplyChangesEvent\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Only non-email tests are handled here: an SMS test message is sent through the GSM
        /// manager to the given contact, and email tests do nothing in this handler.
        /// </summary>
        private void DataNetOptions_TestEvent(object sender, TestEventArgs e)
        {
            try
            {
                if (e.Email == false)
                {
                    GSMManager.SendTestSMS(e.ContactInfo);
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DataNetOptions_TestEvent \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DataNetOptions_TestEvent\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Stores the window position only after loading and only when not minimized, because a
        /// minimized window's location is not its normal position.
        /// </summary>
        private void DataNetFormParent_Move(object sender, EventArgs e)
        {
            try
            {
                if (FormLoaded == true && WindowState != FormWindowState.Minimized)
                    SettingsFile.DataNetSettings.WindowLocation = Location;
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DataNetFormParent_Move \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DataNetFormParent_Move\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// DefineSensorsForm is given the defined sensor list from settings. After it closes, the
        /// networks manager's format string is rebuilt, and the sensor view's buttons are refreshed
        /// if that view exists.
        /// </summary>
        private void DefineSensorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DefineSensorsForm Form = new DefineSensorsForm(SettingsFile.BaseSettings.DefinedSensorList);
                Form.ShowDialog(this);
                Form = null;
                DataNetNetworksManager.UpdateDefinedSensorsFormatString();
                if (SensorViewChildForm != null)
                    SensorViewChildForm.UpdateButtonsMode();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DefineSensorToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DefineSensorToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        } 

        /// <summary>
        /// Flips between Celsius and Fahrenheit, syncs both unit buttons, and makes the sensor and
        /// offline views update to the new unit.
        /// </summary>
        private void MainToolStripCelsiusButton_Click(object sender, EventArgs e)
        {
            try
            {
                SettingsFile.BaseSettings.CelsiusMode = !SettingsFile.BaseSettings.CelsiusMode;
                UpdateTempUnitsButton();
                SensorViewChildForm.UpdateButtonsMode();
                OfflineViewChildForm.UpdateAffectedComponentsFromOptionsChanges();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR MainToolStripCelsiusButton_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripCelsiusButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Also toggles the mode. Starting from Celsius: the Celsius button is set checked, the
        /// mode flips to false and Fahrenheit's check is set to false, then UpdateTempUnitsButton
        /// leaves Celsius unchecked and Fahrenheit checked, so the final state matches the new
        /// mode.
        /// </summary>
        private void MainToolStripFahrenheitButton_Click(object sender, EventArgs e)
        {
            try
            {
                MainToolStripCelsiusButton.Checked = SettingsFile.BaseSettings.CelsiusMode;
                MainToolStripFahrenheitButton.Checked = SettingsFile.BaseSettings.CelsiusMode = !SettingsFile.BaseSettings.CelsiusMode;
                UpdateTempUnitsButton();
                SensorViewChildForm.UpdateButtonsMode();
                OfflineViewChildForm.UpdateAffectedComponentsFromOptionsChanges();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR MainToolStripFahrenheitButton_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripFahrenheitButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Keeps exactly one unit button checked, the one matching CelsiusMode.
        /// </summary>
        private void UpdateTempUnitsButton()
        {
            try
            {
                MainToolStripCelsiusButton.Checked = SettingsFile.BaseSettings.CelsiusMode;
                MainToolStripFahrenheitButton.Checked = !SettingsFile.BaseSettings.CelsiusMode;
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR UpdateTempUnitsButton \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR UpdateTempUnitsButton\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Opens the functions parameters dialog modally; nothing is read back from it here.
        /// </summary>
        private void functionsParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FunctionsParametersForm Form = new FunctionsParametersForm();
                Form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR functionsParametersToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR functionsParametersToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Keeps the three view buttons in line with the active child: each button whose checked
        /// state disagrees with whether its form is active is clicked. For example, activating the
        /// sensor view while the map button is checked clicks both the map and the sensor buttons.
        /// </summary>
        private void DataNetFormParent_MdiChildActivate(object sender, EventArgs e)
        {
            try
            {
                if (MainToolStripMapViewButton.Checked != (ActiveMdiChild == MapViewChildForm))
                    MainToolStripMapViewButton.PerformClick();
                if (MainToolStripSensorViewButton.Checked != (ActiveMdiChild == SensorViewChildForm))
                    MainToolStripSensorViewButton.PerformClick();
                if (MainToolStripOfflineViewButton.Checked != (ActiveMdiChild == OfflineViewChildForm))
                    MainToolStripOfflineViewButton.PerformClick();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR DataNetFormParent_MdiChildActivate \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DataNetFormParent_MdiChildActivate\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Shows the about box and reads back two switches after it closes.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AboutBoxTalvelia Form = new AboutBoxTalvelia();
                Form.ShowDialog(this);

                // Turning the log on here also turns on debug messages, so from then on the catch
                // blocks in this form write to the log and show message boxes. This handler only
                // turns logging on and never turns it off.
                if (Form.EnableLogFile == true)
                {
                    SettingsFile.BaseSettings.PrintDEBUGMessages = true;
                    SettingsFile.DataNetSettings.EnableLogFile = true;
                    DeviceManagerInst.LoadDebugView(this);
                }

                // Support mode is set from the dialog every time, so closing it with the option
                // off turns support mode off. When on, the timeout is set ten minutes from now;
                // when off, it is reset to DateTime.MinValue.
                SettingsFile.BaseSettings.SupportMode = Form.EnableSupportMode;
                if (SettingsFile.BaseSettings.SupportMode == true)
                {
                    SupportModeTimeout = DateTime.Now + new TimeSpan(0, 10, 0);
                }
                else
                {
                    SupportModeTimeout = DateTime.MinValue;
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR aboutToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR aboutToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Opens the firmware wrapper dialog modally.
        /// </summary>
        private void FirmwareWrapperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FirmwareWrapperForm Form = new FirmwareWrapperForm();
                Form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR FirmwareWrapperToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR FirmwareWrapperToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Hands the menu action to OpenFromToLoadDataDialog.
        /// </summary>
        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFromToLoadDataDialog();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR OpenToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR OpenToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Muting stops the alarm sound. Unmuting restarts it only if MinimumOneDeviceIsInAlarmOn
        /// is set. In CFR mode each change is logged with its own message string.
        /// </summary>
        private void MainToolStripMuteAlarmButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (MainToolStripMuteAlarmButton.Checked == true)
                {
                    if (SettingsFile.BaseSettings.CFRMode == true)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.AlarmState, "", -1, "", SettingsFile.BaseSettings.GetString("MSG1801"));
                    }
                    MainToolStripMuteAlarmButton.Image = global::DataNetR3.Properties.Resources.SpeakerMuteIcon;
                    PlayAlarm(false);

                }
                else
                {
                    if (SettingsFile.BaseSettings.CFRMode == true)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.AlarmState, "", -1, "", SettingsFile.BaseSettings.GetString("MSG1802"));
                    }
                    MainToolStripMuteAlarmButton.Image = global::DataNetR3.Properties.Resources.SpeakerOnIcon;
                    PlayAlarm(MinimumOneDeviceIsInAlarmOn);
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR MainToolStripMuteAlarmButton_CheckedChanged \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR MainToolStripMuteAlarmButton_CheckedChanged\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Toggles the receiver network lock. The requested state is the opposite of the current
        /// one, so a locked network (true) is asked to unlock (false).
        /// </summary>
        private void LockUnlockNetwork(DataNetAPI.DataNetReceiverDevice DataNetReceiver)
        {
            try
            {
                bool NetworkLocked = !DataNetReceiver.DataNetNetworkInfo.NetworkLockStatus;
                string ReasonForDB = "";

                // In CFR mode a reason must be given; cancelling the reason dialog returns before
                // anything is sent to the receiver.
                if (SettingsFile.BaseSettings.CFRMode == true)
                {
                    CFR.ReasonForm ReasonForm = new CFR.ReasonForm();
                    if (ReasonForm.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        ReasonForDB = ReasonForm.GetReason();
                    }
                }
                APIResult Result = DataNetReceiver.LockNetwork(NetworkLocked);
                // An audit entry is written only when the receiver returns OK, and its action
                // follows the requested state; other results are not reported here.
                if (Result == APIResult.OK && SettingsFile.BaseSettings.CFRMode == true)
                {
                    if (NetworkLocked == true)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ReceiverNetworkLocked, ReasonForDB, DataNetReceiver.SerialNumber, "", DataNetReceiver.DeviceNameInformationStringForDB);
                    }
                    else
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ReceiverNetworkUnlocked, ReasonForDB, DataNetReceiver.SerialNumber, "", DataNetReceiver.DeviceNameInformationStringForDB);
                    }
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR LockUnlockNetwork \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR LockUnlockNetwork\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Starts a new network on the receiver after three gates in order: the password check, a
        /// confirmation, and in CFR mode a reason. Failing any of them returns without calling the
        /// receiver.
        /// </summary>
        private void FormNewNetwork(DataNetAPI.DataNetReceiverDevice DataNetReceiver)
        {
            try
            {
                if (CheckPassword() == false)
                {
                    return;
                }
                if (MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG601"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string ReasonForDB = "";

                    if (SettingsFile.BaseSettings.CFRMode == true)
                    {
                        CFR.ReasonForm ReasonForm = new CFR.ReasonForm();
                        if (ReasonForm.ShowDialog(this) == DialogResult.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            ReasonForDB = ReasonForm.GetReason();
                        }
                    }
                    APIResult Result = DataNetReceiver.FormNewNetwork();
                    // Logged only when the receiver reports OK, with the reason, the receiver's
                    // serial number and its name string.
                    if (Result == APIResult.OK && SettingsFile.BaseSettings.CFRMode == true)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ReceiverNewNetwork, ReasonForDB, DataNetReceiver.SerialNumber, "", DataNetReceiver.DeviceNameInformationStringForDB);
                    }
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR FormNewNetwork \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR FormNewNetwork\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        #endregion

        #region Notifications Menu Item
        /// <summary>
        /// Opens the notifications setup dialog modally in the given mode; errors are handled here,
        /// so callers see none.
        /// </summary>
        private void OpenAlarmNotificationsSetup(FormModeEnum FormMode)
        {
            try
            {
                NotificationsSetupForm Form = new NotificationsSetupForm(FormMode);
                Form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR OpenAlarmNotificationsSetup \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR OpenAlarmNotificationsSetup\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Menu entry for e-mail alarm notifications; opens the setup dialog in EMail mode.
        /// </summary>
        private void EmailAlarmNotification(object sender, EventArgs e)
        {
            try
            {
                OpenAlarmNotificationsSetup(FormModeEnum.EMail);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    WriteToLog("ERROR EmailAlarmNotification \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR EmailAlarmNotification\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        #endregion
    }
}
