/*
 * Shows the control tip tab matching the steering axis, switching only when the axis changes: tab
 * 0 for right (+1), tab 1 for left (-1), none when centred, while its anchor drifts with noise.
 */
using UnityEngine;

/*
 * 컨트롤 방법을 보여준다.
 */
public class VrControlTipUI : MonoBehaviour
{
    public DCTab tipTab;

    int oldState;

    public Transform noiseMoveAnchor;
    public float noiseAnimScale = .75f;

    void OnEnable()
    {
        // Starting from centred with no tab lets the first non-zero axis trigger a switch.
        oldState = 0;
        tipTab.TabSelect(-1); // null
    }


    void Update()
    {

        noiseMoveAnchor.localPosition = NoiseAnim.GetNoiseAnimScaled(noiseAnimScale, noiseAnimScale, 0f);

        if( oldState != GameData.controlAxis )
        {
            oldState = GameData.controlAxis;
            switch( oldState )
            {
                case 0:
                    tipTab.TabSelect(-1);
                    break;
                case -1:
                    tipTab.TabSelect(1);
                    break;
                case 1:
                    tipTab.TabSelect(0);
                    break;
            }
        }
    }
}
