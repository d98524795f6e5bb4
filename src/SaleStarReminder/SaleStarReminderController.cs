using RoR2;
using RoR2.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SaleStarReminder {
    /// <summary>
    /// Sits on the in-game HUD and decides, every frame, whether a reminder is worth showing.
    /// </summary>
    internal sealed class SaleStarReminderController : MonoBehaviour {
        /// <summary>
        /// How long after the last aim at a chest a spent star is still blamed on it, and how long
        /// a suspected chest has to become unavailable before it is let go.
        /// </summary>
        private const float UsedChestGrace = 1.5f;

        private readonly ChestScanner scanner = new ChestScanner();
        private HUD hud;
        private ReminderBanner banner;

        // Caches the interaction driver so we are not re-running GetComponent every frame.
        private CharacterBody driverBody;
        private InteractionDriver driver;

        // What the interaction driver is aimed at, the Sale Star compatible chest among it, and the
        // last such chest together with when it was aimed at.
        private GameObject aimedObject;
        private PurchaseInteraction aimedChest;
        private PurchaseInteraction lastAimedChest;
        private float lastAimedTime = float.NegativeInfinity;

        private Inventory trackedInventory;
        private int lastStars;
        private int lastConsumed;

        private PurchaseInteraction suspectedChest;
        private float suspectedSince;

        private float mockUntil = float.NegativeInfinity;
        private string mockLine;
        private string mockSubline;

        private PurchaseInteraction describedBest;
        private string bestSubline;

        private void Awake() {
            hud = GetComponent<HUD>();
        }

        private void Update() {
            // The banner is built lazily because the HUD's main container may not exist yet on the
            // first frames; until it does, nothing else runs.
            if (!banner) {
                if (!hud.mainContainer) {
                    return;
                }
                banner = ReminderBanner.Create(hud);
            }

            PluginConfig settings = SaleStarReminderPlugin.Settings;
            LocalUser localUser = hud.localUserViewer;
            CharacterMaster master = localUser?.cachedMaster;
            Inventory inventory = master ? master.inventory : null;
            CharacterBody body = localUser?.cachedBody;

            // Scanning, aim tracking and star detection run before the mock check so suspects and
            // counts stay current while a mock is on screen.
            scanner.Refresh(inventory, body);
            TrackAimedChest(body);
            DetectStarUse(inventory, settings);
            ConfirmSuspectedChest(settings);

            // While a mock message is active it replaces the reminder entirely, even if reminders
            // are turned off.
            if (Time.time < mockUntil) {
                banner.ShowMock(mockLine, mockSubline);
                return;
            }

            // Usable counts effective stars on a live body; the debug switch can show the banner
            // without them, but the waste warning still needs a real star.
            bool usable = body && inventory && inventory.GetItemCountEffective(DLC2Content.Items.LowerPricedChests) > 0;
            bool show = settings.ShowReminder.Value
                        && ((usable && scanner.AnyUsable) || settings.DebugAlwaysShow.Value);
            if (show) {
                string subline = settings.ShowMostValuableChest.Value ? DescribeBest(scanner.Best) : null;
                banner.ShowReminder(subline, usable && IsAboutToWasteStar());
            } else {
                banner.Hide();
            }
        }

        /// <summary>
        /// True when the game shows the Sale Star circle, the driver is aimed at a compatible chest,
        /// and the best chest around is at least large and of a higher tier than the aimed one.
        /// </summary>
        private bool IsAboutToWasteStar() {
            // Without the game's own Sale Star circle a star would not be spent here, so no
            // warning is given.
            if (!IsGameCirclingChest() || !aimedChest) {
                return false;
            }
            PurchaseInteraction best = scanner.Best;
            if (!best) {
                return false;
            }
            ChestTier bestTier = ChestTiers.Get(best);
            // Only a chest of at least Large tier makes a lesser choice worth warning about; for
            // example aiming at a Small chest while a Legendary exists warns, but Small versus
            // Adaptive does not.
            return bestTier >= ChestTier.Large && ChestTiers.Get(aimedChest) < bestTier;
        }

        private bool IsGameCirclingChest() {
            return driver && driver.saleStarEffect;
        }

        /// <summary>
        /// Rebuilds the line naming the most valuable chest only when that chest changes.
        /// </summary>
        private string DescribeBest(PurchaseInteraction best) {
            // Comparison by reference, so a null best clears the cached line and the next non-null
            // chest rebuilds it.
            if (best != describedBest) {
                describedBest = best;
                string name = best ? ChestScanner.GetDisplayName(best) : null;
                bestSubline = name != null ? DescribeChestOnStage(name) : null;
            }
            return bestSubline;
        }

        private static string DescribeChestOnStage(string name) {
            return "There is " + EnglishArticle.For(name) + " " + name + " on this stage";
        }

        private void TrackAimedChest(CharacterBody body) {
            // The driver lookup is redone only when the body changes, including when it becomes
            // null after death.
            if (body != driverBody) {
                driverBody = body;
                driver = body ? body.GetComponent<InteractionDriver>() : null;
            }

            GameObject target = driver ? driver.currentInteractable : null;
            if (target != aimedObject) {
                aimedObject = target;
                PurchaseInteraction purchase = target ? target.GetComponent<PurchaseInteraction>() : null;
                // Only Sale Star compatible purchases count as aimed chests; anything else clears
                // the aim.
                aimedChest = purchase && purchase.saleStarCompatible ? purchase : null;
            }

            // The last aimed chest and its time survive looking away, so a purchase a moment later
            // can still be blamed on it.
            if (aimedChest) {
                lastAimedChest = aimedChest;
                lastAimedTime = Time.time;
            }
        }

        /// <summary>
        /// A drop in free stars together with a rise in consumed stars on the same inventory means a
        /// star was just spent; the chest aimed at within the grace period becomes the suspect.
        /// </summary>
        private void DetectStarUse(Inventory inventory, PluginConfig settings) {
            int stars = inventory ? inventory.GetItemCountTotal(DLC2Content.Items.LowerPricedChests) : 0;
            int consumed = inventory ? inventory.GetItemCountTotal(DLC2Content.Items.LowerPricedChestsConsumed) : 0;

            // A changed inventory only resets the baseline; comparing counts across inventories
            // would report false spends.
            bool sameInventory = inventory == trackedInventory;
            // Both counts must move: fewer free stars alone could come from something other than
            // spending one.
            bool used = sameInventory && inventory
                        && stars < lastStars
                        && consumed > lastConsumed;

            // The baseline is updated every frame, before any early return, so each spend is seen
            // exactly once.
            trackedInventory = inventory;
            lastStars = stars;
            lastConsumed = consumed;

            if (!used) {
                return;
            }

            // A spend more than 1.5 seconds after the last aim is not blamed on any chest.
            if (lastAimedChest && Time.time - lastAimedTime <= UsedChestGrace) {
                suspectedChest = lastAimedChest;
                suspectedSince = Time.time;
                return;
            }

            if (settings.DebugLogging.Value) {
                SaleStarReminderPlugin.Log.LogInfo("Sale Star spent, but no recently aimed-at chest to blame.");
            }
        }

        /// <summary>
        /// Blames the suspected chest once it is no longer available; if it stays available past the
        /// grace period, it is let go.
        /// </summary>
        private void ConfirmSuspectedChest(PluginConfig settings) {
            if (!suspectedChest) {
                return;
            }

            // An unavailable chest confirms it was opened; the suspect is cleared before the
            // callback so it is never handled twice.
            if (!suspectedChest.available) {
                PurchaseInteraction opened = suspectedChest;
                suspectedChest = null;
                OnStarUsed(opened, settings);
                return;
            }

            // If the suspect stays available for longer than the grace period, the spend is
            // treated as unrelated.
            if (Time.time - suspectedSince > UsedChestGrace) {
                if (settings.DebugLogging.Value) {
                    SaleStarReminderPlugin.Log.LogInfo("Sale Star spent, but " + suspectedChest.gameObject.name
                                                       + " wasn't opened, so it isn't blamed.");
                }
                suspectedChest = null;
            }
        }

        private void OnStarUsed(PurchaseInteraction used, PluginConfig settings) {
            ChestTier usedTier = ChestTiers.Get(used);
            // The spent chest is excluded so the comparison is against the best other chest left.
            PurchaseInteraction best = scanner.GetBestExcluding(used);
            ChestTier bestTier = best ? ChestTiers.Get(best) : ChestTier.Unknown;

            if (settings.DebugLogging.Value) {
                SaleStarReminderPlugin.Log.LogInfo(
                    $"Sale Star spent on {used.gameObject.name} ({used.displayNameToken}, tier {usedTier})" +
                    $"; best other chest: {(best ? best.displayNameToken : "none")} (tier {bestTier}).");
            }

            // A mock needs the setting on, a mockable tier for the spent chest and an unused chest
            // of at least Large tier.
            if (!settings.MockSmallChest.Value || !ChestTiers.IsMockable(usedTier) || bestTier < ChestTier.Large) {
                return;
            }

            bool vulgar = settings.MockIncludeVulgar.Value;
            string line = MockLines.PickSmallChest(vulgar);
            // No mock is shown when no line can be picked.
            if (line == null) {
                return;
            }

            string better = settings.ShowMostValuableChest.Value
                ? MockLines.PickBetterChest(vulgar, ChestScanner.GetDisplayName(best))
                : null;

            mockLine = line;
            mockSubline = better;
            // The mock lasts for the configured number of seconds from now and overrides the
            // reminder until then.
            mockUntil = Time.time + settings.MockDurationSeconds.Value;
        }
    }
}
