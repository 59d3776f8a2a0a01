/*
 * Two flags about a player: whether PowerShell exists on its drive, and whether its execution
 * policy lets it run.
 */
namespace Updater.Manager.Classes
{
    public class PowershellStatus
    {
        private bool installed;
        private bool enabled;

        public bool Installed
        {
            get { return installed; }
            set { installed = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }
}
