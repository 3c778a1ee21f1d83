using UnityEngine;

/// <summary>
/// The sled camera and its points: 1 ready, 2 start, 3 and up the run views, 8 the goal.
/// </summary>
public class CamControl : MonoBehaviour {
    public static CamControl Instance = null;

    public Transform[] camPoints;
    public Transform cam;
    public Transform[] trees;
    public int currentPoint;

    void Awake () {
        Instance = this;
    }

    public void SetCamPoint (int index) {
        currentPoint = index;
        cam.position = camPoints[index].position;
    }

    public void AnimTo (int index, float time) {
        currentPoint = index;
        iTween.MoveTo(cam.gameObject, iTween.Hash("position", camPoints[index].position, "time", time, "easeType", iTween.EaseType.easeInOutSine));
    }

    public void CamSubAnimationPlay (int index, string anim, bool loop) {
        camPoints[index].GetComponent<Animator>().Play(anim, 0, 0f);
    }

    /// <summary>
    /// Turns each tree about Y to face the camera.
    /// </summary>
    public void TreeToCam () {
        foreach(Transform tree in trees) {
            Vector3 toCam = cam.position - tree.position;
            tree.localEulerAngles = new Vector3(0f, Mathf.Atan2(toCam.x, toCam.z) * Mathf.Rad2Deg, 0f);
        }
    }

    public void CamEnable () {
        cam.gameObject.SetActive(true);
    }

    public void CamDisable () {
        cam.gameObject.SetActive(false);
    }
}
