/*
 * Drives the endless-sniper mission screen. The player picks one of two weapons, "Sniper" or
 * "SVD", and the choice is stored as endlessSniperWeaponIndex on the shared player configuration.
 * updateData then redraws the whole panel from that configuration. Player level 4 gates selection,
 * starting, and the visibility of the start button and wave labels. updateData also previews the
 * next three 5-wave milestones using EndlessSniperSFSM's static reward formulas. OnStart loads
 * "endless_sniper" only once a weapon is chosen; otherwise it flashes a helper for three seconds.
 */
using UnityEngine;
using System.Collections;

public class EndlessSniperMissionViewController : MonoBehaviour {

    public GameEntry gameEntry;

    public UISprite sniperBg;
    public UISprite sniperSprite;

    public UISprite svdBg;
    public UISprite svdSprite;

    public UILabel maxEndlessSniperWaveLabel;

    public UILabel waveNameLabel;


    public UILabel unlockLabel;

    public GameObject helper;


    public EndlessSniperMissionWaveRewardViewController[] rewards;

    public GameObject startBtn;

    public UIWeaponStarController ws1;

    public UIWeaponStarController ws2;

    public UISprite leftWeaponInfoSprite;

    public UISprite rightWeaponInfoSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Ignored unless Sniper is owned and the player is level 4 or higher. Index 1 means Sniper,
    /// and the panel is redrawn to show the highlight.
    /// </summary>
    public void OnSelectSniper() {
        if (GameSetting.GetInstance().weaponWithName("Sniper").hasWeapon() && GameSetting.GetInstance().playerConfiguration.GetLevel() >= 4)
        {
            GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex = 1;
            updateData();
        }
    }

    /// <summary>
    /// Same gate as OnSelectSniper. Index 2 means SVD.
    /// </summary>
    public void OnSelectSVD()
    {
        if (GameSetting.GetInstance().weaponWithName("SVD").hasWeapon() && GameSetting.GetInstance().playerConfiguration.GetLevel() >= 4)
        {
            GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex = 2;
            updateData();
        }
    }

