/*
 * Deletes each file path given as a command-line argument, skipping arguments that aren't existing
 * files.
 */
using System.IO;

namespace Updater.Cleanup {
    class Program {
        public static void Main(string[] args) {
            foreach (var f in args)
            {
                if(File.Exists(f))
                    File.Delete(f);
            }
        }
    }
}
