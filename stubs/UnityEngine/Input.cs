// Stand-in for the Unity engine (not Unity's code): keyboard and mouse input, put in by the host (see StandIn).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(),
            up = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
    }

    // Unity's values, for the keys the scripts and the host name.
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F12 = 293,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
    }
}
