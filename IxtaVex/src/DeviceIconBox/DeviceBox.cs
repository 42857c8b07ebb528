/*
 * Shows one device on a map view as a picture box with a movable text label, a marquee progress
 * bar and a background worker that makes it blink. The update methods record the battery, antenna
 * and background states and the queue progress, then call the UpdateImage delegate supplied at
 * construction. UpdateStateImage merges the given layer images under paintLock and assigns the
 * result as Image; if the merge fails it sets IconImageMustBeUpdated, so that later update calls
 * redraw even when nothing changed. The mouse overrides drag the icon and its label using static
 * drag fields that every instance shares, and on release they store the positions as fractions of
 * the parent's size for RePosition to map back after a resize. Painting draws a border from the
 * BorderStyling object and shifts the control while it is selected, and calls from other threads
 * are passed to the UI thread through Invoke.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO.Ports;
using System.ComponentModel;
using IxtaVex;
using System.Xml.Serialization;
using IxtaVex.Devices;
using AuxiliaryLibrary;
using IxtaVex.Settings;

namespace IxtaVex.DeviceIconBox
{
    /// <summary>
    /// The two attributes hide the control from the property grid and from editor member lists, and
    /// it is built in code from an image-refresh callback, a starting size, the label text and the
    /// device record.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DeviceBox : PictureBox
    {
        #region Constructor
        /// <summary>
        /// Order matters here: Style needs the Invalidate handler and DeviceLabel must exist before
        /// the steps that use them, and Size is set from OriginalSize before Style copies
        /// ClientRectangle, Size and Location, so the border rectangle matches the final size.
        /// </summary>
        public DeviceBox(UpdateImageDelegate UpdateImage, Size OriginalSize, string LabelText, GenericDevice DeviceInfo)
        {
            Tag = "DeviceSource";
            this.DeviceInfo = DeviceInfo;
            Style.InvalidateHandler = new InvalidateDelegate(Invalidate);
            SubscribeUpdateImage(UpdateImage);
            DeviceLabel = new Label();
            // The label starts hidden when the map-view setting is off or the text is empty, and
            // DeviceLabel_TextChanged applies the same rule again on later text changes.
            DeviceLabel.Visible = SettingsFile.BaseSettings.DisplayDeviceLabelOnMapView && LabelText != "";
            DeviceLabel.Text = LabelText;
            DeviceLabel.Font = myFontBold;
            DeviceLabel.TextAlign = ContentAlignment.MiddleCenter;
            DeviceLabel.AutoSize = true;
            DeviceLabel.BorderStyle = BorderStyle.FixedSingle;
            // The label has its own mouse handlers, so it can be dragged apart from the icon.
            DeviceLabel.MouseDown += new MouseEventHandler(DeviceLabel_MouseDown);
            DeviceLabel.MouseUp += new MouseEventHandler(DeviceLabel_MouseUp);
            DeviceLabel.MouseMove += new MouseEventHandler(DeviceLabel_MouseMove);
            DeviceLabel.TextChanged += new EventHandler(DeviceLabel_TextChanged);
            Selected = false;
            this.OriginalSize = OriginalSize;
            Size = OriginalSize;
            // Every layer starts as NotInitialized, so the first real state passed to an update
            // method counts as a change.
            BackgroundState = BackgroundStatesEnum.NotInitialized;
            BatteryState = BatteryStatesEnum.NotInitialized;
            AntennaState = AntennaStatesEnum.NotInitialized;
            SizeMode = PictureBoxSizeMode.CenterImage;
            BorderStyle = BorderStyle.None;
            // UserPaint together with SupportsTransparentBackColor is needed before BackColor can
            // be set to Transparent, because a control without that style rejects a transparent
            // back colour.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            DisplayToolTip = false;
            Dragging = false;
            // The index comes from a static counter that is only ever incremented here, so the
            // first box gets 0 and the second gets 1.
            DeviceIndex = NumberOfDevices;
            NumberOfDevices++;
            // InitializeComponent hooks the Resize and Paint handlers that keep the border drawn.
            InitializeComponent();
            // Style keeps a snapshot of the rectangle, size and location, and DeviceBox_Paint
            // later forces Size back to this snapshot.
            Style.Rectangle = ClientRectangle;
            Style.Size = Size;
            Style.Location = Location;

            //Blinker thead
            Blinker.DoWork += new DoWorkEventHandler(Blinker_DoWork);

            //Initialise the progress bar
            progressBar.Size = new Size(Convert.ToInt16(Width * 0.5f), Convert.ToInt16(Height * 0.2f));
            progressBar.Visible = false;
            // A marquee bar animates without a value, so showing and hiding it is the only control
            // it needs.
            progressBar.Style = ProgressBarStyle.Marquee;
            Controls.Add(progressBar);
            // The bar is centred on the icon; for a 40x40 box it is 20x8 and sits at ((40-20)/2,
            // (40-8)/2) = (10, 16).
            progressBar.Location = new Point((Width - progressBar.Width) / 2, (Height - progressBar.Height) / 2);
        }


        #endregion

        #region Public Classes and Enums
        #region Delegates
        /// <summary>
        /// OnMouseDown uses this to raise the icon and then its label in the z-order, and while it
        /// is null OnMouseDown does nothing at all.
        /// </summary>
        public delegate void BringControlToTopDelegate(Control ctrl);
        public delegate void DeviceBoxDoubleClickEventHandler(object sender, EventArgs e);
        public delegate void DeviceBoxFinishMovingEventHandler(object sender, EventArgs e);
        public delegate void DeviceBoxStartMovingEventHandler(object sender, EventArgs e);
        #endregion

        #endregion

        #region Private Delegates
        /// <summary>
        /// These callbacks let each method call itself again on the UI thread through Invoke when a
        /// worker thread calls it.
        /// </summary>
        delegate void ChangeBorderStyleCallback(BorderStyle NewBorderStyle);
        delegate void EnableIconCallback(bool Enable);
        delegate void IntCallback(int obj);
        delegate void ObjectCallback(object obj);
        delegate void ShowCallback(bool Enable);
        delegate void UpdateCallback();
        #endregion

        #region Private Members
        /// <summary>
        /// One bold font shared by every device label.
        /// </summary>
        static Font myFontBold = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
        #endregion

        #region Public Constructors

        #endregion

        #region Public Properties
        /// <summary>
        /// While this is true, a mouse-down on any icon or label starts no drag, though the other
        /// mouse-down effects still happen.
        /// </summary>
        public static bool LockMovement = false;
        /// <summary>
        /// Set to the current time each time a drag starts on an icon.
        /// </summary>
        public static DateTime LastClickTime = DateTime.Now;
        /// <summary>
        /// Static, so one drag flag serves every box and label: a mouse-move over any of them moves
        /// it while the flag is set.
        /// </summary>
        protected static bool Dragging = false;
        protected static int NumberOfDevices = 0;
        /// <summary>
        /// The cursor position inside the pressed control at mouse-down, subtracted during
        /// mouse-move so the grabbed point stays under the cursor.
        /// </summary>
        public static int startx = 0;
        public static int starty = 0;
        /// <summary>
        /// How far the icon actually moved in the last mouse-move step, so the label can follow by
        /// the same amount.
        /// </summary>
        public static int DeltaX = 0;
        public static int DeltaY = 0;
        public static ImageList DeviceStatesImageList = null;

        public event DeviceBox.DeviceBoxDoubleClickEventHandler DeviceBoxDoubleClickEvent;
        public event DeviceBox.DeviceBoxStartMovingEventHandler DeviceBoxStartMovingEvent;
        public event DeviceBox.DeviceBoxFinishMovingEventHandler DeviceBoxFinishMovingEvent;

        private static Color PieColor = Color.RoyalBlue;
        private static Color DownloadingPieColor = Color.SeaGreen;
        /// <summary>
        /// The pie brushes are partly transparent: 0.75 x 255 gives alpha 191 for blue and green,
        /// and 0.5 x 255 gives alpha 127 for purple.
        /// </summary>
        private static SolidBrush PieBrush = new SolidBrush(Color.FromArgb((int)(0.75 * PieColor.A), PieColor));
        private static SolidBrush DownloadingPieBrush = new SolidBrush(Color.FromArgb((int)(0.75 * DownloadingPieColor.A), DownloadingPieColor));
        private static SolidBrush RepeaterRefreshPieBrush = new SolidBrush(Color.FromArgb((int)(0.50 * System.Drawing.Color.Purple.A), System.Drawing.Color.Purple));
        /// <summary>
        /// Static, so only one icon merge runs at a time across all instances, on top of each
        /// instance's own paintLock.
        /// </summary>
        private static object LockWhileMergingImage = new object();
        public DeviceBox.BringControlToTopDelegate BringControlToTop;
        public bool DisplayToolTip;
        public int DeviceIndex;
        /// <summary>
        /// The current layer states, compared by the update methods to skip redraws that would
        /// change nothing.
        /// </summary>
        public BackgroundStatesEnum BackgroundState;
        public BatteryStatesEnum BatteryState;
        public AntennaStatesEnum AntennaState;
        /// <summary>
        /// Called whenever a state change needs the icon image rebuilt.
        /// </summary>
        public UpdateImageDelegate UpdateImage;

        private Size OriginalSize;

        /// <summary>
        /// These three public flags are kept equal to the matching Style flags by Select,
        /// HighlightSelected and HighlightNetwork.
        /// </summary>
        public bool Selected;
        public bool Highlighted;
        public bool NetworkHighlighted;
        /// <summary>
        /// Percentage of queue progress; MergeImages draws a pie only for values from 1 to 100.
        /// </summary>
        protected byte _QueueProgress = 0;

        /// <summary>
        /// Indicates if a queue of data is being processed
        /// </summary>
        public bool Downloading;

        

        /// <summary>
        /// Icon images must be updated
        /// </summary>
        public bool IconImageMustBeUpdated;
        
        /// <summary>
        /// Children connections (after a restart) progress
        /// </summary>
        public byte RefreshChildrenConnectionsProgress;

        /// <summary>
        /// The label of the device
        /// </summary>
        public Label DeviceLabel;

        /// <summary>
        /// Device info structure
        /// </summary>
        public GenericDevice DeviceInfo;


        /// <summary>
        /// The accessors add no checks, so any byte value, even above 100, is stored.
        /// </summary>
        public byte QueueProgress
        {
            get { return _QueueProgress; }
            set { _QueueProgress = value; }
        }

        /// <summary>
        /// From another thread the setter calls SetText through Invoke, and SetText runs this
        /// setter again on the UI thread, where it writes the label directly.
        /// </summary>
        public string Caption
        {
            get
            {
                return DeviceLabel.Text;
            }
            set
            {
                if (InvokeRequired)
                {
                    CallbackFunction d = new CallbackFunction(SetText);
                    Invoke(d, new object[] { value });
                }
                else
                {
                    DeviceLabel.Text = value;
                }
            }
        }
        private void SetText(string Text)
        {
            Caption = Text;
        }

        public string DeviceTypeName
        {
            get { return DeviceInfo.DeviceTypeName; }
        }

        /// <summary>
        /// Same marshalling as Caption, except that the setter checks DeviceLabel for null before
        /// writing.
        /// </summary>
        public string DeviceLabelText
        {
            get { return DeviceLabel.Text; }
            set
            {
                if (InvokeRequired)
                {
                    CallbackFunction d = new CallbackFunction(SetDeviceLabelText);
                    Invoke(d, new object[] { value });
                }
                else
                {
                    if (DeviceLabel != null)
                        DeviceLabel.Text = value;
                }
            }
        }
        /// <summary>
        /// Hides the inherited Size so that resizing waits for paintLock and cannot overlap a merge
        /// or a paint; code that sets Size through a PictureBox or Control reference reaches
        /// base.Size directly and skips the lock.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                lock (paintLock)
                {
                    base.Size = value;
                }
            }
        }


        /// <summary>
        /// DeviceBox_Paint runs inside OnPaint's lock and sets Size, which takes this lock again on
        /// the same thread; that works only because Monitor locks are re-entrant.
        /// </summary>
        protected object paintLock = new object();
        //Device attributed
        private BorderStyling Style = new BorderStyling();
        #endregion

        #region Public Members
        public ToolTip MessageToolTip = new ToolTip();

        /// <summary>
        /// The centre of the icon as a fraction of the parent's client size; 0.5 means the middle.
        /// </summary>
        public float RelativeX = 0.5f;
        public float RelativeY = 0.5f;
        /// <summary>
        /// The same fractions for the label's centre, kept apart so the label can sit anywhere
        /// relative to the icon.
        /// </summary>
        public float DeviceLabelRelativeX = 0.5f;
        public float DeviceLabelRelativeY = 0.5f;

        /// <summary>
        /// The background worker that implements blinking operation
        /// </summary>
        protected BackgroundWorker Blinker = new BackgroundWorker();

        protected ProgressBar progressBar = new ProgressBar();
        /// <summary>
        /// Held while a timed display sleeps, so only one timed hide runs at a time.
        /// </summary>
        protected object ProgressBarLock = new object();
        #endregion

        #region Public Events
        #endregion

        #region Private Properties
        #endregion

        #region Public Event Handlers
        #endregion

        #region Public Methods

        /// <summary>
        /// Show a progress bar animation for a define period of time
        /// </summary>
        /// <param name="Miliseconds">The time to display the progress bar, in miliseconds</param>
        public void ShowProgressBar(int Miliseconds)
        {
            // Forwards to the UI thread first, because the bar must be shown and brought to the
            // front there.
            if (progressBar.InvokeRequired)
            {
                IntCallback d = new IntCallback(ShowProgressBar);
                progressBar.Invoke(d, new object[] { Miliseconds });
            }
            else
            {
                try
                {
                    progressBar.Visible = true;
                    progressBar.BringToFront();
                    // A separate thread waits out the delay, so the UI thread is not blocked.
                    Thread t = new Thread(ShowProgressBarAux)
                    {
                         Name="Device marquee progress bar"
                    };
                    // The delay is passed as a boxed int and converted in ShowProgressBarAux.
                    t.Start(Miliseconds);
                }
                catch (Exception ex)
                {
                    DeviceInfo.Log(ex);
                }
            }
        }
        /// <summary>
        /// Runs in two phases: on the worker thread with a non-zero delay it sleeps and then calls
        /// itself on the UI thread with 0, which only hides the bar.
        /// </summary>
        private void ShowProgressBarAux(Object Miliseconds)
        {
            int intMiliseconds = Convert.ToInt16(Miliseconds);
            // A delay of 0 skips the lock, because it is the hiding call. A non-zero call leaves
            // at once if another timed display already holds the lock: after ShowProgressBar(2000)
            // and then ShowProgressBar(500) during the wait, the bar still hides after 2000 ms.
            if (intMiliseconds == 0 || Monitor.TryEnter(ProgressBarLock))
            {
                try
                {
                    // This takes the monitor a second time after TryEnter, which is allowed
                    // because it is re-entrant; the finally block's single Exit and the end of
                    // this lock block together release both holds.
                    if (intMiliseconds != 0)
                        lock (ProgressBarLock)
                        {
                            Thread.Sleep(intMiliseconds);
                        }
                    if (progressBar.InvokeRequired)
                    {
                        ObjectCallback d = new ObjectCallback(ShowProgressBarAux);
                        // Invoke blocks this thread until the UI thread has hidden the bar, so the
                        // lock is held until the bar is gone.
                        progressBar.Invoke(d, new object[] { (0) });
                    }
                    else
                    {
                        progressBar.Visible = false;
                    }

                }
                #region Catch exception
                catch (System.Exception ex)
                {
                    progressBar.Visible = false;
                }
                #endregion
                finally
                {
                    // Only the non-zero path took the lock through TryEnter, so only that path
                    // releases it.
                    if (intMiliseconds != 0)
                        Monitor.Exit(ProgressBarLock);
                }
            }
        }

        /// <summary>
        /// Blink the icon thread
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event arguments</param>
        private void Blinker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Style.Blinking goes on and off three times, half a second each, for three
                // seconds in all on the worker thread.
                for (int i = 0; i < 3; i++)
                {
                    Style.Blinking = true;
                    Thread.Sleep(500);
                    Style.Blinking = false;
                    Thread.Sleep(500);
                }
            }
            catch { }
        }
        /// <summary>
        /// Repaints the device icon
        /// </summary>
        public void UpdateIcon()
        {
            // Update paints only the areas already invalidated; it does not invalidate anything
            // itself.
            if (InvokeRequired)
            {
                UpdateCallback d = new UpdateCallback(UpdateIcon);
                Invoke(d, new object[] { });
            }
            else
            {
                //Paints the icon
                Update();
                return;
            }
        }
        /// <summary>
        /// Change the border style of the device icon
        /// </summary>
        /// <param name="NewBorderStyle"></param>
        public void ChangeBorderStyle(BorderStyle NewBorderStyle)
        {
            // Marshalled like the other setters, because BorderStyle must be set on the UI thread.
            if (InvokeRequired)
            {
                ChangeBorderStyleCallback d = new ChangeBorderStyleCallback(ChangeBorderStyle);
                Invoke(d, new object[] { NewBorderStyle });
            }
            else
            {
                //Paints the border
                BorderStyle = NewBorderStyle;
                return;
            }
        }
        /// <summary>
        /// Set the text of the device label
        /// </summary>
        /// <param name="Text">The text to be placed under the icon of the device</param>
        private void SetDeviceLabelText(string Text)
        {
            if (DeviceLabel != null)
                DeviceLabel.Text = Text;   
        }

        /// <summary>
        /// Makes a new delegate around the given one's Invoke, so any earlier callback is replaced
        /// rather than added to.
        /// </summary>
        public void SubscribeUpdateImage(UpdateImageDelegate UpdateImage)
        {
            this.UpdateImage = new UpdateImageDelegate(UpdateImage.Invoke);
        }


        #region Icon Aspect
        /// <summary>
        /// Select an icon
        /// </summary>
        /// <param name="Enable"></param>
        public void Select(bool Enable)
        {
            // Style.Selected drives the border and the position shift in DeviceBox_Paint, and the
            // public flag is used by OnMouseUp to toggle selection.
            Style.Selected = Enable;
            Selected = Enable;
        }
        /// <summary>
        /// Highlight an icon
        /// </summary>
        /// <param name="Enable"></param>
        public void HighlightSelected(bool Enable)
        {
            // Turning the highlight off also clears the network highlight.
            // HighlightSelected(false) calls HighlightNetwork(false), which, if the network
            // highlight was on, clears it and calls HighlightSelected(false) again; that inner
            // call stops, because HighlightNetwork now sees no change.
            if (!Enable)
                HighlightNetwork(false);
            Style.Highlighted = Enable;
            Highlighted = Enable;
        }
        /// <summary>
        /// Highlight the node and the children (network routes)
        /// </summary>
        /// <param name="Enable"></param>
        public void HighlightNetwork(bool Enable)
        {
            // Without this change check, the mutual calls with HighlightSelected would never end.
            if (NetworkHighlighted != Enable)
            {
                NetworkHighlighted = Enable;
                Style.NetworkHighlighted = Enable;
                HighlightSelected(Enable);
            }
        }

        /// <summary>
        /// Merge the image layers of the device icon to produce the displayed image
        /// </summary>
        private Image MergeImages(Image BackgroundImage,
            Image BatteryImage,
            Image AntennaImage)
        {
            //
            // Thread safe
            //
            lock (paintLock)
            {
                // Thread safe
                //
                lock (LockWhileMergingImage)
                {
                    //Tiene que ser un try
                    Image newImage = null;
                    // Clones the background as the canvas, draws the background onto it, lays the
                    // battery and antenna images over it, then adds progress pies. SideOffset is
                    // always 0, so every term using it drops out. The locks are taken with
                    // paintLock first and then the static merge lock.
                    try
                    {
                        //Calculate the displace
                        int displace = (Selected && !DeviceInfo.IsDataNet) ? 3 : 0;


                        int SideOffset = 0;
                        Graphics gr = null;
                        //cloning the background state image
                        newImage = (Image)BackgroundImage.Clone();
                        //creating a graph surface from the 
                        //backgroundstate image
                        gr = Graphics.FromImage(newImage);
                        //drawing the backgroundstate image
                        gr.DrawImageUnscaled(BackgroundImage, -SideOffset, -SideOffset);

                        //if battery image is not null 
                        //draw the battery image on the same surface
                        //as of background image
                        if (BatteryImage != null)
                        {
                            Size size = Size;
                            // At width 38 or more, overlays start at (3,3): a 40-wide unselected
                            // icon draws at (3,3), a selected one at (0,0), and a selected 32-wide
                            // icon at (-3,-3).
                            if (size.Width >= 38)
                                gr.DrawImageUnscaled(BatteryImage, 3 - displace, 3 - displace);
                            else
                                gr.DrawImageUnscaled(BatteryImage, -displace, -displace);
                        }
                        //if antenna image is not null 
                        //draw the antenna image on the same surface
                        //as of background image
                        if (AntennaImage != null)
                            if (Size.Width >= 38)
                                gr.DrawImageUnscaled(AntennaImage, 3 - displace, 3 - displace);
                            else
                                gr.DrawImageUnscaled(AntennaImage, -displace, -displace);
                        // The pie starts at 270 degrees, which is the top, because GDI+ angles run
                        // clockwise from the x axis. The sweep uses integer division: 25 gives
                        // 25*360/100 = 90, a clockwise quarter. For a 40x40 box with border
                        // thickness 2 the pie fills a 30x30 square at (3,3).
                        if (QueueProgress > 0 && QueueProgress <= 100)
                        {
                            // Green pie while downloading, blue otherwise; the two differ only in
                            // colour.
                            if (Downloading)
                                gr.FillPie(DownloadingPieBrush, 3 - SideOffset, 3 - SideOffset,
                                    Width - 6 - 2 * Style.Thickness, Height - 6 - 2 * Style.Thickness,
                                    270, QueueProgress * 360 / (100));
                            else
                                gr.FillPie(PieBrush, 3 - SideOffset, 3 - SideOffset,
                                    Width - 6 + 2 * SideOffset - 2 * Style.Thickness, Height - 6 + 2 * SideOffset - 2 * Style.Thickness,
                                    270, QueueProgress * 360 / (100));
                        }
                        // A smaller purple pie inset 7 pixels; 50 sweeps 180 degrees.
                        if (RefreshChildrenConnectionsProgress > 0)
                        {
                            gr.FillPie(RepeaterRefreshPieBrush, 7 - SideOffset, 7 - SideOffset,
                                Width - 14 + displace - 2 * Style.Thickness, Height - 14 + displace - 2 * Style.Thickness,
                                270, RefreshChildrenConnectionsProgress * 360 / (100));
                        }
                        gr.Save();
                        return newImage;
                    }
                    #region Catch exception
                    catch (System.Exception ex)
                    {
                        // Any failure gives null, and UpdateStateImage turns that into a pending
                        // redraw.
                        return null;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Uses the centre, not the corner, and needs a parent. Location (80,40), size 40x40 and
        /// parent 400x200 give (100/400, 60/200) = (0.25, 0.3).
        /// </summary>
        public void CalculateRelativePosition()
        {
            RelativeX = (float)((Location.X + (Size.Width / 2d)) / this.Parent.ClientSize.Width);
            RelativeY = (float)((Location.Y + (Size.Height / 2d)) / this.Parent.ClientSize.Height);
        }
        /// <summary>
        /// Same calculation for the label, with the label's own size.
        /// </summary>
        public void CalculateDeviceLabelRelativePosition()
        {
            DeviceLabelRelativeX = (float)((DeviceLabel.Location.X + (DeviceLabel.Width / 2d)) / this.Parent.ClientSize.Width);
            DeviceLabelRelativeY = (float)((DeviceLabel.Location.Y + (DeviceLabel.Height / 2d)) / this.Parent.ClientSize.Height);
        }
        /// <summary>
        /// Takes the client size as an argument, so it works without Parent, and it also skips a
        /// null label.
        /// </summary>
        public void CalculateRelativePosition(Size ParentClientSize)
        {
            RelativeX = (float)((Location.X + (Size.Width / 2d)) / ParentClientSize.Width);
            RelativeY = (float)((Location.Y + (Size.Height / 2d)) / ParentClientSize.Height);
            if (DeviceLabel != null)
            {
                DeviceLabelRelativeX = (float)((DeviceLabel.Location.X + (DeviceLabel.Width / 2d)) / ParentClientSize.Width);
                DeviceLabelRelativeY = (float)((DeviceLabel.Location.Y + (DeviceLabel.Height / 2d)) / ParentClientSize.Height);
            }
        }
        /// <summary>
        /// Reverses CalculateRelativePosition, rounding by adding 0.5 before the int cast.
        /// RelativeX 0.25 on an 800-wide parent with a 40-wide icon gives 200 - 20 + 0.5 = 180.5,
        /// so x = 180. The result is then clamped so the icon stays inside.
        /// </summary>
        public void RePosition(Size ParentClientSize)
        {
            //Icon
            int x = (int)((RelativeX * ParentClientSize.Width) - (Size.Width / 2d) + 0.5);
            int y = (int)((RelativeY * ParentClientSize.Height) - (Size.Height / 2d) + 0.5);
            if (x < 0) x = 0;
            else if (x + Size.Width > ParentClientSize.Width) x = ParentClientSize.Width - Size.Width;
            if (y < 0) y = 0;
            else if (y + Size.Height > ParentClientSize.Height) y = ParentClientSize.Height - Size.Height;
            Location = new Point(x, y);

            //Label
            if (DeviceLabel != null)
            {
                // The label is placed from its own fractions and clamped on its own, so the icon
                // and label can end up closer together after a resize.
                x = (int)((DeviceLabelRelativeX * ParentClientSize.Width) - (DeviceLabel.Width / 2d) + 0.5);
                y = (int)((DeviceLabelRelativeY * ParentClientSize.Height) - (DeviceLabel.Height / 2d) + 0.5);
                if (x < 0) x = 0;
                else if (x + DeviceLabel.Width > ParentClientSize.Width) x = ParentClientSize.Width - DeviceLabel.Width;
                if (y < 0) y = 0;
                else if (y + DeviceLabel.Height > ParentClientSize.Height) y = ParentClientSize.Height - DeviceLabel.Height;
                DeviceLabel.Location = new Point(x, y);
            }
        }
        #endregion //End Icon Aspect
        /// <summary>
        /// Redraws only if the progress or the downloading flag changed, or if an earlier merge
        /// failed.
        /// </summary>
        public void UpdateQueueProgress(byte QueueProgress, bool Downloading)
        {
            if (this.QueueProgress != QueueProgress ||
                this.Downloading != Downloading ||
                IconImageMustBeUpdated)
            {
                this.Downloading = Downloading;
                this.QueueProgress = QueueProgress;
                UpdateImage.Invoke();
            }
        }
        /// <summary>
        /// The downloading flag stays as it was.
        /// </summary>
        public void UpdateQueueProgress(byte QueueProgress)
        {
            if (this.QueueProgress != QueueProgress || IconImageMustBeUpdated)
            {
                this.QueueProgress = QueueProgress;
                UpdateImage.Invoke();
            }
        }
        /// <summary>
        /// Redraws every time, with no change check.
        /// </summary>
        public void UpdateQueueProgress()
        {
            UpdateImage.Invoke();
        }

        /// <summary>
        /// Return the correct battery icon state
        /// </summary>
        /// <param name="BatteryLevel">Battery level in %</param>
        /// <returns></returns>
        public BatteryStatesEnum GetBatteryState(byte BatteryLevel)
        {
            // Ranges: 0-10 empty, 11-25 level 1, 26-50 level 2, 51-75 level 3, 76-100 level 4,
            // 101-199 NotInitialized, 200-255 AC. For example, 30 gives BatteryLevel2.
            if (BatteryLevel < 11)
                return BatteryStatesEnum.BatteryLevelEmpty;
            else if (BatteryLevel < 26)
                return BatteryStatesEnum.BatteryLevel1;
            else if (BatteryLevel < 51)
                return BatteryStatesEnum.BatteryLevel2;
            else if (BatteryLevel < 76)
                return BatteryStatesEnum.BatteryLevel3;
            else if (BatteryLevel < 101)
                return BatteryStatesEnum.BatteryLevel4;
            else if (BatteryLevel >= 200)
                return BatteryStatesEnum.AC;
            else
                return BatteryStatesEnum.NotInitialized;
        }
        /// <summary>
        /// Update/change the battery state (graphical) of the device icon
        /// </summary>
        /// <param name="BatteryLevel">Battery level in %</param>
        public void UpdateBatteryState(byte BatteryLevel, bool ForceUpdateImage)
        {
            // A new state alone is only recorded; the callback runs only when forced or when an
            // earlier merge failed, so the new battery layer appears on a later redraw.
            BatteryStatesEnum bs = GetBatteryState(BatteryLevel);
            if (bs != BatteryState || ForceUpdateImage || IconImageMustBeUpdated)
            {
                BatteryState = bs;
                if (ForceUpdateImage || IconImageMustBeUpdated)
                    UpdateImage.Invoke();
            }
        }
        /// <summary>
        /// Update/change the antenna state (graphical) of the device icon
        /// </summary>
        public void UpdateAntennaState(AntennaStatesEnum NewAntennaState, bool ForceUpdateImage)
        {
            // Same rule as the battery: a changed antenna state without a force or a pending retry
            // is stored but not drawn yet.
            if (NewAntennaState != AntennaState || ForceUpdateImage || IconImageMustBeUpdated)
            {
                AntennaState = NewAntennaState;
                if (ForceUpdateImage || IconImageMustBeUpdated)
                    UpdateImage.Invoke();
            }
        }
        /// <summary>
        /// Update/change the background state (graphical) of the device icon
        /// </summary>
        /// <param name="NewBackgroundState"></param>
        public void UpdateBackgroundState(BackgroundStatesEnum NewBackgroundState)
        {
            //Sometimes conectors dit a pulsation. This call to UpdateImage prevents it.
            BackgroundState = NewBackgroundState;
            // Redraws every time, even when the state is unchanged.
            UpdateImage.Invoke();
        }
        /// <summary>
        /// Compares all three layers and calls the callback at most once, however many of them
        /// changed.
        /// </summary>
        public void UpdateIconState(BackgroundStatesEnum NewBackgroundState,
            AntennaStatesEnum NewAntennaState, BatteryStatesEnum NewBatteryState, bool ForceUpdateImage)
        {
            bool Update = false;
            if (BackgroundState != NewBackgroundState)
            {
                Update = true;
                BackgroundState = NewBackgroundState;
            }
            if (AntennaState != NewAntennaState)
            {
                Update = true;
                AntennaState = NewAntennaState;
            }
            if (BatteryState != NewBatteryState)
            {
                Update = true;
                BatteryState = NewBatteryState;
            }
            if (ForceUpdateImage || Update || IconImageMustBeUpdated)
                UpdateImage.Invoke();
        }
        /// <summary>
        /// Merges the given layers and sets the result as the image of the device icon
        /// </summary>
        /// <returns>True if the image was updated</returns>
        public bool UpdateStateImage(Image BackgroundImage, Image BatteryImage, Image AntennaImage)
        {
            try
            {
                Image img = MergeImages(BackgroundImage, BatteryImage, AntennaImage);
                // The assignment inside the test sets IconImageMustBeUpdated to true when the
                // merge failed; a success clears it, which stops the forced retries in the update
                // methods.
                if ((IconImageMustBeUpdated = (img == null)) == false)
                {
                    Image = img;
                    return true;
                }
                else return false;
            }
            #region Catch exception
            catch (System.Exception ex)
            {
                // An exception is treated like a failed merge, so the next update call tries
                // again.
                IconImageMustBeUpdated = true;
                return false;
            }
            #endregion

        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Component designer initializer
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();

            // DeviceBox
            this.BackColor = Color.DeepSkyBlue;
            this.Resize += new EventHandler(this.DeviceBox_Resize);
            this.Paint += new PaintEventHandler(this.DeviceBox_Paint);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Raises the double-click event before the base handler runs.
        /// </summary>
        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            DeviceBoxDoubleClickEvent(this, new EventArgs());
            base.OnMouseDoubleClick(e);
        }
        /// <summary>
        /// Shows of hide the device icon
        /// </summary>
        /// <param name="Enable">True shows, False hides</param>
        public void Show(bool Enable)
        {
            // Marshalled to the UI thread; the label follows through OnVisibleChanged.
            if (InvokeRequired)
            {
                ShowCallback d = new ShowCallback(Show);
                Invoke(d, new object[] { Enable });
            }
            else
            {
                Visible = Enable;
                return;
            }
        }
        /// <summary>
        /// Sets the label's visibility exactly as asked, without the map-view setting check that
        /// OnVisibleChanged and TextChanged apply.
        /// </summary>
        public void ShowLabel(bool Enable)
        {
            if (InvokeRequired)
            {
                ShowCallback d = new ShowCallback(ShowLabel);
                Invoke(d, new object[] { Enable });
            }
            else
            {
                if (DeviceLabel != null)
                    DeviceLabel.Visible = Enable;
                return;
            }
        }
        public void EnableIcon(bool Enable)
        {
            
        }

        /// <summary>
        /// Starts the background worker that implements the blinking
        /// of the device icon
        /// </summary>
        public void StartBlinking()
        {
            // Ignored while a blink is running, so repeated calls do not make it longer.
            if (!Blinker.IsBusy)
                Blinker.RunWorkerAsync();
        }
        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Uses the same visibility rule as OnVisibleChanged: the setting is on, the icon is
        /// visible and the text is not empty.
        /// </summary>
        private void DeviceLabel_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
                ((System.Windows.Forms.Label)sender).Visible = SettingsFile.BaseSettings.DisplayDeviceLabelOnMapView && Visible && ((System.Windows.Forms.Label)sender).Text != "";
        }
        /// <summary>
        /// base.OnMouseMove raises this box's MouseMove event with the label's coordinates and
        /// skips the box's own drag override.
        /// </summary>
        private void DeviceLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if (Dragging)
            {
                //retrieve the current control
                System.Windows.Forms.Label ctrl = ((System.Windows.Forms.Label)sender);
                //set the cursor to special style
                Cursor = Cursors.SizeAll;
                //calculate the new position of the control
                int x = (ctrl.Left + e.X) - startx;
                // A label at left 100, grabbed at x 10 with the mouse now at x 25, moves to 100 +
                // 25 - 10 = 115.
                int y = (ctrl.Top + e.Y) - starty;
                //validate if the new position is inside the main form
                x = x < 0 ? 0 : x + (ctrl.Width) > this.Parent.ClientRectangle.Width ? this.Parent.ClientRectangle.Width - ctrl.Width : x;
                // Keeps the label inside the parent's client area on both axes.
                y = y < 0 ? 0 : y + (ctrl.Height) > this.Parent.ClientRectangle.Height ? this.Parent.ClientRectangle.Height - ctrl.Height : y;
                //set the new location for the control
                ctrl.Left = x;
                ctrl.Top = y;
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Unlike a press on the icon, this raises no start-moving event and brings nothing to the
        /// front.
        /// </summary>
        private void DeviceLabel_MouseDown(object sender, MouseEventArgs e)
        {
            //capture the init location for the drag
            if (!LockMovement)
            {
                Dragging = true;
                startx = e.X;
                starty = e.Y;
            }
            base.OnMouseDown(e);
            // While the label is held the box draws its selected border and shift; this sets only
            // Style, not Select or the Selected field, and mouse-up clears it.
            Style.Selected = true;
        }
        private void DeviceLabel_MouseUp(object sender, MouseEventArgs e)
        {
            //drops the drag
            Dragging = false;
            Cursor = Cursors.Arrow;
            // Only the label's fractions change here; the icon's stay as they were.
            CalculateDeviceLabelRelativePosition();
            base.OnMouseUp(e);
            Style.Selected = false;
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }
        /// <summary>
        /// The label follows the icon's visibility, but only while the setting is on and the label
        /// has text.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (DeviceLabel !=null)
                DeviceLabel.Visible = SettingsFile.BaseSettings.DisplayDeviceLabelOnMapView && Visible && DeviceLabel.Text != "";
        }
        #endregion

        /// <summary>
        /// Triggered when the mouse button is pressed over the device icon
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //capture the mousedown and deal with it
            if (BringControlToTop != null)
            {
                //capture the init location for the drag
                if (!LockMovement)
                {
                    // The start-moving event is raised before the drag state is set, and only when
                    // movement is not locked.
                    DeviceBoxStartMovingEvent(this, new EventArgs());
                    LastClickTime = DateTime.Now;//time doesn't seem to be used
                    Dragging = true;
                    startx = e.X;
                    starty = e.Y;
                }
                // This is reached only when BringControlToTop is set; otherwise the base handler
                // never runs and MouseDown subscribers get nothing.
                base.OnMouseDown(e);
                BringControlToTop(this);
                if (DeviceLabel !=null)
                {
                    // The label is raised after the icon so it stays on top, and its text turns
                    // red while the icon is pressed.
                    BringControlToTop(DeviceLabel);
                    DeviceLabel.ForeColor = Color.Red;
                }
            }
        }
        /// <summary>
        /// Triggered when the mouse is moved over the device icon; drags it while a drag is in progress
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // e.X is measured from the box, which moves with each step, so Left + e.X - startx
            // keeps the grabbed point under the cursor: Left 200, startx 15 and e.X 25 give 210.
            if (Dragging)
            {
                //set the cursor to special style
                Cursor = Cursors.SizeAll;
                //calculate the new position of the control
                int x = (Left + e.X) - startx;
                int y = (Top + e.Y) - starty;

                //validate if the new position is inside the main form
                x = x < 0 ? 0 : x + (Width) > this.Parent.ClientRectangle.Width ? this.Parent.ClientRectangle.Width - Width : x;
                y = y < 0 ? 0 : y + (Height) > this.Parent.ClientRectangle.Height ? this.Parent.ClientRectangle.Height - Height : y;

                // The deltas are taken after clamping, so the label moves only as far as the icon
                // really moved; the label is then clamped again by itself.
                DeltaX = x - Left;
                DeltaY = y - Top;

                //set the new location for the control
                Left = x;
                Top = y;
                if (DeviceLabel !=null)
                {
                    x = DeviceLabel.Location.X + DeltaX;
                    y = DeviceLabel.Location.Y + DeltaY;
                    //validate if the new position is inside the main form
                    x = x < 0 ? 0 : x + (DeviceLabel.Width) > this.Parent.ClientRectangle.Width ? this.Parent.ClientRectangle.Width - DeviceLabel.Width : x;
                    y = y < 0 ? 0 : y + (DeviceLabel.Height) > this.Parent.ClientRectangle.Height ? this.Parent.ClientRectangle.Height - DeviceLabel.Height : y;
                    DeviceLabel.Location = new Point(x, y);
                }
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Triggered when the mouse button is released while being placed over the device icon
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            //drops the drag
            Dragging = false;
            Cursor = Cursors.Arrow;
            // A Ctrl-release toggles selection, even after a drag, except in the listed background
            // states, the enum's default value and NotInitialized.
            if (Control.ModifierKeys == Keys.Control && 
            BackgroundState != BackgroundStatesEnum.CoordinatorOnline &&
            BackgroundState != BackgroundStatesEnum.DeviceIsOffline &&
            BackgroundState != BackgroundStatesEnum.RouterOffline &&
            BackgroundState != BackgroundStatesEnum.CoordinatorOffline &&
            BackgroundState != default(BackgroundStatesEnum) &&
            BackgroundState != BackgroundStatesEnum.NotInitialized)
                Select(!Selected);
            // Both positions are stored and the finish event is raised on every release, even one
            // without a drag.
            CalculateRelativePosition();
            CalculateDeviceLabelRelativePosition();
            DeviceBoxFinishMovingEvent(this, new EventArgs());
            base.OnMouseUp(e);
            if (DeviceLabel != null)
                DeviceLabel.ForeColor = Color.Black;
        }

        /// <summary>
        /// Paints the device icon control
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            //
            // Thread safe
            //
            lock (paintLock)
            {
                // Any exception from base painting is swallowed, so a failed paint leaves the
                // control as it was.
                try
                {
                    //Basic Paint
                    base.OnPaint(pe);
                }
                catch { }
            }
        }
        /// <summary>
        /// Paints on the border of the device icon
        /// </summary>
        private void DeviceBox_Paint(object sender, PaintEventArgs e)
        {
            // This is raised from base.OnPaint inside OnPaint's lock. It clips to the Style
            // rectangle, forces Size back to the stored snapshot, applies the selection shift,
            // then draws the border on all four sides.
            try
            {
                //
                // Thread safe
                //
                lock (paintLock)
                {
                    //Content area only
                    e.Graphics.SetClip(Style.Rectangle);
                    //Match size
                    Size = Style.Size;
                    Offset();//Center when selected
                    //Paint border
                    ControlPaint.DrawBorder(e.Graphics, //Surface
                        Style.Rectangle, //Area
                        Style.Color, Style.Thickness, Style.Border, //Top
                        Style.Color, Style.Thickness, Style.Border, //Left
                        Style.Color, Style.Thickness, Style.Border, //Bottom
                        Style.Color, Style.Thickness, Style.Border); //Right
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// The XOR is true when the wanted shift (selected or network-highlighted) differs from the
        /// shift already applied. With ThicknessWhenSelected 3, selecting moves (100,100) to
        /// (97,97) and deselecting moves it back. Flipping Style.Offset keeps each move from being
        /// applied twice.
        /// </summary>
        private void Offset()
        {
            if ((Style.Selected || Style.NetworkHighlighted) ^ Style.Offset)
            {
                int offset = Style.Offset ? Style.ThicknessWhenSelected : -Style.ThicknessWhenSelected;
                Point newpos = Location;
                newpos.Offset(offset, offset);
                Location = newpos;
                Style.Offset = !Style.Offset;
            }
        }
        /// <summary>
        /// Invalidates the whole control, so the border is drawn again at the new size.
        /// </summary>
        private void DeviceBox_Resize(object sender, EventArgs e)
        {
            //
            // Thread safe
            //
            lock (paintLock)
            {
                //Paint border
                Invalidate();
            }
        }
        public void BeginInit()
        {
        }
        public void EndInit()
        {
        }
    }
}
