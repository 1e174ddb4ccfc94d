// Stand-in for UnityEngine.Input: the pointer position in screen pixels, which the host and the tests set.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
