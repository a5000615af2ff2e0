/*
 * Wraps two Android Java classes, one for ads and one for payments, behind a lazily created
 * singleton that also holds the current Unity activity. The first read of Instance runs Init. Init
 * initialises both Java classes with the activity and creates the AdVedioCallBack and
 * AdPayCallback GameObjects, whose names it hands to native code. Full-screen ads check the NoAds
 * preference first, but video ads and the reward icon do not. ShowVideoIcon arms a double or
 * triple reward, AdVedioCallBack polls CheckInVideoIconArea each frame to start the video, and its
 * result callback grants the reward.
 */
using UnityEngine;


public class Adunion4Unity
{
      private readonly string AdndroidAdPackageName = "com.oldsdkcallsep.UnityCallOldSep";
    
      private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

      private readonly string AndroidPayClassName = "paycom.paysepold.PayCallOldSep";

      private static Adunion4Unity mInstance;

      private AndroidJavaClass mAndroidAdClass;

      private AndroidJavaClass mAndroidPayClass;

      private AndroidJavaObject mActivity;

      public static Adunion4Unity Instance{
              //如果没有实例化则新建一个广告类，如果已存在则返回这个示例
              get{
                if (mInstance == null){
                      // mInstance is assigned before Init runs, so any read of Instance during
                      // Init returns this same object instead of building a second one.
                      mInstance = new Adunion4Unity();
                      mInstance.Init();
                }
                return mInstance;
              }
      }

      /// <summary>
      /// CheckInVideoIconArea checks this flag and skips the Java hit-test call while the icon is
      /// hidden.
      /// </summary>
      private bool isShowVideoIcon = false;
      /// <summary>
      /// ShowVideoIcon() sets this at random, and AdVedioCallBack.VideoDoubleTrible reads it to
      /// pick the triple or double payout.
      /// </summary>
      public bool isTrible = false;

      private void Init(){
            if (null == mAndroidAdClass){
                  //取得广告代理类句柄
                  mAndroidAdClass = new AndroidJavaClass(AdndroidAdPackageName);
            }

            if (null == mAndroidPayClass){
                  //取得支付代理类句柄
                  mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
            }

            if (null == mActivity){
                  //取得游戏主类句柄
                  using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
                  {
                        //取运行时本身
                        mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                  }
            }

            // Both init calls need the activity. If currentActivity came back null, neither native
            // class is initialised.
            if (mAndroidAdClass != null && mActivity != null){
                  mAndroidAdClass.CallStatic("init", mActivity);
            }

            if (mAndroidPayClass != null && mActivity != null){
                  mAndroidPayClass.CallStatic("onCreate", mActivity);
            }

            // The video callback object's name is sent to the ad class before its component is
            // added. AddComponent runs Awake at once, so AdVedioCallBack.Instance is set for every
            // caller after Init.
            GameObject caller = new GameObject();
            caller.name = "AdVedioCallBack";
            SetHandleName(caller.name);
            caller.AddComponent<AdVedioCallBack>();
            
            GameObject payCaller = new GameObject();
            payCaller.name = "PayCallback";
            // The pay handle name is sent only when the pay class exists, but the AdPayCallback
            // component is added either way.
            if (mAndroidPayClass != null)
            {
                mAndroidPayClass.CallStatic("setHandleName", payCaller.name);
            }
            payCaller.AddComponent<AdPayCallback>();
      }

      /// <summary>
      /// 调用安卓端，设置异步回调对象名
      /// </summary>
      /// <param name="name"></param>
      private void SetHandleName(string name)
      {
          // Unlike the pay class's setHandleName, the ad class also receives the activity along
          // with the name.
          mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
      }
      
      #region 广告
      //=======================广告相关

      //显示Banner广告位
      //参数一： int,  1：居上  2 顶部居中  3 ：居下 4：底部居中
       public void ShowBanner(string position){
            // Any nonzero NoAds value suppresses the banner. Otherwise this method only logs.
            int noAds = PlayerPrefs.GetInt("NoAds", 0);
            if (noAds != 0) {
                return;
            }
            Debug.Log("+++ ShowBanner: " + position);
       }

       //关闭Banner广告条
       public void CloseBanner(){
       	    Debug.Log("+++ CloseBanner: ");
       }          
    
       //显示插屏广告 
       //参数一： 插屏广告类型，填对应的位置广告 id;   如： "14"
       public void ShowFullScreenAd(string type){
            // Uses the same NoAds gate as the banner. Every delayed interstitial scheduled by
            // AdVedioCallBack.IEShowDelay ends up here.
            int noAds = PlayerPrefs.GetInt("NoAds", 0);
            if (noAds != 0) {
                return;
            }
            Debug.Log("+++ ShowFullScreenAd: " + type);
            mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
       }
       
