// Stand-in for Unity's Quaternion, on .NET's System.Numerics.Quaternion; angles in degrees.
using Numerics = System.Numerics;

namespace UnityEngine;

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    Numerics.Quaternion numerics => new Numerics.Quaternion(x, y, z, w);
    static Quaternion From(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        return From(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z)), angle * Mathf.Deg2Rad));
    }

    // Rotates about z, then x, then y, as Unity does.
    public static Quaternion Euler(Vector3 euler)
    {
        return From(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
    }

    public static Quaternion Inverse(Quaternion q) => From(Numerics.Quaternion.Inverse(q.numerics));

    // Takes the shorter way and normalises the result.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => From(Numerics.Quaternion.Lerp(a.numerics, b.numerics, Mathf.Clamp01(t)));

    public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.numerics * b.numerics);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Numerics.Vector3 rotated = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q.numerics);
        return new Vector3(rotated.X, rotated.Y, rotated.Z);
    }

    public override string ToString() => System.FormattableString.Invariant($"({x:F5}, {y:F5}, {z:F5}, {w:F5})");
}
