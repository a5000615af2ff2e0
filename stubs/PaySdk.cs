/*
 * Stand-in for the Android pay SDK class paycom.paysepold.PayCallOldSep, a billing service that is not
 * rebuilt. Every charge is answered unpaid, "0,id,text", to the handle object's handleResult.
 */
using com.unity3d.player;
using UnityEngine;

namespace paycom.paysepold
{
    public static class PayCallOldSep
    {
        private static string handleName;

        public static void onCreate(AndroidJavaObject activity) { }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int payId)
        {
            doCharge(payId, "");
        }

        public static void doCharge(int payId, string payStr)
        {
            Debug.Log("[pay sdk] charge " + payId + " not paid");
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "0," + payId + "," + payStr);
        }
    }
}
