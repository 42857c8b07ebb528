/*
 * Shows the device network as a map: a borderless form whose background picture box holds a
 * wallpaper, with a movable icon box for each device taken from the shared settings device list.
 * LoadAllDeviceIconBoxes places restored devices at their saved positions, and DeviceWasFound
 * places discovered devices on a free grid cell. Both create boxes under a static lock and add
 * them to the form through helpers that Invoke onto the UI thread. When a device menu opens, the
 * handler resolves the clicked device into ContextMenuOnDeviceInfo and gates the items first by
 * device capability and then by audit privilege. The click handlers then raise DeviceMenuEvent
 * with that device and a command. Network paths are built as lists of LineInformation segments,
 * swapped whole into LineInfoList and painted by the picture box; the form also prints a screen
 * capture, blinks a marked device and supports rubber-band and Ctrl+click selection.
 */
using System;
using System.IO;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;
using DataNetAPI;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Devices;
using IxtaVex.DeviceIconBox;
using IxtaVex.Forms;
using IxtaVex.Controls;


namespace DataNetR3
{
    /// <summary>
    /// Several map views can exist, but the wallpaper path, its FileInfo, the box-creation lock and
    /// the DeviceBox image list are static and so shared by all of them. New icons from
    /// DeviceWasFound are placed against MdiParent.ClientSize, so the form needs an MDI parent
    /// before devices are found. Without one, CreateDeviceBoxIcon ends in its catch and returns
    /// null.
    /// </summary>
    public class MapView : Form
    {
        /// <summary>
        /// Fixed file, with no extension, under the all-users settings folder. Every wallpaper
        /// chosen by the user is copied here, so one shared wallpaper survives restarts and is the
        /// same for all users.
        /// </summary>
        private static String BackgroundImageName = new System.IO.FileInfo(IxtaVex.Settings.SettingsFile.AllUsersPath + "\\BackgroundImage1").FullName;

        /// <summary>
        /// Static and reassigned by LoadWallpaper. All MapView instances share this instance.
        /// </summary>
        private static System.IO.FileInfo ImageFileInfo = new System.IO.FileInfo(BackgroundImageName);
        
        /// <summary>
        /// Capture of the form filled by CaptureScreen during Print and read by OnPrint, which
        /// drops the reference after drawing, so each print needs a fresh capture.
        /// </summary>
        private Bitmap memoryImage;
        /// <summary>
        /// Built anew on every Print call, with OnPrint attached to its PrintPage event; the
        /// previous document object is simply replaced.
        /// </summary>
        private System.Drawing.Printing.PrintDocument PrintDoc;
        /// <summary>
        /// Device resolved from the box of the last double-click. DeviceIconDoubleClick sets it
        /// before handing over to the device's own double-click action.
        /// </summary>
        private GenericDevice CurrentDeviceInfo = null;
        /// <summary>
        /// Device the last opened device menu was opened on. Each opening handler sets it from the
        /// menu's source control, and the device click handlers pass it on or call it directly. A
        /// command therefore targets the device that was under the menu when it opened, even if
        /// highlights change in between.
        /// </summary>
        public GenericDevice ContextMenuOnDeviceInfo = null;

        /// <summary>
        /// Device whose icon is blinking, or null when no flash runs. MarkOnScreen sets it, the
        /// timer handler clears it when the flash ends, and FlashDeviceIcon reads it on every tick.
        /// </summary>
        private GenericDevice FlashDeviceInfo;
        /// <summary>
        /// Start of the current flash. The tick handler compares it with the static
        /// DeviceBox.LastClickTime, so a click on any icon after this moment ends the flash early.
        /// </summary>
        private System.DateTime StartFlashTime;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and the handler can show and hide
        /// icons without Invoke.
        /// </summary>
        private System.Windows.Forms.Timer FlashDeviceIconTimer = new System.Windows.Forms.Timer();
        private System.DateTime SoftwareStartTime = DateTime.Now;
        /// <summary>
        /// Ticks since MarkOnScreen started the current flash. The handler stops the flash once it
        /// passes 40, far inside the UInt16 range.
        /// </summary>
        private UInt16 FlashDeviceIconTimerCounter = 0;
        
        /// <summary>
        /// Static lock, so box creation is serialized across all map views, not only within this
        /// one.
        /// </summary>
        private static Object CreatingNewDeviceBox = new Object();

        /// <summary>
        /// The custom accessors below store subscriptions in DeviceMenuEventPointer. The click
        /// handlers invoke that field directly rather than this event, and SetDeviceMenuEvent hands
        /// it on to DeviceManagerClient.
        /// </summary>
        public event DeviceMenuEventHandler DeviceMenuEvent
        {
            add
            {
                // There are three views of the chain per attempt: Local is the snapshot read from
                // the field, WantToInsert is the chain built from it, and Original is what
                // CompareExchange found in the field when it ran.
                DeviceMenuEventHandler DevicePointer_Local;
                DeviceMenuEventHandler DevicePointer_Original;
                DeviceMenuEventHandler DevicePointer_WantToInsert;

                do
                {
                    // Lock-free subscribe: take a snapshot of the current handler chain, build a
                    // new chain from it with the handler added, and publish it only if the field
                    // still holds the snapshot. CompareExchange returns what the field held, so a
                    // mismatch means another thread changed the chain in between and the loop
                    // retries from a fresh snapshot. Delegates are immutable, so no subscriber is
                    // ever lost.
                    DevicePointer_Local = DeviceMenuEventPointer;

                    // Copying the snapshot first matters because += builds a new combined delegate
                    // and leaves DevicePointer_Local untouched. The snapshot can then still serve
                    // as the comparand for the exchange.
                    DevicePointer_WantToInsert = DevicePointer_Local;
                    DevicePointer_WantToInsert += value;

                    //якщо DeviceMenuEventPointer змінив свій стан, то повернеться 
                    //попереднє значення
                    DevicePointer_Original = (DeviceMenuEventHandler)Interlocked.CompareExchange(ref DeviceMenuEventPointer, DevicePointer_WantToInsert, DevicePointer_Local);
                } while (DevicePointer_Original != DevicePointer_Local);
            }

            remove
            {
                DeviceMenuEventHandler DevicePointer_Local;
                DeviceMenuEventHandler DevicePointer_Original;
                DeviceMenuEventHandler DevicePointer_WantToInsert;

                do
                {
                    // Mirror of the add accessor: the chain with the handler removed replaces the
                    // field only if no other thread replaced the snapshot first. Otherwise the
                    // loop retries. Removing a handler that is not in the chain leaves the chain
                    // unchanged, and the exchange still succeeds.
                    DevicePointer_Local = DeviceMenuEventPointer;

                    DevicePointer_WantToInsert = DevicePointer_Local;
                    // When value is the only handler in the chain, -= yields null, so a successful
                    // exchange clears the field and the click handlers then have nothing to
                    // invoke.
                    DevicePointer_WantToInsert -= value;

                    //якщо DeviceMenuEventPointer змінив свій стан, то повернеться 
                    //попереднє значення
                    DevicePointer_Original = (DeviceMenuEventHandler)Interlocked.CompareExchange(ref DeviceMenuEventPointer, DevicePointer_WantToInsert, DevicePointer_Local);
                } while (DevicePointer_Original != DevicePointer_Local);
            }
        }
        
       /// <summary>
       /// GDI block transfer between two device contexts. CaptureScreen uses it to copy the form's
       /// visible pixels into memoryImage for printing.
       /// </summary>
       [DllImport("gdi32.dll")]
        public static extern long BitBlt(IntPtr hdcDest, int nXDest, int nYDest, 
           int nWidth, int nHeight, IntPtr hdcSrc, 
           int nXSrc, int nYSrc, int dwRop);

        /// <summary>
        /// Backing field for DeviceMenuEvent, written only through the CompareExchange loops above.
        /// Every menu Click handler invokes it directly with no null check. If no subscriber has
        /// been added, those clicks throw NullReferenceException, and none of those handlers
        /// catches it.
        /// </summary>
        private DeviceMenuEventHandler DeviceMenuEventPointer;

        /// <summary>
        /// Path of a debug log unique to this instance, built in the constructor from the all-users
        /// folder and a millisecond timestamp; SpecialDebugLogFileInfo wraps the same path.
        /// </summary>
        private string SpecialDebugLogFileName;
        private FileInfo SpecialDebugLogFileInfo;
        /// <summary>
        /// Form passed to the constructor, stored as given.
        /// </summary>
        private Form mainForm;
        #region ============================== variables and delegates ==============================
        //use to decide if the MouseMove is activated
        //created by clicking the mouse but without any moving
        private bool bHaveMouse = false;
        //point where the mouse went down
        private Point ptOriginal = new Point();
        //last location
        private Point ptLast = new Point();

        //lines that have to be drawn
        private List<LineInformation> LineInfoList = new List<LineInformation>();

        /// <summary>
        /// Delegate types for the methods below that marshal themselves to the UI thread. When
        /// InvokeRequired is true, each such method wraps itself in its matching delegate and calls
        /// Invoke with its own arguments, so the real work runs once, on the UI thread.
        /// </summary>
        private delegate void AddRemoveControlToControlsCallback(Control myControl, bool AddDeviceBox);
        private delegate void SetTextCallback(string text);
        private delegate void RefreshFormCallback();
        private delegate void BringControlToTopCallback(Control myControl);
        private delegate void RefreshBackgroundPictureBoxCallback();
        private delegate void DisplayDeviceToolTipCallback(GenericDevice GenericDeviceInfo);
        private delegate void MarkOnScreenCallback(DataNetDevice DataNetDeviceInfo);
        #endregion

        /// <summary>
        /// Highlighted selectable devices. UpdateSelectedDeviceList rebuilds this on each logger or
        /// repeater menu opening, and the coordinator menu resets it to empty. Its Count switches
        /// captions and privilege checks between the single-device and multi-selection forms.
        /// </summary>
        public IxtaVex.Devices.DeviceList<IxtaVex.Devices.GenericDevice> SelectedDeviceList;
        /// <summary>
        /// Device the logger menu was last opened on. LoggerContextMenuStrip_Opening sets it
        /// together with ContextMenuOnDeviceInfo.
        /// </summary>
        public IxtaVex.Devices.GenericDevice SelectedDevice = null;
        /// <summary>
        /// Device whose path is drawn, or receiver whose network is drawn. CreateLineInfoList
        /// retargets it and CreateLineInfoListFromHopDataNetDeviceInfoList reads it as the start of
        /// the chain, so the second is valid only right after the first. The drop handler also
        /// reads it to pick which overlay to rebuild.
        /// </summary>
        public DataNetDevice DrawDevicesPath;
        /// <summary>
        /// True while every network is drawn. Besides choosing the redraw after a drop, it makes
        /// CreateLineInfoListFromHopDataNetDeviceInfoList stop after the first segment. Every
        /// assignment in this form also writes it to the saved ShowNetworkPaths setting, except the
        /// constructor, which reads it from there.
        /// </summary>
        public bool ShowAllNetworkConnections;
        /// <summary>
        /// Items of the submenu built last by UpdateDebugMenu or UpdateLogFileMenu; each call
        /// replaces the list before filling it.
        /// </summary>
        private List<ToolStripMenuItem> DebugButtonsList;

        /// <summary>
        /// Designer container owning the image list and the four context menus; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog myOpenFileDialog;
        /// <summary>
        /// Fills the client area and holds the wallpaper in its Image. Its Paint handler draws
        /// LineInfoList on top, and its mouse events drive rubber-band and Ctrl+click selection.
        /// </summary>
        protected System.Windows.Forms.PictureBox BackgroundpictureBox;
        /// <summary>
        /// Device state images. The constructor hands this list to the static
        /// DeviceBox.DeviceStatesImageList, so every box draws from it.
        /// </summary>
        private System.Windows.Forms.ImageList DeviceStatesImageList;
        /// <summary>
        /// Menu given to DataNet devices other than coordinators, repeaters and substitute
        /// coordinators, and to non-DataNet devices. LoggerContextMenuStrip_Opening reconfigures it
        /// on every opening.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip LoggerContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem SetupLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplayDataLoggerToolStripMenuItem;
        /// <summary>
        /// The form's own menu for right-clicks on the map, holding the wallpaper, label and debug
        /// items.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip MapViewContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DebugModeMapViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CallDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownloadDataLoggerToolStripMenuItem;
        /// <summary>
        /// Menu for coordinator devices, reconfigured by CoordinatorContextMenuStrip_Opening on
        /// every opening.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip CoordinatorContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem UpdateFirmwareCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UpdateFirmwareLoggerToolStripMenuItem;
        /// <summary>
        /// Menu for repeaters and substitute coordinators, reconfigured by
        /// RouterContextMenuStrip_Opening on every opening.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip RepeaterContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem SetupRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CalibrationLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LoadCalibrationLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveCalibrationLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ResetCalibrationLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ResetAlarmLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CalibrateLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LoadWallpaperMapViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeaveNetworkLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ResetWallpaperMapViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StopLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RunLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UpdateFirmwareRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeaveNetworkRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BeepRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowPathLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowPathRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DebugStatusLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DebugStatusRepeaterToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem LockNetworkCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FormNewNetworkCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RefreshNetworkConnectionsCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowNetworkConnectionsCoordinatorToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem ShowStrikeMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SetupCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CancelDownloadLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SignalTestDataLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EnableRepeaterModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SendClockCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SetExternalAlarmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearExternalAlarmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CancelFirmwareUpdateLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CancelFirmwareUpdateRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ResetDeviceLoggerStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TurnOffLoggertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ResetRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TurnOffRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CancelFirmwareUpdateReceiverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplayDeviceNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SignalTestRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownloadMaintenanceLogLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownloadMaintenanceLogRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TransmissionLevelTestRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TransmissionLevelTestLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeDNR900ToReceiverRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem;
        /// <summary>
        /// One tooltip shared by all icons. DisplayDeviceToolTip fills, places and raises it, and
        /// the leave and drag handlers hide it.
        /// </summary>
        private IxtaVex.Controls.SimpleToolTip SToolTip;
        private System.Windows.Forms.ToolStripMenuItem MiniDataNetDeviceFilterCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TemplateSetupLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveDeviceConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem launchSetupWizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resendSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogFileCoordinatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearCommunicationCountersLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CoolTrakModemSettingsLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox ResistorValueToolStripTextBox;
        private System.Windows.Forms.ToolStripMenuItem setReferenceDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeaveNetworkAndTurnOffRepeaterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeaveNetworkAndTurnOffLoggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MarkTimeStampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadTestResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem saveSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadSetupToolStripMenuItem;

        /// <summary>
        /// Builds the form, loads the wallpaper and restores menu state from settings. Device icons
        /// are not created here; LoadAllDeviceIconBoxes and DeviceWasFound add them later.
        /// </summary>
        public MapView(Form mainForm)
        {
            try
            {
                this.mainForm = mainForm;

                // Allows a transparent BackColor on this form, which Windows Forms otherwise
                // rejects for a control.
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                // The debug log name carries a timestamp down to milliseconds, so each form
                // instance gets its own file in the all-users folder.
                SpecialDebugLogFileName = IxtaVex.Settings.SettingsFile.AllUsersPath + "\\Log " + DateTime.Now.ToString("dd.MM.yy HH.mm.ss.fff") + ".txt";
                SpecialDebugLogFileInfo = new System.IO.FileInfo(SpecialDebugLogFileName);

                // Flash state starts empty, so the first MarkOnScreen has no earlier icon to
                // restore.
                FlashDeviceInfo = null;
                FlashDeviceIconTimerCounter = 0;

                // Creates every control and menu. All later steps in this constructor use them, so
                // this call must stay before them.
                InitializeComponent();
                Icon = IxtaVex.Settings.SettingsFile.BaseSettings.GetIcon();

                // The form stays hidden until its owner shows it.
                Visible = false;
                
                // This is a static property, so whichever MapView is built last supplies the image
                // list for every DeviceBox.
                DeviceBox.DeviceStatesImageList = DeviceStatesImageList;

                CurrentDeviceInfo = null;

                // The picture box is sized to the client area before the image loads, so the size
                // mode applies to the final area.
                BackgroundpictureBox.Size = ClientSize;
                // Shows the stored wallpaper, or the built-in background if there is none or it
                // cannot be read.
                LoadBackgroundImage();
                Invalidate();
                
                // The tick handler is attached once, here. MarkOnScreen and the closing handler
                // only start and stop the timer.
                FlashDeviceIconTimer.Tick += new EventHandler(this.FlashDeviceIconTimerEventProcessor);
                // Both the blink rhythm and the 40-tick limit in
                // FlashDeviceIconTimerEventProcessor count in these 200 ms ticks, so changing the
                // interval changes the flash length.
                FlashDeviceIconTimer.Interval = 200;

                DebugModeMapViewToolStripMenuItem.Checked = false;
                // The handler is called directly to push the unchecked state into settings.
                // Setting Checked to false, if it was already false, does not raise
                // CheckStateChanged.
                DebugModeMapViewToolStripMenuItem_CheckStateChanged(this, new EventArgs());
                // The saved show-paths choice restores both the menu check and the flag that
                // redraw-on-drop reads.
                this.ShowNetworkConnectionsCoordinatorToolStripMenuItem.Checked = this.ShowAllNetworkConnections = SettingsFile.DataNetSettings.ShowNetworkPaths;
                // In production mode the debug status items are hidden while factory-default
                // calibration saving, the strike message and the debug mode items are shown.
                if (SettingsFile.BaseSettings.ProductionMode)
                {
                    DebugStatusLoggerToolStripMenuItem.Visible = DebugStatusRepeaterToolStripMenuItem.Visible = false;
                    this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem.Visible = true;

                    this.ShowStrikeMessageToolStripMenuItem.Visible = DebugModeMapViewToolStripMenuItem.Visible = true;
                }
                // Only the check mark is restored here; labels on existing boxes change when the
                // item is clicked.
                DisplayDeviceNameToolStripMenuItem.Checked = IxtaVex.Settings.SettingsFile.BaseSettings.DisplayDeviceLabelOnMapView;
            }
            catch (Exception err)
            {
                // Constructor failures are reported only when debug messages are on. Otherwise the
                // form can come up partly initialised without any notice.
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    // Most catches in this form use this pattern: with PrintDEBUGMessages on, the
                    // error is logged and shown in a message box, otherwise it is dropped without
                    // a trace.
                    this.WriteToLog("ERROR MapView ()" + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);

                }
            }
        }

        /// <summary>
        /// Passes the current subscriber chain to DeviceManagerClient, so call it after the
        /// subscriptions it should carry have been added.
        /// </summary>
        public void SetDeviceMenuEvent()
        {
            try
            {
                // Hands over the handler chain as it is at this moment. A delegate is immutable,
                // so subscribers added to DeviceMenuEvent after this call do not reach
                // DeviceManagerClient unless this method is called again.
                IxtaVex.Devices.DeviceManagerClient.DeviceMenuEvent = DeviceMenuEventPointer;   
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView SetDeviceMenuEvent " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView SetDeviceMenuEvent" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }

        }

