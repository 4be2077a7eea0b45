/*
 * Bundles an int time with a position, rotation and input as one value; assigning it copies all
 * four fields.
 */
using UnityEngine;

public struct StatePayload
{
    public int Time;
    public Vector3 Position;
    public Quaternion Rotation;
    public Vector2 Input;

    public StatePayload(int time, Vector3 position, Quaternion rotation, Vector2 input) {
        Time = time;
        Position = position;
        Rotation = rotation;
        Input = input;
    }
}
