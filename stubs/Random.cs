// Stand-in for Unity's Random.
namespace UnityEngine;

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = (float)random.NextDouble() * 2 * System.MathF.PI;
            float distance = Mathf.Sqrt((float)random.NextDouble());
            return new Vector2(System.MathF.Cos(angle), System.MathF.Sin(angle)) * distance;
        }
    }
}
