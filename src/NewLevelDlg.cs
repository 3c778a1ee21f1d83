/*
 * Init shows the given level number as plain text in levelText.
 */
using UnityEngine.UI;

public class NewLevelDlg : DCDialog {
    public Text levelText;

    public void Init (int level) {
        levelText.text = level.ToString();
    }
}
