/*
 * Checks the plugin through a helper that gives a body nine item types and the debuff, runs an
 * optional step and counts the disabled types. Config and catalog are set up once, statically.
 * Each test then resets the shared static settings to server mode, fraction 0.5 and players-only.
 */
using System.IO;
using System.Linq;
using DisableHalfItems;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class PluginTests
{
    static readonly float LoadedFraction;

    static PluginTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText("BepInEx/config/evrotor.disablehalfitems.cfg", "Fraction of items disabled = 0.25");
        new GameObject().AddComponent<Plugin>();
        // Saved now because each test's constructor sets Value to 0.5.
        LoadedFraction = Plugin.Fraction.Value;
        for (int i = 0; i < 9; i++)
            ItemCatalog.itemDefs.Add(new ItemDef { hidden = i == 5, tier = i == 6 ? ItemTier.NoTier : ItemTier.Tier1 });
    }

    public PluginTests() => (NetworkServer.active, Plugin.Fraction.Value, Plugin.PlayersOnly.Value) = (true, 0.5f, true);

    // Types disabled after gain and then; 0-4 eligible, 5 hidden, 6 NoTier, 7 not held, 8 disabled elsewhere.
    static int Disabled(bool player = true, System.Action<CharacterBody> then = null)
    {
        var body = new GameObject().AddComponent<CharacterBody>();
        body.isPlayerControlled = player;
        var inventory = body.inventory = new Inventory();
        for (int i = 0; i < 9; i++)
            inventory.GiveItem((ItemIndex)i, i == 7 ? 0 : 1);
        inventory.AddItemDisabler((ItemIndex)8);
        body.AddBuff(DLC2Content.Buffs.DisableAllSkills);
        then?.Invoke(body);
        return inventory.itemAcquisitionOrder.Count(inventory.IsItemDisabled);
    }

    [Fact]
    public void Load() => Assert.Equal(0.25f, LoadedFraction);

    [Fact]
    public void Gain() => Assert.Equal(4, Disabled());

    [Fact]
    public void Loss() => Assert.Equal(1, Disabled(then: body => body.RemoveBuff(DLC2Content.Buffs.DisableAllSkills)));

    [Fact]
    public void Destroy() => Assert.Equal(1, Disabled(then: body => Object.Destroy(body.gameObject)));

    [Fact]
    public void Rules()
    {
        // A second Disable on the same inventory adds nothing.
        Assert.Equal(4, Disabled(then: body => body.GetComponent<HalfItemDisabler>().Disable(body.inventory)));
        Assert.Equal(1, Disabled(false));
        (Plugin.PlayersOnly.Value, Plugin.Fraction.Value) = (false, 2);
        // Fraction 2 disables all five eligible items; the outside disabler on item 8 is removed
        // afterwards, leaving 5.
        Assert.Equal(5, Disabled(false, body => body.inventory.RemoveItemDisabler((ItemIndex)8)));
        NetworkServer.active = false;
        // With the server inactive, only item 8 stays disabled.
        Assert.Equal(1, Disabled());
    }
}
