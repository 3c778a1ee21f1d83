using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's prefabs by name.
/// </summary>
public class PrefabProvider : MonoBehaviour {
    public static PrefabProvider Instance = null;

    public List<GameObject> prefabs = new List<GameObject>();

    void Awake () {
        Instance = this;
    }

    public GameObject GetPrefabObject (string prefabName) {
        return prefabs.Find(p => p.name == prefabName);
    }

    /// <summary>
    /// A copy of the prefab under the parent, or under the object named anchorName when parent is null.
    /// </summary>
    public GameObject InstancePrefab (string prefabName, Transform parent, string anchorName) {
        GameObject instance = (GameObject)Instantiate(GetPrefabObject(prefabName));
        instance.transform.SetParent(parent != null ? parent : GameObject.Find(anchorName).transform);
        return instance;
    }
}
