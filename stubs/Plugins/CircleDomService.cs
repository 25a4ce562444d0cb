// Stand-in for the Android sign-in service (Java class circledom.client.service.CircleDomService) TelviLin calls through AndroidJavaObject: nobody is signed in.
using System.Collections;
using UnityEngine;

public static class CircleDomService
{
	static string s_receiver, s_function;

	// The start calls this once: Java calls on the service then come here.
	public static void Install()
	{
		AndroidJavaObject.handler = Call;
	}

	static object Call(string className, string methodName, object[] args)
	{
		if (className != "circledom.client.service.CircleDomService")
			return null;
		if (methodName == "init")
		{
			s_receiver = (string)args[1];
			s_function = (string)args[2];
			return null;
		}
		GameObject receiver = s_receiver == null ? null : GameObject.Find(s_receiver);
		if (methodName == "CircleDom_request_IMAGE_REQ" || receiver == null)
			return null;
		// Like the service's message to the game, the answer arrives on a later frame. A terms request gets one empty
		// document; every other request ret code 100: not a signed-in member.
		string text = methodName == "CircleDom_request_PROVISION_GET" ? "STPL_CONTENT=\nSTPL_NO=" + args[0] : "RETCODE=100\nRETMSG=not signed in";
		MonoBehaviour mb = (MonoBehaviour)receiver.GetComponent(typeof(MonoBehaviour));
		mb.StartCoroutine(Answer(receiver, "OID=" + methodName + "\n" + text + "\n"));
		return null;
	}

	static IEnumerator Answer(GameObject receiver, string text)
	{
		yield return null;
		receiver.SendMessage(s_function, text);
	}
}
