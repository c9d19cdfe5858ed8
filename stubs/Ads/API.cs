// Stand-in for the ad service's _AD.API: no ad is ready unless a test says so; shown placements are kept.
using System.Collections.Generic;
using UnityEngine;

namespace _AD
{
    public static class API
    {
        private static bool ready;

        public static List<string> ShownPlacements { get; } = new List<string>();

        static API()
        {
            UnityHost.Resetting += () =>
            {
                ready = false;
                ShownPlacements.Clear();
            };
        }

        // Test side: whether an ad is loaded.
        public static void SetReady(bool isReady) => ready = isReady;

        public static bool Can_Show_Ad(string placement) => ready;

        public static void Show_Ad(string placement)
        {
            if (ready)
                ShownPlacements.Add(placement);
        }
    }
}
