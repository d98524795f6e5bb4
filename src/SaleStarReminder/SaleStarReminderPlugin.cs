/*
 * Loads the plugin: it publishes a logger and settings through static fields that other code
 * reads, loads mock lines from the plugin's folder, registers options when the optional Risk Of
 * Options mod is enabled, and hooks the global HUD target-changed event so each HUD gains one
 * reminder controller. With debug logging on, a configured key dumps chests for the first local
 * user.
 */
using System.IO;
using BepInEx;
using BepInEx.Logging;
using RoR2;
using RoR2.UI;
using UnityEngine;

namespace SaleStarReminder {
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    [BepInDependency("com.rune580.riskofoptions", BepInDependency.DependencyFlags.SoftDependency)]
    public class SaleStarReminderPlugin : BaseUnityPlugin {
        public const string PluginGUID = "lanrizo.SaleStarReminder";
        public const string PluginName = "SaleStarReminder";
        public const string PluginVersion = PluginVersionInfo.Version;

        internal static ManualLogSource Log;
        internal static PluginConfig Settings;

        /// <summary>
        /// Settings is assigned before the HUD hook below, so every controller added by that hook
        /// finds it set.
        /// </summary>
        private void Awake() {
            Log = Logger;
            Settings = new PluginConfig(Config);
            MockLines.Load(Path.GetDirectoryName(Info.Location));

            if (RiskOfOptionsCompat.Enabled) {
                RiskOfOptionsCompat.Register(Settings);
            }

            HUD.onHudTargetChangedGlobal += OnHudTargetChanged;
        }

        /// <summary>
        /// Unhooking keeps the static event from calling into a destroyed plugin.
        /// </summary>
        private void OnDestroy() {
            HUD.onHudTargetChangedGlobal -= OnHudTargetChanged;
        }

        private void Update() {
            if (!Settings.DebugLogging.Value) {
                return;
            }

            if (!Settings.DumpChestsKey.Value.IsDown()) {
                return;
            }

            LocalUser localUser = LocalUserManager.GetFirstLocalUser();
            CharacterMaster master = localUser?.cachedMaster;
            ChestScanner.DumpAll(master ? master.inventory : null, localUser?.cachedBody);
        }

        private static void OnHudTargetChanged(HUD hud) {
            // Attach to each HUD once.
            if (!hud || hud.GetComponent<SaleStarReminderController>()) {
                return;
            }
            hud.gameObject.AddComponent<SaleStarReminderController>();
        }
    }
}
