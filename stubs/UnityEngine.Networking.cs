// Stand-in for the engine's networking.
namespace UnityEngine.Networking;

public static class NetworkServer
{
    public static bool active;
}
