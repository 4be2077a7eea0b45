// Stand-in for Unity's Color.
namespace UnityEngine;

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color green => new Color(0, 1, 0);
    public static Color grey => new Color(0.5f, 0.5f, 0.5f);
    public static Color blue => new Color(0, 0, 1);
    public static Color red => new Color(1, 0, 0);

    public override string ToString() => System.FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}
