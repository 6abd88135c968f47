// Stand-in for the Umeng analytics SDK: each call prints one line with its argument.
using UnityEngine;

namespace Umeng
{
    public static class GA
    {
        public static void StartLevel(string level) => Debug.Log("Umeng.StartLevel: " + level);
        public static void FinishLevel(string level) => Debug.Log("Umeng.FinishLevel: " + level);
    }
}
