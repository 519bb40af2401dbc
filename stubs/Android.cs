// Stand-in for the engine's Java bridge on Android (AndroidJavaClass, AndroidJavaObject). There is no
// phone here: each object records the calls made on it, a static field reads as its own name, and a
// call that returns nothing (such as startActivity) prints "android: METHOD ARGUMENTS".
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        static string Describe(object[] args) { return string.Join(", ", args.Select(a => (a ?? "null").ToString().Replace("\n", "\\n"))); }

        /// <summary>Java's setters return the object itself, so a call returns this object.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + Describe(args) + ")");
            return this is T self ? self : default(T);
        }

        public void Call(string methodName, params object[] args) { Engine.Print("android: " + methodName + " " + Describe(args)); }

        public T GetStatic<T>(string fieldName)
        {
            object field = typeof(T) == typeof(string) ? className + "." + fieldName : new AndroidJavaObject(className + "." + fieldName);
            return (T)field;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + methodName + "(" + Describe(args) + ")");
        }

        public override string ToString() { return calls.Count == 0 ? className : className + " [" + string.Join(", ", calls) + "]"; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
