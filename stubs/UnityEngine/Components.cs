// Stand-in for Unity's 2D physics components, renderers and UI graphics: plain holders of the
// values the game sets and reads; Engine.Frame does the physics step. Not Unity's code.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale;
        public bool simulated = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Collision2D(Collider2D collider) { this.collider = collider; }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public bool flipX, flipY;
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Clear does nothing in this stub, unlike Unity, where it removes the trail's points.
        /// </summary>
        public void Clear() { }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sizes the image to its sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }
}
