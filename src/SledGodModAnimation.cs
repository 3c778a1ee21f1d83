using UnityEngine;

/// <summary>
/// The blink after a block hit: the sled's model turns off and on for blinkTime seconds.
/// </summary>
public class SledGodModAnimation : MonoBehaviour {
    public GameObject model;
    public float blinkTime = 1f;
    float blinkEnd;

    public void Init () {
        blinkEnd = 0f;
        model.SetActive(true);
    }

    public void StartAnim () {
        blinkEnd = Time.time + blinkTime;
    }

    void Update () {
        if(blinkEnd == 0f) return;
        bool isOver = Time.time >= blinkEnd;
        model.SetActive(isOver || (int)(Time.time * 10f) % 2 == 0);
        if(isOver) blinkEnd = 0f;
    }
}
