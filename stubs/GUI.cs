// Stand-in for Unity's GUI: a label writes its text out.
namespace UnityEngine;

public static class GUI
{
    public static void Label(Rect position, string text)
    {
        System.Console.WriteLine(text);
    }
}
