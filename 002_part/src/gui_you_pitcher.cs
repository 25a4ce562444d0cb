/*
 * Loads a "you" image, a pitcher image and two stadium images from the given bundle, and lays them
 * out from the screen size on the first load. ShowYouPitcher eases the you/pitcher row down from
 * above the screen and the stadium image up from the bottom; HideYouPitcher reverses both slides.
 * Which stadium image is drawn follows the index delivered by the StadiumName message.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_you_pitcher : MonoBehaviour
{
	private Texture2D you;
	private Texture2D pitcher;
	private Texture2D[] stadium;
	private Rect rcYou;
	private Rect rcPitcher;
	private Rect rcStadium;
	private float sc;
	private float startTime;
	private bool isSlideIn;
	private bool isSlideOut;
	private bool isShow;
	private int slideY;
	private int slideY2;
	private bool isLoaded;
	private game_info gi;
	private int stadiumIdx;
	private bool isStadiumName;

	public virtual void LoadRes(AssetBundle ab)
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		you = (Texture2D)ab.Load("Sub_Arcade_You", typeof(Texture2D));
		pitcher = (Texture2D)ab.Load("Sub_Arcade_Picther", typeof(Texture2D));
		stadium = new Texture2D[2];
		stadium[0] = (Texture2D)ab.Load("Sub_Arcade_Stadium_01", typeof(Texture2D));
		stadium[1] = (Texture2D)ab.Load("Sub_Arcade_Stadium_02", typeof(Texture2D));
		// Positions are fractions of the screen size, and sizes are texture size times GetScale.
		// Both are computed once; later calls only reload the textures.
		if (!isLoaded)
		{
			game_info game_info2 = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			sc = game_info2.GetScale();
			rcYou = new Rect((float)game_info2.width * 0.1f, (float)game_info2.height * 0.17f, (float)you.width * sc, (float)you.height * sc);
			rcPitcher = new Rect((float)game_info2.width * 0.67f, (float)game_info2.height * 0.17f, (float)pitcher.width * sc, (float)pitcher.height * sc);
			rcStadium = new Rect((float)game_info2.width * 0.62f, (float)game_info2.height * 0.7f, (float)stadium[0].width * sc, (float)stadium[0].height * sc);
		}
		isLoaded = true;
	}

	public virtual void ShowYouPitcher()
	{
		startTime = Time.time;
		isSlideIn = true;
		isShow = true;
		// The row starts one image height above the screen, and the stadium starts at the bottom
		// edge.
		slideY = (int)(0f - rcYou.height);
		slideY2 = gi.height;
	}

	public virtual void HideYouPitcher()
	{
		startTime = Time.time;
		isSlideOut = true;
		isSlideIn = false;
	}

	public virtual void StadiumName(int idx)
	{
		stadiumIdx = idx;
	}

	public virtual void IsStadiumName(bool boo)
	{
		isStadiumName = boo;
	}

	public virtual void DrawGUI(Vector2 ap)
	{
		if (!isShow)
		{
			return;
		}
		if (isSlideIn)
		{
			// Each pass lerps from the current value toward the target, so the motion eases out
			// and arrives once one second has passed.
			slideY = (int)Mathf.Lerp(slideY, rcYou.y, Time.time - startTime);
			slideY2 = (int)Mathf.Lerp(slideY2, rcStadium.y, Time.time - startTime);
			if (slideY == rcYou.y)
			{
				isSlideIn = false;
			}
		}
		else if (isSlideOut)
		{
			slideY = (int)Mathf.Lerp(slideY, 0f - rcYou.height, Time.time - startTime);
			slideY2 = (int)Mathf.Lerp(slideY2, gi.height, Time.time - startTime);
			if (slideY == (int)(0f - rcYou.height))
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		else
		{
			slideY = (int)rcYou.y;
			slideY2 = (int)rcStadium.y;
		}
		GUI.DrawTexture(new Rect(rcYou.x + ap.x, (float)slideY + ap.y, rcYou.width, rcYou.height), you);
		GUI.DrawTexture(new Rect(rcPitcher.x + ap.x, (float)slideY + ap.y, rcPitcher.width, rcPitcher.height), pitcher);
		if ((object)this != null)
		{
			// stadiumIdx must be 0 or 1, because only two stadium textures are loaded.
			GUI.DrawTexture(new Rect(rcStadium.x + ap.x, (float)slideY2 + ap.y, rcStadium.width, rcStadium.height), stadium[stadiumIdx]);
		}
	}
}
