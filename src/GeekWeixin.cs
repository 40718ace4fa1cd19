/*
 * Passes WeChat setup and share requests from Unity to a Java helper class on Android, and skips
 * the Java calls when running in the macOS editor. Each call gets the current activity through
 * UnityPlayer and posts a runnable to the Android UI thread, where the helper's static method is
 * invoked.
 */
using UnityEngine;

public class GeekWeixin
{
    private static AndroidJavaRunnable dz;

    public GeekWeixin()
	{
	}

    /// <summary>
    /// The share runs later on the UI thread, so true is returned without waiting for it or
    /// checking its outcome.
    /// </summary>
    public static bool SendAppContent(string title, string description, string info, string url, string image, int scene)
    {
        Debug.Log("cool" + title );
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            bool isTimeline = false;
            // Any positive scene selects the timeline, for example scene 1 gives true, while 0 or
            // a negative value gives false.
            if (scene > 0)
            {
                isTimeline = true;
            }
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        // The helper class is opened and disposed inside the runnable, so the Java
                        // call happens on the UI thread.
                        using (AndroidJavaClass jcPlugin = new AndroidJavaClass("com.unity3d.player.UnityWeChatHelper"))
                            jcPlugin.CallStatic("Share", title, description, info, url, image, isTimeline);

                    }));
                }
            }
        }
        return true;
    }

	public static void SendTextContent(string text, int scene){
        if (Application.platform != RuntimePlatform.OSXEditor)
        {

        }
	}

	/// <summary>
	/// Asks the helper to run InitWechatModuel on the UI thread, returning before it completes.
	/// </summary>
	public static void RegisterApp(){
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        using (AndroidJavaClass jcPlugin = new AndroidJavaClass("com.unity3d.player.UnityWeChatHelper"))
                            jcPlugin.CallStatic("InitWechatModuel");
                    }));
                }
            }
        }
    }

}
