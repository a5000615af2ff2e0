/*
 * Plays the endless sniper mode that Endless(2, ...) builds, covering waves, kill streaks, the
 * best-wave reward and mission failure, and counts spawned zombies by their tag. The constructor
 * sets the front-warning flag and runs 1.2 s, so wave 1 is under way before each test. NextWave
 * destroys every zombie and waits 2.5 s for the controller to move on.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class WaveTests : GameTest
{
    private readonly EndlessSniperController controller;
    private readonly EndlessSniperSFSM sfsm;
    private readonly PlayerConfiguration player;

    public WaveTests()
    {
        player = GameSetting.GetInstance().playerConfiguration;
        controller = Endless(2, out sfsm);
        sfsm.state.warningFrontWord = true;
        Run(1.2f);
    }

    private static GameObject[] Zombies()
    {
        return GameObject.FindGameObjectsWithTag("zombie");
    }

    private void NextWave()
    {
        foreach (GameObject zombie in Zombies()) Object.Destroy(zombie);
        Run(2.5f);
    }

    [Fact]
    public void WavesTurnOnCappedGeneratorsAndAdvanceWhenAllAreDone()
    {
        Assert.Equal("wave 1", controller.waveLabel.text);
        Assert.Equal("wave 1", controller.warningLabel.text);
        // Wave 1 has exactly one active generator, spawning every 9.9 s with the mode's hp_rate.
        // It produces one zombie whose name comes from the four type lists.
        EndlessSniperZombieGenerator active = sfsm.state.eventList.Single(g => g.activeSelf).GetComponent<EndlessSniperZombieGenerator>();
        Assert.Equal(9.9f, active.deltaTime, 3);
        Assert.Equal(sfsm.hp_rate, active.endlessZombieProfile.hp_rate);
        string[] kinds = Const.t1.Concat(Const.t2).Concat(Const.t3).Concat(Const.t4).ToArray();
        Assert.Contains(Zombies().Single().name, kinds);
        Assert.Equal("1/1", controller.endlessSniperUIManager.killNumLabel.text);

        // A follow target that exists when the wave advances is destroyed, and wave 2 spawns two
        // zombies.
        GameObject target = new GameObject("target") { tag = "npc_follow_target" };
        target.AddComponent<ZombieAttractTarget>();
        NextWave();
        Assert.Equal("wave 2", controller.waveLabel.text);
        Assert.True(target == null);
        Assert.Equal(2, Zombies().Length);

        // With one of the two zombies still alive, the wave does not advance after 2 s.
        Object.Destroy(Zombies()[0]);
        Run(2);
        Assert.Equal("wave 2", controller.waveLabel.text);
        NextWave();
        Assert.Equal("wave 3", controller.waveLabel.text);
        Assert.Equal(2, Zombies().Length);
    }

    [Theory]
    [InlineData(0, 5, 20, 1, 555)]
    [InlineData(10, 10, 15, 0, 55)]
    public void FifthWaveBeyondTheBestIsSavedAndRewarded(int best, int savedBest, int exp, int gold, int cash)
    {
        // From a best of 0, reaching wave 5 saves 5, shows the Gold 1, Cash 500, Exp 5 label, and
        // ends with 20 exp, 1 gold and 555 cash. From a best of 10, wave 5 is not a new best, and
        // the exit reward is 15 exp, 0 gold and 55 cash, which is 5 exp, 1 gold and 500 cash less.
        player.maxEndlessSniperWave = best;
        for (int wave = 1; wave < 5; wave++) NextWave();
        Assert.Equal("wave 5", controller.waveLabel.text);
        Assert.Equal(savedBest, player.maxEndlessSniperWave);
        Assert.Equal(best == 0 ? "Gold: 1, Cash: 500, Exp: 5" : null, controller.endlessSniperUIManager.bestWaveRewardLabel.text);

        sfsm.OnExit();
        Engine.RunFrame(0.1f);
        MissionReward reward = (MissionReward)LevelController.GetInstance().transmitObject;
        Assert.Equal(exp, reward.exp);
        Assert.Equal(gold, reward.endlessResource.gold);
        Assert.Equal(cash, reward.endlessResource.cash);
        Assert.Equal("endlessSniperScore", Application.loadedLevelName);
    }

    [Fact]
    public void StreakPaysEveryTenthQuickKillAndHeadshotsNeverTakeCash()
    {
        // Ten quick kills pay 10 cash. Five more kills, a 5.5 s pause and five more pay nothing,
        // so the pause breaks the streak; all 20 kills still count toward the daily task.
        for (int i = 0; i < 10; i++) sfsm.addKills(1);
        Assert.Equal(10, sfsm.cashRewards);
        for (int i = 0; i < 5; i++) sfsm.addKills(1);
        Run(5.5f);
        for (int i = 0; i < 5; i++) sfsm.addKills(1);
        Assert.Equal(10, sfsm.cashRewards);
        Assert.Equal(20, GameSetting.GetInstance().dailyTaskController.records[DailyTaskController.Type.KILL_ZOMBIE]);

        // A negative headshot amount adds no cash but still counts as a daily-task headshot, for 2
        // in all. The 7 adds 7, so player cash is 10 from the streak plus 7, or 17.
        sfsm.addHeadShot(-5);
        sfsm.addHeadShot(7);
        sfsm.addShot();
        Assert.Equal(7, sfsm.headshotCashRewards);
        Assert.Equal(17, player.cash);
        Assert.Equal(1, sfsm.totalShotsNum);
        Assert.Equal(2, GameSetting.GetInstance().dailyTaskController.records[DailyTaskController.Type.HEADSHOT]);
    }

    [Fact]
    public void MissionFailedRecordsStatsOnceAndLoadsTheScoreLevelAfterTheEffect()
    {
        // With 75 hp the lost share is 0.25, consistent with a maximum of 100. The second failure
        // call records nothing more.
        controller.hp = 75;
        sfsm.addKills(1);
        sfsm.addHeadShot(3);
        sfsm.OnMissionFailed();
        sfsm.OnMissionFailed();
        Assert.Equal(1, player.killZombieCount);
        Assert.Equal(1, player.deaths);
        Assert.Equal(1, player.shootHeadCount);
        MissionReward reward = (MissionReward)LevelController.GetInstance().transmitObject;
        Assert.Equal(0.25f, reward.lostHP);
        Assert.Equal(1, reward.wave);
        Assert.Equal(3, reward.headshotCash);
        Assert.True(controller.failEffect.activeSelf);

        // The score level loads between 3.3 s and 3.6 s after the failure, leaving one entry on
        // the level stack.
        Run(3.3f);
        Assert.NotEqual("endlessSniperScore", Application.loadedLevelName);
        Run(0.3f);
        Assert.Equal("endlessSniperScore", Application.loadedLevelName);
        Assert.False(controller.inGameUI.activeSelf);
        Assert.Single(LevelController.GetInstance().levelStack);
    }
}
