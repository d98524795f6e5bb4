using RoR2.UI;
using TMPro;
using UnityEngine;

namespace SaleStarReminder;

/// <summary>
/// Text at the top of the HUD: the reminder, the warning or the mock.
/// </summary>
internal sealed class ReminderBanner : MonoBehaviour {
    private TextMeshProUGUI label;

    // A hidden banner under the HUD's main container.
    public static ReminderBanner Create(HUD hud) {
        GameObject root = new GameObject("SaleStarBanner");
        RectTransform rect = root.AddComponent<RectTransform>();
        rect.SetParent(hud.mainContainer.transform, false);
        // Top centre of the screen.
        rect.anchorMin = rect.anchorMax = new Vector2(0.5f, 1f);
        rect.anchoredPosition = new Vector2(0f, -80f);
        rect.sizeDelta = new Vector2(1000f, 100f);

        ReminderBanner banner = root.AddComponent<ReminderBanner>();
        banner.label = root.AddComponent<TextMeshProUGUI>();
        banner.label.alignment = TextAlignmentOptions.Center;
        root.SetActive(false);
        return banner;
    }

    public void ShowReminder(string subline, bool warn) {
        ShowMock(warn ? "<color=#FF5050>Careful: that would waste your Sale Star!</color>"
            : "You have a Sale Star: save it for a better chest!", subline);
    }

    // Shows the line, and any subline under it in smaller type.
    public void ShowMock(string line, string subline) {
        label.text = subline == null ? line : line + "\n<size=75%>" + subline + "</size>";
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
