using UnityEngine;

/// <summary>
/// The luge: the rider waits seated, holding the start handles until the push.
/// </summary>
public class LugeOutfit : SledOutfit {
    public GameObject stand;

    public void SetPlayerAndStandby (GameObject[] players) {
        SetPlayerAndReady(players);
        stand.SetActive(true);
        players[0].GetComponent<Animator>().Play("l-standby", 0, 0f);
    }

    public void ReleaseStand () {
        stand.SetActive(false);
    }
}
