/*
 * Stand-in for the Android ad SDK class com.oldsdkcallsep.UnityCallOldSep, an ad service that is not
 * rebuilt. It prints what it is asked to show; a video always ends as watched, answering "1" to the
 * handle object's handleResult; the reward icon keeps its rectangle while shown, and a click is
 * hit-tested against it.
 */
using com.unity3d.player;
using UnityEngine;

namespace com.oldsdkcallsep
{
    public static class UnityCallOldSep
    {
        private static string handleName;
        private static bool iconShown;
        private static int iconX, iconY, iconW, iconH;

        public static void init(AndroidJavaObject activity)
        {
            Debug.Log("[ad sdk] init");
        }

        public static void setHandleName(AndroidJavaObject activity, string name)
        {
            handleName = name;
        }

        public static void showFullAd(AndroidJavaObject activity, string type)
        {
            Debug.Log("[ad sdk] interstitial " + type);
        }

        public static void showVideo(AndroidJavaObject activity, string type)
        {
            Debug.Log("[ad sdk] video " + type + " watched");
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showExitDialog(AndroidJavaObject activity, string text)
        {
            Debug.Log("[ad sdk] exit dialog: " + text);
        }

        public static void showAlertDialog(string text)
        {
            Debug.Log("[ad sdk] toast: " + text);
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            Debug.Log("[ad sdk] icon " + imgName);
            iconShown = true;
            iconX = x;
            iconY = y;
            iconW = w;
            iconH = h;
        }

        public static void hiddenVideoIcon()
        {
            iconShown = false;
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return iconShown && x >= iconX && x < iconX + iconW && y >= iconY && y < iconY + iconH;
        }
    }
}
