// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject): calls go by Java class name to handlers
// that the stand-ins of the Java plugins register; the Java side answers through UnitySendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Func<string, object[], object>> s_Classes = new Dictionary<string, Func<string, object[], object>>();
        readonly string m_ClassName;

        public AndroidJavaObject(string className) { m_ClassName = className; }

        /// <summary>Registers the Java side of a class: the handler gets each call's method name and arguments.</summary>
        public static void Register(string className, Func<string, object[], object> handler) { s_Classes[className] = handler; }

        /// <summary>What the Java side calls to reach a script: GameObject.Find(objectName).SendMessage(methodName, message).</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) Debug.LogWarning("UnitySendMessage: object " + objectName + " not found!");
            else go.SendMessage(methodName, message);
        }

        public void Call(string methodName, params object[] args) { Dispatch(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Dispatch(methodName, args)); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Dispatch(methodName, args)); }
        public void Dispose() { }

        static T As<T>(object result) { return result == null ? default(T) : (T)result; }

        object Dispatch(string methodName, object[] args)
        {
            Func<string, object[], object> handler;
            if (s_Classes.TryGetValue(m_ClassName, out handler)) return handler(methodName, args);
            Debug.LogError("AndroidJavaObject: no Java class " + m_ClassName + " for " + methodName);
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
