using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VR Goal UI 화면에서 표시해야 할 정보를 처리한다.
/// </summary>
public class VrTrackNameUI : MonoBehaviour
{
    public Text trackNameText;

    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        trackNameText.text = Localization.Get(GameData.GetCurrentSeasonStatic().fieldName);
    }
}
