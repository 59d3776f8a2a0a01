/*
 * The ways of telling that an update on a player has finished.
 */
namespace Updater.Manager.Enums
{
    public enum UpdateCompleteStage
    {
        Reboot,
        ResultVersion,
        Timed
    }
}
