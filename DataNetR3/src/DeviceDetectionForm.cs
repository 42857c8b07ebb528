/*
 * Shows one detection tile per subscribed module while devices are scanned, and closes itself
 * after a countdown once every tile reports it has finished. The constructor subscribes to the
 * device manager's scan-done callback. PrepareForANewScan creates or resets the tiles and shows
 * the form. Each scan-done callback marks its module's tile as finished, and once all tiles are
 * finished it starts a one-second timer counting down to Close. Both entry points can run off the
 * UI thread and re-invoke themselves through the owner form. Exceptions are swallowed and only
 * shown when PrintDEBUGMessages is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Reflection;

using IxtaVex.Devices;
using IxtaVex.Settings;

using SettingsFile = IxtaVex.Settings.SettingsFile;

using Devices = IxtaVex.Devices;

using DataNetR3.Controls;



namespace DataNetR3
{
    public partial class DeviceDetectionForm : Form
    {
        #region Delegate
        delegate void MethodCallBack(bool show);
        delegate void FinishedScanningForDevicesDelegate(SoftwareSpace.Software SoftwareInfo);
        #endregion

        #region Fields
        private System.Windows.Forms.Timer AutoCloseFormTimer = new System.Windows.Forms.Timer();
        private SoftwareSpace.Software[] ModuleArray;
        int AutoCloseFormTimerCounter;
        int AutoCloseFormTimeout;
        // The owner the form is made with; Owner itself is emptied when the form is closed.
        private readonly Form MainForm;
        #endregion


        #region Constructors
        public DeviceDetectionForm(Form OwnerForm)
        {
            

            InitializeComponent();
            // Pressing Esc triggers CloseButton, so it goes through CloseButton_Click and stops
            // the countdown like a click.
            CancelButton = CloseButton;
            Owner = MainForm = OwnerForm;


            Icon = SettingsFile.BaseSettings.GetIcon();

            AutoCloseFormTimer.Interval = 1000;
            AutoCloseFormTimer.Tick += AutoCloseFormTimerProcess;

            // Every scan-done notification from the device manager now reaches
            // OnFinishedScanningForDevicesEvent, whether or not the form is visible.
            SettingsFile.DeviceManager.Subscribe(new DoneScanDevicesDelegate(OnFinishedScanningForDevicesEvent), DeviceManager.SubscriptionType.DoneScanDevicesDelegate);

        }
        #endregion


        #region Methods
        /// <summary>
        /// With show false, the tiles and caption are reset but a hidden form stays hidden.
        /// </summary>
        public void PrepareForANewScan(bool show = true)
        {
            try
            {
                // The method can be called from another thread; it re-enters itself on the UI
                // thread with the same show flag. The main window is asked: a form made
                // again on the delayed detection's thread has no window until shown, and Mono then
                // answers InvokeRequired on the caller's thread.
                if (MainForm.InvokeRequired)
                {
                    MethodCallBack d = new MethodCallBack(PrepareForANewScan);
                    MainForm.Invoke(d, new object[] { show });

                }
                else
                {
                    
                    ModuleArray = SettingsFile.BaseSettings.DeviceInfoList.ScanSubscribedModules;
                    if (ModuleArray != null)
                    {
                        foreach (SoftwareSpace.Software module in ModuleArray)
                        {
                            if (module != null)
                            {
                                // In the ZallanexVersion build the "OM-DataNet" module gets no
                                // tile.
                                if (!(SettingsFile.BaseSettings.ZallanexVersion && module.Description.Module.Name == "OM-DataNet"))
                                {
                                    // Tiles are looked up by the module name. A tile already
                                    // present is re-armed with InitModuleDetection instead of
                                    // being added again, so repeated scans keep one tile per
                                    // module.
                                    if (ModulesFlowLayoutPanel.Controls.ContainsKey(module.Description.Module.Name))
                                    {

                                        ((ModuleDetectionControl)(ModulesFlowLayoutPanel.Controls[module.Description.Module.Name])).InitModuleDetection();
                                        
                                        
                                    }
                                    else
                                    {
                                        ModulesFlowLayoutPanel.Controls.Add(new ModuleDetectionControl(module.Description.Module.Name, module.Image));
                                    }
                                }
                            }
                        }
                    }

                 

                    // Stops a countdown left from a previous scan and resets the close button
                    // caption, removing its suffix.
                    AutoCloseFormTimer.Stop();
                    CloseButton.Text = SettingsFile.BaseSettings.GetString("MSG072");

                    // A form that is already visible is not shown again. Show(Owner) keeps it tied
                    // to the main window.
                    if (!Visible)
                    {
                        if(show)
                            this.Show(Owner);
                    }

                }


            }
            catch (Exception e)
            {
                // Failures are dropped silently unless debug messages are enabled, so a scan can
                // start with tiles only partly rebuilt.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR PrepareForANewScan\n" + e.Message);
                
            }
        }

        private void OnFinishedScanningForDevicesEvent(SoftwareSpace.Software SoftwareInfo)
        {

            // A null result returns before any UI work, so it neither finishes a tile nor starts
            // the countdown.
            if (SoftwareInfo == null )
                return;

            try
            {
                // Scan-done callbacks may arrive on a worker thread; tiles and the timer must only
                // be touched on the UI thread, so the call is re-invoked there, through the main
                // window as in PrepareForANewScan (the countdown's timer ticks on the thread that starts it).
                if (MainForm.InvokeRequired)
                {
                    FinishedScanningForDevicesDelegate d = new FinishedScanningForDevicesDelegate(OnFinishedScanningForDevicesEvent);
                    MainForm.Invoke(d, new object[] { SoftwareInfo });

                }
                else
                {
                    // The string indexer returns null when no tile has that name, for example the
                    // module skipped in the ZallanexVersion build. Such a callback only re-runs
                    // the all-finished check below.
                    ModuleDetectionControl MyModule = (ModuleDetectionControl)(ModulesFlowLayoutPanel.Controls[SoftwareInfo.Description.Module.Name]);
                    if (MyModule != null)
                    {
                        MyModule.FinishedScanningForDevices();
                    }

                    // This is an AND over all tiles, starting from true. With three tiles of which
                    // one has not finished, it ends false. With no tiles at all, it stays true and
                    // the countdown starts.
                    bool CanCloseForm = true;
                    foreach (Control myControl in ModulesFlowLayoutPanel.Controls)
                    {
                        if (myControl is ModuleDetectionControl)
                        {
                            CanCloseForm &= ((ModuleDetectionControl)(myControl)).FinishedScanning;
                        }
                    }

                    if (CanCloseForm)
                    {
                        // Each further callback that finds all tiles finished sets the counter
                        // back to 10.
                        StartClosingCountDown(10);
                    }
                   
                    
                        

                }
                
            }
            catch (Exception e)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR OnFinishedScanningForDevicesEvent\n" + e.Message);
                
            }

        }

        /// <summary>
        /// The parameter shadows the field, hence the this. qualifier on the next assignment.
        /// </summary>
        public void StartClosingCountDown(int AutoCloseFormTimeout)
        {
            try
            {

                AutoCloseFormTimerCounter = AutoCloseFormTimeout;
                this.AutoCloseFormTimeout = AutoCloseFormTimeout;
                AutoCloseFormTimer.Start();
            }
            catch (Exception e)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR StartClosingCountDown\n" + e.Message);
                
            }
        }

        public void AutoCloseFormTimerProcess(object myObject, EventArgs myEventArgs)
        {
            try
            {
                // The caption shows the count before it is decremented. Starting from 10, the
                // first tick (one second after Start) shows "- 10", and the tick that shows "- 0"
                // drops the counter to -1 and closes the form. That is eleven ticks, about eleven
                // seconds.
                CloseButton.Text = SettingsFile.BaseSettings.GetString("MSG072") + " - " + AutoCloseFormTimerCounter.ToString();

                AutoCloseFormTimerCounter--;
                if (AutoCloseFormTimerCounter < 0)
                {
                    // The timer is stopped before Close so no further tick rewrites the caption or
                    // closes again.
                    AutoCloseFormTimer.Stop();
                    Close();
                }
            }
            catch (Exception e)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR AutoCloseFormTimerProcess\n" + e.Message);
                
            }
        }


        private void CloseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Stopping first keeps a pending countdown tick from acting on a form that is
                // being closed.
                AutoCloseFormTimer.Stop();
                this.Hide();
                 Close();
            }
            catch (Exception ex)
            {
                if(SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR CloseButton_Click\n" + ex.Message);
            }
        }

        #endregion
    }
}
