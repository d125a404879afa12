// Stand-in for Unity's Input System package (UnityEngine.InputSystem): not Unity. The host presses
// keys for one frame and moves the mouse.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum Key { Enter, NumpadEnter, Escape }

    public class KeyControl
    {
        public bool wasPressedThisFrame { get; internal set; }
    }

    public class Keyboard
    {
        readonly Dictionary<Key, KeyControl> keys = new Dictionary<Key, KeyControl>();

        public static Keyboard current { get; } = new Keyboard();

        public KeyControl this[Key key] => keys.TryGetValue(key, out KeyControl control) ? control : keys[key] = new KeyControl();

        /// <summary>The key counts as pressed until the end of the next frame.</summary>
        public void Press(Key key) => this[key].wasPressedThisFrame = true;

        internal void Release()
        {
            foreach (KeyControl control in keys.Values)
                control.wasPressedThisFrame = false;
        }
    }

    public class Vector2Control
    {
        internal Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }
}
