// The start: does the engine's part only. It builds the objects a scene would hold, wires their
// fields, passes a player's touches, button presses and shots, and plays frames.
using System;
using UnityEngine;
using static Scenes;

public static class Program
{
    private static void Step(string text)
    {
        Console.WriteLine();
        Console.WriteLine("=== " + text);
    }

    public static void Main()
    {
        PlayerConfiguration player = GameSetting.GetInstance().playerConfiguration;

        Step("Ads: the wrapper starts and the reward icon is shown");
        Adunion4Unity ads = Adunion4Unity.Instance;
        AdVedioCallBack.Instance.gold = 100;
        AdVedioCallBack.Instance.cash = 10;
        ads.ShowVideoIcon();
        Step("Ads: the player taps the icon and watches the video");
        // The touch lasts one frame: Engine.RunFrame clears Input.touches when each frame ends, so
        // of the two 0.1 s frames in Run(0.2f) only the first sees it, and a message sent through
        // UnityPlayer.UnitySendMessage during that frame is delivered at the start of the second.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100, 120) } };
        Run(0.2f);
        Console.WriteLine("gold " + player.gold + ", cash " + player.cash);
        Step("Ads: a delayed interstitial for the weapon screen");
        ads.LevelAd("weapon");
        Run(0.5f);
        Step("Payment: the ad-free product");
        AdPayCallback.Instance.SetCallback(text => Console.WriteLine("paid: " + text));
        ads.Pay(AdPayCallback.AD_FREE_PAY_ID, "noads");
        // One frame is enough here, because messages queued through UnityPlayer.UnitySendMessage
        // are delivered at the start of the next frame.
        Run(0.1f);
        Console.WriteLine("NoAds " + PlayerPrefs.GetInt("NoAds", 0));

        Step("Rifle picker: update, choose the Sniper, start");
        // The Sniper at level 2 counts as owned, since Weapon.hasWeapon needs a level above 0,
        // while the SVD stays at level 0 and is not owned.
        player.level = 5;
        player.maxEndlessSniperWave = 3;
        GameSetting.GetInstance().weaponWithName("Sniper").level = 2;
        EndlessSniperMissionViewController picker = Picker();
        picker.updateData();
        Console.WriteLine("start button " + picker.startBtn.activeSelf + ", best wave " + picker.maxEndlessSniperWaveLabel.text);
        foreach (EndlessSniperMissionWaveRewardViewController row in picker.rewards)
        {
            Console.WriteLine("reward row: wave " + row.waveLabel.text + ", gold " + row.goldLabel.text + ", cash " + row.cashLabel.text + ", exp " + row.expLabel.text);
        }
        // The first OnStart runs while endlessSniperWeaponIndex is still 0, which
        // PlayerConfiguration reads as no rifle; the second runs after OnSelectSniper.
        picker.OnStart();
        Console.WriteLine("helper shown " + picker.helper.activeSelf + " (no rifle chosen yet)");
        picker.OnSelectSniper();
        Console.WriteLine("chosen rifle " + player.endlessSniperWeaponIndex);
        picker.OnStart();
        Console.WriteLine("loaded level " + Application.loadedLevelName);

        Step("Endless run");
        EndlessSniperController controller = Endless(4, out EndlessSniperSFSM sfsm);
        Run(1.2f);
        // Waves 1 to 4 are shot out, and each Run(2.5f) plays 25 frames. Destroyed zombies compare
        // equal to null, so the wait loop in EndlessSniperZombieGenerator.spawn can end.
        for (int wave = 1; wave < 5; wave++)
        {
            Console.WriteLine(controller.waveLabel.text + ": zombies left " + controller.endlessSniperUIManager.killNumLabel.text);
            // FindGameObjectsWithTag returns a new array, so destroying zombies inside this loop
            // does not disturb the iteration, and inactive objects are left out.
            foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("zombie"))
            {
                sfsm.addShot();
                // Headshots are added only for the zombies of wave 2.
                if (wave == 2) sfsm.addHeadShot(5);
                Console.WriteLine("shot " + zombie.name);
                UnityEngine.Object.Destroy(zombie);
                sfsm.addKills(1);
            }
            Run(2.5f);
        }
        Console.WriteLine(controller.waveLabel.text + ": zombies left " + controller.endlessSniperUIManager.killNumLabel.text + ", the player is overrun");
        Console.WriteLine("best wave " + player.maxEndlessSniperWave + ": " + controller.endlessSniperUIManager.bestWaveRewardLabel.text);
        // With maxHP 100, an hp of 40 gives getDamageReceiveRate (100 - 40) / 100 = 0.6.
        controller.hp = 40;
        sfsm.OnMissionFailed();
        Console.WriteLine("fail effect shown " + controller.failEffect.activeSelf);
        // Plays 36 frames of 0.1 s after the failure.
        Run(3.6f);
        // transmitObject is typed as object, so it is cast back to MissionReward; the cast throws
        // if something else was stored.
        MissionReward reward = (MissionReward)LevelController.GetInstance().transmitObject;
        Console.WriteLine("loaded level " + Application.loadedLevelName);
        Console.WriteLine("mission reward: wave " + reward.wave + ", kills " + reward.kills + ", headshots " + reward.headshots
            + ", cash " + reward.resource.cash + ", headshot cash " + reward.headshotCash + ", exp " + reward.exp
            + ", endless gold " + reward.endlessResource.gold + ", endless cash " + reward.endlessResource.cash
            + ", lost HP " + reward.lostHP + ", time " + reward.time + " s");
    }
}
