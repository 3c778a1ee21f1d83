using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run in progress: what the menu selected and what the run has done so far.
/// </summary>
public static class GameData {
    public static DCGameMode selectedGameMode;
    public static DCGameType selectedGameType;
    public static int selectedSeasonNum;
    public static int selectedStageNum;
    public static bool isReplayMode;

    public static GameObject currentPlayerModel;
    public static GameObject currentPlayerSubModel;
    public static float startTime;
    public static float endTime;

    public static float horAxis;
    public static int controlAxis;
    public static float destinationPoint;
    public static int trackState;
    public static float sledAngle;

    public static int BonusCoin;
    public static int BonusHeart = 3;
    public static float bonusProgress;

    public static float oldRecord;
    public static int currentPhaseNum;
    public static int currentVSPlayerCount;
    public static List<float> championCupTopTime = new List<float>();
    public static TrackHeatData currentTrackHeatData;

    /// <summary>
    /// The item ids equipped in each slot: 0-3 the VS rivals, 4 the player's own for a replay.
    /// </summary>
    public static int[][] slotItems = new int[5][];
    /// <summary>
    /// Boost levels bought for this run, by boost item id.
    /// </summary>
    public static Dictionary<int, int> boostLevel = new Dictionary<int, int>();

    public static float GetGameRecord () {
        return endTime - startTime;
    }

    public static float GetVSGameRecord (float time) {
        return time - startTime;
    }

    public static SeasonStatic GetCurrentSeasonStatic () {
        return SeasonStatic.list[selectedSeasonNum];
    }

    /// <summary>
    /// 0 none, 1 bronze, 2 silver, 3 gold for this run on the selected stage.
    /// </summary>
    public static int GetMedalColor () {
        return GetCurrentSeasonStatic().GetMedalColor(selectedStageNum, GetGameRecord());
    }

    public static int GetBoostLevel (int itemId) {
        int level;
        return boostLevel.TryGetValue(itemId, out level) ? level : 0;
    }

    public static bool IsAutoPushMode {
        get { return BoostStatic.list.Exists(boost => boost.autoPush && GetBoostLevel(boost.itemId) > 0); }
    }

    public static ItemStatic GetEquippedItemStaticOf (int slot, DCItemType type) {
        return ItemStatic.FindEquipped(slotItems[slot], type);
    }
}
