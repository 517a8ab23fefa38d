// Stand-in for the engine's drawing types (UnityEngine): Renderer, Material, Light and the texture
// and font placeholders. Nothing is drawn; the state is kept for the scripts and the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }

        internal Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
    }

    public class Renderer : Component
    {
        [SerializeField] bool enabledField = true;
        public bool enabled { get => enabledField; set => enabledField = value; }

        /// <summary>Each renderer has a material of its own.</summary>
        public Material material = new Material();
    }

    public class Light : Behaviour { }
}
