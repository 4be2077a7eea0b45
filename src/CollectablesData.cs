// <summary>
// Defines a static class to hold all collectables data.
// </summary>
// <project>Project Quantum</project>
using Mirror;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds collectable definitions; ResourceType is nested, so reference it as
/// CollectablesData.ResourceType.
/// </summary>
public static class CollectablesData
{
    public enum ResourceType
    {
        Metal,
        Oxygen
    }
}
