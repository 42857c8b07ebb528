namespace DataNetR3.Dialogs
{
    partial class GSMDeviceListDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSMDeviceListDialog));
            this.SerialNumberBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ConnectAllButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.AddButton = new System.Windows.Forms.Button();
            this.GSMDeviceFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.DisconnectAllButton = new System.Windows.Forms.Button();
            this.AutoConnectCheckBox = new System.Windows.Forms.CheckBox();
            this.DeviceListGroup = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.DNSTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.AddressLabel = new System.Windows.Forms.Label();
            this.DNSStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.PortTextBox = new System.Windows.Forms.TextBox();
            this.PortLabel = new System.Windows.Forms.Label();
            this.StatusImageList = new System.Windows.Forms.ImageList(this.components);
            this.StatusTimer = new System.Windows.Forms.Timer(this.components);
            this.DeviceListGroup.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DNSStatusPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // SerialNumberBox
            // 
            resources.ApplyResources(this.SerialNumberBox, "SerialNumberBox");
            this.SerialNumberBox.Name = "SerialNumberBox";
            this.SerialNumberBox.TextChanged += new System.EventHandler(this.SerialNumberBox_TextChanged);
            this.SerialNumberBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SerialNumberBox_KeyUp);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ConnectAllButton
            // 
            this.ConnectAllButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ConnectAllButton, "ConnectAllButton");
            this.ConnectAllButton.Name = "ConnectAllButton";
            this.ConnectAllButton.UseVisualStyleBackColor = true;
            this.ConnectAllButton.Click += new System.EventHandler(this.ConnectAllButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // AddButton
            // 
            resources.ApplyResources(this.AddButton, "AddButton");
            this.AddButton.FlatAppearance.BorderSize = 0;
            this.AddButton.Image = global::DataNetR3.Properties.Resources.add;
            this.AddButton.Name = "AddButton";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // GSMDeviceFlowLayout
            // 
            resources.ApplyResources(this.GSMDeviceFlowLayout, "GSMDeviceFlowLayout");
            this.GSMDeviceFlowLayout.Name = "GSMDeviceFlowLayout";
            this.GSMDeviceFlowLayout.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.GSMDeviceFlowLayout_ControlCountChanged);
            this.GSMDeviceFlowLayout.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.GSMDeviceFlowLayout_ControlCountChanged);
            // 
            // DisconnectAllButton
            // 
            this.DisconnectAllButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.DisconnectAllButton, "DisconnectAllButton");
            this.DisconnectAllButton.Name = "DisconnectAllButton";
            this.DisconnectAllButton.UseVisualStyleBackColor = true;
            this.DisconnectAllButton.Click += new System.EventHandler(this.DisconnectAllButton_Click);
            // 
            // AutoConnectCheckBox
            // 
            resources.ApplyResources(this.AutoConnectCheckBox, "AutoConnectCheckBox");
            this.AutoConnectCheckBox.Name = "AutoConnectCheckBox";
            this.AutoConnectCheckBox.UseVisualStyleBackColor = true;
            // 
            // DeviceListGroup
            // 
            this.DeviceListGroup.Controls.Add(this.label1);
            this.DeviceListGroup.Controls.Add(this.GSMDeviceFlowLayout);
            this.DeviceListGroup.Controls.Add(this.AddButton);
            this.DeviceListGroup.Controls.Add(this.SerialNumberBox);
            resources.ApplyResources(this.DeviceListGroup, "DeviceListGroup");
            this.DeviceListGroup.Name = "DeviceListGroup";
            this.DeviceListGroup.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DNSTextBox);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.AddressLabel);
            this.groupBox2.Controls.Add(this.DNSStatusPictureBox);
            this.groupBox2.Controls.Add(this.PortTextBox);
            this.groupBox2.Controls.Add(this.PortLabel);
            this.groupBox2.Controls.Add(this.AutoConnectCheckBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // DNSTextBox
            // 
            resources.ApplyResources(this.DNSTextBox, "DNSTextBox");
            this.DNSTextBox.Name = "DNSTextBox";
            this.DNSTextBox.Leave += new System.EventHandler(this.DNSTextBox_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // AddressLabel
            // 
            resources.ApplyResources(this.AddressLabel, "AddressLabel");
            this.AddressLabel.Name = "AddressLabel";
            // 
            // DNSStatusPictureBox
            // 
            resources.ApplyResources(this.DNSStatusPictureBox, "DNSStatusPictureBox");
            this.DNSStatusPictureBox.Name = "DNSStatusPictureBox";
            this.DNSStatusPictureBox.TabStop = false;
            // 
            // PortTextBox
            // 
            resources.ApplyResources(this.PortTextBox, "PortTextBox");
            this.PortTextBox.Name = "PortTextBox";
            this.PortTextBox.Leave += new System.EventHandler(this.PortTextBox_Leave);
            // 
            // PortLabel
            // 
            resources.ApplyResources(this.PortLabel, "PortLabel");
            this.PortLabel.Name = "PortLabel";
            // 
            // StatusImageList
            // 
            this.StatusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StatusImageList.ImageStream")));
            this.StatusImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.StatusImageList.Images.SetKeyName(0, "Error");
            this.StatusImageList.Images.SetKeyName(1, "OK");
            // 
            // StatusTimer
            // 
            this.StatusTimer.Enabled = true;
            this.StatusTimer.Interval = 500;
            this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
            // 
            // GSMDeviceListDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.DeviceListGroup);
            this.Controls.Add(this.DisconnectAllButton);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.ConnectAllButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GSMDeviceListDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.GSMDeviceListDialog_Load);
            this.DeviceListGroup.ResumeLayout(false);
            this.DeviceListGroup.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DNSStatusPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.TextBox SerialNumberBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ConnectAllButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.FlowLayoutPanel GSMDeviceFlowLayout;
        private System.Windows.Forms.Button DisconnectAllButton;
        private System.Windows.Forms.CheckBox AutoConnectCheckBox;
        private System.Windows.Forms.GroupBox DeviceListGroup;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox DNSTextBox;
        private System.Windows.Forms.TextBox PortTextBox;
        private System.Windows.Forms.Label PortLabel;
        private System.Windows.Forms.PictureBox DNSStatusPictureBox;
        private System.Windows.Forms.ImageList StatusImageList;
        private System.Windows.Forms.Label AddressLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer StatusTimer;
    }
}
