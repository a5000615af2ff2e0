using UnityEngine;

/// <summary>
/// The main menu, which holds the panels it opens.
/// </summary>
public class GameEntry : MonoBehaviour {

    public GameObject weaponManager;

    public void OnWeaponManager() {
        weaponManager.SetActive(true);
    }
}
