// Stand-in for Unity's TrailRenderer: lays its transform's position each frame while emitting.
using System.Collections.Generic;

namespace UnityEngine;

public class TrailRenderer : Component
{
    public float time = 5;
    public float startWidth = 1;
    public bool emitting = true;
    readonly List<(Vector3 position, int frame)> points = new List<(Vector3, int)>();

    public int positionCount => points.Count;

    public int GetPositions(Vector3[] positions)
    {
        for (int i = 0; i < points.Count; i++)
            positions[i] = points[i].position;
        return points.Count;
    }

    public void Clear()
    {
        points.Clear();
    }

    internal override void EndOfFrame()
    {
        if (!gameObject.activeInHierarchy) return;
        // Adds a point every frame, even while standing still; Unity waits for minVertexDistance
        // of movement.
        if (emitting) points.Add((transform.position, Time.frameCount));
        points.RemoveAll(point => (Time.frameCount - point.frame) * Time.deltaTime > time);
    }
}
