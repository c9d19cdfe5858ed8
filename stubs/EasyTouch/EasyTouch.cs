// Stand-in for EasyTouch: the static gesture events the scripts listen to, raised when the host feeds a gesture.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// Detects no input: each event fires only when its Raise method is called, whereas EasyTouch
    /// raises them from the touches it reads each frame.
    /// </summary>
    public class EasyTouch
    {
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void Swipe2FingersHandler(Gesture gesture);
        public delegate void TouchStart2FingersHandler(Gesture gesture);
        public delegate void TouchUp2FingersHandler(Gesture gesture);
        public delegate void Cancel2FingersHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);

        public static event SwipeHandler On_Swipe;
        public static event Swipe2FingersHandler On_Swipe2Fingers;
        public static event TouchStart2FingersHandler On_TouchStart2Fingers;
        public static event TouchUp2FingersHandler On_TouchUp2Fingers;
        public static event Cancel2FingersHandler On_Cancel2Fingers;
        public static event SimpleTapHandler On_SimpleTap;

        static EasyTouch()
        {
            UnityHost.Resetting += () =>
            {
                On_Swipe = null;
                On_Swipe2Fingers = null;
                On_TouchStart2Fingers = null;
                On_TouchUp2Fingers = null;
                On_Cancel2Fingers = null;
                On_SimpleTap = null;
            };
        }

        // Host side: feed a gesture.
        public static void RaiseSwipe(Gesture gesture) => On_Swipe?.Invoke(gesture);
        public static void RaiseSwipe2Fingers(Gesture gesture) => On_Swipe2Fingers?.Invoke(gesture);
        public static void RaiseTouchStart2Fingers(Gesture gesture) => On_TouchStart2Fingers?.Invoke(gesture);
        public static void RaiseTouchUp2Fingers(Gesture gesture) => On_TouchUp2Fingers?.Invoke(gesture);
        public static void RaiseCancel2Fingers(Gesture gesture) => On_Cancel2Fingers?.Invoke(gesture);
        public static void RaiseSimpleTap(Gesture gesture) => On_SimpleTap?.Invoke(gesture);
    }
}
