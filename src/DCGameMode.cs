/// <summary>
/// The sled discipline of a run, parsed case-insensitively from Program's second argument.
/// </summary>
public enum DCGameMode {
    Bobsleigh,
    Luge,
    Skeleton
}
