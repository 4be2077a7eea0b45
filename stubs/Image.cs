// Stand-in for Unity's Image.
namespace UnityEngine.UI;

public class Image : Graphic
{
    public Sprite sprite;
}
