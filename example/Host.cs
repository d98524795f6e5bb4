using RoR2;
using RoR2.UI;
using SaleStarReminder;
using TMPro;
using UnityEngine;
using static RoR2.DLC2Content.Items;

// The host's part: the plug-in on BepInEx's object, a player with a Sale Star, a HUD, frames.
public sealed class Host {
    public readonly GameObject Manager = new GameObject("BepInEx_Manager");
    public readonly LocalUser User = new LocalUser();
    public readonly Inventory Inventory;
    public readonly InteractionDriver Driver;
    public readonly HUD Hud;

    public Host() {
        Manager.AddComponent<SaleStarReminderPlugin>();
        Language.strings["CHEST1_NAME"] = "Chest";
        Language.strings["CASINOCHEST_NAME"] = "Adaptive Chest";
        Language.strings["GOLDCHEST_NAME"] = "Legendary Chest";
        User.cachedMaster = new GameObject("Master").AddComponent<CharacterMaster>();
        Inventory = User.cachedMaster.inventory = User.cachedMaster.gameObject.AddComponent<Inventory>();
        Inventory.GiveItem(LowerPricedChests);
        User.cachedBody = new GameObject("Body").AddComponent<CharacterBody>();
        Driver = User.cachedBody.gameObject.AddComponent<InteractionDriver>();
        LocalUserManager.localUsers.Add(User);
        Hud = NewHud();
    }

    // The game raises the event for each HUD, split-screen too.
    public HUD NewHud() {
        HUD hud = new GameObject("HUD").AddComponent<HUD>();
        hud.mainContainer = new GameObject("MainContainer");
        hud.localUserViewer = User;
        HUD.onHudTargetChangedGlobal(hud);
        return hud;
    }

    public static PurchaseInteraction Chest(string token) {
        PurchaseInteraction chest = new GameObject(token).AddComponent<PurchaseInteraction>();
        chest.displayNameToken = token;
        chest.saleStarCompatible = true;
        return chest;
    }

    // A frame some seconds on; gives the banner's text, or null while hidden.
    public string Frame(float seconds = 0f) {
        Time.time += seconds;
        Manager.SendMessage("Update");
        Hud.gameObject.SendMessage("Update");
        TextMeshProUGUI banner = Hud.mainContainer.GetComponentInChildren<TextMeshProUGUI>();
        return banner ? banner.text : null;
    }

    // Spends a star, opens the chest given, runs a frame.
    public string Spend(PurchaseInteraction opened) {
        Inventory.RemoveItem(LowerPricedChests);
        Inventory.GiveItem(LowerPricedChestsConsumed);
        opened.available = false;
        return Frame();
    }
}
