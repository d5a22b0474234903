/*
 * Sets up three config settings and Harmony patches that act only while the server is active. One
 * patch broadcasts a random taunt in chat just before the boss-parry RPC is called. The other
 * swaps an emptied equipment slot for the consumed husk when the slot held the first catalog entry
 * named like "Nullifier". Both patches log exceptions instead of letting them escape into the
 * patched method.
 */
using System;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace MithrixDeflect {
    [BepInPlugin("evrotor.mithrixdeflect", "Mithrix Deflect", "1.0.1")]
    public class Plugin : BaseUnityPlugin {
        internal static ManualLogSource Log;
        internal static ConfigEntry<bool> Taunt, Husk;
        internal static ConfigEntry<string> Lines;

        /// <summary>
        /// Entries are '|'-separated so PickLine can split this default the same way as the
        /// configured value.
        /// </summary>
        internal const string DefaultLines =
            "A trinket. You bring a TRINKET to me?|" +
            "I am no trophy, vermin.|" +
            "Your hunt ends here, worm.|" +
            "Keep your prize. Grasp your death.|" +
            "Only the weak become trophies.|" +
            "You aim your little hunt at a god?|" +
            "Did you expect me to kneel for a hat?|" +
            "The hunter falls to the hunted.|" +
            "You came for a trophy. Leave as one.|" +
            "Nothing claims me. Nothing.|" +
            "Kneel.";

        private void Awake() {
            Log = Logger;
            Taunt  = Config.Bind("Mithrix", "Taunt in chat", true, "Mithrix mocks you in chat when he deflects the Tricorn.");
            Lines  = Config.Bind("Mithrix", "Taunt lines", DefaultLines, "Lines he picks from at random, separated by |");
            Husk   = Config.Bind("Misc",    "Spent Nullifier leaves a husk", true, "");
            // PatchAll applies every [HarmonyPatch] class in this assembly; the config entries are
            // bound first because the patches read them.
            new Harmony("evrotor.mithrixdeflect").PatchAll(typeof(Plugin).Assembly);
        }

        internal static string PickLine() {
            // Blank pieces are dropped, so "a| |b" yields ["a","b"].
            var l = (Lines.Value ?? "").Split('|').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            // The fallback keeps the array non-empty, so Range below always has at least one
            // choice.
            if (l.Length == 0) l = DefaultLines.Split('|');
            // The int overload excludes its upper bound, so the index stays within 0..Length-1.
            return l[UnityEngine.Random.Range(0, l.Length)];
        }
    }

    [HarmonyPatch(typeof(EquipmentSlot), "CallRpcBrotherParryBossHunter")]
    internal static class ParryTauntPatch {
        static void Prefix(NetworkInstanceId __0) {
            try {
                if (!NetworkServer.active || !Plugin.Taunt.Value) return;
                var m = new Chat.SimpleChatMessage();
                m.baseToken = "BROTHER_DIALOGUE_FORMAT";
                m.paramTokens = new[] { Plugin.PickLine() };
                Chat.SendBroadcastChat(m);
            } catch (Exception e) { Plugin.Log.LogError(e); }
        }
    }

    [HarmonyPatch(typeof(Inventory), "SetEquipmentIndex", new Type[] { typeof(EquipmentIndex), typeof(bool) })]
    internal static class NullifierHuskPatch {
        // Stays None if the search finds nothing, which turns the husk swap off.
        private static EquipmentIndex nullifier = EquipmentIndex.None;
        private static bool looked = false;

        static void Prefix(Inventory __instance, ref EquipmentIndex newEquipmentIndex) {
            try {
                if (!Plugin.Husk.Value || !NetworkServer.active) return;
                if (newEquipmentIndex != EquipmentIndex.None) return;
                if (!__instance) return;

                if (!looked) {
                    // Set before the scan, so the catalog is searched only once even when no match
                    // is found.
                    looked = true;
                    for (int i = 0; i < EquipmentCatalog.equipmentCount; i++) {
                        EquipmentDef d = EquipmentCatalog.GetEquipmentDef((EquipmentIndex)i);
                        if (d && d.name != null && d.name.IndexOf("Nullifier", StringComparison.OrdinalIgnoreCase) >= 0) {
                            nullifier = d.equipmentIndex;
                            break;
                        }
                    }
                }
                // The prefix runs before the slot changes, so currentEquipmentIndex still holds
                // the outgoing equipment.
                if (nullifier == EquipmentIndex.None || __instance.currentEquipmentIndex != nullifier) return;

                var husk = DLC1Content.Equipment.BossHunterConsumed;
                if (!husk || !Run.instance) return;
                // Skips the swap when the husk's expansion is not enabled for this run.
                if (husk.requiredExpansion && !Run.instance.IsExpansionEnabled(husk.requiredExpansion)) return;

                // Because the parameter is passed by ref, the original method stores the husk
                // instead of None.
                newEquipmentIndex = husk.equipmentIndex;
            } catch (Exception e) { Plugin.Log.LogError(e); }
        }
    }
}
