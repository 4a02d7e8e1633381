// Stand-in for Unity's Android bridge: AndroidJavaClass and AndroidJavaObject route calls by Java
// class name to the C# stand-ins below, which take the Java classes' place on this machine.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object target;
        internal Type type;

        internal AndroidJavaObject(object target)
        {
            this.target = target;
            type = target == null ? null : target.GetType();
        }

        internal object Send(string methodName, object[] args)
        {
            object[] plain = args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).target : a).ToArray();
            return type.GetMethod(methodName).Invoke(target, plain);
        }

        internal static T Wrap<T>(object value)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
        }

        public void Call(string methodName, params object[] args) { Send(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Send(methodName, args)); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null)
                throw new Exception("AndroidJavaException: java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName) { return Wrap<T>(type.GetField(fieldName).GetValue(null)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
    }
}

namespace com.unity3d.player
{
    /// <summary>Stand-in for the Unity player's Java class: it only holds the running activity.</summary>
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace com.prilavo.pushnotifications
{
    /// <summary>Stand-in for the notification plugin's Java class: SendNotification prints the
    /// notification that it schedules, one of the messages; getSend says whether one was handed
    /// over, currentMessage gives its text.</summary>
    public class PushNotifications
    {
        static PushNotifications _instance;
        static readonly System.Random random = new System.Random(1);
        object context;
        string message;

        public static PushNotifications instance()
        {
            return _instance ?? (_instance = new PushNotifications());
        }

        public void setContext(object context) { this.context = context; }

        public void SendNotification(string[] messages, int seconds)
        {
            message = messages[random.Next(messages.Length)];
            UnityEngine.Engine.Say("[notification] in " + seconds + " s: " + message);
        }

        public bool getSend() { return message != null; }
        public string currentMessage() { return message ?? string.Empty; }
    }
}
