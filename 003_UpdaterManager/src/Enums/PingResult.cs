/*
 * The reply to one ping; failures of every kind fold into TimedOut.
 */
namespace Updater.Manager.Enums
{
    public enum PingResult
    {
        Success,
        TimedOut
    }
}
