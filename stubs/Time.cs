// Stand-in for Unity's Time: every frame is one fixed step of 0.02 s.
namespace UnityEngine;

public static class Time
{
    public static int frameCount { get; internal set; }
    public static float deltaTime => 0.02f;
}
