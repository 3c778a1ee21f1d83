/*
 * While enabled, ramps an acceleration value from zero to one over two seconds and feeds it to the
 * sub-game's push every frame.
 */
using UnityEngine;

public class VRAutoPush : MonoBehaviour
{
    private float accPercent = 0;

    public float autoStepTime = 0.333f;

    private void OnEnable()
    {
        accPercent = 0;
    }

    // Update is called once per frame
    void Update()
    {
        accPercent = Mathf.Clamp(accPercent + Time.deltaTime * 0.5f, 0, 1);
        SubGameControl.Instance.PushHotSetAcc(accPercent);
    }
}
