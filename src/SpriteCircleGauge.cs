using UnityEngine;

/// <summary>
/// A round gauge; fillAmt is how full it is.
/// </summary>
public class SpriteCircleGauge : MonoBehaviour {
    public float fillAmt;
}
