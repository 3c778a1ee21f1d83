using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The split popup: the time at the gate and the signed difference, coloured by the result.
/// </summary>
public class PhaseTimeUI : MonoBehaviour {
    public Text timeText;
    public Text diffText;
    /// <summary>
    /// 0 slower, 1 faster than the last run or the target, 2 the best.
    /// </summary>
    public Color[] resultColors = { Color.red, Color.green, Color.blue };

    public virtual void Init (int result, float time, float diff) {
        timeText.text = time.ToString("0.00");
        diffText.text = diff.ToString("+0.00;-0.00;0.00");
        diffText.color = resultColors[result];
    }
}
