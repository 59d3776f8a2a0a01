/*
 * Providers selectable by name; each member's name must match a configured Name attribute.
 */
namespace Updater.Data
{
    public enum ProviderName
    {
        Firebird
    }
}
