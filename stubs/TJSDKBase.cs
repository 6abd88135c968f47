// Stand-in for the ads SDK: each call prints one line and no ad is ever shown. Env TJSDK_AD_STATE=Close closes the ad location; TJSDK_AD_FILL=0 leaves inserts unfilled.
using System;
using UnityEngine;

namespace BelviNia.TJAndroid.Ads
{
    public class TJSDKBase
    {
        public static TJSDKBase Instance = new TJSDKBase();

        public AdLocation.AdLocState GetAdLocState()
        {
            return Environment.GetEnvironmentVariable("TJSDK_AD_STATE") == "Close" ? AdLocation.AdLocState.Close : AdLocation.AdLocState.Open;
        }

        public void ShowInsert(Action<bool> callback = null)
        {
            bool filled = Environment.GetEnvironmentVariable("TJSDK_AD_FILL") != "0";
            Debug.Log(filled ? "Ad: insert shown" : "Ad: insert not filled");
            callback?.Invoke(filled);
        }

        public void ShowBanner() => Debug.Log("Ad: banner shown");
        public void CloseBanner() => Debug.Log("Ad: banner closed");
        public void toastText(string text) => Debug.Log("Toast: " + text);
        public void AnalyzeEvent(string name) => Debug.Log("Analyze: " + name);
    }
}
