using System;
using System.Collections.Generic;

/// <summary>
/// The last and best split time at each phase gate, kept by both a stage and its season.
/// </summary>
[Serializable]
public class PhaseTimeData {
    public List<float> lastPhaseTime = new List<float>();
    public List<float> bestPhaseTime = new List<float>();

    public float GetLastPhaseTime (int phaseNum) {
        return phaseNum < lastPhaseTime.Count ? lastPhaseTime[phaseNum] : 0f;
    }

    public float GetBestPhaseTime (int phaseNum) {
        return phaseNum < bestPhaseTime.Count ? bestPhaseTime[phaseNum] : 0f;
    }

    /// <summary>
    /// Returns 0 when there was no last split at this phase or this one is not faster, 2 when it
    /// beats the best, 1 when it beats only the last; then keeps it as the last split and, when
    /// better, as the best.
    /// </summary>
    public int SetPhaseTime (int phaseNum, float time, float percentage) {
        float lastTime = GetLastPhaseTime(phaseNum);
        float bestTime = GetBestPhaseTime(phaseNum);
        int result = (lastTime == 0f || time >= lastTime) ? 0 : (time < bestTime ? 2 : 1);

        while(lastPhaseTime.Count <= phaseNum) {
            lastPhaseTime.Add(0f);
            bestPhaseTime.Add(0f);
        }
        lastPhaseTime[phaseNum] = time;
        if(bestTime == 0f || time < bestTime) {
            bestPhaseTime[phaseNum] = time;
        }
        return result;
    }
}
