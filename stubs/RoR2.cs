// Stand-in for the game: HUD, local player, items, chests, language.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2.UI {
    public class HUD : MonoBehaviour {
        public static Action<HUD> onHudTargetChangedGlobal;
        public GameObject mainContainer;
        public LocalUser localUserViewer;
    }
}

namespace RoR2 {
    public class LocalUser {
        public CharacterMaster cachedMaster;
        public CharacterBody cachedBody;
    }

    public static class LocalUserManager {
        public static readonly List<LocalUser> localUsers = new List<LocalUser>();
        public static LocalUser GetFirstLocalUser() => localUsers.FirstOrDefault();
    }

    public class CharacterMaster : MonoBehaviour { public Inventory inventory; }
    public class CharacterBody : MonoBehaviour { }
    public class ItemDef { }

    public static class DLC2Content {
        public static class Items {
            public static readonly ItemDef LowerPricedChests = new ItemDef(), LowerPricedChestsConsumed = new ItemDef();
        }
    }

    public class Inventory : MonoBehaviour {
        private readonly Dictionary<ItemDef, int> counts = new Dictionary<ItemDef, int>();
        public void GiveItem(ItemDef itemDef, int count = 1) => counts[itemDef] = GetItemCountTotal(itemDef) + count;
        public void RemoveItem(ItemDef itemDef, int count = 1) => GiveItem(itemDef, -count);
        public int GetItemCountTotal(ItemDef itemDef) => counts.GetValueOrDefault(itemDef);
        public int GetItemCountEffective(ItemDef itemDef) => GetItemCountTotal(itemDef);
    }

    public class InteractionDriver : MonoBehaviour { public GameObject currentInteractable, saleStarEffect; }

    public class PurchaseInteraction : MonoBehaviour {
        public bool available = true, saleStarCompatible;
        public string displayNameToken;
        /// <summary>
        /// Chests join the tracker on Awake and are never removed, even when disabled. In the game,
        /// a PurchaseInteraction leaves the tracker again when it is disabled.
        /// </summary>
        private void Awake() => InstanceTracker.GetInstancesList<PurchaseInteraction>().Add(this);
    }

    public static class InstanceTracker {
        private static class Of<T> { public static readonly List<T> list = new List<T>(); }
        public static List<T> GetInstancesList<T>() => Of<T>.list;
    }

    public static class Language {
        public static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        public static string GetString(string token) => strings.GetValueOrDefault(token, token);
    }
}
