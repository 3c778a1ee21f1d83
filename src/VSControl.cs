using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A VS race: the rivals, their finishes, and the player's place.
/// </summary>
public class VSControl : MonoBehaviour {
    public static VSControl Instance = null;

    /// <summary>
    /// The scene's rivals; the first GameData.currentVSPlayerCount of them race.
    /// </summary>
    public VSPlayerManager[] players;
    /// <summary>
    /// 1 + the rivals ahead.
    /// </summary>
    public int playerRank = 1;
    /// <summary>
    /// Finish records by id, the player's at 4, and the ids in finishing order.
    /// </summary>
    public float[] records = new float[5];
    public List<int> finishOrder = new List<int>();

    void Awake () {
        Instance = this;
    }

    IEnumerable<VSPlayerManager> Rivals { get { return players.Take(GameData.currentVSPlayerCount); } }

    /// <summary>
    /// Turns on the racing rivals, each with the rider of its GameData slot.
    /// </summary>
    public void SettingVSPlayer () {
        finishOrder.Clear();
        for(int i = 0; i < players.Length; i++) {
            players[i].vsID = i;
            players[i].gameObject.SetActive(i < GameData.currentVSPlayerCount);
            if(i < GameData.currentVSPlayerCount) {
                GameObject rider = (GameObject)Instantiate(GameData.GetEquippedItemStaticOf(i, DCItemType.Player).playablePrefab);
                rider.transform.SetParent(players[i].transform);
            }
        }
    }

    public void GameIntro () {
        foreach(VSPlayerManager rival in Rivals) rival.SetStart(TrackSpecControl.Instance.trackStartPtg);
    }

    public void GameReady () {
        foreach(VSPlayerManager rival in Rivals) rival.SetStart(TrackSpecControl.Instance.trackReadyPtg);
    }

    public void GameGo () {
        foreach(VSPlayerManager rival in Rivals) rival.isRacing = true;
    }

    public void GameGoal (int vsID, float record) {
        records[vsID] = record;
        finishOrder.Add(vsID);
    }

    /// <summary>
    /// The rival just ahead of the player, else null.
    /// </summary>
    public VSPlayerManager GetHighRanker () {
        return Rivals.Where(IsAhead).OrderBy(rival => rival.percentage).FirstOrDefault();
    }

    /// <summary>
    /// The rival just behind the player, else null.
    /// </summary>
    public VSPlayerManager GetLowRanker () {
        return Rivals.Where(rival => !IsAhead(rival)).OrderByDescending(rival => rival.percentage).FirstOrDefault();
    }

    void Update () {
        playerRank = 1 + Rivals.Count(IsAhead);
    }

    /// <summary>
    /// A rival that finished before the player, or one further down the track while both race.
    /// </summary>
    bool IsAhead (VSPlayerManager rival) {
        int mine = finishOrder.IndexOf(4);
        int theirs = finishOrder.IndexOf(rival.vsID);
        if(theirs >= 0) return mine < 0 || theirs < mine;
        return mine < 0 && rival.percentage > PathMoveControl.Instance.percentage;
    }
}
