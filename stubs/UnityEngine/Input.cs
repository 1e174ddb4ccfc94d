// Stand-in for UnityEngine.Input: the pointer position in screen pixels and the mouse buttons, which the host
// and the tests set.
namespace UnityEngine
{
    public static class Input
    {
        private static readonly int[] downFrames = new int[3], upFrames = new int[3];
        private static readonly bool[] held = new bool[3];

        static Input() { EngineLoop.ResetHook += () => { System.Array.Clear(downFrames); System.Array.Clear(upFrames); System.Array.Clear(held); }; }

        public static Vector3 mousePosition { get; set; }

        /// <summary>Presses or releases the button; the next frame sees it go down or up.</summary>
        public static void SetMouseButton(int button, bool isPressed)
        {
            held[button] = isPressed;
            (isPressed ? downFrames : upFrames)[button] = Time.frameCount + 1;
        }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => downFrames[button] == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => upFrames[button] == Time.frameCount;
    }
}
