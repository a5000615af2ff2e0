// The engine's part of the start: the objects that the picker's and the endless scene's files would
// hold, with the fields that the scenes wire, and frames played one after another.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Plays Math.Round(seconds / step) frames, each step long. For example, Run(2.5f) plays 25
    /// frames and Run(0.2f) plays 2, while a time under half a step plays none.
    /// </summary>
    public static void Run(float seconds, float step = 0.1f)
    {
        for (int i = (int)Math.Round(seconds / step); i > 0; i--) Engine.RunFrame(step);
    }

    /// <summary>
    /// Each component gets its own new GameObject, and AddComponent runs the component's Awake at
    /// once, before any field below is wired.
    /// </summary>
    public static T Add<T>(string name = "object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static EndlessSniperMissionViewController Picker()
    {
        EndlessSniperMissionViewController view = Add<EndlessSniperMissionViewController>("picker");
        view.gameEntry = Add<GameEntry>("GameEntry");
        // The weapon manager starts inactive, so a later GameEntry.OnWeaponManager can be seen
        // through activeSelf.
        view.gameEntry.weaponManager = new GameObject("weapon manager");
        view.gameEntry.weaponManager.SetActive(false);
        view.sniperBg = Add<UISprite>();
        view.sniperSprite = Add<UISprite>();
        view.svdBg = Add<UISprite>();
        view.svdSprite = Add<UISprite>();
        view.maxEndlessSniperWaveLabel = Add<UILabel>();
        view.waveNameLabel = Add<UILabel>();
        view.unlockLabel = Add<UILabel>();
        // The helper starts inactive, so Program can tell whether OnStart showed it.
        view.helper = new GameObject("helper");
        view.helper.SetActive(false);
        view.rewards = new EndlessSniperMissionWaveRewardViewController[3];
        for (int i = 0; i < 3; i++)
        {
            view.rewards[i] = Add<EndlessSniperMissionWaveRewardViewController>();
            view.rewards[i].waveLabel = Add<UILabel>();
            view.rewards[i].cashLabel = Add<UILabel>();
            view.rewards[i].goldLabel = Add<UILabel>();
            view.rewards[i].expLabel = Add<UILabel>();
        }
        // A new GameObject starts active, so startBtn.activeSelf is true until the picker changes
        // it.
        view.startBtn = new GameObject("start");
        // Each star controller gets six sprites. UIWeaponStarController.setStar(max, level) shows
        // the first max of them and lights the first level, so setStar(5, 2) shows five and lights
        // two.
        view.ws1 = Stars();
        view.ws2 = Stars();
        view.leftWeaponInfoSprite = Add<UISprite>();
        view.rightWeaponInfoSprite = Add<UISprite>();
        return view;
    }

    public static EndlessSniperController Endless(int generators, out EndlessSniperSFSM sfsm)
    {
        // GameObject.Find matches only active objects by name, so this object must keep its name
        // and stay active to be found.
        EndlessSniperController controller = Add<EndlessSniperController>("EndlessSniperController");
        controller.endlessSniperUIManager = Add<EndlessSniperUIManager>();
        controller.endlessSniperUIManager.killNumLabel = Add<UILabel>();
        controller.endlessSniperUIManager.bestWaveLabel = Add<UILabel>();
        controller.endlessSniperUIManager.bestWaveRewardLabel = Add<UILabel>();
        controller.waveLabel = Add<UILabel>();
        controller.warningLabel = Add<UILabel>();
        // The fail effect starts inactive so that ShowFailEffect's change can be read back.
        controller.failEffect = new GameObject("fail effect");
        controller.failEffect.SetActive(false);
        controller.inGameUI = new GameObject("in-game UI");
        sfsm = Add<EndlessSniperSFSM>("EndlessSniperSFSM");
        sfsm.state = new EndlessSniperSFSM.State { deltaTime = 1 };
        for (int i = 0; i < generators; i++)
        {
            // Generators start inactive, so RunFrame skips their Start and Update. Their
            // coroutines still advance, because coroutines are checked only for a live owner, not
            // an active one.
            GameObject generator = new GameObject("generator " + i);
            generator.AddComponent<EndlessSniperZombieGenerator>();
            generator.SetActive(false);
            // Generators are added in order, so eventList index i holds "generator i".
            sfsm.state.eventList.Add(generator);
        }
        return controller;
    }

    private static UIWeaponStarController Stars()
    {
        UIWeaponStarController stars = Add<UIWeaponStarController>();
        stars.stars = new UISprite[6];
        for (int i = 0; i < 6; i++) stars.stars[i] = Add<UISprite>();
        return stars;
    }
}
