// Stand-in for Mirror's NetworkBehaviour. The game runs as a host: every object is on the server and
// the client, Commands and ClientRpcs are plain calls, and a SyncVar hook is called with the old and the new
// value after a frame in which its field changed.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Mirror;

public class NetworkBehaviour : MonoBehaviour
{
    readonly Dictionary<FieldInfo, object> synced = new Dictionary<FieldInfo, object>();

    public bool isServer => true;
    public bool isClient => true;
    public bool isLocalPlayer { get; set; }

    public NetworkBehaviour()
    {
        foreach (FieldInfo field in GetType().GetFields(Members).Where(field => field.GetCustomAttribute<SyncVarAttribute>()?.hook != null))
            synced[field] = field.GetValue(this);
    }

    internal override void EndOfFrame()
    {
        foreach (FieldInfo field in synced.Keys.ToList())
        {
            object old = synced[field], value = field.GetValue(this);
            if (Equals(old, value)) continue;
            synced[field] = value;
            GetType().GetMethod(field.GetCustomAttribute<SyncVarAttribute>().hook, Members).Invoke(this, new[] { old, value });
        }
    }
}
