/*
 * Shows a WinForms list of players with one ListView row per IP address, together with the update
 * controls around it, and serves code that drives checks and updates through the IPresenter
 * interface. The text in each row's cells is the working state. Setters write the check, ping,
 * package ID and update status texts, and queries filter on them, so a status written here must
 * match what the queries compare against. Each row's Tag holds a Player that carries the real
 * admin password, because the list shows only the alias. Rows are found by IP through
 * FindListViewItemByIp, and the chosen UpdateFile sets the log column and whether some buttons are
 * enabled. Many setters pump messages with Application.DoEvents and some sleep for a second, so
 * they block the UI thread they run on.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Updater.Manager.Classes;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;
using Updater.Manager.Properties;
using Updater.Manager.Settings;
using Updater.Manager.Views;
using Updater.Utilities;
using System.IO;
using System.Threading;
using System.Text;

#endregion

namespace Updater.Manager.App
{
    public class WinFormsPresenter : IPresenter
    {
        #region Constructors

        /// <summary>
        /// The view is kept for the presenter's whole life, and every member reads or writes its
        /// controls, so it must not be null.
        /// </summary>
        public WinFormsPresenter(MainView view)
        {
            this.view = view;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The update chosen for this session, null until assigned. UpdateLogButtons, AddPlayer and
        /// the button-state methods check for null; LaunchComponentVersionsDialog reads UpdateId
        /// without checking.
        /// </summary>
        private UpdateFile updateFile;
        
        private readonly MainView view;

        /// <summary>
        /// UpdateColumnWidths reads this. Assign it through the DisplayMode property so the columns
        /// are re-laid at the same time.
        /// </summary>
        private DisplayMode displayMode;

        /// <summary>
        /// Only stored and returned by FilterPlayers; nothing else in this class reads it.
        /// </summary>
        private PlayerList filterPlayers = null;

        #endregion

        #region Properties

        public string AdminPassword
        {
            get
            {
                // Turns the alias in the password combo into its password by finding the first
                // item whose Text equals the combo text. Typed text that matches no item gives an
                // empty string.
                var result = string.Empty;
                var target = view.PasswordCombo.Text;
                foreach (ComboItem comboItem in view.PasswordCombo.Items)
                {
                    if (comboItem.Text == target)
                    {
                        result = comboItem.Password;
                        break;
                    }
                }
                return result;
            }
        }

        public string AdminPasswordAlias
        {
            // Only the alias; AdminPassword resolves it to a password.
            get { return view.PasswordCombo.Text; }
            set { view.PasswordCombo.Text = value; }
        }

        public string IpEditText
        {
            get
            {
                return view.IpEdit.Text;
            }
            set
            {
                view.IpEdit.Text = value;
            }
        }

        public string RangeFromIp
        {
            get
            {
                return view.RangeFromEdit.Text;
            }
            set
            {
                view.RangeFromEdit.Text = value;
            }
        }

        public string RangeToIp
        {
            get
            {
                return view.RangeToEdit.Text;
            }
            set
            {
                view.RangeToEdit.Text = value;
            }
        }
        public DisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                // Setting the mode re-lays the columns at once, so the grid changes as soon as the
                // value is assigned.
                displayMode = value;
                UpdateColumnWidths();
                UpdateImportButtonVisibility();
            }
        }

        public UpdateFile UpdateFile
        {
            get { return updateFile; }
            set { updateFile = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns one entry per highlighted row, in SelectedItems order, holding that row's update
        /// status text. The list is empty when nothing is highlighted.
        /// </summary>
        public List<string> SelectedUpdateStatuses()
        {
            List<string>  result = new List<string>();
            foreach (ListViewItem item in view.IpList.SelectedItems)
            {
                result.Add(item.SubItems[IpListColumns.UpdateStatus].Text);
            }
            return result;
        }

        public void AddPlayer(string ipAddress)
        {
            // The alias and password are resolved from the combo at this moment. Check is
            // Resources.One, so the new row counts as checked.
            Player player = new Player
                                {
                                    IpAddress = ipAddress, 
                                    PasswordAlias = AdminPasswordAlias, 
                                    Password = AdminPassword, 
                                    Check = Resources.One
                                };
            AddPlayer(player);
        }

        public void AddPlayer(Player player)
        {
            var add = true;
            foreach (var ip in Utils.LocalIpAddressList)
            {
                if (player.IpAddress == ip)
                {
                    add = false;
                }
            }
            if (player.IpAddress == "127.0.0.1")
            {
                add = false;
            }
            
            if (add)
            {
                // The first cell's text is the check value; the sub-items added below fill the
                // rest of the row.
                ListViewItem item = view.IpList.Items.Add(player.Check);
                // The Player is kept in Tag because NewPlayer and UpdatePasswordAliases read the
                // password from here; the list shows only the alias.
                item.Tag = player;
                // Adds one empty sub-item per column, so every IpListColumns index written below
                // is in range.
                for (var i = 1; i <= view.IpList.Columns.Count; i++)
                {
                    item.SubItems.Add(string.Empty);
                }
                item.SubItems[IpListColumns.Check].Text = player.Check;
                item.SubItems[IpListColumns.IpAddress].Text = player.IpAddress;
                item.SubItems[IpListColumns.AdminPassword].Text = player.PasswordAlias;
                item.SubItems[IpListColumns.Description].Text = player.Description;
                item.SubItems[IpListColumns.StoreName].Text = player.StoreName;
                item.SubItems[IpListColumns.PlayerType].Text = player.PlayerType;
                item.SubItems[IpListColumns.Notes].Text = player.Notes;
                // Turned off so that the per-cell ForeColor set by the status methods is drawn
                // instead of the row colour.
                item.UseItemStyleForSubItems = false;

                // When an update is already chosen, the log cell is filled now if that player's
                // log file exists. Otherwise it stays empty until UpdateLogButtons runs.
                if (updateFile != null)
                {
                    UpdateOneLogButton(item, updateFile.UpdateId);
                }
            }
        }

        public void ClearPackageIdColumn()
        {
            // Calls DoEvents after each row so the grid keeps repainting while a long list is
            // cleared.
            foreach (ListViewItem listViewItem in view.IpList.Items)
            {
                listViewItem.SubItems[IpListColumns.PackageId].Text = string.Empty;
                Application.DoEvents();
            }
        }

        public void ClearUpdateStatusColumn()
        {
            foreach (ListViewItem listViewItem in view.IpList.Items)
            {
                listViewItem.SubItems[IpListColumns.UpdateStatus].Text = string.Empty;
                Application.DoEvents();
            }
        }

        public void ClearPingStatusColumn()
        {
            foreach (ListViewItem listViewItem in view.IpList.Items)
            {
                listViewItem.SubItems[IpListColumns.PingStatus].Text = string.Empty;
                Application.DoEvents();
            }
        }

        public void DeleteNonUpdateableIpItems()
        {
            // A copy is enumerated, since rows are removed on the way.
            foreach (ListViewItem listViewItem in view.IpList.Items.Cast<ListViewItem>().ToList())
            {
                // A row is kept only if its ping cell equals Resources.Success and its status
                // equals Resources.ReadyToBeUpdated. For example, a row with ping Success but
                // status IncompatiblePlayer is removed.
                if (listViewItem.SubItems[IpListColumns.PingStatus].Text != Resources.Success ||
                    listViewItem.SubItems[IpListColumns.UpdateStatus].Text != Resources.ReadyToBeUpdated)
                {
                    view.IpList.Items.Remove(listViewItem);
                }
            }
            // Log cells are refreshed after the rows are removed.
            UpdateLogButtons();
        }

        public void DisplayBuildNumber(string buildNumber)
        {
            view.DisplayBuildNumber(buildNumber);
        }

        public void DeleteSelectedIps()
        {
            // Removes the highlighted rows, not the checked ones.
            foreach (ListViewItem listViewItem in view.IpList.SelectedItems)
            {
                view.IpList.Items.Remove(listViewItem);
            }
            UpdateLogButtons();
        }

        public void DisplayUpdateException(string ip, string message)
        {
            // An unknown IP does nothing and returns at once. Otherwise the message is shown in
            // red, the list repaints, and the calling thread pauses.
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                item.SubItems[IpListColumns.UpdateStatus].Text = message;
                item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Red;
                view.IpList.Invalidate();
                Application.DoEvents();
                // Each exception shown this way costs at least one second.
                Thread.Sleep(1000);
            }
        }

        public void DisplayUpdateStatus(string ip, string status)
        {
            // An unknown IP returns at once without a pause.
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                item.SubItems[IpListColumns.UpdateStatus].Text = status;
                // Success gets green and an Error text, with or without its message, red. Any
                // other status, such as progress text, is shown in gray.
                if (status == Resources.Success)
                {
                    item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Green;
                }
                else
                    if (status.StartsWith(Resources.Error))
                    {
                        item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Red;
                    }
                    else
                    {
                        item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Gray;
                    }
                view.IpList.Invalidate();
                Application.DoEvents();
                // Each status change pauses the calling thread for a second, so a run of five
                // statuses takes at least five seconds.
                Thread.Sleep(1000);
            }
        }

        public PlayerList GetAllPlayersReadyForUpdate()
        {
            var players = new PlayerList();
            // A row counts only if its status is exactly Resources.ReadyToBeUpdated and it is
            // checked, meaning Check equals Resources.One. A highlighted row that is not checked
            // is left out. UpdateUpdatePlayersButtonEnabledState uses the same two tests.
            var result = view.IpList.Items.Cast<ListViewItem>().Where(item => item.SubItems[IpListColumns.UpdateStatus].Text == Resources.ReadyToBeUpdated && item.SubItems[IpListColumns.Check].Text == Resources.One).Select(item => NewPlayer(item));
            players.AddRange(result);
            return players;
        }

        /// <summary>
        /// Builds a new Player from the row's visible cells, except the password, which comes from
        /// the Player in Tag, or is empty when Tag is null. The PackageId cell becomes VersionInfo.
        /// Changing the returned object changes neither the row nor its Tag.
        /// </summary>
        private Player NewPlayer(ListViewItem item)
        {
            var player = new Player
                             {
                                 Check = item.SubItems[IpListColumns.Check].Text,
                                 IpAddress = item.SubItems[IpListColumns.IpAddress].Text,
                                 Password = item.Tag != null ? ((Player)item.Tag).Password : string.Empty,
                                 PasswordAlias = item.SubItems[IpListColumns.AdminPassword].Text,
                                 VersionInfo = item.SubItems[IpListColumns.PackageId].Text,
                                 Description = item.SubItems[IpListColumns.Description].Text,
                                 StoreName = item.SubItems[IpListColumns.StoreName].Text,
                                 PlayerType = item.SubItems[IpListColumns.PlayerType].Text,
                                 Notes = item.SubItems[IpListColumns.Notes].Text
                             };
            return player;
        }

        public int PlayerCount
        {
            get
            {
                // Counts every row, checked or not.
                return view.IpList.Items.Count;
            }
        }

        public PlayerList FilterPlayers
        {
            get { return filterPlayers; }
            set { filterPlayers = value; }
        }

        public string GetLastIpAddress()
        {
            // Needs at least one row; on an empty list the index -1 throws
            // ArgumentOutOfRangeException. Returns the IP of the last row in list order.
            var item = view.IpList.Items[view.IpList.Items.Count - 1];
            return item.SubItems[IpListColumns.IpAddress].Text;
        }

        public string GetNextIpAddressAwaitingUpdate()
        {
            var result = string.Empty;
            // Returns the IP of the first row in list order whose status is
            // Resources.AwaitingUpdate, or an empty string if there is none.
            // SetUpdateStatusToAwaitingUpdate writes that status.
            foreach (var item in view.IpList.Items.Cast<ListViewItem>().
                Where(item => item.SubItems[IpListColumns.UpdateStatus].Text == Resources.AwaitingUpdate))
            {
                result = item.SubItems[IpListColumns.IpAddress].Text;
                break;
            }
            return result;
        }

        public string GetPackageId(string ip)
        {
            // Returns an empty string both for an unknown IP and for a row whose package cell is
            // blank.
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                return item.SubItems[IpListColumns.PackageId].Text;
            }
            return string.Empty;
        }

        public PingResult GetPingResponse(string ip)
        {
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                // Compares with the enum name, which is the form SetPingResponse writes. Any other
                // text, an empty cell or an unknown IP gives TimedOut.
                return item.SubItems[IpListColumns.PingStatus].Text == PingResult.Success.ToString() ? PingResult.Success : PingResult.TimedOut;
            }
            return PingResult.TimedOut;
        }

        public PlayerList GetPlayers()
        {
            var players = new PlayerList();
            // Returns every row in list order, checked or not.
            var playerList = view.IpList.Items.Cast<ListViewItem>().Select(item => NewPlayer(item));
            players.AddRange(playerList);
            return players;
        }

        public PlayerList GetSuccessfullyUpdatedPlayers()
        {
            var players = new PlayerList();
            // Only rows whose status is exactly Resources.Success are included.
            var playerList = view.IpList.Items.Cast<ListViewItem>().Where(item => item.SubItems[IpListColumns.UpdateStatus].Text == Resources.Success).Select(item => NewPlayer(item));
            players.AddRange(playerList);
            return players;
        }

        public string GetTargetPackageIds()
        {
            // Returns the label text, which UpdateSelectedUpdateDisplay wrote with a space after
            // each comma, not the raw TargetPackageIDs.
            return view.TargetLabel.Text;
        }

        public PlayerList GetUnsuccessfullyUpdatedPlayers()
        {
            var players = new PlayerList();
            // StartsWith is used because an error status can carry a message after the
            // Resources.Error prefix. DisplayUpdateStatus colours these same texts red.
            var playerList = view.IpList.Items.Cast<ListViewItem>().Where(item => item.SubItems[IpListColumns.UpdateStatus].Text.StartsWith(Resources.Error)).Select(item => NewPlayer(item));
            players.AddRange(playerList);
            return players;
        }

        public bool HasIpAddresses()
        {
            return view.IpList.Items.Count > 0;
        }

        public void Initialize()
        {
            // Options.AdminPasswords is read as a flat list of pairs. Each even index starts a
            // pair with the entry after it, so six entries give three combo items: 0-1, 2-3 and
            // 4-5.
            var options = new Options();
            List<string> list = options.AdminPasswords;
            view.PasswordCombo.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                if (i % 2 == 0)
                {
                    var comboItem = new ComboItem(list[i], list[i+1]);
                    view.PasswordCombo.Items.Add(comboItem);
                }
            }
            // The index counts items in order so that the first item whose Text equals the saved
            // alias is selected. If no item matches, nothing is selected here.
            var index = 0;
            foreach (ComboItem comboItem in view.PasswordCombo.Items)
            {
                if (comboItem.Text == ManagerSettings.CurrentPasswordAlias)
                {
                    view.PasswordCombo.SelectedIndex = index;
                    break;
                }
                index++;
            }
            // After the combo is set, shows the product version with a "v" prefix and the current
            // list path.
            view.DisplayBuildNumber("v" + Application.ProductVersion);
            UpdateCurrentIpListPath();
        }

        public void InvalidateIpList()
        {
            view.IpList.Invalidate();
        }

        public bool IsControlA(bool control, int code)
        {
            // True only when the Control flag is set and the code equals the numeric value of
            // Keys.A.
            return control && code == (int)Keys.A;
        }

        public bool IsDeleteKey(int code)
        {
            return code == (int)Keys.Delete;
        }

        public void LaunchComponentVersionsDialog()
        {
            // Needs updateFile to be set, because UpdateId is read from it.
            using (var dialog = new ComponentVersionsView { UpdateId = updateFile.UpdateId })
                dialog.ShowDialog();
        }

        public void ClearAllPlayerHighlights()
        {
            // Sets the IP cell of every row back to black. Calling HighlightOnePlayer after this
            // leaves at most one row marked.
            foreach (ListViewItem item in view.IpList.Items)
            {
                item.SubItems[IpListColumns.IpAddress].ForeColor = Color.Black;
            }
            Application.DoEvents();
        }

        public void HighlightOnePlayer(string ipAddress)
        {
            var item = FindListViewItemByIp(ipAddress);
            if (item != null)
            {
                // Only the IP cell changes colour; the row's selection stays as it was.
                item.SubItems[IpListColumns.IpAddress].ForeColor = Color.BlueViolet;
            }
            Application.DoEvents();
        }

        public bool LoadIpList()
        {
            // Only records the chosen file's name and folder in ManagerSettings and returns true.
            // It reads nothing from the file and does not refresh the path label, which
            // UpdateCurrentIpListPath does. Cancel returns false and leaves the settings
            // unchanged.
            var dialog = new OpenFileDialog
                             {
                                 DefaultExt = Resources.Xml, 
                                 InitialDirectory = ManagerSettings.CurrentIpListFolder, 
                                 FileName = "*.xml", 
                                 Title = Resources.OpenIPList, 
                                 Filter = Resources.IPListFilesXmlXmlAllFiles
                             };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ManagerSettings.CurrentIpListFileName = Path.GetFileName(dialog.FileName);
                ManagerSettings.CurrentIpListFolder = Path.GetDirectoryName(dialog.FileName);
                return true;
            }
            return false;
        }

        public bool SaveIpListAs()
        {
            // Starts at the current file name and folder. Like LoadIpList, it only records the
            // choice and writes no file.
            var dialog = new SaveFileDialog
                             {
                                 DefaultExt = Resources.Xml, 
                                 InitialDirectory = ManagerSettings.CurrentIpListFolder, 
                                 FileName = ManagerSettings.CurrentIpListFileName, 
                                 Title = Resources.SaveIPListAs, 
                                 Filter = Resources.IPListFilesXmlXmlAllFiles
                             };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ManagerSettings.CurrentIpListFileName = Path.GetFileName(dialog.FileName);
                ManagerSettings.CurrentIpListFolder = Path.GetDirectoryName(dialog.FileName);
                return true;
            }
            return false;
        }

        public void LaunchOptionsDialog()
        {
            using (var dialog = new OptionsView())
            {
                // The aliases are read again, so the password list shows what was saved.
                if (dialog.ShowDialog() == DialogResult.OK)
                    Initialize();
            }
        }

        public bool ListContainsIpAddress(string ip)
        {
            return view.IpList.Items.Cast<ListViewItem>().Any(item => item.SubItems[IpListColumns.IpAddress].Text == ip);
        }

        public bool PingIsSuccessful(string ip)
        {
            // True only when the row exists and its ping cell equals Resources.Success.
            var result = false;
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                result = item.SubItems[IpListColumns.PingStatus].Text == Resources.Success;
            }
            return result;
        }

        public bool QuerySaveChanges()
        {
            var question = Resources.TheIPAddressListHasBeenChanged;
            var caption = Resources.ChangesMade;
            var result = MessageBox.Show(question, caption, MessageBoxButtons.YesNo);
            // True only for a Yes answer.
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Highlighting here means ListView selection. The Select and Deselect methods change the
        /// check column instead.
        /// </summary>
        public void HighlightAllIpAddresses()
        {
            foreach (ListViewItem item in view.IpList.Items)
            {
                item.Selected = true;
            }
            InvalidateIpList();
        }

        public void HighlightIpAddress(string ip)
        {
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                // Only the first row with this IP is selected; rows already selected stay
                // selected.
                item.Selected = true;
                InvalidateIpList();
            }
        }

        public UpdateFile SelectUpdateFile(IUpdateFileList updateFileList)
        {
            UpdateFile result = null;

            // The dialog lists the updates found under Utils.UpdatesPath. The method returns null
            // when the dialog is cancelled.
            using (var dialog = new UpdateFileView {UpdateFileList = new UpdateFileList(Utils.UpdatesPath)})
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    result = dialog.UpdateFile;
                }
            }
            return result;
        }

        public void SetPackageId(string ip, string packageId)
        {
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                item.SubItems[IpListColumns.PackageId].Text = packageId;
            }
            // DoEvents runs even when the IP is unknown.
            Application.DoEvents();
        }

        public void SetPackageIdSuccess(string ip, PackageIdSuccess idSuccess)
        {
            // Writes the status text and colours both the status and package cells: green when
            // ready, red for incompatible or manual initialisation. A value not listed leaves the
            // row unchanged. The ready text is what GetAllPlayersReadyForUpdate and
            // DeleteNonUpdateableIpItems look for.
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                switch (idSuccess)
                {
                    case PackageIdSuccess.ReadyToBeUpdated:
                        item.SubItems[IpListColumns.UpdateStatus].Text = Resources.ReadyToBeUpdated;
                        item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Green;
                        item.SubItems[IpListColumns.PackageId].ForeColor = Color.Green;
                        break;
                    case PackageIdSuccess.IncompatiblePlayer:
                        item.SubItems[IpListColumns.UpdateStatus].Text = Resources.IncompatiblePlayer;
                        item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Red;
                        item.SubItems[IpListColumns.PackageId].ForeColor = Color.Red;
                        break;
                    case PackageIdSuccess.ManualInitRequired:
                        item.SubItems[IpListColumns.UpdateStatus].Text = Resources.ManualInitRequired;
                        item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Red;
                        item.SubItems[IpListColumns.PackageId].ForeColor = Color.Red;
                        break;
                }
            }
        }

        /// <summary>
        /// Marks the highlighted players shown as incompatible as ready to be updated.
        /// </summary>
        public void OverrideIncompatiblePlayers()
        {
            foreach (ListViewItem item in view.IpList.SelectedItems)
            {
                if (item.SubItems[IpListColumns.UpdateStatus].Text == Resources.IncompatiblePlayer)
                {
                    // Goes through the IP lookup, so if two rows share an IP, the first of them is
                    // the one changed.
                    SetPackageIdSuccess(item.SubItems[IpListColumns.IpAddress].Text, PackageIdSuccess.ReadyToBeUpdated);
                }
            }
        }

        public void SetPowershellStatus(string ipAddress, string powershellStatus)
        {
            var item = FindListViewItemByIp(ipAddress);
            if (item != null)
            {
                // Writes to the update status column in red, whatever the text.
                // GetPowershellStatus and GetUpdateStatus read this same cell.
                item.SubItems[IpListColumns.UpdateStatus].Text = powershellStatus;
                item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Red;
            }
        }

        public string GetUpdateStatus(string ipAddress)
        {
            string result = string.Empty;
            var item = FindListViewItemByIp(ipAddress);
            if (item != null)
            {
                result = item.SubItems[IpListColumns.UpdateStatus].Text;
            }
            return result;
        }

        public void UpdateCurrentIpListPath()
        {
            // Joins the folder and file name from ManagerSettings with Path.Combine.
            view.CurrentIpListLabel.Text =
                Path.Combine(ManagerSettings.CurrentIpListFolder, ManagerSettings.CurrentIpListFileName);
        }

        public void DeleteAllPlayers()
        {
            // Removes every row, checked or not. UpdateLogButtons then finds no rows to refresh.
            view.IpList.Items.Clear();
            UpdateLogButtons();
        }

        public string GetPowershellStatus(string ipAddress)
        {
            var item = FindListViewItemByIp(ipAddress);
            if (item != null)
            {
                return item.SubItems[IpListColumns.UpdateStatus].Text;
            }
            return string.Empty;
        }

        #endregion

        #region Other

        public void SetPingResponse(string ip, PingResult pingResult)
        {
            var item = FindListViewItemByIp(ip);
            if (item != null)
            {
                // Writes the enum name, which GetPingResponse compares with. Only Success is
                // green.
                var text = pingResult.ToString();
                item.SubItems[IpListColumns.PingStatus].Text = text;
                item.SubItems[IpListColumns.PingStatus].ForeColor = text == PingResult.Success.ToString() ? Color.Green : Color.Red;
                
                // Scrolls the row into view, so progress through a long list can be followed as
                // each result arrives.
                view.IpList.EnsureVisible(item.Index);
                Application.DoEvents();
            }
        }

        public void SetUpdateStatusToAwaitingUpdate(PlayerList players)
        {
            foreach(var player in players)
            {
                // A player with no matching row is skipped without a pause. Each match costs one
                // second, so ten players take at least ten seconds.
                var item = FindListViewItemByIp(player.IpAddress);
                if (item != null)
                {
                    item.SubItems[IpListColumns.UpdateStatus].Text = Resources.AwaitingUpdate;
                    item.SubItems[IpListColumns.UpdateStatus].ForeColor = Color.Gray;
                    Application.DoEvents();
                    Thread.Sleep(1000);
                }
            }
        }

        public void ShowDefaultCursor()
        {
            view.Cursor = Cursors.Default;
        }

        public void ShowMessage(string text, string caption)
        {
            MessageBox.Show(text, caption);
        }

        public void ShowWaitCursor()
        {
            view.Cursor = Cursors.WaitCursor;
        }

        public void UpdateColumnWidths()
        {
            // A width of 0 hides a column but keeps its index, so IpListColumns indices stay valid
            // in both modes. Normal shows check, IP, password, ping, package ID, status and log.
            // Import shows check, IP, package ID, store name, player type and notes. Any other
            // mode leaves the widths as they are.
            switch (displayMode)
            {
                case DisplayMode.Normal:
                    view.CheckColumn.Width = 20;
                    view.IpAddressColumn.Width = 100;
                    view.PasswordColumn.Width = 90;
                    view.PingStatusColumn.Width = 150;
                    view.PackageIdColumn.Width = 120;
                    view.UpdateStatusColumn.Width = 130;
                    view.LogColumn.Width = 50;
                    view.DescriptionColumn.Width = 0;
                    view.StoreNameColumn.Width = 0;
                    view.PlayerTypeColumn.Width = 0;
                    view.NotesColumn.Width = 0;
                    break;
                case DisplayMode.Import:
                    view.CheckColumn.Width = 20;
                    view.IpAddressColumn.Width = 90;
                    view.PasswordColumn.Width = 0;
                    view.PingStatusColumn.Width = 0;
                    view.PackageIdColumn.Width = 120;
                    view.UpdateStatusColumn.Width = 0;
                    view.LogColumn.Width = 0;
                    view.DescriptionColumn.Width = 0;
                    view.StoreNameColumn.Width = 150;
                    view.PlayerTypeColumn.Width = 100;
                    view.NotesColumn.Width = 180;
                    break;
            }
        }

        public void UpdateDeleteIpButtonState()
        {
            // The button text is plural when two or more rows are highlighted, and the button is
            // enabled when at least one is.
            view.DeleteIpButton.Text = view.IpList.SelectedItems.Count > 1 ? Resources.DeleteIPAddresses : Resources.DeleteIPAddress;
            view.DeleteIpButton.Enabled = view.IpList.SelectedItems.Count > 0;
        }

        public void UpdateUpdateAliasButtonState()
        {
            view.UpdateAliasButton.Enabled = view.IpList.SelectedItems.Count > 0;
        }

        public void UpdatePasswordAliases()
        {
            foreach (ListViewItem item in view.IpList.SelectedItems)
            {
                // Each highlighted row must have a Player in Tag, which AddPlayer always sets. The
                // alias and password are both taken from the combo, so the stored password follows
                // the alias.
                item.SubItems[IpListColumns.AdminPassword].Text = AdminPasswordAlias;
                ((Player) item.Tag).PasswordAlias = AdminPasswordAlias;
                ((Player) item.Tag).Password = AdminPassword;
            }
            Application.DoEvents();
        }

        public void BeginPlayerUpdate()
        {
            view.IpList.BeginUpdate();
        }

        public void EndPlayerUpdate()
        {
            view.IpList.EndUpdate();
        }

        public void SelectAllIpAddresses()
        {
            foreach (ListViewItem item in view.IpList.Items)
            {
                // The checked state lives both in the cell text and in the Player in Tag.
                // UpdatePlayerSelectState copies the cell to the player so the two agree.
                item.SubItems[IpListColumns.Check].Text = Resources.One;
                UpdatePlayerSelectState(item);
            }
            view.IpList.Invalidate();
        }

        public void DeselectAllIpAddresses()
        {
            foreach (ListViewItem item in view.IpList.Items)
            {
                item.SubItems[IpListColumns.Check].Text = Resources.Zero;
                UpdatePlayerSelectState(item);
            }
            view.IpList.Invalidate();
        }

        public void SelectHighlightedIpAddresses()
        {
            foreach (ListViewItem item in view.IpList.Items)
            {
                // Only highlighted rows become checked; the other rows keep their state.
                if (item.Selected)
                {
                    item.SubItems[IpListColumns.Check].Text = Resources.One;
                    UpdatePlayerSelectState(item);
                }
            }
            view.IpList.Invalidate();
        }

        public void DeselectHighlightedIpAddresses()
        {
            foreach (ListViewItem item in view.IpList.Items)
            {
                if (item.Selected)
                {
                    item.SubItems[IpListColumns.Check].Text = Resources.Zero;
                    UpdatePlayerSelectState(item);
                }
            }
            view.IpList.Invalidate();
        }

        private void UpdatePlayerSelectState(ListViewItem item)
        {
            // A row without a Tag keeps its checked state only in the cell text.
            if (item.Tag != null)
            {
                var player = (Player) item.Tag;
                player.Check = item.SubItems[IpListColumns.Check].Text;
            }
        }

        public void UpdateIpAddressFilterItems(List<string> items)
        {
            // Replaces the combo items with the given list in order; duplicates are kept.
            view.IpAddressFilterCombo.Items.Clear();
            foreach (var item in items)
            {
                view.IpAddressFilterCombo.Items.Add(item);
            }
        }

        public void UpdateStoreNameFilterItems(List<string> items)
        {
            view.StoreNameFilterCombo.Items.Clear();
            foreach (var item in items)
            {
                view.StoreNameFilterCombo.Items.Add(item);
            }
        }

        public void UpdatePlayerTypeFilterItems(List<string> items)
        {
            view.PlayerTypeFilterCombo.Items.Clear();
            foreach (var item in items)
            {
                view.PlayerTypeFilterCombo.Items.Add(item);
            }
        }

        public void UpdatePackageIdFilterItems(List<string> items)
        {
            view.PackageIdFilterCombo.Items.Clear();
            foreach (var item in items)
            {
                view.PackageIdFilterCombo.Items.Add(item);
            }
        }

        public void UpdateSelectedFilterItems(List<string> items)
        {
            view.SelectedFilterCombo.Items.Clear();
            foreach (var item in items)
            {
                view.SelectedFilterCombo.Items.Add(item);
            }
        }

        public void ShowValidateFailureList(PlayerList validateFailureList)
        {
            var sb = new StringBuilder();
            // Each player that failed is listed by its Description.
            sb.AppendLine("The following Players failed to import");
            sb.AppendLine("");
            foreach (var player in validateFailureList)
            {
                sb.AppendLine(player.Description);
            }
            MessageBox.Show(sb.ToString());
        }

        public void SetPlayers(PlayerList players)
        {
            // BeginUpdate and EndUpdate sit in try/finally so that drawing resumes even if adding
            // a player throws. All rows are replaced, and players that AddPlayer rejects are
            // dropped without notice.
            BeginPlayerUpdate();
            try
            {
                view.IpList.Items.Clear();
                Player firstPlayer = null;
                foreach (var player in players)
                {
                    if (firstPlayer == null)
                    {
                        firstPlayer = player;
                    }
                    AddPlayer(player);
                }
                if (firstPlayer != null)
                {
                    // Scrolls so the first player's row, looked up by IP, is at the top.
                    var item = FindListViewItemByIp(firstPlayer.IpAddress);
                    view.IpList.TopItem = item;
                }
            }
            finally
            {
                EndPlayerUpdate();
            }
        }

        public void UpdateLogButtons()
        {
            // With no update chosen, nothing changes and the existing log cells keep their text.
            if (updateFile == null) return;

            var updateId = updateFile.UpdateId;
            foreach (ListViewItem item in view.IpList.Items)
            {
                UpdateOneLogButton(item, updateId);
            }
            view.IpList.Invalidate();
        }

        private void UpdateOneLogButton(ListViewItem item, string updateId)
        {
            // The Log cell holds the full path when the file from Utils.LogPath(updateId, ip)
            // exists, and is empty otherwise. ShowLogWindow takes that path.
            var ip = item.SubItems[IpListColumns.IpAddress].Text;
            var path = Utils.LogPath(updateId, ip);
            item.SubItems[IpListColumns.Log].Text = File.Exists(path) ? path : string.Empty;
        }

        public void ShowLogWindow(string logPath)
        {
            // Reads the whole file and disposes both the view and the reader. A file that is empty
            // or only whitespace shows a message instead of the dialog, and a missing file makes
            // StreamReader throw.
            using (IUpdateLogView logView = new UpdateLogView())
            using (StreamReader reader = new StreamReader(logPath))
            {
                string logXml = reader.ReadToEnd();
                if (logXml.Trim() == string.Empty)
                {
                    MessageBox.Show(Resources.LogFileIsNotAvailable, Resources.LogFile);
                }
                else
                {
                    logView.LogXml = logXml;
                    logView.ShowDialog();
                }
            }
        }

        public void UpdatePingButtonEnabledState()
        {
            // The check-players button is enabled only when an update is chosen.
            view.CheckPlayersButton.Enabled = UpdateFile != null;
        }

        public void UpdateSaveEnabledState(bool isDirty)
        {
            view.SaveButton.Enabled = isDirty;
        }

        public void UpdateSelectedUpdateDisplay()
        {
            if (UpdateFile != null)
            {
                view.SelectUpdateButton.Enabled = true;
                view.UpdateIdLabel.Text = UpdateFile.UpdateId;
                view.TypeLabel.Text = UpdateFile.Type;
                // Comma-separated IDs get a space after each comma, so "a,b,c" is shown as "a, b,
                // c".
                view.TargetLabel.Text = UpdateFile.TargetPackageIDs.Replace(",", ", ");
                view.DescriptionLabel.Text = UpdateFile.Description;
            }
            else
            {
                view.SelectUpdateButton.Enabled = false;
                view.UpdateIdLabel.Text = string.Empty;
                view.TypeLabel.Text = string.Empty;
                view.TargetLabel.Text = string.Empty;
                view.DescriptionLabel.Text = string.Empty;
            }
        }

        public void UpdateUpdatePlayersButtonEnabledState()
        {
            // Counts rows that are both checked and ready to be updated; the button is enabled
            // when there is at least one.
            var readyToUpdateCount = 0;
            foreach (ListViewItem item in view.IpList.Items)
            {
                if (item.SubItems[IpListColumns.Check].Text == Resources.One)
                {
                    if (item.SubItems[IpListColumns.UpdateStatus].Text ==
                        Resources.ReadyToBeUpdated)
                    {
                        readyToUpdateCount += 1;
                    }
                }
            }
            view.UpdateButton.Enabled = readyToUpdateCount > 0;
        }

        private ListViewItem FindListViewItemByIp(string ip)
        {
            // Returns the first row whose IP cell equals ip exactly, or null. Every IP-based
            // method here acts on that first row only.
            return view.IpList.Items.Cast<ListViewItem>().FirstOrDefault(item => item.SubItems[IpListColumns.IpAddress].Text == ip);
        }

        private void UpdateImportButtonVisibility()
        {
            // The export button is hidden in every display mode.
            view.ExportToPandoranButton.Visible = false;
        }
        #endregion
    }
}
