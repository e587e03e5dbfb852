// Stand-in for Unity's built-in components and assets that the scripts touch: Renderer and Material (colour,
// textures, lightmap fields; nothing is drawn), Camera, AudioListener, GUITexture, ParticleEmitter,
// and blank Texture2D placeholders for missing art.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    // A blank placeholder: the game's art is not here.
    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        public Material() { }
        public Material(Material source)
        {
            if (source == null) return;
            foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
        public bool receiveShadows { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapTilingOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public bool isPartOfStaticBatch { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public void Render(int material) { }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Host.MainCamera(); } }
        public float depth { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
    }

    public class AudioListener : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Color color { get; set; }
    }

    // Legacy particles: emit is kept; nothing is drawn.
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }
}
