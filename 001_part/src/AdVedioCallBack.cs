/*
 * Holds the one-shot video reward callback and the base gold and cash amounts, and schedules
 * delayed interstitials with a coroutine. Each frame, LateUpdate asks Adunion4Unity whether the
 * reward icon was tapped and, if so, requests a video. A result of 1 from native code then runs
 * and clears the callback, which ShowVideoIcon() sets to VideoDoubleTrible.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

public class AdVedioCallBack : MonoBehaviour
{
    private Action callback;
    
    //单例
    private static AdVedioCallBack mInstance;

    /// <summary>
    /// These are the base reward amounts read by VideoDoubleTrible. Both start at zero, which makes
    /// the payout zero.
    /// </summary>
    public int gold = 0;
    public int cash = 0;

    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        //过场景不销毁
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if(!string.IsNullOrEmpty(result)){
            // A non-numeric result makes int.Parse throw. Any number other than 1 leaves the
            // callback armed for a later result.
            int id = int.Parse(result);
            if (id == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                    callback = null;

                }
            }
        }
    }

    public void SetCallback(Action action)
    {
        callback = action;
    }

    //延时显示插屏
    public void ShowDelayFullScreen(string adNumber){
        CancelPauseAd ();
        Debug.Log ("+++ void ShowDelayFullScreen(string adNumber)");
        // The coroutine is started by name so that CancelPauseAd's StopCoroutine by name can stop
        // it. Calling this again first cancels any pending ad, so only the latest one shows.
        StartCoroutine ("IEShowDelay", adNumber);
    }

    public void CancelPauseAd(){
        Debug.Log ("+++ void CancelPauseAd()");
        StopCoroutine ("IEShowDelay");
    }

    /// <summary>
    /// 延时显示
    /// </summary>
    /// <param name="adNumber">插屏广告编号</param>
    /// <returns> 响应时间   
    /// 当参数为 11 时，显示时间延时 5 秒
    /// 其他参数时，显示时间延时 0.3 秒
    /// </returns>
    IEnumerator IEShowDelay(string adNumber){
        float time = 0;
        Debug.Log ("+++ IEnumerator IEShowDelay()");
        if (adNumber == "11") {
            time = 5f;
        }else
        {
            time = 0.3f;
        }

        // Real time ignores Time.timeScale, so the wait still ends while the game is paused at a
        // time scale of 0.
        var startTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < startTime) {

            yield return 0;
        }

        Adunion4Unity.Instance.ShowFullScreenAd (adNumber);
        Debug.Log ("+++ Show Delay Ad after " + time + " seconds");
        yield break;
    }

    // Update is called once per frame
    public void LateUpdate () {
        // This is polled every frame, and each touch the icon check accepts requests a new video.
        if (Adunion4Unity.Instance.CheckInVideoIconArea ()) {
            Adunion4Unity.Instance.ShowVideoAd ("14");
        }
    }

    public void VideoDoubleTrible(){
        Adunion4Unity.Instance.HiddenVideoIcon();
        string msg;
        if (Adunion4Unity.Instance.isTrible) {
            // The triple branch adds twice the base amounts, while its toast shows three times
            // them. For gold 100, addGold receives 200 and the message says 300. The double branch
            // adds 100 and shows 200.
            GameSetting.GetInstance().addGold (gold * 2);
            GameSetting.GetInstance().addCash (cash * 2);
            msg = string.Format("Congratulations! Get a trible rewards, Gold: {0}, Cash: {1}", gold * 3, cash * 3);
            Adunion4Unity.Instance.Toast (msg);
        } else {
            GameSetting.GetInstance().addGold (gold);
            GameSetting.GetInstance().addCash (cash);
            msg = string.Format("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", gold * 2, cash * 2);
            Adunion4Unity.Instance.Toast (msg);
        }
    }
}
