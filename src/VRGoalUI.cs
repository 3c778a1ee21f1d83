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

        // Hundredths of the time, rounded with the whole seconds: 12.345 shows "12.35sec" (or .34),
        // 12.999 "13.00sec".
        float time = Mathf.RoundToInt(GameData.GetGameRecord() * 100) / 100f;
        int splitNum = Mathf.RoundToInt((time - (int)time) * 100);

        timeNumText.text = string.Format("{0}<size=60>.{1:00}sec</size>", (int)time, splitNum);
    }
}
