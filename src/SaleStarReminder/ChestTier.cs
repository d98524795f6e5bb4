namespace SaleStarReminder {
    /// <summary>
    /// Chest tiers, ordered from least to most valuable.
    /// </summary>
    internal enum ChestTier {
        /// <summary>
        /// Comparisons use the numeric order, so new tiers must be placed by value; Unknown at zero
        /// ranks below every real tier.
        /// </summary>
        Unknown = 0,
        Lesser = 1,
        Small = 2,
        Adaptive = 3,
        Large = 4,
        Legendary = 5,
    }
}
