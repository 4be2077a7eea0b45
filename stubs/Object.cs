// Stand-in for Unity's Object: copying, destroying and finding scene objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    // Copies the hierarchy, points references inside it at the copies and gives each copy its own events;
    // readonly fields are the copy's own.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copies = new Dictionary<object, object>();
        GameObject copy = Copy(original, copies);
        foreach (var pair in copies.Where(pair => pair.Key is Component))
            for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(Component.Members | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly) continue;
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is UnityEvent ? new UnityEvent() : value != null && copies.TryGetValue(value, out object mapped) ? mapped : value);
                }
        copy.transform.SetParent(parent);
        Engine.Awake(copy);
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<object, object> copies)
    {
        GameObject copy = new GameObject(original.name);
        copy.SetActive(original.activeSelf);
        copies[original] = copy;
        copies[original.transform] = copy.transform;
        foreach (Component component in original.components)
            copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
        foreach (Transform child in original.transform.children)
            Copy(child.gameObject, copies).transform.SetParent(copy.transform);
        return copy;
    }

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj)
    {
        Engine.destroyed.Add((GameObject)obj);
    }

    public static T FindObjectOfType<T>() where T : Component
    {
        return Engine.components.OfType<T>().FirstOrDefault(component => component.gameObject.activeInHierarchy);
    }
}
