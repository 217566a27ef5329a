// Stand-in for the BepInEx 6 IL2CPP loader, and its Harmony's PatchAll(Type) handed on to Lib.Harmony.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string GUID, Name;
        public BepInPlugin(string guid, string name, string version) => (GUID, Name) = (guid, name);
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        public readonly ManualLogSource Log;
        public readonly ConfigFile Config;

        protected BasePlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Log = new ManualLogSource(info.Name);
            Config = new ConfigFile($"BepInEx/config/{info.GUID}.cfg");
        }

        public abstract void Load();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly Dictionary<string, string> values = new();

        public ConfigFile(string path)
        {
            var section = "";
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                var pair = line.Split('=', 2);
                if (line.StartsWith("[")) section = line.Trim('[', ']', ' ');
                else if (pair.Length == 2) values[$"{section}.{pair[0].Trim()}"] = pair[1].Trim();
            }
        }

        /// <summary>
        /// Unlike BepInEx, this stub only reads the file: the default is never written back, and
        /// the description, with any acceptable-value list, is ignored.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, object description) =>
            new() { Value = values.TryGetValue($"{section}.{key}", out var text) ? (T)Convert.ChangeType(text, typeof(T)) : defaultValue };
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, object acceptableValues) { }
    }

    public class AcceptableValueList<T>
    {
        public AcceptableValueList(params T[] acceptableValues) { }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string name;
        public ManualLogSource(string name) => this.name = name;
        /// <summary>
        /// Writes straight to the console, where BepInEx would hand the message to its log
        /// listeners.
        /// </summary>
        public void LogInfo(object data) => Console.WriteLine($"[Info:{name}] {data}");
        public void LogWarning(object data) => Console.WriteLine($"[Warning:{name}] {data}");
    }
}

namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}
