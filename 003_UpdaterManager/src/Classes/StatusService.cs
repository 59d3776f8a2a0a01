/*
 * Reads files that a player writes on its own drive, reaching them through the share path.
 * GetPlayerStatus parses the trimmed text of the status file. GetUpdateLog returns the log named
 * after the update id. A missing file gives StatusNotOk or an empty string.
 */
using System.IO;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    /// <summary>
    /// Reads what a player reports about itself from its share.
    /// </summary>
    public class StatusService : IStatusService
    {
        public ApplicationStatus GetPlayerStatus(string ipAddress)
        {
            string path = Path.Combine(Utils.PlayerPath(ipAddress), @"Data\Updater\ApplicationStatus.txt");
            return File.Exists(path)
                ? Enum<ApplicationStatus>.Parse(File.ReadAllText(path).Trim())
                : ApplicationStatus.StatusNotOk;
        }

        public string GetUpdateLog(string ipAddress, string updateId, string password)
        {
            string path = Path.Combine(Utils.PlayerPath(ipAddress), @"Data\Updater\Logs\" + updateId + ".xml");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }
}
