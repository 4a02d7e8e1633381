/*
 * Sets its Speed to 4, destroys itself once no camera renders it, and sets to 0 the Speed of any
 * other log entering its trigger.
 */
using UnityEngine;

public class LogScript : RoadObjectScript
{
    protected override void Start()
    {
        base.Start();
        SetSpeed();
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        LogScript otherLog = coll.GetComponent<LogScript>();
        if (!otherLog)
        {
            return;
        }
        otherLog.Speed = 0;
    }

    protected override void SetSpeed()
    {
        Speed = 4;
    }
}
