/*
 * Actions that the main window's events hand to the controller, from editing and filtering the
 * address list to loading, saving and updating players. Program calls InitializeUpdateFile and
 * then LoadPlayerList once at start-up, before the window is run.
 */
using System.Windows.Forms;
using Updater.Manager.Classes;

namespace Updater.Manager.Interfaces
{
    public interface IController
    {
        void AddIpAddress();

        void AddNextIpAddress();

        void BuildIpAddressRange();

        void BuildIpListPopupMenu(ToolStripItemCollection items);

        void CheckTargetPlayers();

        void CreateNewIpList();

        void DeleteIpEntries();

        void DeleteNonUpdateableIpItems();

        void DisplayComponentVersions();

        void ImportIpAddresses();

        void InitializeUpdateFile();

        void LaunchOptionsDialog();

        void LoadIpList();

        /// <summary>
        /// Fills the list from a PlayerList; at start-up Program passes the model's saved list.
        /// </summary>
        void LoadPlayerList(PlayerList playerList);

        void PositionControlsAfterResize();

        bool ProcessIpEditKeyPress(char key);

        /// <summary>
        /// Takes the Control flag and the key code of a key released in the address list.
        /// </summary>
        bool ProcessIpListKeyUp(bool control, int code);

        void QuerySaveChanges();

        void Save();

        void SaveIpListAs();

        void SelectUpdateFile();

        void ShowLogWindow(string logPath);

        void StartFiltering();

        void SwitchToImportDisplayMode();

        void SwitchToNormalDisplayMode();

        void UpdateDeleteIpButtonState();

        void UpdateFilterItems();

        /// <summary>
        /// Each filter update takes the new filter text and a flag that says whether to apply the
        /// filters right away.
        /// </summary>
        void UpdateIpAddressFilter(string ipAddressFilter, bool doFilter);

        void UpdatePackageIdFilter(string packageIdFilter, bool doFilter);

        void UpdatePasswordAliases();

        void UpdatePlayers();

        void UpdatePlayerTypeFilter(string playerTypeFilter, bool doFilter);

        void UpdateSelectedFilter(string selectedFilter, bool doFilter);

        void UpdateStoreNameFilter(string storeNameFilter, bool doFilter);

        void UpdateUpdateAliasButtonState();
    }
}
