using UnityEngine;

/// <summary>
/// A dialog after a run. Closing it removes it and sends "NEXT" to the run's FSM.
/// </summary>
public class DCDialog : MonoBehaviour {
    public void Close () {
        Destroy(gameObject);
        SubGameControl.Instance.fsm.SendEvent("NEXT");
    }
}
