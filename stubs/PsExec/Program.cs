// Stand-in for Sysinternals PsExec and the remote players it reaches, used where neither can be had.
// Each player's C:\ drive is a local folder given by the PlayerShare setting.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace PsExec
{
    public static class Program
    {
        private const string DefaultPlayerShare = @"\\{0}\C$";

        public static int Main(string[] args)
        {
            string ip = null;
            bool copy = false;
            int i = 0;
            for (; i < args.Length; i++)
            {
                string arg = args[i];
                // Mono's process start reads the command line as a shell does, so \\ip comes as \ip.
                if (arg.StartsWith(@"\") && ip == null)
                {
                    ip = arg.TrimStart('\\');
                }
                else if (arg == "-u" || arg == "-p")
                {
                    // The value is accepted and ignored.
                    i++;
                }
                else if (arg == "-c")
                {
                    copy = true;
                }
                else if (arg == "-f")
                {
                    // Accepted and ignored: the copy always overwrites.
                }
                else
                {
                    // Real PsExec acts on its other switches, such as -s or -d. This stub does not
                    // know them, and treats such a switch as the program name.
                    break;
                }
            }
            if (string.IsNullOrEmpty(ip) || i >= args.Length)
            {
                return 1;
            }

            string playerRoot = string.Format(ReadPlayerShare(), ip);
            if (!Directory.Exists(playerRoot))
            {
                Console.Error.WriteLine("Couldn't access " + ip + ":");
                Console.Error.WriteLine("The network path was not found.");
                return 53;
            }

            string program = args[i];
            var programArgs = new List<string>();
            for (i++; i < args.Length; i++)
            {
                programArgs.Add(MapPath(args[i], playerRoot));
            }

            if (copy)
            {
                if (!File.Exists(program))
                {
                    Console.Error.WriteLine("The system cannot find the file specified.");
                    return 2;
                }
                string windows = Path.Combine(playerRoot, "Windows");
                Directory.CreateDirectory(windows);
                string target = Path.Combine(windows, Path.GetFileName(program));
                File.Copy(program, target, true);
                program = target;
            }
            else
            {
                string mapped = MapPath(program, playerRoot);
                if (mapped != program && !File.Exists(mapped))
                {
                    Console.Error.WriteLine("The system cannot find the file specified.");
                    return 2;
                }
                program = mapped;
            }

            // Real PsExec would start this file. Here a file that begins like a zip archive is
            // never started; it is unpacked by RunPackage instead.
            if (File.Exists(program) && IsZip(program))
            {
                return RunPackage(program, playerRoot);
            }
            return RunProcess(program, programArgs, playerRoot);
        }

        private static string ReadPlayerShare()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", "Settings.xml");
            if (!File.Exists(path))
            {
                return DefaultPlayerShare;
            }
            XElement element = XElement.Load(path).DescendantsAndSelf("PlayerShare").FirstOrDefault();
            if (element == null || string.IsNullOrWhiteSpace(element.Value))
            {
                return DefaultPlayerShare;
            }
            return element.Value.Trim();
        }

        // Maps C:\... into the player's folder; other text is left as it is.
        private static string MapPath(string value, string playerRoot)
        {
            if (!value.StartsWith(@"C:\", StringComparison.OrdinalIgnoreCase))
            {
                return value;
            }
            return Path.Combine(playerRoot, value.Substring(3).Replace('\\', '/'));
        }

        private static bool IsZip(string path)
        {
            var signature = new byte[4];
            using (FileStream stream = File.OpenRead(path))
            {
                if (stream.Read(signature, 0, 4) < 4)
                {
                    return false;
                }
            }
            return signature[0] == 'P' && signature[1] == 'K' && signature[2] == 3 && signature[3] == 4;
        }

        // Does what the player's updater does with a package: unpack it into C:\, then write the
        // version info and the update log.
        private static int RunPackage(string package, string playerRoot)
        {
            string updateId = Path.GetFileNameWithoutExtension(package);
            string manifestName = "Data/Updater/Updates/" + updateId + "/XML/PackageManifest.xml";
            XElement manifest = null;
            try
            {
                using (var zip = new ZipArchive(File.OpenRead(package), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string name = entry.FullName.Replace('\\', '/');
                        string target = Path.Combine(playerRoot, name);
                        if (name.EndsWith("/"))
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        using (Stream input = entry.Open())
                        using (FileStream output = File.Create(target))
                        {
                            input.CopyTo(output);
                        }
                        if (string.Equals(name, manifestName, StringComparison.OrdinalIgnoreCase))
                        {
                            manifest = XElement.Load(target);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Could not unpack " + package + ": " + ex.Message);
                return 1;
            }
            if (manifest == null)
            {
                Console.Error.WriteLine("The package holds no " + manifestName + ".");
                return 1;
            }

            string resultVersion = (string)manifest.Element("ResultVersion") ?? string.Empty;
            string dataFolder = Path.Combine(playerRoot, "Data");
            new XElement("VersionInfo", new XElement("ResultVersion", resultVersion))
                .Save(Path.Combine(dataFolder, "AMX.VersionInfo.xml"));

            string logFolder = Path.Combine(dataFolder, "Updater", "Logs");
            Directory.CreateDirectory(logFolder);
            new XElement("UpdateLog",
                new XElement("UpdateID", updateId),
                new XElement("Result", "Succeeded"),
                new XElement("Timestamp", DateTime.Now.ToString("s")))
                .Save(Path.Combine(logFolder, updateId + ".xml"));
            Console.WriteLine("Update " + updateId + " installed, version " + resultVersion + ".");
            return 0;
        }

        private static int RunProcess(string program, List<string> programArgs, string playerRoot)
        {
            var arguments = new StringBuilder();
            foreach (string arg in programArgs)
            {
                if (arguments.Length > 0)
                {
                    arguments.Append(' ');
                }
                arguments.Append(arg.Length == 0 || arg.Contains(" ") ? "\"" + arg + "\"" : arg);
            }
            var startInfo = new ProcessStartInfo(program, arguments.ToString())
            {
                UseShellExecute = false,
                WorkingDirectory = playerRoot
            };
            try
            {
                // Real PsExec starts the program on the remote machine and returns the remote exit
                // code. This stub starts it on this machine, with the player's folder as the
                // working directory, and returns its exit code.
                using (Process process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Win32Exception ex)
            {
                Console.Error.WriteLine("Could not start " + program + ": " + ex.Message);
                return 1;
            }
        }
    }
}
