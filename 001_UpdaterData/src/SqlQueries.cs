/*
 * Query returning destination name and IP columns in that order, sorted by name, so its field map
 * needs two entries.
 */
namespace Updater.Data
{
    public class SqlQueries
    {
        public static string FirebirdComposerPlayer = @"SELECT DESTINATION.NAME, FTPTRANSPORTDATA.IP FROM DESTINATIONTRANSPORTMECHANISM JOIN FTPTRANSPORTDATA ON FTPTRANSPORTDATA.BOLD_ID = DESTINATIONTRANSPORTMECHANISM.DATA JOIN DESTINATION ON DESTINATION.BOLD_ID = DESTINATIONTRANSPORTMECHANISM.DESTINATIONS ORDER BY DESTINATION.NAME";
    }
}
