using System;
using System.Collections.Generic;

/// <summary>
/// The user's saved data: experience, bucks, equipment, unlocked items and one SeasonData per track.
/// </summary>
[Serializable]
public class UserData {
    public int exp;
    public int bucks;
    /// <summary>
    /// The level last announced by a new-level dialog.
    /// </summary>
    public int shownLevel = 1;
    public List<int> equippedItems = new List<int>();
    public List<int> unlockedItems = new List<int>();
    public List<SeasonData> seasonData = new List<SeasonData>();

    /// <summary>
    /// One level for every 500 experience.
    /// </summary>
    public int Level { get { return 1 + exp / 500; } }

    public void AddCost (int cost) {
        bucks += cost;
    }

    public ItemStatic GetEquippedItemStaticOf (DCItemType type) {
        return ItemStatic.FindEquipped(equippedItems, type);
    }

    /// <summary>
    /// The equipped sled of the mode: the item type named as the mode.
    /// </summary>
    public ItemStatic GetEquipmentOfGameMode (DCGameMode mode) {
        return GetEquippedItemStaticOf((DCItemType)Enum.Parse(typeof(DCItemType), mode.ToString()));
    }
}
