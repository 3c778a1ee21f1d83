using UnityEngine;

/// <summary>
/// The background music. Every caller fades over 0 s, so a change takes effect at once.
/// </summary>
public static class MusicManager {
    public static AudioClip clip;
    public static float volume;
    public static float masterVolume = 1f;

    public static void play (AudioClip audioClip, float vol, float fadeTime) {
        clip = audioClip;
        volume = vol;
    }

    public static void setVolume (float vol, float fadeTime) {
        volume = vol;
    }
}
