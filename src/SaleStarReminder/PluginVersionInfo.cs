/*
 * Holds the plugin version string passed to the BepInEx plugin attribute.
 */
namespace SaleStarReminder;

internal static class PluginVersionInfo
{
    public const string Version = "1.0.1";
}
