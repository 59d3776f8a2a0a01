using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Updater.Manager;
using Updater.Manager.Classes;
using Updater.Manager.Views;
using Updater.Utilities;

namespace Updater.Tests
{
    /// <summary>
    /// Starts the manager as Program joins it, in the test output folder (the program's folder),
    /// and answers its modal windows from a timer on the window's own thread.
    /// </summary>
    internal static class Harness
    {
        public static string PlayersPath
        {
            get { return Path.Combine(Utils.AppPath(), "Players"); }
        }

        /// <summary>
        /// A first start: no settings, options, packages, logs or players, with the player share
        /// pointing at a folder per player under Players.
        /// </summary>
        public static void Reset()
        {
            foreach (string folder in new[] { Utils.UpdatesPath, Utils.LogPath(), PlayersPath, Path.Combine(Utils.AppPath(), "ConfigData") })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                Directory.CreateDirectory(folder);
            }
            File.Delete(Path.Combine(Utils.AppPath(), "Settings", "Options.xml"));
            // Mono's file dialog opens in the folder that it remembers from an earlier run, and
            // stops on a warning when that folder is gone; on a first start it remembers none.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config"));
            new XElement("Settings",
                new XElement("CurrentIpListFileName"),
                new XElement("CurrentIpListFolder"),
                new XElement("CurrentPasswordAlias"),
                new XElement("PlayerShare", PlayersPath + "/{0}")).Save(Path.Combine(Utils.AppPath(), "Settings", "Settings.xml"));
        }

        public static MainView Start()
        {
            MainView view = Program.CreateMainView();
            view.Show();
            Application.DoEvents();
            return view;
        }

        public static void Click(Control parent, string name)
        {
            ((Button)parent.Controls.Find(name, true)[0]).PerformClick();
        }

        /// <summary>
        /// Acts on the first shown window that matches as soon as it opens.
        /// </summary>
        public static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box and hands its text to the test.
        /// </summary>
        public static void WhenMessageShown(DialogResult answer, Action<string> read)
        {
            WhenShown(form => form.GetType().Name == "MessageBoxForm", box =>
            {
                read((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = answer;
            });
        }

        /// <summary>
        /// Types a path into the next open or save dialog and accepts it.
        /// </summary>
        public static void WhenFileDialogShown(string path)
        {
            WhenShown(form => form.GetType().Name == "DialogForm", dialog =>
            {
                dialog.Controls.OfType<ComboBox>().First(combo => combo.GetType() == typeof(ComboBox) && combo.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(button => button.Text == "Save" || button.Text == "Open").PerformClick();
            });
        }

        public static void WriteOptions(params string[] aliasesAndPasswords)
        {
            var options = new Options();
            options.AdminPasswords.AddRange(aliasesAndPasswords);
            options.Save();
        }

        public static string SaveIpList(string fileName, params Player[] players)
        {
            string path = Path.Combine(Utils.AppPath(), fileName);
            var list = new PlayerList();
            list.AddRange(players);
            using (var writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(PlayerList)).Serialize(writer, list);
            }
            return path;
        }

        /// <summary>
        /// An update package in Updates, with its files unpacked beside it as the program expects.
        /// </summary>
        public static void MakePackage(string updateId, string stage, string targets, string resultVersion, bool powershellNeeded)
        {
            string staging = Path.Combine(Utils.AppPath(), "package-" + updateId);
            string root = Path.Combine(staging, "Data", "Updater", "Updates", updateId);
            Directory.CreateDirectory(Path.Combine(root, "XML"));
            Directory.CreateDirectory(Path.Combine(root, "Files", "Player"));
            File.WriteAllText(Path.Combine(root, "Files", "Player", "Player.exe"), "player");
            new XElement("PackageManifest",
                new XElement("UpdateID", updateId),
                new XElement("Type", "Software"),
                new XElement("Description", "Package " + updateId),
                new XElement("TargetPackageIDs", targets),
                new XElement("UpdateCompleteStage", stage),
                new XElement("ResultVersion", resultVersion),
                new XElement("PowershellNeeded", powershellNeeded)).Save(Path.Combine(root, "XML", "PackageManifest.xml"));
            ZipFile.CreateFromDirectory(staging, Path.Combine(Utils.UpdatesPath, updateId + ".exe"));
            Directory.CreateDirectory(Path.Combine(Utils.UpdatesPath, updateId));
            Directory.Move(Path.Combine(root, "Files"), Path.Combine(Utils.UpdatesPath, updateId, "Files"));
            Directory.Delete(staging, true);
        }

        /// <summary>
        /// A player's C: drive; version null leaves it without version info.
        /// </summary>
        public static string MakePlayer(string ipAddress, string version)
        {
            string root = Path.Combine(PlayersPath, ipAddress);
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            if (version != null)
            {
                File.WriteAllText(Path.Combine(root, "Data", "AMX.VersionInfo.xml"),
                    "<VersionInfo><ResultVersion>" + version + "</ResultVersion></VersionInfo>");
            }
            return root;
        }

        public static string Cell(MainView view, string ipAddress, int column)
        {
            return view.IpList.Items.Cast<ListViewItem>()
                .First(item => item.SubItems[IpListColumns.IpAddress].Text == ipAddress).SubItems[column].Text;
        }

        public static string[] Addresses(MainView view)
        {
            return view.IpList.Items.Cast<ListViewItem>().Select(item => item.SubItems[IpListColumns.IpAddress].Text).ToArray();
        }
    }
}
