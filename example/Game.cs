/*
 * Runs the plugin from the command line and prints the names of each body's disabled items.
 * Arguments fill the item catalog in order. A player and an enemy get those items and the debuff;
 * the player then loses the debuff, regains it and is destroyed, with a print after each step.
 */
#:project ../src/DisableHalfItems.csproj
#:property PublishAot=false
using DisableHalfItems;
using RoR2;
using UnityEngine;

UnityEngine.Networking.NetworkServer.active = true;
new GameObject().AddComponent<Plugin>();
// An argument such as A=2:hidden splits into name A, count 2 and the hidden flag.
var items = args.Select(arg => arg.Split('=', ':')).ToList();
ItemCatalog.itemDefs.AddRange(items.Select(item =>
    new ItemDef { name = item[0], hidden = item.Contains("hidden"), tier = item.Contains("NoTier") ? ItemTier.NoTier : ItemTier.Tier1 }));

var debuff = DLC2Content.Buffs.DisableAllSkills;
CharacterBody player = Spawn(true), enemy = Spawn(false);
player.RemoveBuff(debuff);
Print("lost", player);
player.AddBuff(debuff);
UnityEngine.Object.Destroy(player.gameObject);
Print("destroyed", player);

CharacterBody Spawn(bool player)
{
    var body = new GameObject().AddComponent<CharacterBody>();
    body.isPlayerControlled = player;
    body.inventory = new Inventory();
    // Item i is the catalog entry built from argument i.
    for (int i = 0; i < items.Count; i++)
        body.inventory.GiveItem((ItemIndex)i, int.Parse(items[i][1]));
    body.AddBuff(debuff);
    Print("gained", body);
    return body;
}

void Print(string moment, CharacterBody body) => Console.WriteLine($"{moment}, {(body.isPlayerControlled ? "player" : "enemy")}: disabled " +
    string.Join(", ", body.inventory.itemAcquisitionOrder.Where(body.inventory.IsItemDisabled).Select(i => ItemCatalog.GetItemDef(i).name)));
