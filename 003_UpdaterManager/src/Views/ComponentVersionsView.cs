/*
 * Shows a dialog that lists, for one update, each subfolder of its Files directory with the file
 * version of every file inside it, and copies that listing to the clipboard as tab-separated text.
 * UpdateId must be set before the form loads, because the Load handler builds the tree from it.
 * Resizing keeps the two copy buttons centred side by side.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using CommonTools;
using Updater.Utilities;

namespace Updater.Manager.Views {
	public class ComponentVersionsView : Form {
		private TreeListView ComponentTree;
		private Button CopyExecutableButton;
		private Button CopyAllButton;
		private string updateId;
		private IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentTree = new TreeListView();
			CopyExecutableButton = new Button();
			CopyAllButton = new Button();
			((ISupportInitialize)ComponentTree).BeginInit();
			SuspendLayout();
			//
			// ComponentTree
			//
			ComponentTree.Images = null;
			ComponentTree.Location = new Point(8, 8);
			ComponentTree.Name = "ComponentTree";
			ComponentTree.Size = new Size(474, 451);
			ComponentTree.TabIndex = 0;
			ComponentTree.Text = "ComponentTree";
			//
			// CopyExecutableButton
			//
			CopyExecutableButton.Anchor = AnchorStyles.Bottom;
			CopyExecutableButton.Location = new Point(74, 465);
			CopyExecutableButton.Name = "CopyExecutableButton";
			CopyExecutableButton.Size = new Size(150, 23);
			CopyExecutableButton.TabIndex = 1;
			CopyExecutableButton.Text = "Copy Executable Details";
			CopyExecutableButton.UseVisualStyleBackColor = true;
			CopyExecutableButton.Click += new EventHandler(CopyExecutableButtonClick);
			//
			// CopyAllButton
			//
			CopyAllButton.Anchor = AnchorStyles.Bottom;
			CopyAllButton.Location = new Point(249, 465);
			CopyAllButton.Name = "CopyAllButton";
			CopyAllButton.Size = new Size(150, 23);
			CopyAllButton.TabIndex = 2;
			CopyAllButton.Text = "Copy All Details";
			CopyAllButton.UseVisualStyleBackColor = true;
			CopyAllButton.Click += new EventHandler(CopyAllButtonClick);
			//
			// ComponentVersionsView
			//
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(489, 494);
			Controls.Add(CopyAllButton);
			Controls.Add(CopyExecutableButton);
			Controls.Add(ComponentTree);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ComponentVersionsView";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Component Versions";
			Load += new EventHandler(ComponentVersionsViewLoad);
			Resize += new EventHandler(ComponentVersionsViewResize);
			((ISupportInitialize)ComponentTree).EndInit();
			ResumeLayout(false);
		}

		public ComponentVersionsView() {
			InitializeComponent();
		}

		public string UpdateId {
			get { return updateId; }
			set { updateId = value; }
		}

		private void ComponentVersionsViewLoad(object sender, EventArgs e) {
			LoadComponents();
			// Anchoring all four sides lets the tree grow and shrink with the form from here on.
			ComponentTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		}

		private void LoadComponents() {
			// With UpdateId "42", this gives UpdatesPath\42\Files; a missing folder makes
			// Directory.GetDirectories throw.
			string filesDirPath = Path.Combine(Utils.UpdatesPath, updateId + @"\Files");
			string[] folders = Directory.GetDirectories(filesDirPath);
			ComponentTree.BeginUpdate();
			// Child nodes fill these columns by position: file name first, then version.
			ComponentTree.Columns.Add(new TreeListColumn("ComponentName", "Component Name", 300));
			ComponentTree.Columns.Add(new TreeListColumn("BuildNumber", "Build Number", 120));
			foreach (string path in folders) {
				// The top-level node shows only the folder's own name.
				Node node = new Node(Path.GetFileName(path));
				string[] filePaths = Directory.GetFiles(path);
				foreach (string filePath in filePaths) {
					Node childNode = new Node();
					string fileName = Path.GetFileName(filePath);
					// FileVersion is null for a file with no version resource, which leaves its
					// build column empty.
					FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(filePath);
					childNode.SetData(new object[] { fileName, fileVersion.FileVersion });
					node.Nodes.Add(childNode);
				}
				ComponentTree.Nodes.Add(node);
			}
			ComponentTree.EndUpdate();
		}

		private void ComponentVersionsViewResize(object sender, EventArgs e) {
			UpdateButtonLocations();
		}

		private void UpdateButtonLocations() {
			// For a 500-pixel-wide form, the 150-wide executable button starts at 96 and the other
			// at 254, leaving an 8-pixel gap around the centre.
			CopyExecutableButton.Left = Width / 2 - CopyExecutableButton.Width - 4;
			CopyAllButton.Left = Width / 2 + 4;
		}

		private void CopyExecutableButtonClick(object sender, EventArgs e) {
			CopyDetails(true);
		}

		private void CopyAllButtonClick(object sender, EventArgs e) {
			CopyDetails(false);
		}

		/// <summary>
		/// Copies the Copy All lines; with executablesOnly, only the .exe files and their folders.
		/// </summary>
		private void CopyDetails(bool executablesOnly) {
			string separator = "\t";
			StringBuilder sb = new StringBuilder();
			// Output is formatted as follows;
			//	[FolderName]
			//	[ComponentFile]	[ComponentBuild]
			if (ComponentTree.Nodes.Count > 0) {
				foreach (Node node in ComponentTree.Nodes) {
					StringBuilder fileLines = new StringBuilder();
					foreach (Node childNode in node.Nodes) {
						// Column 0 holds the file name, so this is a case-insensitive ".exe"
						// suffix check.
						if (!executablesOnly || Convert.ToString(childNode[0]).EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) {
							fileLines.AppendLine(separator + childNode[0] + separator + childNode[1]);
						}
					}
					// In executables-only mode, a folder with no matching files is dropped
					// entirely; Copy All keeps every folder, even an empty one.
					if (executablesOnly && fileLines.Length == 0) {
						continue;
					}
					string line = string.Empty;
					// A folder line with no files under it starts with a tab, like a file line.
					if (!node.HasChildren) {
						line += separator;
					}
					line += node[0] + separator + node[1];
					sb.AppendLine(line);
					sb.Append(fileLines);
				}
			}
			// When nothing was gathered, the clipboard keeps its previous content.
			if (sb.Length > 0) {
				Clipboard.SetText(sb.ToString());
			}
		}
	}
}
