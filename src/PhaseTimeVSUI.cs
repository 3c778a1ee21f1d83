using UnityEngine.UI;

/// <summary>
/// The VS split popup: the split against the rival ahead, and the player's place.
/// </summary>
public class PhaseTimeVSUI : PhaseTimeUI {
    public Text rankText;

    public override void Init (int result, float time, float diff) {
        base.Init(result, time, diff);
        rankText.text = VSControl.Instance.playerRank + "/" + (GameData.currentVSPlayerCount + 1);
    }
}
