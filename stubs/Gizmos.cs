// Stand-in for Unity's Gizmos: nothing is drawn.
namespace UnityEngine;

public static class Gizmos
{
    public static Color color;

    public static void DrawWireSphere(Vector3 center, float radius)
    {
    }
}
