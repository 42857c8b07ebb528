/*
 * Shows test results in a window. The left side is a tree with one node per tester, named after
 * its description. Selecting a node fills the right pane with report items for that tester's
 * description and each of its sub-testers. Testers come either from a finished run or from test
 * files the user picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorbeRio.Testers.Generic;
using DorbeRio.Definitions.General;

namespace DorbeRio.Forms.Common.Test {
	public partial class ReportViewer : Form {
		private Tester[] Testers;

		public ReportViewer(Tester[] testers) {
			InitializeComponent();

			deviceTreeView.ImageList = StaticResources.ResultImageList;

			this.Testers = testers;
		}

		public static void ShowReports(IWin32Window owner, params Tester[] testers) {
			ReportViewer rv = new ReportViewer(testers);
			foreach (Tester tester in testers) {
				rv.Add(tester);
			}
			rv.Show(owner);
		}
		public static void LoadFiles(IWin32Window owner) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.DefaultExt = Tester.TEST_FILE_EXTENSION;
			ofd.Filter = Tester.TEST_FILE_FILTER;
			ofd.Multiselect = true;
			if (ofd.ShowDialog(owner) == DialogResult.OK) {
				List<Tester> loadedTesters = new List<Tester>();
				foreach (string testFileName in ofd.FileNames) {
					// Files without the test extension, and files that Tester.Load returns null
					// for, are skipped. If nothing loads, an empty viewer is still shown.
					if (testFileName.EndsWith(Tester.TEST_FILE_EXTENSION)) {
						Tester tester = Tester.Load(testFileName);
						if (tester != null) {
							loadedTesters.Add(tester);
						}
					}
				}
				ShowReports(owner, loadedTesters.ToArray());
			}
		}
		private void Add(Tester tester) {
			var tn = createTreeNode(tester);
			// Nodes are keyed by description name. A later tester with the same name replaces the
			// earlier node, and the new node goes to the end of the list.
			if (deviceTreeView.Nodes.ContainsKey(tn.Name)) {
				deviceTreeView.Nodes.RemoveByKey(tn.Name);
			}
			deviceTreeView.Nodes.Add(tn);
		}
		private TreeNode createTreeNode(Tester tester) {
			// The AllPassed value is used as an image index into StaticResources.ResultImageList,
			// for both the normal and the selected image.
			var img = (int)tester.AllPassed;
			TreeNode tn = new TreeNode(tester.Description.Name, img, img);
			tn.Name = tester.Description.Name;
			return tn;
		}

		private FlowLayoutPanel createReportsFlowLayoutPanel(TreeNode treeNode) {
			var p = new FlowLayoutPanel();
			p.Dock = DockStyle.Fill;
			p.AutoScroll = true;
			p.Controls.AddRange(createReportViewItems(treeNode));
			return p;
		}
		private Control[] createReportViewItems(TreeNode treeNode) {
			List<Control> retList = new List<Control>();

			// Every node was built from an entry in Testers, so Last finds a match.
			var tester = this.Testers.Last(x => x.Description.Name == treeNode.Name);
			retList.Add(new ReportViewItem(tester.Description));
			foreach (var item in tester.GetTesters()) {
				retList.Add(new ReportViewItem(item));
			}
			return retList.ToArray();
		}

		private void deviceTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			FlowLayoutPanel p = createReportsFlowLayoutPanel(e.Node);
			// Each selection builds a new panel and replaces the right pane's contents with it.
			this.splitContainer1.Panel2.Controls.Clear();
			this.splitContainer1.Panel2.Controls.Add(p);
		}
	}
}
