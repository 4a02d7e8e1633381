// Stand-in for UnityEngine's 2D rendering and physics, headless: SpriteRenderer with bounds from
// the sprite's size, position and scale, the orthographic Camera, Animator, and BoxCollider2D on
// oriented boxes (the engine sends the trigger messages).
using System;

namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
        internal bool visible;
        public abstract Bounds bounds { get; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                if (sprite == null)
                    return new Bounds(transform.position, new Vector3(0, 0));
                // Rotation is ignored, so the box stays the unrotated sprite size, unlike Unity,
                // whose bounds enclose the rotated sprite.
                var size = new Vector3(sprite.size.x * Math.Abs(scale.x), sprite.size.y * Math.Abs(scale.y));
                return new Bounds(transform.position + new Vector3((0.5f - sprite.pivot.x) * size.x, (0.5f - sprite.pivot.y) * size.y), size);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        /// <summary>
        /// This picks the first active object that has any Camera, with no regard to tag or
        /// enabled, whereas Unity takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.objects.Find(o => o.activeInHierarchy && o.GetComponent<Camera>() != null)?.GetComponent<Camera>(); } }
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set; the stand-in plays no animation.</summary>
        public string trigger { get; private set; }
        public void SetTrigger(string name) { trigger = name; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector3[] Corners();

        /// <summary>Separating axis test of two convex outlines.</summary>
        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3[] pa = a.Corners(), pb = b.Corners();
            foreach (Vector3[] poly in new[] { pa, pb })
                for (int i = 0; i < poly.Length; i++)
                {
                    Vector3 edge = poly[(i + 1) % poly.Length] - poly[i];
                    var axis = new Vector3(-edge.y, edge.x);
                    float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                    foreach (Vector3 p in pa) { float d = p.x * axis.x + p.y * axis.y; minA = Math.Min(minA, d); maxA = Math.Max(maxA, d); }
                    foreach (Vector3 p in pb) { float d = p.x * axis.x + p.y * axis.y; minB = Math.Min(minB, d); maxB = Math.Max(maxB, d); }
                    if (maxA < minB || maxB < minA)
                        return false;
                }
            return true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector3[] Corners()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { transform.TransformPoint(new Vector3(offset.x - x, offset.y - y)), transform.TransformPoint(new Vector3(offset.x + x, offset.y - y)),
                transform.TransformPoint(new Vector3(offset.x + x, offset.y + y)), transform.TransformPoint(new Vector3(offset.x - x, offset.y + y)) };
        }
    }
}
