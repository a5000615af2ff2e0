/*
 * Receives payment results from native code as comma-separated text and, when the status field is
 * "1", hands the echoed payment string to a callback registered through SetCallback. The single
 * component is created and named by Adunion4Unity and survives scene loads.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    private Action<string> callback_Str;
    
    //单例
    private static AdPayCallback mInstance;

    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        //过场景不销毁
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if(!string.IsNullOrEmpty(result)){
            // The text needs at least three fields: status, numeric id and text. Fewer fields or a
            // non-numeric id throw. The callback runs once and is then cleared, so each payment
            // needs a new SetCallback.
            string[] split = result.Split(new char[] { ',' }, 3);
            if (split[0].Equals("1")) {
                Debug.Log("+++AdPayCallback payid : " + split[1]);
                Debug.Log("+++AdPayCallback payStr : " + split[2]);

                CheckADFree (int.Parse (split [1]));

                if (callback_Str != null)
                {
                    callback_Str(split[2]);
                    callback_Str = null;
                }
            }
        }
    }

    public void SetCallback(Action<string> action)
    {
        callback_Str = action;
    }

    // The payment id of the ad-free product.
    public const int AD_FREE_PAY_ID = 1;

    public void CheckADFree (int payID){
        if (payID == AD_FREE_PAY_ID) {
            PlayerPrefs.SetInt("NoAds", 1);
        }
    }
}
