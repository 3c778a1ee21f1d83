using UnityEngine;

/// <summary>
/// The track map's marker, following the sled.
/// </summary>
public class MapTrackerControl : MonoBehaviour {
    public static MapTrackerControl Instance = null;

    public Transform sledObj;

    void Awake () {
        Instance = this;
    }

    public void SetSledObj (Transform sled) {
        sledObj = sled;
    }
}
