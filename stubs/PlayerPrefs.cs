// Stand-in for Unity's PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine;

public static class PlayerPrefs
{
    static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static string GetString(string key) => values.GetValueOrDefault(key, "");
    public static void SetString(string key, string value) => values[key] = value;
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void DeleteAll() => values.Clear();

    /// <summary>
    /// Empty here; Unity's Save writes preferences to disk.
    /// </summary>
    public static void Save()
    {
    }
}
