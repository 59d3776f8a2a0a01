/*
 * This WinForms main window passes each user action to an IController and keeps only its own
 * display and a column sorter. Controller must be set before the form loads, because Load,
 * FormClosing and most other handlers call it without a null check, and only Resize allows it to
 * be missing. Each filter combo sends its text to the controller, and the filter checkbox clears
 * all of them at once. The password combo writes to ManagerSettings directly, and column clicks
 * sort the IP list locally.
 */
using System;
using System.Windows.Forms;
using Updater.Manager.Interfaces;
using Updater.Manager.Settings;

namespace Updater.Manager.Views
{
	/// <summary>
	/// The main window; each control hands its job to the controller.
	/// </summary>
	public partial class MainView : Form
	{
		#region Fields

		/// <summary>
		/// Null until the Controller setter runs; the handlers use this field directly.
		/// </summary>
		private IController controller;

		/// <summary>
		/// A single sorter is kept for the form's lifetime, so it remembers the last column and
		/// order, and the column-click toggle depends on that.
		/// </summary>
		private readonly IpListSorter sorter = new IpListSorter();

		#endregion

		#region Constructor(s)

		public MainView()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		public IController Controller
		{
			get { return controller; }
			// The value is not checked, so assigning null later makes every handler except Resize
			// throw NullReferenceException.
			set { controller = value; }
		}

		#endregion

		#region Public Methods

		public void DisplayBuildNumber(string buildNumber)
		{
			BuildNumberLabel.Text = buildNumber;
		}

		#endregion

		#region Event Handlers

		void MainViewLoad(object sender, EventArgs e)
		{
			controller.PositionControlsAfterResize();
		}

		void MainViewResize(object sender, EventArgs e)
		{
			// Resize also comes while the window is built, before it has a controller.
			if (controller != null)
			{
				controller.PositionControlsAfterResize();
			}
		}

		void MainViewFormClosing(object sender, FormClosingEventArgs e)
		{
			controller.QuerySaveChanges();
		}

		void IpEditKeyPress(object sender, KeyPressEventArgs e)
		{
			// When the controller returns true the key is marked handled, so the controller
			// decides which characters reach the IP edit box.
			e.Handled = controller.ProcessIpEditKeyPress(e.KeyChar);
		}

		void AddIpButtonClick(object sender, EventArgs e)
		{
			controller.AddIpAddress();
		}

		void NextIpButtonClick(object sender, EventArgs e)
		{
			controller.AddNextIpAddress();
		}

		void AddRangeButtonClick(object sender, EventArgs e)
		{
			controller.BuildIpAddressRange();
		}

		void ImportButtonClick(object sender, EventArgs e)
		{
			controller.ImportIpAddresses();
		}

		void PasswordComboSelectedIndexChanged(object sender, EventArgs e)
		{
			// The alias is taken from the combo's Text and stored in the static setting without
			// going through the controller.
			ManagerSettings.CurrentPasswordAlias = PasswordCombo.Text;
		}

		void UpdateAliasButtonClick(object sender, EventArgs e)
		{
			controller.UpdatePasswordAliases();
		}

		void DeleteIpButtonClick(object sender, EventArgs e)
		{
			controller.DeleteIpEntries();
		}

		void DeleteNonUpdateableButtonClick(object sender, EventArgs e)
		{
			controller.DeleteNonUpdateableIpItems();
		}

		void NormalModeRadioCheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for the radio being cleared as well as the one being set, so
			// this test makes only the newly chosen mode switch once.
			if (NormalModeRadio.Checked)
			{
				controller.SwitchToNormalDisplayMode();
			}
		}

		void ImportModeRadioCheckedChanged(object sender, EventArgs e)
		{
			if (ImportModeRadio.Checked)
			{
				controller.SwitchToImportDisplayMode();
			}
		}

		void NewButtonClick(object sender, EventArgs e)
		{
			controller.CreateNewIpList();
		}

		void LoadButtonClick(object sender, EventArgs e)
		{
			controller.LoadIpList();
		}

		void SaveButtonClick(object sender, EventArgs e)
		{
			controller.Save();
		}

		void SaveAsButtonClick(object sender, EventArgs e)
		{
			controller.SaveIpListAs();
		}

		void OptionsButtonClick(object sender, EventArgs e)
		{
			controller.LaunchOptionsDialog();
		}

