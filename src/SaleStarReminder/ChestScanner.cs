using System.Collections.Generic;
using System.Linq;
using RoR2;

namespace SaleStarReminder;

/// <summary>
/// The chests on the stage a Sale Star could still go on.
/// </summary>
internal sealed class ChestScanner {
    private readonly List<PurchaseInteraction> chests = new List<PurchaseInteraction>();

    public bool AnyUsable => chests.Count > 0;
    public PurchaseInteraction Best => GetBestExcluding(null);

    public void Refresh(Inventory inventory, CharacterBody body) {
        chests.Clear();
        // No player, no star to spend.
        if (inventory && body) {
            chests.AddRange(InstanceTracker.GetInstancesList<PurchaseInteraction>()
                .Where(chest => chest.available && chest.saleStarCompatible));
        }
    }

    // Highest tier but the given chest; on a tie the first found stays.
    public PurchaseInteraction GetBestExcluding(PurchaseInteraction excluded) {
        PurchaseInteraction best = null;
        foreach (PurchaseInteraction chest in chests) {
            if (chest != excluded && (!best || ChestTiers.Get(chest) > ChestTiers.Get(best))) {
                best = chest;
            }
        }
        return best;
    }

    public static string GetDisplayName(PurchaseInteraction chest) {
        return Language.GetString(chest.displayNameToken);
    }

    // Every purchasable, then the stars and what a scan finds.
    public static void DumpAll(Inventory inventory, CharacterBody body) {
        foreach (PurchaseInteraction chest in InstanceTracker.GetInstancesList<PurchaseInteraction>()) {
            SaleStarReminderPlugin.Log.LogInfo($"{chest.gameObject.name}: {chest.displayNameToken} \"{GetDisplayName(chest)}\""
                + $", tier {ChestTiers.Get(chest)}, available {chest.available}, compatible {chest.saleStarCompatible}");
        }
        ChestScanner scanner = new ChestScanner();
        scanner.Refresh(inventory, body);
        int stars = inventory ? inventory.GetItemCountTotal(DLC2Content.Items.LowerPricedChests) : 0;
        int consumed = inventory ? inventory.GetItemCountTotal(DLC2Content.Items.LowerPricedChestsConsumed) : 0;
        SaleStarReminderPlugin.Log.LogInfo($"Sale Stars {stars}, consumed {consumed}; usable chest {scanner.AnyUsable}"
            + $", best {(scanner.Best ? scanner.Best.displayNameToken : "none")}");
    }
}
