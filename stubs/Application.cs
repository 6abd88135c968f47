// Stand-in for Unity's UnityEngine.Application: the platform (env UNITY_PLATFORM), the data folder (env UNITY_PERSISTENT_DATA_PATH) and the network.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform => Enum.Parse<RuntimePlatform>(Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "LinuxPlayer");

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamesGraphics");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Reports a local network whenever any interface is up, never carrier data, unlike Unity
        /// on mobile.
        /// </summary>
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }
}
