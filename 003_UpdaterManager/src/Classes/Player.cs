/*
 * Holds one player's details as settable strings, splits its IP address into its four
 * dot-separated parts, and orders players by that address.
 */
using System;

namespace Updater.Manager.Classes
{
    /// <summary>
    /// Sorting relies on CompareTo, which compares IpAddress as text rather than part by part.
    /// </summary>
    public class Player : IComparable
    {
        #region Instance Fields

        private string _check;
        private string _ipAddress;
        private string _password;
        private string _passwordAlias;
        private string _versionInfo;
        private string _description;
        private string _storeName;
        private string _playerType;
        private string _notes;

        #endregion

        #region Public Properties

        public string Check
        {
            get { return _check; }
            set { _check = value; }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string PasswordAlias
        {
            get { return _passwordAlias; }
            set { _passwordAlias = value; }
        }

        public string VersionInfo
        {
            get { return _versionInfo; }
            set { _versionInfo = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string StoreName
        {
            get { return _storeName; }
            set { _storeName = value; }
        }

        public string PlayerType
        {
            get { return _playerType; }
            set { _playerType = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public string Ip1
        {
            get { return SplitIps().Length == 4 ? SplitIps()[0] : string.Empty; }
        }

        public string Ip2
        {
            get { return SplitIps().Length == 4 ? SplitIps()[1] : string.Empty; }
        }

        public string Ip3
        {
            get { return SplitIps().Length == 4 ? SplitIps()[2] : string.Empty; }
        }

        public string Ip4
        {
            get { return SplitIps().Length == 4 ? SplitIps()[3] : string.Empty; }
        }

        #endregion

        #region Implementation of IComparable

        public int CompareTo(object obj)
        {
            return IpAddress.CompareTo(((Player)obj).IpAddress);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parts come back exactly as written between the dots, with no trimming or range check.
        /// </summary>
        string[] SplitIps()
        {
            return IpAddress.Split('.');
        }

        #endregion
    }
}
