using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    /// <summary>
    /// The options kept in Settings\Options.xml under the application folder; the file is created
    /// with defaults when missing, the way ManagerSettings creates Settings.xml.
    /// </summary>
    public class Options
    {
        private readonly List<string> adminPasswords = new List<string>();
        private int pingTimeout = 300;
        private int statusTimeout = 600;

        public Options()
        {
            if (!File.Exists(OptionsPath()))
            {
                Save();
            }
            XElement xml = XElement.Load(OptionsPath());
            // Read back as a flat list: alias, password, alias, password...
            foreach (XElement adminPassword in xml.Descendants("AdminPassword"))
            {
                adminPasswords.Add((string)adminPassword.Attribute("Alias"));
                adminPasswords.Add((string)adminPassword.Attribute("Password"));
            }
            pingTimeout = (int)xml.Element("PingTimeout");
            statusTimeout = (int)xml.Element("StatusTimeout");
        }

        public List<string> AdminPasswords
        {
            get { return adminPasswords; }
        }

        /// <summary>
        /// Seconds a rebooting player may stay unreachable.
        /// </summary>
        public int PingTimeout
        {
            get { return pingTimeout; }
            set { pingTimeout = value; }
        }

        /// <summary>
        /// Seconds a player's update status may stay the same; zero or less for no limit.
        /// </summary>
        public int StatusTimeout
        {
            get { return statusTimeout; }
            set { statusTimeout = value; }
        }

        public void Save()
        {
            var xml = new XElement("Options",
                new XElement("PingTimeout", pingTimeout),
                new XElement("StatusTimeout", statusTimeout));
            for (int i = 0; i + 1 < adminPasswords.Count; i += 2)
            {
                xml.Add(new XElement("AdminPassword",
                    new XAttribute("Alias", adminPasswords[i]),
                    new XAttribute("Password", adminPasswords[i + 1])));
            }
            xml.Save(OptionsPath());
        }

        private static string OptionsPath()
        {
            return Path.Combine(Utils.AppPath(), @"Settings\Options.xml");
        }
    }
}
