// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject) over the Java-side objects that the host registers.
using System;
using UnityHost;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        internal JavaObject java;
        internal AndroidJavaObject(JavaObject java) { this.java = java; }

        public T Get<T>(string fieldName)
        {
            if (!java.Fields.TryGetValue(fieldName, out var v)) throw new AndroidJavaException($"java.lang.NoSuchFieldError: {fieldName}");
            return Convert<T>(v);
        }
        /// <summary>
        /// GetStatic reads the same field table as Get here, so static and instance fields share
        /// one set of names, unlike Unity, which reads a Java static field of the class through
        /// JNI.
        /// </summary>
        public T GetStatic<T>(string fieldName) => Get<T>(fieldName);
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Convert<T>(Invoke(methodName, args));

        object Invoke(string methodName, object[] args)
        {
            if (!java.Methods.TryGetValue(methodName, out var m)) throw new AndroidJavaException($"java.lang.NoSuchMethodError: {methodName}");
            return m(args ?? new object[0]);
        }

        static T Convert<T>(object v)
        {
            switch (v)
            {
                case null: return default;
                case JavaObject j: return (T)(object)new AndroidJavaObject(j);
                case JavaObject[] a: return (T)(object)Array.ConvertAll(a, j => j == null ? null : new AndroidJavaObject(j));
                case T t: return t;
                default: return (T)System.Convert.ChangeType(v, typeof(T));
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Lookup(className)) { }
        static JavaObject Lookup(string className) =>
            Engine.javaClasses.TryGetValue(className, out var j) ? j : throw new AndroidJavaException($"java.lang.ClassNotFoundException: {className}");
    }
}
