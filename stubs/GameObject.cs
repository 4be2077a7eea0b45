// Stand-in for Unity's GameObject.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
    public string name;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Sends Awake but no OnEnable or OnDisable, which Unity sends.
    /// </summary>
    public void SetActive(bool value)
    {
        active = value;
        Engine.Awake(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = (T)Add(new T());
        Engine.Awake(this);
        return component;
    }

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        Engine.components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T GetComponentInChildren<T>()
    {
        // Includes inactive objects here; Unity's GetComponentInChildren skips them by default.
        return Hierarchy().SelectMany(gameObject => gameObject.components).OfType<T>().FirstOrDefault();
    }

    internal IEnumerable<GameObject> Hierarchy()
    {
        return transform.children.SelectMany(child => child.gameObject.Hierarchy()).Prepend(this);
    }
}
