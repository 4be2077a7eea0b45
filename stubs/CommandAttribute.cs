// Stand-in for Mirror's CommandAttribute.
namespace Mirror;

public class CommandAttribute : System.Attribute
{
}
