/*
 * Stand-in for Unity's bridge to Android (AndroidJavaObject, AndroidJavaClass) and for the Java class
 * com.unity3d.player.UnityPlayer, which are not rebuilt. A Java class is found by its full name among
 * the stand-ins of this assembly, and CallStatic/GetStatic reach its static members. UnitySendMessage
 * queues the call, as native code does, and the next frame delivers it to the GameObject of that
 * name.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type javaClass;

        public AndroidJavaClass(string className)
        {
            javaClass = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)javaClass.GetField(fieldName).GetValue(null);
        }

        private object Invoke(string methodName, object[] args)
        {
            return javaClass.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, args);
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.nativeMessages.Enqueue(() =>
            {
                GameObject target = GameObject.Find(objectName);
                foreach (Component c in target == null ? new Component[0] : target.components.ToArray())
                {
                    c.GetType().GetMethod(methodName, new[] { typeof(string) })?.Invoke(c, new object[] { message });
                }
            });
        }
    }
}
