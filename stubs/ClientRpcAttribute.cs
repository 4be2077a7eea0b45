// Stand-in for Mirror's ClientRpcAttribute.
namespace Mirror;

public class ClientRpcAttribute : System.Attribute
{
}
