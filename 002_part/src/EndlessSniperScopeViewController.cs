using UnityEngine;

public class EndlessSniperScopeViewController : MonoBehaviour {

    public GameObject[] guns;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only the gun whose object name matches weaponName stays active. With no match, all guns are
    /// hidden.
    /// </summary>
    public void activeGun(string weaponName)
    {
        foreach (GameObject go in guns)
        {
            if (go.name == weaponName)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
    }
}