       //显示视频广告 
       //参数一： 视频广告类型 填对应的视频广告 id（android 必须是取值为14）;   如： "14"
       public void ShowVideoAd(string type){
            // There is no NoAds check here, so rewarded videos are still requested in ad-free
            // mode.
            Debug.Log("+++ ShowVideoAd: " + type);
            mAndroidAdClass.CallStatic("showVideo", mActivity, type);
       }
          
       //开放平台更多游戏界面  可选
       public void MoreGame(){
            Debug.Log("+++ MoreGame: ");
       }

       //退出游戏
       public void ExitGame(){
            if (mAndroidAdClass != null) {
                Debug.Log("+++ ExitGame: ");
                mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
            }
       }

       //弹出Toatst提示
       public void Toast(string msg) {
            Debug.Log("+++ Show Toast:" + msg);
            mAndroidAdClass.CallStatic("showAlertDialog", msg);
        }
      //=======================广告相关 End

    #endregion

      #region 支付

      //=======================支付相关
       public void Pay(int payid)
       {
        if (mAndroidPayClass != null) {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid);
        }
       }

    /// <summary>
    /// Pay the specified payid and payStr.
    /// </summary>
    /// <param name="payid">玩家切的支付 ID, 要和接入支付时，发给您的 ID 一致</param>
    /// <param name="payStr">玩家要切支付部分，支付成功后，原样直接通知</param>
    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null) {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);
            // AdPayCallback splits results into at most three fields, so a payStr echoed back by
            // native code reaches the callback whole, commas included.
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }
    //=======================支付相关 End

#endregion


    /// <summary>
    /// 加载现实广告小图标
    /// </summary>
    /// <param name="imgName">FullScreen.jpg FullScreenAd, FullScreenAd.png 三种格式的图片, imgName 为不含后缀的图片名称</param>
    /// <param name="position">传入 1 则显示在屏幕的左上角,传入 2 则显示在右下角，传入 3 则显示在左下角,传入 4 则显示在右上角, 其他值默认为传入 1</param>
    /// <param name="x">当 position = -1 时，此参数有效，详细说明见下文</param>
    /// <param name="y">当 position = -1 时，此参数有效，详细说明见下文</param>
    /// <param name="w">设定显示图片的宽度值， 单位为  DP（像素），当position = -1 时，此参数有效</param>
    /// <param name="h">设定显示图片的高度值， 单位为  DP（像素），当position = -1 时，此参数有效</param>
    /// <param name="animation">设定传入 true 将显示动画, 否则不显示</param>
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log ("+++ ShowVideoIcon(): " + imgName);
        // The flag is set before the native call, and CheckInVideoIconArea forwards touches only
        // while it is true.
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    /// <summary>
    /// 隐藏视频广告小图标
    /// </summary>
    public void HiddenVideoIcon()
    {
        Debug.Log ("+++ HiddenVideoIcon()");
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon() {
        // Range with float arguments can return both ends, so 0.0 to 0.5 picks the double icon,
        // about half the time. For example, 0.5 gives double and 0.51 gives triple.
        float num = UnityEngine.Random.Range (0.0f, 1.0f);
        if (num <= 0.5f) {//双倍
            isTrible = false;
            ShowVideoIcon ("doublereward_icon", "14", 70, 100, 226, 165, true); //position = "14": 全图
        } else {
            isTrible = true;
            ShowVideoIcon ("triblereward_icon", "14", 50, 50, 760, 700, false); //position = "14": 全图
        }

        // This arms the reward: the next result of 1 in AdVedioCallBack.handleResult runs
        // VideoDoubleTrible once and then clears it.
        AdVedioCallBack.Instance.SetCallback ( AdVedioCallBack.Instance.VideoDoubleTrible );
    }

    /// <summary>
    /// 检查是否点击了VideoIcon区域
    /// /// </summary>
    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon) {
            return false;
        }
        // Only the first touch is checked, and only in the frame it begins, so holding a finger on
        // the icon triggers once. Positions are Unity screen pixels with the origin at the bottom
        // left, and the Java method decides the hit.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
            float x = Input.GetTouch (0).position.x;
            float y = Input.GetTouch (0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            Debug.Log ("+++ CheckInVideoIconArea : x: " + x + " y: " +  y + "flag: " + flag);
            return flag;
        }
        return false;
    }

    /// <summary>
    /// 关卡插屏
    /// </summary>
    /// <param name="levelName">游戏结束</param>
    public void LevelAd(string levelName)
    {
        // Names are matched exactly and case-sensitively, and unknown names show nothing. Each
        // known name gets the 0.3 second delay, since only id "11" waits 5 seconds.
        switch (levelName) {
            case "Equip":
                AdVedioCallBack.Instance.ShowDelayFullScreen ("16");
                break;
            case "weapon":
                AdVedioCallBack.Instance.ShowDelayFullScreen ("17");
                break;
            case "shop":
                AdVedioCallBack.Instance.ShowDelayFullScreen ("18");
                break;
            default:
                break;
        }
    }
}