    /// <summary>
    /// Start and Update are empty, so this class refreshes only when updateData is called. It must
    /// be called again after the level, owned weapons or selection change.
    /// </summary>
    public void updateData() {

        if (GameSetting.GetInstance().playerConfiguration.GetLevel() >= 4) {
            waveNameLabel.gameObject.SetActive(true);
            maxEndlessSniperWaveLabel.gameObject.SetActive(true);
            unlockLabel.gameObject.SetActive(false);
            startBtn.SetActive(true);
        }
        else
        {
            startBtn.SetActive(false);
            waveNameLabel.gameObject.SetActive(false);
            maxEndlessSniperWaveLabel.gameObject.SetActive(false);
            unlockLabel.gameObject.SetActive(true);
        }
           

        // Index 0 means nothing chosen, so neither highlight shows. Any value outside 0-2 leaves
        // both highlights as they were.
        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 0) {
            sniperBg.gameObject.SetActive(false);
            svdBg.gameObject.SetActive(false);
        }

        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 1) {
            sniperBg.gameObject.SetActive(true);
            svdBg.gameObject.SetActive(false);
        }

        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 2) {
            sniperBg.gameObject.SetActive(false);
            svdBg.gameObject.SetActive(true);
        }

        // An owned weapon is drawn in full colour with its stars and an upgrade icon. At top level
        // the icon is hidden.
        if (GameSetting.GetInstance().weaponWithName("Sniper").hasWeapon()) {
            sniperSprite.color = Color.white;
            ws1.gameObject.SetActive(true);
            leftWeaponInfoSprite.spriteName = "endlessUpgrade";
            if (GameSetting.GetInstance().weaponWithName("Sniper").isTopLevel)
            {
                leftWeaponInfoSprite.gameObject.SetActive(false);
            }
            
        }else {
            // An unowned weapon is drawn half-transparent grey, its stars are hidden and a lock
            // icon is shown.
            sniperSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            ws1.gameObject.SetActive(false);
            leftWeaponInfoSprite.spriteName = "endlessLock";
            leftWeaponInfoSprite.gameObject.SetActive(true);
        }

        if (GameSetting.GetInstance().weaponWithName("SVD").hasWeapon()) {
            svdSprite.color = Color.white;
            ws2.gameObject.SetActive(true);
            rightWeaponInfoSprite.spriteName = "endlessUpgrade";
            if (GameSetting.GetInstance().weaponWithName("SVD").isTopLevel)
            {
                rightWeaponInfoSprite.gameObject.SetActive(false);
            }
          
        }else {
            svdSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            ws2.gameObject.SetActive(false);
            rightWeaponInfoSprite.spriteName = "endlessLock";
            rightWeaponInfoSprite.gameObject.SetActive(true);
        }

        // With neither weapon owned, the start button is hidden even when the level check above
        // showed it.
        if (!GameSetting.GetInstance().weaponWithName("Sniper").hasWeapon()&&!GameSetting.GetInstance().weaponWithName("SVD").hasWeapon()) {
            startBtn.SetActive(false);
        }

        int wave = GameSetting.GetInstance().playerConfiguration.maxEndlessSniperWave;
        maxEndlessSniperWaveLabel.text = wave.ToString();

        // Rounds up to the next multiple of 5 strictly above the best wave. Best 12 gives 15, best
        // 15 gives 20, best 0 gives 5. The three rows then show 15, 20, 25 for a best of 12;
        // rewards needs at least three entries.
        int nextRewardWave = (wave/5 + 1)*5;

        for (int i = 0; i < 3; i ++ ) {
            rewards[i].updateData((nextRewardWave+i*5), EndlessSniperSFSM.fWaveResource(nextRewardWave + i * 5), EndlessSniperSFSM.fWaveExp(nextRewardWave + i * 5));
        }

        ws1.setStar(GameSetting.GetInstance().weaponWithName("Sniper").maxLevel, GameSetting.GetInstance().weaponWithName("Sniper").level);
        ws2.setStar(GameSetting.GetInstance().weaponWithName("SVD").maxLevel, GameSetting.GetInstance().weaponWithName("SVD").level);
        // Below level 4 both info icons are hidden, overriding the owned and locked choices made
        // above.
        if (GameSetting.GetInstance().playerConfiguration.GetLevel() < 4)
        {
            rightWeaponInfoSprite.gameObject.SetActive(false);
            leftWeaponInfoSprite.gameObject.SetActive(false);
        }
       
    }

    public void OnClose() {
        Destroy(gameObject);
        Adunion4Unity.Instance.CloseBanner();
    }

    /// <summary>
    /// Below level 4 this only closes the banner. At level 4 or above with no weapon chosen, the
    /// helper appears instead of the level loading.
    /// </summary>
    public void OnStart() {

        Adunion4Unity.Instance.CloseBanner();
        if (GameSetting.GetInstance().playerConfiguration.GetLevel() >= 4) {
            if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex != 0)
            {
                LevelController.GetInstance().loadLevelWithLoadingScen("endless_sniper");
            }
            else {
                ShowHelper();
            }
        }
       
    }

    /// <summary>
    /// Returning early while the helper is visible keeps a single hide coroutine per showing, so
    /// repeated presses don't stack timers.
    /// </summary>
    private void ShowHelper() {
        if (helper.activeSelf)
        {
            return;
        }

        helper.SetActive(true);
        StartCoroutine(hideHelper());
    }

    private IEnumerator hideHelper() {
        yield return new WaitForSeconds(3.0f);
        helper.SetActive(false);
    }

    /// <summary>
    /// Passes the Sniper weapon through LevelController.transmitObject, opens the weapon manager
    /// via gameEntry, then destroys this panel.
    /// </summary>
    public void OnLeftWeaponInfo() {
        LevelController.GetInstance().transmitObject = GameSetting.GetInstance().weaponWithName("Sniper");
        gameEntry.OnWeaponManager();
        Destroy(gameObject);
    }

    public void OnRightWeaponInfo()
    {
        LevelController.GetInstance().transmitObject = GameSetting.GetInstance().weaponWithName("SVD");
        gameEntry.OnWeaponManager();
        Destroy(gameObject);
    }
}
