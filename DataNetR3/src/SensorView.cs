/*
 * Shows a borderless MDI child form that holds one tile for each active sensor of each logger,
 * laid out on a grid of fixed-size cells. Outside code calls UpdateDeviceSensors for one device,
 * or UpdateButtonsMode after changing SensorViewMode. These calls marshal to the UI thread, create
 * or drop tiles, then write each tile's text, back colour and tooltip from the latest sample.
 * Tiles raise move, mouse-down, remove, double-click, hover and leave events back into this form:
 * a drop snaps to the grid and swaps with the tile already there, and a double-click raises
 * DeviceMenuEvent. Several methods scan the shared device list in
 * SettingsFile.BaseSettings.DeviceInfoList to match a tile by reference and store its cell in the
 * logger's sensor settings, separately for full and slim mode. Most methods catch their own
 * exceptions, log them and show a message box rather than rethrow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using DataNetAPI;
using IxtaVex;
using IxtaVex.Controls;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;


namespace DataNetR3
{
    /// <summary>
    /// Designed with no border, control box or taskbar entry, and used as an MDI child: grid
    /// placement measures MdiParent.ClientSize, and UpdateDeviceSensors invokes through MdiParent.
    /// </summary>
    public class SensorView : Form
    {
        // Constants
        public static readonly int SensorButtonFullWidth = 220;
        /// <summary>
        /// Full-mode cell size is 220 x 28 pixels; slim mode keeps the same width but is only 16
        /// high, so switching modes changes the row pitch and not the column pitch.
        /// </summary>
        public static readonly int SensorButtonFullHight = 28;

        private Rectangle ViewSize;
        // Buttons
        private int SensorButtonWidth;
        /// <summary>
        /// Current grid cell size used for snapping, free-cell search and new tile size; it only
        /// changes in UpdateButtonDefaultSize, which must run after SensorViewMode is set or
        /// positions are computed with the old mode's pitch.
        /// </summary>
        private int SensorButtonHight;

        // View settings
        public SensorViewModeEnum SensorViewMode;

        /// <summary>
        /// Handlers receive the logger and sensor entry that own the double-clicked tile, together
        /// with MenuCommandEnum.LineChartSensor.
        /// </summary>
        public delegate void DeviceMenuEventHandler(object sender, DeviceMenuEventArgs e);
        /// <summary>
        /// Raised only from SensorButtonDoubleClickEvent, and only after a tile has been matched to
        /// its logger and sensor.
        /// </summary>
        public event DeviceMenuEventHandler DeviceMenuEvent;
        private string BackgroundImageName = SettingsFile.AllUsersPath + @"\SensorsViewBackgroundImage1";
        /// <summary>
        /// Slim-mode cell size, picked by UpdateButtonDefaultSize whenever SensorViewMode is not
        /// FullMode.
        /// </summary>
        private readonly int SensorButtonSlimWidth = 220;
        private readonly int SensorButtonSlimHight = 16;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Sized to the client area in the constructor and on every non-minimized resize, so the
        /// background image fills the view behind the tiles.
        /// </summary>
        protected System.Windows.Forms.PictureBox SensorsViewBackgroundPictureBox;
        /// <summary>
        /// One tooltip control shared by all tiles; it is moved and refilled for whichever tile the
        /// mouse hovers over.
        /// </summary>
        private SimpleToolTip SensorViewToolTip;

        public SensorView()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // The form starts hidden and in full mode, so the first cell size is 220 x 28.
                this.Icon = SettingsFile.BaseSettings.GetIcon();
                this.Visible = false;
                SensorViewMode = SensorViewModeEnum.FullMode;
                // The picture box is sized before the image is loaded, because CenterImage mode
                // centres the bitmap within the box's current size.
                SensorsViewBackgroundPictureBox.Size = this.ClientSize;
                LoadBackgroundImage();
                // Must follow the SensorViewMode assignment so the cell size matches the starting
                // mode before any tile is created.
                UpdateButtonDefaultSize();
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR SensorView() - " + exc.Message);
                MessageBox.Show("ERROR SensorView() - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Loads the bitmap at the path held in the software-info settings into both the form's
        /// BackgroundImage and the picture box. If the file cannot be opened, the Bitmap
        /// constructor throws, the error is logged and shown, and the previous images stay in
        /// place.
        /// </summary>
        public void LoadBackgroundImage()
        {
            try
            {

                SensorsViewBackgroundPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                this.BackgroundImage = new Bitmap(SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Background);
                if (BackgroundImage != null)
                {
                    this.SensorsViewBackgroundPictureBox.Image = BackgroundImage;
                }

            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR LoadBackgroundImage - " + exc.Message);
                MessageBox.Show("ERROR LoadBackgroundImage - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }


        /// <summary>
        /// Chooses the cell size from SensorViewMode, for example 220 x 28 in FullMode and 220 x 16
        /// otherwise; callers must re-place tiles afterwards, as UpdateButtonsMode does.
        /// </summary>
        private void UpdateButtonDefaultSize()
        {
            try
            {
                if (SensorViewMode == SensorViewModeEnum.FullMode)
                {
                    SensorButtonWidth = SensorButtonFullWidth;
                    SensorButtonHight = SensorButtonFullHight;
                }
                else
                {
                    SensorButtonWidth = SensorButtonSlimWidth;
                    SensorButtonHight = SensorButtonSlimHight;
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR UpdateButtonDefaultSize - " + exc.Message);
                MessageBox.Show("ERROR UpdateButtonDefaultSize - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        delegate void AddRemoveSensorButtonToControlsCallback(SensorButtonControl SensorButton, bool AddSensorButton);
        /// <summary>
        /// Attaches or detaches a control on the form, marshalling to the UI thread through Invoke
        /// when called from another thread. It is used both for sensor tiles and for the shared
        /// tooltip.
        /// </summary>
        private void AddRemoveSensorButtonToControls(Label LabelControl, bool AddSensorButton)
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    AddRemoveSensorButtonToControlsCallback d = new AddRemoveSensorButtonToControlsCallback(AddRemoveSensorButtonToControls);
                    this.Invoke(d, new object[] { LabelControl, AddSensorButton });
                }
                else
                {
                    if (AddSensorButton == true)
                    {
                        // The Contains check makes repeated adds harmless, so UpdateDeviceSensors
                        // can call this on every pass for every visible tile.
                        if (!this.Controls.Contains(LabelControl))
                        {
                            this.Controls.Add(LabelControl);
                            // Child index 0 is the front of the z-order, so a newly added tile
                            // draws above the background picture box.
                            this.Controls.SetChildIndex(LabelControl, 0);
                        }
                    }
                    else
                    {
                        // ControlCollection.Remove ignores a control that is not in the
                        // collection, so removing twice is harmless.
                        this.Controls.Remove(LabelControl);
                    }
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR AddRemoveSensorButtonToControls - " + exc.Message);
                MessageBox.Show("ERROR AddRemoveSensorButtonToControls - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Finds the logger and sensor entry that own a tile by comparing every sensor's
        /// SensorButton to this exact instance, stopping at the first match. When nothing matches,
        /// both outputs are set to null; callers check both before using them.
        /// </summary>
        public void FindDataNetDeviceSensorInfo(SensorButtonControl SensorButton, ref GenericLogger CurrentLoggerInfo, ref SensorInformation CurrentSensorInfo)
        {
            try
            {
                foreach (GenericLogger Logger in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    foreach (SensorInformation SensorInfo in Logger.SensorInfoList)
                    {
                        if (SensorInfo.SensorButton == SensorButton)
                        {
                            CurrentLoggerInfo = Logger;
                            CurrentSensorInfo = SensorInfo;
                            return;
                        }
                    }
                }
                CurrentLoggerInfo = null;
                CurrentSensorInfo = null;
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR FindDataNetDeviceSensorInfo - " + exc.Message);
                MessageBox.Show("ERROR FindDataNetDeviceSensorInfo - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Turns a tile double-click into a DeviceMenuEvent for that sensor; a tile no longer
        /// referenced by any sensor entry raises nothing.
        /// </summary>
        private void SensorButtonDoubleClickEvent(object sender, EventArgs e)
        {
            try
            {
                GenericLogger CurrentLoggerInfo = null;
                SensorInformation CurrentSensorInfo = null;

                FindDataNetDeviceSensorInfo((SensorButtonControl)sender, ref CurrentLoggerInfo, ref CurrentSensorInfo);
                if (CurrentLoggerInfo != null && CurrentSensorInfo != null)
                {
                    DeviceMenuEvent(this, new DeviceMenuEventArgs(CurrentLoggerInfo, CurrentSensorInfo, MenuCommandEnum.LineChartSensor));
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR SensorButtonDoubleClickEvent - " + exc.Message);
                MessageBox.Show("ERROR SensorButtonDoubleClickEvent - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Only detaches the tile from the form. The sensor entry keeps its reference and its saved
        /// cell, so nothing else here changes.
        /// </summary>
        private void RemoveSensorButtonEvent(object sender, EventArgs e)
        {
            try
            {
                AddRemoveSensorButtonToControls((SensorButtonControl)sender, false);
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR RemoveSensorButtonEvent - " + exc.Message);
                MessageBox.Show("ERROR RemoveSensorButtonEvent - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Scans the grid row by row from the top left, stepping one cell at a time, and returns
        /// the first cell with no visible tile exactly on it. The bounds are the MDI parent's
        /// client size minus one cell, so a tile placed there fits inside the parent. For example,
        /// with a 700 x 100 parent in full mode, MaxWidth is 480 and MaxHight is 72, giving columns
        /// 0, 220, 440 and rows 0, 28, 56, which makes nine cells. When all are taken, (0,0) is
        /// returned and the tile overlaps the first one.
        /// </summary>
        private Point GetEmptyPlace()
        {
            try
            {
                Point NewLocation = new Point(0, 0);
                int MaxHight = this.MdiParent.ClientSize.Height - SensorButtonHight;
                int MaxWidth = this.MdiParent.ClientSize.Width - SensorButtonWidth;

                while (NewLocation.Y < MaxHight)
                {
                    // Check all X locations
                    NewLocation.X = 0;
                    while (NewLocation.X < MaxWidth)
                    {
                        // Only an exact position match counts as occupied, so a tile sitting
                        // off-grid does not block the cell it partly covers.
                        if (ButtonInThisLocation(NewLocation) == null)
                        {
                            return NewLocation;
                        }
                        NewLocation.X += SensorButtonWidth;
                    }
                    NewLocation.Y += SensorButtonHight;
                }

                return new Point(0, 0);
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR GetEmptyPlace - " + exc.Message);
                MessageBox.Show("ERROR GetEmptyPlace - " + exc.Message, SettingsFile.BaseSettings.ProductName);
                return new Point(0, 0);
            }
        }

        /// <summary>
        /// Brings the pressed tile to the front so it draws over other tiles while it is dragged.
        /// </summary>
        private void SensorButtonMouseDownEvent(object sender, EventArgs e)
        {
            try
            {
                SensorButtonControl CurrentSensorButton;

                CurrentSensorButton = (SensorButtonControl)sender;
                this.Controls.SetChildIndex(CurrentSensorButton, 0);
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR SensorButtonMouseDownEvent - " + exc.Message);
                MessageBox.Show("ERROR SensorButtonMouseDownEvent - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Handles a tile drop: it snaps the tile to a cell, takes that cell, and moves any tile
        /// already there to the dropped tile's old cell. If a third tile already sits on that old
        /// cell, the third one goes to the first free cell. SensorButtonControl.BeforeMoveLocation
        /// supplies the old cell.
        /// </summary>
        private void SensorButtonWasMovedEvent(object sender, EventArgs e)
        {
            try
            {
                SensorButtonControl MovedSensorButton;
                Point NewLocation = new Point();
                SensorButtonControl SecondSensorButton;
                SensorButtonControl ThirdSensorButton;

                // Reset location to multibles of button hights/width
                MovedSensorButton = (SensorButtonControl)sender;
                // Integer division truncates, so the tile snaps to the cell containing its
                // top-left corner. For example, a drop at (450, 40) in full mode gives 450/220 = 2
                // and 40/28 = 1, so the tile lands at (440, 28).
                NewLocation.X = (MovedSensorButton.Location.X / SensorButtonWidth) * SensorButtonWidth;
                NewLocation.Y = (MovedSensorButton.Location.Y / SensorButtonHight) * SensorButtonHight;
                // Looked up before the moved tile is relocated, so the result is whichever visible
                // tile is exactly on the target cell, taken in device-list order.
                SecondSensorButton = ButtonInThisLocation(NewLocation);
                if (SecondSensorButton == MovedSensorButton)
                {
                    // The moved tile sits exactly on the cell, so it is put back on its old cell
                    // for the lookup.
                    MovedSensorButton.Location = SensorButtonControl.BeforeMoveLocation;
                    SecondSensorButton = ButtonInThisLocation(NewLocation);
                }
                // Moves the dropped tile and stores the cell in the settings for the current mode.
                UpdateNewLocation(MovedSensorButton, NewLocation);

                if (SecondSensorButton != null)
                {
                    // This lookup runs after the dropped tile has left its old cell but before the
                    // displaced tile moves in, so it finds a different tile already sitting there.
                    ThirdSensorButton = ButtonInThisLocation(SensorButtonControl.BeforeMoveLocation);
                    UpdateNewLocation(SecondSensorButton, SensorButtonControl.BeforeMoveLocation);
                    if (ThirdSensorButton != null)
                    {
                        UpdateNewLocation(ThirdSensorButton, GetEmptyPlace());
                    }
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR SensorButtonWasMovedEvent - " + exc.Message);
                MessageBox.Show("ERROR SensorButtonWasMovedEvent - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Stores a tile's new cell in the logger's SensorSettingsList, indexed by the owning
        /// sensor's SensorInput. The full or slim field is chosen from the current mode, so each
        /// mode keeps its own layout. It then moves the control. A tile with no owning sensor is
        /// still moved, but nothing is saved.
        /// </summary>
        private void UpdateNewLocation(SensorButtonControl SensorButton, Point NewLocation)
        {
            try
            {
                foreach (GenericLogger Logger in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    foreach (SensorInformation SensorInfo in Logger.SensorInfoList)
                    {
                        if (SensorInfo.SensorButton == SensorButton)
                        {
                            if (SensorViewMode == SensorViewModeEnum.FullMode)
                            {
                                Logger.SensorSettingsList[SensorInfo.SensorInput].SensorButtonFullLocation = NewLocation;
                            }
                            else
                            {
                                Logger.SensorSettingsList[SensorInfo.SensorInput].SensorButtonSlimLocation = NewLocation;
                            }
                        }
                    }
                }
                SensorButton.Location = NewLocation;
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR UpdateNewLocation - " + exc.Message);
                MessageBox.Show("ERROR UpdateNewLocation - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Returns the first visible tile, in device-list order, whose Location equals the given
        /// point exactly, or null. Hidden tiles are ignored; UpdateButtonsMode relies on this by
        /// hiding tiles before re-placing them, so their old positions do not count as taken.
        /// </summary>
        private SensorButtonControl ButtonInThisLocation(Point NewLocation)
        {
            try
            {
                foreach (GenericLogger Logger in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    foreach (SensorInformation SensorInfo in Logger.SensorInfoList)
                    {
                        if (SensorInfo.SensorButton != null
                            && SensorInfo.SensorButton.Visible == true
                            && SensorInfo.SensorButton.Location == NewLocation)
                        {
                            return SensorInfo.SensorButton;
                        }
                    }
                }
                return null;
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR ButtonInThisLocation - " + exc.Message);
                MessageBox.Show("ERROR ButtonInThisLocation - " + exc.Message, SettingsFile.BaseSettings.ProductName);
                return null;
            }
        }

        /// <summary>
        /// Builds a tile wired to this form's drag, remove, double-click and hover handlers and
        /// places it. A saved location of (0,0) is treated as unset, and an occupied location is
        /// rejected; in both cases GetEmptyPlace chooses the cell. A tile genuinely saved at (0,0)
        /// therefore ends up back at (0,0) only when that cell is free. Returns null if
        /// construction throws.
        /// </summary>
        private SensorButtonControl CreateSensorButton(Point Location)
        {
            try
            {
                SensorButtonControl SensorButton = new SensorButtonControl();
                SensorButton.SensorButtonWasMovedEvent += new SensorButtonControl.SensorButtonWasMovedEventHandler(SensorButtonWasMovedEvent);
                SensorButton.SensorButtonMouseDownEvent += new SensorButtonControl.SensorButtonMouseDownEventHandler(SensorButtonMouseDownEvent);
                SensorButton.RemoveSensorButtonEvent += new SensorButtonControl.RemoveSensorButtonEventHandler(RemoveSensorButtonEvent);
                SensorButton.SensorButtonDoubleClickEvent += new SensorButtonControl.SensorButtonDoubleClickEventHandler(SensorButtonDoubleClickEvent);
                SensorButton.MouseHover += new System.EventHandler(this.NewSensorButton_MouseHover);
                SensorButton.MouseLeave += new System.EventHandler(this.NewSensorButton_Leave);
                SensorButton.BorderStyle = BorderStyle.FixedSingle;
                SensorButton.TextAlign = ContentAlignment.MiddleCenter;

                // Search for empty spot on the form
                if ((Location.X == 0 && Location.Y == 0) || ButtonInThisLocation(Location) != null)
                {
                    // No value for Location use start
                    SensorButton.Location = GetEmptyPlace();
                }
                else if (ButtonInThisLocation(Location) == null)
                {
                    // Set start button location
                    SensorButton.Location = Location;
                }
                else
                {
                    // Spot is occupied, search for empty place
                    SensorButton.Location = GetEmptyPlace();
                }
                // The size comes from the current cell size, so the tile matches the grid pitch
                // used for snapping.
                SensorButton.Size = new Size(SensorButtonWidth, SensorButtonHight);
                SensorButton.TabStop = false;

                return SensorButton;
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR CreateSensorButton - " + exc.Message);
                MessageBox.Show("ERROR CreateSensorButton - " + exc.Message, SettingsFile.BaseSettings.ProductName);
                return null;
            }
        }

        /// <summary>
        /// Re-lays out every tile after SensorViewMode has changed. The order matters: first the
        /// cell size is refreshed, then every active tile is hidden so the occupancy checks ignore
        /// the old positions. Then UpdateDeviceSensors re-places the tiles of each logger that has
        /// at least one.
        /// </summary>
        public void UpdateButtonsMode()
        {
            try
            {
                // Update size and reformat existing buttons
                UpdateButtonDefaultSize();
                foreach (GenericLogger Logger in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    foreach (SensorInformation SensorInfo in Logger.SensorInfoList)
                    {
                        if(SensorInfo != null && SensorInfo.ActiveSensor == true 
                        && SensorInfo.SensorButton != null)
                        {
                            SensorInfo.SensorButton.Visible = false;
                        }
                    }
                }
                foreach (GenericLogger Logger in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    foreach (SensorInformation SensorInfo in Logger.SensorInfoList)
                    {
                        if (SensorInfo != null && SensorInfo.SensorButton != null)
                        {
                            UpdateDeviceSensors(Logger, true);
                            // Leaves the inner loop so each logger is updated only once, however
                            // many tiles it has.
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR UpdateButtonsMode - " + exc.Message);
                MessageBox.Show("ERROR UpdateButtonsMode - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        delegate void UpdateDeviceSensorsCallback(GenericLogger DeviceInfo, bool ChangeViewMode);
        /// <summary>
        /// Brings one device's tiles up to date: it removes tiles for unsupported, stopped or
        /// inactive sensors, creates missing ones, optionally re-places them for a mode change,
        /// then sets the text, colour, visibility and tooltip. The ChangeViewMode flag requests
        /// re-placement from the new mode's saved cells.
        /// </summary>
        public void UpdateDeviceSensors(GenericLogger DeviceInfo, bool ChangeViewMode)
        {
            try
            {
                // Until the view is first shown it has no window of its own, and Mono then answers InvokeRequired
                // (and runs Invoke) on the caller's thread, where .NET asks the parent: the main window, on the same
                // thread, is asked instead.
                if (MdiParent.InvokeRequired == true)
                {
                    UpdateDeviceSensorsCallback d = new UpdateDeviceSensorsCallback(UpdateDeviceSensors);
                    MdiParent.Invoke(d, new object[] { DeviceInfo, ChangeViewMode });
                }
                else
                {
                    // Offline devices, devices hidden from this view, and a null device are left
                    // as they are, including any tiles they already have.
                    if(DeviceInfo == null || DeviceInfo.Offline == true || DeviceInfo.ShowOnSensorView() == false)
                    {
                        return;
                    }
                    // Unknown, DataNetOLD and DT8870 DataNet devices never get tiles from this
                    // method.
                    if(DeviceInfo is DataNetDevice == true)
                    {
                        if(((DataNetDevice)DeviceInfo).DeviceType == DeviceTypeEnum.UnknownDevice
                           || ((DataNetDevice)DeviceInfo).DeviceType == DeviceTypeEnum.DataNetOLD
                           || ((DataNetDevice)DeviceInfo).DeviceType == DeviceTypeEnum.DT8870)
                        {
                            return;
                        }
                    }

                    // Nothing is laid out while the form has no height.
                    if (Size.Height < 1)
                    {
                        return;
                    }
                 
                    // Update sensor buttons
                    int NumSensors = DeviceInfo.GetMaximumNumberOfSensors();

                    if (NumSensors > DeviceInfo.SensorInfoList.Count)
                    {
                        NumSensors = DeviceInfo.SensorInfoList.Count;
                    }


                    for (int SensorNumber = 0; SensorNumber < DeviceInfo.SensorInfoList.Count; SensorNumber++)
                    {
                        SensorInformation SensorInfo = DeviceInfo.SensorInfoList[SensorNumber];

                        // Check if logger or GenericDevice off line
                        if (SensorNumber >= NumSensors || DeviceInfo.StatusRun == false
                            || DeviceInfo is DataNetDevice == true && ((IxtaVex.Devices.GenericDevice)(DataNetDevice)DeviceInfo).LeftNetwork == true)
                        {
                            // Remove the sensor button if it exist, current device is not supporting this sensor
                            if (SensorInfo != null && SensorInfo.SensorButton != null)
                            {
                                SensorInfo.SensorButton.Visible = false;
                                AddRemoveSensorButtonToControls(SensorInfo.SensorButton, false);
                                SensorInfo.SensorButton = null;
                            }
                            continue;
                        }

                        // An inactive sensor's tile is hidden, detached and dropped in the same
                        // way.
                        if (SensorInfo.ActiveSensor == false)
                        {
                            if (SensorInfo.SensorButton != null)
                            {
                                SensorInfo.SensorButton.Visible = false;
                                AddRemoveSensorButtonToControls(SensorInfo.SensorButton, false);
                                SensorInfo.SensorButton = null;
                            }
                            continue;
                        }

                        if (SensorInfo.SensorButton == null)
                        {
                            if (SensorViewMode == SensorViewModeEnum.FullMode)
                            {
                                // The cell actually chosen is written back, so a relocation by
                                // GetEmptyPlace becomes the saved full-mode layout.
                                SensorInfo.SensorButton = CreateSensorButton(DeviceInfo.SensorSettingsList[SensorInfo.SensorInput].SensorButtonFullLocation);
                                DeviceInfo.SensorSettingsList[SensorInfo.SensorInput].SensorButtonFullLocation = SensorInfo.SensorButton.Location;
                            }
                            else
                            {
                                SensorInfo.SensorButton = CreateSensorButton(DeviceInfo.SensorSettingsList[SensorInfo.SensorInput].SensorButtonSlimLocation);
                                DeviceInfo.SensorSettingsList[SensorInfo.SensorInput].SensorButtonSlimLocation = SensorInfo.SensorButton.Location;
                            }
                        }

                        // On a mode change, each tile is resized to the new cell and placed at its
                        // saved cell for that mode, or at the first free cell when the saved one
                        // is unset or taken. This branch only moves the control; the saved setting
                        // keeps its value.
                        if (ChangeViewMode == true)
                        {
                            if (SensorViewMode == SensorViewModeEnum.FullMode)
                            {
                                Point NewLocation = DeviceInfo.SensorSettingsList[SensorInfo.SensorInput].SensorButtonFullLocation;
                                SensorInfo.SensorButton.Size = new Size(SensorButtonWidth, SensorButtonHight);
                                // Search for empty spot on the form
                                if ((NewLocation.X == 0 && NewLocation.Y == 0) || ButtonInThisLocation(NewLocation) != null)
                                {
                                    // No value for Location use start
                                    NewLocation = GetEmptyPlace();
                                }
                                SensorInfo.SensorButton.Location = NewLocation;
                            }
                            else
                            {
                                Point NewLocation = DeviceInfo.SensorSettingsList[SensorInfo.SensorInput].SensorButtonSlimLocation;
                                SensorInfo.SensorButton.Size = new Size(SensorButtonWidth, SensorButtonHight);
                                // Search for empty spot on the form
                                if ((NewLocation.X == 0 && NewLocation.Y == 0) || ButtonInThisLocation(NewLocation) != null)
                                {
                                    // No value for Location use start
                                    NewLocation = GetEmptyPlace();
                                }
                                SensorInfo.SensorButton.Location = NewLocation;
                            }
                        }

                        // While the device downloads, the tile's own Downloading flag makes the
                        // log line and the text change happen only once, when the state first
                        // switches.
                        bool Downloading = DeviceInfo.IsDownloading();

                        if (Downloading == true)
                        {
                            if (SensorInfo.SensorButton.Downloading == false)
                            {
                                DataNetFormParent.hInst.PrintToLog(DeviceInfo.GetLogInfoStampStr() + " Sensor button set to downloading");
                                SensorInfo.SensorButton.Downloading = true;
                                if (SensorViewMode == SensorViewModeEnum.FullMode)
                                {
                                    // Full-mode text puts the device comment on its own line above
                                    // the sensor name; slim mode shows only the name.
                                    SensorInfo.SensorButton.Text = DeviceInfo.Comment + "\n" + SensorInfo.SensorName + ": ";
                                }
                                else
                                {
                                    SensorInfo.SensorButton.Text = SensorInfo.SensorName + ": ";
                                }

                                SensorInfo.SensorButton.BackColor = Color.LightGreen;
                                SensorInfo.SensorButton.Text += SettingsFile.BaseSettings.GetString("MSG1041");
                            }
                        }
                        else if (SensorInfo.SampleValueArray.Count > 0)
                        {
                            // Clearing the flag here lets the next download be logged and shown
                            // again.
                            SensorInfo.SensorButton.Downloading = false;

                            // Only the last sample, the newest one in the array, is shown and
                            // compared against the limits.
                            float SensorValue = SensorInfo.SampleValueArray[SensorInfo.SampleValueArray.Count - 1];

                            if (SensorViewMode == SensorViewModeEnum.FullMode)
                            {
                                SensorInfo.SensorButton.Text = DeviceInfo.Comment + "\n" + SensorInfo.SensorName + ": ";
                            }
                            else
                            {
                                SensorInfo.SensorButton.Text = SensorInfo.SensorName + ": ";
                            }

                            // Door status does not have sensor unit, number or unit conversion
                            if (SensorInfo.SensorType == SensorTypeEnum.DoorStatusSensor)
                            {
                                // A door value below 0.5 appends MSG427 and any other value
                                // appends MSG072. For example, 0.0 gives MSG427 and 1.0 gives
                                // MSG072.
                                if (SensorInfo.SampleValueArray[SensorInfo.SampleValueArray.Count - 1] < 0.5)
                                {
                                    SensorInfo.SensorButton.Text += SettingsFile.BaseSettings.GetString("MSG427");
                                }
                                else
                                {
                                    SensorInfo.SensorButton.Text += SettingsFile.BaseSettings.GetString("MSG072");
                                }
                            }
                            else if (SensorInfo.IsTemperatureSensor() == true
                                     && SettingsFile.BaseSettings.CelsiusMode == false)
                            {
                                // Convert temperatures to Fahenheit
                                SensorInfo.SensorButton.Text += TemperatureConverter.CelsiusToFahrenheit(SensorValue).ToString(SensorInfo.FormatString) + SettingsFile.BaseSettings.GetString("MSG114");
                            }
                            else
                            {
                                // Add Sensor value
                                SensorInfo.SensorButton.Text += SensorValue.ToString(SensorInfo.FormatString) + SensorInfo.SensorUnit;
                            }

                            // The colour starts as LightGreen, then high limits are checked, then
                            // low limits. A matching low colour therefore overwrites a high one.
                            SensorInfo.SensorButton.BackColor = Color.LightGreen;

                            if (SensorInfo.ActiveHighWarning == true)
                            {
                                // With the high warning active, the alarm colour needs the alarm
                                // to be active and the value to reach the alarm level as well. For
                                // example, with a warning at 30 and an alarm at 35, a value of 32
                                // gives HighWarningColor and 36 gives HighAlarmColor.
                                if (SensorValue >= SensorInfo.HighWarningValue)
                                {
                                    if (SensorInfo.ActiveHighAlarm == true && SensorValue >= SensorInfo.HighAlarmValue)
                                    {
                                        SensorInfo.SensorButton.BackColor = SettingsFile.DataNetSettings.HighAlarmColor;
                                    }
                                    else
                                    {
                                        SensorInfo.SensorButton.BackColor = SettingsFile.DataNetSettings.HighWarningColor;
                                    }
                                }
                            }
                            else if (SensorInfo.ActiveHighAlarm == true && SensorValue >= SensorInfo.HighAlarmValue)
                            {
                                SensorInfo.SensorButton.BackColor = SettingsFile.DataNetSettings.HighAlarmColor;
                            }

                            // The low side mirrors the high side, using <= comparisons against the
                            // low limits.
                            if (SensorInfo.ActiveLowWarning == true)
                            {
                                if (SensorValue <= SensorInfo.LowWarningValue)
                                {
                                    if (SensorInfo.ActiveLowAlarm == true && SensorValue <= SensorInfo.LowAlarmValue)
                                    {
                                        SensorInfo.SensorButton.BackColor = SettingsFile.DataNetSettings.LowAlarmColor;
                                    }
                                    else
                                    {
                                        SensorInfo.SensorButton.BackColor = SettingsFile.DataNetSettings.LowWarningColor;
                                    }
                                }
                            }
                            else if (SensorInfo.ActiveLowAlarm == true && SensorValue <= SensorInfo.LowAlarmValue)
                            {
                                SensorInfo.SensorButton.BackColor = SettingsFile.DataNetSettings.LowAlarmColor;
                            }

                        }
                        else
                        {
                            // With no samples yet, the tile shows only the sensor name and keeps
                            // its previous back colour.
                            SensorInfo.SensorButton.Text = SensorInfo.SensorName;
                        }

                        // Re-showing and re-attaching on every pass undoes the hiding done by
                        // UpdateButtonsMode; the add is skipped when the tile is already attached.
                        SensorInfo.SensorButton.Visible = true;
                        AddRemoveSensorButtonToControls(SensorInfo.SensorButton, true);
                        // DisplayToolTip is true while the mouse hovers over this tile, so the
                        // tooltip text is refreshed with each new sample.
                        if (SensorInfo.SensorButton.DisplayToolTip == true)
                        {
                            DisplaySensorViewToolTip(SensorInfo.SensorButton);
                        }
                        else
                        {
                            if (SensorViewToolTip.Bounds.IntersectsWith(SensorInfo.SensorButton.Bounds) == true)
                            {
                                AddRemoveSensorButtonToControls(SensorViewToolTip, true);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors from this frequently called method are reported only when
                // PrintDEBUGMessages is set; otherwise they are dropped silently.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    DataNetFormParent.hInst.PrintToLog("ERROR UpdateDeviceSensors - " + exc.Message);
                    MessageBox.Show("ERROR UpdateDeviceSensors - " + exc.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void SensorView_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // A minimized form is skipped, so the picture box keeps its last size.
                if (this.WindowState != FormWindowState.Minimized)
                {
                    ViewSize = this.ClientRectangle;
                    if (BackgroundImage != null)
                    {
                        this.SensorsViewBackgroundPictureBox.Image = BackgroundImage;
                    }
                    SensorsViewBackgroundPictureBox.Size = ClientSize;
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR SensorView_SizeChanged - " + exc.Message);
                MessageBox.Show("ERROR SensorView_SizeChanged - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Clears the tile's hover flag, so later updates stop refreshing the tooltip, and hides
        /// the shared tooltip.
        /// </summary>
        private void NewSensorButton_Leave(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                // Get active sensor button
                SensorButtonControl CurrentSensorButton = (SensorButtonControl)sender;
                CurrentSensorButton.DisplayToolTip = false;
                SensorViewToolTip.Visible = false;
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR NewSensorButton_Leave - " + exc.Message);
                MessageBox.Show("ERROR NewSensorButton_Leave - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Marks the tile as hovered, so UpdateDeviceSensors keeps the tooltip current, and shows
        /// the tooltip right away.
        /// </summary>
        private void NewSensorButton_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                // Get active sensor button
                SensorButtonControl CurrentSensorButton = (SensorButtonControl)sender;

                CurrentSensorButton.DisplayToolTip = true;
                DisplaySensorViewToolTip(CurrentSensorButton);
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR NewSensorButton_MouseHover - " + exc.Message);
                MessageBox.Show("ERROR NewSensorButton_MouseHover - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        delegate void DisplaySensorButtonToolTipCallback(SensorButtonControl CurrentSensorButton);
        delegate void DisplaySensorViewToolTipCallback(SensorButtonControl CurrentSensorButton);
        /// <summary>
        /// Fills and positions the shared tooltip next to a tile, on the side facing the middle of
        /// the form. Bit 0 of Quadrant is set when the tile is in the right half and bit 1 when it
        /// is in the bottom half, giving values 0 to 3. For example, on an 800 x 600 form, a 220 x
        /// 28 tile at (500, 100) gives X = 500 with Quadrant 1 and Y = 128. Nothing is shown for a
        /// tile with no owning sensor or for an offline device.
        /// </summary>
        private void DisplaySensorViewToolTip(SensorButtonControl CurrentSensorButton)
        {
            try
            {
                if (InvokeRequired)
                {
                    DisplaySensorViewToolTipCallback d = new DisplaySensorViewToolTipCallback(DisplaySensorViewToolTip);
                    Invoke(d, new object[] { CurrentSensorButton });
                }
                else
                {
                    if (CurrentSensorButton == null)
                    {
                        return;
                    }

                    GenericLogger CurrentDeviceInfo = null;
                    SensorInformation CurrentSensorInfo = null;
                    FindDataNetDeviceSensorInfo(CurrentSensorButton, ref CurrentDeviceInfo, ref CurrentSensorInfo);

                    if (CurrentDeviceInfo == null || CurrentSensorInfo == null || CurrentDeviceInfo.Offline == true)
                    {
                        return;
                    }

                    String ToolTipStr = CurrentDeviceInfo.CreateDeviceInfoStringForSensorViewToolTip(CurrentSensorInfo);

                    Point ToolTipLocation = new Point();
                    byte Quadrant = 0;
                    // Size is the form's outer size, so the halves are measured on that size
                    // rather than on the client area.
                    if (CurrentSensorButton.Left < Size.Width / 2)
                    {
                        ToolTipLocation.X = CurrentSensorButton.Left + CurrentSensorButton.Size.Width;
                    }
                    else
                    {
                        ToolTipLocation.X = CurrentSensorButton.Left;
                        Quadrant++;
                    }

                    if (CurrentSensorButton.Top < Size.Height / 2)
                    {
                        ToolTipLocation.Y = CurrentSensorButton.Top + CurrentSensorButton.Size.Height;
                    }
                    else
                    {
                        ToolTipLocation.Y = CurrentSensorButton.Top;
                        Quadrant += 2;
                    }
                    // The tooltip is brought in front of all tiles before it is updated, so it is
                    // not hidden behind the one it describes.
                    Controls.SetChildIndex(SensorViewToolTip, 0);
                    SensorViewToolTip.UpdateTooltTip(ToolTipStr, ToolTipLocation, Quadrant);
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR DisplaySensorViewToolTip - " + exc.Message);
                MessageBox.Show("ERROR DisplaySensorViewToolTip - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Hides the shared tooltip without clearing any tile's hover flag, so a hovered tile can
        /// bring it back on the next update.
        /// </summary>
        public void CloseToolTip()
        {
            try
            {
                SensorViewToolTip.Visible = false;
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR CloseToolTip - " + exc.Message);
                MessageBox.Show("ERROR CloseToolTip - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        delegate void RemoveAllSensorsFromSensorViewCallback(GenericLogger GenericLoggerInfo);
        /// <summary>
        /// Hides, detaches and drops every tile of one logger, marshalling to the UI thread when
        /// needed. Saved cells are left untouched, so a later UpdateDeviceSensors rebuilds the
        /// tiles where they were.
        /// </summary>
        public void RemoveAllSensorsFromSensorView(GenericLogger GenericLoggerInfo)
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    RemoveAllSensorsFromSensorViewCallback d = new RemoveAllSensorsFromSensorViewCallback(RemoveAllSensorsFromSensorView);
                    this.Invoke(d, new object[] { GenericLoggerInfo });
                }
                else
                {
                    foreach (SensorInformation SensorInfo in GenericLoggerInfo.SensorInfoList)
                    {
                        if (SensorInfo.SensorButton != null)
                        {
                            SensorInfo.SensorButton.Visible = false;
                            AddRemoveSensorButtonToControls(SensorInfo.SensorButton, false);
                            SensorInfo.SensorButton = null;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                DataNetFormParent.hInst.PrintToLog("ERROR RemoveAllSensorsFromSensorView - " + exc.Message);
                MessageBox.Show("ERROR RemoveAllSensorsFromSensorView - " + exc.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here; child controls still in
            // Controls are disposed by the base Form.
            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }
            }
          
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorView));
            this.SensorViewToolTip = new SimpleToolTip();
            this.SensorsViewBackgroundPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.SensorsViewBackgroundPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // SensorsViewBackgroundPictureBox
            // 
            this.SensorsViewBackgroundPictureBox.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.SensorsViewBackgroundPictureBox, "SensorsViewBackgroundPictureBox");
            this.SensorsViewBackgroundPictureBox.Name = "SensorsViewBackgroundPictureBox";
            this.SensorsViewBackgroundPictureBox.TabStop = false;
            // 
            // SensorViewToolTip
            // 
            resources.ApplyResources(this.SensorViewToolTip, "SensorViewToolTip");
            this.SensorViewToolTip.BackColor = System.Drawing.SystemColors.Info;
            this.SensorViewToolTip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SensorViewToolTip.Name = "SensorViewToolTip";
            // 
            // SensorView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.SensorViewToolTip);
            this.Controls.Add(this.SensorsViewBackgroundPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SensorView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeChanged += new System.EventHandler(this.SensorView_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.SensorsViewBackgroundPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
