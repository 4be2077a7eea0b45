// Stand-in for Unity's Sprite; the game's art is missing.
namespace UnityEngine;

public class Sprite : Object
{
}
