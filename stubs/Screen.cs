// Stand-in for Unity's Screen.
namespace UnityEngine;

public static class Screen
{
    public static int width => 800;
    public static int height => 600;
}
