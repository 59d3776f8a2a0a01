using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using Updater.Manager.Settings;

namespace Updater.Utilities
{
    public static class Utils
    {
        private const string AdminUser = "Administrator";

        private const string PlayerConfigDataFolder = @"Data\Updater\ConfigData";

        public static string UpdatesPath
        {
            get { return Path.Combine(AppPath(), "Updates"); }
        }

        /// <summary>
        /// The addresses of this machine.
        /// </summary>
        public static IEnumerable<string> LocalIpAddressList
        {
            get
            {
                // Read from the network interfaces, so that no name lookup is needed.
                return NetworkInterface.GetAllNetworkInterfaces()
                    .SelectMany(networkInterface => networkInterface.GetIPProperties().UnicastAddresses)
                    .Select(address => address.Address.ToString());
            }
        }

        public static string AppPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string LogPath()
        {
            return Path.Combine(AppPath(), "Logs");
        }

        public static string LogPath(string updateId, string ipAddress)
        {
            return Path.Combine(LogPath(), updateId + "-" + ipAddress + ".xml");
        }

        /// <summary>
        /// Compares item by item in order; 0 when both hold equal items in the same order, and a
        /// shorter sequence that matches the start of the other comes first.
        /// </summary>
        public static int CompareSequences<T>(IEnumerable<T> first, IEnumerable<T> second) where T : IComparable
        {
            using (IEnumerator<T> x = first.GetEnumerator())
            using (IEnumerator<T> y = second.GetEnumerator())
            {
                while (true)
                {
                    bool hasX = x.MoveNext();
                    bool hasY = y.MoveNext();
                    if (!hasX || !hasY)
                    {
                        return hasX.CompareTo(hasY);
                    }
                    int result = x.Current.CompareTo(y.Current);
                    if (result != 0)
                    {
                        return result;
                    }
                }
            }
        }

        public static uint IpAddressToNumber(string ipAddress)
        {
            uint result = 0;
            foreach (string octet in ipAddress.Split('.'))
            {
                result = (result << 8) + Convert.ToByte(octet);
            }
            return result;
        }

        public static string NumberToIpAddress(uint number)
        {
            return string.Format("{0}.{1}.{2}.{3}", number >> 24, (number >> 16) & 255, (number >> 8) & 255, number & 255);
        }

        /// <summary>
        /// The player's C: drive as this machine reaches it.
        /// </summary>
        public static string PlayerPath(string ipAddress)
        {
            return string.Format(ManagerSettings.PlayerShare, ipAddress);
        }

        public static string PsExecLogin(string ipAddress, string password)
        {
            return string.Format(@"\\{0} -u {1} -p ""{2}""", ipAddress, AdminUser, password);
        }

        /// <summary>
        /// Starts PsExec from the program's folder, waits for it and returns its exit code.
        /// </summary>
        public static int RunPsExec(string arguments)
        {
            var startInfo = new ProcessStartInfo(Path.Combine(AppPath(), "PsExec.exe"), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Copies the update package to the player and runs it there.
        /// </summary>
        public static string SoltadexUpdateArgs(string ipAddress, string updateId, string password)
        {
            return CopyAndRunArgs(ipAddress, password, Path.Combine(UpdatesPath, updateId + ".exe"));
        }

        public static void UploadConfigData(string ipAddress, string password)
        {
            string target = Path.Combine(PlayerPath(ipAddress), PlayerConfigDataFolder);
            foreach (string file in ConfigDataFiles())
            {
                Directory.CreateDirectory(target);
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
        }

        /// <summary>
        /// Copies the cleanup program to the player and runs it over the uploaded config files.
        /// </summary>
        public static string CleanupUpdateArgs(string ipAddress, string password)
        {
            var arguments = new StringBuilder(CopyAndRunArgs(ipAddress, password, Path.Combine(AppPath(), "UpdaterCleanup.exe")));
            foreach (string file in ConfigDataFiles())
            {
                arguments.AppendFormat(@" ""C:\{0}\{1}""", PlayerConfigDataFolder, Path.GetFileName(file));
            }
            return arguments.ToString();
        }

        private static string CopyAndRunArgs(string ipAddress, string password, string program)
        {
            return string.Format(@"{0} -c -f ""{1}""", PsExecLogin(ipAddress, password), program);
        }

        private static string[] ConfigDataFiles()
        {
            string source = Path.Combine(AppPath(), "ConfigData");
            return Directory.Exists(source) ? Directory.GetFiles(source) : new string[0];
        }
    }
}
