// Stand-in for the engine's rendering module: renderers and mesh filters keep their materials, meshes,
// colours and sorting (nothing is drawn), RenderSettings keeps the scene's fog and skybox, LayerMask
// names layers from a settable table. Camera is in Camera.cs.pending (it needs the UI stand-in's Screen).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Mesh
    {
        private Vector3[] vertexArray = new Vector3[0];
        private int[] triangleArray = new int[0];

        public Mesh() { }
        /// <summary>
        /// A vertex array with fewer vertices than the current triangles reference is taken as it
        /// is in this stub, unlike Unity, which logs an error and refuses it.
        /// </summary>
        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public int[] triangles
        {
            get => (int[])triangleArray.Clone();
            set
            {
                int[] t = value ?? new int[0];
                if (t.Length % 3 != 0 || t.Any(i => i < 0 || i >= vertexArray.Length))
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return;
                }
                triangleArray = (int[])t.Clone();
            }
        }
    }

    public class Renderer : Component
    {
        private Material[] shared = new Material[0];
        private bool[] instanced = new bool[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => SetShared(0, value, false); }
        public Material[] sharedMaterials
        {
            get => (Material[])shared.Clone();
            set { shared = (Material[])(value ?? new Material[0]).Clone(); instanced = new bool[shared.Length]; }
        }
        // Reading material makes the renderer's own copy of its shared material, as the engine does.
        public Material material { get => Instance(0); set => SetShared(0, value, true); }
        public Material[] materials
        {
            get { for (int i = 0; i < shared.Length; i++) Instance(i); return (Material[])shared.Clone(); }
            set { sharedMaterials = value; for (int i = 0; i < instanced.Length; i++) instanced[i] = true; }
        }

        private void SetShared(int index, Material m, bool isInstance)
        {
            if (shared.Length <= index) { Array.Resize(ref shared, index + 1); Array.Resize(ref instanced, index + 1); }
            shared[index] = m;
            instanced[index] = isInstance;
        }

        private Material Instance(int index)
        {
            if (shared.Length <= index || shared[index] == null) return null;
            if (!instanced[index])
            {
                Material source = shared[index];
                shared[index] = new Material(source) { name = source.name + " (Instance)" };
                instanced[index] = true;
            }
            return shared[index];
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshFilter : Component
    {
        private bool instanced;
        public Mesh sharedMesh { get; set; }
        // Reading mesh makes the filter's own copy of its shared mesh, as the engine does.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) return null;
                if (!instanced) { string n = sharedMesh.name; sharedMesh = Instantiate(sharedMesh); sharedMesh.name = n + " Instance"; instanced = true; }
                return sharedMesh;
            }
            set { sharedMesh = value; instanced = true; }
        }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        static RenderSettings()
        {
            Defaults();
            EngineLoop.ResetHook += Defaults;
        }

        private static void Defaults()
        {
            fog = false;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogMode = FogMode.ExponentialSquared;
            fogDensity = 0.01f;
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            skybox = null;
        }

        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static FogMode fogMode { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Material skybox { get; set; }
    }

    public sealed class LightProbes : Object
    {
        // Light probes are not computed here.
        public static void TetrahedralizeAsync() { }
    }
}
