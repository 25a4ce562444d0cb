/*
 * Shows a busy indicator in one of two modes: mode 0 is a translucent bar with a text label and
 * animated icon, and mode 1 is the icon alone in the screen centre. LoadRes must run first; it
 * cuts an 8-frame horizontal strip into separate textures. Both show methods block game input
 * through gi.isInputAvail and start a repeating invoke that steps idx; HideDlgLoading restores
 * input and cancels it. DrawGUI renders the current frame on each GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class dialog_loading : MonoBehaviour
{
	private Texture2D[] loading;
	private Texture2D black;
	private float sc;
	private byte idx;
	private bool isShow;
	private string showTxt;
	
	private Rect rcBack;
	private Rect rcIcon;
	
	private GUIStyle stLabel;
	
	private game_info gi;
	
	private int mode;
	
	public virtual void LoadRes()
	{
		black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));

		Texture2D tex = (Texture2D)Resources.Load("gui/loading_icon", typeof(Texture2D));
		// The strip holds 8 equal frames side by side; e.g. a 512x64 strip gives 64x64 frames.
		int width = tex.width / 8;
		int height = tex.height;
		
		loading = new Texture2D[8];
		
		for (int i = 0; i < loading.Length; ++i)
		{
			// Frame i is copied from x = i * width across the full strip height.
			Color[] pixels = tex.GetPixels(i * width, 0, width, height);
			loading[i] = new Texture2D(width, height);
			loading[i].SetPixels(pixels);
			// Apply uploads the copied pixels so the new texture actually shows them.
			loading[i].Apply();
		}
		
		gi = (game_info)gameObject.GetComponent(typeof(game_info));
		sc = gi.GetResourcesScale();
		
		rcBack = new Rect(gi.width * 0.25f, gi.height * 0.45f, gi.width * 0.5f, gi.height * 0.1f);
		rcIcon = new Rect(gi.width * 0.5f - width * sc * 0.5f, gi.height * 0.5f - height * sc * 0.5f, width * sc, height * sc);
		
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(1, 1, 1);
		stLabel.alignment = TextAnchor.MiddleCenter;
		// Font size follows screen height: han19 from 720 px, han12 above 320 px, han9 otherwise.
		stLabel.font = gi.height > 320 ? (gi.height >= 720 ? fl.han19 : fl.han12) : fl.han9;
	}

	public virtual void ShowDlgLoading(string txt)
	{
		// A repeat call while visible only swaps the text, prefixed with a space, and keeps the
		// mode and animation running.
		if (isShow)
		{
			showTxt = " " + txt;
			return;
		}
		
		isShow = true;
		idx = 0;
		gi.isInputAvail = false;
		mode = 0;
		
		showTxt = txt;
		
		// The frame advances every 0.075 s, about 13 frames per second.
		InvokeRepeating("IncLoadingIcon", 0.075f, 0.075f);
	}
	
	public virtual void HideDlgLoading()
	{
		isShow = false;
		gi.isInputAvail = true;
		
		CancelInvoke("IncLoadingIcon");
	}
	
	public virtual void ShowLoadingIcon()
	{
		isShow = true;
		idx = 0;
		gi.isInputAvail = false;
		mode = 1;
		
		InvokeRepeating("IncLoadingIcon", 0.075f, 0.075f);
	}
	
	public virtual void HideLoadingIcon()
	{
		// Both modes share the same teardown.
		HideDlgLoading();
	}
	
	public virtual void IncLoadingIcon()
	{
		++idx;
		
		// Wraps from the last frame back to 0.
		if (idx >= loading.Length)
			idx = 0;
	}

	public virtual void  DrawGUI()
	{
		if (!isShow)
			return;
		
		switch (mode)
		{
			case 0:
				float a = 0.2f;
				Color c = GUI.color;
				c.a = a;
				GUI.color = c;
				GUI.DrawTexture(rcBack, black);
				
				a = 1;
				c = GUI.color;
				c.a = a;
				GUI.color = c;
				// Text and current icon frame are drawn together in the bar as one GUIContent.
				GUI.Label(rcBack, new GUIContent(showTxt, loading[idx]), stLabel);
				break;
				
			case 1:
				GUI.DrawTexture(rcIcon, loading[idx]);
				break;
		}
	}
}
