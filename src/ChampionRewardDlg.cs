/// <summary>
/// The champion cup's podium reward: the rank, and the bucks for it.
/// </summary>
public class ChampionRewardDlg : BucksRewardDlg {
    /// <summary>
    /// Bucks for first, second and third place.
    /// </summary>
    public int[] rankBucks = { 300, 200, 100 };

    public void Init (int rank) {
        Init(rank + " " + Localization.Get("championReward"), rankBucks[rank - 1], 0);
    }
}
