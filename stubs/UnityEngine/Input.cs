// Stand-in for the engine's Input (UnityEngine): keys, mouse, touches and tilt, set by the host
// before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, LeftArrow, RightArrow, UpArrow, DownArrow, Escape, Mouse0 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseHeld, mousePressed;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Vector3 acceleration { get; internal set; }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => keys.Contains(key) || key == KeyCode.Mouse0 && mouseHeld;
        /// <summary>
        /// Only button 0 is tracked here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
    }
}
