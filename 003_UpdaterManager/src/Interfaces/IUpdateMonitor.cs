/*
 * Watches a list of players through one update, judged by its completion stage, and returns a
 * player list.
 */
using Updater.Manager.Classes;
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateMonitor
    {
        void Initialize();

        PlayerList Run(PlayerList playerList, string updateId, IPresenter presenter, UpdateCompleteStage completeStage);
    }
}
