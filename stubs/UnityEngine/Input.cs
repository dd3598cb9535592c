// Stand-in for the Unity engine: touch and mouse input, set by the start program.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch? touch;
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseReleased;

        public static int touchCount => touch == null ? 0 : 1;

        public static Touch GetTouch(int index) => touch.Value;

        public static bool GetMouseButton(int button) => mouseHeld;

        public static bool GetMouseButtonUp(int button) => mouseReleased;

        /// <summary>Puts a finger at a screen position for the next frame.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position) => touch = new Touch { phase = phase, position = position };

        /// <summary>After a frame a lifted finger is gone and a held one stands still.</summary>
        internal static void Next()
        {
            if (touch?.phase == TouchPhase.Ended) touch = null;
            else if (touch != null) SetTouch(TouchPhase.Stationary, touch.Value.position);
        }
    }
}
