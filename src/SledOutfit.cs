using UnityEngine;

/// <summary>
/// The sled of the mode: seats the riders and shows the braking particles.
/// </summary>
public class SledOutfit : MonoBehaviour {
    public static SledOutfit Instance = null;

    /// <summary>
    /// The riders' seats, front first.
    /// </summary>
    public Transform[] seats;
    public GameObject breakPtc;

    void Awake () {
        Instance = this;
    }

    public void SetPlayerAndReady (GameObject[] players) {
        for(int i = 0; i < players.Length; i++) {
            players[i].transform.SetParent(seats[i]);
            players[i].transform.localPosition = Vector3.zero;
        }
    }

    public void PopBreakPtc () {
        breakPtc.SetActive(false);
        breakPtc.SetActive(true);
    }
}
