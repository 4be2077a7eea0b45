// Stand-in for Unity's Physics2D.
using System.Linq;

namespace UnityEngine;

public static class Physics2D
{
    // The first active collider within the radius.
    public static Collider2D OverlapCircle(Vector2 point, float radius)
    {
        return Engine.components.OfType<Collider2D>().FirstOrDefault(collider =>
            collider.gameObject.activeInHierarchy && ((Vector2)collider.transform.position - point).magnitude <= radius);
    }
}
