/*
 * Checks the plugin's patches and settings against the stubs: the static constructor writes a
 * settings file, loads the plugin and fills a three-item catalog, and each test then sets
 * NetworkServer.active and the plugin's config entries before calling patched stub methods, all
 * sharing that static state.
 */
using System.IO;
using System.Linq;
using MithrixDeflect;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class PluginTests {
    /// <summary>
    /// Positions in the catalog built below; the husk gets 2.
    /// </summary>
    const EquipmentIndex BossHunter = 0, Nullifier = (EquipmentIndex)1, None = EquipmentIndex.None;
    static EquipmentDef Husk = DLC1Content.Equipment.BossHunterConsumed;

    // Harmony patches once a process.
    static PluginTests() {
        Directory.CreateDirectory("BepInEx/config");
        // Read by the stub config in the plugin's constructor, from a path built from its GUID.
        File.WriteAllText("BepInEx/config/evrotor.mithrixdeflect.cfg", "[Mithrix]\nTaunt in chat = false\nTaunt lines = Die.");
        new GameObject().AddComponent<Plugin>();
        EquipmentCatalog.SetEquipmentDefs([new() { name = "BossHunter" }, new() { name = "Nullifier" }, Husk]);
        Run.instance = new Run();
    }

    [Fact]
    public void LoadReadsTheSettingsFile() {
        Assert.False(Plugin.Taunt.Value);
    }

    [Fact]
    public void DeflectTauntsOnceOnTheServerWhenOn() {
        // Only the second case, server and on, sends chat, so the log holds one line with the
        // file's Die.
        foreach (var (server, on) in new[] { (false, true), (true, true), (true, false) }) {
            NetworkServer.active = server;
            Plugin.Taunt.Value = on;
            new EquipmentSlot().CallRpcBrotherParryBossHunter(default);
        }
        Assert.Equal("BROTHER_DIALOGUE_FORMAT: Die.", Assert.Single(Chat.log));
    }

    [Fact]
    public void TauntLinesAreTrimmedWithoutBlanksOrTheDefaults() {
        Plugin.Lines.Value = " a | |b ";
        Assert.Equal(["a", "b"], Enumerable.Range(0, 60).Select(_ => Plugin.PickLine()).Distinct().Order());
        Plugin.Lines.Value = " | |";
        // Blank-only entries fall back to the built-in default lines.
        Assert.Contains(Plugin.PickLine(), Plugin.DefaultLines.Split('|'));
        // Restores the file's value for other tests.
        Plugin.Lines.Value = "Die.";
    }

    [Fact]
    public void HuskReplacesOnlyAClearedNullifierOnTheServer() {
        EquipmentIndex Clear(bool server, bool on, EquipmentIndex held) {
            NetworkServer.active = server;
            Plugin.Husk.Value = on;
            var inventory = new Inventory { currentEquipmentIndex = held };
            inventory.SetEquipmentIndex(None, false);
            return inventory.currentEquipmentIndex;
        }
        // Stays None while Run has no expansions; once the husk's is added, only server, on and a
        // held Nullifier swap.
        Assert.Equal(None, Clear(true, true, Nullifier));
        Run.instance.enabledExpansions.Add(Husk.requiredExpansion);
        Assert.Equal(Husk.equipmentIndex, Clear(true, true, Nullifier));
        Assert.Equal(None, Clear(true, true, BossHunter));
        Assert.Equal(None, Clear(false, true, Nullifier));
        Assert.Equal(None, Clear(true, false, Nullifier));
    }
}
