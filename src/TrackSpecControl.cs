/*
 * Holds the track's fixed path percentages and phase gates, and places riders. Each standby or end
 * method parents a rider to an anchor at its origin and restarts a named animation state from its
 * beginning. The event-camera methods turn on the camera at one index and turn off all others.
 */
using UnityEngine;

/// <summary>
/// The track's percentages and phase gates, the riders' standby and end places, the podium and
/// the track's event cameras.
/// </summary>
public class TrackSpecControl : MonoBehaviour {
    public static TrackSpecControl Instance = null;

    /// <summary>
    /// These are fractions of the path, from 0 at its start to 1 at its end, as
    /// PathMoveControl.PointAt reads them.
    /// </summary>
    public float trackStartPtg = 0f;
    public float trackStartLugePtg = 0.02f;
    public float trackReadyPtg = 0.01f;
    public float trackOnPtg = 0.06f;
    public float trackEndPtg = 0.95f;
    public float trackEndCamPtg = 0.97f;
    /// <summary>
    /// The phase gates' percentages, one per corner ratio.
    /// </summary>
    public float[] phasePtg = { 0.25f, 0.5f, 0.75f };
    public Transform standbyAnchor;
    public Transform endAnchor;
    public GameObject podium;
    /// <summary>
    /// The title, intro and end cameras.
    /// </summary>
    public GameObject[] eventCams;

    void Awake () {
        Instance = this;
    }

    /// <summary>
    /// Both bobsleigh riders go to the same anchor and differ only in their animation state.
    /// </summary>
    public void BobsleighStandbyPlayer (GameObject player, GameObject subPlayer) {
        Pose(player, standbyAnchor, "b-standby-1");
        Pose(subPlayer, standbyAnchor, "b-standby-2");
    }

    public void SkeletonStandbyPlayer (GameObject player) {
        Pose(player, standbyAnchor, "s-standby");
    }

    public void BobsleighEndPlayer (GameObject player, GameObject subPlayer, bool isWin) {
        Pose(player, endAnchor, isWin ? "b-win-1" : "b-lose-1");
        Pose(subPlayer, endAnchor, isWin ? "b-win-2" : "b-lose-2");
    }

    public void LugeEndPlayer (GameObject player, bool isWin) {
        Pose(player, endAnchor, isWin ? "l-win" : "l-lose");
    }

    public void SkeletonEndPlayer (GameObject player, bool isWin) {
        Pose(player, endAnchor, isWin ? "s-win" : "s-lose");
    }

    public void PodiumTurn (bool onOff) {
        podium.SetActive(onOff);
    }

    public void CamTitle () {
        ShowEventCam(0);
    }

    public void CamIntro () {
        ShowEventCam(1);
    }

    public void CamEnd () {
        ShowEventCam(2);
    }

    public void CloseCamEvent () {
        ShowEventCam(-1);
    }

    /// <summary>
    /// An index outside the array, such as the -1 that CloseCamEvent passes, matches no camera, so
    /// every camera is turned off.
    /// </summary>
    void ShowEventCam (int index) {
        for(int i = 0; i < eventCams.Length; i++) {
            eventCams[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// localPosition is zeroed after parenting so that the rider sits on the anchor. Playing layer
    /// 0 at normalized time 0 restarts the state even if it is already playing.
    /// </summary>
    void Pose (GameObject rider, Transform anchor, string pose) {
        rider.transform.SetParent(anchor);
        rider.transform.localPosition = Vector3.zero;
        rider.GetComponent<Animator>().Play(pose, 0, 0f);
    }
}
