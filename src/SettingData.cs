/*
 * Holds the volume and camera choices as scene fields, reached through Instance, which the last
 * copy to wake sets.
 */
using UnityEngine;

/// <summary>
/// The player's settings.
/// </summary>
public class SettingData : MonoBehaviour {
    public static SettingData Instance = null;

    public float musicVolume = 1f;
    public float effectVolume = 1f;
    public int camFavoritNum = 0;
    public int camReplayFavoritNum = 0;

    void Awake () {
        Instance = this;
    }
}
