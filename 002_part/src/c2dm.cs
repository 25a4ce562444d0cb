using System;
using UnityEngine;

/// <summary>
/// Push registration front. sendRegistC2DM registers the nickname with the push service; the
/// result code comes back on this object as OnC2DMResult(code), "0" meaning registered.
/// </summary>
[Serializable]
public class c2dm : MonoBehaviour
{
	public virtual void sendRegistC2DM(string nickname)
	{
		PushService.Register(nickname, code => SendMessage("OnC2DMResult", code));
	}
}
