// Stand-in for the mod loader's log.
namespace BepInEx.Logging;

public class ManualLogSource
{
    public void LogError(object data) => Console.Error.WriteLine(data);
}
