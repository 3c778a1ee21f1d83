/*
 * Keeps a list of objects assigned in the scene and turns them on or off, either directly or by
 * name. The last instance to wake is reachable through Instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's named UI objects, found even while inactive.
/// </summary>
public class GameObjectProvider : MonoBehaviour {
    public static GameObjectProvider Instance = null;

    public List<GameObject> objects = new List<GameObject>();

    void Awake () {
        Instance = this;
    }

    /// <summary>
    /// Matches the exact name and returns the first match, or null when none matches.
    /// </summary>
    public GameObject GetObject (string objectName) {
        return objects.Find(o => o.name == objectName);
    }

    public void StartupObject (string objectName, object param) {
        StartupObject(GetObject(objectName), param);
    }

    public void StartupObject (GameObject target, object param) {
        target.SetActive(true);
    }

    public void QuitObject (GameObject target) {
        target.SetActive(false);
    }
}
