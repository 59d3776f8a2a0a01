namespace Updater.Manager.Enums
{
    /// <summary>
    /// The controller sets Valid and Invalid; the presenter reads the same values as
    /// ReadyToBeUpdated and IncompatiblePlayer.
    /// </summary>
    public enum PackageIdSuccess
    {
        Valid,
        ReadyToBeUpdated = Valid,
        Invalid,
        IncompatiblePlayer = Invalid,
        ManualInitRequired,
        NoTargetPackageSpecified
    }
}
