/*
 * Reads a player's reported status and the log of one update.
 */
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IStatusService
    {
        ApplicationStatus GetPlayerStatus(string ipAddress);

        string GetUpdateLog(string ipAddress, string updateId, string password);
    }
}
