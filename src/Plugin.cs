/*
 * When a character body on the server gains its first stack of the disable-all-skills debuff, a
 * Harmony postfix attaches or reuses a HalfItemDisabler on it and has it switch off a random share
 * of the body's visible item types through inventory item disablers. When the last stack is lost,
 * a second postfix calls Restore, which removes only the disablers the component recorded. Between
 * those calls the component holds the inventory and the list of disabled indices. Awake binds both
 * settings before patching, so they exist when the patches run.
 */
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace DisableHalfItems
{
    [BepInPlugin("evrotor.disablehalfitems", "Disable Half Items On Disable All Skills", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Read fresh on every Disable call; values outside 0 to 1 are clamped there.
        /// </summary>
        internal static ConfigEntry<float> Fraction;
        /// <summary>
        /// Only GainPatch checks this, so LossPatch still restores a component attached before the
        /// setting changed.
        /// </summary>
        internal static ConfigEntry<bool> PlayersOnly;
        internal static BepInEx.Logging.ManualLogSource Log;

        void Awake()
        {
            Log = Logger;

            Fraction = Config.Bind("General", "Fraction of items disabled", 0.5f,
                "Share of your item types that get disabled while the debuff lasts (0.5 = half, rounded up). " +
                "Chosen at random each time.");
            PlayersOnly = Config.Bind("General", "Players only", true,
                "Only affect player characters. Turn off to also disable items on enemies or allies hit by the debuff.");

            // Applies every HarmonyPatch class in this assembly, which here are GainPatch and
            // LossPatch.
            new Harmony("evrotor.disablehalfitems").PatchAll(typeof(Plugin).Assembly);
        }

        /// <summary>
        /// The first operand rejects a null or destroyed BuffDef before the comparison.
        /// </summary>
        internal static bool IsDebuff(BuffDef def) =>
            def && def == DLC2Content.Buffs.DisableAllSkills;
    }

    [HarmonyPatch(typeof(CharacterBody), "OnBuffFirstStackGained")]
    internal static class GainPatch
    {
        // Host only.
        static void Postfix(CharacterBody __instance, BuffDef buffDef)
        {
            if (!NetworkServer.active || !Plugin.IsDebuff(buffDef))
                return;
            if (Plugin.PlayersOnly.Value && !__instance.isPlayerControlled)
                return;

            var inventory = __instance.inventory;
            if (!inventory)
                return;

            var comp = __instance.GetComponent<HalfItemDisabler>() ??
                       __instance.gameObject.AddComponent<HalfItemDisabler>();
            comp.Disable(inventory);
        }
    }

    [HarmonyPatch(typeof(CharacterBody), "OnBuffFinalStackLost")]
    internal static class LossPatch
    {
        static void Postfix(CharacterBody __instance, BuffDef buffDef)
        {
            if (!NetworkServer.active || !Plugin.IsDebuff(buffDef))
                return;

            // A body filtered out on gain, or one without an inventory, has no component, so there
            // is nothing to undo.
            var comp = __instance.GetComponent<HalfItemDisabler>();
            if (comp)
                comp.Restore();
        }
    }

    internal class HalfItemDisabler : MonoBehaviour
    {
        Inventory inventory;
        readonly List<ItemIndex> disabled = new List<ItemIndex>();

        internal void Disable(Inventory inv)
        {
            // Clears any earlier set first, so a second gain without a loss cannot leave the old
            // disablers stuck.
            Restore();
            inventory = inv;

            // Only owned, visible item types are eligible.
            var owned = new List<ItemIndex>();
            foreach (var index in inv.itemAcquisitionOrder)
            {
                var def = ItemCatalog.GetItemDef(index);
                if (!def || def.hidden || def.tier == ItemTier.NoTier)
                    continue;

                if (inv.GetItemCountTotal(index) <= 0 || inv.IsItemDisabled(index))
                    continue; // not owned, or something else already turned it off

                owned.Add(index);
            }

            // Rounded up.
            // Clamp01 keeps the count between 0 and the number of eligible types. Example: 5 types
            // at 0.5 gives 2.5, so 3 are disabled. The tiny subtraction stops a product that
            // should be exactly 2.0 but comes out as 2.0000001 from rounding up to 3.
            int count = Mathf.CeilToInt(owned.Count * Mathf.Clamp01(Plugin.Fraction.Value) - 0.0001f);
            // Example: 4 types at 0.5 gives 2.0 minus 0.0001, so ceiling gives 2, and two distinct
            // types are picked.
            for (int n = 0; n < count && owned.Count > 0; n++)
            {
                // The upper bound is exclusive, and removing the pick keeps any type from being
                // disabled twice.
                int at = Random.Range(0, owned.Count);
                var picked = owned[at];
                owned.RemoveAt(at);
                inv.AddItemDisabler(picked);
                disabled.Add(picked);
            }
        }

        internal void Restore()
        {
            // Off the server, or once the inventory is gone, the list is only cleared.
            if (inventory && NetworkServer.active)
                foreach (var index in disabled)
                    inventory.RemoveItemDisabler(index);

            disabled.Clear();
        }

        void OnDestroy()
        {
            // Errors are logged instead of being thrown out of Unity's destroy callback.
            try { Restore(); }
            catch (System.Exception e) { Plugin.Log.LogError(e); }
        }
    }
}
