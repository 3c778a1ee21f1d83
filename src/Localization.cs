/*
 * Loads the Localization text asset once, on the first lookup, and maps each key to its trimmed
 * text. A key that is not found is returned as is.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from the "key=text" lines of Resources/Localization.
/// </summary>
public static class Localization {
    static Dictionary<string, string> texts;

    public static string Get (string key) {
        if(texts == null) {
            texts = new Dictionary<string, string>();
            foreach(string line in Resources.Load<TextAsset>("Localization").text.Split('\n')) {
                int split = line.IndexOf('=');
                // Splitting at the first '=' lets a text contain '='. Lines with no '=' or an
                // empty key are skipped, and a later duplicate key overwrites the earlier one.
                if(split > 0) texts[line.Substring(0, split)] = line.Substring(split + 1).Trim();
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
