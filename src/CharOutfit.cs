using UnityEngine;

/// <summary>
/// On the rider prefab: its outfit variants, its VR camera mount, its hands' goal and its face.
/// </summary>
public class CharOutfit : MonoBehaviour {
    /// <summary>
    /// 0 plain, 1 bobsleigh, 2 luge, 3 skeleton, 4 VR.
    /// </summary>
    public GameObject[] outfits;
    public Transform vrCamMountAnchor;
    public Transform ikGoal;
    public string faceAnim;

    public void UpdateOutfit (int index) {
        for(int i = 0; i < outfits.Length; i++) {
            outfits[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// The hands reach for the sled's seat.
    /// </summary>
    public Transform GetIKGoal (int seat) {
        ikGoal = SledOutfit.Instance.seats[seat];
        return ikGoal;
    }

    public void FaceAnim (string anim) {
        faceAnim = anim;
    }
}
