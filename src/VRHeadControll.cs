/*
 * Turns head roll into steering input: each running frame it reads the object's local z rotation,
 * picks a direction once the roll passes 15 degrees either way, and moves the shared horizontal
 * axis toward that side, or back toward zero, at a tunable rate. It also fades a control sound in
 * quickly and out slowly while steering, pitched by the path mover's acceleration.
 */
using UnityEngine;

public class VRHeadControll : MonoBehaviour
{

    //시선 감시
    Transform tf;

    public AudioSource controlSound;
    public float controlMaxVolume;
    public AnimationCurve controlPitch;
    [HideInInspector]
    int dir;
    [HideInInspector]
    float headAngle;

    float vol;
    float volLerp;
    [Range(1f, 10f)]
    public float controlAxisSpeed = 1f;

    void Start()
    {
        tf = GetComponent<Transform>(); // this object transform.   GetComponent는 Start에서 해주기.
    }

    void OnEnable()
    {
        controlSound.volume = 0;
        dir = 0;
        vol = volLerp = 0f;
    }

    void Update()
    {
        // Outside the state machine's run state nothing here updates, so the shared axes keep
        // their last values.
        if (!SubGameControl.Instance.fsm.ActiveStateName.Equals("run"))
        {
            return;
        }

        HeadControl();

        if (dir == 0 )
        {
			GameData.controlAxis = 0;
            if (GameData.horAxis != 0)
            {
                // With no direction the axis eases back toward zero; if a step crosses zero the
                // sign check snaps it to exactly zero, e.g. 0.01 minus a 0.05 step gives -0.04,
                // which becomes 0.
                bool wasPositive = GameData.horAxis > 0;
                GameData.horAxis += Time.deltaTime * controlAxisSpeed * (GameData.horAxis < 0 ? 1 : -1);
                GameData.horAxis = wasPositive != (GameData.horAxis > 0) ? 0 : GameData.horAxis;
            }
        }
        else if( dir == -1 )
		{
			GameData.controlAxis = -1;
			GameData.horAxis = Mathf.Max( -1 , GameData.horAxis - Time.deltaTime * controlAxisSpeed );
        }
		else if( dir == 1 )
		{
			GameData.controlAxis = 1;
			GameData.horAxis = Mathf.Min( 1 , GameData.horAxis + Time.deltaTime * controlAxisSpeed );
        }

        if (dir == 0)
        {
            vol = 0;
        }
        else
        {
            vol = controlMaxVolume;
        }

        // The lerp factor is 20·dt when rising and 5·dt when falling, so the sound fades in about
        // four times faster than it fades out.
        volLerp = Mathf.Lerp(volLerp, vol, volLerp < vol ? Time.deltaTime * 20f : Time.deltaTime * 5f);
        if (null != SettingData.Instance && SettingData.Instance.effectVolume > 0f)
        {
            controlSound.volume = volLerp;
            controlSound.pitch = null != PathMoveControl.Instance ?
                controlPitch.Evaluate(PathMoveControl.Instance.acceleration) : 1f;
        }
    }

    void HeadControl()
    {
        // Euler angles come back in 0..360, so a slight tilt of 350 maps to -10 and the ±15 test
        // treats both sides alike; positive roll past 15 steers left (-1), negative steers right
        // (+1).
        headAngle = GetAngle(tf.localEulerAngles.z);

        if (headAngle > 15)
        {
            dir = -1;
        }
        else if (headAngle < -15)
        {
            dir = 1;
        }
        else
        {
            dir =  0;
        }
    }

    /// <summary>
    /// 각도를 (-180~180) 범위로 반환한다.
    /// </summary>
    float GetAngle(float angle)
    {
        if (angle > 180f)
        {
            return angle - 360f;
        }
        else if (angle < -180f)
        {
            return angle + 360f;
        }
        else
        {
            return angle;
        }
    }
}
