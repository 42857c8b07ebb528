/*
 * Shows one device as a picture with its serial number and status, and lets the user remove it or
 * change its connection. The constructor looks up the device by serial number in the shared
 * settings device list and keeps that entry. The context menu reads the entry's Connected and
 * Connecting flags to pick which items show, and the connect, reconnect and disconnect items call
 * the list's Connect or Disconnect with the same serial number. Removal, either by a click in the
 * picture's top-left 16 by 16 area or by the menu item, goes through the delegate given to the
 * constructor, which receives this control.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System;
using System.Drawing;
using IxtaVex.Communication;

namespace DataNetR3.Controls
{
    public class CoolTrakDeviceControl : UserControl
    {
        /// <summary>
        /// The serial number lives only in the label text; the protected setter lets outside code
        /// read it but not change it.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return SerialNumberLabel.Text;
            }
            protected set
            {
                SerialNumberLabel.Text = value;
            }
        }

        public string Status
        {
            get
            {
                return StatusLabel.Text;
            }
            set
            {
                StatusLabel.Text = value;
            }
        }

        public Image Image
        {
            get
            {
                return ImageBox.Image;
            }
            set
            {
                // Stores a copy, so the remove-button overlay drawn next lands on the copy and the
                // caller's image is left untouched; null clears the picture and skips the overlay.
                ImageBox.Image = value == null ? null : (Image)value.Clone();
                if (value != null)
                {
                    MergeImageWithRemoveButton();
                }
            }
        }

        /// <summary>
        /// Always the origin (0,0), the picture's top-left corner; both the overlay drawing and the
        /// click hit test read it, so changing it moves both together.
        /// </summary>
        private Point RemoveButtonLocation
        {
            get
            {
                int x = 0;
                int y = 0;
                return new Point(x,y);
            }
        }

        protected RemoveControlDelegate RemoveControl;
        protected IxtaVex.Communication.TCPToComDevice DeviceInfo;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox ImageBox;
        private System.Windows.Forms.Label SerialNumberLabel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;

        private object ContextMenuStripLock = new object();


        public CoolTrakDeviceControl(RemoveControlDelegate RemoveControl, string SerialNumber)
        {
            // Must run first, because the SerialNumber setter writes to SerialNumberLabel, which
            // is null until InitializeComponent creates it.
            InitializeComponent();
            this.RemoveControl = RemoveControl;
            this.SerialNumber = SerialNumber;

            // The entry kept here is what the Opening check and the menu handlers consult.
            DeviceInfo = SettingsFile.BaseSettings.TCPToComDeviceList[SerialNumber];
            // Status is read once here; afterwards it changes only through the public Status
            // setter.
            Status = DeviceInfo.Status;
        }
        private void MergeImageWithRemoveButton()
        {
            // Draws onto the image held by ImageBox, which is the copy made in the Image setter,
            // so the button becomes part of that bitmap.
            using (var graphics = Graphics.FromImage(this.Image))
            {
                Point p = RemoveButtonLocation;
                graphics.DrawImage(DataNetR3.Properties.Resources.removebutton, p.X, p.Y);
            }

        }
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            Point p = RemoveButtonLocation;

            // Example: with the location at (0,0), a click at (10,5) removes the control and a
            // click at (20,5) does not.
            Rectangle remove = new Rectangle(p.X, p.Y, 16, 16);
            // MousePosition is in screen coordinates; converting it to ImageBox client coordinates
            // makes it comparable with the rectangle.
            Point pt = ImageBox.PointToClient(System.Windows.Forms.Control.MousePosition);

            if (remove.Contains(pt))
            {
                RemoveControl(this);
            }
            else
            {
                Console.Write("false flag");
            }
        }

        private void RemoveMenuItem_Click(object sender, EventArgs e)
        {
            this.RemoveControl(this);
        }

        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            lock (ContextMenuStripLock)
            {
                // A device that is Connecting but not Connected shows Reconnect and Disconnect and
                // hides Connect, while an idle one shows only Connect; Remove is never hidden
                // here.
                bool show = DeviceInfo.Connected || DeviceInfo.Connecting;
                this.connectToolStripMenuItem.Visible = !show;
                this.reconnectToolStripMenuItem.Visible = this.disconnectToolStripMenuItem.Visible = show;
            }
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Reconnect item is wired to this handler too.
            SettingsFile.BaseSettings.TCPToComDeviceList.Connect(this.DeviceInfo.SerialNumber);
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsFile.BaseSettings.TCPToComDeviceList.Disconnect(this.DeviceInfo.SerialNumber);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the context menu strip created with it in
                // InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoolTrakDeviceControl));
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.ImageBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ImageBox)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // SerialNumberLabel
            // 
            resources.ApplyResources(this.SerialNumberLabel, "SerialNumberLabel");
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            // 
            // StatusLabel
            // 
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.Name = "StatusLabel";
            // 
            // ImageBox
            // 
            this.ImageBox.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.ImageBox, "ImageBox");
            this.ImageBox.Name = "ImageBox";
            this.ImageBox.TabStop = false;
            this.ImageBox.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.reconnectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // reconnectToolStripMenuItem
            // 
            this.reconnectToolStripMenuItem.Name = "reconnectToolStripMenuItem";
            resources.ApplyResources(this.reconnectToolStripMenuItem, "reconnectToolStripMenuItem");
            this.reconnectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            resources.ApplyResources(this.disconnectToolStripMenuItem, "disconnectToolStripMenuItem");
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.RemoveMenuItem_Click);
            // 
            // CoolTrakDeviceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.SerialNumberLabel);
            this.Controls.Add(this.ImageBox);
            this.Name = "CoolTrakDeviceControl";
            ((System.ComponentModel.ISupportInitialize)(this.ImageBox)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
