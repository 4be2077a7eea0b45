// Stand-in for Unity's Vector3.
namespace UnityEngine;

/// <summary>
/// Unlike Unity's, it defines no == or != operators, so comparisons use the default struct Equals.
/// </summary>
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static float Distance(Vector3 a, Vector3 b)
    {
        return (a - b).magnitude;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * Mathf.Clamp01(t);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => System.FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}
