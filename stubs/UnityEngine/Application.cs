// Stand-in for UnityEngine.Application: platform, network state (both settable by the host) and the data folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        // UNITY_PERSISTENT_DATA_PATH overrides the folder under the system temp dir.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Path.GetTempPath(), "unity-stand-in", "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }
}
