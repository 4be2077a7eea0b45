// Stand-in for Unity's Input: Press marks a key as pressed for the next frame.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input
{
    internal static readonly HashSet<string> keysDown = new HashSet<string>();

    public static void Press(string key)
    {
        keysDown.Add(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return keysDown.Contains(key.ToString());
    }
}
