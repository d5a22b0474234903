// Stand-in for the BepInEx mod loader.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx {
    public class BepInPlugin(string guid, string name, string version) : Attribute {
        public string GUID = guid, Name = name, Version = version;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour {
        protected ManualLogSource Logger;
        protected ConfigFile Config;

        protected BaseUnityPlugin() {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile($"BepInEx/config/{info.GUID}.cfg");
        }
    }
}

namespace BepInEx.Configuration {
    public class ConfigEntry<T> { public T Value { get; set; } }

    public class ConfigFile(string path) {
        private readonly string[] lines = File.Exists(path) ? File.ReadAllLines(path) : [];

        /// <summary>
        /// Bind ignores the description and never writes the file, unlike BepInEx, which saves
        /// bound entries with their defaults and descriptions.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            string at = "";
            foreach (var line in lines) {
                if (line.StartsWith('[')) at = line.Trim(' ', '[', ']');
                else if (at == section && line.Split('=', 2) is [var k, var v] && k.Trim() == key)
                    entry.Value = (T)Convert.ChangeType(v.Trim(), typeof(T));
            }
            return entry;
        }
    }
}

namespace BepInEx.Logging {
    public class ManualLogSource(string name) {
        public void LogError(object data) => Console.Error.WriteLine($"{name}: {data}");
    }
}
