// Stand-in for the Unity engine: textures, sprites, materials and what draws (renderers, TextMesh, LineRenderer, ParticleSystem, Canvas): state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // No pixels are kept: only the size.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            texture == null ? null : new Sprite { name = texture.name };
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material _material;
        // As in Unity, the renderer's material is its own instance.
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class LineRenderer : Renderer
    {
        List<Vector3> positions = new List<Vector3>(); // Instantiate gives a copy a list of its own

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
