// Stand-in for the Unity engine's own frame loop, which the start drives: one call of Frame is one fixed step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<Component> components = new List<Component>();
    internal static readonly List<GameObject> destroyed = new List<GameObject>();

    public static void Frame()
    {
        Time.frameCount++;
        for (int i = 0; i < components.Count; i++)
            if (!components[i].started && components[i].gameObject.activeInHierarchy)
            {
                components[i].started = true;
                components[i].Send("Start");
            }
        // FixedUpdate runs exactly once per frame here, unlike Unity, where it may run zero or
        // several times.
        Send("FixedUpdate");
        Send("Update");
        Send("LateUpdate");
        foreach (Component component in components.ToList())
            component.EndOfFrame();
        Input.keysDown.Clear();
        foreach (GameObject gameObject in destroyed)
        {
            gameObject.transform.SetParent(null);
            var gone = gameObject.Hierarchy().ToHashSet();
            // No OnDestroy is sent here, unlike Unity.
            components.RemoveAll(component => gone.Contains(component.gameObject));
        }
        destroyed.Clear();
    }

    // Calls the message on each started script of an active object.
    public static void Send(string message)
    {
        foreach (Component component in components.ToList())
            if (component.started && component.gameObject.activeInHierarchy)
                component.Send(message);
    }

    internal static void Awake(GameObject root)
    {
        foreach (GameObject gameObject in root.Hierarchy())
            foreach (Component component in gameObject.components.ToList())
                if (!component.awoken && gameObject.activeInHierarchy)
                {
                    component.awoken = true;
                    component.Send("Awake");
                }
    }

    public static void Reset()
    {
        components.Clear();
        destroyed.Clear();
        Input.keysDown.Clear();
        Time.frameCount = 0;
    }
}
