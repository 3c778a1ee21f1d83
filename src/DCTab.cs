using UnityEngine;

/// <summary>
/// Shows one of its tabs; -1 shows none.
/// </summary>
public class DCTab : MonoBehaviour {
    public GameObject[] tabs;
    public int selectedTab = -1;

    public void TabSelect (int index) {
        selectedTab = index;
        for(int i = 0; i < tabs.Length; i++) {
            tabs[i].SetActive(i == index);
        }
    }
}
