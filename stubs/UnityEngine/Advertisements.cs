// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no ads are shown; an ad is ready
// once Initialize ran; Show reports at once, Finished once Initialize ran, else Failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause { internal get; set; }
        public Action<ShowResult> resultCallback { internal get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported =>
            Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;

        public static void Initialize(string appId, bool testMode) => initialized = true;

        public static bool isReady() => initialized;

        public static void Show(string zoneId, ShowOptions options) =>
            options?.resultCallback?.Invoke(initialized ? ShowResult.Finished : ShowResult.Failed);

        internal static void ResetState() => initialized = false;
    }
}
