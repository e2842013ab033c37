// Stand-in for the game.
using Object = UnityEngine.Object;

namespace RoR2;

public class BuffDef : Object { }

public static class DLC2Content
{
    public static class Buffs
    {
        public static readonly BuffDef DisableAllSkills = new();
    }
}

public enum ItemIndex { }

public enum ItemTier { Tier1, NoTier }

public class ItemDef : Object
{
    public string name;
    public bool hidden;
    public ItemTier tier;
}

public static class ItemCatalog
{
    public static readonly List<ItemDef> itemDefs = new();

    public static ItemDef GetItemDef(ItemIndex index) => itemDefs[(int)index];
}

public class Inventory : Object
{
    public readonly List<ItemIndex> itemAcquisitionOrder = new();
    readonly List<ItemIndex> items = new(), disablers = new();

    /// <summary>
    /// Adds the index on every call, even with a count of zero; RoR2 adds it only when the first
    /// stack arrives.
    /// </summary>
    public void GiveItem(ItemIndex index, int count)
    {
        itemAcquisitionOrder.Add(index);
        items.AddRange(Enumerable.Repeat(index, count));
    }

    public int GetItemCountTotal(ItemIndex index) => items.Count(i => i == index);

    public void AddItemDisabler(ItemIndex index) => disablers.Add(index);

    public void RemoveItemDisabler(ItemIndex index) => disablers.Remove(index);

    public bool IsItemDisabled(ItemIndex index) => disablers.Contains(index);
}

public class CharacterBody : UnityEngine.MonoBehaviour
{
    public bool isPlayerControlled;
    public Inventory inventory;
    readonly List<BuffDef> buffs = new();

    /// <summary>
    /// There is no server check here; RoR2 ignores AddBuff, with a warning, when NetworkServer is
    /// inactive.
    /// </summary>
    public void AddBuff(BuffDef buffDef)
    {
        if (!buffs.Contains(buffDef))
            OnBuffFirstStackGained(buffDef);
        buffs.Add(buffDef);
    }

    public void RemoveBuff(BuffDef buffDef)
    {
        if (buffs.Remove(buffDef) && !buffs.Contains(buffDef))
            OnBuffFinalStackLost(buffDef);
    }

    void OnBuffFirstStackGained(BuffDef buffDef) { }

    void OnBuffFinalStackLost(BuffDef buffDef) { }
}
