using UnityEngine;

/// <summary>
/// A VS rival: races along the track's path at its own speed, records the time at each phase gate
/// and reports its goal at the track's end percentage.
/// </summary>
public class VSPlayerManager : MonoBehaviour {
    public int vsID;
    public float speed = 10f;
    public float percentage;
    /// <summary>
    /// The time at each phase gate, 0 until passed.
    /// </summary>
    public float[] phaseTime = new float[0];
    public bool isRacing;

    public void SetStart (float ptg) {
        isRacing = false;
        percentage = ptg;
        phaseTime = new float[TrackSpecControl.Instance.phasePtg.Length];
        transform.position = PathMoveControl.Instance.PointAt(ptg);
    }

    void Update () {
        if(!isRacing) return;
        percentage += speed * Time.deltaTime / PathMoveControl.Instance.Length;
        transform.position = PathMoveControl.Instance.PointAt(percentage);

        float[] gates = TrackSpecControl.Instance.phasePtg;
        for(int i = 0; i < gates.Length; i++) {
            if(phaseTime[i] == 0f && percentage >= gates[i]) phaseTime[i] = Time.time - GameData.startTime;
        }
        if(percentage >= TrackSpecControl.Instance.trackEndPtg) {
            isRacing = false;
            SubGameControl.Instance.VSPlayerGameGoal(vsID);
        }
    }
}
