// Stand-in for the Unity engine (not the real product): assets and engine components (renderers, camera, canvas, animator, audio, text) that hold their values and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
    public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Shadowmap, RGB565, ARGB4444, ARGB1555, Default }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    [Flags] public enum DrivenTransformProperties { None = 0, AnchoredPositionX = 2, AnchoredPositionY = 4, AnchoredPosition = 6, AnchorMinX = 128, AnchorMinY = 256, AnchorMaxX = 512, AnchorMaxY = 1024, Anchors = 1920, SizeDeltaX = 4096, SizeDeltaY = 8192, SizeDelta = 12288 }
    /// <summary>Marks which properties of a RectTransform a layout drives (an editor lock); the stand-in has no editor, so Add and Clear do nothing.</summary>
    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
        public void Clear() { }
    }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum SpriteMeshType { FullRect, Tight }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height; format = textureFormat;
            pixels = new Color32[Math.Max(0, width * height)];
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        /// <summary>Takes the size from a PNG or JPEG header; the pixels stay blank.</summary>
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            // The format stays as constructed here, whereas Unity's LoadImage turns it to ARGB32
            // for PNG data and RGB24 for JPEG data.
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xC3) { Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]); return true; }
                    i += 2 + (data[i + 2] << 8 | data[i + 3]);
                }
            }
            return false;
        }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color32[Math.Max(0, w * h)]; return true; }
        /// <summary>
        /// Does nothing here, whereas Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        /// <summary>
        /// Out-of-range coordinates give clear here, whereas Unity clamps or repeats them by the
        /// texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? (Color)pixels[y * width + x] : Color.clear; }
        /// <summary>
        /// Leaves the pixels blank, whereas Unity's ReadPixels copies them from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        /// <summary>
        /// An empty array here, whereas Unity returns the encoded JPEG bytes.
        /// </summary>
        public byte[] EncodeToJPG() { return new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return new byte[0]; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; }
        public bool Create() { return true; }
        public void Release() { }
        /// <summary>
        /// Each call makes a new texture and ReleaseTemporary does nothing, whereas Unity reuses
        /// pooled temporary textures.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Vector2 textureRectOffset { get { return Vector2.zero; } }
        /// <summary>
        /// Centred on zero here, whereas in Unity the bounds sit off the pivot, so only a centred
        /// pivot gives a zero centre.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        /// <summary>
        /// Fixed full-texture corners here, not the sprite's own rect within its texture as in
        /// Unity.
        /// </summary>
        public Vector2[] uv { get { return new[] { Vector2.zero, Vector2.up, Vector2.one, Vector2.right }; } }
        public Vector2[] vertices { get { return new Vector2[4]; } }
        public ushort[] triangles { get { return new ushort[] { 0, 1, 2, 2, 3, 0 }; } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit, border = border, name = texture?.name ?? "" };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always a new shader of that name here, whereas Unity's Find returns null for a shader it
        /// does not know.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
        public static void SetGlobalVector(string name, Vector4 value) { globals[name] = value; }
        public static void SetGlobalColor(string name, Color value) { globals[name] = value; }
        public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
        public int renderQueue { get { return 2000; } }
        public bool isSupported { get { return true; } }
    }

    /// <summary>Holds its shader and the properties set on it, by name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue;
            foreach (var p in source.props) props[p.Key] = p.Value;
            keywords.UnionWith(source.keywords);
            name = source.name;
        }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        /// <summary>
        /// Values set by property id are kept apart from those set by name, so SetColor(id) is not
        /// seen by GetColor(name); in Unity an id from Shader.PropertyToID and its name address the
        /// same property.
        /// </summary>
        static string Key(int id) { return "#" + id; }
        T Get<T>(string n, T d) { return props.TryGetValue(n, out object v) && v is T t ? t : d; }
        public void SetColor(string n, Color v) { props[n] = v; }
        public void SetColor(int id, Color v) { props[Key(id)] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public Color GetColor(int id) { return Get(Key(id), Color.white); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public void SetFloat(int id, float v) { props[Key(id)] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public float GetFloat(int id) { return Get(Key(id), 0f); }
        public void SetInt(string n, int v) { props[n] = (float)v; }
        public void SetInt(int id, int v) { props[Key(id)] = (float)v; }
        public int GetInt(string n) { return (int)Get(n, 0f); }
        public int GetInt(int id) { return (int)Get(Key(id), 0f); }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public Vector4 GetVector(int id) { return Get(Key(id), Vector4.zero); }
        public void SetTexture(string n, Texture v) { props[n] = v; }
        public void SetTexture(int id, Texture v) { props[Key(id)] = v; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public Texture GetTexture(int id) { return Get<Texture>(Key(id), null); }
        public void SetTextureOffset(string n, Vector2 v) { props[n + "_ST_offset"] = v; }
        public void SetTextureScale(string n, Vector2 v) { props[n + "_ST_scale"] = v; }
        public Vector2 GetTextureScale(string n) { return Get(n + "_ST_scale", Vector2.one); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        /// <summary>
        /// Kept apart from colors here, whereas in Unity colors and colors32 read and write one
        /// vertex colour channel.
        /// </summary>
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount { get { return vertices.Length; } }
        /// <summary>
        /// Kept as set and never recomputed, whereas Unity recalculates the bounds when triangles
        /// are assigned.
        /// </summary>
        public Bounds bounds { get; set; }
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; }
        public void SetColors(List<Color> c) { colors = c.ToArray(); }
        public void SetColors(List<Color32> c) { colors32 = c.ToArray(); }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Unity's mesh getter first swaps in a copy of the shared mesh so that edits stay on this
        /// filter; here mesh and sharedMesh are one and the same.
        /// </summary>
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] _materials = new Material[0];
        public bool enabled { get; set; } = true;
        /// <summary>
        /// True whenever enabled and active here, whereas in Unity it means some camera currently
        /// sees the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Gives the shared material itself here, whereas Unity's material getter copies it for
        /// this renderer first.
        /// </summary>
        public Material material { get { return _materials.Length > 0 ? _materials[0] : null; } set { _materials = value == null ? new Material[0] : new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return _materials; } set { _materials = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
        public bool receiveShadows { get; set; }
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
        /// <summary>
        /// A zero-size box at the transform here, not the world box round what the renderer draws
        /// as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public float widthMultiplier { get; set; } = 1f;
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged MainCamera; the scenes are not loaded here, so when there is none, one is made (as a new scene has).</summary>
        public static Camera main
        {
            get
            {
                Camera cam = allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
                if (cam != null) return cam;
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                go.transform.position = new Vector3(0f, 0f, -10f);
                return go.AddComponent<Camera>();
            }
        }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
        /// <summary>
        /// The setter ignores its value here, whereas Unity's sets the camera's viewport from it.
        /// </summary>
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } set { } }
        /// <summary>
        /// The setter ignores its value here, whereas Unity's keeps the given aspect until
        /// ResetAspect.
        /// </summary>
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; } }
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (orthographic) return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
                float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                return new Matrix4x4 { m00 = f / aspect, m11 = f, m22 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane), m23 = -2f * farClipPlane * nearClipPlane / (farClipPlane - nearClipPlane), m32 = -1f };
            }
            // Ignored here, so the matrix always comes from the camera's settings, whereas Unity
            // keeps a set matrix until ResetProjectionMatrix.
            set { }
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
            float w = c.w == 0 ? 1 : c.w;
            return new Vector3((c.x / w + 1f) / 2f, (c.y / w + 1f) / 2f, -v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect pr = pixelRect;
            return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Matrix4x4 inv = (projectionMatrix * worldToCameraMatrix).inverse;
            Vector3 near = inv.MultiplyPoint(new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, -1f));
            Vector3 far = inv.MultiplyPoint(new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, 1f));
            Vector3 dir = (far - near).normalized;
            Vector3 fwd = transform.forward;
            float along = Vector3.Dot(dir, fwd);
            Vector3 origin = orthographic ? near - fwd * nearClipPlane : transform.position;
            return orthographic ? origin + fwd * position.z : origin + dir * (along == 0 ? 0 : position.z / along);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pr = pixelRect;
            return ViewportToWorldPoint(new Vector3(pr.width == 0 ? 0 : (position.x - pr.x) / pr.width, pr.height == 0 ? 0 : (position.y - pr.y) / pr.height, position.z));
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 b = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }
        public void Render() { }
        public void CopyFrom(Camera other)
        {
            orthographicSize = other.orthographicSize; orthographic = other.orthographic; fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane; depth = other.depth; cullingMask = other.cullingMask; backgroundColor = other.backgroundColor;
            clearFlags = other.clearFlags; targetTexture = other.targetTexture; rect = other.rect;
            transform.position = other.transform.position; transform.rotation = other.transform.rotation;
        }
    }

    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

    public class Canvas : Behaviour
    {
        public static event Action willRenderCanvases;
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public int sortingOrder { get; set; }
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        public static void ForceUpdateCanvases() { willRenderCanvases?.Invoke(); }
    }

    public class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        Color color = Color.white;
        public int materialCount { get; set; }
        public void SetAlpha(float a) { alpha = a; }
        public void SetColor(Color c) { color = c; }
        public Color GetColor() { return color; }
        public void SetTexture(Texture texture) { }
        public void Clear() { }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public int fontSize { get { return 14; } }
        /// <summary>
        /// True for every character here, whereas Unity checks the font's own character set.
        /// </summary>
        public bool HasCharacter(char c) { return true; }
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize, resizeTextMaxSize;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Color32 color;
    }

    public struct UILineInfo { public int startCharIdx; public int height; public float topY; }
    public struct UICharInfo { public Vector2 cursorPos; public float charWidth; }

    /// <summary>Measures text with a plain estimate: each character half the font size wide, lines 1.15 font sizes high; four vertices a character.</summary>
    public class TextGenerator
    {
        readonly List<UILineInfo> lineList = new List<UILineInfo>();
        readonly List<UIVertex> vertList = new List<UIVertex>();
        readonly List<UICharInfo> charList = new List<UICharInfo>();
        public TextGenerator() { }
        public TextGenerator(int initialCapacity) { }
        public int vertexCount { get { return vertList.Count; } }
        public IList<UILineInfo> lines { get { return lineList; } }
        public IList<UICharInfo> characters { get { return charList; } }
        public IList<UIVertex> verts { get { return vertList; } }
        public Rect rectExtents { get; private set; }
        public int fontSizeUsedForBestFit { get; private set; }

        static float CharWidth(TextGenerationSettings s) { return Math.Max(1, s.fontSize) * 0.5f; }
        static float LineHeight(TextGenerationSettings s) { return Math.Max(1, s.fontSize) * 1.15f * (s.lineSpacing == 0 ? 1 : s.lineSpacing); }
        static string Plain(string text, bool rich) { return rich ? System.Text.RegularExpressions.Regex.Replace(text ?? "", "<[^>]+>", "") : text ?? ""; }

        static List<string> Wrap(string text, TextGenerationSettings s)
        {
            var result = new List<string>();
            float maxWidth = s.horizontalOverflow == HorizontalWrapMode.Wrap && s.generationExtents.x > 0 ? s.generationExtents.x : float.MaxValue;
            int perLine = Math.Max(1, (int)Math.Min(int.MaxValue, maxWidth / CharWidth(s)));
            foreach (string line in text.Split('\n'))
            {
                string rest = line;
                // Cuts at a fixed character count rather than at word breaks as Unity does: with a
                // 100-wide extent and font size 20 each character is 10 wide, so a 25-character
                // line becomes lines of 10, 10 and 5.
                while (rest.Length > perLine) { result.Add(rest.Substring(0, perLine)); rest = rest.Substring(perLine); }
                result.Add(rest);
            }
            return result;
        }
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            string plain = Plain(str, settings.richText);
            return plain.Split('\n').Max(l => l.Length) * CharWidth(settings);
        }
        public float GetPreferredHeight(string str, TextGenerationSettings settings) { return Wrap(Plain(str, settings.richText), settings).Count * LineHeight(settings); }
        /// <summary>
        /// Alignment, pivot, best fit, vertical overflow, style and scale factor are ignored here,
        /// so lines stack down from y 0 at the left, whereas Unity places and sizes text by them.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            string text = Plain(str, settings.richText);
            lineList.Clear(); vertList.Clear(); charList.Clear();
            float w = CharWidth(settings), h = LineHeight(settings), y = 0;
            int start = 0;
            foreach (string l in Wrap(text, settings))
            {
                lineList.Add(new UILineInfo { startCharIdx = start, height = (int)h, topY = y });
                for (int i = 0; i < l.Length; i++)
                {
                    float x = i * w;
                    charList.Add(new UICharInfo { cursorPos = new Vector2(x, y), charWidth = w });
                    foreach (Vector2 p in new[] { new Vector2(x, y), new Vector2(x + w, y), new Vector2(x + w, y - h), new Vector2(x, y - h) })
                        vertList.Add(new UIVertex { position = p, color = settings.color });
                }
                // Start indices count only the plain characters of earlier lines, leaving out
                // newlines and stripped tags, whereas Unity's index the string given.
                start += l.Length; y -= h;
            }
            // Always the requested size here, since no fitting is done, whereas Unity reports the
            // size best fit chose.
            fontSizeUsedForBestFit = settings.fontSize;
            rectExtents = new Rect(0, y, GetPreferredWidth(str, settings), -y);
            return true;
        }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, NintendoNetworkAccount, Social, Search }
    public class TouchScreenKeyboard
    {
        public static bool isSupported { get { return false; } }
        public static bool visible { get { return false; } }
        public static Rect area { get { return Rect.zero; } }
        public string text { get; set; } = "";
        public bool active { get; set; }
        /// <summary>
        /// Always true here, so a keyboard counts as finished as soon as it opens, whereas in Unity
        /// it turns true when the user closes it.
        /// </summary>
        public bool done { get { return true; } }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false)
        {
            return new TouchScreenKeyboard { text = text ?? "" };
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Evaluates its keys as a Hermite spline, as the engine does.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        /// <summary>
        /// A key at a time already held is added as a duplicate here, whereas Unity's AddKey
        /// refuses it and returns -1.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            var list = keys.ToList(); list.Add(key); list.Sort((a, b) => a.time.CompareTo(b.time));
            keys = list.ToArray();
            return Array.IndexOf(keys, key);
        }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 0;
            while (keys[i + 1].time < time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0) return b.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * m0 + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * m1;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            // Equal times make this tangent infinite or NaN and the curve keeps both keys, whereas
            // Unity's Linear returns a one-key curve in that case.
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, 0), new Keyframe(timeEnd, valueEnd, 0, 0));
        }
    }

    [Serializable] public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color col, float time) { color = col; this.time = time; } }
    [Serializable] public struct GradientAlphaKey { public float alpha; public float time; public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; } }
    public enum GradientMode { Blend, Fixed }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public GradientMode mode { get; set; }
        public Color Evaluate(float time)
        {
            Color c = Eval(colorKeys.Select(k => (k.time, (Color)k.color)).ToArray(), time);
            float a = Eval(alphaKeys.Select(k => (k.time, new Color(k.alpha, 0, 0))).ToArray(), time).r;
            return new Color(c.r, c.g, c.b, a);
        }
        Color Eval((float time, Color c)[] keys, float t)
        {
            if (keys.Length == 0) return Color.white;
            keys = keys.OrderBy(k => k.time).ToArray();
            if (t <= keys[0].time) return keys[0].c;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return mode == GradientMode.Fixed ? keys[i].c : Color.Lerp(keys[i - 1].c, keys[i].c, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].c;
        }
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }
    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        /// <summary>
        /// Every ray misses here, whereas Unity tests the ray against the collider's shape.
        /// </summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider?.transform; } }
    }

    /// <summary>No physics scene here: rays hit nothing.</summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return false; }
    }

    public static class RectTransformUtility
    {
        static Vector3 WorldToLocalScreen(Camera cam, Vector3 world) { return cam == null ? world : cam.WorldToScreenPoint(world); }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return WorldToLocalScreen(cam, worldPoint); }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            if (cam == null) { worldPoint = screenPoint; return true; }
            Ray ray = cam.ScreenPointToRay(screenPoint);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            if (!plane.Raycast(ray, out float enter)) { worldPoint = Vector3.zero; return false; }
            worldPoint = ray.GetPoint(enter);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local) && rect.rect.Contains(local);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}

namespace UnityEngine.U2D
{
    /// <summary>Only named by a using directive of the game.</summary>
    public class SpriteAtlas : Object { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>Only named by a using directive of the game.</summary>
    public class LocalUser { }
}
