/*
 * Reads lines from the notification text resource and passes them to PushNotification with an
 * interval in seconds: Hours times 3600, or 180 when test is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PushNotifications : MonoBehaviour
{
    public bool test;
    List<string> list = new List<string>();
    public int Hours = 12;
    int Minutes = 3;
    void Start()
    {
        list.Clear();
        TextAsset tex = Resources.Load("notification") as TextAsset;
        string[] lines = tex.text.Split('\n');
        list.AddRange(lines);
        new PushNotification(list.ToArray(), test ? Minutes * 60 : Hours * 3600);
    }

    void Update()
    {

    }
}
