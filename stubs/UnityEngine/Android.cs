// Stand-in for the Android device side: what the game sends to the phone is printed as "android <method>".
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }
        public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
        public void Call(string methodName, params object[] args) { Engine.Print("android " + methodName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
