// Stand-in for Unity's Graphic.
namespace UnityEngine.UI;

public class Graphic : MonoBehaviour
{
    public Color color;
    public Transform rectTransform => transform;
}
