namespace DorbeRio.Forms.Common.Test {
	partial class ReportViewer {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.deviceTreeView = new System.Windows.Forms.TreeView();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.deviceTreeView);
			this.splitContainer1.Size = new System.Drawing.Size(547, 397);
			this.splitContainer1.SplitterDistance = 182;
			this.splitContainer1.TabIndex = 0;
			// 
			// deviceTreeView
			// 
			this.deviceTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceTreeView.Location = new System.Drawing.Point(0, 0);
			this.deviceTreeView.Name = "deviceTreeView";
			this.deviceTreeView.Size = new System.Drawing.Size(182, 397);
			this.deviceTreeView.TabIndex = 0;
			this.deviceTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.deviceTreeView_AfterSelect);
			// 
			// ReportViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(547, 397);
			this.Controls.Add(this.splitContainer1);
			this.Name = "ReportViewer";
			this.Text = "ReportViewer";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView deviceTreeView;
	}
}
