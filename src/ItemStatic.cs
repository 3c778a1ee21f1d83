using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One row of the item table: the riders, the sleds and the uniforms.
/// </summary>
[Serializable]
public class ItemStatic {
    public static List<ItemStatic> list = new List<ItemStatic>();
    /// <summary>
    /// Uniforms in unlock order; index 0 stands for none.
    /// </summary>
    public static List<ItemStatic> listUniform = new List<ItemStatic>();
    static readonly Sprite blankSprite = new Sprite();

    public int itemId;
    public string itemName;
    public DCItemType itemType;
    public float startSpeedValue;
    public int unlockLevel;
    public string prefabName;

    public GameObject playablePrefab { get { return PrefabProvider.Instance.GetPrefabObject(prefabName); } }
    /// <summary>
    /// A blank placeholder: the showcase art is not part of this build.
    /// </summary>
    public Sprite showcaseSprite { get { return blankSprite; } }

    /// <summary>
    /// The item of the type among the equipped item ids.
    /// </summary>
    public static ItemStatic FindEquipped (IEnumerable<int> itemIds, DCItemType type) {
        return list.FirstOrDefault(item => item.itemType == type && itemIds.Contains(item.itemId));
    }
}
