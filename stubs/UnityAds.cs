// Stand-in for Unity Ads (UnityEngine.Advertisements): no video exists, so a shown ad reports Finished at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;
        public static bool isSupported => true;

        public static void Initialize(string appId)
        {
            gameId = appId;
            Console.WriteLine("Ad: Unity Ads initialised with " + (string.IsNullOrEmpty(appId) ? "no id" : appId));
        }

        /// <summary>
        /// True after any non-empty id, whatever the placement; Unity Ads checks the placement has
        /// loaded.
        /// </summary>
        public static bool IsReady(string placementId) => !string.IsNullOrEmpty(gameId);

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad: Unity ad " + placementId + " shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
