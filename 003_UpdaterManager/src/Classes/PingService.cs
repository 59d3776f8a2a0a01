/*
 * Pings one address once with a one-second timeout and reduces the outcome to Success or TimedOut.
 * Any reply status other than success counts as TimedOut, and so does a PingException.
 */
using System.Net.NetworkInformation;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Classes
{
    public class PingService : IPingService
    {
        private const int TimeoutMilliseconds = 1000;

        public PingResult Ping(string ipAddress)
        {
            using (var ping = new Ping())
            {
                try
                {
                    PingReply reply = ping.Send(ipAddress, TimeoutMilliseconds);
                    return reply.Status == IPStatus.Success ? PingResult.Success : PingResult.TimedOut;
                }
                catch (PingException)
                {
                    return PingResult.TimedOut;
                }
            }
        }
    }
}
