/*
 * Read-only record of one Provider entry from the settings file: its enum name, an assembly path
 * relative to the application directory, and a data path handed to the provider.
 */
namespace Updater.Data
{
    public class ProviderInfo
    {
        public ProviderInfo(string name, string assembly, string dataPath)
        {
            Name = name;
            Assembly = assembly;
            DataPath = dataPath;
        }

        public string Name { get; private set; }
        public string Assembly { get; private set; }
        public string DataPath { get; private set; }
    }
}
