// Stand-in for the SDK's analytics: each call prints one line with its arguments.
using UnityEngine;

namespace BelviNia.TJAndroid.Ads
{
    public static class TJGA
    {
        public static void T08(string level) => Debug.Log("TJGA.T08: " + level);
        public static void T09(float progress, string input, int selectChanges) => Debug.Log("TJGA.T09: " + progress + " " + input + " " + selectChanges);
        public static void T0U(string name) => Debug.Log("TJGA.T0U: " + name);
        public static void T0V(string name) => Debug.Log("TJGA.T0V: " + name);
        public static void Event(string name) => Debug.Log("TJGA.Event: " + name);
    }
}
