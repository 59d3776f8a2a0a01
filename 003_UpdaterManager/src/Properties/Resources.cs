/*
 * Fixed strings for captions, messages, status cells, dialog filters and address validation. Some
 * of them double as property names or must equal enum names, so changing their text can affect
 * more than what is shown.
 */
namespace Updater.Manager.Properties
{
    /// <summary>
    /// The texts the program shows and compares.
    /// </summary>
    public static class Resources
    {
        public const string AllPlayers = "All Players";
        public const string AwaitingUpdate = "Awaiting Update";
        public const string ChangesMade = "Changes Made";
        public const string DeleteIPAddress = "Delete IP Address";
        public const string DeleteIPAddresses = "Delete IP Addresses";
        // Property names of Player, in the column order of the destinations query.
        public const string Description = "Description";
        public const string IpAddress = "IpAddress";
        public const string Error = "Error";
        public const string IncompatiblePlayer = "Incompatible Player";
        public const string InvalidInput = "Invalid Input";
        public const string InvalidIpAddressFormat = "The IP address is not in the form n.n.n.n (0-255).";
        public const string IPAddressIsAlreadyInTheList = "The IP address is already in the list.";
        public const string IpAddressRegEx = @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$";
        /// <summary>
        /// The filter is written as label|pattern pairs; the .xml pair comes first, and file
        /// dialogs select the first pair by default.
        /// </summary>
        public const string IPListFilesXmlXmlAllFiles = "IP List Files (*.xml)|*.xml|All Files (*.*)|*.*";
        public const string LogFile = "Log File";
        public const string LogFileIsNotAvailable = "The log file is not available.";
        public const string ManualInitRequired = "Manual Init Required";
        public const string One = "1";
        public const string OpenIPList = "Open IP List";
        /// <summary>
        /// ReadyToBeUpdated and IncompatiblePlayer share their names with members of
        /// PackageIdSuccess.
        /// </summary>
        public const string ReadyToBeUpdated = "Ready to be updated";
        public const string Rebooting = "Rebooting";
        public const string SaveIPListAs = "Save IP List As";
        public const string SelectedPlayersOnly = "Selected Players Only";
        public const string StartingApplications = "Starting Applications";
        // Must equal PingResult.Success.ToString().
        public const string Success = "Success";
        public const string TheIPAddressListHasBeenChanged = "The IP address list has been changed. Save the changes?";
        public const string UnselectedPlayersOnly = "Unselected Players Only";
        public const string Updating = "Updating";
        public const string Xml = "xml";
        public const string Zero = "0";
    }
}
