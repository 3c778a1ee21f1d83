/// <summary>
/// The rider, and one sled type per game mode under the mode's own name.
/// </summary>
public enum DCItemType {
    Player,
    Bobsleigh,
    Luge,
    Skeleton
}
