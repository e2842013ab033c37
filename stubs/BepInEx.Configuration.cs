// Stand-in for the mod loader's settings.
namespace BepInEx.Configuration;

public class ConfigEntry<T>
{
    public T Value;
}

public class ConfigFile(string path)
{
    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
    {
        // Matches the key on any line and ignores the section; BepInEx matches both.
        var pair = (File.Exists(path) ? File.ReadAllLines(path) : []).Select(l => l.Split('=', 2)).FirstOrDefault(p => p[0].Trim() == key);
        return new() { Value = pair == null ? defaultValue : (T)Convert.ChangeType(pair[1].Trim(), typeof(T), System.Globalization.CultureInfo.InvariantCulture) };
    }
}
