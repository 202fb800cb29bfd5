/*
 * Bridges Unity to an Android Java plugin class for initializing and showing 300 and 480 ads and
 * for starting or stopping a status update receiver service. Each public method gets Unity's
 * current activity from the UnityPlayer class and passes it as the first argument to the static
 * Java method with the same name. Any extra arguments follow it unchanged, and a line is logged
 * once the call returns. The Java handles are created fresh on every call and disposed right away,
 * so no state is shared between calls.
 */
using UnityEngine;

public class UnityBeadSDK : MonoBehaviour
{
    AndroidJavaClass _ActivityClass;
    AndroidJavaObject _ActivityObject;
    AndroidJavaClass _MyActivityClass;
    #region  BEAD functionlaity
    //bead callback function to get status update
    void beadUnityPluginStatusUpdate(string message)
    {
        // Logs each message with a fixed prefix; nothing else is done with it.
        Debug.Log("BEAD Status Update: " + message);

    }

    public void show480AD()
    {
        // The nested using blocks dispose the plugin class, the activity and the UnityPlayer class
        // in reverse order when the call ends, even if it throws.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityBeadPlugin"))
        {
            // The activity is the only argument passed to the Java method.
            jclass.CallStatic("show480AD", unityActivity);
        }

        // Logged after the Java call returns, so this line does not appear if that call throws.
        Debug.Log("BEAD show480AD");
    }

    public void show300AD()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityBeadPlugin"))
        {
            jclass.CallStatic("show300AD", unityActivity);
        }

        Debug.Log("BEAD show300AD");
    }

    //initializeBead300AD
    public void initializeBead300AD(string sid, int interval)
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityBeadPlugin"))
        {
            // Passes sid and interval after the activity, in that order; interval reaches Java as
            // an int.
            jclass.CallStatic("initializeBead300AD", unityActivity, sid, interval);
        }

        Debug.Log("BEAD initializeBead300AD");
    }

    //initializeBead480AD
    public void initializeBead480AD(string sid)
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityBeadPlugin"))
        {
            // Same pattern as the 300 initializer, but sid is the only argument after the
            // activity.
            jclass.CallStatic("initializeBead480AD", unityActivity, sid);
        }

        Debug.Log("BEAD initializeBead480AD");
    }

    //stop StatusUpdate ReceiverService
    public void stopStatusUpdateReceiverService()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityBeadPlugin"))
        {
            jclass.CallStatic("stopStatusUpdateReceiverService", unityActivity);
        }

        Debug.Log("BEAD status Update Stopped");
    }

    //start StatusUpdate ReceiverService
    public void startStatusUpdateReceiverService()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityBeadPlugin"))
        {
            jclass.CallStatic("startStatusUpdateReceiverService", unityActivity);
        }

        Debug.Log("BEAD status Update initialized");
    }

    #endregion
}
