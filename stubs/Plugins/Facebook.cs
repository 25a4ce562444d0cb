// Stand-in for the Facebook Android plugin (FacebookAndroid, FacebookManager, FacebookEventListener, FacebookUIManager): the sign-in dialog is answered "cancelled".
using UnityEngine;

public static class FacebookAndroid
{
	public static void init(string appId)
	{
	}

	// The plugin's sign-in dialog: nobody signs in, so its answer is "cancelled".
	public static void login()
	{
		FacebookManager.loginCancelled = true;
	}

	public static void logout()
	{
	}
}

// The plugin's receiver of the device's answers.
public class FacebookManager : MonoBehaviour
{
	internal static bool loginCancelled;
}

// Passes the plugin's answer, a frame after it arrives, to the game scripts on its object as SetLoginFacebook(false).
public class FacebookEventListener : MonoBehaviour
{
	public void Update()
	{
		if (!FacebookManager.loginCancelled)
			return;
		FacebookManager.loginCancelled = false;
		gameObject.SendMessage("SetLoginFacebook", false, SendMessageOptions.DontRequireReceiver);
	}
}

// The plugin's sample UI: draws nothing.
public class FacebookUIManager : MonoBehaviour
{
}
