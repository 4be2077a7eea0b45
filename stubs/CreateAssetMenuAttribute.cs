// Stand-in for Unity's CreateAssetMenuAttribute.
namespace UnityEngine;

public class CreateAssetMenuAttribute : System.Attribute
{
    public string fileName;
    public string menuName;
    public int order;
}
