using System;
using System.Collections.Generic;

/// <summary>
/// The user's progress on one track: its stages, its splits, the champion cup's best three-heat
/// sum, the bonus run's most coins, and whether its all-clear and all-gold rewards were given.
/// </summary>
[Serializable]
public class SeasonData : PhaseTimeData {
    public List<StageData> stageData = new List<StageData>();
    public float championBest;
    public int bonusBest;
    public bool allClearRewarded;
    public bool allGoldRewarded;
}
