// Stand-in for the game's types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

namespace RoR2;

public enum EquipmentIndex { None = -1 }

public class ExpansionDef : ScriptableObject { }

public class EquipmentDef : ScriptableObject {
    public EquipmentIndex equipmentIndex;
    public ExpansionDef requiredExpansion;
}

public static class EquipmentCatalog {
    private static EquipmentDef[] defs = [];
    public static int equipmentCount => defs.Length;

    public static EquipmentDef GetEquipmentDef(EquipmentIndex index) => defs.ElementAtOrDefault((int)index);

    public static void SetEquipmentDefs(EquipmentDef[] newDefs) {
        defs = newDefs;
        for (int i = 0; i < defs.Length; i++) defs[i].equipmentIndex = (EquipmentIndex)i;
    }
}

public static class DLC1Content {
    public static class Equipment {
        public static EquipmentDef BossHunterConsumed = new() { name = "BossHunterConsumed", requiredExpansion = new() { name = "DLC1" } };
    }
}

public class Run : MonoBehaviour {
    public static Run instance;
    public List<ExpansionDef> enabledExpansions = [];
    public bool IsExpansionEnabled(ExpansionDef expansion) => enabledExpansions.Contains(expansion);
}

public class Inventory : MonoBehaviour {
    public EquipmentIndex currentEquipmentIndex = EquipmentIndex.None;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetEquipmentIndex(EquipmentIndex newEquipmentIndex, bool isRemovingEquipment) => currentEquipmentIndex = newEquipmentIndex;
}

public class EquipmentSlot : MonoBehaviour {
    /// <summary>
    /// Empty here, where the game's Call method sends the parry RPC to clients.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CallRpcBrotherParryBossHunter(NetworkInstanceId targetId) { }
}

public static class Chat {
    public static List<string> log = [];
    public class SimpleChatMessage { public string baseToken; public string[] paramTokens; }

    /// <summary>
    /// Records and prints the message instead of broadcasting it to clients as the game does.
    /// </summary>
    public static void SendBroadcastChat(SimpleChatMessage message) {
        log.Add(message.baseToken + ": " + string.Join(", ", message.paramTokens));
        Console.WriteLine(log[^1]);
    }
}
