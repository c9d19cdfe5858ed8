// Stand-in for Nice Vibrations' MMVibrationManager: keeps the last haptic asked for and how many there were.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static HapticTypes LastHaptic { get; private set; } = HapticTypes.None;
        public static int HapticCount { get; private set; }

        static MMVibrationManager()
        {
            UnityHost.Resetting += () =>
            {
                LastHaptic = HapticTypes.None;
                HapticCount = 0;
            };
        }

        /// <summary>
        /// Records only; never vibrates, unlike Nice Vibrations.
        /// </summary>
        public static void Haptic(HapticTypes type)
        {
            LastHaptic = type;
            HapticCount++;
        }
    }
}
