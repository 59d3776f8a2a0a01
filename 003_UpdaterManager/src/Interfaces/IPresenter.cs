/*
 * Everything the controller may read from or do to the main window: the address list and its
 * columns, the password, range and update file fields, the filters, dialogs, cursors and button
 * states. Program registers one WinFormsPresenter, built over MainView, as the instance.
 */
using System.Collections.Generic;
using Updater.Manager.Classes;
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IPresenter
    {
        string AdminPassword { get; }

        string AdminPasswordAlias { get; set; }

        DisplayMode DisplayMode { get; set; }

        PlayerList FilterPlayers { get; set; }

        string IpEditText { get; set; }

        int PlayerCount { get; }

        string RangeFromIp { get; set; }

        string RangeToIp { get; set; }

        UpdateFile UpdateFile { get; set; }

        /// <summary>
        /// There are two ways to add a row: from a bare address, or from a Player object that
        /// carries more data.
        /// </summary>
        void AddPlayer(string ipAddress);

        void AddPlayer(Player player);

        void BeginPlayerUpdate();

        void ClearAllPlayerHighlights();

        void ClearPackageIdColumn();

        void ClearPingStatusColumn();

        void ClearUpdateStatusColumn();

        void DeleteAllPlayers();

        void DeleteNonUpdateableIpItems();

        void DeleteSelectedIps();

        void DeselectAllIpAddresses();

        void DeselectHighlightedIpAddresses();

        void DisplayUpdateException(string ip, string message);

        void DisplayUpdateStatus(string ip, string status);

        void EndPlayerUpdate();

        PlayerList GetAllPlayersReadyForUpdate();

        string GetLastIpAddress();

        string GetNextIpAddressAwaitingUpdate();

        string GetPackageId(string ip);

        /// <summary>
        /// Ping results are stored per address and read back by address.
        /// </summary>
        PingResult GetPingResponse(string ip);

        PlayerList GetPlayers();

        /// <summary>
        /// PowerShell state is kept per address as display text, not as a PowershellStatus.
        /// </summary>
        string GetPowershellStatus(string ipAddress);

        PlayerList GetSuccessfullyUpdatedPlayers();

        string GetTargetPackageIds();

        PlayerList GetUnsuccessfullyUpdatedPlayers();

        bool HasIpAddresses();

        void HighlightAllIpAddresses();

        void HighlightOnePlayer(string ipAddress);

        void Initialize();

        /// <summary>
        /// The key tests work on the same Control flag and raw key code that ProcessIpListKeyUp
        /// receives.
        /// </summary>
        bool IsControlA(bool control, int code);

        bool IsDeleteKey(int code);

        void LaunchComponentVersionsDialog();

        void LaunchOptionsDialog();

        bool ListContainsIpAddress(string ip);

        bool LoadIpList();

        void OverrideIncompatiblePlayers();

        bool PingIsSuccessful(string ip);

        bool QuerySaveChanges();

        bool SaveIpListAs();

        void SelectAllIpAddresses();

        List<string> SelectedUpdateStatuses();

        void SelectHighlightedIpAddresses();

        UpdateFile SelectUpdateFile(IUpdateFileList updateFileList);

        void SetPackageId(string ip, string packageId);

        /// <summary>
        /// Takes a PackageIdSuccess value; Valid and ReadyToBeUpdated are the same value, as are
        /// Invalid and IncompatiblePlayer.
        /// </summary>
        void SetPackageIdSuccess(string ip, PackageIdSuccess idSuccess);

        void SetPingResponse(string ip, PingResult pingResult);

        void SetPlayers(PlayerList players);

        void SetPowershellStatus(string ipAddress, string powershellStatus);

        void SetUpdateStatusToAwaitingUpdate(PlayerList players);

        void ShowDefaultCursor();

        void ShowLogWindow(string logPath);

        void ShowMessage(string text, string caption);

        void ShowValidateFailureList(PlayerList validateFailureList);

        void ShowWaitCursor();

        void UpdateColumnWidths();

        void UpdateCurrentIpListPath();

        void UpdateDeleteIpButtonState();

        void UpdateIpAddressFilterItems(List<string> items);

        void UpdateLogButtons();

        void UpdatePackageIdFilterItems(List<string> items);

        void UpdatePasswordAliases();

        void UpdatePingButtonEnabledState();

        void UpdatePlayerTypeFilterItems(List<string> items);

        void UpdateSaveEnabledState(bool isDirty);

        void UpdateSelectedFilterItems(List<string> items);

        void UpdateSelectedUpdateDisplay();

        void UpdateStoreNameFilterItems(List<string> items);

        void UpdateUpdateAliasButtonState();

        void UpdateUpdatePlayersButtonEnabledState();
    }
}
