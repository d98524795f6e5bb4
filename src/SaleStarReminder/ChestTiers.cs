/*
 * Maps a chest's display name token to a ChestTier by exact string match, and says which tiers are
 * cheap enough for a spent Sale Star to be mocked. Category chests share the tier of their plain
 * counterpart, and any token not listed here, such as a modded chest, falls to Unknown.
 */
using RoR2;

namespace SaleStarReminder;

/// <summary>
/// Tells a chest's tier from its display name token.
/// </summary>
internal static class ChestTiers {
    public static ChestTier Get(PurchaseInteraction chest) {
        switch (chest.displayNameToken) {
            case "EQUIPMENTBARREL_NAME": return ChestTier.Lesser;
            case "CHEST1_NAME": case "CHEST1_STEALTHED_NAME": case "CATEGORYCHEST_DAMAGE_NAME":
            case "CATEGORYCHEST_HEALING_NAME": case "CATEGORYCHEST_UTILITY_NAME": return ChestTier.Small;
            case "CASINOCHEST_NAME": return ChestTier.Adaptive;
            case "CHEST2_NAME": case "CATEGORYCHEST2_DAMAGE_NAME":
            case "CATEGORYCHEST2_HEALING_NAME": case "CATEGORYCHEST2_UTILITY_NAME": return ChestTier.Large;
            case "GOLDCHEST_NAME": return ChestTier.Legendary;
            default: return ChestTier.Unknown;
        }
    }

    /// <summary>
    /// Only the Lesser tier (the equipment barrel) and the Small tier qualify, so a star spent on a
    /// Large, Adaptive, Legendary or Unknown chest is never mocked.
    /// </summary>
    public static bool IsMockable(ChestTier tier) {
        return tier == ChestTier.Lesser || tier == ChestTier.Small;
    }
}
