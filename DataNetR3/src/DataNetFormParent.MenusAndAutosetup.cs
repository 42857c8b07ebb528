/*
 * Menu and toolbar handlers for the main form cover device mode changes, backup and restore,
 * network path drawing, menu state refreshed on drop-down opening, and autosetup file selection.
 * The two device mode changes run the same gated sequence: password check, a confirmation box, an
 * optional reason dialog when CFRMode is on, the device call, and an audit record only on success
 * in CFRMode. Autosetup files flow from a file dialog through addAutosetupFile into a new
 * drop-down entry whose click selects it. The selection checks exactly the matching entry,
 * replaces the autosetup info window and loads or clears SettingsFile.BaseSettings.AutosetupCheck.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using DataNetAPI;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Forms;
using IxtaVex.Settings;
using DataNetR3.Dialogs;
using DorbeRio.Settings;
using DorbeRio.OpCodes;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Security;
using CFR;
using IxtaVex.Production;
using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;

namespace DataNetR3
{
    public partial class DataNetFormParent : Form, IDisposable
    {
        #region DNR900 Properties

        /// <summary>
        /// Change the operation mode from logger to repeater and vice versa
        /// </summary>
        /// <param name="DataNetDeviceInfo">the device to change mode</param>
        private void ChangeLoggerRepeaterMode(DataNetDevice DataNetDeviceInfo)
        {
            // Any exception from the checks, dialogs or device call is caught below, written to
            // the log and shown in a message box, so it never propagates to the menu event.
            try
            {
                // The guards run in order: password, then coordinator, then receiver, then network
                // lock. Every failure returns before anything is asked of the user or sent to the
                // device.
                if (!CheckPassword())
                {
                    return;
                }

                if (DataNetDeviceInfo.MyCoordinator == null)
                {
                    return;
                }

                DataNetReceiverDevice DataNetReceiverDeviceInfo = DataNetDeviceInfo.MyCoordinator.ConnectedDataNetReceiver;

                if (DataNetReceiverDeviceInfo == null)
                {
                    return;
                }
                // A locked network blocks the change and shows MSG581; the other guards return
                // without any message.
                if (DataNetReceiverDeviceInfo.DataNetNetworkInfo.NetworkLockStatus)
                {
                    MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG581"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                string confirmString;
                // The mode is read before the toggle, so the audit entry below is chosen by the
                // prior mode: false logs MSG583 and true logs MSG584.
                bool loggerRouterMode = DataNetDeviceInfo.LoggerRouterMode;
                if (loggerRouterMode)
                {
                    confirmString = SettingsFile.BaseSettings.GetString(
                        SettingsFile.BaseSettings.GetString("MSG729") +
                        SettingsFile.BaseSettings.SPACE +
                        SettingsFile.BaseSettings.ProductName +
                        SettingsFile.BaseSettings.SPACE +
                        SettingsFile.BaseSettings.GetString("MSG730"));
                }
                else
                {
                    confirmString = SettingsFile.BaseSettings.GetString("MSG582");
                }

                if (MessageBox.Show(confirmString, SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    string comment = "";
                    // In CFRMode a reason is required; cancelling the reason dialog aborts before
                    // the device is touched, and the text typed becomes the audit comment.
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        ReasonForm RF = new ReasonForm();
                        if (RF.ShowDialog(this) == DialogResult.Cancel)
                        {
                            return;
                        }
                        comment = RF.GetReason();
                    }
                    //based on the result from the set mode
                    if (DataNetDeviceInfo.ToggleLoggerRepeaterMode() == APIResult.Success)
                    {
                        //save everything to development file
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            if (!loggerRouterMode)
                            {
                                // The serial number identifies the device in the audit database;
                                // the fourth argument is passed empty.
                                IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ToggleLRModeEmployee, comment, DataNetDeviceInfo.SerialNumber, "",
                                    SettingsFile.BaseSettings.GetString("MSG583"));
                            }
                            else
                            {
                                IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ToggleLRModeEmployee, comment, DataNetDeviceInfo.SerialNumber, "",
                                    SettingsFile.BaseSettings.GetString("MSG584"));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.WriteToLog("ERROR ChangeLoggerRepeaterMode - " + ex.Message + "\n");
                MessageBox.Show("ERROR ChangeLoggerRepeaterMode - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Change mode from DNR900 to DNR500 or DNR500 to DNR900
        /// </summary>
        /// <param name="DataNetDeviceInfo"></param>
        /// <param name="NewDeviceType"></param>
        private void ChangeDNR900Mode(DataNetDevice DataNetDeviceInfo, DeviceTypeEnum NewDeviceType)
        {
            try
            {
                if (!CheckPassword())
                {
                    return;
                }

                // Unlike the logger/repeater toggle, no coordinator, receiver or network lock
                // check is made here, and the prompt is Yes/No rather than OK/Cancel.
                if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1496"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string comment = "";
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        ReasonForm RF = new ReasonForm();
                        if (RF.ShowDialog(this) == DialogResult.Cancel)
                        {
                            return;
                        }
                        comment = RF.GetReason();
                    }
                    //based on the result from the set mode
                    if (DataNetDeviceInfo.ChangeDNR900Mode(NewDeviceType) == APIResult.Success && SettingsFile.BaseSettings.CFRMode)
                    {
                        string modeChangedMessage = "";
                        // The audit text follows the requested type; a type not listed in the
                        // switch leaves the message empty but is still recorded.
                        switch (NewDeviceType)
                        {
                            case DeviceTypeEnum.DNR900:
                                modeChangedMessage = SettingsFile.BaseSettings.GetString("MSG1803");
                                break;
                            case DeviceTypeEnum.DNR500:
                                modeChangedMessage = SettingsFile.BaseSettings.GetString("MSG1804");
                                break;
                            case DeviceTypeEnum.DNR500WithDigital:
                                modeChangedMessage = SettingsFile.BaseSettings.GetString("MSG1805");
                                break;
                        }

                        IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ChangeDNR900ModeEmployee, comment, DataNetDeviceInfo.SerialNumber, "",
                            modeChangedMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                this.WriteToLog("ERROR ChangeDNR900Mode - " + ex.Message + "\n");
                MessageBox.Show("ERROR ChangeDNR900Mode - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }
        #endregion

        #region Menu properties
        
        /// <summary>
        /// Change initialize method of the Analysis option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnalysisToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The conditions are evaluated left to right and stop at the first false, so the null
            // test on OfflineViewChildForm prevents the later property reads from failing. Export
            // is offered only for a visible offline view chosen on the toolbar, not in bar graph
            // mode, and, in CFRMode, only when the user holds the ExportExcelCSVPDF privilege.
            ExportToCSVToolStripMenuItem.Enabled =
            ExportToExcelToolStripMenuItem.Enabled =
                OfflineViewChildForm != null
                && OfflineViewChildForm.Visible
                && MainToolStripOfflineViewButton.Checked
                && !OfflineViewChildForm.BarGraphMode
                && (!SettingsFile.BaseSettings.CFRMode
                || (SettingsFile.BaseSettings.CFRMode && IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.ExportExcelCSVPDF)));
        }
        
        /// <summary>
        /// Backup files
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Backup and Restore use the same two gates, password first and then
            // Privileges.CheckPrivileges with Restart, before opening the shared form in the
            // matching mode.
            if (!CheckPassword())
            {
                return;
            }
            else if (!Privileges.CheckPrivileges(this, Restart, false))
            {
                return;
            }

            // The dialog is modal, so this handler returns only after the backup form closes.
            BackUpRestoreSystemFilesForm BackUpSystemFilesForm = new BackUpRestoreSystemFilesForm(BackupRestoreEnum.Backup);
            BackUpSystemFilesForm.ShowDialog(this);
        }

        /// <summary>
        /// Restore files from a specific directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RestoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restore asks for the password and then also the privilege check. Either failure
            // returns before the dialog opens.
            if (!CheckPassword())
            {
                return;
            }
            else if (!Privileges.CheckPrivileges(this, Restart, false))
            {
                return;
            }

            BackUpRestoreSystemFilesForm RestoreSystemFilesForm = new BackUpRestoreSystemFilesForm(BackupRestoreEnum.Restore);
            RestoreSystemFilesForm.ShowDialog(this);
        }

        /// <summary>
        /// Show the list of GSM devices connected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GSMDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only one device list window exists at a time; while it is open and not disposed,
            // another click does nothing, and it is rebuilt from the current socket device serial
            // numbers once it has been closed.
            if (GSMDeviceListForm == null || GSMDeviceListForm.IsDisposed)
            {
                GSMDeviceListForm = new GSMDeviceListDialog(SettingsFile.BaseSettings.TCPToComDeviceList.SocketDevicesSNs);
                GSMDeviceListForm.Show(this);
            }
        }
        
        #endregion

        #region Toolstrip Menu properties

        /// <summary>
        /// Show the update form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The false argument is passed to OpenUptodataDialog as it stands.
            OpenUptodataDialog(false);
        }
        
        /// <summary>
        /// Show the paths of all the network
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowAllNetworkPathsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The ShowNetworkPaths setting picks the action: when it is true all drawn connections
            // are deleted, otherwise connections are drawn with a null receiver instead of the
            // single receiver that ShowReceiversNetworkConnections passes.
            try
            {
                //Show the network paths
                if (SettingsFile.DataNetSettings.ShowNetworkPaths)
                {
                    MapViewChildForm.DeleteAllNetworkConnections();
                }
                else
                {
                    MapViewChildForm.DrawAllNetworkConnections(null);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported only when PrintDEBUGMessages is on; otherwise the exception
                // is dropped and the map keeps whatever was already drawn.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR ShowAllNetworkPathsToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ShowAllNetworkPathsToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Show the network connections for a specific receiver
        /// </summary>
        /// <param name="DataNetReceiverDeviceInfo"></param>
        private void ShowReceiversNetworkConnections(DataNetReceiverDevice DataNetReceiverDeviceInfo)
        {
            try
            {
                //Show the network paths
                if (DataNetReceiverDeviceInfo.ShowPath)
                {
                    MapViewChildForm.DeleteAllNetworkConnections();
                }
                else
                {
                    MapViewChildForm.DrawAllNetworkConnections(DataNetReceiverDeviceInfo);
                }

                // Clearing the global flag means the all-paths menu item shows unchecked on its
                // next opening, and its next click draws all paths rather than deleting.
                SettingsFile.DataNetSettings.ShowNetworkPaths = false;
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR ShowReceiversNetworkConnections \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ShowReceiversNetworkConnections\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Color the show all network paths is the network paths are visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataNetNetworkToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The checked mark is refreshed from the setting each time the menu opens, so it
            // follows changes made by the other path handlers.
            ShowAllNetworkPathsToolStripMenuItem.Checked = SettingsFile.DataNetSettings.ShowNetworkPaths;
        }

        /// <summary>
        /// Update all network connections
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshAllNetworkConnectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataNetNetworksManager.RefreshAllNetworkConnections();
        }

        #endregion

        /// <summary>
        /// Remove the last item of the window's system menu
        /// </summary>
        /// <param name="window"></param>
        private void RemoveMenuItems(IntPtr window)
        {
            int MF_BYPOSITION = 0x400;
            int MF_REMOVE = 0x2;
            // The system menu handle and item count are fetched before removal; the item at
            // position itemCount - 1 is the last one, for example position 6 of 7 items.
            int systemMenu = GetSystemMenu(window.ToInt32(), 0);
            int itemCount = GetMenuItemCount(systemMenu);
            RemoveMenu(systemMenu, itemCount - 1, MF_REMOVE | MF_BYPOSITION);
            // DrawMenuBar is called after the removal so the window's menu bar is redrawn.
            DrawMenuBar(window.ToInt32());
        }

        #region UTC properties
        
        /// <summary>
        /// Change time zone event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UTCToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Set the changed Time Zone to the default settings
            SettingsFile.BaseSettings.TimeZoneId = (UTCToolStripComboBox.ComboBox.SelectedItem as TimeZoneInfo).Id;
        }

        #endregion

        #region Tools properties
        
        /// <summary>
        /// Show the new resistor converter calculation tool
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void resistorValueConverterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is shown modeless with this form as owner, and each click opens another
            // instance.
            ResistorValueConverterDialog RVCD = new ResistorValueConverterDialog();
            RVCD.Show(this);
        }

        #endregion

        #region Device properties
        
        /// <summary>
        /// Change loading event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The CoolTrak item and its separator are shown or hidden together from the setting,
            // re-read every time the Device menu opens.
            CoolTrakToolStripMenuItem.Visible =
                SpecialDevicesStripSeparator.Visible =
                SettingsFile.BaseSettings.CoolTrakEnabled;
        }

        #endregion

        #region Functions
        
        void IDisposable.Dispose()
        {
        }

        #endregion

        private void addSetupFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog adds nothing; an accepted file is passed to addAutosetupFile
            // as a FileInfo.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = DorbeRio.Settings.SettingsFile.SetupFileExtensionFullString;
            dialog.DefaultExt = DorbeRio.Settings.SettingsFile.SetupFileExtensionFullString;
            
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                var file = new FileInfo(dialog.FileName);
                addAutosetupFile(file);
            }
        }

        /// <summary>
        /// Select an autosetup file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void setupFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The handler is attached to every autosetup entry added in addAutosetupFile, and the
            // clicked item's Name is the key used to select it.
            var item = sender as ToolStripDropDownItem;
            selectAutosetupFile(item.Name);
        }

        private void selectAutosetupFile(string name)
        {
            // OfType skips non-menu entries such as separators. Every other entry is unchecked, so
            // at most one file stays selected, and only when a name matches. A name that matches
            // nothing unchecks everything and leaves AutosetupCheck unchanged.
            foreach (var item in autosetupModeToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                item.Checked = (item.Name == name);

                if (item.Checked)
                {
                    // The info window is replaced before AutosetupCheck is loaded, so the new
                    // window's progress delegate is already registered when Assign runs.
                    ToggleAutosetupMode(item);
                    if (name == noneSetupFileToolStripMenuItem.Name)
                    {
                        // Choosing the none entry resets AutosetupCheck instead of loading a file;
                        // for every other entry the tag carries the AutosetupFileInfo built in
                        // addAutosetupFile.
                        SettingsFile.BaseSettings.AutosetupCheck.Initialize();
                    }
                    else
                    {
                        SettingsFile.BaseSettings.AutosetupCheck.Assign(item.Tag as AutosetupFileInfo);
                    }
                }
            }
        }


        /// <summary>
        /// Toggle autosetup mode.
        /// </summary>
        /// <param name="item"></param>
        private void ToggleAutosetupMode(ToolStripMenuItem item)
        {
            // A null item or the none entry both give false, which unchecks the autosetup parent
            // item and leaves no info window open.
            var checkedState = (item == null) ? false : (item.Name != noneSetupFileToolStripMenuItem.Name); // Autosetup Mode Checked

            autosetupModeToolStripMenuItem.Checked = checkedState;

            // Any existing window is closed first, so at most one autosetup info window exists,
            // even when the same file is selected again.
            if (autosetupInfoWindow != null && !autosetupInfoWindow.IsDisposed)
            {
                autosetupInfoWindow.Close();
            }

            if (checkedState)
            {
                var value = item.Tag as AutosetupFileInfo;
                // An entry whose tag is not an AutosetupFileInfo still gets a window, with empty
                // text.
                autosetupInfoWindow = new AutosetupInfoWindow(this, (value == null) ? string.Empty : value.ToString());
                // The new window's ReportProgress is handed to AutosetupCheck as its progress
                // delegate, and the window is then registered through MainFormConnector.
                SettingsFile.BaseSettings.AutosetupCheck.AssignReportProgressDelegate(autosetupInfoWindow.ReportProgress);
                MainFormConnector.ConnectForm(autosetupInfoWindow);
            }
        }


        /// <summary>
        /// Add an autosetup file.
        /// </summary>
        /// <param name="file"></param>
        private void addAutosetupFile(FileInfo file)
        {
            OpCodeList list = null;
            // Any exception while loading is swallowed, which leaves list null, so an unreadable
            // file adds no entry and shows no message.
            try { MicroXDevice.LoadSetup(file.FullName, out list); }
            catch { }
            if(list != null)
            {
                // A file that loads but does not support autosetup is refused with MSG1825, and
                // the menu stays as it was.
                if(!list.AutosetupSupported)
                {
                    MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1825"));
                    return;
                }
                var addedItem = new ToolStripMenuItem(file.Name + " [" + list.ID + "]");                
                // The random name serves as the entry's key in selectAutosetupFile, so it has to
                // differ from the name of every other drop-down entry.
                addedItem.Name = Utilities.GenerateString(NAME_LENGTH, Utilities.StringTypeEnum.Full);
                addedItem.Tag = new AutosetupFileInfo(file.FullName, list);
                addedItem.Click += new EventHandler(this.setupFileToolStripMenuItem_Click);
                // This caps the drop-down: with 6 or more entries the one at index 3 is removed
                // before the add, so starting from 6 the count stays 6. Entries at indices 0 to 2
                // are never removed here.
                if (autosetupModeToolStripMenuItem.DropDownItems.Count > 5)
                {
                    autosetupModeToolStripMenuItem.DropDownItems.RemoveAt(3);
                }
                autosetupModeToolStripMenuItem.DropDownItems.Add(addedItem);
                // PerformClick runs setupFileToolStripMenuItem_Click on the new entry, so adding a
                // file also selects it and opens its info window.
                addedItem.PerformClick();                
            }
        }

        private void autocorrectSampleTimeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The setting follows every change of the checked state, including changes made in
            // code, not only user clicks.
            SettingsFile.DorbeRioSettings.AutocorrectSampleTime = autocorrectSampleTimeToolStripMenuItem.Checked;
        }

        private void viewReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This form is passed to ReportViewer.LoadFiles.
            ReportViewer.LoadFiles(this);
        }

        private void autocorrectSampleTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true, meaning Dispose was
            // called rather than a finalizer. The base class is disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
