using UnityEngine;

/// <summary>
/// While tracking, takes the target's angle each frame.
/// </summary>
public class FollowCam : MonoBehaviour {
    public Transform angleTarget;
    public bool isTacking;

    void Update () {
        if(isTacking && angleTarget != null) {
            transform.localEulerAngles = angleTarget.localEulerAngles;
        }
    }
}
