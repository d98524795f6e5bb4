/*
 * Drives the Sale Star Reminder plug-in through the example's Host and checks the banner text or
 * the console log that comes out. The constructor gives each test a fresh stage: it captures
 * console output, then empties the static chest tracker, the local users and the HUD hook before
 * building a new Host. Tests then place chests with Chest, change Settings values, step frames
 * with host.Frame, and spend stars with host.Spend.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx.Bootstrap;
using RiskOfOptions;
using RoR2;
using RoR2.UI;
using UnityEngine;
using Xunit;
using static Host;
using static RoR2.DLC2Content.Items;
using static SaleStarReminder.SaleStarReminderPlugin;

namespace SaleStarReminder.Tests;

// Runs the plug-in through the example's host, on a fresh stage each time.
public sealed class PluginTests {
    /// <summary>
    /// The tests match the banner with StartsWith because a best-chest line may follow this text.
    /// </summary>
    private const string Reminder = "You have a Sale Star";
    private readonly StringWriter log = new StringWriter();
    private readonly Host host;

    private string Logged => log.ToString();

    public PluginTests() {
        // The stub loggers write to Console, so this redirect is what lets Logged see the
        // plug-in's log lines.
        Console.SetOut(log);
        // The stub tracker only grows, so without this, chests from an earlier test would still
        // count on this stage.
        InstanceTracker.GetInstancesList<PurchaseInteraction>().Clear();
        LocalUserManager.localUsers.Clear();
        // Clearing the hook means a non-null hook in Load_BindsSettingsAndHooksHud can only come
        // from the new Host's load.
        HUD.onHudTargetChangedGlobal = null;
        host = new Host();
    }

    // Aims at the chest for a frame, then looks away.
    private void LookAway(PurchaseInteraction chest, float seconds) {
        // The first frame lets the plug-in see the aimed chest. The second advances by the given
        // seconds with nothing aimed at, which steps inside or past the window for blaming a
        // chest.
        host.Driver.currentInteractable = chest.gameObject;
        host.Frame();
        host.Driver.currentInteractable = null;
        host.Frame(seconds);
    }

    private string SpendOn(string token) {
        PurchaseInteraction chest = Chest(token);
        // Zero seconds away keeps the spend as close as possible to the aim, so the star use
        // follows right after this chest.
        LookAway(chest, 0f);
        return host.Spend(chest);
    }

    [Fact]
    public void Load_BindsSettingsAndHooksHud() {
        Assert.Equal(5f, Settings.MockDurationSeconds.Value);
        Assert.NotNull(HUD.onHudTargetChangedGlobal);
    }

    [Fact]
    public void Attach_OneControllerPerHud() {
        // Raising the hook again on the existing HUD must not add a second controller, and the HUD
        // from NewHud must also hold exactly one.
        HUD.onHudTargetChangedGlobal(host.Hud);
        Assert.Single(host.Hud.gameObject.GetComponents<SaleStarReminderController>());
        Assert.Single(host.NewHud().gameObject.GetComponents<SaleStarReminderController>());
    }

    [Fact]
    public void OptionsMenu_HoldsEverySettingOnlyWithRiskOfOptions() {
        // At first the Risk of Options key is absent, so the menu is empty. With the key added, a
        // second Host must register 6 check boxes, 1 slider and 1 key binding, which gives 8
        // distinct entries.
        Assert.Empty(ModSettingsManager.options);
        Chainloader.PluginInfos["com.rune580.riskofoptions"] = null;
        new Host();
        Assert.Equal(8, ModSettingsManager.options.Select(o => o.entry).Distinct().Count());
    }

    [Fact]
    public void Reminder_ShowsWithStarAndUsableChest() {
        // Neither an incompatible chest nor an unavailable one is enough for a reminder, while a
        // plain compatible small chest is.
        Chest("CHEST1_NAME").saleStarCompatible = false;
        Chest("CHEST2_NAME").available = false;
        Assert.Null(host.Frame());
        Chest("CHEST1_NAME");
        Assert.StartsWith(Reminder, host.Frame());
        Settings.ShowReminder.Value = false;
        Assert.Null(host.Frame());
        Settings.ShowReminder.Value = true;
        // The host holds one star (the dump test logs Sale Stars 1), so removing it hides the
        // reminder until DebugAlwaysShow forces it back.
        host.Inventory.RemoveItem(LowerPricedChests);
        Assert.Null(host.Frame());
        Settings.DebugAlwaysShow.Value = true;
        Assert.StartsWith(Reminder, host.Frame());
    }

    [Fact]
    public void BestChestLine_NamesMostValuableChest() {
        Chest("CASINOCHEST_NAME");
        Assert.Contains("There is an Adaptive Chest on this stage", host.Frame());
        // A better chest replaces the one named: Legendary outranks Adaptive.
        Chest("GOLDCHEST_NAME");
        Assert.Contains("There is a Legendary Chest on this stage", host.Frame());
    }

    [Fact]
    public void Warning_OnlyWithCircleOnLesserChestAndLargeOrBetterLeft() {
        // The circle on an aimed small chest with only an Adaptive chest left still gives the
        // plain reminder. Adding a Legendary chest turns it into the colour-tagged warning, and
        // dropping the effect brings the reminder back.
        host.Driver.currentInteractable = Chest("CHEST1_NAME").gameObject;
        host.Driver.saleStarEffect = new GameObject("SaleStarEffect");
        Chest("CASINOCHEST_NAME");
        Assert.StartsWith(Reminder, host.Frame());
        Chest("GOLDCHEST_NAME");
        Assert.StartsWith("<color", host.Frame());
        host.Driver.saleStarEffect = null;
        Assert.StartsWith(Reminder, host.Frame());
    }

    [Fact]
    public void Mock_OnlyForLesserOrSmallChestWithLargeOrBetterLeft() {
        // Two more stars on top of the host's one cover the three spends. A small chest spent with
        // only an Adaptive chest left, and a Large chest spent with a Legendary one left, get no
        // mock. The Lesser barrel does.
        host.Inventory.GiveItem(LowerPricedChests, 2);
        Chest("CASINOCHEST_NAME");
        Assert.StartsWith(Reminder, SpendOn("CHEST1_NAME"));
        Chest("GOLDCHEST_NAME");
        Assert.StartsWith(Reminder, SpendOn("CHEST2_NAME"));
        string[] mock = SpendOn("EQUIPMENTBARREL_NAME").Split('\n');
        // MockLines.txt is read relative to the test run's working folder.
        Assert.Contains(mock[0], File.ReadAllLines("MockLines.txt"));
        Assert.Contains("Legendary Chest", mock[1]);
        // The mock lasts the five-second default: 4.9 seconds in it still shows, and another 0.1
        // second reaches 5 and clears it.
        Assert.NotNull(host.Frame(4.9f));
        Assert.Null(host.Frame(0.1f));
    }

    [Fact]
    public void MockLines_VulgarOnlyWithSwitchAndNoneWithoutFile() {
        // A folder without the file yields no line at all. A file with only a small vulgar section
        // yields nothing while vulgar lines are off, and its one line once they are allowed.
        string dir = Directory.CreateTempSubdirectory().FullName;
        MockLines.Load(dir);
        Assert.Null(MockLines.PickSmallChest(true));
        File.WriteAllText(dir + "/MockLines.txt", "[small vulgar]\nrude");
        MockLines.Load(dir);
        Assert.Null(MockLines.PickSmallChest(false));
        Assert.Equal("rude", MockLines.PickSmallChest(true));
    }

    [Fact]
    public void StarUse_LoggedAndBlamedOnChestAimedAtWithinGrace() {
        // The extra star allows two spends here. Looking away for 1.6 seconds leaves no chest to
        // blame, while 1.4 seconds still blames the small chest, so the window lies between the
        // two.
        Settings.DebugLogging.Value = true;
        host.Inventory.GiveItem(LowerPricedChests);
        Chest("GOLDCHEST_NAME");
        PurchaseInteraction small = Chest("CHEST1_NAME");
        LookAway(small, 1.6f);
        host.Spend(Chest("CHEST2_NAME"));
        Assert.Contains("no recently aimed-at chest to blame", Logged);
        LookAway(small, 1.4f);
        host.Spend(small);
        // The log pairs the spent chest's token and tier with the best other chest on the stage,
        // here the Legendary one.
        Assert.Contains("on CHEST1_NAME (CHEST1_NAME, tier Small); best other chest: GOLDCHEST_NAME", Logged);
    }

    [Fact]
    public void Dump_LogsEveryPurchasableOnKeyWithDebugLogging() {
        Chest("GOLDCHEST_NAME").saleStarCompatible = false;
        // F8 alone leaves the log empty while DebugLogging is off. Once logging is on, the same
        // key dumps every purchasable, including an incompatible one, along with the star counts.
        Input.keysDown.Add(KeyCode.F8);
        host.Frame();
        Assert.Empty(Logged);
        Settings.DebugLogging.Value = true;
        host.Frame();
        Assert.Contains("\"Legendary Chest\", tier Legendary, available True, compatible False", Logged);
        Assert.Contains("Sale Stars 1, consumed 0; usable chest False", Logged);
    }
}
