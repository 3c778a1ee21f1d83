using UnityEngine;

/// <summary>
/// Sits on the first scene; the run scenes refresh their data only once it has woken.
/// </summary>
public class StartFlag : MonoBehaviour {
    public static bool isStart = false;

    void Awake () {
        isStart = true;
    }
}
