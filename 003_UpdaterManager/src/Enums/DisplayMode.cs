/*
 * The two modes of the main window's address list, normal and import.
 */
namespace Updater.Manager.Enums
{
    public enum DisplayMode
    {
        Normal,
        Import
    }
}
