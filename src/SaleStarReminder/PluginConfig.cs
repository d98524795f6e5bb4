/*
 * Binds every setting once, in the constructor, to a section and key of the given BepInEx config
 * file. The returned entries stay in readonly fields, so other code reads their current Value each
 * time instead of a copy taken at load. The section and key strings are what the file stores, so
 * renaming one makes that setting start over at its default.
 */
using BepInEx.Configuration;
using UnityEngine;

namespace SaleStarReminder;

/// <summary>
/// The plug-in's settings, bound to its BepInEx config file.
/// </summary>
internal sealed class PluginConfig {
    public readonly ConfigEntry<bool> ShowReminder, ShowMostValuableChest, MockSmallChest, MockIncludeVulgar;
    public readonly ConfigEntry<float> MockDurationSeconds;
    public readonly ConfigEntry<bool> DebugLogging, DebugAlwaysShow;
    public readonly ConfigEntry<KeyboardShortcut> DumpChestsKey;

    public PluginConfig(ConfigFile config) {
        ShowReminder = config.Bind("Reminder", "ShowReminder", true, "Remind while holding a Sale Star.");
        ShowMostValuableChest = config.Bind("Reminder", "ShowMostValuableChest", true, "Name the best chest.");
        MockSmallChest = config.Bind("Mock", "MockSmallChest", true, "Mock a star spent on a small chest.");
        MockIncludeVulgar = config.Bind("Mock", "MockIncludeVulgar", false, "Allow vulgar mock lines.");
        // Defaults to five seconds. The options menu limits it to 1 to 15 seconds in half-second
        // steps, but a value edited straight into the file has no such range.
        MockDurationSeconds = config.Bind("Mock", "MockDurationSeconds", 5f, "Seconds the mock shows.");
        DebugLogging = config.Bind("Debug", "DebugLogging", false, "Log star use; allow the dump key.");
        DebugAlwaysShow = config.Bind("Debug", "DebugAlwaysShow", false, "Remind without a star.");
        DumpChestsKey = config.Bind("Debug", "DumpChestsKey", new KeyboardShortcut(KeyCode.F8), "Logs all chests.");
    }
}
