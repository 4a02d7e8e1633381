using UnityEngine;

/// <summary>
/// Reads and sets a sprite object's scale, position and alpha; width and height are the sprite's
/// size in world units.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class MSprite : MonoBehaviour {

    public float scaleX
    {
        get { return transform.localScale.x; }
        set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
    }

    public float scaleY
    {
        get { return transform.localScale.y; }
        set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
    }

    public float width { get { return renderer.bounds.size.x; } }
    public float height { get { return renderer.bounds.size.y; } }

    public float x
    {
        get { return transform.position.x; }
        set { Vector3 p = transform.position; p.x = value; transform.position = p; }
    }

    public float y
    {
        get { return transform.position.y; }
        set { Vector3 p = transform.position; p.y = value; transform.position = p; }
    }

    public float alpha
    {
        get { return GetComponent<SpriteRenderer>().color.a; }
        set { SpriteRenderer sr = GetComponent<SpriteRenderer>(); Color c = sr.color; c.a = value; sr.color = c; }
    }
}
