// Runs the host with Risk of Options and three chests, printing the banner.
using System;
using BepInEx.Bootstrap;
using RoR2;
using UnityEngine;
using static Host;
using static SaleStarReminder.SaleStarReminderPlugin;

// Adding the Risk of Options key before the Host is built makes the plug-in put its settings into
// the options menu.
Chainloader.PluginInfos["com.rune580.riskofoptions"] = null;
Host host = new Host();

PurchaseInteraction chest = Chest("CHEST1_NAME");
Chest("CASINOCHEST_NAME");
Chest("GOLDCHEST_NAME");
Print("Holding a Sale Star", host.Frame());

// Aiming at the small chest with the star's circle shown, while the Casino and Gold chests remain,
// is the case that gives the warning.
host.Driver.currentInteractable = chest.gameObject;
host.Driver.saleStarEffect = new GameObject("SaleStarEffect");
Print("Aimed at the Chest, circle on", host.Frame());

host.Driver.saleStarEffect = null;
Print("Star spent on the Chest", host.Spend(chest));
// Advancing by the mock duration clears the mock, and with the star spent no reminder follows, so
// the banner prints as hidden.
Print("Mock over, no star left", host.Frame(Settings.MockDurationSeconds.Value));

Settings.DebugLogging.Value = true;
// F8 is the default dump key, and it only dumps while DebugLogging is on.
Input.keysDown.Add(KeyCode.F8);
Print("Debug logging on, F8 down", host.Frame());

static void Print(string step, string banner) => Console.WriteLine($"== {step}: {banner ?? "(hidden)"}");
