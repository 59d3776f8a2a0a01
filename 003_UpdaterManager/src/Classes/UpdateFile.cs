/*
 * Holds one update package's manifest values in read-only fields that are set once in the
 * constructor. The completion stage arrives as text and is parsed into UpdateCompleteStage when
 * the object is built, so every later read returns the enum without parsing again. The other
 * values are kept exactly as they were passed in.
 */
using Updater.Manager.Enums;

namespace Updater.Manager.Classes
{
    /// <summary>
    /// One update package, as its manifest describes it.
    /// </summary>
    public class UpdateFile
    {
        private readonly string updateId;
        private readonly string type;
        private readonly string description;
        /// <summary>
        /// All target package IDs of the package, kept together as one string.
        /// </summary>
        private readonly string targetPackageIDs;
        private readonly UpdateCompleteStage updateCompleteStage;
        /// <summary>
        /// A result version taken from the manifest; it is the same kind of value that
        /// ManagerUtils.GetResultVersion reads from a player's AMX.VersionInfo.xml.
        /// </summary>
        private readonly string manifestResultVersion;
        /// <summary>
        /// Whether the package needs PowerShell on the player; PowershellStatus records what the
        /// player offers.
        /// </summary>
        private readonly bool powershellNeeded;

        public UpdateFile(string updateId, string type, string description, string targetPackageIDs,
            string updateCompleteStage, string manifestResultVersion, bool powershellNeeded)
        {
            this.updateId = updateId;
            this.type = type;
            this.description = description;
            this.targetPackageIDs = targetPackageIDs;
            this.updateCompleteStage = Enum<UpdateCompleteStage>.Parse(updateCompleteStage);
            this.manifestResultVersion = manifestResultVersion;
            this.powershellNeeded = powershellNeeded;
        }

        public string UpdateId
        {
            get { return updateId; }
        }

        public string Type
        {
            get { return type; }
        }

        public string Description
        {
            get { return description; }
        }

        public string TargetPackageIDs
        {
            get { return targetPackageIDs; }
        }

        public UpdateCompleteStage UpdateCompleteStage
        {
            get { return updateCompleteStage; }
        }

        public string ManifestResultVersion
        {
            get { return manifestResultVersion; }
        }

        public bool PowershellNeeded
        {
            get { return powershellNeeded; }
        }
    }
}
