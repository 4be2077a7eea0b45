// Stand-in for TextMeshPro's TMP_Text.
using UnityEngine.UI;

namespace TMPro;

public class TMP_Text : Graphic
{
    public string text;
}
