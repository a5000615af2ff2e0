using UnityEngine;

/// <summary>
/// A weapon's stars: one per level it can reach, the reached ones lit and the others greyed.
/// </summary>
public class UIWeaponStarController : MonoBehaviour {

    public UISprite[] stars;

    public void setStar(int max, int level) {
        for (int i = 0; i < stars.Length; i++) {
            stars[i].gameObject.SetActive(i < max);
            stars[i].color = i < level ? Color.white : new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
    }
}
