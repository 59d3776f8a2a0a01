using System.IO;
using System.Text.RegularExpressions;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    public static class ManagerUtils
    {
        private const string PowershellPath = @"Windows\System32\WindowsPowerShell\v1.0\powershell.exe";

        /// <summary>
        /// The text of the first ResultVersion element, or empty when there is none.
        /// </summary>
        public static string GetResultVersion(string text)
        {
            Match match = Regex.Match(text, @"<ResultVersion>([^<]*)</ResultVersion>");
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// Copies the player's version info beside the program and returns its result version;
        /// "Cannot Init" when the player has none.
        /// </summary>
        public static string GetAmxVersionResultVersion(string ipAddress, string password)
        {
            string source = Path.Combine(Utils.PlayerPath(ipAddress), @"Data\AMX.VersionInfo.xml");
            if (!File.Exists(source))
            {
                return "Cannot Init";
            }
            string copy = Path.Combine(Utils.AppPath(), string.Format("AMX.VersionInfo_{0}.xml", ipAddress));
            File.Copy(source, copy, true);
            return GetResultVersion(File.ReadAllText(copy));
        }

        public static PowershellStatus GetPowershellStatus(string ipAddress, string password)
        {
            var status = new PowershellStatus();
            status.Installed = File.Exists(Path.Combine(Utils.PlayerPath(ipAddress), PowershellPath));
            if (status.Installed)
            {
                // PowerShell is usable when its execution policy is anything but Restricted.
                string arguments = string.Format(
                    @"{0} ""C:\{1}"" -NoProfile -Command ""if ((Get-ExecutionPolicy) -eq 'Restricted') {{ exit 1 }}""",
                    Utils.PsExecLogin(ipAddress, password), PowershellPath);
                status.Enabled = Utils.RunPsExec(arguments) == 0;
            }
            return status;
        }
    }
}
