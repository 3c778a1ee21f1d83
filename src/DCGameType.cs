/// <summary>
/// The run's game type in GameData; SelectInMenu maps Replay and VR runs to Single.
/// </summary>
public enum DCGameType {
    Single,
    VS,
    ChampionCup,
    Bonus
}
