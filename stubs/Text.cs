// Stand-in for Unity's Text.
namespace UnityEngine.UI;

public class Text : Graphic
{
    public string text;
}
