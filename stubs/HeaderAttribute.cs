// Stand-in for Unity's HeaderAttribute.
namespace UnityEngine;

public class HeaderAttribute : System.Attribute
{
    public HeaderAttribute(string header)
    {
    }
}
