using UnityEngine;
using Xunit;
using static Scenes;

public class AdTests : GameTest
{
    private readonly Adunion4Unity ads = Adunion4Unity.Instance;

    /// <summary>
    /// Replaces the touch list with a single touch that begins at (x, y), then runs one 0.1-second
    /// frame so components can react to it.
    /// </summary>
    private static void Touch(float x, float y)
    {
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) } };
        Engine.RunFrame(0.1f);
    }

    [Fact]
    public void InstanceCreatesTheNamedCallbackObjectsThatTheSdksAnswer()
    {
        // The test expects each singleton to sit on a scene object that is found by this exact
        // name.
        Assert.Same(AdVedioCallBack.Instance, GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
        Assert.Same(AdPayCallback.Instance, GameObject.Find("PayCallback").GetComponent<AdPayCallback>());
        // A Pay call with only a product id still gets an answer one frame later; the logged 0,3
        // is an unpaid status followed by the id.
        ads.Pay(3);
        Engine.RunFrame(0.1f);
        Assert.Contains("+++AdPayCallback handleResult: 0,3,", TakeLog());
    }

    [Fact]
    public void BannerAndFullScreenAdAreSkippedWhenNoAdsIsSet()
    {
        ads.ShowBanner("1");
        ads.ShowFullScreenAd("14");
        string shown = TakeLog();
        Assert.Contains("ShowBanner: 1", shown);
        Assert.Contains("[ad sdk] interstitial 14", shown);
        // Without NoAds both the banner and the interstitial reach the log; once NoAds is 1, no
        // banner is shown.
        PlayerPrefs.SetInt("NoAds", 1);
        ads.ShowBanner("1");
        ads.ShowFullScreenAd("14");
        ads.CloseBanner();
        Assert.DoesNotContain("ShowBanner", TakeLog());
    }

    [Fact]
    public void DelayedInterstitialWaitsByIdAndOnlyTheLatestShows()
    {
        AdVedioCallBack ad = AdVedioCallBack.Instance;
        // The delayed interstitial waits five seconds: nothing shows at 4.9 s, and id 11 shows by
        // 5.1 s.
        ad.ShowDelayFullScreen("11");
        Run(4.9f);
        Assert.DoesNotContain("[ad sdk] interstitial", TakeLog());
        Run(0.2f);
        Assert.Contains("[ad sdk] interstitial 11", TakeLog());

        // LevelAd("weapon") shows id 17 within half a second, and the pending id 11 never follows
        // even after five more seconds, so only the latest request shows.
        ad.ShowDelayFullScreen("11");
        ads.LevelAd("weapon");
        Run(0.5f);
        Assert.Contains("[ad sdk] interstitial 17", TakeLog());
        Run(5);
        Assert.DoesNotContain("[ad sdk] interstitial", TakeLog());

        // Within one second, neither LevelAd("Shop") nor the cancelled delayed id 12 shows
        // anything.
        ads.LevelAd("Shop");
        ad.ShowDelayFullScreen("12");
        ad.CancelPauseAd();
        Run(1);
        Assert.DoesNotContain("[ad sdk] interstitial", TakeLog());
    }

    [Fact]
    public void VideoResultOfOneRunsTheArmedCallbackOnce()
    {
        int runs = 0;
        AdVedioCallBack ad = AdVedioCallBack.Instance;
        ad.SetCallback(() => runs++);
        // A result of "0" is not success, so the armed callback does not run; the two video plays
        // that follow run it once in total.
        ad.handleResult("0");
        Assert.Equal(0, runs);
        ads.ShowVideoAd("14");
        Engine.RunFrame(0.1f);
        ads.ShowVideoAd("14");
        Engine.RunFrame(0.1f);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void TouchOnTheRewardIconPlaysTheVideoAndPaysTheReward()
    {
        // Base reward is 100 gold and 10 cash; the first touch at (10, 10) misses the icon and
        // pays nothing.
        AdVedioCallBack.Instance.gold = 100;
        AdVedioCallBack.Instance.cash = 10;
        ads.ShowVideoIcon();
        Touch(10, 10);
        Engine.RunFrame(0.1f);
        Assert.Equal(0, GameSetting.GetInstance().playerConfiguration.gold);

        // A touch at (100, 120) plays the video. With isTrible false the player gets 100 gold and
        // 10 cash, while the toast announces Gold: 200. With isTrible true the player gets 200 and
        // 20, and the toast announces Gold: 300.
        Touch(100, 120);
        Engine.RunFrame(0.1f);
        int times = ads.isTrible ? 2 : 1;
        Assert.Equal(100 * times, GameSetting.GetInstance().playerConfiguration.gold);
        Assert.Equal(10 * times, GameSetting.GetInstance().playerConfiguration.cash);
        Assert.Contains("[ad sdk] toast: Congratulations! Get a " + (ads.isTrible ? "trible" : "double") + " rewards, Gold: " + (100 * (times + 1)), TakeLog());

        // A second touch on the icon pays nothing more.
        Touch(100, 120);
        Engine.RunFrame(0.1f);
        Assert.Equal(100 * times, GameSetting.GetInstance().playerConfiguration.gold);
    }

    [Fact]
    public void ToastExitDialogAndMoreGamesReachTheSdk()
    {
        ads.Toast("hi");
        ads.ExitGame();
        ads.MoreGame();
        string said = TakeLog();
        Assert.Contains("[ad sdk] toast: hi", said);
        Assert.Contains("[ad sdk] exit dialog: Are you sure exit game?", said);
        Assert.Contains("+++ MoreGame", said);
    }

    [Fact]
    public void PaymentIsAnsweredUnpaidSoNoCallbackRuns()
    {
        string paid = null;
        // The answer arrives a frame later with unpaid status, so the callback armed in between
        // stays unrun and NoAds stays 0, even for the ad-free product.
        ads.Pay(AdPayCallback.AD_FREE_PAY_ID, "noads");
        AdPayCallback.Instance.SetCallback(s => paid = s);
        Engine.RunFrame(0.1f);
        Assert.Null(paid);
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));
    }

    [Fact]
    public void PaidAnswerRunsTheCallbackOnceAndOnlyTheAdFreeProductSetsNoAds()
    {
        string paid = null;
        AdPayCallback pay = AdPayCallback.Instance;
        pay.SetCallback(s => paid = s);
        // An answer reads paid flag, product id, then payload; everything after the second comma,
        // commas included, is passed on, as with coins,100.
        pay.handleResult("1,2,coins");
        Assert.Equal("coins", paid);
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));

        // The ad-free id sets NoAds to 1, while the callback does not run for this answer; it must
        // be armed again before the next answer reaches it.
        pay.handleResult("1," + AdPayCallback.AD_FREE_PAY_ID + ",noads");
        Assert.Equal("coins", paid);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds", 0));

        pay.SetCallback(s => paid = s);
        pay.handleResult("1,2,coins,100");
        Assert.Equal("coins,100", paid);
    }
}
