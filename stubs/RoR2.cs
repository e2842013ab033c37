// Stand-in for the game: only what the plug-in, the start and the tests call.
using Object = UnityEngine.Object;

namespace RoR2
{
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
        readonly Dictionary<ItemIndex, int> counts = new(), disablers = new();

        public void GiveItem(ItemIndex index, int count)
        {
            if (!itemAcquisitionOrder.Contains(index))
                itemAcquisitionOrder.Add(index);
            counts[index] = GetItemCountTotal(index) + count;
        }

        public int GetItemCountTotal(ItemIndex index) => counts.GetValueOrDefault(index);

        public void AddItemDisabler(ItemIndex index) => disablers[index] = disablers.GetValueOrDefault(index) + 1;

        public void RemoveItemDisabler(ItemIndex index) => disablers[index]--;

        public bool IsItemDisabled(ItemIndex index) => disablers.GetValueOrDefault(index) > 0;
    }

    public class CharacterBody : UnityEngine.MonoBehaviour
    {
        public bool isPlayerControlled;
        public Inventory inventory;
        readonly List<BuffDef> buffs = new();

        public void AddBuff(BuffDef buffDef)
        {
            buffs.Add(buffDef);
            if (buffs.Count(b => b == buffDef) == 1)
                OnBuffFirstStackGained(buffDef);
        }

        public void RemoveBuff(BuffDef buffDef)
        {
            if (buffs.Remove(buffDef) && !buffs.Contains(buffDef))
                OnBuffFinalStackLost(buffDef);
        }

        void OnBuffFirstStackGained(BuffDef buffDef) { }

        void OnBuffFinalStackLost(BuffDef buffDef) { }
    }
}
