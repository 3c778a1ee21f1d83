using System;
using System.Collections.Generic;

/// <summary>
/// One racer's heat times in a champion cup, and its place after sorting.
/// </summary>
[Serializable]
public class TrackHeatRecord {
    public string name;
    public bool isPlayer;
    public List<float> times = new List<float>();
    public int rankNum;

    /// <summary>
    /// The sum of the first heats' times.
    /// </summary>
    public float SumOfTime (int heats) {
        float sum = 0f;
        for(int i = 0; i < heats && i < times.Count; i++) {
            sum += times[i];
        }
        return sum;
    }
}
