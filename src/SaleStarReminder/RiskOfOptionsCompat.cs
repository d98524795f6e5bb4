/*
 * Adds every PluginConfig entry to the Risk of Options menu: the six switches as check boxes, the
 * mock duration as a slider, and the dump key as a key binding. Enabled looks up the mod's GUID in
 * Chainloader.PluginInfos and must be checked before Register is called, because Register's body
 * uses types from the Risk of Options assembly.
 */
using System.Runtime.CompilerServices;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using RiskOfOptions;
using RiskOfOptions.OptionConfigs;
using RiskOfOptions.Options;

namespace SaleStarReminder;

/// <summary>
/// Puts the settings into Risk of Options' menu.
/// </summary>
internal static class RiskOfOptionsCompat {
    public static bool Enabled => Chainloader.PluginInfos.ContainsKey("com.rune580.riskofoptions");

    // Not inlined, so Risk of Options loads only when installed.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Register(PluginConfig settings) {
        ConfigEntry<bool>[] switches = {
            settings.ShowReminder, settings.ShowMostValuableChest, settings.MockSmallChest,
            settings.MockIncludeVulgar, settings.DebugLogging, settings.DebugAlwaysShow,
        };
        foreach (ConfigEntry<bool> entry in switches) {
            ModSettingsManager.AddOption(new CheckBoxOption(entry));
        }
        ModSettingsManager.AddOption(new StepSliderOption(settings.MockDurationSeconds,
            new StepSliderConfig { min = 1f, max = 15f, increment = 0.5f }));
        ModSettingsManager.AddOption(new KeyBindOption(settings.DumpChestsKey));
    }
}
