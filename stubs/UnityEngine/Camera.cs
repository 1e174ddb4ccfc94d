// Stand-in for the engine's Camera: plain projection maths between world, viewport and screen points
// against the Screen's size; Camera.main is the first enabled camera tagged MainCamera. Nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float? aspectOverride;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect { get => aspectOverride ?? (float)pixelWidth / Mathf.Max(1, pixelHeight); set => aspectOverride = value; }

        /// <summary>The first enabled camera tagged MainCamera in the scene.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        // Half height and half width of the view at the given depth along the camera's forward.
        private Vector2 HalfExtents(float depth)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents(local.z);
            return new Vector3(0.5f + local.x / (2f * half.x), 0.5f + local.y / (2f * half.y), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            var local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

        // From the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }
    }
}
