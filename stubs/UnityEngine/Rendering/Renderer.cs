// Stand-in for UnityEngine's renderers, TextMesh and ParticleSystem (the Unity engine is not here):
// they keep what is set and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class TrailRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class ParticleSystem : Component
    {
        internal int emitted;
        /// <summary>
        /// Emit only adds to a counter here; Unity's ParticleSystem creates and simulates the
        /// particles.
        /// </summary>
        public void Emit(int count) { emitted += count; }
    }

    public enum PrimitiveType { Quad = 5 }
}
