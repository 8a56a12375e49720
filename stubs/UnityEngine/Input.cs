// Stand-in for the Unity engine (UnityEngine): Input (mouse, keys, touches as plain state set by the host), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static bool mouseHeld, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] currentTouches = new Touch[0];
        static GameObject dragged;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // As on a device, the first touch also moves the mouse position.
        public static Touch[] touches
        {
            get => (Touch[])currentTouches.Clone();
            internal set
            {
                currentTouches = value;
                if (value.Length > 0) mousePosition = value[0].position;
            }
        }

        public static int touchCount => currentTouches.Length;
        public static Touch GetTouch(int index) => currentTouches[index];

        internal static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed == mouseHeld) return;
            mouseHeld = pressed;
            if (pressed) mouseDown = true;
            else mouseUp = true;
        }

        // The engine's mouse messages before Update: a press held into a frame picks the collider under the mouse, which
        // gets OnMouseDrag each frame the press is held and OnMouseUp at the release. (A host's tap sends OnMouseDown and
        // OnMouseUp itself.)
        internal static void SendMouseEvents()
        {
            if (mouseDown && mouseHeld && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out RaycastHit hit))
                dragged = hit.collider.gameObject;
            GameObject target = dragged;
            if (target == null) return;
            if (!mouseHeld) dragged = null;
            if (target.activeInHierarchy) target.Deliver(mouseHeld ? "OnMouseDrag" : "OnMouseUp");
        }

        internal static void PressKey(KeyCode key) => keysDown.Add(key);

        // Down/up states, key presses and touches last one frame.
        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
            currentTouches = new Touch[0];
        }

        internal static void Reset()
        {
            EndFrame();
            mouseHeld = false;
            dragged = null;
            mousePosition = Vector3.zero;
        }
    }
}
