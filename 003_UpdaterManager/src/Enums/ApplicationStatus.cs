/*
 * A player's reported state; a missing status file counts as StatusNotOk.
 */
namespace Updater.Manager.Enums
{
    public enum ApplicationStatus
    {
        StatusOk,
        StatusNotOk
    }
}
