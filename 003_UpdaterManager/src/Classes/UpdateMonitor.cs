/*
 * Polls a set of players during an update and tracks each one's progress until it succeeds or
 * fails. Run visits every player in the list, highlights it in the presenter, advances its
 * UpdateMonitorItem according to the chosen completion stage, shows the resulting status, and on
 * success saves and parses that player's update log. Per-player state lives in a dictionary keyed
 * by IP address that persists across Run calls until Initialize clears it. The status service and
 * update log must be injected before Run, and Run stores the presenter that the display and
 * logging helpers use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Unity;
using Updater.Manager.Enums;
using Updater.Manager.Properties;
using Updater.Manager.Interfaces;
using Updater.Utilities;
using UpdateMonitorPlayerDict = System.Collections.Generic.Dictionary<string, Updater.Manager.Classes.UpdateMonitorItem>;
namespace Updater.Manager.Classes {
    public class UpdateMonitor : IUpdateMonitor {
        #region private variables
        private IPresenter presenter;
        private IStatusService statusService;
        /// <summary>
        /// Keyed by player IP address; built on the first Run after Initialize and reused so timers
        /// and reboot flags survive between polls.
        /// </summary>
        private UpdateMonitorPlayerDict dictionary;
        private IUpdateLog updateLog;
        #endregion
        #region dependency injection
        [InjectionMethod]
        public void InjectStatusService(IStatusService statusService) {
            this.statusService = statusService;
        }
        [InjectionMethod]
        public void InjectUpdateLog(IUpdateLog updateLog) {
            this.updateLog = updateLog;
        }
        #endregion
        /// <summary>
        /// Dropping the dictionary makes the next Run rebuild per-player state from its list,
        /// resetting every timer and status.
        /// </summary>
        public void Initialize() {
            dictionary = null;
        }

        public PlayerList Run(PlayerList playerList, string updateId, IPresenter presenter, UpdateCompleteStage completeStage) {
            this.presenter = presenter;
            // Built only once; ToDictionary throws on two players with the same IP, and a later
            // Run with a player missing from the first list throws KeyNotFoundException on the
            // lookup in the stage handlers.
            if (this.dictionary == null) {
                this.dictionary = playerList.ToDictionary(
                    player => player.IpAddress,
                    player => new UpdateMonitorItem(player.PasswordAlias, player.Password)
                );
            }
            // A new Options instance is made on each call and passed only to the reboot path for
            // its timeouts.
            var options = new Options();
            foreach (Player player in playerList) {
                presenter.ClearAllPlayerHighlights();
                presenter.HighlightOnePlayer(player.IpAddress);
                // A stage value without a case leaves the player untouched apart from the
                // highlight.
                switch (completeStage) {
                    case UpdateCompleteStage.Reboot:
                        RunForReboot(presenter, options, player);
                        break;
                    case UpdateCompleteStage.ResultVersion:
                        RunForResultVersion(presenter, player);
                        break;
                    case UpdateCompleteStage.Timed:
                        RunForTimedResult(presenter, player);
                        break;
                }
            }
            // The result comes from the whole dictionary, not from playerList: every player whose
            // status is neither Success nor Error, with its stored password and alias.
            var playerListToReturn = new PlayerList();
            playerListToReturn.AddRange(
                this.dictionary
                    .Where(pair => pair.Value.Status != UpdateStatus.Success && pair.Value.Status != UpdateStatus.Error)
                .Select(pair => new Player { IpAddress = pair.Key, Password = pair.Value.Password, PasswordAlias = pair.Value.PasswordAlias }
                )
            );
            return playerListToReturn;
        }

        private void RunForReboot(IPresenter presenter, Options options, Player player) {
            UpdateMonitorItem monitorItem = this.dictionary[player.IpAddress];
            string errorMessage;
            // The message from GetUpdateStatus, empty unless it caught an exception, replaces any
            // earlier one.
            monitorItem.Status = GetUpdateStatus(player.IpAddress, monitorItem, out errorMessage);
            monitorItem.ErrorMessage = errorMessage;
            if (monitorItem.Status == UpdateStatus.Rebooting) {
                // Timing is set once, so TimingStart marks the first pass that saw Rebooting and
                // later passes measure from it.
                if (!monitorItem.Timing) {
                    monitorItem.TimingStart = DateTime.Now;
                    monitorItem.Timing = true;
                }
                if ((DateTime.Now - monitorItem.TimingStart).TotalSeconds > options.PingTimeout) {
                    monitorItem.Status = UpdateStatus.Error;
                    monitorItem.ErrorMessage = "Ping Timeout exceeded";
                }
            } else {
                // A StatusTimeout of zero or less turns this check off; with 120, a player whose
                // status last changed 121 seconds ago becomes Error with message "120 seconds
                // timeout".
                var statusTimeout = options.StatusTimeout;
                if (statusTimeout > 0) {
                    if (monitorItem.TimeSinceStatusChanged.TotalSeconds > statusTimeout) {
                        monitorItem.Status = UpdateStatus.Error;
                        monitorItem.ErrorMessage = string.Format("{0} seconds timeout", statusTimeout);
                    }
                }
            }
            // Shown after the timeout checks so the presenter sees the final status for this pass.
            DisplayUpdateStatus(player.IpAddress, monitorItem.Status, monitorItem.ErrorMessage);
            // Success saves and parses the player's log, then refreshes the presenter's log
            // buttons.
            if (monitorItem.Status == UpdateStatus.Success) {
                UpdateLogFileForOnePlayer(player);
                presenter.UpdateLogButtons();
            }
        }

        private void RunForResultVersion(IPresenter presenter, Player player) {
            UpdateMonitorItem monitorItem = this.dictionary[player.IpAddress];
            string resultVersion = presenter.UpdateFile.ManifestResultVersion;
            string playerResultVersion = ManagerUtils.GetAmxVersionResultVersion(player.IpAddress, player.Password);
            // A prefix match: manifest version "1.2" counts as reached for player versions "1.2.5"
            // and also "1.20".
            if (playerResultVersion.StartsWith(resultVersion)) {
                monitorItem.Status = UpdateStatus.Success;
            } else {
                monitorItem.Status = UpdateStatus.Updating;
            }
            // This path never reports an error, so any earlier message is cleared.
            monitorItem.ErrorMessage = string.Empty;
            DisplayUpdateStatus(player.IpAddress, monitorItem.Status, monitorItem.ErrorMessage);
            if (monitorItem.Status == UpdateStatus.Success) {
                UpdateLogFileForOnePlayer(player);
                presenter.UpdateLogButtons();
            }
        }

        private void RunForTimedResult(IPresenter presenter, Player player) {
            UpdateMonitorItem monitorItem = this.dictionary[player.IpAddress];
            // The clock starts on the first poll of this player; a player first seen at 0 s shows
            // Updating on polls at 10 s and 30 s and Success at 31 s.
            if (!monitorItem.Timing) {
                monitorItem.TimingStart = DateTime.Now;
                monitorItem.Timing = true;
            }
            if ((DateTime.Now - monitorItem.TimingStart).TotalSeconds > 30) {
                monitorItem.Status = UpdateStatus.Success;
            } else {
                monitorItem.Status = UpdateStatus.Updating;
            }
            monitorItem.ErrorMessage = string.Empty;
            DisplayUpdateStatus(player.IpAddress, monitorItem.Status, monitorItem.ErrorMessage);
            if (monitorItem.Status == UpdateStatus.Success) {
                UpdateLogFileForOnePlayer(player);
                presenter.UpdateLogButtons();
            }
        }

        private void DisplayUpdateStatus(string ip, UpdateStatus status, string errorMessage) {
            string updateStatusMessage = string.Empty;
            // Any status without a case here yields an empty message.
            switch (status) {
                case UpdateStatus.AwaitingUpdate:
                    updateStatusMessage = Resources.AwaitingUpdate;
                    break;
                case UpdateStatus.Updating:
                    updateStatusMessage = Resources.Updating;
                    break;
                case UpdateStatus.Error:
                    updateStatusMessage = Resources.Error + " - " + errorMessage;
                    break;
                case UpdateStatus.Rebooting:
                    updateStatusMessage = Resources.Rebooting;
                    break;
                case UpdateStatus.StartingApps:
                    updateStatusMessage = Resources.StartingApplications;
                    break;
                case UpdateStatus.Success:
                    updateStatusMessage = Resources.Success;
                    break;
            }
            // Trim removes only surrounding spaces, so an error shows as "Error - <message>", or
            // "Error -" when the message is empty.
            updateStatusMessage = updateStatusMessage.Trim();
            presenter.DisplayUpdateStatus(ip, updateStatusMessage);
        }

        /// <summary>
        /// Two phases keyed on ReachedReboot. Before the reboot it pings: a failed ping marks the
        /// reboot and returns Rebooting, a reply returns Updating. After it the status service
        /// decides: not StatusOk gives AwaitingUpdate, the first StatusOk gives StartingApps and a
        /// second in a row gives Success. Trace: Updating, Rebooting, AwaitingUpdate, StartingApps,
        /// Success.
        /// </summary>
        private UpdateStatus GetUpdateStatus(string ip, UpdateMonitorItem monitorItem, out string errorMessage) {
            try {
                errorMessage = string.Empty;
                if (monitorItem.ReachedReboot) {
                    ApplicationStatus startupResult = statusService.GetPlayerStatus(ip);
                    // StatusOk again on the pass after StartingApps: the player came through its
                    // reboot.
                    bool passedReboot = monitorItem.PassedReboot;
                    // Stored before returning so a non-OK reply resets the sequence and
                    // StartingApps must be seen again before Success.
                    monitorItem.PassedReboot = startupResult == ApplicationStatus.StatusOk;
                    return (startupResult == ApplicationStatus.StatusOk) ?
                        (passedReboot ? UpdateStatus.Success : UpdateStatus.StartingApps) : UpdateStatus.AwaitingUpdate;

                }
                PingService svc = new PingService();
                PingResult result = svc.Ping(ip);
                if (result != PingResult.Success) {
                    monitorItem.ReachedReboot = true;
                    return UpdateStatus.Rebooting;
                }
                return UpdateStatus.Updating;
            } catch (Exception x) {
                errorMessage = x.Message;
                return UpdateStatus.Error;
            }
        }

        private void UpdateLogFileForOnePlayer(Player player) {
            // Fetched with the player's IP and password and the update id from the presenter's
            // update file.
            string xmlText = statusService.GetUpdateLog(player.IpAddress, presenter.UpdateFile.UpdateId, player.Password);
            // write xml text file
            if (!Directory.Exists(Utils.LogPath()))
                Directory.CreateDirectory(Utils.LogPath());
            // The raw text is written whether or not it is well-formed; StreamWriter replaces any
            // existing file at this path.
            using (var sw = new StreamWriter(Utils.LogPath(presenter.UpdateFile.UpdateId, player.IpAddress))) {
                sw.Write(xmlText);
            }
            // Only well-formed text reaches the update log, so a malformed log leaves the last
            // parsed one in place.
            if (XmlWellFormedChecker.IsWellFormed(xmlText))
                this.updateLog.Parse(xmlText);
            // Blocks the polling thread for half a second after each player that succeeds.
            Thread.Sleep(500);
        }
    }
}
