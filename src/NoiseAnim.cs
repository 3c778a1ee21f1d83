using UnityEngine;

public static class NoiseAnim {
    /// <summary>
    /// A small wobble that changes with time, scaled on each axis.
    /// </summary>
    public static Vector3 GetNoiseAnimScaled (float scaleX, float scaleY, float scaleZ) {
        return new Vector3(Mathf.Sin(Time.time * 3.1f) * scaleX, Mathf.Sin(Time.time * 2.3f) * scaleY, Mathf.Sin(Time.time * 1.7f) * scaleZ);
    }
}
