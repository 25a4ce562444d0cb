using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class zoom_fov : MonoBehaviour
{
	public virtual void ZoomFov(float end)
	{
		startTime = Time.time;
		targetFov = end;
		isZooming = true;
	}

	public virtual void Update()
	{
		if (!isZooming)return;
		// Lerp starts from the current z each frame, so the move eases toward targetFov; t is
		// elapsed seconds times 0.2, reaching 1 after five seconds.
		float f = Mathf.Lerp(transform.position.z, targetFov, (Time.time - startTime) * 0.200000f);
		Vector3 vector = transform.position;
		vector.z = f;
		transform.position = vector;
		// Once t clamps to 1, z equals targetFov exactly, which ends the move.
		if (transform.position.z == targetFov)isZooming = false;
	}

	private float startTime;
	private float targetFov;
	private bool isZooming = false;
}
[System.Serializable]
public class NetErrInfo
{
	public string funcName;
	public uint errCode = 0u;
}
