/*
 * A player's progress through an update, ending in Success or Error.
 */
namespace Updater.Manager.Enums
{
    public enum UpdateStatus
    {
        AwaitingUpdate,
        Updating,
        Rebooting,
        StartingApps,
        Success,
        Error
    }
}
