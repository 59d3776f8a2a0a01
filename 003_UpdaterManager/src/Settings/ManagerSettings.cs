/*
 * Exposes the manager's settings as static properties backed by Settings\Settings.xml under the
 * application folder. Every get and set reloads the file through GetSettingsXml, which first
 * writes a template of empty elements if the file is absent. Setters change one element and save
 * the whole document back. A missing or empty element reads as an empty string, except for the
 * password alias and the player share, which fall back to fixed defaults.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Updater.Utilities;

namespace Updater.Manager.Settings
{
    public class ManagerSettings
    {
        public static string CurrentIpListFileName {
			get { return GetCurrentIpListFileName(); }
			set { SetCurrentIpListFileName(value);  }
		}

        public static string CurrentIpListFolder
        {
			get { return GetCurrentIpListFolder(); }
            set { SetCurrentIpListFolder(value); }
        }

        public static string CurrentPasswordAlias
        {
            get { return GetCurrentPasswordAlias(); }
            set { SetCurrentPasswordAlias(value); }
        }

        /// <summary>
        /// A player's share as a format string over its address.
        /// </summary>
        public static string PlayerShare
        {
            get { return GetPlayerShare(); }
        }

        public static string CurrentIpListPath
        {
            // Both parts are read from the file on each access; for example, folder C:\Lists and
            // name ips.xml give C:\Lists\ips.xml.
            get { return Path.Combine(CurrentIpListFolder, CurrentIpListFileName); }
        }

        private static void CreateSettingsXml()
        {
            // Template with all four elements present, so later SetNodeValue calls find a node to
            // update.
            const string data =
                @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Settings>
    <CurrentIpListFileName></CurrentIpListFileName>
    <CurrentIpListFolder></CurrentIpListFolder>    
    <CurrentPasswordAlias></CurrentPasswordAlias>
    <PlayerShare></PlayerShare>
</Settings>
";
            // StreamWriter creates or overwrites the file but does not create the Settings folder,
            // so that folder must already exist.
            using (var sw = new StreamWriter(SettingsPath()))
            {
                sw.Write(data);
            }
        }

        private static string GetCurrentIpListFileName()
        {
            return GetNodeValue(GetSettingsXml(), "CurrentIpListFileName");
		}

        private static string GetCurrentIpListFolder()
        {
            return GetNodeValue(GetSettingsXml(), "CurrentIpListFolder");
        }

        private static string GetCurrentPasswordAlias()
        {
            var currentPasswordAlias = GetNodeValue(GetSettingsXml(), "CurrentPasswordAlias");
            // GetNodeValue returns empty for both a missing and an empty element, so either case
            // gets the default.
            if (currentPasswordAlias == string.Empty)
            {
                currentPasswordAlias = "Inspired";
            }
            return currentPasswordAlias;
        }

        private static string GetPlayerShare()
        {
            var playerShare = GetNodeValue(GetSettingsXml(), "PlayerShare");
            // An empty or missing element falls back to the player's administrative C$ share.
            if (playerShare == string.Empty)
            {
                playerShare = @"\\{0}\C$";
            }
            return playerShare;
        }

        private static string GetNodeValue(XElement xml, string nodeName)
        {
            // Descendants searches the whole tree, so the first element with this name at any
            // depth is used.
            var node = xml.Descendants(nodeName).FirstOrDefault();
            if (node != null)
            {
                return node.Value;
            }
			return string.Empty;
        }

        private static XElement GetSettingsXml()
        {
            // Creating the template here lets a first read get empty values instead of a
            // missing-file error.
            if (!File.Exists(SettingsPath()))
            {
                CreateSettingsXml();
            }

            return XElement.Load(SettingsPath());
        }

        private static void SetCurrentIpListFileName(string value)
        {
            var settingsXml = GetSettingsXml();
            SetNodeValue(settingsXml, "CurrentIpListFileName", value);
            // Saving the freshly loaded document keeps the other settings exactly as they were on
            // disk.
            settingsXml.Save(SettingsPath());
        }

        private static void SetCurrentIpListFolder(string value)
        {
            var settingsXml = GetSettingsXml();
            SetNodeValue(settingsXml, "CurrentIpListFolder", value);
            settingsXml.Save(SettingsPath());
        }

        private static void SetCurrentPasswordAlias(string value)
        {
            var settingsXml = GetSettingsXml();
            SetNodeValue(settingsXml, "CurrentPasswordAlias", value);
            settingsXml.Save(SettingsPath());
        }

        private static void SetNodeValue(XElement xml, string nodeName, string value)
        {
            var node = xml.Descendants(nodeName).FirstOrDefault();
            // If an existing file lacks the element, nothing changes and the following Save writes
            // the old content back.
            if (node != null)
            {
                node.Value = value;
            }
        }

        private static string SettingsPath()
        {
            return Path.Combine(Utils.AppPath(), @"Settings\Settings.xml");
        }
    }
}
