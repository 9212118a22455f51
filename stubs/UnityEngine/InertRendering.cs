// Stand-in for Unity's rendering types (Camera, textures, sprites, materials, meshes, renderers, particles,
// RenderSettings): they keep the values set on them; nothing is drawn. Assets are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32,
        Depth,
        ARGBHalf
    }

    public enum RenderTextureReadWrite
    {
        Default,
        Linear,
        sRGB
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum PrimitiveType
    {
        Sphere,
        Capsule,
        Cylinder,
        Cube,
        Plane,
        Quad
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        Color32[] pixels = new Color32[0];

        public void SetPixels32(Color32[] colors)
        {
            pixels = (Color32[])colors.Clone();
        }

        // The pixel nearest to (u, v); a texture with no pixels set is clear.
        public Color GetPixelBilinear(float u, float v)
        {
            if (width <= 0 || height <= 0 || pixels.Length < width * height)
            {
                return new Color(0, 0, 0, 0);
            }
            // u and v outside 0 to 1 are clamped to the edge pixel, unlike Unity, where the
            // texture's wrap mode decides, repeating by default.
            int x = (int)Mathf.Clamp(u * width, 0, width - 1);
            int y = (int)Mathf.Clamp(v * height, 0, height - 1);
            return pixels[y * width + x];
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture()
        {
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            return new RenderTexture { width = width, height = height };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }

        public void Release()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
        public Rect textureRect { get; set; }
        public Rect rect { get; set; }
    }

    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Every name gives a shader here, unlike Unity, where a shader that cannot be found
            // gives null.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material()
        {
        }

        // A copy of the source, as a renderer's own material starts.
        internal Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        // Nothing is drawn, so the material's texture slots are not kept.
        public void SetTexture(string name, Texture value)
        {
        }
    }

    public class Mesh : Object
    {
    }

    public class Camera : Behaviour
    {
        // The first enabled camera of the scene tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public RenderTexture targetTexture { get; set; }

        // No projection is simulated: screen space and world space are the same plane.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Every ray points along +z from the given point, unlike Unity, where the camera's
            // position, rotation and projection set the ray.
            return new Ray(position, new Vector3(0, 0, 1));
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        Material own;
        // the renderer's own copy of its shared material, made when first asked for
        public Material material
        {
            get { return own ?? (own = sharedMaterial != null ? new Material(sharedMaterial) : null); }
            set { own = value; }
        }
        Material shared;
        // a placeholder's renderer has the (blank) material its prefab would give it
        public Material sharedMaterial
        {
            get { return shared ?? (shared = go != null && go.placeholder ? new Material() : null); }
            set { shared = value; }
        }
        public Material[] sharedMaterials { get; set; } = new Material[0];
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        // Nothing is drawn, so the line's points and colours have no use; its point count is kept.
        public int positionCount { get; set; }

        public void SetPositions(Vector3[] points)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public bool loop { get; set; }
        public float emissionRate { get; set; }
        public float startDelay { get; set; }
        public float startLifetime { get; set; }
        public float duration { get; set; }

        // No particle is simulated.
        public void Play(bool withChildren)
        {
        }

        public void Pause(bool withChildren)
        {
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static UnityEngine.Rendering.DefaultReflectionMode defaultReflectionMode { get; set; }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    public sealed class GUIText : Behaviour
    {
        public float lineSpacing { get; set; } = 1f;
    }
}

namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox,
        Custom
    }
}
