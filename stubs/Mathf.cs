// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine;

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public const float Deg2Rad = MathF.PI / 180;

    public static float Sqrt(float f) => MathF.Sqrt(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Abs(float f) => Math.Abs(f);
    public static float Sign(float f) => f >= 0 ? 1 : -1;
    public static int FloorToInt(float f) => (int)Math.Floor(f);
    public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}
