using UnityEngine.UI;

/// <summary>
/// A new record (a time, or a bonus run's coins) beside the old one.
/// </summary>
public class NewRecordDlg : DCDialog {
    public Text recordText;
    public Text oldRecordText;

    public void Init (float record, float oldRecord) {
        recordText.text = record.ToString("0.##");
        oldRecordText.text = oldRecord.ToString("0.##");
    }
}
