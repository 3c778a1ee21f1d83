using UnityEngine;

/// <summary>
/// The curve hint: trans moves the hint, actionFxTrans is the effect it pops on success, anchor
/// shows it while in a curve zone since areaEnterTime.
/// </summary>
public class TurnAccelIndicator : MonoBehaviour {
    public static TurnAccelIndicator Instance = null;

    public Transform trans;
    public Transform actionFxTrans;
    public GameObject anchor;
    public float areaEnterTime;

    void Awake () {
        Instance = this;
    }

    public void PopFx () {
        actionFxTrans.gameObject.SetActive(false);
        actionFxTrans.gameObject.SetActive(true);
    }
}
