// Stand-in for the BepInEx mod loader: only what the plug-in calls.
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string GUID;

        public BepInPlugin(string guid, string name, string version) => GUID = guid;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected readonly ManualLogSource Logger = new();
        protected readonly ConfigFile Config;

        protected BaseUnityPlugin() => Config = new ConfigFile($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigFile(string path)
    {
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var pair = (File.Exists(path) ? File.ReadAllLines(path) : []).Select(l => l.Split('=', 2)).FirstOrDefault(p => p[0].Trim() == key);
            return new ConfigEntry<T> { Value = pair == null ? defaultValue : (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture) };
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogError(object data) => Console.Error.WriteLine(data);
    }
}
