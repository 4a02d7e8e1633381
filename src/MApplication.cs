using UnityEngine;

/// <summary>
/// The application's shared state: one profile, the pause flag and the part of the world that the
/// main camera shows. The instance is always there.
/// </summary>
public class MApplication {
    private static MApplication _instance;

    public static MApplication instance
    {
        get
        {
            if (_instance == null)
                _instance = new MApplication();
            return _instance;
        }
    }

    public BaseProfile profile = new BaseProfile();
    public bool pause;

    /// <summary>
    /// The world rectangle that Camera.main shows; x and y are its lower left corner.
    /// </summary>
    public Rect worldViewArea
    {
        get
        {
            Camera cam = Camera.main;
            float height = cam.orthographicSize * 2;
            float width = height * cam.aspect;
            Vector3 center = cam.transform.position;
            return new Rect(center.x - width / 2, center.y - height / 2, width, height);
        }
    }
}
