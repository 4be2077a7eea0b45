// Stand-in for Unity's Transform: world position, rotation and scale, and the hierarchy.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Unlike Unity, children here stay put when their parent's plain position field changes.
/// </summary>
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent { get; private set; }
    internal readonly List<Transform> children = new List<Transform>();

    public int childCount => children.Count;

    public Transform GetChild(int index)
    {
        return children[index];
    }

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }

    public void Translate(Vector3 translation, Transform relativeTo)
    {
        position += relativeTo.rotation * translation;
    }
}
