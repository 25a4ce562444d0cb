/*
 * Shows a win stamp that drops from ten times its size onto a point, shakes the camera when it
 * lands, holds, and fades out on request. LoadRes must run before anything is drawn or animated.
 * ShowWinStamp starts the drop and yields until FixedUpdate has shrunk the stamp to full size;
 * HideWinStamp starts the fade that DrawGUI applies.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class gui_vs_win_stamp : MonoBehaviour{


	private Texture2D  vsStamp;
	public static int  STEP_NONE = 0;
	public static int STEP_STAMP_VS = 1;
	public static int  STEP_WAIT = 2;
	public static int STEP_FADEOUT = 3;
	private game_info  gi;

	private float  wt;
	/// <summary>
	/// STEP_STAMP_VS while shrinking, STEP_WAIT while holding, STEP_FADEOUT while fading, STEP_NONE
	/// when hidden.
	/// </summary>
	private int  step = STEP_NONE;

	private float  startTime;
	private float defScale = 10;

	private play_sound  sfx;

	private bool  isLoaded;
	
	public virtual void  LoadRes (AssetBundle  ab )
	{
		
		
		sfx = (play_sound )GameObject.Find("SFX").GetComponent (typeof(play_sound )); 
		vsStamp = (Texture2D )ab.Load ("Result_Win" ,typeof(Texture2D ));
		gi = (game_info )GameObject.Find("GameInfo").GetComponent (typeof(game_info));
		wt = gi.GetScale ();
		isLoaded = true;
	}
	
	private int  posX;
	private int  posY;
	
	/// <summary>
	/// Coroutine callers can wait on this until the stamp has landed.
	/// </summary>
	public virtual IEnumerator ShowWinStamp (int  x ,int  y ){	
		
		step = STEP_STAMP_VS;
		startTime = Time.time;
		defScale = 10;
		posX = x;
		posY = y;	
		
		while (step != STEP_WAIT) yield return null;
	}
	
	public virtual void  HideWinStamp (){	
		step = STEP_FADEOUT;
		startTime = Time.time;
	}
	
	public virtual void  FixedUpdate (){	
		
		if (!isLoaded) return;
		
		
		if (step == STEP_STAMP_VS)
		{


			// Shrinks by 0.75 per fixed step, so from 10 it reaches 1 after 12 steps; landing
			// plays the crash sound and shakes the camera.
			if (defScale > 1) defScale-=0.75f;
			if (defScale <= 1)
			{
				defScale = 1;
				step = STEP_WAIT;
				
				sfx.Play(play_sound.SFX_CRASH_03);
				SendMessage("ShakeCamera",7);
			}
		}
	}

	
	public virtual void  DrawGUI (Vector2  ap ){	
		
		if (!isLoaded) return;
		
		
		if (step == STEP_NONE) return;
		
		
		if (step == STEP_FADEOUT)
		{
			// Alpha falls 0.4 per second, so the fade lasts 2.5 s before the stamp is hidden.
			var   a = 1-(Time.time-startTime)*0.4f;			
			if (a < 0) step = STEP_NONE;				
			var   old = GUI.color;			
			old.a = a;			
			GUI.color = old;				
		}
		
		// Centres the scaled stamp on (posX, posY), shifted by the anchor offset `ap`.
		var   rc = new Rect(posX-vsStamp.width*wt*defScale*0.5f+ap.x,posY-vsStamp.height*wt*defScale*0.5f+ap.y,vsStamp.width*defScale*wt,vsStamp.height*defScale*wt);
		
		GUI.DrawTexture(rc,vsStamp);
		
		
		var   restore = GUI.color;
		
		restore.a = 1f;
		
		GUI.color = restore;
	}
	
	public virtual void Main (){}
}
