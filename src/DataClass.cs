using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the tables and the user's saved data, saves it, and holds the checks after a run. Each
/// check marks what it reports in the user data and saves, so it reports once.
/// </summary>
public class DataClass : MonoBehaviour {
    public static DataClass Instance = null;

    public UserData userData;

    [Serializable]
    class Tables {
        public List<ItemStatic> items;
        public List<ItemStatic> uniforms;
        public List<BoostStatic> boosts;
        public List<SeasonStatic> seasons;
    }

    string SavePath { get { return Path.Combine(Application.persistentDataPath, "userData.json"); } }

    void Awake () {
        Instance = this;

        Tables tables = JsonUtility.FromJson<Tables>(Resources.Load<TextAsset>("Tables").text);
        ItemStatic.list = tables.items;
        ItemStatic.listUniform = tables.uniforms;
        BoostStatic.list = tables.boosts;
        SeasonStatic.list = tables.seasons;

        if(File.Exists(SavePath)) {
            userData = JsonUtility.FromJson<UserData>(File.ReadAllText(SavePath));
            return;
        }
        // A new user has the first item of each type on and no progress.
        userData = new UserData();
        foreach(DCItemType type in Enum.GetValues(typeof(DCItemType))) {
            userData.equippedItems.Add(ItemStatic.list.Find(item => item.itemType == type).itemId);
        }
        foreach(SeasonStatic season in SeasonStatic.list) {
            SeasonData seasonData = new SeasonData();
            foreach(float time in season.goldTime) {
                seasonData.stageData.Add(new StageData());
            }
            userData.seasonData.Add(seasonData);
        }
    }

    public void SaveUserData () {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonUtility.ToJson(userData));
    }

    public SeasonData GetSelectedSeasonData () {
        return userData.seasonData[GameData.selectedSeasonNum];
    }

    StageData SelectedStageData { get { return GetSelectedSeasonData().stageData[GameData.selectedStageNum]; } }

    /// <summary>
    /// The run's record step. Sets GameData.oldRecord to the stored best, then keeps the better:
    /// a single run's time (which also becomes the stage's lastTime), a champion cup's sum of three
    /// heats after adding this heat, or a bonus run's coins, where more is better.
    /// </summary>
    public bool IsNewRecord () {
        SeasonData seasonData = GetSelectedSeasonData();
        bool isNew;
        switch(GameData.selectedGameType) {
        case DCGameType.Bonus:
            GameData.oldRecord = seasonData.bonusBest;
            isNew = GameData.BonusCoin > seasonData.bonusBest;
            if(isNew) seasonData.bonusBest = GameData.BonusCoin;
            break;
        case DCGameType.ChampionCup:
            TrackHeatRecord player = GameData.currentTrackHeatData.GetPlayerRecord();
            player.times.Add(GameData.GetGameRecord());
            GameData.oldRecord = seasonData.championBest;
            float sum = player.SumOfTime(3);
            isNew = player.times.Count >= 3 && (seasonData.championBest == 0f || sum < seasonData.championBest);
            if(isNew) seasonData.championBest = sum;
            break;
        default:
            StageData stageData = SelectedStageData;
            float record = GameData.GetGameRecord();
            GameData.oldRecord = stageData.bestTime;
            stageData.lastTime = record;
            isNew = stageData.bestTime == 0f || record < stageData.bestTime;
            if(isNew) stageData.bestTime = record;
            break;
        }
        SaveUserData();
        return isNew;
    }

    public bool IsNewLevel () {
        if(userData.Level <= userData.shownLevel) return false;
        userData.shownLevel = userData.Level;
        SaveUserData();
        return true;
    }

    /// <summary>
    /// The index in listUniform of a uniform the level now unlocks, else 0.
    /// </summary>
    public int GetNewItemUnlockNum () {
        for(int i = 1; i < ItemStatic.listUniform.Count; i++) {
            ItemStatic uniform = ItemStatic.listUniform[i];
            if(uniform.unlockLevel <= userData.Level && !userData.unlockedItems.Contains(uniform.itemId)) {
                userData.unlockedItems.Add(uniform.itemId);
                SaveUserData();
                return i;
            }
        }
        return 0;
    }

    public bool IsNewGoldMedal () {
        return Report(GameData.GetMedalColor() == 3, ref SelectedStageData.goldRewarded);
    }

    /// <summary>
    /// Every stage of the track has a finished run.
    /// </summary>
    public bool IsTrackAllClear () {
        SeasonData seasonData = GetSelectedSeasonData();
        return Report(seasonData.stageData.TrueForAll(stage => stage.bestTime > 0f), ref seasonData.allClearRewarded);
    }

    /// <summary>
    /// Every stage of the track has a gold best time.
    /// </summary>
    public bool IsTrackAllGold () {
        SeasonData seasonData = GetSelectedSeasonData();
        SeasonStatic season = GameData.GetCurrentSeasonStatic();
        bool allGold = seasonData.stageData.TrueForAll(stage => season.GetMedalColor(seasonData.stageData.IndexOf(stage), stage.bestTime) == 3);
        return Report(allGold, ref seasonData.allGoldRewarded);
    }

    /// <summary>
    /// A podium place once the player has run the cup's three heats.
    /// </summary>
    public bool IsNewChampionBonusReward () {
        TrackHeatData heatData = GameData.currentTrackHeatData;
        heatData.SortingListByRankingOrder(3);
        TrackHeatRecord player = heatData.GetPlayerRecord();
        return Report(player.times.Count >= 3 && player.rankNum <= 3, ref heatData.rewarded);
    }

    bool Report (bool isDue, ref bool reported) {
        if(reported || !isDue) return false;
        reported = true;
        SaveUserData();
        return true;
    }
}
