// Stand-in for Mirror's SyncVarAttribute.
namespace Mirror;

public class SyncVarAttribute : System.Attribute
{
    public string hook;
}
