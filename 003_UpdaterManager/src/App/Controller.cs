/*
 * Acts as the controller between the player-list screen (the presenter), the saved IP-list model
 * and remote update services. It adds, edits, loads, saves and imports player addresses, checks
 * the ticked players (ping, package id, PowerShell), then runs the update and reports a summary.
 * Unity must call the injection methods before anything else. The chosen update file (set by
 * InitializeUpdateFile or SelectUpdateFile) is read by the check and update steps. The four filter
 * strings, the selected-status filter and the filterPlayers snapshot are shared by the filter
 * setters, FilterPlayers and the builders of the filter drop-down items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Unity;
using Updater.Data;
using Updater.Manager.Classes;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;
using Updater.Manager.Properties;
using Updater.Manager.Settings;
using Updater.Utilities;

namespace Updater.Manager.App
{
  /// <summary>
  /// Holds no player rows of its own except the filter snapshot: every read or change of the list
  /// goes through the presenter, and the model is used only to load, save and compare the list.
  /// </summary>
  public class Controller : IController
  {
    #region Fields

    /// <summary>
    /// Address filter text; null or empty skips address filtering. It supports "a.b.c.*" prefix
    /// patterns and "*.*.*.d" suffix patterns, and any other text is matched as a substring.
    /// </summary>
    private string ipAddressFilter;

    private IModel model;

    private string packageIdFilter;

    private IPingService pingService;

    private string playerTypeFilter;

    private IPresenter presenter;

    private string storeNameFilter;

    /// <summary>
    /// Null until InitializeUpdateFile or SelectUpdateFile runs. Its UpdateId, PowershellNeeded and
    /// UpdateCompleteStage are read during checks and updates.
    /// </summary>
    private UpdateFile updateFile;

    private IUpdateFileList updateFileList;

    private IUpdateMonitor updateMonitor;

    /// <summary>
    /// Compared with three resource strings in FilterBySelected; any other non-empty value filters
    /// every player out.
    /// </summary>
    private string selectedFilter;

    /// <summary>
    /// The full list taken when filtering starts; every filter pass and every filter drop-down is
    /// built from this, not from the rows on screen. The same instance is handed to the presenter.
    /// </summary>
    private PlayerList filterPlayers = new PlayerList();

    #endregion

    public Controller()
    {
    }

    #region Public Properties

    public IPresenter Presenter
    {
      get { return presenter; }
    }

    #endregion

    #region Implementation of IController

    /// <summary>
    /// Rejects bad or duplicate text with a message, otherwise adds a row. The box is cleared and
    /// the buttons are refreshed in every case, so rejected text is thrown away too.
    /// </summary>
    public void AddIpAddress()
    {
      string text = presenter.IpEditText;
      if (!IsValidIpAddress(text))
        presenter.ShowMessage(Resources.InvalidIpAddressFormat, Resources.InvalidInput);
      else if (presenter.ListContainsIpAddress(text))
        presenter.ShowMessage(Resources.IPAddressIsAlreadyInTheList, Resources.InvalidInput);
      else
        presenter.AddPlayer(text);
      presenter.IpEditText = string.Empty;
      UpdateButtonsEnabledState();
    }

    public void AddNextIpAddress()
    {
      if (presenter.HasIpAddresses())
      {
        string lastIpAddress = presenter.GetLastIpAddress();
        // The loop always runs at least once, because the starting address was taken from the list
        // itself.
        bool found = true;

        while (presenter.ListContainsIpAddress(lastIpAddress))
        {
          string[] octets = lastIpAddress.Split('.');
          // The fourth octet is parsed as a byte, so it stays within 0 to 255.
          byte lastByte = Convert.ToByte(octets[3]);
          // Reaching 255 while still taken ends the search with nothing added; the count never
          // carries into the third octet.
          if (lastByte == byte.MaxValue)
          {
            found = false;
            break;
          }
          lastByte++;
          octets[3] = lastByte.ToString();
          // Rejoins the octets with a dot after each, then drops the trailing dot.
          var ipAddress = new StringBuilder();
          foreach (string s in octets)
            ipAddress.Append(s).Append(".");
          ipAddress.Remove(ipAddress.Length - 1, 1);
          lastIpAddress = ipAddress.ToString();
        }

        if (found)
        {
          presenter.AddPlayer(lastIpAddress);
          UpdateButtonsEnabledState();
        }
      }
    }

    public void BuildIpAddressRange()
    {
      string fromIpAddress = presenter.RangeFromIp;
      string toIpAddress = presenter.RangeToIp;

      if (IsValidIpAddress(fromIpAddress) & IsValidIpAddress(toIpAddress))
      {
        uint start = Math.Min(Utils.IpAddressToNumber(fromIpAddress),
          Utils.IpAddressToNumber(toIpAddress));
        uint end = Math.Max(Utils.IpAddressToNumber(fromIpAddress),
          Utils.IpAddressToNumber(toIpAddress));

        // Both ends are inclusive, so equal endpoints add a single address.
        for (uint number = start; number <= end; number++)
        {
          string ipAddress = Utils.NumberToIpAddress(number);
          if (!presenter.ListContainsIpAddress(ipAddress))
            presenter.AddPlayer(ipAddress);
        }
      }
      presenter.RangeFromIp = string.Empty;
      presenter.RangeToIp = string.Empty;
      UpdateButtonsEnabledState();
    }

    /// <summary>
    /// Rebuilds the context menu from scratch on each call. Normal and Import modes produce the
    /// same items. The override item appears only when one of the selected update statuses equals
    /// the incompatible-player resource text. Any other display mode leaves the menu empty.
    /// </summary>
    public void BuildIpListPopupMenu(ToolStripItemCollection items)
    {
      items.Clear();
      List<string> selectedStatuses = presenter.SelectedUpdateStatuses();
      bool incompatiblesFound = selectedStatuses.Contains(Resources.IncompatiblePlayer);

      switch (presenter.DisplayMode)
      {
        case DisplayMode.Normal:
          {
            items.Add("Select Highlighted", null,
              SelectHighlightedHandler);
            items.Add("Deselect Highlighted", null,
              DeselectHighlightedHandler);
            items.Add("-");
            items.Add("Select All", null,
              SelectAllHandler);
            items.Add("Deselect All", null,
              DeselectAllHandler);
            if (incompatiblesFound)
            {
              items.Add("-");
              items.Add("Override Incompatible Players", null,
                OverrideIncompatiblePlayers);
            }

          }
          break;
        case DisplayMode.Import:
          {
            items.Add("Select Highlighted", null,
              SelectHighlightedHandler);
            items.Add("Deselect Highlighted", null,
                          DeselectHighlightedHandler);
            items.Add("-");
            items.Add("Select All", null,
                          SelectAllHandler);
            items.Add("Deselect All", null,
                          DeselectAllHandler);
            if (incompatiblesFound)
            {
              items.Add("-");
              items.Add("Override Incompatible Players", null,
                OverrideIncompatiblePlayers);
            }

          }
          break;
      }
    }

    /// <summary>
    /// Menu handler for the override item; afterwards the Update Players button state is recomputed
    /// from the changed statuses.
    /// </summary>
    private void OverrideIncompatiblePlayers(object sender, EventArgs e)
    {
      presenter.OverrideIncompatiblePlayers();
      presenter.UpdateUpdatePlayersButtonEnabledState();
    }

    /// <summary>
    /// The order of steps matters. Package ids are fetched only for players whose ping succeeded.
    /// The PowerShell check needs the ping result. The validity check reads the ping, PowerShell
    /// and package-id results written by the earlier steps. Old package-id and status columns are
    /// cleared first so results from a previous check do not remain, and the finally block restores
    /// the cursor even if a remote call throws.
    /// </summary>
    public void CheckTargetPlayers()
    {
      ShowWaitCursor();
      try
      {
        presenter.ClearPackageIdColumn();
        presenter.ClearUpdateStatusColumn();
        presenter.UpdateUpdatePlayersButtonEnabledState();
        PingTargetPlayers();
        GetPlayerPackageIds();
        CheckPowershellStatus();
        CheckPackageIdValidity();
        presenter.UpdateUpdatePlayersButtonEnabledState();
      }
      finally
      {
        ShowDefaultCursor();
      }
    }

    public void CreateNewIpList()
    {
      // A non-empty list is saved first, which may prompt for a file name, before the current path
      // is cleared and the list emptied; a cancelled prompt leaves the list as it is.
      if (presenter.PlayerCount > 0)
      {
        Save();
        if (ManagerSettings.CurrentIpListPath == string.Empty)
          return;
      }
      ManagerSettings.CurrentIpListFileName = string.Empty;
      ManagerSettings.CurrentIpListFolder = string.Empty;
      presenter.DeleteAllPlayers();
      presenter.UpdateCurrentIpListPath();
    }

    /// <summary>
    /// Removes the selected rows, then refreshes the buttons because the list and its saved state
    /// have changed.
    /// </summary>
    public void DeleteIpEntries()
    {
      presenter.DeleteSelectedIps();
      UpdateButtonsEnabledState();
    }

    public void DeleteNonUpdateableIpItems()
    {
      presenter.DeleteNonUpdateableIpItems();
      UpdateButtonsEnabledState();
    }

    public void DisplayComponentVersions()
    {
      presenter.LaunchComponentVersionsDialog();
    }

    public PlayerList GetPlayerList()
    {
      return presenter.GetPlayers();
    }

    /// <summary>
    /// Reads players from the Firebird database, mapping only the description and address columns.
    /// Each player starts unticked. Validate splits the description into store name and player
    /// type. Valid players get the admin password and alias currently set in the presenter and are
    /// added; the rest are shown together in a failure list. Begin/EndPlayerUpdate bracket the
    /// adds, and the finally block ensures the End call.
    /// </summary>
    public void ImportIpAddresses()
    {
      presenter.BeginPlayerUpdate();
      ShowWaitCursor();
      try
      {
        var updaterData =
          new UpdaterData();
        string sql = SqlQueries.FirebirdComposerPlayer;
        var map = updaterData.BuildFieldMap<Player>(Resources.Description, Resources.IpAddress);
        List <Player> data = updaterData.GetData<Player>(ProviderName.Firebird, sql, map);
          var failures = new PlayerList();
          foreach (Player player in data)
          {
            // Zero is the unticked value; FilterBySelected treats it as unselected, and the check
            // steps act only on One.
            player.Check = Resources.Zero;
            if (Validate(player))
            {
              player.Password = presenter.AdminPassword;
              player.PasswordAlias = presenter.AdminPasswordAlias;
              presenter.AddPlayer(player);
            }
            else
            {
              failures.Add(player);
            }
          }
          if (failures.Count > 0)
          {
            presenter.ShowValidateFailureList(failures);
          }
      }
      finally
      {
        presenter.EndPlayerUpdate();
        ShowDefaultCursor();
      }
    }

    /// <summary>
    /// Selects the newest update from the list without asking the user and shows it.
    /// </summary>
    public void InitializeUpdateFile()
    {
      updateFile = updateFileList.MostRecentUpdate();
      presenter.UpdateFile = updateFile;
      presenter.UpdateSelectedUpdateDisplay();
    }

    /// <summary>
    /// Unity calls the methods marked InjectionMethod while building the controller, so these
    /// fields are set before any public method runs.
    /// </summary>
    [InjectionMethod]
    public void InjectModel(IModel model)
    {
      this.model = model;
    }

    [InjectionMethod]
    public void InjectPingService(IPingService pingService)
    {
      this.pingService = pingService;
    }

    [InjectionMethod]
    public void InjectPresenter(IPresenter presenter)
    {
      this.presenter = presenter;
      // Initialize runs before the filter list is attached, and the presenter shares the
      // controller's list instance until StartFiltering replaces both.
      this.presenter.Initialize();
      this.presenter.FilterPlayers = filterPlayers;
    }

    [InjectionMethod]
    public void InjectUpdateFileList(IUpdateFileList updateFileList)
    {
      this.updateFileList = updateFileList;
    }
    
    [InjectionMethod]
    public void InjectUpdateMonitor(IUpdateMonitor updateMonitor)
    {
      this.updateMonitor= updateMonitor;
    }

    public void LaunchOptionsDialog()
    {
      presenter.LaunchOptionsDialog();
    }

    /// <summary>
    /// Nothing changes unless the presenter's load step returns true. Then the model reloads and
    /// its players replace every row on screen.
    /// </summary>
    public void LoadIpList()
    {
      if (presenter.LoadIpList())
      {
        presenter.UpdateCurrentIpListPath();
        model.LoadIpList();
        LoadPlayerList(model.PlayerList);
      }
    }

    /// <summary>
    /// Clears all rows before adding, so the result is exactly the given list.
    /// </summary>
    public void LoadPlayerList(PlayerList playerList)
    {
      presenter.DeleteAllPlayers();
      foreach (Player player in playerList)
      {
        presenter.AddPlayer(player);
      }
      UpdateButtonsEnabledState();
    }

    public UpdateFile MostRecentUpdate()
    {
      return updateFileList.MostRecentUpdate();
    }

    public string NextIpAddressAwaitingUpdate()
    {
      return presenter.GetNextIpAddressAwaitingUpdate();
    }

    public void PositionControlsAfterResize()
    {
      presenter.UpdateColumnWidths();
    }

    public bool ProcessIpEditKeyPress(char key)
    {
      bool keyHandled = false;
      // Returns true only for Enter, so the caller can tell whether the key was used.
      if (key == '\r')
      {
        // Enter on an empty box adds the next free address; otherwise the text is added as the
        // Add button adds it.
        if (presenter.IpEditText == string.Empty)
        {
          AddNextIpAddress();
        }
        else
        {
          AddIpAddress();
        }
        UpdateButtonsEnabledState();
        keyHandled = true;
      }
      return keyHandled;
    }

    /// <summary>
    /// Ctrl+A highlights every row and Delete removes the selected ones; any other key returns
    /// false and is left to the caller.
    /// </summary>
    public bool ProcessIpListKeyUp(bool control, int code)
    {
      bool keyHandled = false;
      if (presenter.IsControlA(control, code))
      {
        presenter.HighlightAllIpAddresses();
        keyHandled = true;
      }
      else
      {
        if (presenter.IsDeleteKey(code))
        {
          DeleteIpEntries();
          keyHandled = true;
        }
      }
      return keyHandled;
    }
    
    /// <summary>
    /// Asks only when the rows differ from the model, and saves only if the user agrees.
    /// </summary>
    public void QuerySaveChanges()
    {
      if (IsIpListDirty() && presenter.QuerySaveChanges())
        Save();
    }
    
    /// <summary>
    /// An empty current path means the list has no file yet, so Save As is used to get one.
    /// </summary>
    public void Save()
    {
      if (ManagerSettings.CurrentIpListPath == string.Empty)
        SaveIpListAs();
      else
        SaveIpList();
    }

    public void SaveIpList()
    {
      // The model is given the current rows before saving. After the save the dirty check compares
      // against what was just written, which normally turns the Save button off.
      model.PlayerList = presenter.GetPlayers();
      model.SaveIpList();
      presenter.UpdateCurrentIpListPath();
      presenter.UpdateSaveEnabledState(IsIpListDirty());
    }

    public void SaveIpListAs()
    {
      // The list is written only if the Save As dialog returns true; a cancelled dialog writes
      // nothing.
      if (presenter.SaveIpListAs())
        SaveIpList();
    }

    /// <summary>
    /// Shows a message box when no update files exist. Otherwise a non-null choice replaces the
    /// current update, and the ping, package-id and status columns are cleared because they were
    /// computed for the previous update. A null choice leaves everything as it was.
    /// </summary>
    public void SelectUpdateFile()
    {
      if (updateFileList.Count == 0)
      {
        MessageBox.Show(
          "Updater Manager cannot find any update files. " + Environment.NewLine +
          "Please ensure that any update files are copied to C:\\Data\\Updater\\Updates" +
          Environment.NewLine + "before the Update Manager is run", "Missing Update Files");
      }
      else
      {
        UpdateFile selectedFile = presenter.SelectUpdateFile(updateFileList);
        if (selectedFile != null)
        {
          updateFile = selectedFile;
          presenter.UpdateFile = updateFile;
          presenter.UpdateSelectedUpdateDisplay();
          presenter.ClearPingStatusColumn();
          presenter.ClearPackageIdColumn();
          presenter.ClearUpdateStatusColumn();
          presenter.UpdateUpdatePlayersButtonEnabledState();
          presenter.UpdateLogButtons();
          presenter.UpdatePingButtonEnabledState();
        }
      }
    }

    public void SetUpdateStatusToAwaitingUpdate(PlayerList players)
    {
      presenter.SetUpdateStatusToAwaitingUpdate(players);
    }

    public void ShowDefaultCursor()
    {
      presenter.ShowDefaultCursor();
    }

    public void ShowWaitCursor()
    {
      presenter.ShowWaitCursor();
    }

    /// <summary>
    /// Takes a snapshot of all current rows as the filter base, shares it with the presenter and
    /// empties the view. FilterPlayers then fills the view back from that snapshot.
    /// </summary>
    public void StartFiltering()
    {
      filterPlayers = presenter.GetPlayers();
      presenter.FilterPlayers = filterPlayers;
      presenter.DeleteAllPlayers();
    }

    public void SwitchToImportDisplayMode()
    {
      presenter.DisplayMode = DisplayMode.Import;
    }

    public void SwitchToNormalDisplayMode()
    {
      presenter.DisplayMode = DisplayMode.Normal;
    }

    public void UpdateDeleteIpButtonState()
    {
      presenter.UpdateDeleteIpButtonState();
    }

    /// <summary>
    /// Rebuilds all five filter drop-downs from the snapshot; the selected-status list is fixed.
    /// </summary>
    public void UpdateFilterItems()
    {
      presenter.UpdateSelectedFilterItems(GetSelectedFilterItems());
      presenter.UpdateIpAddressFilterItems(GetIpAddressFilterItems());
      presenter.UpdateStoreNameFilterItems(GetStoreNameFilterItems());
      presenter.UpdatePlayerTypeFilterItems(GetPlayerTypeFilterItems());
      presenter.UpdatePackageIdFilterItems(GetPackageIdFilterItems());
    }

    /// <summary>
    /// Passing doFilter false lets several filters be set before a single FilterPlayers call; this
    /// applies to all five setters.
    /// </summary>
    public void UpdateIpAddressFilter(string ipAddressFilter, bool doFilter)
    {
      this.ipAddressFilter = ipAddressFilter;
      if (doFilter)
        FilterPlayers();
    }

    public void UpdatePackageIdFilter(string packageIdFilter, bool doFilter)
    {
      this.packageIdFilter = packageIdFilter;
      if (doFilter)
        FilterPlayers();
    }

    public void UpdatePasswordAliases()
    {
      presenter.UpdatePasswordAliases();
    }

    /// <summary>
    /// Marks the ready players as awaiting, deletes their old logs, then uploads config data and
    /// starts the remote update for each player through PsExec. A failure is reported for that
    /// player only, and the loop continues. The monitor then runs repeatedly until no players
    /// remain, the remote and local leftovers are removed, and a summary is shown.
    /// </summary>
    public void UpdatePlayers()
    {
      ShowWaitCursor();
      PlayerList playersForUpdate = presenter.GetAllPlayersReadyForUpdate();
      SetUpdateStatusToAwaitingUpdate(playersForUpdate);
      ClearLogFiles(playersForUpdate);
      // The count is taken here because playersForUpdate is replaced by the monitor loop below and
      // ends empty.
      int updateAttemptCount = playersForUpdate.Count;
      foreach (Player player in playersForUpdate)
      {
        try
        {
          Utils.UploadConfigData(player.IpAddress, player.Password);
          Utils.RunPsExec(Utils.SoltadexUpdateArgs(player.IpAddress, updateFile.UpdateId, player.Password));
        }
        catch (Exception ex)
        {
          presenter.DisplayUpdateException(player.IpAddress, ex.Message);
        }
      }
      updateMonitor.Initialize();
      try
      {
        // Run returns the players still pending, so the loop ends only when it returns an empty
        // list. An exception ends the loop, is shown in a message box, and the cleanup and summary
        // still run.
        while (playersForUpdate.Count > 0)
          playersForUpdate = updateMonitor.Run(playersForUpdate, updateFile.UpdateId, presenter, updateFile.UpdateCompleteStage);
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format("{0} - {1}", ex.GetType().Name, ex.Message),
                        "An Error has Occurred");
      }
      presenter.ClearAllPlayerHighlights();
      Thread.Sleep(1000);
      PlayerList successList =  presenter.GetSuccessfullyUpdatedPlayers();
      PlayerList failureList =  presenter.GetUnsuccessfullyUpdatedPlayers();
      // Remote cleanup runs only for players that succeeded; local files are removed for both
      // lists.
      CleanupRemoteUnwantedFiles(successList);
      CleanupLocalUnwantedFiles(successList);
      CleanupLocalUnwantedFiles(failureList);
      ShowDefaultCursor();
      var sb = new StringBuilder();
      sb.Append(updateAttemptCount).AppendLine(" updates were carried out,");
      // Example: 5 attempts with 3 succeeded and 2 failed gives "5 updates were carried out, of
      // which 3 succeeded and 2 failed." With 0 attempts and an empty success list, the first
      // branch reports that all succeeded.
      if (updateAttemptCount == successList.Count)
      {
        sb.AppendLine("all of which succeeded.");
      }
      else if (updateAttemptCount == failureList.Count)
      {
        sb.AppendLine("all of which failed.");
      }
      else
      {
        sb.Append("of which ").Append(successList.Count).AppendLine(" succeeded");
        sb.Append("and ").Append(failureList.Count).Append(" failed.");
      }
      presenter.ShowMessage(sb.ToString(), "Update complete");
    }

    public void UpdatePlayerTypeFilter(string playerTypeFilter, bool doFilter)
    {
      this.playerTypeFilter = playerTypeFilter;
      if (doFilter)
        FilterPlayers();
    }

    public void UpdateSelectedFilter(string selectedFilter, bool doFilter)
    {
      this.selectedFilter = selectedFilter;
      if (doFilter)
        FilterPlayers();
    }

    public void ShowLogWindow(string logPath)
    {
      presenter.ShowLogWindow(logPath);
    }

    public void UpdateStoreNameFilter(string storeNameFilter, bool doFilter)
    {
      this.storeNameFilter = storeNameFilter;
      if (doFilter)
        FilterPlayers();
    }

    public void UpdateUpdateAliasButtonState()
    {
      presenter.UpdateUpdateAliasButtonState();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Splits the comma-separated target ids, dropping empty entries, and trims each one. Each
    /// ticked player that pinged and has no PowerShell problem is marked: manual init required when
    /// its id is "Cannot Init", no target when no target is given, and otherwise valid or invalid.
    /// Example: targets "A12, B" and a player id "B7" match on the prefix "B".
    /// </summary>
    private void CheckPackageIdValidity()
    {
      string[] targetPackageIds = presenter.GetTargetPackageIds().Split
        (new []{','}, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < targetPackageIds.Length; i++)
      {
        // An entry of only spaces survives the split and trims to empty, and every id starts with
        // the empty string, so such an entry matches every player.
        targetPackageIds[i] = targetPackageIds[i].Trim();
      }
      foreach (Player player in presenter.GetPlayers())
      {
        if (player.Check == Resources.One)
        {
          // This prefix matches both messages written by CheckPowershellStatus, so a missing or
          // disabled PowerShell skips the player.
          if (!presenter.GetPowershellStatus(player.IpAddress).StartsWith("Powershell not"))
          {
            if (presenter.PingIsSuccessful(player.IpAddress))
            {
              string playerPackageId = presenter.GetPackageId(player.IpAddress);
              if (playerPackageId == "Cannot Init")
              {
                presenter.SetPackageIdSuccess(player.IpAddress, PackageIdSuccess.ManualInitRequired);
              }
              else
              {
                if (targetPackageIds.Length == 0)
                    presenter.SetPackageIdSuccess(player.IpAddress, PackageIdSuccess.NoTargetPackageSpecified);
                else
                {
                  bool isValid = false;
                  foreach (string packageId in targetPackageIds)
                  {
                    if (playerPackageId.StartsWith(packageId))
                    {
                      isValid = true;
                      break;
                    }
                    // BLANK matches only a player whose id is empty or whitespace. ANY matches
                    // every id, including "Cannot Init" ids, which are handled before this loop.
                    if (packageId.Trim() == "BLANK" && playerPackageId.Trim() == string.Empty)
                    {
                      isValid = true;
                      break;
                    }
                    if (packageId.Trim() == "ANY")
                    {
                      isValid = true;
                      break;
                    }
                  }
                  presenter.SetPackageIdSuccess(player.IpAddress, isValid ? PackageIdSuccess.Valid : PackageIdSuccess.Invalid);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes a status only when the update needs PowerShell and it is missing or disabled. Nothing
    /// is written when it is installed and enabled, and nothing is written for unticked or
    /// unreachable players.
    /// </summary>
    private void CheckPowershellStatus()
    {
      foreach (Player player in presenter.GetPlayers())
      {
        if (player.Check == Resources.One)
        {
          if (presenter.PingIsSuccessful(player.IpAddress))
          {
            // The status is fetched before the PowershellNeeded test, so every ticked reachable
            // player is queried even when the update does not need PowerShell.
            PowershellStatus status = ManagerUtils.GetPowershellStatus(player.IpAddress, player.Password);
            if (updateFile.PowershellNeeded)
            {
              if (!status.Installed)
              {
                presenter.SetPowershellStatus
                  (player.IpAddress, "Powershell not installed");
              }
              else
              {
                if (!status.Enabled)
                {
                  presenter.SetPowershellStatus
                    (player.IpAddress, "Powershell not enabled");
                }
              }
            }
          }
        }
      }
    }
    
    /// <summary>
    /// The batch file has the same path on every pass, so only the first pass can find it; the
    /// version XML is named per player address. An empty list deletes nothing.
    /// </summary>
    private static void CleanupLocalUnwantedFiles(IEnumerable<Player> players)
    {
      foreach (Player player in players)
      {
        string path = Path.Combine(Utils.AppPath(), "GetLogFile.bat");
        if (File.Exists(path))
          File.Delete(path);
        path = Path.Combine(Utils.AppPath(), string.Format("AMX.VersionInfo_{0}.xml", player.IpAddress));
        if (File.Exists(path))
          File.Delete(path);
      }
    }

    private static void CleanupRemoteUnwantedFiles(IEnumerable<Player> players)
    {
      foreach (Player player in players)
      {
        // Runs one cleanup PsExec call per successfully updated player, using that player's
        // password.
        Utils.RunPsExec(Utils.CleanupUpdateArgs(player.IpAddress, player.Password));
      }
    }

    /// <summary>
    /// Deletes each player's log for the current update, so only logs written by this run exist at
    /// those paths. This requires updateFile to be set.
    /// </summary>
    private void ClearLogFiles(IEnumerable<Player> players)
    {
      foreach (Player player in players)
      {
        string logFile = Utils.LogPath(updateFile.UpdateId, player.IpAddress);
        if (File.Exists(logFile))
          File.Delete(logFile);
      }
    }

    private void DeselectAllHandler(object sender,
      EventArgs e)
    {
      presenter.DeselectAllIpAddresses();
    }

    private void DeselectHighlightedHandler(object sender,
      EventArgs e)
    {
      presenter.DeselectHighlightedIpAddresses();
    }

    private PlayerList FilterByIpAddress(IEnumerable<Player> filteredPlayers)
    {
      IEnumerable<Player> sortedPlayers = null;
      if (ipAddressFilter.EndsWith(".*"))
      {
        string filter = ipAddressFilter.Replace(".*", string.Empty) + ".";
        sortedPlayers = from player in filteredPlayers
                        where player.IpAddress.ToLower().StartsWith(filter.ToLower())
                        orderby player.IpAddress
                        select player;
      }
      if (sortedPlayers == null)
      {
        if (ipAddressFilter.StartsWith("*.*.*."))
        {
          string filter = "." + ipAddressFilter.Replace("*.", string.Empty);
          sortedPlayers = from player in filteredPlayers
                          where player.IpAddress.ToLower().EndsWith(filter.ToLower())
                          orderby player.IpAddress
                          select player;
        }
      }
      if (sortedPlayers == null)
      {
        sortedPlayers = from player in filteredPlayers
                        where player.IpAddress.ToLower()
                          .Contains(ipAddressFilter.ToLower())
                        orderby player.IpAddress
                        select player;
      }
      var result = new PlayerList();
      result.AddRange(sortedPlayers);
      return result;
    }

    /// <summary>
    /// Case-insensitive substring match on the store name, sorted by store name; the player-type
    /// and package-id filters below work the same way on their own fields.
    /// </summary>
    private PlayerList FilterByStoreName(IEnumerable<Player> filteredPlayers)
    {
      var result = new PlayerList();
      var results = from player in filteredPlayers 
                    where player.StoreName.ToLower().Contains(storeNameFilter.ToLower()) 
                    orderby player.StoreName 
                    select player;
      result.AddRange(results);
      return result;
    }

    private PlayerList FilterByPlayerType(IEnumerable<Player> filteredPlayers)
    {
      var result = new PlayerList();
      var results = from player in filteredPlayers 
                    where player.PlayerType.ToLower().Contains(playerTypeFilter.ToLower()) 
                    orderby player.PlayerType , player.StoreName 
                    select player;
      result.AddRange(results);
      return result;
    }

    private PlayerList FilterByPackageId(IEnumerable<Player> filteredPlayers)
    {
      var result = new PlayerList();
      var results = from player in filteredPlayers 
                    where player.VersionInfo.ToLower().Contains(packageIdFilter.ToLower()) 
                    orderby player.VersionInfo 
                    select player;
      result.AddRange(results);
      return result;
    }

    /// <summary>
    /// Returns an empty list when the filter matches none of the three resource values; all three
    /// choices sort by store name.
    /// </summary>
    private PlayerList FilterBySelected(IEnumerable<Player> filteredPlayers)
    {
      IEnumerable<Player> players = null;
      if (selectedFilter == Resources.AllPlayers)
      {
        players = from player in filteredPlayers orderby player.StoreName select player;
      }
      if (selectedFilter == Resources.SelectedPlayersOnly)
      {
        players = from player in filteredPlayers where player.Check == Resources.One orderby player.StoreName select player;
      }
      if (selectedFilter == Resources.UnselectedPlayersOnly)
      {
        players = from player in filteredPlayers where player.Check == Resources.Zero orderby player.StoreName select player;
      }
      var result = new PlayerList();
      if (players != null)
        result.AddRange(players);
      return result;
    }

    /// <summary>
    /// Filters always start from the full list saved by StartFiltering, never from what is on
    /// screen, so removing a filter brings the hidden players back. They apply in the order
    /// selected, address, store, type, package id, and each step re-sorts the list.
    /// </summary>
    public void FilterPlayers()
    {
      var foundPlayers = new PlayerList();
      // Copies the snapshot, so the list passed to SetPlayers is never the snapshot itself, even
      // when no filter is set.
      foundPlayers.AddRange(filterPlayers);
      if (!String.IsNullOrEmpty(selectedFilter))
        foundPlayers = FilterBySelected(foundPlayers);
      if (!String.IsNullOrEmpty(ipAddressFilter))
        foundPlayers = FilterByIpAddress(foundPlayers);
      if (!String.IsNullOrEmpty(storeNameFilter))
        foundPlayers = FilterByStoreName(foundPlayers);
      if (!String.IsNullOrEmpty(playerTypeFilter))
        foundPlayers = FilterByPlayerType(foundPlayers);
      if (!String.IsNullOrEmpty(packageIdFilter))
        foundPlayers = FilterByPackageId(foundPlayers);
      presenter.SetPlayers(foundPlayers);
    }

    /// <summary>
    /// These values are the three that FilterBySelected recognises.
    /// </summary>
    private List<string> GetSelectedFilterItems()
    {
      return new List<string> { Resources.AllPlayers, Resources.SelectedPlayersOnly, Resources.UnselectedPlayersOnly };
    }

    private List<string> GetIpAddressFilterItems()
    {
      var result = new List<string>();
      var foundPlayers = from player in filterPlayers select player.Ip1;
      List<string> filteredIps = foundPlayers.Distinct().ToList();
      foreach (string ip in filteredIps)
      {
        result.Add(ip + ".*.*.*");
      }
      foundPlayers = from player in filterPlayers select player.Ip1 + "." + player.Ip2;
      filteredIps = foundPlayers.Distinct().ToList();
      foreach (string ip in filteredIps)
      {
        result.Add(ip + ".*.*");
      }
      foundPlayers = from player in filterPlayers select player.Ip1 + "." + player.Ip2 + "." + player.Ip3;
      filteredIps = foundPlayers.Distinct().ToList();
      foreach (string ip in filteredIps)
      {
        result.Add(ip + ".*");
      }
      foundPlayers = from player in filterPlayers select player.Ip4;
      filteredIps = foundPlayers.Distinct().ToList();
      foreach (string ip in filteredIps)
      {
        result.Add("*.*.*." + ip);
      }
      result.Sort();
      return result;
    }

    /// <summary>
    /// Only ticked players whose ping result is Success are queried, so this must run after
    /// PingTargetPlayers.
    /// </summary>
    private void GetPlayerPackageIds()
    {
      foreach (Player player in presenter.GetPlayers())
      {
        if (player.Check == Resources.One)
        {
          if (presenter.GetPingResponse(player.IpAddress) == PingResult.Success)
          {
            presenter.SetPackageId(player.IpAddress, 
              ManagerUtils.GetAmxVersionResultVersion(player.IpAddress, player.Password));
          }
        }
      }
    }

    /// <summary>
    /// Store names from the snapshot, ordered before duplicates are removed.
    /// </summary>
    private List<string> GetStoreNameFilterItems()
    {
      var result = new List<string>();
      var players = from player in filterPlayers orderby player.StoreName select player;
      var storeNames = from player in players select player.StoreName;
      List<string> filteredStoreNames = storeNames.Distinct().ToList();
      foreach (string storeName in filteredStoreNames)
      {
        result.Add(storeName);
      }
      return result;
    }

    /// <summary>
    /// Package ids are read from each player's VersionInfo, sorted, with duplicates removed.
    /// </summary>
    private List<string> GetPackageIdFilterItems()
    {
      var packageIds = from player in filterPlayers orderby player.VersionInfo select player.VersionInfo;
      return packageIds.Distinct().ToList();
    }

    /// <summary>
    /// Sorted by type and then by store name before duplicates are removed.
    /// </summary>
    private List<string> GetPlayerTypeFilterItems()
    {
      var result = new List<string>();
      var players = from player in filterPlayers orderby player.PlayerType, player.StoreName select player;
      var playerTypes = from player in players select player.PlayerType;
      List<string> filteredPlayerTypes = playerTypes.Distinct().ToList();
      foreach (string playerType in filteredPlayerTypes)
      {
        result.Add(playerType);
      }
      return result;
    }

    /// <summary>
    /// Dirty means the model reports that the rows on screen differ from its list.
    /// </summary>
    private bool IsIpListDirty()
    {
      return model.HasIpListChanged(presenter.GetPlayers());
    }

    /// <summary>
    /// The pattern comes from the resources and is built again on every call.
    /// </summary>
    private static bool IsValidIpAddress(string text)
    {
      var regularExpression =
        new Regex(Resources.IpAddressRegEx);
      return regularExpression.IsMatch(text);
    }

    /// <summary>
    /// Clears old ping results, then pings only the ticked players, one at a time with a 50 ms
    /// pause between them.
    /// </summary>
    private void PingTargetPlayers()
    {
      presenter.ClearPingStatusColumn();
      foreach (Player player in presenter.GetPlayers())
      {
        if (player.Check == Resources.One)
        {
          presenter.SetPingResponse(player.IpAddress, pingService.Ping(player.IpAddress));
          Thread.Sleep(50);
        }
      }
    }

    private void SelectAllHandler(object sender, EventArgs e)
    {
      presenter.SelectAllIpAddresses();
    }

    private void SelectHighlightedHandler(object sender,
      EventArgs e)
    {
      presenter.SelectHighlightedIpAddresses();
    }

    /// <summary>
    /// Shared refresh after list changes; the Save button follows the dirty check.
    /// </summary>
    private void UpdateButtonsEnabledState()
    {
      presenter.UpdatePingButtonEnabledState();
      presenter.UpdateSaveEnabledState(IsIpListDirty());
      presenter.UpdateUpdatePlayersButtonEnabledState();
    }

    private bool Validate(Player player)
    {
      string ipAddress = player.IpAddress;
      string[] ipAddresses = ipAddress.Split('.');
      if (ipAddresses.Length == 4)
      {
        string postfix = "." + ipAddresses[2] + "." + ipAddresses[3];
        player.Description = player.Description.Replace(postfix, "*");
        if (player.Description.Contains("."))
          return false;
        string[] storeNamePlayerType = player.Description.Split('*');
        if (storeNamePlayerType.Length == 2)
        {
          player.StoreName = storeNamePlayerType[0].Trim();
          player.PlayerType = storeNamePlayerType[1].Trim();
          return true;
        }
      }
      return false;
    }

    #endregion
  }
}
