using UnityEngine;

/// <summary>
/// Calls a method of the Android activity (its ads and its exit dialog live on the Android side).
/// </summary>
public class CallAndroid : Singleton<CallAndroid>
{
    public void CallingAndroid(string method)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(method);
    }
}
