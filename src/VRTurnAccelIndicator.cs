/*
 * Shows a turn hint while the destination point is positive: the indicator jitters with noise, its
 * effect shrinks from 1.5 times toward normal size as destinationPoint nears 1, and it is mirrored
 * for left turns. A circular gauge fills at five units per second while the steering axis points
 * the hinted way and resets otherwise. The anchor is shown on entry, recording the entry time, and
 * hidden once destinationPoint goes negative.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 방향전환 힌트 표시를 관리한다.
 */
public class VRTurnAccelIndicator : TurnAccelIndicator
{
    public SpriteCircleGauge circleGauge;

    public float noiseAnimScale = .75f;

    void Update()
    {
        // A destinationPoint of exactly zero matches neither branch and leaves the indicator as it
        // was.
        if (GameData.destinationPoint > 0)
        {
            // 이동.

            trans.localPosition = NoiseAnim.GetNoiseAnimScaled(noiseAnimScale, noiseAnimScale, 0f);

            actionFxTrans.localScale = Vector3.Lerp(Vector3.one * 1.5f, Vector3.one, GameData.destinationPoint);

            if (GameData.trackState == 1)
            {
                // 이경우 오른쪽으로 튼다.
                trans.localScale = Vector3.one;
                if (GameData.controlAxis > 0)
                {
                    circleGauge.fillAmt += Time.deltaTime * 5f;
                }
                else
                {
                    circleGauge.fillAmt = 0;
                }
            }
            else
            {
                // 왼쪽으로 튼다.
                trans.localScale = new Vector3(-1, 1, 1);
                if (GameData.controlAxis < 0)
                {
                    circleGauge.fillAmt += Time.deltaTime * 5f;
                }
                else
                {
                    circleGauge.fillAmt = 0;
                }
            }


            if (!anchor.activeSelf)
            {
                areaEnterTime = Time.time;

                anchor.SetActive(true);
            }
        }

        else if (GameData.destinationPoint < 0)
        {
            if (anchor.activeSelf)
            {
                anchor.SetActive(false);

                areaEnterTime = 0;
            }

        }
    }
}
