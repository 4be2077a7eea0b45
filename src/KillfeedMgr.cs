/*
 * Keeps the latest maxEntries kill messages, oldest dropped first, and rewrites the text with one
 * message per line on each addition; Awake makes it the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class KillfeedMgr : MonoBehaviour
{
    public static KillfeedMgr instance;

    public TMP_Text feedTxt;
    public int maxEntries = 5;

    List<string> entries = new List<string>();

    private void Awake() {
        instance = this;
    }

    public void AddNewEntry(string text) {
        entries.Add(text);
        if (entries.Count > maxEntries) entries.RemoveAt(0);
        feedTxt.text = string.Join("\n", entries);
    }
}
