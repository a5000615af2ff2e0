/*
 * Fills one reward row with a wave number, the cash and gold of a Resource, and an experience
 * value, each shown as plain text.
 */
using UnityEngine;

public class EndlessSniperMissionWaveRewardViewController : MonoBehaviour {

    public UILabel waveLabel;
    public UILabel cashLabel;
    public UILabel goldLabel;
    public UILabel expLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void updateData(int wave, Resource resource, int exp) {
        waveLabel.text = wave.ToString();
        cashLabel.text = resource.cash.ToString();
        goldLabel.text = resource.gold.ToString();
        expLabel.text = exp.ToString();
    }
}
