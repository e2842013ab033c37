// Stand-in for the BepInEx mod loader.
using System.Reflection;

namespace BepInEx;

public class BepInPlugin(string guid, string name, string version) : Attribute
{
    public readonly string GUID = guid;
}

public class BaseUnityPlugin : UnityEngine.MonoBehaviour
{
    protected readonly Logging.ManualLogSource Logger = new();
    /// <summary>
    /// Builds a fresh ConfigFile on every access, while BepInEx keeps one per plugin.
    /// </summary>
    protected Configuration.ConfigFile Config => new($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
}
