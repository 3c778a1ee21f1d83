/*
 * Init puts the item name in nameText and keeps the given sprite in showcaseSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class DlgUnlock : DCDialog {
    public Text nameText;
    public Sprite showcaseSprite;

    public void Init (string itemName, Sprite sprite) {
        nameText.text = itemName;
        showcaseSprite = sprite;
    }
}
