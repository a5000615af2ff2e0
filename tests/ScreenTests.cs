/*
 * Tests the endless sniper mission picker, plus the reload, scope and story controllers that the
 * Scenes helpers build. Each test sets the player level, weapon levels or best wave, calls the
 * view's update or button handlers, and reads back labels, sprite names, colours and active flags.
 * SVD starts at level 0 through the base class reset. The constructor opens the picker and raises
 * the Sniper to level 2 before every test.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class ScreenTests : GameTest
{
    private readonly EndlessSniperMissionViewController view;
    private readonly PlayerConfiguration player;

    public ScreenTests()
    {
        view = Picker();
        player = GameSetting.GetInstance().playerConfiguration;
        // Level 2 makes the Sniper count as owned; a test sets it back to 0 to have no rifle at
        // all.
        GameSetting.GetInstance().weaponWithName("Sniper").level = 2;
    }

    [Fact]
    public void UpdateDataShowsOwnershipBestWaveRewardsAndStars()
    {
        // At level 4 with a best wave of 12, the next three reward waves are 15, 20 and 25. The
        // first of them pays 2500 cash, 3 gold and 15 exp.
        player.level = 4;
        player.maxEndlessSniperWave = 12;
        GameSetting.GetInstance().weaponWithName("SVD").level = 5;
        view.updateData();
        Assert.True(view.startBtn.activeSelf);
        Assert.False(view.unlockLabel.gameObject.activeSelf);
        Assert.Equal("12", view.maxEndlessSniperWaveLabel.text);
        Assert.Equal(new[] { "15", "20", "25" }, System.Array.ConvertAll(view.rewards, r => r.waveLabel.text));
        Assert.Equal("2500", view.rewards[0].cashLabel.text);
        Assert.Equal("3", view.rewards[0].goldLabel.text);
        Assert.Equal("15", view.rewards[0].expLabel.text);
        Assert.Equal("endlessUpgrade", view.leftWeaponInfoSprite.spriteName);
        Assert.False(view.rightWeaponInfoSprite.gameObject.activeSelf);
        Assert.Equal(Color.white, view.ws1.stars[1].color);
        Assert.NotEqual(Color.white, view.ws1.stars[2].color);
        Assert.False(view.ws1.stars[5].gameObject.activeSelf);
    }

    [Fact]
    public void BelowLevelFourOrWithNoRifleTheStartButtonIsHidden()
    {
        // At the default level the start button hides and the unlock label shows. At level 4 with
        // the Sniper back at 0, start still hides, the sniper sprite greys to half alpha, and with
        // a best wave of 0 the first reward wave becomes 5.
        view.updateData();
        Assert.False(view.startBtn.activeSelf);
        Assert.True(view.unlockLabel.gameObject.activeSelf);
        Assert.False(view.leftWeaponInfoSprite.gameObject.activeSelf);

        player.level = 4;
        GameSetting.GetInstance().weaponWithName("Sniper").level = 0;
        view.updateData();
        Assert.False(view.startBtn.activeSelf);
        Assert.Equal("endlessLock", view.rightWeaponInfoSprite.spriteName);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), view.sniperSprite.color);
        Assert.Equal("5", view.rewards[0].waveLabel.text);
    }

    [Fact]
    public void OnlyAnOwnedRifleAtLevelFourCanBeChosen()
    {
        // Selection is refused below level 4 and for the unowned SVD, so the index stays 0. The
        // owned Sniper becomes index 1, and only its background shows.
        view.OnSelectSniper();
        Assert.Equal(0, player.endlessSniperWeaponIndex);
        player.level = 4;
        view.OnSelectSVD();
        Assert.Equal(0, player.endlessSniperWeaponIndex);
        view.OnSelectSniper();
        Assert.Equal(1, player.endlessSniperWeaponIndex);
        Assert.True(view.sniperBg.gameObject.activeSelf);
        Assert.False(view.svdBg.gameObject.activeSelf);
    }

    [Fact]
    public void StartShowsTheHelperForThreeSecondsWithoutARifleElseLoadsTheLevel()
    {
        // Below level 4, start does nothing. At level 4 with no rifle chosen, the helper shows for
        // three seconds: it is still up at 2.9 s and gone by 3.1 s. Once the Sniper is chosen,
        // start loads endless_sniper and pushes that name on the level stack.
        view.OnStart();
        Assert.False(view.helper.activeSelf);
        player.level = 4;
        view.OnStart();
        Assert.True(view.helper.activeSelf);
        Run(2.9f);
        Assert.True(view.helper.activeSelf);
        Run(0.2f);
        Assert.False(view.helper.activeSelf);

        view.OnSelectSniper();
        view.OnStart();
        Assert.Equal("endless_sniper", Application.loadedLevelName);
        Assert.Equal("endless_sniper", LevelController.GetInstance().levelStack.Peek());
    }

    [Fact]
    public void WeaponInfoHandsTheRifleOnAndOpensTheWeaponManager()
    {
        // The SVD weapon object is handed over through transmitObject, and the weapon manager
        // opens. The picker is destroyed, which Unity's overloaded equality reports as null.
        view.OnRightWeaponInfo();
        Assert.Same(GameSetting.GetInstance().weaponWithName("SVD"), LevelController.GetInstance().transmitObject);
        Assert.True(view.gameEntry.weaponManager.activeSelf);
        Assert.True(view == null);
    }

    [Fact]
    public void ReloadShowsSevenFramesOverTheDurationAndARestartStopsTheOldRun()
    {
        // With test set, reloading starts on the first frame at reload0 and reaches reload6, the
        // seventh frame, by 2.0 s.
        EndlessSniperReloadViewController reload = Add<EndlessSniperReloadViewController>();
        reload.g = new GameObject("g");
        reload.g.AddComponent<UISprite>();
        reload.bg = new GameObject("bg");
        reload.test = true;
        Engine.RunFrame(0.1f);
        Assert.Equal("reload0", reload.g.GetComponent<UISprite>().spriteName);
        Run(1.9f);
        Assert.Equal("reload6", reload.g.GetComponent<UISprite>().spriteName);
        // After the restart, seven frames over 1.4 s last 0.2 s each, so 0.5 s run in 0.01 s steps
        // lands on reload2. By then the old run no longer drives the sprite; 1.5 s later both g
        // and bg are hidden.
        reload.startReload(1.4f);
        Run(0.5f, 0.01f);
        Assert.Equal("reload2", reload.g.GetComponent<UISprite>().spriteName);
        Run(1.5f);
        Assert.False(reload.g.activeSelf);
        Assert.False(reload.bg.activeSelf);
    }

    [Fact]
    public void ScopeKeepsOnlyTheNamedGun()
    {
        EndlessSniperScopeViewController scope = Add<EndlessSniperScopeViewController>();
        scope.guns = new[] { new GameObject("Sniper"), new GameObject("SVD") };
        // Guns are matched by object name, and only the SVD stays active.
        scope.activeGun("SVD");
        Assert.False(scope.guns[0].activeSelf);
        Assert.True(scope.guns[1].activeSelf);
    }

    [Fact]
    public void StoryShowsAtStartOnlyWhenNotNewToScopeMode()
    {
        EndlessSniperStoryController story = Add<EndlessSniperStoryController>();
        story.storyObject = new GameObject("story");
        story.storyObject.SetActive(false);
        // With isNotNewToScopeMode true, the story object that was inactive before is switched on
        // by the first frame.
        player.isNotNewToScopeMode = true;
        Engine.RunFrame(0.1f);
        Assert.True(story.storyObject.activeSelf);
    }
}
