/*
 * Wraps an Android Java notification plugin through Unity's JNI bridge. Each public call looks up
 * the current Unity player activity and fetches the plugin's singleton from its static instance
 * method. It passes that activity as context, then invokes one plugin method. The constructor
 * schedules the given messages at an interval, and does nothing off Android. getSend and
 * currentMessage read plugin state back.
 */
using System;
using UnityEngine;

public class PushNotification
{
    public string[] strings;

    private AndroidJavaObject playerActivityContext;

    private AndroidJavaObject notificationObject;

    public PushNotification(string[] messages, int timeIntervalSeconds)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The using blocks dispose the Java class references, while the activity and plugin
            // objects stay in fields.
            using (var activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                playerActivityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            using (var pluginClass = new AndroidJavaClass("com.prilavo.pushnotifications.PushNotifications"))
            {
                if (pluginClass != null)
                {
                    notificationObject = pluginClass.CallStatic<AndroidJavaObject>("instance");
                    notificationObject.Call("setContext", playerActivityContext);
                    // The message array and interval in seconds go to the Java side unchanged.
                    notificationObject.Call("SendNotification", messages, timeIntervalSeconds);
                }
            }
        }
    }

    /// <summary>
    /// Context is fetched again on every call, so the plugin always holds the current activity. The
    /// result stays false if the plugin class reference comes back null.
    /// </summary>
    public bool getSend()
    {
        bool res = false;
        using (var activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            playerActivityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        using (var pluginClass = new AndroidJavaClass("com.prilavo.pushnotifications.PushNotifications"))
        {
            if (pluginClass != null)
            {
                notificationObject = pluginClass.CallStatic<AndroidJavaObject>("instance");
                notificationObject.Call("setContext", playerActivityContext);
                res = notificationObject.Call<bool>("getSend");
            }

        }

        return res;
    }


    /// <summary>
    /// The result falls back to an empty string when the plugin class reference is null.
    /// </summary>
    public string currentMessage()
    {
        string res = string.Empty;
        using (var activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            playerActivityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        using (var pluginClass = new AndroidJavaClass("com.prilavo.pushnotifications.PushNotifications"))
        {
            if (pluginClass != null)
            {
                notificationObject = pluginClass.CallStatic<AndroidJavaObject>("instance");
                notificationObject.Call("setContext", playerActivityContext);
                res = notificationObject.Call<string>("currentMessage");
            }

        }

        return res;
    }
}

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute (Type type) {}
}
