// Stand-in for the Android device behind Unity's Java bridge (no device here): each call prints one
// line "[android] Class.member(args)"; object results are new AndroidJavaObjects named after the
// member, other results their type's default.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            Print("new " + className, args);
        }

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) { Print(className + "." + methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName, args); }

        public void CallStatic(string methodName, params object[] args) { Print(className + "." + methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName, args); }

        public FieldType Get<FieldType>(string fieldName) { return Answer<FieldType>(fieldName, null); }

        public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(fieldName, null); }

        /// <summary>The device holds nothing for this object, so there is nothing to release.</summary>
        public void Dispose()
        {
        }

        public override string ToString() { return className; }

        T Answer<T>(string member, object[] args)
        {
            Print(className + "." + member, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default(T);
        }

        static void Print(string call, object[] args)
        {
            Console.WriteLine("[android] " + call + (args == null ? string.Empty : "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
