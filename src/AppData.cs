using UnityEngine;

/// <summary>
/// The game's tuning values.
/// </summary>
public class AppData : MonoBehaviour {
    public static AppData Instance = null;

    /// <summary>
    /// One per mode: bobsleigh, luge, skeleton. Blank placeholders: the music is not part of this build.
    /// </summary>
    public AudioClip[] gameBGM = { new AudioClip { name = "bgm-bobsleigh" }, new AudioClip { name = "bgm-luge" }, new AudioClip { name = "bgm-skeleton" } };
    public float startPushMaxSpeed = 3f;
    public float startPushAutoMaxSpeed = 3.5f;
    public float startSpeedBase = 4f;
    public float startSpeedPerValue = 1f;

    void Awake () {
        Instance = this;
    }

    /// <summary>
    /// The hot push's top speed for a sled's start-speed stat.
    /// </summary>
    public float GetStartSpeed (float startSpeedValue) {
        return startSpeedBase + startSpeedPerValue * startSpeedValue;
    }
}
