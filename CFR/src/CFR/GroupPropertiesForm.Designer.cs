using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CFR
{
    partial class GroupPropertiesForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button CancelFormButton;
        private System.Windows.Forms.Button OKFormButton;
        private System.Windows.Forms.TreeView PrivilegesTreeView;
        private System.Windows.Forms.Label GroupNameLabel;
        private System.Windows.Forms.TextBox GroupNameTextBox;
        private System.Windows.Forms.ImageList imageList1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupPropertiesForm));
            this.CancelFormButton = new System.Windows.Forms.Button();
            this.OKFormButton = new System.Windows.Forms.Button();
            this.PrivilegesTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.GroupNameLabel = new System.Windows.Forms.Label();
            this.GroupNameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // CancelFormButton
            // 
            resources.ApplyResources(this.CancelFormButton, "CancelFormButton");
            this.CancelFormButton.Name = "CancelFormButton";
            this.CancelFormButton.UseVisualStyleBackColor = true;
            this.CancelFormButton.Click += new System.EventHandler(this.CancelFormButton_Click);
            // 
            // OKFormButton
            // 
            resources.ApplyResources(this.OKFormButton, "OKFormButton");
            this.OKFormButton.Name = "OKFormButton";
            this.OKFormButton.UseVisualStyleBackColor = true;
            this.OKFormButton.Click += new System.EventHandler(this.OKFormButton_Click);
            // 
            // PrivilegesTreeView
            // 
            this.PrivilegesTreeView.CheckBoxes = true;
            resources.ApplyResources(this.PrivilegesTreeView, "PrivilegesTreeView");
            this.PrivilegesTreeView.ImageList = this.imageList1;
            this.PrivilegesTreeView.Name = "PrivilegesTreeView";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "datpass_app_16pxl_icon.ico");
            this.imageList1.Images.SetKeyName(1, "MicroLog.ico");
            this.imageList1.Images.SetKeyName(2, "DataNet.ico");
            this.imageList1.Images.SetKeyName(3, "DataSuite.png");
            // 
            // GroupNameLabel
            // 
            resources.ApplyResources(this.GroupNameLabel, "GroupNameLabel");
            this.GroupNameLabel.Name = "GroupNameLabel";
            // 
            // GroupNameTextBox
            // 
            resources.ApplyResources(this.GroupNameTextBox, "GroupNameTextBox");
            this.GroupNameTextBox.Name = "GroupNameTextBox";
            this.GroupNameTextBox.Leave += new System.EventHandler(this.GroupNameTextBox_Leave);
            // 
            // GroupPropertiesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupNameTextBox);
            this.Controls.Add(this.GroupNameLabel);
            this.Controls.Add(this.PrivilegesTreeView);
            this.Controls.Add(this.CancelFormButton);
            this.Controls.Add(this.OKFormButton);
            this.Name = "GroupPropertiesForm";
            this.Load += new System.EventHandler(this.GroupPropertiesForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupPropertiesForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
//-------------------------------------------------------------------------------------------------------    
        private void HideCheckBox(TreeView tvw, TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }
//-------------------------------------------------------------------------------------------------------
        const int TV_FIRST = 0x1100;
        const int TVIF_STATE = 8;
        const int TVIS_STATEIMAGEMASK = 61440;
        const int TVM_SETITEM = TV_FIRST + 63;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]

        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg,
        IntPtr wParam, ref TVITEM lParam);    

        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }
    }
}
