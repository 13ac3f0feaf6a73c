// Stand-in for UnityEngine's rendering, particle and audio parts: they keep their state and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Material : Object
  {
    private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
    private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
    private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
    public Vector2 mainTextureScale = new Vector2(1, 1);
    public int renderQueue = 2000;

    /// <summary>
    /// (stand-in) A blank material, the art's placeholder.
    /// </summary>
    public Material() { }

    public Material(Material source)
    {
      name = source.name;
      colors = new Dictionary<string, Color>(source.colors);
      vectors = new Dictionary<string, Vector4>(source.vectors);
      offsets = new Dictionary<string, Vector2>(source.offsets);
      mainTextureScale = source.mainTextureScale;
      renderQueue = source.renderQueue;
    }

    public Color color
    {
      get { return GetColor("_Color"); }
      set { SetColor("_Color", value); }
    }

    public void SetColor(string property, Color value) { colors[property] = value; }
    public void SetVector(string property, Vector4 value) { vectors[property] = value; }
    public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }

    public Color GetColor(string property)
    {
      Color value;
      return colors.TryGetValue(property, out value) ? value : Color.white;
    }

    public Vector2 GetTextureOffset(string property)
    {
      Vector2 value;
      return offsets.TryGetValue(property, out value) ? value : Vector2.zero;
    }
  }

  public class Renderer : Component
  {
    public Material sharedMaterial;
    public int lightmapIndex = 255;
    [NonSerialized] private bool instanced;

    /// <summary>
    /// A copy of the shared material for this renderer, made on first use.
    /// </summary>
    public Material material
    {
      get
      {
        if (!instanced)
          sharedMaterial = new Material(sharedMaterial);
        instanced = true;
        return sharedMaterial;
      }
      set
      {
        sharedMaterial = value;
        instanced = true;
      }
    }
  }

  public class MeshRenderer : Renderer { }

  public class Mesh : Object
  {
    private Vector3[] vertexArray = new Vector3[0];
    private Vector2[] uvArray = new Vector2[0];

    public Vector3[] vertices
    {
      get { return (Vector3[]) vertexArray.Clone(); }
      set
      {
        vertexArray = (Vector3[]) value.Clone();
        RecalculateBounds();
      }
    }

    public Vector2[] uv
    {
      get { return (Vector2[]) uvArray.Clone(); }
      set { uvArray = (Vector2[]) value.Clone(); }
    }

    public Bounds bounds { get; private set; }

    public void RecalculateBounds()
    {
      if (vertexArray.Length == 0)
        return;
      Vector3 min = vertexArray.Aggregate(Vector3.Min), max = vertexArray.Aggregate(Vector3.Max);
      bounds = new Bounds((min + max) / 2, max - min);
    }
  }

  public class MeshFilter : Component
  {
    public Mesh sharedMesh;
    [NonSerialized] private bool instanced;

    /// <summary>
    /// A copy of the shared mesh for this filter, made on first use.
    /// </summary>
    public Mesh mesh
    {
      get
      {
        if (!instanced)
          sharedMesh = new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices, uv = sharedMesh.uv };
        instanced = true;
        return sharedMesh;
      }
      set
      {
        sharedMesh = value;
        instanced = true;
      }
    }
  }

  public class Texture2D : Object
  {
    private readonly Color[] pixels;

    public Texture2D(int width, int height)
    {
      this.width = width;
      this.height = height;
      pixels = new Color[width * height];
    }

    public int width { get; private set; }
    public int height { get; private set; }

    /// <summary>
    /// Coordinates wrap around, as on a repeating texture.
    /// </summary>
    private int Index(int x, int y)
    {
      // Every coordinate wraps here, whatever the wrap mode; Unity's GetPixel clamps or repeats
      // out-of-range coordinates according to the texture's wrapMode.
      return ((y % height + height) % height) * width + (x % width + width) % width;
    }

    public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
    public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
  }

  public class Sprite : Object { }

  public class LightmapData
  {
    public Texture2D lightmapFar;
  }

  public static class LightmapSettings
  {
    public static LightmapData[] lightmaps = new LightmapData[0];
  }

  public class Light : Behaviour
  {
    public float intensity = 1;
  }

  public class GUIText : Behaviour
  {
    public string text;
    private Material textMaterial;

    public Material material
    {
      get { return textMaterial ?? (textMaterial = new Material()); }
      set { textMaterial = value; }
    }
  }

  public class TextMesh : Component
  {
    public string text;
  }

  public class ParticleSystem : Component
  {
    public float startSpeed = 5;
    public float emissionRate = 10;

    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  public class AudioClip : Object { }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public float volume = 1;

    /// <summary>
    /// (stand-in) Each one-shot played, in order.
    /// </summary>
    [NonSerialized] public readonly List<AudioClip> OneShots = new List<AudioClip>();

    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    /// <summary>
    /// volumeScale is ignored here and only the clip is recorded; in Unity it scales the one-shot's
    /// loudness relative to volume.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volumeScale) { OneShots.Add(clip); }
  }
}
