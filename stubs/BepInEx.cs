// Stand-in for BepInEx: plug-in base, config entries, console logging.
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx {
    public class BepInPlugin : Attribute {
        public readonly string Name;
        public BepInPlugin(string GUID, string Name, string Version) => this.Name = Name;
    }

    public class BepInDependency : Attribute {
        public enum DependencyFlags { SoftDependency = 2 }
        public BepInDependency(string DependencyGUID, DependencyFlags Flags) { }
    }

    public class PluginInfo { public string Location; }

    public abstract class BaseUnityPlugin : MonoBehaviour {
        public readonly ConfigFile Config = new ConfigFile();
        protected ManualLogSource Logger => new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
        public PluginInfo Info => new PluginInfo { Location = GetType().Assembly.Location };
    }
}

namespace BepInEx.Bootstrap {
    public static class Chainloader {
        public static readonly Dictionary<string, PluginInfo> PluginInfos = new Dictionary<string, PluginInfo>();
    }
}

namespace BepInEx.Configuration {
    public class ConfigFile {
        /// <summary>
        /// Section, key and description are ignored and nothing is read from or written to disk, so
        /// every entry starts at its default. Real BepInEx loads the saved value from its config
        /// file and saves changes back to it.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
            new ConfigEntry<T> { Value = defaultValue };
    }

    public class ConfigEntry<T> { public T Value; }

    public struct KeyboardShortcut {
        public readonly KeyCode MainKey;
        public KeyboardShortcut(KeyCode mainKey) => MainKey = mainKey;
        public bool IsDown() => Input.GetKeyDown(MainKey);
    }
}

namespace BepInEx.Logging {
    public class ManualLogSource {
        private readonly string name;
        public ManualLogSource(string name) => this.name = name;
        public void LogInfo(object data) => Console.WriteLine($"[Info: {name}] {data}");
        public void LogWarning(object data) => Console.WriteLine($"[Warning: {name}] {data}");
    }
}
