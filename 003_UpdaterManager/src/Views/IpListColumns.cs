/*
 * Column indexes of the address list. They must follow the order in which the designer adds the
 * column headers, with the check column first and the notes column last.
 */
namespace Updater.Manager.Views
{
    /// <summary>
    /// Indexes of the address list's columns.
    /// </summary>
    public static class IpListColumns
    {
        public const int Check = 0;
        public const int IpAddress = 1;
        public const int AdminPassword = 2;
        public const int PingStatus = 3;
        public const int PackageId = 4;
        public const int UpdateStatus = 5;
        public const int Log = 6;
        public const int Description = 7;
        public const int StoreName = 8;
        public const int PlayerType = 9;
        public const int Notes = 10;
    }
}