		void SelectUpdateButtonClick(object sender, EventArgs e)
		{
			controller.SelectUpdateFile();
		}

		void ComponentVersionsButtonClick(object sender, EventArgs e)
		{
			controller.DisplayComponentVersions();
		}

		void CheckPlayersButtonClick(object sender, EventArgs e)
		{
			controller.CheckTargetPlayers();
		}

		void UpdateButtonClick(object sender, EventArgs e)
		{
			controller.UpdatePlayers();
		}

		void FilterCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Starting sets the whole list aside and offers its values; either way the filters
			// are cleared and the whole list that was set aside is shown.
			if (FilterCheckBox.Checked)
			{
				controller.StartFiltering();
				controller.UpdateFilterItems();
			}
			// Clearing a combo that held text raises its TextChanged handler, which sends an empty
			// filter to the controller, and each combo is enabled only while filtering is on.
			foreach (ComboBox combo in new[] { SelectedFilterCombo, IpAddressFilterCombo, StoreNameFilterCombo, PlayerTypeFilterCombo, PackageIdFilterCombo })
			{
				combo.Text = string.Empty;
				combo.Enabled = FilterCheckBox.Checked;
			}
			// This call resets the selected filter even when its combo was already empty and
			// raised no TextChanged.
			controller.UpdateSelectedFilter(string.Empty, true);
		}

		void SelectedFilterComboTextChanged(object sender, EventArgs e)
		{
			controller.UpdateSelectedFilter(SelectedFilterCombo.Text, true);
		}

		void IpAddressFilterComboTextChanged(object sender, EventArgs e)
		{
			controller.UpdateIpAddressFilter(IpAddressFilterCombo.Text, true);
		}

		void StoreNameFilterComboTextChanged(object sender, EventArgs e)
		{
			controller.UpdateStoreNameFilter(StoreNameFilterCombo.Text, true);
		}

		void PlayerTypeFilterComboTextChanged(object sender, EventArgs e)
		{
			controller.UpdatePlayerTypeFilter(PlayerTypeFilterCombo.Text, true);
		}

		void PackageIdFilterComboTextChanged(object sender, EventArgs e)
		{
			controller.UpdatePackageIdFilter(PackageIdFilterCombo.Text, true);
		}

		void IpListMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The controller adds the menu items on each opening, so the menu matches the current
			// selection.
			controller.BuildIpListPopupMenu(IpListMenu.Items);
			// .NET Framework starts the Opening of a menu with no items as cancelled.
			e.Cancel = false;
		}

		void IpListSelectedIndexChanged(object sender, EventArgs e)
		{
			// Any change of selection updates the enabled state of both buttons.
			controller.UpdateDeleteIpButtonState();
			controller.UpdateUpdateAliasButtonState();
		}

		void IpListKeyUp(object sender, KeyEventArgs e)
		{
			// The Ctrl state and the key code as an int go to the controller, which decides
			// whether the key was handled.
			e.Handled = controller.ProcessIpListKeyUp(e.Control, (int)e.KeyCode);
		}

		void IpListMouseClick(object sender, MouseEventArgs e)
		{
			// A filled Log cell holds the path of the player's log.
			ListViewHitTestInfo hit = IpList.HitTest(e.Location);
			// If no row was hit, the && stops the test before SubItems is read.
			if (hit.Item != null && hit.Item.SubItems.IndexOf(hit.SubItem) == IpListColumns.Log && hit.SubItem.Text != string.Empty)
			{
				controller.ShowLogWindow(hit.SubItem.Text);
			}
		}

		void IpListColumnClick(object sender, ColumnClickEventArgs e)
		{
			// A second click on the same column turns the order round.
			sorter.SortOrder = sorter.SortColumn == e.Column && sorter.SortOrder == SortOrder.Ascending
				? SortOrder.Descending : SortOrder.Ascending;
			// SortColumn is set only after the comparison above: with column 2 ascending, a click
			// on 2 gives descending, another click gives ascending again, and a click on column 3
			// starts at ascending.
			sorter.SortColumn = e.Column;
			// The list gets its sorter only now, so rows keep the order they were added in until then.
			IpList.ListViewItemSorter = sorter;
			IpList.Sort();
		}

		#endregion
	}
}
