// Stand-in for Unity's Component; Send calls a script's message method, as the engine does.
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal bool awoken, started;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>()
    {
        return gameObject.GetComponentInChildren<T>();
    }

    internal void Send(string message)
    {
        GetType().GetMethod(message, Members)?.Invoke(this, null);
    }

    internal virtual void EndOfFrame()
    {
    }
}
