using UnityEngine;

public static class DCUtility {
    /// <summary>
    /// The last effect played.
    /// </summary>
    public static string lastSound;

    /// <summary>
    /// Plays the named sound effect at the origin, unless effects are muted.
    /// </summary>
    public static void soundPopAtOrigin (string soundName, bool loop) {
        if(SettingData.Instance != null && SettingData.Instance.effectVolume <= 0f) return;
        lastSound = soundName;
        Debug.Log("sound: " + soundName);
    }
}
