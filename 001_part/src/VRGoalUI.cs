using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VR Goal UI 화면에서 표시해야 할 정보를 처리한다.
/// </summary>
public class VRGoalUI : MonoBehaviour
{
    public Text trackNameText;//기록 타이틀UI
    public Text timeNumText;//기록 UI;

    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        trackNameText.text = Localization.Get(GameData.GetCurrentSeasonStatic().fieldName);

        float time = GameData.GetGameRecord();
        // Hundredths of the time. Example: 12.345 gives 34 or 35 after rounding, shown as
        // "12.35sec"; 12.999 rounds to 100.
        int splitNum = Mathf.RoundToInt((time - (int)time) * 100);

        timeNumText.text = string.Format("{0}<size=60>.{1:00}sec</size>", (int)time, splitNum);
    }
}
