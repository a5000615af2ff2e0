using UnityEngine;

/// <summary>
/// The endless scene's labels: zombies left in the wave and the best wave reached with its reward.
/// </summary>
public class EndlessSniperUIManager : MonoBehaviour {

    public UILabel killNumLabel;

    public UILabel bestWaveLabel;

    public UILabel bestWaveRewardLabel;

    public void ShowBestWave(int wave, Resource resource, int exp) {
        bestWaveLabel.text = wave.ToString();
        bestWaveRewardLabel.text = string.Format("Gold: {0}, Cash: {1}, Exp: {2}", resource.gold, resource.cash, exp);
    }

    public void OnUpdateKillNum(int left, int sum) {
        OnUpdateKillNumWithNoAnim(left, sum);
    }

    public void OnUpdateKillNumWithNoAnim(int left, int sum) {
        killNumLabel.text = left + "/" + sum;
    }
}
