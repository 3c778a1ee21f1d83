using System;

/// <summary>
/// The user's progress on one stage: its splits, the last finished run, the best time and whether
/// its first gold was rewarded.
/// </summary>
[Serializable]
public class StageData : PhaseTimeData {
    public float lastTime;
    public float bestTime;
    public bool goldRewarded;
}
