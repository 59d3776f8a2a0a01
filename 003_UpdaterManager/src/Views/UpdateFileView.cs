/*
 * Dialog that lets the user pick one update from a list box and exposes the choice through
 * UpdateFile. Setting UpdateFileList fills the box and preselects its first entry, and selection
 * changes replace it. A double-click acts as OK, closing the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

using Updater.Manager.Classes;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Views
{
	public partial class UpdateFileView : Form
	{
		#region Fields

		UpdateFile updateFile;

		#endregion

		#region Constructor(s)

		public UpdateFileView()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		public UpdateFile UpdateFile
		{
			get { return updateFile; }
		}

        public IUpdateFileList UpdateFileList
		{
            get { return UpdateFileListBox.UpdateFileList; }
			set
            {
                UpdateFileListBox.UpdateFileList = value;
                // Taking the first entry here gives UpdateFile a value even if the user never
                // clicks a row.
                updateFile = UpdateFileListBox.UpdateFileList[0];
            }
		}

		#endregion

		#region Event Handlers

		void UpdateFileListBoxDoubleClick(object sender, EventArgs e)
		{
			OkButton.PerformClick();
		}

		void UpdateFileListBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected. The list is indexed by the box
			// position, so both must share order.
			if(UpdateFileListBox.SelectedIndex >= 0 && UpdateFileListBox.SelectedIndex < UpdateFileListBox.Items.Count)
			{
                updateFile = UpdateFileListBox.UpdateFileList[UpdateFileListBox.SelectedIndex];
			}
		}

		void UpdateFileViewLoad(object sender, EventArgs e)
		{
			UpdateButtonLocations();
		}

		void UpdateFileViewResize(object sender, EventArgs e)
		{
			UpdateButtonLocations();
		}
		#endregion

		#region Private Methods

		void UpdateButtonLocations()
		{
			// Centres the buttons with a 4-pixel gap: for Width 900, OK (75 wide) sits at 450-75-2
			// = 373 and Cancel at 452.
			OkButton.Left = (Width/2) - OkButton.Width - 2;
			CancelButton.Left = (Width/2) + 2;
		}
		#endregion
	}
}
