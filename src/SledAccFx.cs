using UnityEngine;

/// <summary>
/// The sled's burst when a curve acceleration succeeds.
/// </summary>
public class SledAccFx : MonoBehaviour {
    public static SledAccFx Instance = null;

    public GameObject fx;

    void Awake () {
        Instance = this;
    }

    public void PopFx () {
        fx.SetActive(false);
        fx.SetActive(true);
    }
}
