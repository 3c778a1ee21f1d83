using UnityEngine;

/// <summary>
/// The notice that the auto push is on; isViewed is set once it has shown.
/// </summary>
public class AutoPushActiveUI : MonoBehaviour {
    public static bool isViewed = false;

    void OnEnable () {
        isViewed = true;
    }
}
