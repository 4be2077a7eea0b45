// Stand-in for Unity's Collider2D: a point at its transform.
namespace UnityEngine;

public class Collider2D : Behaviour
{
}
