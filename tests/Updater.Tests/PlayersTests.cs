/*
 * Runs the manager's check and update steps against players made by Harness. Each test sets up
 * packages and players, and opens a view whose list has already been checked. Cell texts show how
 * the check judged each player against the package's target version, its blank target and its
 * Powershell requirement. Further tests click Update and assert on the status, the player's
 * version file, the log and the summary message. Timeouts come from Options saved before Start.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Updater.Manager.Classes;
using Updater.Manager.Properties;
using Updater.Manager.Views;
using Updater.Utilities;
using Xunit;

namespace Updater.Tests
{
    /// <summary>
    /// Players are loopback addresses whose C: drives are folders under Players, reached through
    /// the PsExec stand-in.
    /// </summary>
    public class PlayersTests
    {
        /// <summary>
        /// Each address is typed and added through the Add button, then Check Players is clicked so
        /// the rows hold their check results. The caller owns the returned view and disposes it.
        /// </summary>
        private static MainView StartWithPlayers(params string[] ipAddresses)
        {
            MainView view = Harness.Start();
            foreach (string ipAddress in ipAddresses)
            {
                view.IpEdit.Text = ipAddress;
                Harness.Click(view, "AddIpButton");
            }
            Harness.Click(view, "CheckPlayersButton");
            return view;
        }

        [Fact]
        public void CheckMarksReadyIncompatibleAndManualInitPlayers()
        {
            Harness.Reset();
            Harness.MakePackage("UPD500", "ResultVersion", "1.0", "1.1", false);
            Harness.MakePlayer("127.0.0.2", "1.0.5");
            Harness.MakePlayer("127.0.0.3", "2.0.1");
            // A null version stands for a player with no version, which the check marks as needing
            // manual init.
            Harness.MakePlayer("127.0.0.4", null);
            Harness.MakePlayer("127.0.0.5", null);
            using (MainView view = StartWithPlayers("127.0.0.2", "127.0.0.3", "127.0.0.4", "127.0.0.5"))
            {
                Assert.Equal(Resources.Success, Harness.Cell(view, "127.0.0.2", IpListColumns.PingStatus));
                Assert.Equal("1.0.5", Harness.Cell(view, "127.0.0.2", IpListColumns.PackageId));
                // Target 1.0 accepts version 1.0.5 but not 2.0.1 below.
                Assert.Equal(Resources.ReadyToBeUpdated, Harness.Cell(view, "127.0.0.2", IpListColumns.UpdateStatus));
                Assert.Equal(Resources.IncompatiblePlayer, Harness.Cell(view, "127.0.0.3", IpListColumns.UpdateStatus));
                Assert.Equal(Resources.ManualInitRequired, Harness.Cell(view, "127.0.0.4", IpListColumns.UpdateStatus));
                // One ready player is enough to enable Update.
                Assert.True(view.UpdateButton.Enabled);

                view.IpList.Items[1].Selected = true;
                ToolStripItemCollection menu = view.IpList.ContextMenuStrip.Items;
                view.Controller.BuildIpListPopupMenu(menu);
                menu.Cast<ToolStripItem>().First(item => item.Text == "Override Incompatible Players").PerformClick();
                Assert.Equal(Resources.ReadyToBeUpdated, Harness.Cell(view, "127.0.0.3", IpListColumns.UpdateStatus));

                Harness.Click(view, "DeleteNonUpdateableButton");
                // The two manual-init players are removed, and the overridden player stays.
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, Harness.Addresses(view));
            }
        }

        [Fact]
        public void CheckTakesBlankTargetsForPlayersWithoutAVersionOnly()
        {
            Harness.Reset();
            // The target BLANK accepts only an empty version, so the player reporting 1.0.5 is
            // incompatible.
            Harness.MakePackage("UPD550", "ResultVersion", "BLANK", "1.1", false);
            Harness.MakePlayer("127.0.0.2", string.Empty);
            Harness.MakePlayer("127.0.0.3", "1.0.5");
            using (MainView view = StartWithPlayers("127.0.0.2", "127.0.0.3"))
            {
                Assert.Equal(Resources.ReadyToBeUpdated, Harness.Cell(view, "127.0.0.2", IpListColumns.UpdateStatus));
                Assert.Equal(Resources.IncompatiblePlayer, Harness.Cell(view, "127.0.0.3", IpListColumns.UpdateStatus));
            }
        }

        [Fact]
        public void CheckRefusesAPowershellUpdateToAPlayerWithoutPowershell()
        {
            Harness.Reset();
            // The package is made with its last flag true, and the check reports that this player
            // lacks Powershell.
            Harness.MakePackage("UPD600", "ResultVersion", "ANY", "1.1", true);
            Harness.MakePlayer("127.0.0.2", "1.0.5");
            using (MainView view = StartWithPlayers("127.0.0.2"))
            {
                Assert.Equal("Powershell not installed", Harness.Cell(view, "127.0.0.2", IpListColumns.UpdateStatus));
                // No row is ready, so Update stays disabled.
                Assert.False(view.UpdateButton.Enabled);
            }
        }

        [Fact]
        public void UpdateBringsAPlayerToTheResultVersionKeepsItsLogAndCleansUp()
        {
            Harness.Reset();
            Harness.MakePackage("UPD700", "ResultVersion", "1.0", "1.1", false);
            string player = Harness.MakePlayer("127.0.0.2", "1.0.5");
            // The config file is placed in ConfigData under the app path before the update runs.
            // The folder is then expected on the player, with no files left in it afterwards.
            File.WriteAllText(Path.Combine(Utils.AppPath(), "ConfigData", "site.cfg"), "config");
            using (MainView view = StartWithPlayers("127.0.0.2"))
            {
                string summary = null;
                // The summary message box is answered before Update is clicked, and its text is
                // kept for the assertion below.
                Harness.WhenMessageShown(DialogResult.OK, text => summary = text);
                Harness.Click(view, "UpdateButton");

                Assert.Equal(Resources.Success, Harness.Cell(view, "127.0.0.2", IpListColumns.UpdateStatus));
                // The player's version file now reports the package's result version, 1.1.
                Assert.Equal("1.1", ManagerUtils.GetResultVersion(File.ReadAllText(Path.Combine(player, "Data", "AMX.VersionInfo.xml"))));
                string log = Utils.LogPath("UPD700", "127.0.0.2");
                Assert.Equal(log, Harness.Cell(view, "127.0.0.2", IpListColumns.Log));
                string configData = Path.Combine(player, "Data", "Updater", "ConfigData");
                Assert.True(Directory.Exists(configData));
                Assert.Empty(Directory.GetFiles(configData));
                // The per-player copy of the version file in the app folder is removed after the
                // update.
                Assert.False(File.Exists(Path.Combine(Utils.AppPath(), "AMX.VersionInfo_127.0.0.2.xml")));
                Assert.Contains("all of which succeeded", summary);

                string shown = null;
                Harness.WhenShown(form => form is UpdateLogView, logView =>
                {
                    // The log window's first control holds the log text, which is expected to
                    // mention the package id.
                    shown = logView.Controls[0].Text;
                    logView.Close();
                });
                view.Controller.ShowLogWindow(log);
                Assert.Contains("UPD700", shown);
            }
        }

        [Fact]
        public void UpdateCountsAPlayerThatTimesOutAsFailed()
        {
            Harness.Reset();
            var options = new Options();
            // The one-second status timeout is saved before Start so the update uses it. The error
            // text below carries that number: "Error - 1 seconds timeout".
            options.StatusTimeout = 1;
            options.Save();
            Harness.MakePackage("UPD800", "Reboot", "1.0", "1.1", false);
            Harness.MakePlayer("127.0.0.2", "1.0.5");
            using (MainView view = StartWithPlayers("127.0.0.2"))
            {
                string summary = null;
                Harness.WhenMessageShown(DialogResult.OK, text => summary = text);
                Harness.Click(view, "UpdateButton");

                Assert.Equal("Error - 1 seconds timeout", Harness.Cell(view, "127.0.0.2", IpListColumns.UpdateStatus));
                // The single player failed, so the summary reports that all updates failed.
                Assert.Contains("all of which failed", summary);
            }
        }

        [Fact]
        public void TimedUpdateSucceedsAfterItsWait()
        {
            Harness.Reset();
            Harness.MakePackage("UPD900", "Timed", "1.0", "1.1", false);
            Harness.MakePlayer("127.0.0.2", "1.0.5");
            using (MainView view = StartWithPlayers("127.0.0.2"))
            {
                Harness.WhenMessageShown(DialogResult.OK, text => { });
                Harness.Click(view, "UpdateButton");

                Assert.Equal(Resources.Success, Harness.Cell(view, "127.0.0.2", IpListColumns.UpdateStatus));
                // The log is written to the path formed from the package id and the address.
                Assert.True(File.Exists(Utils.LogPath("UPD900", "127.0.0.2")));
            }
        }
    }
}
