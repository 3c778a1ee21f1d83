using UnityEngine;

public static class PoolManagerUtility {
    /// <summary>
    /// A copy of the prefab at the position, under the parent.
    /// </summary>
    public static GameObject Spawn (string poolName, GameObject prefab, Vector3 position, Quaternion rotation, Transform parent) {
        GameObject spawned = (GameObject)Object.Instantiate(prefab);
        spawned.transform.SetParent(parent);
        spawned.transform.position = position;
        return spawned;
    }
}
