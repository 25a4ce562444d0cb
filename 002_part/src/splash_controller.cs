/*
 * Draws a centred logo for three seconds, then loads the patcher level. Start computes the rect
 * once, and SendMessage starts the NextLevel coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class splash_controller : MonoBehaviour
{
	private Texture2D btSplash;

	private Rect rcSplash;

	public virtual void Start()
	{
		btSplash = (Texture2D)(Resources.Load("gui/int_logo_640"));
		// Integer centring: a 640-wide texture on a 1280-wide screen gives x = 320.
		rcSplash = new Rect((float)checked((Screen.width - ((Texture)btSplash).width) / 2), (float)checked((Screen.height - ((Texture)btSplash).height) / 2), (float)((Texture)btSplash).width, (float)((Texture)btSplash).height);
		((Component)this).SendMessage("NextLevel");
	}

	public virtual IEnumerator NextLevel()
	{
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("patcher");
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(rcSplash, (Texture)(btSplash));
	}
}