        /// <summary>
        /// Repaints the whole form immediately, from any thread.
        /// </summary>
        private void RefreshForm()
        {
          try
            {
                // InvokeRequired required compares the thread ID of the
                // calling thread to the thread ID of the creating thread.
                // If these threads are different, it returns true.
                if (this.InvokeRequired)
                {
                    RefreshFormCallback d = new RefreshFormCallback(this.RefreshForm);
                    // Invoke blocks until the UI thread has run the re-entered call, which then
                    // finds InvokeRequired false and calls Refresh.
                    this.Invoke(d, new object[] { });
                }
                else
                {
                    // Refresh invalidates and paints at once, child controls included.
                    Refresh();
                } 
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView RefreshForm " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView RefreshForm" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
 
        }

        /// <summary>
        /// Stops the flash timer so no tick runs while the form closes.
        /// </summary>
        private void MapViewFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                FlashDeviceIconTimer.Stop();
            }
            catch(Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView MapViewFormClosing " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView MapViewFormClosing" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Keeps the picture box covering the client area after every resize, then lets each icon
        /// move for the new size.
        /// </summary>
        private void MapViewSizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Resized first, so the picture box already covers the new client area when the
                // icons are moved.
                BackgroundpictureBox.Size = ClientSize;
                if (BackgroundImage != null)
                {
                    // The picture box gets a fresh copy of the form's own BackgroundImage when one
                    // is set. The wallpaper itself lives in BackgroundpictureBox.Image.
                    BackgroundpictureBox.Image = new Bitmap(BackgroundImage);
                }

                // Each box computes its new location from the new client size.
                // RePositionAllDeviceBoxIcons skips this while the form has a zero dimension.
                RePositionAllDeviceBoxIcons();

            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView MapViewSizeChanged " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView MapViewSizeChanged" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Fills memoryImage with what the form currently shows on screen. Print calls this just
        /// before starting the print job.
        /// </summary>
        private void CaptureScreen()
        {
            try
            {

                // The form is copied to an offscreen bitmap through GDI BitBlt from the window DC.
                // Whatever is on screen over the client area at that moment ends up in the print.
                Graphics mygraphics = this.CreateGraphics();
                // The bitmap takes the whole form size while only the client rectangle is copied.
                // With the borderless style set in InitializeComponent the two normally match.
                Size s = this.Size;
                // Passing mygraphics gives the bitmap the resolution of the screen surface.
                this.memoryImage = new Bitmap(s.Width, s.Height, mygraphics);
                Graphics memoryGraphics = Graphics.FromImage(memoryImage);
                IntPtr dc1 = IntPtr.Zero;
                IntPtr dc2 = IntPtr.Zero;
                try
                {
                    // The HDCs are taken inside the try so the finally releases whichever of them
                    // was obtained.
                    dc1 = mygraphics.GetHdc();
                    dc2 = memoryGraphics.GetHdc();
                    long retval;
                    // Copies the client area from (0,0) of the form's DC to (0,0) of the bitmap's
                    // DC; the raster-operation constant goes to GDI unchanged.
                    retval = BitBlt(dc2, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height, dc1, 0, 0, 13369376);
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    // Both HDCs are released in finally. A Graphics with an outstanding GetHdc
                    // cannot be used or disposed normally.
                    if (dc1 != IntPtr.Zero) mygraphics.ReleaseHdc(dc1);
                    if (dc2 != IntPtr.Zero) memoryGraphics.ReleaseHdc(dc2);
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView CaptureScreen " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView CaptureScreen" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// PrintPage handler that draws the capture into the page margins, with a one-line header
        /// above it showing the product name and time.
        /// </summary>
        private void OnPrint(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                // Despite its name, this is the divisor applied to both image sides; 1.0 keeps the
                // capture at full size.
                float borderWidth = 1.0f;

                // Scale factor: the larger of the width and height ratios against the page
                // margins, so the image fits both ways. For example, a 1600x900 capture in 800x600
                // margins gives max(2.0, 1.5) = 2.0 and prints 800x450. Smaller images print at
                // factor 1.
                if (memoryImage.Width > e.MarginBounds.Width || memoryImage.Height > e.MarginBounds.Height) 
                    borderWidth = (float)Math.Max((double)memoryImage.Width / (double)e.MarginBounds.Width, (double)memoryImage.Height / (double)e.MarginBounds.Height);   
                    
                    // Drawn at the top-left of the margins. Dividing width and height by the same
                    // factor keeps the aspect ratio.
                    e.Graphics.DrawImage(memoryImage, e.MarginBounds.X, e.MarginBounds.Y, memoryImage.Width / borderWidth, memoryImage.Height / borderWidth);
               
                // Cleared after the first page is drawn. PrintPage runs once per document here
                // because HasMorePages is never set.
                memoryImage = null;
                
                Font printFont = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Point);

                StringFormat stringFormat = new StringFormat();
                stringFormat.Trimming = StringTrimming.Word;
                // NoWrap and LineLimit keep the header to one line, and with Trimming.Word an
                // overlong header is cut at a word boundary.
                stringFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                stringFormat.Alignment = StringAlignment.Near;

                RectangleF rect;

                // The print time uses the user's DateTimeFormat setting.
                string str = SettingsFile.BaseSettings.ProductName + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat);

                // The header sits 15 units above the top margin, just above the image.
                int heightTemp = e.MarginBounds.Top - 15; //15

                // The header rectangle is one text line high and as wide as the margins.
                rect = new RectangleF(e.MarginBounds.Left,  heightTemp, e.MarginBounds.Width, e.Graphics.MeasureString(str, printFont).Height);

                using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black))
                {
                    e.Graphics.DrawString(str, printFont, brush, rect, stringFormat);
                }

            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView OnPrint " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView OnPrint" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Asks for a printer and, on OK, captures the form and prints it in landscape. The capture
        /// is taken after the dialog has closed and the form has repainted, so the dialog does not
        /// end up in the picture.
        /// </summary>
        public void Print()
        {
            try
            {
                //declare a PrintDocument object named document  
                PrintDoc = new System.Drawing.Printing.PrintDocument();

                //assign the PrintPage event handler  
                //tell the PrintPageEvent to run this event handler  
                PrintDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.OnPrint);

                //declare a printdelaog named printdialog1  
                PrintDialog printDialog = new PrintDialog();

                //set the document property to printdocument object which is named document  
                printDialog.Document = PrintDoc;

                // Uses the extended print dialog style.
                printDialog.UseEXDialog = true;

                //if the printDialog shows OK  
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    //Update graphic in every control on the Mapview form
                    Application.DoEvents();

                    //reset print document pointer
                    printDialog = null;

                    //update the background picture box, to update background download progress message
                    BackgroundpictureBox.Invalidate(true);

                    //update form
                    Invalidate(true);

                    // This second DoEvents processes the paint messages queued by the two
                    // Invalidate calls, so CaptureScreen copies freshly painted pixels.
                    Application.DoEvents();

                    //call the capturescreen function, which is to capture the screen  
                    CaptureScreen();

                    //print document title
                    PrintDoc.DocumentName = SettingsFile.BaseSettings.ProductName + " MapView";

                    //set orientation to landscape
                    PrintDoc.DefaultPageSettings.Landscape = true;

                    // Print runs synchronously and raises OnPrint, which reads the bitmap
                    // CaptureScreen has just filled.
                    PrintDoc.Print();
                }
            }
                    catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView Print " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView Print" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
      }

        /// <summary>
        /// Reapplies the saved size mode to the picture box. This also replaces CenterImage when
        /// the built-in background is showing.
        /// </summary>
        public void UpdateBackgroundSizeModeFromSettings()
        {
            try
            {
                BackgroundpictureBox.SizeMode = DataNetR3.SettingsFile.DataNetSettings.MapViewBackgroundSizeMode;
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView UpdateBackgroundSizeModeFromSettings " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView UpdateBackgroundSizeModeFromSettings" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        #region ============================== functions for devices ==============================

        /// <summary>
        /// Creates a DeviceBox for a device and wires its events to this form. It neither adds the
        /// box to Controls nor assigns its menu; callers do both. With PositionIcon true the box
        /// goes to a free grid cell, otherwise to (0,0).
        /// </summary>
        private DeviceBox CreateDeviceBoxIcon(GenericDevice DeviceInfo, bool PositionIcon)
        {
            // Creation is locked because device discovery can call this from worker threads.
            // Wiring events and placing the icon must not interleave for two devices, or both
            // could be given the same empty spot.
            lock (CreatingNewDeviceBox)
            {
                try
                {
                    // Logged to the device's own log.
                    DeviceInfo.Log("Creating device box");

                    // Image, size and comment come from the device. The box keeps the device
                    // reference, which later handlers read back as DeviceBoxInfo.DeviceInfo.
                    DeviceBox NewDeviceBox = new DeviceBox(DeviceInfo.UpdateImage, DeviceInfo.GetDeviceBoxSize(), DeviceInfo.Comment, DeviceInfo);
                    // The box can raise itself through BringControlToTop, which marshals to the UI
                    // thread when needed.
                    NewDeviceBox.BringControlToTop += new DeviceBox.BringControlToTopDelegate(BringControlToTop);

                    // Mouse moves over the icon drive the selection and network highlights in
                    // OnMouseOverDeviceBox.
                    NewDeviceBox.MouseMove += new MouseEventHandler(OnMouseOverDeviceBox);

                    // New devices get a free spot on the map. Loaded devices start at (0,0) and
                    // the caller then sets their stored location and relative coordinates.
                    if (PositionIcon)
                    {
                        // The search compares against boxes already assigned to devices in the
                        // shared list.
                        NewDeviceBox.Location = FindEmptyPlaceOnTheMap(DeviceInfo.GetDeviceBoxSize());
                        if (NewDeviceBox.DeviceLabel != null)
                        {
                            // The label goes 23 px above the icon, clamped to y = 0 so an icon in
                            // the top row keeps its label on screen.
                            NewDeviceBox.DeviceLabel.Location = new Point(NewDeviceBox.Location.X, Math.Max(0, NewDeviceBox.Location.Y - 23));
                        }
                        // The relative position is taken against the MDI parent's client size,
                        // which is the same size the placement search uses.
                        NewDeviceBox.CalculateRelativePosition(this.MdiParent.ClientSize);
                    }
                    else
                    {
                        // LoadAllDeviceIconBoxes sets the stored location right after this
                        // returns.
                        NewDeviceBox.Location = new System.Drawing.Point(0, 0);
                    }

                    NewDeviceBox.MouseDown += new MouseEventHandler(this.NewDeviceBox_MouseDown);

                    // Hover shows the tooltip; leave hides it and removes highlights.
                    NewDeviceBox.MouseHover += new EventHandler(this.NewDeviceBox_MouseHover);
                    NewDeviceBox.MouseLeave += new EventHandler(this.NewDeviceBox_MouseLeave);
                    // Drag start raises the box and hides the tooltip; drag finish rebuilds any
                    // path overlay at the new position.
                    NewDeviceBox.DeviceBoxStartMovingEvent += new DeviceBox.DeviceBoxStartMovingEventHandler(this.NewDeviceBox_DeviceBoxStartMovingEvent);
                    NewDeviceBox.DeviceBoxFinishMovingEvent += new DeviceBox.DeviceBoxFinishMovingEventHandler(this.NewDeviceBox_DeviceBoxFinishMovingEvent);

                    return NewDeviceBox;
                }
                catch (Exception err)
                {
                    if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        this.WriteToLog("ERROR MapView CreateDeviceBoxIcon " + "\n" + err.Message + "\n");
                        System.Windows.Forms.MessageBox.Show("ERROR MapView CreateDeviceBoxIcon" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);;
                    }
                }

                // Reached only after an exception. Callers use the result without a null check, so
                // a failed creation surfaces as an exception in the caller.
                return null;
            }
        }

        /// <summary>
        /// Asks each device box in the shared list to place itself for the current client size;
        /// devices without a box are skipped.
        /// </summary>
        private void RePositionAllDeviceBoxIcons()
        {
            try
            {
                // A zero width or height happens while minimized. Repositioning against a zero
                // size would collapse the relative positions.
                if ((this.Size.Width == 0) || (this.Size.Height == 0))
                {
                    return;
                }

                // The device list lives in the global settings and is shared by every map view.
                DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;
            
                foreach (var device in deviceList)
                    if (device.DeviceIconBox != null) device.DeviceIconBox.RePosition(this.ClientSize);
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {          
                    this.WriteToLog("ERROR MapView RePositionAllDeviceBoxIcons " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView RePositionAllDeviceBoxIcons" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }

        }

        /// <summary>
        /// Takes the device's box off this form only. The device keeps its DeviceIconBox, so a
        /// later DeviceWasFound adds the same box back instead of creating a new one.
        /// </summary>
        public void RemoveDevice(GenericDevice DeviceInfo)
        {
            try
            {
                AddRemoveControlToControls(DeviceInfo.DeviceIconBox, false);
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {       
                    this.WriteToLog("ERROR MapView RemoveDevice " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView RemoveDevice" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Adds or removes a control on this form from any thread.
        /// </summary>
        private void AddRemoveControlToControls(Control myControl, Boolean AddDeviceBox)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    AddRemoveControlToControlsCallback d = new AddRemoveControlToControlsCallback(AddRemoveControlToControls);
                    // Invoke is synchronous, so the control is already in or out of Controls when
                    // the call returns.
                    this.Invoke(d, new object[] { myControl, AddDeviceBox });
                }
                else
                {
                    if (AddDeviceBox)
                    {
                        Controls.Add(myControl);
                        // New boxes go in at index 1 so they sit above the background picture box
                        // but below whatever is at index 0, usually the tooltip or the box last
                        // raised. The form's Controls collection is only touched on the UI thread,
                        // which is why cross-thread callers are marshalled here through Invoke.
                        Controls.SetChildIndex(myControl, 1);
                    }
                    else
                    {
                        // Removing a control that is not a child of this form leaves Controls
                        // unchanged.
                        Controls.Remove(myControl);
                    }
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {  
                    this.WriteToLog("ERROR MapView AddRemoveControlToControls " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView AddRemoveControlToControls" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Moves a control in front of all its siblings, marshalling to the UI thread when needed.
        /// </summary>
        public void BringControlToTop(Control myControl)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    BringControlToTopCallback d = new BringControlToTopCallback(BringControlToTop);
                    this.Invoke(d, new object[] { myControl });
                }
                else
                {
                    // SetChildIndex throws if the control is not a child of this form, and the
                    // catch then reports it.
                    Controls.SetChildIndex(myControl, 0);
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {    
                    this.WriteToLog("ERROR MapView BringControlToTop " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView BringControlToTop" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        #endregion functions for devices


        #region ============================== Work with Device Box ==============================

        /// <summary>
        /// Looks a device up by its serial number text. This serves menu sources that carry the
        /// serial in their Tag instead of being a DeviceBox.
        /// </summary>
        public GenericDevice FindDeviceInfo(String SerialNumber)
        {
            try
            {
                // The serial must parse as a UInt32. A non-numeric or empty string throws, and the
                // method returns null.
                UInt32 deviceSerialNumber = Convert.ToUInt32(SerialNumber);
                return IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList.FindDevice<GenericDevice>(deviceSerialNumber);
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView FindDeviceInfo " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView FindDeviceInfo" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
                // Null tells the caller nothing was found; the menu opening handlers then hide
                // every item.
                return null;
            }
        }

        /// <summary>
        /// Reverse lookup from a box to the device that owns it, comparing references.
        /// </summary>
        public GenericDevice FindDeviceInfo(DeviceBox DeviceIconBox)
        {
            try
            {
                DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

                // The first device owning this exact box instance is returned. With no match,
                // indexing [0] throws and null is returned through the catch.
                return deviceList.Find<GenericDevice>(delegate(GenericDevice device)
                {
                    return device.DeviceIconBox == DeviceIconBox;
                })[0];
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView FindDeviceInfo " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView FindDeviceInfo" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
                return null;
            }
        }

        /// <summary>
        /// Double-click handler attached to each device box. It resolves the device and hands over
        /// to the device's own double-click action.
        /// </summary>
        public void DeviceIconDoubleClick(object sender, EventArgs e)
        {
            try
            {
                // In audit mode, users without DataLogShowData get no reaction to a double-click.
                if (IxtaVex.Settings.SettingsFile.BaseSettings.CFRMode && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogShowData))
                {
                    return;
                }

                // sender must be a DeviceBox. Any other type makes the cast throw, which the catch
                // reports.
                CurrentDeviceInfo = FindDeviceInfo((DeviceBox)sender);

                if (CurrentDeviceInfo == null)
                {
                    // Thrown so that a failed lookup is reported through the same catch as other
                    // errors.
                    throw new Exception("CurrentDeviceInfo empty!");
                }

                CurrentDeviceInfo.DeviceIconDoubleClick();
                
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {   
                    this.WriteToLog("ERROR MapView DeviceIconDoubleClick " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DeviceIconDoubleClick" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }


        /// <summary>
        /// Checks a candidate cell against every placed icon box. FindEmptyPlaceOnTheMap calls it
        /// once per grid cell, so a full scan costs the number of cells times the number of
        /// devices.
        /// </summary>
        private Boolean PlaceOnTheMapIsEmpty(Point LocationToScan, Size DeviceIconSize)
        {
            try
            {
                // The candidate rectangle covers the whole icon at that location.
                Rectangle RectangleToScan = new Rectangle(LocationToScan, DeviceIconSize);

                DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

                foreach (var device in deviceList)
                {
                    // A true result means no existing icon intersects the candidate rectangle.
                    // Devices without a box are ignored. Touching edges do not count as
                    // intersecting.
                    if (device != null && device.DeviceIconBox != null && (RectangleToScan.IntersectsWith(new Rectangle(device.DeviceIconBox.Location, device.DeviceIconBox.Size))))
                    {
                        //place is not empty
                        return false;
                    }
                }
                //found an empty place
                return true;
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {     
                    this.WriteToLog("ERROR MapView PlaceOnTheMapIsEmpty " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView PlaceOnTheMapIsEmpty" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
            // Errors count as occupied, so the search moves on instead of stacking an icon on a
            // cell that could not be checked.
            return false;
        }

        /// <summary>
        /// Returns the top-left of the first free grid cell for an icon of the given size, measured
        /// against the MDI parent's client area.
        /// </summary>
        private Point FindEmptyPlaceOnTheMap(Size DeviceIconSize)
        {
            try
            {
                Point PointTemp;
                // Gap between neighbouring icons, and the margin from the left edge.
                int Spacing = 16;
                int StartingHeight = 24;

                // Grid scan, row by row, top to bottom, then left to right. Rows start at y = 24,
                // columns at x = 16, and steps are the icon size plus 16 px. For example, a 32x32
                // icon tries x = 16, 64, 112, ... and y = 24, 72, 120, .... The first cell that
                // does not intersect any icon wins.
                for (int j = StartingHeight; j < (this.MdiParent.ClientSize.Height - DeviceIconSize.Height); j = j + DeviceIconSize.Height + Spacing)
                {
                    // The bound subtracts the icon width, so only cells where the icon fits are
                    // tried. For example, a 1000 px wide parent with 32 px icons gives a bound of
                    // 968, so x runs 16, 64, ..., 928 and stops before 976.
                    for (int i = Spacing; i < (this.MdiParent.ClientSize.Width - DeviceIconSize.Width); i = i + DeviceIconSize.Width + Spacing)
                    {
                        PointTemp = new Point(i, j);
                        if (PlaceOnTheMapIsEmpty(PointTemp, DeviceIconSize))
                        {
                            return new Point(i, j);
                        }
                    }    
                }
                
                // A full map falls back to (16,16), so the new icon overlaps whatever is there
                // instead of being left off screen.
                return new Point(Spacing, Spacing);
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {          
                    this.WriteToLog("ERROR MapView FindEmptyPlaceOnTheMap " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView FindEmptyPlaceOnTheMap" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
            // Reached only after an exception, and returns (0,0), unlike the (16,16) used for a
            // full map.
            return new Point(0, 0);

        }


        /// <summary>
        /// Creates boxes for devices restored from saved settings. Each box goes to its stored
        /// location with its stored relative coordinates, gets the menu for its kind, and is added
        /// to the form together with its label.
        /// </summary>
        public void LoadAllDeviceIconBoxes()
        {
            try
            {
                DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

                foreach (var device in deviceList)
                {
                    // Only devices without a box that are marked loadable get one, so calling this
                    // again does not duplicate icons.
                    if ((device.DeviceIconBox == null) && device.IsDeviceIconBoxLoadable)
                    {
                        // No free-spot search here, because the stored location is applied right
                        // after.
                        device.DeviceIconBox = CreateDeviceBoxIcon(device, false);
                        device.DeviceIconBox.UpdateBackgroundState(BackgroundStatesEnum.All_0);

                        device.DeviceIconBox.Location = device.IconLocationOnMap;

                        // Relative coordinates of icon and label come from the same saved device
                        // record as the absolute location.
                        device.DeviceIconBox.RelativeX = device.IconRelativeXLocationOnMap;
                        device.DeviceIconBox.RelativeY = device.IconRelativeYLocationOnMap;

                        device.DeviceIconBox.DeviceLabelRelativeX = device.LabelRelativeXLocationOnMap;
                        device.DeviceIconBox.DeviceLabelRelativeY = device.LabelRelativeYLocationOnMap;

                        if (device.DeviceIconBox.DeviceLabel != null)
                        {
                            // The label is placed 15 px above the icon here, unlike the 23 px used
                            // for newly found devices, and it is not clamped at the top.
                            device.DeviceIconBox.DeviceLabel.Location = new Point(device.DeviceIconBox.Location.X, device.DeviceIconBox.Location.Y - 15);
                        }

                        // The icon state is updated twice: here, before the box is on the form,
                        // and again once box, label and double-click handler are in place.
                        device.UpdateIconState();

                        //coordinator, repeaters and logger have different menus 
                        if (device is DataNetDevice)
                        {
                            if ((device as DataNetDevice).DeviceType == DeviceTypeEnum.Coordinator)
                            {
                                device.DeviceIconBox.ContextMenuStrip = CoordinatorContextMenuStrip;
                            }
                            else if (((device as DataNetDevice).DeviceType == DeviceTypeEnum.Repeater) || ((device as DataNetDevice).DeviceType == DeviceTypeEnum.SubstituteCoordinator))
                            {
                                device.DeviceIconBox.ContextMenuStrip = RepeaterContextMenuStrip;
                            }
                            else
                            {
                                device.DeviceIconBox.ContextMenuStrip = LoggerContextMenuStrip;
                            }
                        }
                        else if (device is DorbeRio.Devices.MicroXDevice)
                        {
                            // Only DataNet and MicroXDevice devices get a menu here;
                            // DeviceWasFound gives any other kind the logger menu.
                            device.DeviceIconBox.ContextMenuStrip = LoggerContextMenuStrip;
                        }

                        // The box goes in at child index 1 through the helper, which marshals to
                        // the UI thread when needed, and the label follows the same way.
                        AddRemoveControlToControls(device.DeviceIconBox, true);
                        
                        if (device.DeviceIconBox.DeviceLabel != null)
                        {
                            AddRemoveControlToControls(device.DeviceIconBox.DeviceLabel, true);
                        }


                        // Subscribed once, because this method skips devices that already have a
                        // box and so never reaches the same box twice.
                        device.DeviceIconBox.DeviceBoxDoubleClickEvent += new DeviceBox.DeviceBoxDoubleClickEventHandler(DeviceIconDoubleClick);

                        device.UpdateIconState();
                    }
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {          
                    this.WriteToLog("ERROR MapView LoadAllDeviceIconBoxes " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView LoadAllDeviceIconBoxes" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }

        }

        /// <summary>
        /// Puts a discovered device on the map. On first discovery a box is created on a free cell;
        /// later discoveries reuse it. The menu and the double-click handler are set again each
        /// time.
        /// </summary>
        public void DeviceWasFound(GenericDevice DeviceInfo)
        {
            try
            {
                // A device found again keeps its existing box. Adding it to Controls again keeps a
                // single entry.
                if (DeviceInfo.DeviceIconBox == null)
                {
                    // true means a free cell is searched, since a newly found device has no stored
                    // location.
                    DeviceInfo.DeviceIconBox = CreateDeviceBoxIcon(DeviceInfo, true);
                    DeviceInfo.DeviceIconBox.UpdateBackgroundState(BackgroundStatesEnum.All_0);
                }

                // For an existing box, the helper's SetChildIndex moves it back to index 1, even
                // if it had been raised to the top.
                AddRemoveControlToControls(DeviceInfo.DeviceIconBox, true);
                if (DeviceInfo.DeviceIconBox.DeviceLabel != null)
                {
                    AddRemoveControlToControls(DeviceInfo.DeviceIconBox.DeviceLabel, true);
                }

                // Refreshes the icon image for the device's current state.
                DeviceInfo.UpdateIconState();

                // Unsubscribing first keeps exactly one double-click handler however many times a
                // device is reported found. Delegates that compare equal are removed even though a
                // new instance is created for the removal.
                DeviceInfo.DeviceIconBox.DeviceBoxDoubleClickEvent -= new DeviceBox.DeviceBoxDoubleClickEventHandler(DeviceIconDoubleClick);
                DeviceInfo.DeviceIconBox.DeviceBoxDoubleClickEvent += new DeviceBox.DeviceBoxDoubleClickEventHandler(DeviceIconDoubleClick);

                //coordinator, repeaters and logger have different menus 
                if (DeviceInfo is DataNetDevice)
                {
                    DeviceTypeEnum deviceType = (DeviceInfo as DataNetDevice).DeviceType;

                    if (deviceType == DeviceTypeEnum.Coordinator)
                    {
                        DeviceInfo.DeviceIconBox.ContextMenuStrip = CoordinatorContextMenuStrip;
                    }
                    else if (deviceType == DeviceTypeEnum.Repeater || deviceType == DeviceTypeEnum.SubstituteCoordinator)
                    {
                        DeviceInfo.DeviceIconBox.ContextMenuStrip = RepeaterContextMenuStrip;
                    }
                    else
                    {
                        DeviceInfo.DeviceIconBox.ContextMenuStrip = LoggerContextMenuStrip;
                    }
                }
                else
                {
                    // Any non-DataNet device uses the logger menu.
                    DeviceInfo.DeviceIconBox.ContextMenuStrip = LoggerContextMenuStrip;
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {         
                    this.WriteToLog("ERROR MapView DeviceWasFound " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DeviceWasFound" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }

        }

        /// <summary>
        /// Refreshes the tooltip text for a device whose box is under the mouse. It can be called
        /// from any thread, because DisplayDeviceToolTip marshals itself.
        /// </summary>
        public void UpdateDisplayDeviceToolTip(GenericDevice GenericDeviceInfo)
        {
            try
            {
                // The tooltip is refreshed only while the mouse is over that box (DisplayToolTip).
                // Background updates therefore never pop a tooltip up.
                if (GenericDeviceInfo != null && GenericDeviceInfo.DeviceIconBox != null && GenericDeviceInfo.DeviceIconBox.DisplayToolTip)
                {
                    DisplayDeviceToolTip(GenericDeviceInfo);
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {         
                    this.WriteToLog("ERROR MapView UpdateDisplayDeviceToolTip " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView UpdateDisplayDeviceToolTip" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        #endregion Work with Device Box
        
        #region ============================== Work with Device Box Events==============================

        private void NewDeviceBox_DeviceBoxStartMovingEvent(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                DeviceBox DeviceBoxInfo = (DeviceBox)sender;

                // Dragging raises the box above the others and hides the tooltip, so the tooltip
                // does not trail the old position.
                BringControlToTop(DeviceBoxInfo);
                // With DisplayToolTip false, UpdateDisplayDeviceToolTip does not bring the tooltip
                // back while the box is being dragged.
                DeviceBoxInfo.DisplayToolTip = false;
                // The shared tooltip is hidden no matter which box it was showing for.
                SToolTip.Visible = false;
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {           
                    this.WriteToLog("ERROR MapView NewDeviceBox_DeviceBoxStartMovingEvent " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView NewDeviceBox_DeviceBoxStartMovingEvent" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }        

        }

        private void NewDeviceBox_DeviceBoxFinishMovingEvent(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                DeviceBox DeviceBoxInfo = (DeviceBox)sender;

                // After an icon is dropped, the active overlay is rebuilt from the new icon
                // positions: all connections first, then a single receiver's network, then a
                // single device path. The order matters because DrawDevicesPath can hold a
                // receiver or a device. If no overlay is showing, nothing is redrawn.
                if (ShowAllNetworkConnections)
                {
                    // A null receiver means every network.
                    DrawAllNetworkConnections(null);
                }
                else if (DrawDevicesPath as DataNetReceiverDevice != null)
                {
                    DrawAllNetworkConnections(DrawDevicesPath as DataNetReceiverDevice);
                }
                else if (LineInfoList != null && LineInfoList.Count > 0)
                {
                    // DrawPath rebuilds from DrawDevicesPath, the device whose path was drawn
                    // last.
                    DrawPath(DrawDevicesPath);
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {           
                    this.WriteToLog("ERROR MapView NewDeviceBox_DeviceBoxFinishMovingEvent " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView NewDeviceBox_DeviceBoxFinishMovingEvent" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void NewDeviceBox_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                DeviceBox DeviceBoxInfo = (DeviceBox)sender;

                // Cleared so that later updates for this device no longer refresh the tooltip.
                DeviceBoxInfo.DisplayToolTip = false;
                SToolTip.Visible = false;

                // Leaving a receiver's box clears the network highlight. Other boxes clear the
                // selection-group highlight only if they were highlighted, which avoids a full
                // pass over the device list on every leave.
                if (DeviceBoxInfo.DeviceInfo is DataNetReceiverDevice)
                {
                    HighlightDataNetNetworkSelection(DeviceBoxInfo, false);
                }
                else if (DeviceBoxInfo.Highlighted)
                {
                    HighlightSelection(DeviceBoxInfo, false);
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {           
                    this.WriteToLog("ERROR MapView NewDeviceBox_MouseLeave " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView NewDeviceBox_MouseLeave" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }

        }
    
        /// <summary>
        /// Hides the shared tooltip without Invoke, so it must be called on the UI thread.
        /// </summary>
        public void CloseDeviceToolTip()
        {
            SToolTip.Visible = false;
        }
        
        private void NewDeviceBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Hover resolves the device by its box and flags the box, so UpdateDisplayDeviceToolTip
        /// keeps this tooltip current until the mouse leaves.
        /// </summary>
        private void NewDeviceBox_MouseHover(object sender, EventArgs e)
        {
            try
            {
                 if (sender == null)
                {
                    return;
                }
                 DeviceBox DeviceBoxInfo = (DeviceBox)sender;
            
                // If the lookup fails, null is passed on and DisplayDeviceToolTip returns without
                // showing anything.
                GenericDevice GenericDeviceInfo = FindDeviceInfo(DeviceBoxInfo);
                DeviceBoxInfo.DisplayToolTip = true;
                // Shown at once on hover, without waiting for a data update.
                DisplayDeviceToolTip(GenericDeviceInfo);
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {          
                    this.WriteToLog("ERROR MapView NewDeviceBox_MouseHover " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView NewDeviceBox_MouseHover" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Fills the shared tooltip with the device's info text and places it beside the icon,
        /// opening toward the middle of the form.
        /// </summary>
        private void DisplayDeviceToolTip(GenericDevice GenericDeviceInfo)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DisplayDeviceToolTipCallback d = new DisplayDeviceToolTipCallback(DisplayDeviceToolTip);
                    this.Invoke(d, new object[] { GenericDeviceInfo });
                }
                else
                {
                    if (GenericDeviceInfo == null || GenericDeviceInfo.DeviceIconBox == null)
                    {
                        return;
                    }
                    String DeviceInfoString = GenericDeviceInfo.CreateStringInfoWithData(false);

                    Point location;

                    location = new Point();

                    // Bit 0 is set when the icon is on the right half of the form, so the tooltip
                    // is anchored on the icon's left edge. Bit 1 is set when the icon is on the
                    // lower half, so the anchor is the icon's top. Values run 0..3. For example,
                    // an icon at the lower right gives 1 + 2 = 3.
                    byte drawingDirectionGeneric = 0;

                    // Half the form size is compared against the icon position to decide the side,
                    // so tooltips open toward the middle and stay on screen.
                    if (GenericDeviceInfo.DeviceIconBox.Left < (this.Size.Width / 2))
                    {
                        location.X = GenericDeviceInfo.DeviceIconBox.Left + GenericDeviceInfo.DeviceIconBox.Size.Width;
                    }
                    else
                    {
                        location.X = GenericDeviceInfo.DeviceIconBox.Left;
                        drawingDirectionGeneric++;
                    }
                    // For example, on an 800x600 form with a 32x32 icon at (500,100): 500 is not
                    // below 400, so X = 500 and the direction gets 1. 100 is below 300, so Y =
                    // 132. The direction value passed on is 1.
                    if (GenericDeviceInfo.DeviceIconBox.Top < (this.Size.Height / 2))
                    {
                        location.Y = GenericDeviceInfo.DeviceIconBox.Top + GenericDeviceInfo.DeviceIconBox.Size.Height;
                    }
                    else
                    {
                        location.Y = GenericDeviceInfo.DeviceIconBox.Top;
                        drawingDirectionGeneric += 2;
                    }

                    // The tooltip is moved to z-order 0 so it draws above every device box and
                    // label. Device boxes are also raised to 0 while being dragged.
                    this.Controls.SetChildIndex(SToolTip, 0);

                    // UpdateTooltTip receives the text, the anchor point and the direction value
                    // 0..3.
                    SToolTip.UpdateTooltTip(DeviceInfoString, location, drawingDirectionGeneric);
                }
            }
            catch (Exception err)
            {
                if (IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {           
                    this.WriteToLog("ERROR MapView DisplayDeviceToolTip " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DisplayDeviceToolTip" + "\n" + err.Message, IxtaVex.Settings.SettingsFile.BaseSettings.ProductName);
                }

            }
        }
        #endregion Work with Device Box Events==============================

        #region ============================== background ==============================
        //load Background - if background does not exist, use a default background
        public void LoadBackgroundImage()
        {
            // Shows the stored wallpaper if it can be read, otherwise the built-in background. In
            // both cases the picture box gets its own copy of the bitmap.
            try
            {
                Bitmap BackgroundImagetemp = null;

                // Refresh re-reads the file state, because ImageFileInfo is static and may have
                // been created long before this call.
                ImageFileInfo.Refresh();
                if (ImageFileInfo.Exists)
                {
                    // The saved size mode applies only to a user wallpaper; the built-in
                    // background is centred below.
                    BackgroundpictureBox.SizeMode = DataNetR3.SettingsFile.DataNetSettings.MapViewBackgroundSizeMode;
                    try
                    {
                        // The stored image is first decoded into a temporary bitmap, then copied
                        // into a new Bitmap for display, and the temporary one is disposed. A
                        // Bitmap built from a path keeps the file open, so the copy lets the file
                        // be deleted or overwritten later.
                        BackgroundImagetemp = new Bitmap(BackgroundImageName);
                    }
                    catch (Exception)
                    {
                        //ignore invalid bitmap format error and use default background
                        BackgroundImagetemp = null;
                    }
                }

                // Any failure in the whole method is swallowed, so a bad default resource leaves
                // the previous image in place without an error.
                if (BackgroundImagetemp == null)
                {
                    BackgroundpictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                    // The built-in background comes from the DataNetAPI software info.
                    BackgroundImagetemp = new Bitmap(DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Background);
                }
        
                BackgroundpictureBox.Image = new Bitmap(BackgroundImagetemp);

                // The temporary bitmap is disposed once the display copy exists.
                BackgroundImagetemp.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Double-clicking the background is a shortcut to load a wallpaper. It is guarded by the
        /// same privilege and copy-activation checks as the menu item.
        /// </summary>
        private void BackgroundpictureBox_DoubleClick(object sender, EventArgs e)
        {
            //************ CFR ************
            if (IxtaVex.Settings.SettingsFile.BaseSettings.CFRMode && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.MapViewsChangeDesign))
            {
                return;
            }
            //************ CFR ************

            if (DataNetR3.SettingsFile.DataNetSettings.IsCopyActivated())
            {
                LoadWallpaper();
            }

        }

        //delete current wallpaper
        private void DeleteWallpaper()
        {
            // Clears the shown wallpaper and deletes the stored copy. It loads no replacement;
            // both callers set a new image afterwards.
            try
            {
                // The picture box is detached from the image before that image is disposed, so a
                // repaint never touches a disposed image. The file's attributes are reset before
                // deleting so a read-only copy can still be removed.
                Image PreviousImage = BackgroundpictureBox.Image;
                BackgroundpictureBox.Image = null;
                if (PreviousImage != null)
                {
                    PreviousImage.Dispose();
                }
                PreviousImage = null;
                
                // Exists is the cached value from the last Refresh or construction. It is not
                // re-checked here.
                if (ImageFileInfo.Exists)
                {
                    ImageFileInfo.Attributes = FileAttributes.Normal;
                    ImageFileInfo.Delete();                            
                }

            }
            catch (Exception err)
            {
                // Unlike most catches here, this one shows its message whether or not debug
                // messages are on.
                System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG651") + "\n(" + err.Message + ")", SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //Load Wallpaper
        private void LoadWallpaper()
        {
            // Lets the user pick an image, copies it over the stored wallpaper file and shows it.
            // If the image cannot be read, the built-in background is shown with an error message,
            // and the copied file stays on disk.
            try
            {
                // The file-type filter text comes from the localized strings.
                myOpenFileDialog.Filter = SettingsFile.BaseSettings.GetString("MSG818");
                if (myOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //************ CFR ************

                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        // In audit mode the choice is recorded with the source path before any
                        // file is touched, so the record exists even if loading fails.
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.MapViewNewWallpaperByUser, "", -1, myOpenFileDialog.FileName, "");
                    }

                    //************ CFR ************

                    DeleteWallpaper();

                    // ImageFileInfo points briefly at the chosen source file.
                    ImageFileInfo = new System.IO.FileInfo(myOpenFileDialog.FileName);

                    // If the chosen file already is the stored wallpaper path, no copy is made
                    // onto itself. Either way ImageFileInfo ends up pointing at
                    // BackgroundImageName.
                    if (ImageFileInfo.FullName != BackgroundImageName)
                    {
                        // overwrite true replaces any file still present at the stored path.
                        ImageFileInfo.CopyTo(BackgroundImageName, true);
                        ImageFileInfo = new System.IO.FileInfo(BackgroundImageName);
                    }

                    Bitmap BackgroundImagetemp = null;

                    try
                    {
                        // The image is read back from the stored copy, not from the source, so
                        // what is shown now is what LoadBackgroundImage will load at the next
                        // start.
                        BackgroundImagetemp = new Bitmap(BackgroundImageName);
                    }
                    catch (Exception)
                    {
                        //ignore invalid bitmap format error
                        BackgroundImagetemp = null;
                    }

                    if (BackgroundImagetemp != null)
                    {
                        BackgroundpictureBox.Image = new Bitmap(BackgroundImagetemp);
                        BackgroundpictureBox.SizeMode = DataNetR3.SettingsFile.DataNetSettings.MapViewBackgroundSizeMode;
                        BackgroundImagetemp.Dispose();
                    }
                    else
                    {
                        BackgroundpictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                        BackgroundpictureBox.Image = new Bitmap(DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Background);
                        System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG651"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG651") + "\n(" + err.Message + ")", SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }

        #endregion background

        #region ============================== Device Found Alarm ==============================

        private void FlashDeviceIconTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            try
            {   
                
                // The counter goes up once per 200 ms tick. The icon is hidden on ticks where
                // counter % 3 == 1 and shown on the other two. For example, counters 1, 4 and 7
                // hide the icon and 2, 3, 5 and 6 show it, so the icon blinks off for one tick in
                // every three.
                FlashDeviceIconTimerCounter++;
                //stop timer after 8 seconds (40 * timer period (200ms)) if no mouse event occured
                if ((FlashDeviceIconTimerCounter > 40) || StartFlashTime < DeviceBox.LastClickTime)
                {
                    // The timer is stopped before the icon is restored, so no later tick can hide
                    // it again.
                    FlashDeviceIconTimer.Stop();
                    if (FlashDeviceInfo != null && FlashDeviceInfo.DeviceIconBox != null)
                    {
                        FlashDeviceIcon(true);
                        // Clearing the device marks that no flash is running, which MarkOnScreen
                        // checks.
                        FlashDeviceInfo = null;
                    }
                }
                else
                {
                    if ((FlashDeviceIconTimerCounter % 3) == 1)
                    {
                        FlashDeviceIcon(false);
                    }
                    else
                    {
                        FlashDeviceIcon(true);
                    }
                }
            }
            catch (Exception e)
            {
                // Timer errors are always logged, never shown, so a failing tick does not spam
                // message boxes every 200 ms.
                this.WriteToLog("ERROR FlashDeviceIconTimerEventProcessor\n" + e.Message + "\n");
            }
        }

        /// <summary>
        /// Shows or hides the flashing device's icon. Without a flash device or box it does
        /// nothing.
        /// </summary>
        private void FlashDeviceIcon(Boolean Enable)
        {
                if (Enable)
                {
                    if (FlashDeviceInfo != null && FlashDeviceInfo.DeviceIconBox != null)
                    {
                        FlashDeviceInfo.DeviceIconBox.Show(true);
                    }
                }
                else
                {
                    if (FlashDeviceInfo != null && FlashDeviceInfo.DeviceIconBox != null)
                    {
                        FlashDeviceInfo.DeviceIconBox.Show(false);
                    }
                }

        }

        /// <summary>
        /// Blinks a device's icon for up to 40 ticks, or until any icon is clicked. It can be
        /// called from any thread.
        /// </summary>
        public void MarkOnScreen(DataNetDevice DataNetDeviceInfo)
        {
            if (this.InvokeRequired)
            {
                MarkOnScreenCallback d = new MarkOnScreenCallback(MarkOnScreen);
                // Invoke brings the timer calls onto the UI thread, which is where the Windows
                // Forms timer delivers its ticks.
                this.Invoke(d, new object[] { DataNetDeviceInfo });
            }
            else
            {
                // Any flash already running is stopped, and its icon is restored to visible,
                // before a new one starts. Only one device flashes at a time, and the previous one
                // is never left in its hidden phase.
                FlashDeviceIconTimer.Stop();
                if (FlashDeviceInfo != null)
                {
                    FlashDeviceIcon(true);
                    FlashDeviceInfo = null;
                }

                if (DataNetDeviceInfo != null && DataNetDeviceInfo.DeviceIconBox != null)
                {
                    FlashDeviceInfo = DataNetDeviceInfo;
                    // The counter and start time are reset together. If StartFlashTime kept an
                    // older value, a click made before this call could end the new flash on its
                    // first tick.
                    FlashDeviceIconTimerCounter = 0;
                    StartFlashTime = DateTime.Now;
                    // Started only after device, counter and start time are set, so the first tick
                    // sees the new flash.
                    FlashDeviceIconTimer.Start();
                }
            }
         }


        #endregion ============================== Device Found Alarm ==============================

        #region ============================== Context Menu stips functions ==============================

        /// <summary>
        /// Sets the wallpaper items' enabled state each time the map's own menu opens. With debug
        /// messages on, it also rebuilds the log-file submenu.
        /// </summary>
        private void MapViewContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            //************ CFR ************

            if (SettingsFile.BaseSettings.CFRMode)
            {
                // In audit mode wallpaper changes need MapViewsChangeDesign. The copy-activation
                // check below runs after it and can only disable further.
                ResetWallpaperMapViewToolStripMenuItem.Enabled = LoadWallpaperMapViewToolStripMenuItem.Enabled = IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.MapViewsChangeDesign);
            }
            else
            {
                // Outside audit mode both wallpaper items start enabled, before the
                // copy-activation check.
                ResetWallpaperMapViewToolStripMenuItem.Enabled = LoadWallpaperMapViewToolStripMenuItem.Enabled = true; 
            }

            //************ CFR ************


            if (!DataNetR3.SettingsFile.DataNetSettings.IsCopyActivated())
            {
                ResetWallpaperMapViewToolStripMenuItem.Enabled = LoadWallpaperMapViewToolStripMenuItem.Enabled = false;
            }

            // The log-file submenu is rebuilt on every opening only while debug messages are on.
            // Otherwise any submenu added earlier stays as it was.
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                UpdateLogFileMenu(MapViewContextMenuStrip);
            }
        }
       
        /// <summary>
        /// With CheckOnClick set, each click toggles the item and raises this handler, which
        /// mirrors the state into the EnableLogFile setting.
        /// </summary>
        private void DebugModeMapViewToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            if (DebugModeMapViewToolStripMenuItem.Checked)
            {
                DataNetR3.SettingsFile.DataNetSettings.EnableLogFile = true;
            }
            else
            {
                DataNetR3.SettingsFile.DataNetSettings.EnableLogFile = false;
            }
        }

        private void LoadWallpaperMapViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No privilege check here. The enabled state set when the menu opened is the only
            // guard, while the double-click path checks on its own.
            LoadWallpaper();
        }

        /// <summary>
        /// Deletes the stored wallpaper and shows the built-in background centred.
        /// </summary>
        private void ResetWallpaperMapViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteWallpaper();
            // The built-in background is shown with CenterImage. The copy is made so the temporary
            // bitmap can be disposed.
            BackgroundpictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            Bitmap BackgroundImagetemp = new Bitmap(DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Background);
            BackgroundpictureBox.Image = new Bitmap(BackgroundImagetemp);
            BackgroundImagetemp.Dispose();
        }
        
        private void DisplayDeviceNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The new check state is written to the setting and to the item in one statement.
            // Coordinators are labelled with their type name, other devices with their comment. A
            // hidden icon keeps its label hidden.
            IxtaVex.Settings.SettingsFile.BaseSettings.DisplayDeviceLabelOnMapView = DisplayDeviceNameToolStripMenuItem.Checked = !DisplayDeviceNameToolStripMenuItem.Checked;

            DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

            // One pass over the shared list updates the text and visibility of every label that
            // exists.
            foreach(var device in deviceList)
            {
                if ((device.DeviceIconBox != null) && (device.DeviceIconBox.DeviceLabel != null))
                {
                    if ((device is DataNetDevice) && (((DataNetDevice)device).DeviceType == DeviceTypeEnum.Coordinator))
                    {
                        device.DeviceIconBox.DeviceLabelText = device.DeviceTypeName;
                    }
                    else
                    {
                        device.DeviceIconBox.DeviceLabelText = device.Comment;
                    }
                    device.DeviceIconBox.ShowLabel(DisplayDeviceNameToolStripMenuItem.Checked && device.DeviceIconBox.Visible);
                }
            }
        }


        public void CoordinatorContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The coordinator menu always starts from an empty selection list and does not read
            // the highlighted devices as the other two menus do. Coordinator commands therefore
            // act on the clicked device only.
            SelectedDeviceList = new IxtaVex.Devices.DeviceList<IxtaVex.Devices.GenericDevice>();

            // SourceControl is the control the menu was opened on: a DeviceBox, or another control
            // tagged with a serial.
            Control SourceControlTemp = ((ContextMenuStrip)sender).SourceControl;

            // Opening is handled only for controls whose Tag starts with "DeviceSource". A
            // DeviceBox is looked up by reference. Any other source must carry the serial number
            // as the second space-separated word of its Tag, for example "DeviceSource 12345". A
            // source with a null Tag throws here.
            if (SourceControlTemp != null && SourceControlTemp.Tag.ToString().StartsWith("DeviceSource"))
            {
                if (((ContextMenuStrip)sender).SourceControl as DeviceBox != null)
                {
                    ContextMenuOnDeviceInfo = FindDeviceInfo((DeviceBox)((ContextMenuStrip)sender).SourceControl);
                }
                else
                {
                    String[] s = SourceControlTemp.Tag.ToString().Split(' ');
                    ContextMenuOnDeviceInfo = FindDeviceInfo(s[1]);
                }

                // When the device cannot be resolved, every item is hidden rather than the menu
                // being cancelled, so the strip opens empty. The foreach cast assumes every item
                // in the strip is a ToolStripMenuItem.
                if (ContextMenuOnDeviceInfo == null)
                {
                    foreach (ToolStripMenuItem i in CoordinatorContextMenuStrip.Items)
                    {
                        i.Visible = false;
                    }
                }
                else
                {
                    // Device capabilities set the base visibility and enabled state of each
                    // top-level item. The privilege checks that follow can only disable further
                    // and never re-enable, so the order must stay capability first, then
                    // privilege.
                    DeviceCapabilityList capabilities = ContextMenuOnDeviceInfo.WhatCanDeviceDo();

                    foreach (ToolStripMenuItem item in CoordinatorContextMenuStrip.Items)
                    {
                        capabilities.SetCapabilities(item);
                    }

                    //still visible until ProductionMode switched off
                    LogFileCoordinatorToolStripMenuItem.Visible = LogFileCoordinatorToolStripMenuItem.Enabled = SettingsFile.BaseSettings.ProductionMode;

                    // Only receivers carry the network lock and path state shown as check marks.
                    if (ContextMenuOnDeviceInfo is DataNetReceiverDevice)
                    {
                        DataNetReceiverDevice receiver = (DataNetReceiverDevice)ContextMenuOnDeviceInfo;
                        // The check marks reflect the receiver's current lock and path state each
                        // time the menu opens.
                        LockNetworkCoordinatorToolStripMenuItem.Checked = receiver.DataNetNetworkInfo.NetworkLockStatus;
                        ShowNetworkConnectionsCoordinatorToolStripMenuItem.Checked = receiver.ShowPath;
                    }

                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        // Coordinator firmware update is gated by the logger firmware privilege.
                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerUpdateFirmware))
                        {
                            UpdateFirmwareCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CoordinatorLockNetwork))
                        {
                            LockNetworkCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CoordinatorFormNewNetwork))
                        {
                            FormNewNetworkCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CoordinatorRefreshNetworkConnections))
                        {
                            RefreshNetworkConnectionsCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CoordinatorShowNetworkConnections))
                        {
                            ShowNetworkConnectionsCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.FileSetup))
                        {
                            SetupCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CoordinatorDataNetDeviceFilter))
                        {
                            MiniDataNetDeviceFilterCoordinatorToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CoordinatorChangeDNR900ToRepeater))
                        {
                            ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the coordinator's log form if it has one; any other device kind is ignored.
        /// </summary>
        private void LogFileCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ContextMenuOnDeviceInfo is DataNetReceiverDevice)
            {
                DataNetReceiverDevice ReceiverInfo = (DataNetReceiverDevice)ContextMenuOnDeviceInfo;

                if (ReceiverInfo.MyCoordinator != null && ReceiverInfo.MyCoordinator.myLogFileForm != null)
                {
                    ReceiverInfo.MyCoordinator.myLogFileForm.MakeLogFormVisible(true);
                }
            }
        }

        private void UpdateFirmwareCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Like most click handlers below, this raises the menu event with the device captured
            // at opening and one MenuCommandEnum value; what the command does is left to the
            // subscribers.
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.UpdateFirmwareCoordinator));

        }

        private void LockNetworkCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.LockUnlockNetwork));
        }

        private void FormNewNetworkCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.FormNewNetwork));

        }

        private void RefreshNetworkConnectionsCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RefreshNetworkConnections));

        }

        private void ShowNetworkConnectionsCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only raises the event. Unlike Show Path in the logger and repeater menus, nothing is
            // drawn here.
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ShowNetworkConnections));

        }

        private void SetupCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Setup));
        }

        private void SendClockCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SendClockCoordinator));
        }

        private void SetExternalAlarmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SetExternalAlarm));
        }

        private void ClearExternalAlarmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ClearExternalAlarm));
        }

        private void CancelFirmwareUpdateReceiverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.CancelFirmwareUpdate));
        }

        private void RemoveCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RemoveFromMap));
        }

        private void ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ChangeDNR900ToRepeater));
        }

        private void MiniDataNetDeviceFilterCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.DataNetDeviceFilter));
        }

        /// <summary>
        /// Configures the repeater menu for the device it opens on: capabilities first, then
        /// multi-selection captions, then audit privileges.
        /// </summary>
        public void RouterContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The selection list is rebuilt first, so the Count checks below see the current
            // highlights.
            UpdateSelectedDeviceList();

            Control SourceControlTemp = ((ContextMenuStrip)sender).SourceControl;

            if (SourceControlTemp != null && SourceControlTemp.Tag.ToString().StartsWith("DeviceSource"))
            {

                if (((ContextMenuStrip)sender).SourceControl as DeviceBox != null)
                {
                    ContextMenuOnDeviceInfo = FindDeviceInfo((DeviceBox)((ContextMenuStrip)sender).SourceControl);
                }
                else
                {
                    String[] s = SourceControlTemp.Tag.ToString().Split(' ');
                    ContextMenuOnDeviceInfo = FindDeviceInfo(s[1]);
                }

                if (ContextMenuOnDeviceInfo == null)
                {
                    foreach (ToolStripMenuItem i in RepeaterContextMenuStrip.Items)
                    {
                        i.Visible = false;
                    }
                }
                else
                {
                    // A device that is not DataNet leaves the repeater menu exactly as it was last
                    // configured, because this return comes before the capability pass.
                    if (!(ContextMenuOnDeviceInfo is DataNetDevice))
                    {
                        return;
                    }

                    DataNetDevice deviceInfo = ContextMenuOnDeviceInfo as DataNetDevice;

                    DeviceCapabilityList capabilities = ContextMenuOnDeviceInfo.WhatCanDeviceDo();

                    foreach (ToolStripMenuItem item in RepeaterContextMenuStrip.Items)
                    {
                        capabilities.SetCapabilities(item);
                    }

                    // Several highlighted devices switch the captions to the selection wording.
                    // The captions are not set back in the single-device branch, so once changed
                    // they keep the multi-selection text on later openings.
                    if (this.SelectedDeviceList.Count > 1)
                    {
                        SetupRepeaterToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG033");
                        TurnOffRepeaterToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG971");
                    }
                    //else, substitute repeater selected with DNR900 and DNR918 both selected
                    else if (deviceInfo.DeviceType == DeviceTypeEnum.SubstituteCoordinator)
                    {
                        // With a single substitute coordinator selected, turn-off is disabled.
                        TurnOffRepeaterToolStripMenuItem.Enabled = false;
                    }

                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        // Setup needs FileSetup for one device or SelectionSetup for a
                        // multi-selection. A count of 0 or 1 counts as single.
                        if ((this.SelectedDeviceList.Count <= 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.FileSetup)) ||
                            this.SelectedDeviceList.Count > 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SelectionSetup))
                        {
                            SetupRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogCallDevice))
                        {
                            BeepRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogLeaveNetwork))
                        {
                            LeaveNetworkRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerShowPath))
                        {
                            ShowPathRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerUpdateFirmware))
                        {
                            UpdateFirmwareRepeaterToolStripMenuItem.Enabled = false;
                        }

                        // Cancelling a firmware update needs the same privilege as starting one.
                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerUpdateFirmware))
                        {
                            CancelFirmwareUpdateRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogSignalTest))
                        {
                            SignalTestRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerDelete))
                        {
                            RemoveRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerTurnOff))
                        {
                            TurnOffRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.RepeaterChangeDNR900ToReceiver))
                        {
                            ChangeDNR900ToReceiverRepeaterToolStripMenuItem.Enabled = false;
                        }

                        if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.RepeaterChangeDNR900ToSubstitueReceiver))
                        {
                            ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem.Enabled = false;
                        }
                    }
                }
            }
        }

        private void SetupRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Setup));
        }

        /// <summary>
        /// Beep calls the device directly instead of raising the menu event. In audit mode only a
        /// successful call is recorded.
        /// </summary>
        private void BeepRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ContextMenuOnDeviceInfo != null)
            {
                if (ContextMenuOnDeviceInfo.CallDevice() == APIResult.Success && SettingsFile.BaseSettings.CFRMode)
                {
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.CallMessageIsSuccessful, "", ContextMenuOnDeviceInfo.SerialNumber, "", ContextMenuOnDeviceInfo.DeviceNameInformationStringForDB);
                }
            }
        }

        private void LeaveNetworkRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.LeaveNetwork));
        }

        private void RemoveRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
           DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RemoveFromMap));
        }

        private void UpdateFirmwareRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.UpdateFirmware));
        }

        private void CancelFirmwareUpdateRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.CancelFirmwareUpdate));
        }

        private void ShowPathRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePath();
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ShowPath));
        }

        private void DebugStatusRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.DebugStatus));
        }

        private void ResetRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Reset));
        }

        private void TurnOffRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.TurnOff));
        }

        /// <summary>
        /// This is the handler InitializeComponent attaches to the repeater's cancel item.
        /// </summary>
        private void CancelFirmwareUpdateRepeaterToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.CancelFirmwareUpdate));
        }

        private void SignalTestRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SignalTestDataLoggerOrRepeater));
        }

        private void DownloadMaintenanceLogRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.DownloadMaintenanceLog));
        }

        private void TransmissionLevelTestRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RepeaterTransmissionLevelTest));
        }

        private void ChangeDNR900ToReceiverRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ChangeDNR900ToReceiver));
        }

        private void ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ChangeDNR900ToSubstituteReceiver));
        }


        private void LeaveNetworkAndTurnOffRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leave-and-turn-off applies only to DataNet devices. Other devices ignore the click.
            if (ContextMenuOnDeviceInfo as DataNetDevice == null)
            {
                return;
            }
            DataNetDevice device = ContextMenuOnDeviceInfo as DataNetDevice;
            
            // Called on the device directly rather than through the menu event.
            device.LeaveNetworkAndTurnOff();
        }

        public void LoggerContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The selection list is rebuilt before its Count decides captions, capabilities
                // and privileges.
                UpdateSelectedDeviceList();

                //if the source control is data logger, 
                //then initialise controls with data from the DataLogger
                //otherwise, use default initialisation
                Control SourceControlTemp = ((ContextMenuStrip)sender).SourceControl;

                if (SourceControlTemp != null && SourceControlTemp.Tag.ToString().StartsWith("DeviceSource"))
                {
                    if (((ContextMenuStrip)sender).SourceControl as DeviceBox != null)
                    {
                        // The logger menu stores the resolved device in SelectedDevice first.
                        SelectedDevice = FindDeviceInfo((DeviceBox)((ContextMenuStrip)sender).SourceControl);
                    }
                    else
                    {
                        String[] s = SourceControlTemp.Tag.ToString().Split(' ');
                        SelectedDevice = FindDeviceInfo(s[1]);
                    }
                    
                    // SelectedDevice and ContextMenuOnDeviceInfo are set to the same device. All
                    // logger click handlers raise their events with ContextMenuOnDeviceInfo.
                    ContextMenuOnDeviceInfo = SelectedDevice;                

                    if (ContextMenuOnDeviceInfo == null)
                    {
                        foreach (ToolStripMenuItem i in LoggerContextMenuStrip.Items)
                        {
                            i.Visible = false;
                        }
                    }
                    else
                    {
                        // Starts empty and is always replaced by one of the branches below.
                        DeviceCapabilityList capabilities = new DeviceCapabilityList();
                        // For a multi-selection containing no DataNet devices, the combined
                        // capabilities of the whole selection are used. If any DataNet device is
                        // in the selection, only the clicked device's capabilities apply.
                        if (this.SelectedDeviceList.Count > 1)
                        {
                            if (this.SelectedDeviceList.Where(device => device.IsDataNet).Count() < 1)
                            {
                                capabilities = this.SelectedDeviceList.WhatCanDevicesDo();
                            }
                            else
                            {
                                capabilities = ContextMenuOnDeviceInfo.WhatCanDeviceDo();
                            }
                        }
                        else
                        {
                            capabilities = ContextMenuOnDeviceInfo.WhatCanDeviceDo();
                        }
                        foreach (ToolStripMenuItem item in LoggerContextMenuStrip.Items)
                        {
                            capabilities.SetCapabilities(item);
                        }

                        if (this.SelectedDeviceList.Count > 1)
                        {
                            // Multi-selection captions for run, stop and setup come from the
                            // localized strings.
                            RunLoggerToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG972");

                            StopLoggerToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG973");
                            
                            SetupLoggerToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG033");

                            // In multi-selection this sets the repeater menu's reset caption, not
                            // the logger's. The logger reset item keeps whatever caption it had.
                            ResetRepeaterToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG969");
                            TurnOffLoggertToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG971");
                        }
                        else
                        {
                            RunLoggerToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG035");

                            StopLoggerToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG034");

                            SetupLoggerToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG032");

                            ResetDeviceLoggerStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG969");
                            TurnOffLoggertToolStripMenuItem.Text = SettingsFile.BaseSettings.GetString("MSG970");
                        }


                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerShowPath))
                            {
                                ShowPathLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogShowData))
                            {
                                DisplayDataLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogDownload))
                            {
                                DownloadDataLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogDownloadCancel))
                            {
                                CancelDownloadLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogResetAlarm))
                            {
                                ResetAlarmLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogCallDevice))
                            {
                                CallDeviceToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogCalibrateShowCalibrationMenu))
                            {
                                CalibrationLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerUpdateFirmware))
                            {
                                UpdateFirmwareLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerUpdateFirmware))
                            {
                                CancelFirmwareUpdateLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogLeaveNetwork))
                            {
                                LeaveNetworkLoggerToolStripMenuItem.Enabled = false;
                            }

                            // Setup, Stop and Run each check a single-device privilege when at
                            // most one device is highlighted, and a Selection privilege when
                            // several are.
                            if ((this.SelectedDeviceList.Count <= 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.FileSetup)) ||
                                 this.SelectedDeviceList.Count > 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SelectionSetup))                        
                            {
                                SetupLoggerToolStripMenuItem.Enabled = false;
                            }

                            if ((this.SelectedDeviceList.Count <= 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerStop)) ||
                                this.SelectedDeviceList.Count > 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SelectionStopLogger))
                            {
                                StopLoggerToolStripMenuItem.Enabled = false;
                            }

                            if ((this.SelectedDeviceList.Count <= 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerRun)) ||
                                this.SelectedDeviceList.Count > 1 && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SelectionRunLogger))
                            {
                                RunLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerSwitchToRepeater))
                            {
                                EnableRepeaterModeToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerDelete))
                            {
                                RemoveLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLogSignalTest))
                            {
                                SignalTestDataLoggerToolStripMenuItem.Enabled = false;
                            }

                            if (!IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DataLoggerTurnOff))
                            {
                                TurnOffLoggertToolStripMenuItem.Enabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Exceptions while configuring the logger menu are only logged. The menu still
                // opens in whatever state it reached.
                this.WriteToLog("LoggerContextMenuStrip: " + err.Message + "\r\nStack trace: " + err.StackTrace);
            }
        }

        private void ShowPathLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePath();
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ShowPath));
        }        

        private void DisplayDataLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.DisplayData));
        }

        private void SetupLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Setup));
        }

        /// <summary>
        /// Attached to launchSetupWizardToolStripMenuItem; the template parent item has no Click
        /// handler.
        /// </summary>
        private void TemplateSetupLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.TemplateSetup));
        }

        /// <summary>
        /// Attached to both saveSetupToolStripMenuItem and
        /// saveDeviceConfigurationToolStripMenuItem.
        /// </summary>
        private void SaveDeviceConfigurationLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SaveDeviceConfiguration));
        }

        /// <summary>
        /// Attached to loadSetupToolStripMenuItem.
        /// </summary>
        private void LoadDeviceConfigurationLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.LoadDeviceConfiguration));
        }

        private void ResetDeviceLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Reset));
        }

        private void CalibrateLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Calibration));
        }

        /// <summary>
        /// Same direct call and audit record as the repeater's beep item.
        /// </summary>
        private void CallDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ContextMenuOnDeviceInfo != null)
            {
                if (ContextMenuOnDeviceInfo.CallDevice() == APIResult.Success && SettingsFile.BaseSettings.CFRMode)
                {
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.CallMessageIsSuccessful, "", ContextMenuOnDeviceInfo.SerialNumber, "", ContextMenuOnDeviceInfo.DeviceNameInformationStringForDB);
                }
            }
        }

        private void ResetCalibrationLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ResetCalibration));
        }

        private void SaveCalibrationLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SaveCalibration));
        }

        private void LoadCalibrationLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.LoadCalibrationFromHexFile));
        }

        private void DownloadDataLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Download));
        }

        private void UpdateFirmwareLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.UpdateFirmware));
        }

        private void CancelFirmwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.CancelFirmwareUpdate));
        }

        private void ResetAlarmLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ResetAlarm));
        }

        private void SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SaveCalibrationDataAsFactoryDefault));
        }

        private void RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RestoreFactoryDefaultCalibration));
        }

        private void LeaveNetworkLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.LeaveNetwork));
        }

        private void StopLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Stop));
        }

        private void RunLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Run));
        }

        private void RemoveLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RemoveFromMap));
        }

        private void DebugStatusLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.DebugStatus));
        }

        private void CancelDownloadLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.CancelDownload));
        }

        private void SignalTestDataLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.SignalTestDataLoggerOrRepeater));
        }

        private void EnableRepeaterModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ChangeToRepeater));
        }

        /// <summary>
        /// Attached to the logger's reset item and to the template submenu's reset item.
        /// </summary>
        private void ResetDeviceLoggerStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.Reset));
        }

        /// <summary>
        /// Attached to resendSetupToolStripMenuItem.
        /// </summary>
        private void ResendSetupLoggerStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ResendSetup));
        }

        private void TurnOffLoggertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.TurnOff));
        }

        private void DownloadMaintenanceLogLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.DownloadMaintenanceLog));
        }

        private void TransmissionLevelTestLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.RepeaterTransmissionLevelTest));
        }

        /// <summary>
        /// Toggles the path based on the device's own ShowPath flag. The click handlers call this
        /// before raising the ShowPath menu event, so subscribers see the new state.
        /// </summary>
        private void ShowHidePath()
        {
            // Only DataNet devices have a path; for any other device nothing is drawn or removed.
            if (ContextMenuOnDeviceInfo as DataNetDevice == null)
            {
                return;
            }
            DataNetDevice deviceInfo = ContextMenuOnDeviceInfo as DataNetDevice;

            if (deviceInfo.ShowPath)
            {
                DeleteDrawedPath(deviceInfo);
            }
            else
            {
                DrawPath(deviceInfo);
            }
        }

        private void ClearCommunicationCountersLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.ClearCommunicationCounters));

        }

        private void CoolTrakModemSettingsLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuEventPointer(this, new DeviceMenuEventArgs(ContextMenuOnDeviceInfo, MenuCommandEnum.CoolTrakModemSettings));
        }

        private void LeaveNetworkAndTurnOffLoggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ContextMenuOnDeviceInfo as DataNetDevice == null)
            {
                return;
            }
            DataNetDevice device = ContextMenuOnDeviceInfo as DataNetDevice;
            
            device.LeaveNetworkAndTurnOff();
        }

        #endregion ============================== Context Menu stips functions ==============================

        /// <summary>
        /// Starts a rubber-band selection. The press point is stored and ptLast is set to -1, which
        /// means no frame is on screen yet.
        /// </summary>
        private void BackgroundpictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //	system flag
            bHaveMouse = true;
            ptOriginal.X = e.X;
            ptOriginal.Y = e.Y;
            ptLast.X = -1;
            ptLast.Y = -1;
        }

        /// <summary>
        /// Clamps a point into the client area so the band stays on the map. For example, on an
        /// 800x600 client, (-5, 700) becomes (0, 600).
        /// </summary>
        private void NormalizePoint(ref Point p1)
        {
            if (p1.X < 0) p1.X = 0;
            if (p1.Y < 0) p1.Y = 0;
            // The upper bounds equal the client size itself, one pixel past the last visible one.
            if (p1.X > this.ClientSize.Width) p1.X = ClientSize.Width;
            if (p1.Y > this.ClientSize.Height) p1.Y = ClientSize.Height;
        }
		
        //	given two points return a rectangle.  Need to take
        //	into account when either of the x,y coordinates are
        //	greater or less than the other.
        private Rectangle NormalizeRectangle(Point p1, Point p2)
		{
            // For example, p1 (50,80) and p2 (10,20) give X 10, Width 40, Y 20 and Height 60; the
            // result is the same whichever point comes first.
            Rectangle r = new Rectangle();
            if (p1.X < p2.X)
            {
                r.X = p1.X;
                r.Width = p2.X - p1.X;
            }
            else
            {
                r.X = p2.X;
                r.Width = p1.X - p2.X;
            }
            if (p1.Y < p2.Y)
            {
                r.Y = p1.Y;
                r.Height = p2.Y - p1.Y;
            }
            else
            {
                r.Y = p2.Y;
                r.Height = p1.Y - p2.Y;
            }
            return r;
		}
       
		//		Here's the cool API function that simply does it
		//		all for us.  Each time you call it, it performs
		//		an XOR drawing operation on the current surface.
		//		Naturally, then, it can perform an "undraw" as
		//		well.  Call it one way to draw the rectangle,
		//		and call it a second time with the same parameters
		//		to back it all out.
        void MyDrawReversibleRectangle(Point p1, Point p2)
        {
            // Convert the points to screen coordinates
            p1 = this.PointToScreen(p1);
            // Screen coordinates are needed because the reversible frame is drawn directly on the
            // screen, not inside the form's paint cycle.
            p2 = this.PointToScreen(p2);

            // Normalize the rectangle
            Rectangle r = NormalizeRectangle(p1, p2);
            ControlPaint.DrawReversibleFrame(r, Color.Black, FrameStyle.Dashed);
        }
		
		
        private void BackgroundpictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //	system flag
            bHaveMouse = false;
            // ptLast.X of -1 means no MouseMove happened since MouseDown. That is a plain click,
            // which clears the selection instead of selecting by rectangle.
            if (ptLast.X != -1) // indicates that MouseMove event occurred
            {
                Point screenPoint = new Point(e.X, e.Y);
                //	now turn it off
                MyDrawReversibleRectangle(ptOriginal, ptLast);
                // The band is built from the press point and the last clamped point, both in
                // client coordinates, which is what the icon locations use.
                Rectangle n = NormalizeRectangle(ptOriginal, ptLast);
                SelectLoggersInRectangle(n);
                
                if (BackgroundImage != null)
                {
                    BackgroundpictureBox.Image = new Bitmap(BackgroundImage);
                    BackgroundImage.Dispose();
                }
            }
            else
            {
                // A plain click with no drag deselects every box.
                EnableSelectLoggers(false);
            }
            // All four coordinates return to -1, so the next release without a move counts as a
            // plain click.
            ptLast.X = -1;
            ptLast.Y = -1;
            ptOriginal.X = -1;
            ptOriginal.Y = -1;
        }

        private void BackgroundpictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                Point screenPoint = new Point(e.X, e.Y);
                if (bHaveMouse) // don't go through the motions if the mouse key isn't pressed
                {
                    //	modify the rectangle on the fly
                    NormalizePoint(ref screenPoint);
                    if (ptLast.X != -1) // don't do this the first time we're in MoveMove
                    {
                        // The previous frame is erased before the new one is drawn. Skipping the
                        // erase leaves trails, because XOR frames stack on the screen.
                        MyDrawReversibleRectangle(ptOriginal, ptLast);
                    }
                    // The clamped point is kept as the frame to erase on the next move or on
                    // release.
                    ptLast = screenPoint;
                    // Draws the new frame from the press point to the clamped cursor.
                    MyDrawReversibleRectangle(ptOriginal, screenPoint);
                }
            }
            catch (Exception ex)
            {
                IxtaVex.Devices.GenericDevice.WriteToLog("ERROR MapView BackgroundpictureBox_MouseMove - " + ex.Message);
            }
        }
        
        private void BackgroundpictureBox_Click(object sender, EventArgs e)
        {
            // Ctrl+click selects the selectable icon under the cursor and deselects all the
            // others. MousePosition is in screen coordinates, so it is converted to client
            // coordinates before it is tested against the icon locations.
            if (Control.ModifierKeys == Keys.Control)
            {
                DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

                foreach (var device in deviceList)
                {
                    if (device.IsSelectable())
                    {
                        Rectangle r = new Rectangle(device.DeviceIconBox.Location, device.DeviceIconBox.Size);

                        Boolean IconIsUnderMouse = r.Contains(this.PointToClient(MousePosition));

                        // Select is called on every selectable icon, so after a Ctrl+click only
                        // icons under the cursor stay selected, and none if the click hit no icon.
                        device.DeviceIconBox.Select(IconIsUnderMouse);
                    } 
                }
            }
        }

        /// <summary>
        /// Called with false on a plain background click, which clears every selection.
        /// </summary>
        private void EnableSelectLoggers(Boolean Enable)
        {
            DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

            foreach (var device in deviceList)
            {
                if (device.DeviceIconBox != null)
                {
                    // Disabling clears selection on every box, selectable or not. Enabling only
                    // affects selectable devices.
                    if (!Enable)
                    {
                        device.DeviceIconBox.Select(Enable);
                    }
                    else if (device.IsSelectable())
                    {
                        device.DeviceIconBox.Select(Enable);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a drag ends, with the band in client coordinates.
        /// </summary>
        private void SelectLoggersInRectangle(Rectangle SelectedRectangle)
        {
            DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

            foreach (var device in deviceList)
            {
                if (device.IsSelectable())
                {                        
                    // A device is selected only if its whole icon lies inside the band. Partly
                    // covered icons are deselected. Devices that are not selectable keep their
                    // state.
                    device.DeviceIconBox.Select(SelectedRectangle.Contains(new Rectangle(device.DeviceIconBox.Location, device.DeviceIconBox.Size)));
                }
            }
        }

        public void UpdateSelectedDeviceList()
        {
            SelectedDeviceList = new DeviceList<GenericDevice>();

            DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

            foreach (var device in deviceList)
            {
                // Only selectable devices whose box is highlighted are collected. The context-menu
                // openers read the Count of this list to choose between single-device and
                // multi-selection wording and privileges.
                if (device.IsSelectable())
                {
                    if (device.DeviceIconBox.Highlighted)
                    {
                        SelectedDeviceList.Add(device);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to every box's MouseMove, so each mouse move over an icon can run a pass over
        /// the whole device list.
        /// </summary>
        public void OnMouseOverDeviceBox(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DeviceBox DeviceBoxInfo = sender as DeviceBox;
            if (DeviceBoxInfo != null)
            {

                // Hovering a selected box highlights every selected device of the same type.
                // Hovering an unselected box highlights the network of the receiver under the
                // cursor instead.
                if (DeviceBoxInfo.Selected)
                {
                    HighlightSelection(DeviceBoxInfo, true);
                }
                else
                {
                    HighlightDataNetNetworkSelection(DeviceBoxInfo, true);
                }
            }
        }

        /// <summary>
        /// Highlights the network of a coordinator or substitute receiver. For any other box, the
        /// highlights are left as they are.
        /// </summary>
        public void HighlightDataNetNetworkSelection(DeviceBox DeviceBoxInfo, Boolean Highlight)
        {
            // errorFlag records how far the loop got, and the debug log reports it, so an
            // exception can be traced to a step.
            int errorFlag = 0;
            try
            {
                DataNetDevice deviceInfoTemp;
                DataNetReceiverDevice receiverInfo = null;

                errorFlag = 1;

                if (DeviceBoxInfo.DeviceInfo as DataNetReceiverDevice != null)
                {

                    errorFlag = 2;
                    receiverInfo = (DataNetReceiverDevice)DeviceBoxInfo.DeviceInfo;

                    errorFlag = 3;
                    // Only a coordinator or substitute receiver highlights a network. Its own box
                    // and every DataNet device whose current receiver it is are highlighted, and
                    // all other boxes are explicitly un-highlighted, so an earlier highlight does
                    // not linger.
                    if (receiverInfo.IsCoordinatorOrSubstituteReceiver())
                    {
                        errorFlag = 4;
                        DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;

                        errorFlag = 5;
                        foreach (var device in deviceList)
                        {
                            if (device.DeviceIconBox != null)
                            {
                                // Non-DataNet boxes are always un-highlighted in this pass.
                                if (device.IsDataNet)
                                {
                                    errorFlag = 6;
                                    deviceInfoTemp = (DataNetDevice)device;

                                    errorFlag = 7;
                                    if (deviceInfoTemp == receiverInfo || (deviceInfoTemp).CurrentDataNetReceiverDevice == receiverInfo)
                                    {
                                        errorFlag = 8;
                                        device.DeviceIconBox.HighlightNetwork(Highlight);
                                        errorFlag = 9;
                                    }
                                    else
                                    {
                                        errorFlag = 10;
                                        device.DeviceIconBox.HighlightNetwork(false);
                                        errorFlag = 11;
                                    }
                                    errorFlag = 12;
                                }
                                else
                                {
                                    errorFlag = 13;
                                    device.DeviceIconBox.HighlightNetwork(false);
                                    errorFlag = 14;
                                }
                            }
                            errorFlag = 15;
                        }
                        errorFlag = 16;
                    }
                }
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {           
                    this.WriteToLog("ERROR HighlightDataNetNetworkSelection " + errorFlag.ToString() + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR HighlightDataNetNetworkSelection " + errorFlag.ToString() + "\n" + err.Message + "\nSource: " + err.Source, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Called with true when hovering a selected box, and with false when leaving a highlighted
        /// one.
        /// </summary>
        public void HighlightSelection(DeviceBox DeviceBoxInfo, Boolean Highlight)
        {
            try
            {
                DeviceManager deviceList = IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList;
                foreach (var device in deviceList)
                {
                    if (device.DeviceIconBox != null)
                    {
                        // The clicked box's device type is the filter. Selected devices of another
                        // type are un-highlighted, so a group highlight never mixes device types.
                        if (device.DeviceIconBox.Selected && device.IsSameType(DeviceBoxInfo.DeviceInfo))
                        {
                            device.DeviceIconBox.HighlightSelected(Highlight);
                        }
                        else
                        {
                            device.DeviceIconBox.HighlightSelected(false);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {            
                    this.WriteToLog("ERROR HighlightSelection " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR HighlightSelection" + "\n" + err.Message + "\nSource: " + err.Source, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Clears the overlay and the given device's ShowPath flag; DrawDevicesPath still points at
        /// the device afterwards.
        /// </summary>
        public void DeleteDrawedPath(DataNetDevice DataNetDeviceInfo)
        {
            try
            {
                // Clearing the flag together with the line list keeps the menu toggle and the
                // drawing in step.
                DataNetDeviceInfo.ShowPath = false;
                LineInfoList = new List<LineInformation>();
                // The repaint shows the map without lines.
                RefreshBackgroundPictureBox();
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView DeleteDrawedPath " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DeleteDrawedPath" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        //deletes all network connections
        public void DeleteAllNetworkConnections()
        {
            try
            {
                // With DrawDevicesPath null, ShowAllNetworkConnections false and an empty line
                // list, the drop handler has nothing to redraw afterwards.
                DrawDevicesPath = null;
                SettingsFile.DataNetSettings.ShowNetworkPaths = ShowAllNetworkConnections = false;

                // Show-all is also turned off in saved settings, so the overlay stays hidden after
                // a restart.
                List<DataNetDevice> deviceList = SettingsFile.BaseSettings.DeviceInfoList.Get<DataNetDevice>();

                foreach (var device in deviceList)
                {
                    // Every DataNet device's ShowPath flag is cleared, receivers included.
                    device.ShowPath = false;
                }

                // An empty list, not null, because Paint and the drop handler both read it.
                LineInfoList = new List<LineInformation>();
                RefreshBackgroundPictureBox();
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView DeleteAllNetworkConnections " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DeleteAllNetworkConnections" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        
        /// <summary>
        /// Builds segments for online DataNet devices, merges them without duplicates and swaps
        /// them in. A null receiver covers every network; a given receiver restricts drawing to
        /// devices under its coordinator.
        /// </summary>
        public void DrawAllNetworkConnections(DataNetReceiverDevice DataNetReceiverDeviceInfo)
        {
            try
            {
                // Switching to network view clears the single-device path flag, so the menu state
                // does not claim that both views are active.
                if (DrawDevicesPath != null && DrawDevicesPath.ShowPath)
                {
                    DrawDevicesPath.ShowPath = false;
                }
                

                List<DataNetDevice> deviceList = SettingsFile.BaseSettings.DeviceInfoList.Get<DataNetDevice>();

                List<LineInformation> LineInfoListTemp = new List<LineInformation>();
                List<LineInformation> LineInfoListHop;

                foreach (var device in deviceList)
                {
                    // Offline devices and devices that left the network are skipped. When a
                    // receiver is given, only devices under the same coordinator are drawn, so a
                    // multi-network map shows just that network.
                    if ((device.Offline == false) && (device.LeftNetwork == false) && (DataNetReceiverDeviceInfo == null || (DataNetReceiverDeviceInfo != null && DataNetReceiverDeviceInfo.MyCoordinator == device.MyCoordinator)))
                    {
                        // ShowAllNetworkConnections still holds its previous value here, because
                        // it is set only after the loop. When it is false, each device contributes
                        // its whole chain and the duplicate filter drops the shared hops. Each
                        // call for a non-coordinator also retargets DrawDevicesPath, which the
                        // receiver branch sets again.
                        LineInfoListHop = CreateLineInfoList(device);

                        // LineInformation equality decides what counts as a duplicate here. Hops
                        // shared by several devices' chains are kept once, so the same segment is
                        // not drawn twice.
                        if (LineInfoListHop != null)//add excluding duplicates
                        {
                            foreach (var item in LineInfoListHop)
                            {
                                if (!LineInfoListTemp.Contains(item))
                                {
                                    LineInfoListTemp.Add(item);
                                }
                            }
                        }
                    }
                }

                // With a receiver given, the view is scoped to that receiver and the persisted
                // show-all setting is turned off. With null, show-all is turned on and saved to
                // settings, so it is restored at the next start through the constructor.
                if (DataNetReceiverDeviceInfo != null)
                {
                    DataNetReceiverDeviceInfo.ShowPath = true;
                    DrawDevicesPath = DataNetReceiverDeviceInfo;
                    SettingsFile.DataNetSettings.ShowNetworkPaths = ShowAllNetworkConnections = false;
                }
                else
                {
                    SettingsFile.DataNetSettings.ShowNetworkPaths = ShowAllNetworkConnections = true;
                }
                // The list is swapped in whole rather than edited in place, so a Paint running at
                // the same time iterates either the old list or the new one and never a half-built
                // one.
                LineInfoList = LineInfoListTemp;

                RefreshBackgroundPictureBox();
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView DrawAllNetworkConnections " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DrawAllNetworkConnections" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        
        /// <summary>
        /// Draws the chain from one device up to the USB-connected coordinator, replacing any
        /// overlay.
        /// </summary>
        public void DrawPath(DataNetDevice DataNetDeviceInfo)
        {
            try
            {
                // Drawing a single path always leaves show-all mode and saves that choice to
                // settings.
                SettingsFile.DataNetSettings.ShowNetworkPaths = ShowAllNetworkConnections = false;
                // Show-all was just cleared, so the complete chain is built rather than only the
                // first hop.
                List<LineInformation> LineInfoListTemp = CreateLineInfoList(DataNetDeviceInfo);
                if (LineInfoListTemp != null)
                {
                    LineInfoList = LineInfoListTemp;
                    // Here DrawDevicesPath is the device passed in, because CreateLineInfoList has
                    // just set it for any non-null, non-coordinator device.
                    DrawDevicesPath.ShowPath = true;
                    RefreshBackgroundPictureBox();
                }
                else
                {
                    LineInfoList = new List<LineInformation>();
                    // A null result covers an offline device, or no USB coordinator or an offline
                    // one; the overlay is then cleared and the flag reset.
                    DrawDevicesPath.ShowPath = false;
                    RefreshBackgroundPictureBox();
                }
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView DrawPath " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DrawPath" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Collects the parent chain of a device and turns it into line segments. It returns null
        /// for a null device, a coordinator or an offline device.
        /// </summary>
        public List<LineInformation> CreateLineInfoList(DataNetDevice DataNetDeviceInfo)
        {
            try
            {
                if (DataNetDeviceInfo == null)
                {
                    return null;
                }

                // A coordinator has no path upward, so it yields null rather than an empty list.
                if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.Coordinator)
                {
                    return null;
                }

                // The previously drawn device's ShowPath is cleared first, so only one device at a
                // time reports its path as shown. DrawDevicesPath is then retargeted even if the
                // device turns out to be offline below.
                if (DrawDevicesPath != null && DrawDevicesPath != DataNetDeviceInfo)
                {
                   DrawDevicesPath.ShowPath = false;
                }
                DrawDevicesPath = DataNetDeviceInfo;

                if (DataNetDeviceInfo.Offline)
                {
                    return null;
                }

                List<DataNetDevice> HopDataNetDeviceInfoList = new List<DataNetDevice>();

                DataNetDevice TempDataNetDeviceInfo;
                // The list starts at the parent. The device itself is the start point of the first
                // segment, not an entry in the list.
                TempDataNetDeviceInfo = DataNetDeviceInfo.ParentDataNetDeviceInfo;

                // The walk up ParentDataNetDeviceInfo is capped at 11 parents. A parent cycle in
                // the network data would otherwise loop forever. The partial list collected so far
                // is still drawn.
                int count = 0;
                while (TempDataNetDeviceInfo != null)
                {
                    HopDataNetDeviceInfoList.Add(TempDataNetDeviceInfo);
                    TempDataNetDeviceInfo = TempDataNetDeviceInfo.ParentDataNetDeviceInfo;
                    count++;
                    // count reaches 11 right after the eleventh parent is added, which is when the
                    // loop returns. A device with three ancestors ends normally with three
                    // entries.
                    if (count > 10)
                    {
                        //"Endless loop"
                        return CreateLineInfoListFromHopDataNetDeviceInfoList(HopDataNetDeviceInfoList);
                    }
                }
                return CreateLineInfoListFromHopDataNetDeviceInfoList(HopDataNetDeviceInfoList);
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView CreateLineInfoList " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView CreateLineInfoList" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a hop list into arrows. Each segment runs from the previous point to the next hop,
        /// starting at DrawDevicesPath.
        /// </summary>
        private List<LineInformation> CreateLineInfoListFromHopDataNetDeviceInfoList(List<DataNetDevice> HopDataNetDeviceInfoList)
        {
            try
            {
                // DrawDevicesPath must already point at the device whose chain is being drawn.
                // CreateLineInfoList sets it just before calling here, so this method depends on
                // that order.
                DataNetDevice DataNetDeviceInfo = DrawDevicesPath;
                //add path to coordinator in both ways
                if (DataNetDeviceInfo.MyCoordinator == null || DataNetDeviceInfo.MyCoordinator.USBConnectedDeviceInfo == null || DataNetDeviceInfo.MyCoordinator.USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.Coordinator || DataNetDeviceInfo.MyCoordinator.USBConnectedDeviceInfo.Offline)
                {
                    return null; //no USB or USB not online
                }
                // The USB-connected coordinator is appended last, so every chain ends at the
                // coordinator actually attached to this PC. With no such coordinator online, no
                // path is produced at all (null).
                HopDataNetDeviceInfoList.Add(DataNetDeviceInfo.MyCoordinator.USBConnectedDeviceInfo);
            
                List<LineInformation> LineInfoListTemp = new List<LineInformation>();
                Point p1, p2;
                Size sz1, sz2;

                // A start device without a box gives an empty list, not null.
                if (DataNetDeviceInfo.DeviceIconBox != null)
                {
                    foreach (DataNetDevice HopDataNetDeviceInfo in HopDataNetDeviceInfoList)
                    {
                        // Hops without a box are skipped, and the next segment then starts from
                        // the last hop that had one.
                        if (HopDataNetDeviceInfo != null && HopDataNetDeviceInfo.DeviceIconBox != null)
                        {
                            p1 = DataNetDeviceInfo.DeviceIconBox.Location;
                            sz1 = DataNetDeviceInfo.DeviceIconBox.Size;

                            p2 = HopDataNetDeviceInfo.DeviceIconBox.Location;
                            sz2 = HopDataNetDeviceInfo.DeviceIconBox.Size;

                            System.Drawing.Pen PenTemp;
                            // The colour comes from the segment's start device, which changes each
                            // step. It is gray without status or when offline, otherwise green,
                            // yellow or red by reception level.
                            if (!DataNetDeviceInfo.ReceivedStatus || DataNetDeviceInfo.Offline)
                            {
                                PenTemp = new Pen(Color.Gray, 4);
                            }
                            else
                            {
                                if (DataNetDeviceInfo.ReceptionLevel == ReceptionLevels.High)
                                {
                                    PenTemp = new Pen(Color.Green, 4);
                                }
                                else if (DataNetDeviceInfo.ReceptionLevel == ReceptionLevels.Medium)
                                {
                                    PenTemp = new Pen(Color.Yellow, 4);
                                }
                                else
                                {
                                    PenTemp = new Pen(Color.Red, 4);
                                }
                            }

                            // Horizontal anchoring: if the two icons overlap in X, both line ends
                            // use the icons' horizontal centres. Otherwise the line leaves from
                            // the facing edges, the right edge of whichever icon is further left.
                            // For example, icons at X=10 and X=100, each 32 wide, do not overlap,
                            // so p1.X becomes 42 and p2.X stays 100.
                            if ((p1.X >= p2.X && p1.X <= p2.X + sz2.Width) || (p1.X + sz1.Width >= p2.X && p1.X + sz1.Width <= p2.X + sz2.Width))
                            {
                                p1.X += sz1.Width / 2;
                                p2.X += sz2.Width / 2;
                            }
                            else
                            {
                                if (p1.X < p2.X)
                                {
                                    p1.X += sz1.Width;
                                }
                                else
                                {
                                    p2.X += sz2.Width;
                                }
                            }

                            // Same rule vertically: with overlapping Y ranges both ends go to the
                            // vertical centres. Otherwise the lower edge of the upper icon is
                            // used, so the arrow meets the facing sides.
                            if ((p1.Y >= p2.Y && p1.Y <= p2.Y + sz2.Height) || (p1.Y + sz1.Height >= p2.Y && p1.Y + sz1.Height <= p2.Y + sz2.Height))
                            {
                                // For example, icons at Y=50 and Y=60, each 32 high, overlap, so
                                // both ends move to their centres, 66 and 76.
                                p1.Y += sz1.Height / 2;
                                p2.Y += sz2.Height / 2;

                            }
                            else
                            {
                                if (p1.Y < p2.Y)
                                {
                                    p1.Y += sz1.Height;
                                }
                                else
                                {
                                    p2.Y += sz2.Height;
                                }
                            }

                            PenTemp.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                            PenTemp.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                            // Each segment keeps its own pen, which every later paint uses.
                            LineInfoListTemp.Add(new LineInformation(p1, p2, PenTemp));

                            // The next segment starts from the hop just drawn to. The list
                            // therefore becomes a chain: device, parent, grandparent, and so on up
                            // to the USB-connected coordinator.
                            DataNetDeviceInfo = HopDataNetDeviceInfo;

                            // In show-all mode each device contributes only its first hop, to its
                            // immediate parent. Adding every device's single hop still draws the
                            // whole tree, with no repeated long chains.
                            if (ShowAllNetworkConnections)
                            {
                                return LineInfoListTemp;
                            }
                        }
                    }
                }
                return LineInfoListTemp;
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView CreateLineInfoListFromHopDataNetDeviceInfoList " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView CreateLineInfoListFromHopDataNetDeviceInfoList" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
            // Reached only after an exception.
            return null;
        }



        /// <summary>
        /// Draws one black 4 px line with arrow caps on both ends onto a paint surface.
        /// </summary>
        private void DrawLine(System.Drawing.Point p1, System.Drawing.Point p2, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                System.Drawing.Pen PenTemp = new System.Drawing.Pen(System.Drawing.Color.FromArgb(255, 0, 0, 0), 4);
                PenTemp.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                PenTemp.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                e.Graphics.DrawLine(PenTemp, p1, p2);
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView DrawLine " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView DrawLine" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }

        }

        private void RefreshBackgroundPictureBox()
        {
            try
            {
                // InvokeRequired required compares the thread ID of the
                // calling thread to the thread ID of the creating thread.
                // If these threads are different, it returns true.
                if (this.BackgroundpictureBox.InvokeRequired)
                {
                    RefreshBackgroundPictureBoxCallback d = new RefreshBackgroundPictureBoxCallback(this.RefreshBackgroundPictureBox);
                    // Invoke goes through the form's thread, which is the thread that owns the
                    // picture box as well.
                    this.Invoke(d);
                }
                else
                {
                    // Refresh paints right away instead of waiting as Invalidate would, so the
                    // Paint handler runs with the new LineInfoList.
                    BackgroundpictureBox.Refresh();
                }
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView RefreshBackgroundPictureBox " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView RefreshBackgroundPictureBox" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void BackgroundpictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // Lines are drawn on every paint of the picture box, so they survive resizes and
                // overlapping windows until the list is replaced.
                foreach (LineInformation line in LineInfoList)
                {
                    // Each segment is drawn with the pen stored in it.
                    e.Graphics.DrawLine(line.pen, line.p1, line.p2);
                }
            }
            catch (Exception err)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.WriteToLog("ERROR MapView BackgroundpictureBox_Paint " + "\n" + err.Message + "\n");
                    System.Windows.Forms.MessageBox.Show("ERROR MapView BackgroundpictureBox_Paint" + "\n" + err.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Adds the custom debug submenu to the logger and repeater menus, in production mode only.
        /// </summary>
        public void UpdateDebugMenu()
        {
            if (!SettingsFile.BaseSettings.ProductionMode)
                return;

            UpdateDebugMenu(LoggerContextMenuStrip);
            UpdateDebugMenu(RepeaterContextMenuStrip);
        }

        /// <summary>
        /// Rebuilds the custom debug submenu of one menu, with one item per configured debug button
        /// under a single root.
        /// </summary>
        public void UpdateDebugMenu(ContextMenuStrip myContextMenuStrip)
        {
            // The button definitions come from the debug buttons file in settings.
            var debugButtonInfoList = SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList;

            // Runs backwards so RemoveAt does not shift items not yet visited. This removes every
            // earlier "Custom Debug Menus" root, so repeated calls do not stack copies.
            for (int i = myContextMenuStrip.Items.Count - 1; i >= 0; i--)
            {
                
                if (myContextMenuStrip.Items[i].Text == "Custom Debug Menus")
                {
                    myContextMenuStrip.Items.RemoveAt(i);
                }
            }

            // The list is replaced, so this field no longer refers to items built for an earlier
            // menu.
            DebugButtonsList = new List<ToolStripMenuItem>();

            foreach (var debugButtonInfo in debugButtonInfoList)
            {
                ToolStripMenuItem CurrentDebugMenuItem = new ToolStripMenuItem(debugButtonInfo.Name);
                // All items share one handler, which finds the button by the item's text.
                CurrentDebugMenuItem.Click += new EventHandler(DebugMenuItem_Click);
                DebugButtonsList.Add(CurrentDebugMenuItem);
            }

            ToolStripMenuItem root = new ToolStripMenuItem("Custom Debug Menus", null, DebugButtonsList.ToArray());
            // The root is appended after the designer items.
            myContextMenuStrip.Items.Add(root);
        }

        private void DebugMenuItem_Click(object sender, EventArgs e)
        {
            // Debug commands run only in production mode, even if the menu was built earlier.
            if (!SettingsFile.BaseSettings.ProductionMode)
                return;
                      
            ToolStripMenuItem SelectedMenuItem = (ToolStripMenuItem)sender;

            // Items are matched back to their button definition by display name. With duplicate
            // names the first definition wins, and a definition removed since the menu was built
            // shows a message.
            DebugButtonInformation debugButtonInfo = SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList.Find(delegate(DebugButtonInformation CurrentDebugButtonInfo)
            {
                return CurrentDebugButtonInfo.Name == SelectedMenuItem.Text;
            });

            if (debugButtonInfo == null)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG482"), SettingsFile.BaseSettings.ProductName);
                return;
            }
            if (ContextMenuOnDeviceInfo != null)
            {
                // The button's OPCode and parameter string go to the device the menu was opened
                // on.
                ContextMenuOnDeviceInfo.DebugCommand(debugButtonInfo.OPCode, debugButtonInfo.ParametersString);
            }
        }


        public void UpdateLogFileMenu(ContextMenuStrip myContextMenuStrip)
        {
           
            // Removes every earlier "Debug/LogFile" root before adding a fresh one, so the list
            // mirrors LogFileFormList each time the map menu opens with debug messages enabled.
            for (int i = myContextMenuStrip.Items.Count - 1; i >= 0; i--)
            {

                if (myContextMenuStrip.Items[i].Text == "Debug/LogFile")
                {
                    myContextMenuStrip.Items.RemoveAt(i);
                }
            }

            // This reuses DebugButtonsList, the same field UpdateDebugMenu fills, so after this
            // call the field holds log-file items, not debug buttons.
            DebugButtonsList = new List<ToolStripMenuItem>();

            // One item per open log form, in LogFileFormList order.
            foreach (LogFileForm LogForm in IxtaVex.LogFileForm.LogFileFormList)
            {
                // The item text is the log form's LogIDstring, which the click handler matches on.
                ToolStripMenuItem CurrentDebugMenuItem = new ToolStripMenuItem(LogForm.LogIDstring);
                CurrentDebugMenuItem.Click +=new EventHandler(LogFileMenuItem_Click);
                DebugButtonsList.Add(CurrentDebugMenuItem);
            }

            ToolStripMenuItem root = new ToolStripMenuItem("Debug/LogFile", null, DebugButtonsList.ToArray());
            myContextMenuStrip.Items.Add(root);
        }
                
        private void LogFileMenuItem_Click(object sender, EventArgs e)
        {
            // Log forms open only while debug messages are on.
            if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                return;

            ToolStripMenuItem SelectedMenuItem = (ToolStripMenuItem)sender;

            IxtaVex.LogFileForm LogFormToStart = LogFileForm.LogFileFormList.Find(delegate(IxtaVex.LogFileForm CurrentLogFileForm)
            {
                // The log form is found by its LogIDstring matching the item text. The first match
                // wins.
                return CurrentLogFileForm.LogIDstring == SelectedMenuItem.Text;
            });

            if (LogFormToStart != null)
            {
                LogFormToStart.MakeLogFormVisible(true);
            }            
        }

        /// <summary>
        /// Hidden from the designer and IntelliSense. It forwards to the settings logger that most
        /// catches here write to.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void WriteToLog(string str)
        {
            DataNetR3.SettingsFile.DataNetSettings.WriteToLog(str);
        }

        private void setReferenceDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These template items act on ContextMenuOnDeviceInfo with no null check, so they rely
            // on an opening handler having resolved a device.
            ContextMenuOnDeviceInfo.ToggleReferenceDevice();
        }


        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;

            // The message from the readiness check is shown whether or not tests ran, so it
            // explains a refusal as well as reporting success.
            if (ContextMenuOnDeviceInfo.IsReadyToRunTest(out str))
                ContextMenuOnDeviceInfo.RunTests();

            if (str != null)
                MessageBox.Show(str);
        }

        private void debugModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContextMenuOnDeviceInfo.SetDebugMode();
        }

        private void MarkTimeStampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContextMenuOnDeviceInfo.MarkTimeStamp();
        }

        private void openSALogFile(string fileName, DebugView testFileWnd)
        {
            System.IO.TextReader str = new StreamReader(fileName);
            string Line;
            // Only lines containing "SOUTH AFRICA" are copied to the view. The reader is not
            // closed here.
            while ((Line = str.ReadLine()) != null)
            {
                if (Line.Contains("SOUTH AFRICA"))
                    testFileWnd.WriteLine(Line, false, true); 
                    
            }
             
        }

        /// <summary>
        /// The test results item is shown only in production mode; this runs on Load, after the
        /// constructor.
        /// </summary>
        private void MapView_Load(object sender, EventArgs e)
        {
            loadTestResultsMenuItem.Visible = SettingsFile.BaseSettings.ProductionMode;
        }

        /// <summary>
        /// Disposes the designer container, which owns the image list and the four context menus,
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup that creates the menus and their items, gives most items a Tag string,
        /// which travels with the item into SetCapabilities, and wires the handlers. SToolTip is
        /// added to Controls before BackgroundpictureBox, so it starts at index 0 in front and the
        /// picture box at index 1. Device boxes inserted later at index 1 therefore sit between
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapView));
            this.myOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.DeviceStatesImageList = new System.Windows.Forms.ImageList(this.components);
            this.LoggerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DisplayDataLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadDataLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelDownloadLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetAlarmLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CallDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalibrationLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalibrateLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveCalibrationLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadCalibrationLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetCalibrationLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateFirmwareLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelFirmwareUpdateLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LeaveNetworkLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetupLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TemplateSetupLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDeviceConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launchSetupWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resendSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setReferenceDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RunLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkTimeStampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowPathLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DebugStatusLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SignalTestDataLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnableRepeaterModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetDeviceLoggerStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TurnOffLoggertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadMaintenanceLogLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TransmissionLevelTestLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearCommunicationCountersLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CoolTrakModemSettingsLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResistorValueToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.MapViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DebugModeMapViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowStrikeMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadWallpaperMapViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetWallpaperMapViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayDeviceNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTestResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BackgroundpictureBox = new System.Windows.Forms.PictureBox();
            this.CoordinatorContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetupCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateFirmwareCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelFirmwareUpdateReceiverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LockNetworkCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FormNewNetworkCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowNetworkConnectionsCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SendClockCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetExternalAlarmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearExternalAlarmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogFileCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RepeaterContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetupRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BeepRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LeaveNetworkRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateFirmwareRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelFirmwareUpdateRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowPathRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SignalTestRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DebugStatusRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TurnOffRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadMaintenanceLogRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TransmissionLevelTestRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SToolTip = new IxtaVex.Controls.SimpleToolTip();
            this.LoggerContextMenuStrip.SuspendLayout();
            this.MapViewContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundpictureBox)).BeginInit();
            this.CoordinatorContextMenuStrip.SuspendLayout();
            this.RepeaterContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // DeviceStatesImageList
            // 
            this.DeviceStatesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DeviceStatesImageList.ImageStream")));
            this.DeviceStatesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.DeviceStatesImageList.Images.SetKeyName(0, "Battery3.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(1, "Alarm3.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(2, "Gray1.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(3, "Green3.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(4, "Alarm1.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(5, "Alarm2.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(6, "Battery1.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(7, "Battery2.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(8, "Green1.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(9, "Green2.bmp");
            this.DeviceStatesImageList.Images.SetKeyName(10, "Coordinator.bmp");
            // 
            // LoggerContextMenuStrip
            // 
            this.LoggerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisplayDataLoggerToolStripMenuItem,
            this.DownloadDataLoggerToolStripMenuItem,
            this.CancelDownloadLoggerToolStripMenuItem,
            this.ResetAlarmLoggerToolStripMenuItem,
            this.CallDeviceToolStripMenuItem,
            this.CalibrationLoggerToolStripMenuItem,
            this.UpdateFirmwareLoggerToolStripMenuItem,
            this.CancelFirmwareUpdateLoggerToolStripMenuItem,
            this.LeaveNetworkLoggerToolStripMenuItem,
            this.SetupLoggerToolStripMenuItem,
            this.toolStripMenuItem1,
            this.TemplateSetupLoggerToolStripMenuItem,
            this.StopLoggerToolStripMenuItem,
            this.RunLoggerToolStripMenuItem,
            this.RemoveLoggerToolStripMenuItem,
            this.MarkTimeStampToolStripMenuItem,
            this.ShowPathLoggerToolStripMenuItem,
            this.DebugStatusLoggerToolStripMenuItem,
            this.SignalTestDataLoggerToolStripMenuItem,
            this.EnableRepeaterModeToolStripMenuItem,
            this.ResetDeviceLoggerStripMenuItem,
            this.TurnOffLoggertToolStripMenuItem,
            this.DownloadMaintenanceLogLoggerToolStripMenuItem,
            this.TransmissionLevelTestLoggerToolStripMenuItem,
            this.ClearCommunicationCountersLoggerToolStripMenuItem,
            this.CoolTrakModemSettingsLoggerToolStripMenuItem,
            this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem});
            this.LoggerContextMenuStrip.Name = "DeviceIconContextMenuStrip";
            resources.ApplyResources(this.LoggerContextMenuStrip, "LoggerContextMenuStrip");
            this.LoggerContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.LoggerContextMenuStrip_Opening);
            // 
            // DisplayDataLoggerToolStripMenuItem
            // 
            this.DisplayDataLoggerToolStripMenuItem.Name = "DisplayDataLoggerToolStripMenuItem";
            resources.ApplyResources(this.DisplayDataLoggerToolStripMenuItem, "DisplayDataLoggerToolStripMenuItem");
            this.DisplayDataLoggerToolStripMenuItem.Tag = "ShowOnGraph";
            this.DisplayDataLoggerToolStripMenuItem.Click += new System.EventHandler(this.DisplayDataLoggerToolStripMenuItem_Click);
            // 
            // DownloadDataLoggerToolStripMenuItem
            // 
            this.DownloadDataLoggerToolStripMenuItem.Name = "DownloadDataLoggerToolStripMenuItem";
            resources.ApplyResources(this.DownloadDataLoggerToolStripMenuItem, "DownloadDataLoggerToolStripMenuItem");
            this.DownloadDataLoggerToolStripMenuItem.Tag = "Download";
            this.DownloadDataLoggerToolStripMenuItem.Click += new System.EventHandler(this.DownloadDataLoggerToolStripMenuItem_Click);
            // 
            // CancelDownloadLoggerToolStripMenuItem
            // 
            this.CancelDownloadLoggerToolStripMenuItem.Name = "CancelDownloadLoggerToolStripMenuItem";
            resources.ApplyResources(this.CancelDownloadLoggerToolStripMenuItem, "CancelDownloadLoggerToolStripMenuItem");
            this.CancelDownloadLoggerToolStripMenuItem.Tag = "CancelDownload";
            this.CancelDownloadLoggerToolStripMenuItem.Click += new System.EventHandler(this.CancelDownloadLoggerToolStripMenuItem_Click);
            // 
            // ResetAlarmLoggerToolStripMenuItem
            // 
            this.ResetAlarmLoggerToolStripMenuItem.Name = "ResetAlarmLoggerToolStripMenuItem";
            resources.ApplyResources(this.ResetAlarmLoggerToolStripMenuItem, "ResetAlarmLoggerToolStripMenuItem");
            this.ResetAlarmLoggerToolStripMenuItem.Tag = "ResetAlarm";
            this.ResetAlarmLoggerToolStripMenuItem.Click += new System.EventHandler(this.ResetAlarmLoggerToolStripMenuItem_Click);
            // 
            // CallDeviceToolStripMenuItem
            // 
            this.CallDeviceToolStripMenuItem.Name = "CallDeviceToolStripMenuItem";
            resources.ApplyResources(this.CallDeviceToolStripMenuItem, "CallDeviceToolStripMenuItem");
            this.CallDeviceToolStripMenuItem.Tag = "IdentifyLogger";
            this.CallDeviceToolStripMenuItem.Click += new System.EventHandler(this.CallDeviceToolStripMenuItem_Click);
            // 
            // CalibrationLoggerToolStripMenuItem
            // 
            this.CalibrationLoggerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CalibrateLoggerToolStripMenuItem,
            this.SaveCalibrationLoggerToolStripMenuItem,
            this.LoadCalibrationLoggerToolStripMenuItem,
            this.ResetCalibrationLoggerToolStripMenuItem,
            this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem,
            this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem});
            this.CalibrationLoggerToolStripMenuItem.Name = "CalibrationLoggerToolStripMenuItem";
            resources.ApplyResources(this.CalibrationLoggerToolStripMenuItem, "CalibrationLoggerToolStripMenuItem");
            this.CalibrationLoggerToolStripMenuItem.Tag = "Calibrate";
            // 
            // CalibrateLoggerToolStripMenuItem
            // 
            this.CalibrateLoggerToolStripMenuItem.Name = "CalibrateLoggerToolStripMenuItem";
            resources.ApplyResources(this.CalibrateLoggerToolStripMenuItem, "CalibrateLoggerToolStripMenuItem");
            this.CalibrateLoggerToolStripMenuItem.Click += new System.EventHandler(this.CalibrateLoggerToolStripMenuItem_Click);
            // 
            // SaveCalibrationLoggerToolStripMenuItem
            // 
            this.SaveCalibrationLoggerToolStripMenuItem.Name = "SaveCalibrationLoggerToolStripMenuItem";
            resources.ApplyResources(this.SaveCalibrationLoggerToolStripMenuItem, "SaveCalibrationLoggerToolStripMenuItem");
            this.SaveCalibrationLoggerToolStripMenuItem.Tag = "CalibrationSave";
            this.SaveCalibrationLoggerToolStripMenuItem.Click += new System.EventHandler(this.SaveCalibrationLoggerToolStripMenuItem_Click);
            // 
            // LoadCalibrationLoggerToolStripMenuItem
            // 
            this.LoadCalibrationLoggerToolStripMenuItem.Name = "LoadCalibrationLoggerToolStripMenuItem";
            resources.ApplyResources(this.LoadCalibrationLoggerToolStripMenuItem, "LoadCalibrationLoggerToolStripMenuItem");
            this.LoadCalibrationLoggerToolStripMenuItem.Tag = "CalibrationLoad";
            this.LoadCalibrationLoggerToolStripMenuItem.Click += new System.EventHandler(this.LoadCalibrationLoggerToolStripMenuItem_Click);
            // 
            // ResetCalibrationLoggerToolStripMenuItem
            // 
            this.ResetCalibrationLoggerToolStripMenuItem.Name = "ResetCalibrationLoggerToolStripMenuItem";
            resources.ApplyResources(this.ResetCalibrationLoggerToolStripMenuItem, "ResetCalibrationLoggerToolStripMenuItem");
            this.ResetCalibrationLoggerToolStripMenuItem.Tag = "ResetCalibration";
            this.ResetCalibrationLoggerToolStripMenuItem.Click += new System.EventHandler(this.ResetCalibrationLoggerToolStripMenuItem_Click);
            // 
            // RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem
            // 
            this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem.Name = "RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem";
            resources.ApplyResources(this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem, "RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem");
            this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem.Tag = "RestoreOriginalFactoryCalibration";
            this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem.Click += new System.EventHandler(this.RestoreFactoryDefaultCalibrationLoggerToolStripMenuItem_Click);
            // 
            // SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem
            // 
            this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem.Name = "SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem";
            resources.ApplyResources(this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem, "SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem");
            this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem.Tag = "UpdateDefaultCalibration";
            this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem.Click += new System.EventHandler(this.SaveCalibrationDataAsFactoryDefaultLoggerToolStripMenuItem_Click);
            // 
            // UpdateFirmwareLoggerToolStripMenuItem
            // 
            this.UpdateFirmwareLoggerToolStripMenuItem.Name = "UpdateFirmwareLoggerToolStripMenuItem";
            resources.ApplyResources(this.UpdateFirmwareLoggerToolStripMenuItem, "UpdateFirmwareLoggerToolStripMenuItem");
            this.UpdateFirmwareLoggerToolStripMenuItem.Tag = "UpdateFirmware";
            this.UpdateFirmwareLoggerToolStripMenuItem.Click += new System.EventHandler(this.UpdateFirmwareLoggerToolStripMenuItem_Click);
            // 
            // CancelFirmwareUpdateLoggerToolStripMenuItem
            // 
            this.CancelFirmwareUpdateLoggerToolStripMenuItem.Name = "CancelFirmwareUpdateLoggerToolStripMenuItem";
            resources.ApplyResources(this.CancelFirmwareUpdateLoggerToolStripMenuItem, "CancelFirmwareUpdateLoggerToolStripMenuItem");
            this.CancelFirmwareUpdateLoggerToolStripMenuItem.Tag = "CancelFirmwareUpdate";
            this.CancelFirmwareUpdateLoggerToolStripMenuItem.Click += new System.EventHandler(this.CancelFirmwareUpdateToolStripMenuItem_Click);
            // 
            // LeaveNetworkLoggerToolStripMenuItem
            // 
            this.LeaveNetworkLoggerToolStripMenuItem.Name = "LeaveNetworkLoggerToolStripMenuItem";
            resources.ApplyResources(this.LeaveNetworkLoggerToolStripMenuItem, "LeaveNetworkLoggerToolStripMenuItem");
            this.LeaveNetworkLoggerToolStripMenuItem.Tag = "RequestLeave";
            this.LeaveNetworkLoggerToolStripMenuItem.Click += new System.EventHandler(this.LeaveNetworkLoggerToolStripMenuItem_Click);
            // 
            // SetupLoggerToolStripMenuItem
            // 
            this.SetupLoggerToolStripMenuItem.Name = "SetupLoggerToolStripMenuItem";
            resources.ApplyResources(this.SetupLoggerToolStripMenuItem, "SetupLoggerToolStripMenuItem");
            this.SetupLoggerToolStripMenuItem.Tag = "GetSetup";
            this.SetupLoggerToolStripMenuItem.Click += new System.EventHandler(this.SetupLoggerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveSetupToolStripMenuItem,
            this.loadSetupToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Tag = "SetupFile";
            // 
            // saveSetupToolStripMenuItem
            // 
            this.saveSetupToolStripMenuItem.Name = "saveSetupToolStripMenuItem";
            resources.ApplyResources(this.saveSetupToolStripMenuItem, "saveSetupToolStripMenuItem");
            this.saveSetupToolStripMenuItem.Click += new System.EventHandler(this.SaveDeviceConfigurationLoggerToolStripMenuItem_Click);
            // 
            // loadSetupToolStripMenuItem
            // 
            this.loadSetupToolStripMenuItem.Name = "loadSetupToolStripMenuItem";
            resources.ApplyResources(this.loadSetupToolStripMenuItem, "loadSetupToolStripMenuItem");
            this.loadSetupToolStripMenuItem.Click += new System.EventHandler(this.LoadDeviceConfigurationLoggerToolStripMenuItem_Click);
            // 
            // TemplateSetupLoggerToolStripMenuItem
            // 
            this.TemplateSetupLoggerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveDeviceConfigurationToolStripMenuItem,
            this.launchSetupWizardToolStripMenuItem,
            this.resendSetupToolStripMenuItem,
            this.resetToolStripMenuItem,
            this.testToolStripMenuItem,
            this.setReferenceDeviceToolStripMenuItem,
            this.debugModeToolStripMenuItem});
            this.TemplateSetupLoggerToolStripMenuItem.Name = "TemplateSetupLoggerToolStripMenuItem";
            resources.ApplyResources(this.TemplateSetupLoggerToolStripMenuItem, "TemplateSetupLoggerToolStripMenuItem");
            this.TemplateSetupLoggerToolStripMenuItem.Tag = "TemplateSetup";
            // 
            // saveDeviceConfigurationToolStripMenuItem
            // 
            this.saveDeviceConfigurationToolStripMenuItem.Name = "saveDeviceConfigurationToolStripMenuItem";
            resources.ApplyResources(this.saveDeviceConfigurationToolStripMenuItem, "saveDeviceConfigurationToolStripMenuItem");
            this.saveDeviceConfigurationToolStripMenuItem.Click += new System.EventHandler(this.SaveDeviceConfigurationLoggerToolStripMenuItem_Click);
            // 
            // launchSetupWizardToolStripMenuItem
            // 
            this.launchSetupWizardToolStripMenuItem.Name = "launchSetupWizardToolStripMenuItem";
            resources.ApplyResources(this.launchSetupWizardToolStripMenuItem, "launchSetupWizardToolStripMenuItem");
            this.launchSetupWizardToolStripMenuItem.Click += new System.EventHandler(this.TemplateSetupLoggerToolStripMenuItem_Click);
            // 
            // resendSetupToolStripMenuItem
            // 
            this.resendSetupToolStripMenuItem.Name = "resendSetupToolStripMenuItem";
            resources.ApplyResources(this.resendSetupToolStripMenuItem, "resendSetupToolStripMenuItem");
            this.resendSetupToolStripMenuItem.Click += new System.EventHandler(this.ResendSetupLoggerStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            resources.ApplyResources(this.resetToolStripMenuItem, "resetToolStripMenuItem");
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.ResetDeviceLoggerStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            resources.ApplyResources(this.testToolStripMenuItem, "testToolStripMenuItem");
            this.testToolStripMenuItem.Tag = "StartTest";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // setReferenceDeviceToolStripMenuItem
            // 
            this.setReferenceDeviceToolStripMenuItem.CheckOnClick = true;
            this.setReferenceDeviceToolStripMenuItem.Name = "setReferenceDeviceToolStripMenuItem";
            resources.ApplyResources(this.setReferenceDeviceToolStripMenuItem, "setReferenceDeviceToolStripMenuItem");
            this.setReferenceDeviceToolStripMenuItem.Tag = "SetAsReferenceDevice";
            this.setReferenceDeviceToolStripMenuItem.Click += new System.EventHandler(this.setReferenceDeviceToolStripMenuItem_Click);
            // 
            // debugModeToolStripMenuItem
            // 
            this.debugModeToolStripMenuItem.Name = "debugModeToolStripMenuItem";
            resources.ApplyResources(this.debugModeToolStripMenuItem, "debugModeToolStripMenuItem");
            this.debugModeToolStripMenuItem.Tag = "Debug";
            this.debugModeToolStripMenuItem.Click += new System.EventHandler(this.debugModeToolStripMenuItem_Click);
            // 
            // StopLoggerToolStripMenuItem
            // 
            this.StopLoggerToolStripMenuItem.Name = "StopLoggerToolStripMenuItem";
            resources.ApplyResources(this.StopLoggerToolStripMenuItem, "StopLoggerToolStripMenuItem");
            this.StopLoggerToolStripMenuItem.Tag = "Stop";
            this.StopLoggerToolStripMenuItem.Click += new System.EventHandler(this.StopLoggerToolStripMenuItem_Click);
            // 
            // RunLoggerToolStripMenuItem
            // 
            this.RunLoggerToolStripMenuItem.Name = "RunLoggerToolStripMenuItem";
            resources.ApplyResources(this.RunLoggerToolStripMenuItem, "RunLoggerToolStripMenuItem");
            this.RunLoggerToolStripMenuItem.Tag = "Run";
            this.RunLoggerToolStripMenuItem.Click += new System.EventHandler(this.RunLoggerToolStripMenuItem_Click);
            // 
            // RemoveLoggerToolStripMenuItem
            // 
            this.RemoveLoggerToolStripMenuItem.Name = "RemoveLoggerToolStripMenuItem";
            resources.ApplyResources(this.RemoveLoggerToolStripMenuItem, "RemoveLoggerToolStripMenuItem");
            this.RemoveLoggerToolStripMenuItem.Tag = "RemoveDevice";
            this.RemoveLoggerToolStripMenuItem.Click += new System.EventHandler(this.RemoveLoggerToolStripMenuItem_Click);
            // 
            // MarkTimeStampToolStripMenuItem
            // 
            this.MarkTimeStampToolStripMenuItem.Name = "MarkTimeStampToolStripMenuItem";
            resources.ApplyResources(this.MarkTimeStampToolStripMenuItem, "MarkTimeStampToolStripMenuItem");
            this.MarkTimeStampToolStripMenuItem.Tag = "MarkTimeStamp";
            this.MarkTimeStampToolStripMenuItem.Click += new System.EventHandler(this.MarkTimeStampToolStripMenuItem_Click);
            // 
            // ShowPathLoggerToolStripMenuItem
            // 
            this.ShowPathLoggerToolStripMenuItem.Name = "ShowPathLoggerToolStripMenuItem";
            resources.ApplyResources(this.ShowPathLoggerToolStripMenuItem, "ShowPathLoggerToolStripMenuItem");
            this.ShowPathLoggerToolStripMenuItem.Tag = "DisplayPath";
            this.ShowPathLoggerToolStripMenuItem.Click += new System.EventHandler(this.ShowPathLoggerToolStripMenuItem_Click);
            // 
            // DebugStatusLoggerToolStripMenuItem
            // 
            this.DebugStatusLoggerToolStripMenuItem.Name = "DebugStatusLoggerToolStripMenuItem";
            resources.ApplyResources(this.DebugStatusLoggerToolStripMenuItem, "DebugStatusLoggerToolStripMenuItem");
            this.DebugStatusLoggerToolStripMenuItem.Tag = "DebugStatus";
            this.DebugStatusLoggerToolStripMenuItem.Click += new System.EventHandler(this.DebugStatusLoggerToolStripMenuItem_Click);
            // 
            // SignalTestDataLoggerToolStripMenuItem
            // 
            this.SignalTestDataLoggerToolStripMenuItem.Name = "SignalTestDataLoggerToolStripMenuItem";
            resources.ApplyResources(this.SignalTestDataLoggerToolStripMenuItem, "SignalTestDataLoggerToolStripMenuItem");
            this.SignalTestDataLoggerToolStripMenuItem.Tag = "SignalTest";
            this.SignalTestDataLoggerToolStripMenuItem.Click += new System.EventHandler(this.SignalTestDataLoggerToolStripMenuItem_Click);
            // 
            // EnableRepeaterModeToolStripMenuItem
            // 
            this.EnableRepeaterModeToolStripMenuItem.Name = "EnableRepeaterModeToolStripMenuItem";
            resources.ApplyResources(this.EnableRepeaterModeToolStripMenuItem, "EnableRepeaterModeToolStripMenuItem");
            this.EnableRepeaterModeToolStripMenuItem.Tag = "ToggleLoggerRepeaterMode";
            this.EnableRepeaterModeToolStripMenuItem.Click += new System.EventHandler(this.EnableRepeaterModeToolStripMenuItem_Click);
            // 
            // ResetDeviceLoggerStripMenuItem
            // 
            this.ResetDeviceLoggerStripMenuItem.Name = "ResetDeviceLoggerStripMenuItem";
            resources.ApplyResources(this.ResetDeviceLoggerStripMenuItem, "ResetDeviceLoggerStripMenuItem");
            this.ResetDeviceLoggerStripMenuItem.Tag = "Reset";
            this.ResetDeviceLoggerStripMenuItem.Click += new System.EventHandler(this.ResetDeviceLoggerStripMenuItem_Click);
            // 
            // TurnOffLoggertToolStripMenuItem
            // 
            this.TurnOffLoggertToolStripMenuItem.Name = "TurnOffLoggertToolStripMenuItem";
            resources.ApplyResources(this.TurnOffLoggertToolStripMenuItem, "TurnOffLoggertToolStripMenuItem");
            this.TurnOffLoggertToolStripMenuItem.Tag = "TurnOff";
            this.TurnOffLoggertToolStripMenuItem.Click += new System.EventHandler(this.TurnOffLoggertToolStripMenuItem_Click);
            // 
            // DownloadMaintenanceLogLoggerToolStripMenuItem
            // 
            this.DownloadMaintenanceLogLoggerToolStripMenuItem.Name = "DownloadMaintenanceLogLoggerToolStripMenuItem";
            resources.ApplyResources(this.DownloadMaintenanceLogLoggerToolStripMenuItem, "DownloadMaintenanceLogLoggerToolStripMenuItem");
            this.DownloadMaintenanceLogLoggerToolStripMenuItem.Tag = "DownloadMaintenanceLog";
            this.DownloadMaintenanceLogLoggerToolStripMenuItem.Click += new System.EventHandler(this.DownloadMaintenanceLogLoggerToolStripMenuItem_Click);
            // 
            // TransmissionLevelTestLoggerToolStripMenuItem
            // 
            this.TransmissionLevelTestLoggerToolStripMenuItem.Name = "TransmissionLevelTestLoggerToolStripMenuItem";
            resources.ApplyResources(this.TransmissionLevelTestLoggerToolStripMenuItem, "TransmissionLevelTestLoggerToolStripMenuItem");
            this.TransmissionLevelTestLoggerToolStripMenuItem.Tag = "DNR900TransmissionLevelTest";
            this.TransmissionLevelTestLoggerToolStripMenuItem.Click += new System.EventHandler(this.TransmissionLevelTestLoggerToolStripMenuItem_Click);
            // 
            // ClearCommunicationCountersLoggerToolStripMenuItem
            // 
            this.ClearCommunicationCountersLoggerToolStripMenuItem.Name = "ClearCommunicationCountersLoggerToolStripMenuItem";
            resources.ApplyResources(this.ClearCommunicationCountersLoggerToolStripMenuItem, "ClearCommunicationCountersLoggerToolStripMenuItem");
            this.ClearCommunicationCountersLoggerToolStripMenuItem.Tag = "ClearCommunicationCounters";
            this.ClearCommunicationCountersLoggerToolStripMenuItem.Click += new System.EventHandler(this.ClearCommunicationCountersLoggerToolStripMenuItem_Click);
            // 
            // CoolTrakModemSettingsLoggerToolStripMenuItem
            // 
            this.CoolTrakModemSettingsLoggerToolStripMenuItem.Name = "CoolTrakModemSettingsLoggerToolStripMenuItem";
            resources.ApplyResources(this.CoolTrakModemSettingsLoggerToolStripMenuItem, "CoolTrakModemSettingsLoggerToolStripMenuItem");
            this.CoolTrakModemSettingsLoggerToolStripMenuItem.Tag = "CoolTrakModemSettings";
            this.CoolTrakModemSettingsLoggerToolStripMenuItem.Click += new System.EventHandler(this.CoolTrakModemSettingsLoggerToolStripMenuItem_Click);
            // 
            // LeaveNetworkAndTurnOffLoggerToolStripMenuItem
            // 
            this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem.Name = "LeaveNetworkAndTurnOffLoggerToolStripMenuItem";
            resources.ApplyResources(this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem, "LeaveNetworkAndTurnOffLoggerToolStripMenuItem");
            this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem.Tag = "LeaveNetworkAndTurnOff";
            this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem.Click += new System.EventHandler(this.LeaveNetworkAndTurnOffLoggerToolStripMenuItem_Click);
            // 
            // ResistorValueToolStripTextBox
            // 
            this.ResistorValueToolStripTextBox.Name = "ResistorValueToolStripTextBox";
            resources.ApplyResources(this.ResistorValueToolStripTextBox, "ResistorValueToolStripTextBox");
            // 
            // MapViewContextMenuStrip
            // 
            this.MapViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DebugModeMapViewToolStripMenuItem,
            this.ShowStrikeMessageToolStripMenuItem,
            this.LoadWallpaperMapViewToolStripMenuItem,
            this.ResetWallpaperMapViewToolStripMenuItem,
            this.DisplayDeviceNameToolStripMenuItem,
            this.loadTestResultsMenuItem});
            this.MapViewContextMenuStrip.Name = "MapViewContextMenuStrip";
            resources.ApplyResources(this.MapViewContextMenuStrip, "MapViewContextMenuStrip");
            this.MapViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.MapViewContextMenuStrip_Opening);
            // 
            // DebugModeMapViewToolStripMenuItem
            // 
            this.DebugModeMapViewToolStripMenuItem.CheckOnClick = true;
            this.DebugModeMapViewToolStripMenuItem.Name = "DebugModeMapViewToolStripMenuItem";
            resources.ApplyResources(this.DebugModeMapViewToolStripMenuItem, "DebugModeMapViewToolStripMenuItem");
            this.DebugModeMapViewToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.DebugModeMapViewToolStripMenuItem_CheckStateChanged);
            // 
            // ShowStrikeMessageToolStripMenuItem
            // 
            this.ShowStrikeMessageToolStripMenuItem.CheckOnClick = true;
            this.ShowStrikeMessageToolStripMenuItem.Name = "ShowStrikeMessageToolStripMenuItem";
            resources.ApplyResources(this.ShowStrikeMessageToolStripMenuItem, "ShowStrikeMessageToolStripMenuItem");
            // 
            // LoadWallpaperMapViewToolStripMenuItem
            // 
            this.LoadWallpaperMapViewToolStripMenuItem.Name = "LoadWallpaperMapViewToolStripMenuItem";
            resources.ApplyResources(this.LoadWallpaperMapViewToolStripMenuItem, "LoadWallpaperMapViewToolStripMenuItem");
            this.LoadWallpaperMapViewToolStripMenuItem.Click += new System.EventHandler(this.LoadWallpaperMapViewToolStripMenuItem_Click);
            // 
            // ResetWallpaperMapViewToolStripMenuItem
            // 
            this.ResetWallpaperMapViewToolStripMenuItem.Name = "ResetWallpaperMapViewToolStripMenuItem";
            resources.ApplyResources(this.ResetWallpaperMapViewToolStripMenuItem, "ResetWallpaperMapViewToolStripMenuItem");
            this.ResetWallpaperMapViewToolStripMenuItem.Click += new System.EventHandler(this.ResetWallpaperMapViewToolStripMenuItem_Click);
            // 
            // DisplayDeviceNameToolStripMenuItem
            // 
            this.DisplayDeviceNameToolStripMenuItem.Name = "DisplayDeviceNameToolStripMenuItem";
            resources.ApplyResources(this.DisplayDeviceNameToolStripMenuItem, "DisplayDeviceNameToolStripMenuItem");
            this.DisplayDeviceNameToolStripMenuItem.Click += new System.EventHandler(this.DisplayDeviceNameToolStripMenuItem_Click);
            // 
            // loadTestResultsMenuItem
            // 
            this.loadTestResultsMenuItem.Name = "loadTestResultsMenuItem";
            resources.ApplyResources(this.loadTestResultsMenuItem, "loadTestResultsMenuItem");
            // 
            // BackgroundpictureBox
            // 
            this.BackgroundpictureBox.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.BackgroundpictureBox, "BackgroundpictureBox");
            this.BackgroundpictureBox.Name = "BackgroundpictureBox";
            this.BackgroundpictureBox.TabStop = false;
            this.BackgroundpictureBox.Click += new System.EventHandler(this.BackgroundpictureBox_Click);
            this.BackgroundpictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.BackgroundpictureBox_Paint);
            this.BackgroundpictureBox.DoubleClick += new System.EventHandler(this.BackgroundpictureBox_DoubleClick);
            this.BackgroundpictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundpictureBox_MouseDown);
            this.BackgroundpictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BackgroundpictureBox_MouseMove);
            this.BackgroundpictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BackgroundpictureBox_MouseUp);
            // 
            // CoordinatorContextMenuStrip
            // 
            this.CoordinatorContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetupCoordinatorToolStripMenuItem,
            this.UpdateFirmwareCoordinatorToolStripMenuItem,
            this.CancelFirmwareUpdateReceiverToolStripMenuItem,
            this.LockNetworkCoordinatorToolStripMenuItem,
            this.FormNewNetworkCoordinatorToolStripMenuItem,
            this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem,
            this.ShowNetworkConnectionsCoordinatorToolStripMenuItem,
            this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem,
            this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem,
            this.SendClockCoordinatorToolStripMenuItem,
            this.SetExternalAlarmToolStripMenuItem,
            this.ClearExternalAlarmToolStripMenuItem,
            this.RemoveCoordinatorToolStripMenuItem,
            this.LogFileCoordinatorToolStripMenuItem});
            this.CoordinatorContextMenuStrip.Name = "CoordinatorContextMenuStrip";
            resources.ApplyResources(this.CoordinatorContextMenuStrip, "CoordinatorContextMenuStrip");
            this.CoordinatorContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.CoordinatorContextMenuStrip_Opening);
            // 
            // SetupCoordinatorToolStripMenuItem
            // 
            this.SetupCoordinatorToolStripMenuItem.Name = "SetupCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.SetupCoordinatorToolStripMenuItem, "SetupCoordinatorToolStripMenuItem");
            this.SetupCoordinatorToolStripMenuItem.Tag = "ReceiverNetworkName";
            this.SetupCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.SetupCoordinatorToolStripMenuItem_Click);
            // 
            // UpdateFirmwareCoordinatorToolStripMenuItem
            // 
            this.UpdateFirmwareCoordinatorToolStripMenuItem.Name = "UpdateFirmwareCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.UpdateFirmwareCoordinatorToolStripMenuItem, "UpdateFirmwareCoordinatorToolStripMenuItem");
            this.UpdateFirmwareCoordinatorToolStripMenuItem.Tag = "UpdateFirmware";
            this.UpdateFirmwareCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.UpdateFirmwareCoordinatorToolStripMenuItem_Click);
            // 
            // CancelFirmwareUpdateReceiverToolStripMenuItem
            // 
            this.CancelFirmwareUpdateReceiverToolStripMenuItem.Name = "CancelFirmwareUpdateReceiverToolStripMenuItem";
            resources.ApplyResources(this.CancelFirmwareUpdateReceiverToolStripMenuItem, "CancelFirmwareUpdateReceiverToolStripMenuItem");
            this.CancelFirmwareUpdateReceiverToolStripMenuItem.Tag = "CancelFirmwareUpdate";
            this.CancelFirmwareUpdateReceiverToolStripMenuItem.Click += new System.EventHandler(this.CancelFirmwareUpdateReceiverToolStripMenuItem_Click);
            // 
            // LockNetworkCoordinatorToolStripMenuItem
            // 
            this.LockNetworkCoordinatorToolStripMenuItem.Name = "LockNetworkCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.LockNetworkCoordinatorToolStripMenuItem, "LockNetworkCoordinatorToolStripMenuItem");
            this.LockNetworkCoordinatorToolStripMenuItem.Tag = "LockNetwork";
            this.LockNetworkCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.LockNetworkCoordinatorToolStripMenuItem_Click);
            // 
            // FormNewNetworkCoordinatorToolStripMenuItem
            // 
            this.FormNewNetworkCoordinatorToolStripMenuItem.Name = "FormNewNetworkCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.FormNewNetworkCoordinatorToolStripMenuItem, "FormNewNetworkCoordinatorToolStripMenuItem");
            this.FormNewNetworkCoordinatorToolStripMenuItem.Tag = "FormNewNetwork";
            this.FormNewNetworkCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.FormNewNetworkCoordinatorToolStripMenuItem_Click);
            // 
            // RefreshNetworkConnectionsCoordinatorToolStripMenuItem
            // 
            this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem.Name = "RefreshNetworkConnectionsCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem, "RefreshNetworkConnectionsCoordinatorToolStripMenuItem");
            this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem.Tag = "RequestRouteTable";
            this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.RefreshNetworkConnectionsCoordinatorToolStripMenuItem_Click);
            // 
            // ShowNetworkConnectionsCoordinatorToolStripMenuItem
            // 
            this.ShowNetworkConnectionsCoordinatorToolStripMenuItem.Name = "ShowNetworkConnectionsCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.ShowNetworkConnectionsCoordinatorToolStripMenuItem, "ShowNetworkConnectionsCoordinatorToolStripMenuItem");
            this.ShowNetworkConnectionsCoordinatorToolStripMenuItem.Tag = "ShowNetworkPaths";
            this.ShowNetworkConnectionsCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.ShowNetworkConnectionsCoordinatorToolStripMenuItem_Click);
            // 
            // MiniDataNetDeviceFilterCoordinatorToolStripMenuItem
            // 
            this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem.Name = "MiniDataNetDeviceFilterCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem, "MiniDataNetDeviceFilterCoordinatorToolStripMenuItem");
            this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem.Tag = "DataNetDeviceFilter";
            this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.MiniDataNetDeviceFilterCoordinatorToolStripMenuItem_Click);
            // 
            // ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem
            // 
            this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem.Name = "ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem, "ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem");
            this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem.Tag = "ChangeToRepeater";
            this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.ChangeDNR900ToRepeaterCoordinatorToolStripMenuItem_Click);
            // 
            // SendClockCoordinatorToolStripMenuItem
            // 
            this.SendClockCoordinatorToolStripMenuItem.Name = "SendClockCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.SendClockCoordinatorToolStripMenuItem, "SendClockCoordinatorToolStripMenuItem");
            this.SendClockCoordinatorToolStripMenuItem.Tag = "UpdateReceiversClock";
            this.SendClockCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.SendClockCoordinatorToolStripMenuItem_Click);
            // 
            // SetExternalAlarmToolStripMenuItem
            // 
            this.SetExternalAlarmToolStripMenuItem.Name = "SetExternalAlarmToolStripMenuItem";
            resources.ApplyResources(this.SetExternalAlarmToolStripMenuItem, "SetExternalAlarmToolStripMenuItem");
            this.SetExternalAlarmToolStripMenuItem.Tag = "SetExternalAlarm";
            this.SetExternalAlarmToolStripMenuItem.Click += new System.EventHandler(this.SetExternalAlarmToolStripMenuItem_Click);
            // 
            // ClearExternalAlarmToolStripMenuItem
            // 
            this.ClearExternalAlarmToolStripMenuItem.Name = "ClearExternalAlarmToolStripMenuItem";
            resources.ApplyResources(this.ClearExternalAlarmToolStripMenuItem, "ClearExternalAlarmToolStripMenuItem");
            this.ClearExternalAlarmToolStripMenuItem.Tag = "ClearExternalAlarm";
            this.ClearExternalAlarmToolStripMenuItem.Click += new System.EventHandler(this.ClearExternalAlarmToolStripMenuItem_Click);
            // 
            // RemoveCoordinatorToolStripMenuItem
            // 
            this.RemoveCoordinatorToolStripMenuItem.Name = "RemoveCoordinatorToolStripMenuItem";
            resources.ApplyResources(this.RemoveCoordinatorToolStripMenuItem, "RemoveCoordinatorToolStripMenuItem");
            this.RemoveCoordinatorToolStripMenuItem.Tag = "RemoveDevice";
            this.RemoveCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.RemoveCoordinatorToolStripMenuItem_Click);
            // 
            // LogFileCoordinatorToolStripMenuItem
            // 
            resources.ApplyResources(this.LogFileCoordinatorToolStripMenuItem, "LogFileCoordinatorToolStripMenuItem");
            this.LogFileCoordinatorToolStripMenuItem.Name = "LogFileCoordinatorToolStripMenuItem";
            this.LogFileCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.LogFileCoordinatorToolStripMenuItem_Click);
            // 
            // RepeaterContextMenuStrip
            // 
            this.RepeaterContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetupRepeaterToolStripMenuItem,
            this.BeepRepeaterToolStripMenuItem,
            this.LeaveNetworkRepeaterToolStripMenuItem,
            this.RemoveRepeaterToolStripMenuItem,
            this.UpdateFirmwareRepeaterToolStripMenuItem,
            this.CancelFirmwareUpdateRepeaterToolStripMenuItem,
            this.ShowPathRepeaterToolStripMenuItem,
            this.SignalTestRepeaterToolStripMenuItem,
            this.DebugStatusRepeaterToolStripMenuItem,
            this.ResetRepeaterToolStripMenuItem,
            this.TurnOffRepeaterToolStripMenuItem,
            this.DownloadMaintenanceLogRepeaterToolStripMenuItem,
            this.TransmissionLevelTestRepeaterToolStripMenuItem,
            this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem,
            this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem,
            this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem});
            this.RepeaterContextMenuStrip.Name = "RouterContextMenuStrip";
            resources.ApplyResources(this.RepeaterContextMenuStrip, "RepeaterContextMenuStrip");
            this.RepeaterContextMenuStrip.Tag = "UpdateFirmware";
            this.RepeaterContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.RouterContextMenuStrip_Opening);
            // 
            // SetupRepeaterToolStripMenuItem
            // 
            this.SetupRepeaterToolStripMenuItem.Name = "SetupRepeaterToolStripMenuItem";
            resources.ApplyResources(this.SetupRepeaterToolStripMenuItem, "SetupRepeaterToolStripMenuItem");
            this.SetupRepeaterToolStripMenuItem.Tag = "ViewSetup";
            this.SetupRepeaterToolStripMenuItem.Click += new System.EventHandler(this.SetupRepeaterToolStripMenuItem_Click);
            // 
            // BeepRepeaterToolStripMenuItem
            // 
            this.BeepRepeaterToolStripMenuItem.Name = "BeepRepeaterToolStripMenuItem";
            resources.ApplyResources(this.BeepRepeaterToolStripMenuItem, "BeepRepeaterToolStripMenuItem");
            this.BeepRepeaterToolStripMenuItem.Tag = "IdentifyLogger";
            this.BeepRepeaterToolStripMenuItem.Click += new System.EventHandler(this.BeepRepeaterToolStripMenuItem_Click);
            // 
            // LeaveNetworkRepeaterToolStripMenuItem
            // 
            this.LeaveNetworkRepeaterToolStripMenuItem.Name = "LeaveNetworkRepeaterToolStripMenuItem";
            resources.ApplyResources(this.LeaveNetworkRepeaterToolStripMenuItem, "LeaveNetworkRepeaterToolStripMenuItem");
            this.LeaveNetworkRepeaterToolStripMenuItem.Tag = "RequestLeave";
            this.LeaveNetworkRepeaterToolStripMenuItem.Click += new System.EventHandler(this.LeaveNetworkRepeaterToolStripMenuItem_Click);
            // 
            // RemoveRepeaterToolStripMenuItem
            // 
            this.RemoveRepeaterToolStripMenuItem.Name = "RemoveRepeaterToolStripMenuItem";
            resources.ApplyResources(this.RemoveRepeaterToolStripMenuItem, "RemoveRepeaterToolStripMenuItem");
            this.RemoveRepeaterToolStripMenuItem.Tag = "RemoveDevice";
            this.RemoveRepeaterToolStripMenuItem.Click += new System.EventHandler(this.RemoveRepeaterToolStripMenuItem_Click);
            // 
            // UpdateFirmwareRepeaterToolStripMenuItem
            // 
            this.UpdateFirmwareRepeaterToolStripMenuItem.Name = "UpdateFirmwareRepeaterToolStripMenuItem";
            resources.ApplyResources(this.UpdateFirmwareRepeaterToolStripMenuItem, "UpdateFirmwareRepeaterToolStripMenuItem");
            this.UpdateFirmwareRepeaterToolStripMenuItem.Tag = "UpdateFirmware";
            this.UpdateFirmwareRepeaterToolStripMenuItem.Click += new System.EventHandler(this.UpdateFirmwareRepeaterToolStripMenuItem_Click);
            // 
            // CancelFirmwareUpdateRepeaterToolStripMenuItem
            // 
            this.CancelFirmwareUpdateRepeaterToolStripMenuItem.Name = "CancelFirmwareUpdateRepeaterToolStripMenuItem";
            resources.ApplyResources(this.CancelFirmwareUpdateRepeaterToolStripMenuItem, "CancelFirmwareUpdateRepeaterToolStripMenuItem");
            this.CancelFirmwareUpdateRepeaterToolStripMenuItem.Tag = "CancelFirmwareUpdate";
            this.CancelFirmwareUpdateRepeaterToolStripMenuItem.Click += new System.EventHandler(this.CancelFirmwareUpdateRepeaterToolStripMenuItem_Click_1);
            // 
            // ShowPathRepeaterToolStripMenuItem
            // 
            this.ShowPathRepeaterToolStripMenuItem.Name = "ShowPathRepeaterToolStripMenuItem";
            resources.ApplyResources(this.ShowPathRepeaterToolStripMenuItem, "ShowPathRepeaterToolStripMenuItem");
            this.ShowPathRepeaterToolStripMenuItem.Tag = "DisplayPath";
            this.ShowPathRepeaterToolStripMenuItem.Click += new System.EventHandler(this.ShowPathRepeaterToolStripMenuItem_Click);
            // 
            // SignalTestRepeaterToolStripMenuItem
            // 
            this.SignalTestRepeaterToolStripMenuItem.Name = "SignalTestRepeaterToolStripMenuItem";
            resources.ApplyResources(this.SignalTestRepeaterToolStripMenuItem, "SignalTestRepeaterToolStripMenuItem");
            this.SignalTestRepeaterToolStripMenuItem.Tag = "SignalTest";
            this.SignalTestRepeaterToolStripMenuItem.Click += new System.EventHandler(this.SignalTestRepeaterToolStripMenuItem_Click);
            // 
            // DebugStatusRepeaterToolStripMenuItem
            // 
            this.DebugStatusRepeaterToolStripMenuItem.Name = "DebugStatusRepeaterToolStripMenuItem";
            resources.ApplyResources(this.DebugStatusRepeaterToolStripMenuItem, "DebugStatusRepeaterToolStripMenuItem");
            this.DebugStatusRepeaterToolStripMenuItem.Tag = "DebugStatus";
            this.DebugStatusRepeaterToolStripMenuItem.Click += new System.EventHandler(this.DebugStatusRepeaterToolStripMenuItem_Click);
            // 
            // ResetRepeaterToolStripMenuItem
            // 
            this.ResetRepeaterToolStripMenuItem.Name = "ResetRepeaterToolStripMenuItem";
            resources.ApplyResources(this.ResetRepeaterToolStripMenuItem, "ResetRepeaterToolStripMenuItem");
            this.ResetRepeaterToolStripMenuItem.Tag = "Reset";
            this.ResetRepeaterToolStripMenuItem.Click += new System.EventHandler(this.ResetRepeaterToolStripMenuItem_Click);
            // 
            // TurnOffRepeaterToolStripMenuItem
            // 
            this.TurnOffRepeaterToolStripMenuItem.Name = "TurnOffRepeaterToolStripMenuItem";
            resources.ApplyResources(this.TurnOffRepeaterToolStripMenuItem, "TurnOffRepeaterToolStripMenuItem");
            this.TurnOffRepeaterToolStripMenuItem.Tag = "TurnOff";
            this.TurnOffRepeaterToolStripMenuItem.Click += new System.EventHandler(this.TurnOffRepeaterToolStripMenuItem_Click);
            // 
            // DownloadMaintenanceLogRepeaterToolStripMenuItem
            // 
            this.DownloadMaintenanceLogRepeaterToolStripMenuItem.Name = "DownloadMaintenanceLogRepeaterToolStripMenuItem";
            resources.ApplyResources(this.DownloadMaintenanceLogRepeaterToolStripMenuItem, "DownloadMaintenanceLogRepeaterToolStripMenuItem");
            this.DownloadMaintenanceLogRepeaterToolStripMenuItem.Tag = "DownloadMaintenanceLog";
            this.DownloadMaintenanceLogRepeaterToolStripMenuItem.Click += new System.EventHandler(this.DownloadMaintenanceLogRepeaterToolStripMenuItem_Click);
            // 
            // TransmissionLevelTestRepeaterToolStripMenuItem
            // 
            this.TransmissionLevelTestRepeaterToolStripMenuItem.Name = "TransmissionLevelTestRepeaterToolStripMenuItem";
            resources.ApplyResources(this.TransmissionLevelTestRepeaterToolStripMenuItem, "TransmissionLevelTestRepeaterToolStripMenuItem");
            this.TransmissionLevelTestRepeaterToolStripMenuItem.Tag = "DNR900TransmissionLevelTest";
            this.TransmissionLevelTestRepeaterToolStripMenuItem.Click += new System.EventHandler(this.TransmissionLevelTestRepeaterToolStripMenuItem_Click);
            // 
            // ChangeDNR900ToReceiverRepeaterToolStripMenuItem
            // 
            this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem.Name = "ChangeDNR900ToReceiverRepeaterToolStripMenuItem";
            resources.ApplyResources(this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem, "ChangeDNR900ToReceiverRepeaterToolStripMenuItem");
            this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem.Tag = "ChangeToReceiver";
            this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem.Click += new System.EventHandler(this.ChangeDNR900ToReceiverRepeaterToolStripMenuItem_Click);
            // 
            // ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem
            // 
            this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem.Name = "ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem";
            resources.ApplyResources(this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem, "ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem");
            this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem.Tag = "ChangeToSubstituteReceiver";
            this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem.Click += new System.EventHandler(this.ChangeDNR900ToSubstituteReceiverRepeaterToolStripMenuItem_Click);
            // 
            // LeaveNetworkAndTurnOffRepeaterToolStripMenuItem
            // 
            this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem.Name = "LeaveNetworkAndTurnOffRepeaterToolStripMenuItem";
            resources.ApplyResources(this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem, "LeaveNetworkAndTurnOffRepeaterToolStripMenuItem");
            this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem.Tag = "LeaveNetworkAndTurnOff";
            this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem.Click += new System.EventHandler(this.LeaveNetworkAndTurnOffRepeaterToolStripMenuItem_Click);
            // 
            // SToolTip
            // 
            resources.ApplyResources(this.SToolTip, "SToolTip");
            this.SToolTip.BackColor = System.Drawing.SystemColors.Info;
            this.SToolTip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SToolTip.Name = "SToolTip";
            // 
            // MapView
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.MapViewContextMenuStrip;
            this.ControlBox = false;
            this.Controls.Add(this.SToolTip);
            this.Controls.Add(this.BackgroundpictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MapViewFormClosing);
            this.Load += new System.EventHandler(this.MapView_Load);
            this.SizeChanged += new System.EventHandler(this.MapViewSizeChanged);
            this.LoggerContextMenuStrip.ResumeLayout(false);
            this.MapViewContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundpictureBox)).EndInit();
            this.CoordinatorContextMenuStrip.ResumeLayout(false);
            this.RepeaterContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
