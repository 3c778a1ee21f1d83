using UnityEngine;

/// <summary>
/// The crowd beside the track, watching the rider.
/// </summary>
public class AudienceControl : MonoBehaviour {
    public static AudienceControl Instance = null;

    public Transform character;

    void Awake () {
        Instance = this;
    }

    public void SetChar (Transform rider) {
        character = rider;
    }
}
