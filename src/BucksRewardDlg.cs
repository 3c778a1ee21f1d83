using UnityEngine.UI;

/// <summary>
/// A reward: shows it, and pays the bucks and experience to the user.
/// </summary>
public class BucksRewardDlg : DCDialog {
    public Text titleText;
    public Text bucksText;
    public Text expText;

    public void Init (string title, int bucks, int exp) {
        titleText.text = title;
        bucksText.text = bucks.ToString();
        expText.text = exp.ToString();

        UserData userData = DataClass.Instance.userData;
        userData.AddCost(bucks);
        userData.exp += exp;
        DataClass.Instance.SaveUserData();
    }
}
