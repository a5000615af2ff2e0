using UnityEngine;

/// <summary>
/// The endless scene's controller, found by the name "EndlessSniperController": the wave and warning
/// texts, the share of the player's HP lost, and the fail effect and in-game UI at the end of a run.
/// </summary>
public class EndlessSniperController : MonoBehaviour {

    public EndlessSniperUIManager endlessSniperUIManager;

    public UILabel waveLabel;

    public UILabel warningLabel;

    public GameObject failEffect;

    public GameObject inGameUI;

    public float maxHP = 100;

    public float hp = 100;

    public void OnUpdateWave(int wave) {
        waveLabel.text = "wave " + wave;
    }

    public void showWarningWord(string word) {
        warningLabel.text = word;
        warningLabel.gameObject.SetActive(true);
    }

    public float getDamageReceiveRate() {
        return (maxHP - hp) / maxHP;
    }

    public void ShowFailEffect() {
        failEffect.SetActive(true);
    }

    public void OnGameExit() {
        inGameUI.SetActive(false);
    }
}
