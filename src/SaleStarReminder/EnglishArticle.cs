namespace SaleStarReminder;

/// <summary>
/// Picks the indefinite article for a name.
/// </summary>
internal static class EnglishArticle {
    public static string For(string name) {
        return name.Length > 0 && "AEIOUaeiou".IndexOf(name[0]) >= 0 ? "an" : "a";
    }
}
