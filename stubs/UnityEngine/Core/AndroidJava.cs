// Stand-in for Unity's Android Java bridge. This machine is no Android device: as off-device in
// Unity, making a Java class object fails with an exception (callers fall back on their defaults).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject: Java classes exist only on Android (" + className + ")");
        }

        protected AndroidJavaObject()
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new Exception("AndroidJavaObject: Java classes exist only on Android (" + methodName + ")");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new Exception("AndroidJavaClass: Java classes exist only on Android (" + className + ")");
        }
    }
}
