// Stand-in for the Unity engine.
using System.Reflection;

namespace UnityEngine;

public class Object
{
    bool destroyed;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// Runs at once, unlike Unity, which defers destruction and OnDestroy to the end of the frame.
    /// </summary>
    public static void Destroy(Object o)
    {
        (o as GameObject)?.components.ForEach(Destroy);
        o.destroyed = true;
        o.Call("OnDestroy");
    }

    internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class GameObject : Object
{
    internal readonly List<MonoBehaviour> components = new();

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        component.Call("Awake");
        return component;
    }
}

public class MonoBehaviour : Object
{
    public GameObject gameObject;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public static class Mathf
{
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);

    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}
