/*
 * Drives the plugin from the command line: each argument equips the named catalog item, clears the
 * slot with "clear", or fires a parry, and an equip or clear prints what is then held.
 */
#:project ../src/MithrixDeflect.csproj
#:property PublishAot=false
// Plays the host's part on the stand-ins in stubs/.
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

new GameObject().AddComponent<MithrixDeflect.Plugin>();
NetworkServer.active = true;
var husk = DLC1Content.Equipment.BossHunterConsumed;
EquipmentDef[] defs = [new() { name = "BossHunter" }, new() { name = "Nullifier" }, husk];
EquipmentCatalog.SetEquipmentDefs(defs);
Run.instance = new Run { enabledExpansions = { husk.requiredExpansion } };
var inventory = new Inventory();
foreach (var e in args) {
    // FindIndex gives -1 for an unknown name, which equals EquipmentIndex.None, so "clear" sets
    // None and empties the slot.
    var index = (EquipmentIndex)Array.FindIndex(defs, d => d.name == e);
    if (e == "parry") new EquipmentSlot().CallRpcBrotherParryBossHunter(default);
    else if (index < 0 && e != "clear") Console.WriteLine($"No equipment named {e}");
    else {
        inventory.SetEquipmentIndex(index, false);
        Console.WriteLine(EquipmentCatalog.GetEquipmentDef(inventory.currentEquipmentIndex)?.name ?? "none");
    }
}
