using System;
using System.Collections.Generic;

/// <summary>
/// One row of the track table: the track's name key, its corner ratios (one per phase), the first
/// gold reward and each stage's medal times.
/// </summary>
[Serializable]
public class SeasonStatic {
    public static List<SeasonStatic> list = new List<SeasonStatic>();

    public string fieldName;
    public float[] cornerTimeRatio;
    public int firstGoldBucksReward;
    public float[] goldTime;
    public float[] silverTime;
    public float[] bronzeTime;

    /// <summary>
    /// 0 none, 1 bronze, 2 silver, 3 gold for a time on the stage; no time (0) has no medal.
    /// </summary>
    public int GetMedalColor (int stageNum, float time) {
        if(time <= 0f) return 0;
        if(time <= goldTime[stageNum]) return 3;
        if(time <= silverTime[stageNum]) return 2;
        return time <= bronzeTime[stageNum] ? 1 : 0;
    }
}
