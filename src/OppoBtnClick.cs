/*
 * UI button handlers: two call same-named methods on the current Android activity through the
 * UnityPlayer class, and one opens a privacy page in the system browser.
 */
using UnityEngine;

public class OppoBtnClick : MonoBehaviour
{
    public void MoreGame()
    {
        // Both the class and activity handles are disposed after the call by the using blocks.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("MoreGame");
            }
        }
        Debug.Log("更多精彩");
    }
    public void yinsi()
    {
        Application.OpenURL("http://203.0.113.10/x1/privacy.html");
    }
    public void CCTS()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("CCTS");
            }
        }
        Debug.Log("联系客服");
    }
}
