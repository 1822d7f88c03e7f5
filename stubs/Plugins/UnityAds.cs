// Stand-in for Unity Ads (UnityEngine.Advertisements), a rewarded-video service with no videos:
// it is supported and ready once initialized; Show prints "[Ads] video shown", and when the video
// has "played" (VideoSeconds of unscaled game time later, counted by a small GameObject that then
// goes) it reports ShowResult.Finished to the ShowOptions' resultCallback. The result comes later, not inside Show,
// because the game subscribes to its reward only after calling Show (AdsToGiveItemManager).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>How long a video "plays", in seconds of game time (unscaled).</summary>
        public const float VideoSeconds = 1f;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady() { return isInitialized && !isShowing; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Action<ShowResult> callback = showOptions != null ? showOptions.resultCallback : null;
            if (!IsReady())
            {
                if (callback != null) callback(ShowResult.Failed);
                return;
            }
            Debug.Log("[Ads] video shown");
            isShowing = true;
            var player = new GameObject("[Ads video]").AddComponent<AdVideoPlayback>();
            Object.DontDestroyOnLoad(player.gameObject);   // the video plays on over a scene change
            player.done = () =>
            {
                isShowing = false;
                if (callback != null) callback(ShowResult.Finished);
            };
        }
    }

    /// <summary>Counts a shown video's time and then reports its end (used by Advertisement.Show).</summary>
    public class AdVideoPlayback : MonoBehaviour
    {
        internal Action done;
        float left = Advertisement.VideoSeconds;

        void Update()
        {
            left -= Time.unscaledDeltaTime;
            if (left > 0 || done == null) return;
            Action report = done;
            done = null;
            Destroy(gameObject);
            report();
        }
    }
}
