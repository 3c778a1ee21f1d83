using System;
using System.Collections.Generic;

/// <summary>
/// The standings of the champion cup in progress: every racer's heat record, one of them the player's.
/// </summary>
[Serializable]
public class TrackHeatData {
    public List<TrackHeatRecord> records = new List<TrackHeatRecord>();
    /// <summary>
    /// Set once the cup's podium reward was given.
    /// </summary>
    public bool rewarded;

    public TrackHeatRecord GetPlayerRecord () {
        return records.Find(record => record.isPlayer);
    }

    /// <summary>
    /// Sorts by the sum of the first heats' times, fastest first, and numbers the ranks from 1.
    /// </summary>
    public void SortingListByRankingOrder (int heats) {
        records.Sort((a, b) => a.SumOfTime(heats).CompareTo(b.SumOfTime(heats)));
        for(int i = 0; i < records.Count; i++) {
            records[i].rankNum = i + 1;
        }
    }
}
