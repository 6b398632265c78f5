// Stand-in for the Android player's Java bridge (AndroidJavaClass, AndroidJavaObject): a call is
// logged and does nothing more.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string javaName;

        public AndroidJavaObject(string javaName)
        {
            this.javaName = javaName;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + javaName + "." + methodName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(javaName + "." + fieldName);
        }
    }
}
