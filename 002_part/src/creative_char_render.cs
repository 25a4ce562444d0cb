/*
 * Puts the current character on view. ShowChar enables CharCamera and snaps gi.curChar.obj to a
 * fixed position and heading with its idle animation. While shown, FixedUpdate repeats this check,
 * so a character object that appears or moves is placed again, and it tracks whether any object
 * exists yet. DrawGUI, called on each GUI pass, steps the fade state from fading in to shown, or
 * from fading out to stopped, and while shown draws a half-transparent loading image as long as no
 * character object exists. LoadRes must run before ShowChar, because it sets gi, sc and the
 * loading texture.
 */
using UnityEngine;

[System.Serializable]
public class creative_char_render : MonoBehaviour {
	private Camera		charCamera;
	private Texture2D	loading;
	
	private bool		isShow;
	
	private int			state;		//0 : stop, 1 : fade in, 2 : fade out, 3 : shown
	private float		startTime;
	private float		per;
	
	private float		sc;
	
	private game_info	gi;

	private bool		isLoading;
	
	public static Vector3 YOU_POS = new Vector3(120,0,49950);
	public static float YOU_ANGLE = 330;
	
	public virtual void LoadRes (AssetBundle ab) {
		gi	= (game_info)			GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sc	= gi.GetScale();
		
		loading = (Texture2D)Resources.Load("gui/dugout/vs_loading", typeof(Texture2D));
	}
	
	public virtual void ShowChar () {
		isShow		= true;
		
		state		= 1;
		per			= 0.2f;
		startTime	= Time.time;
		
		charCamera	= GameObject.Find("CharCamera").camera;
		charCamera.enabled	= true;
		
		UpdateCharObj();
	}
	
	public virtual void HideChar () {
		Debug.Log("HideChar");
		state		= 2;
		per			= 1;
		startTime	= Time.time;
		
		charCamera.enabled	= false;
	}
	
	public virtual void FixedUpdate () {
		if (!isShow)	return;
		UpdateCharObj();
		CheckLoading();
	}
	
	public virtual void UpdateCharObj () {
		// The trigger is a distance over 1, so a character already in place is left alone, and the
		// glove removal and idle motion run once per placement.
		if (gi.curChar.obj && Vector3.Distance(gi.curChar.obj.transform.position,YOU_POS) > 1) {
			gi.curChar.obj.transform.position = YOU_POS;
			
			var ea						= gi.curChar.obj.transform.eulerAngles;
			ea.y						= YOU_ANGLE;
			gi.curChar.obj.transform.eulerAngles	= ea;
			
			gi.curChar.costume.PitcherGloveOff();

			PlayCharIdleMotion();
		}
	}

	public virtual void CheckLoading () {
		if (!gi.curChar.obj)		isLoading = true;
		else 						isLoading = false;
	}
	
	public virtual void PlayCharIdleMotion () {
		if (gi.curChar.obj)		gi.curChar.obj.animation.Play("main01");
	}
	
	public virtual void DrawGUI (Vector2 ap) {
		if (!isShow)	return;
		
		switch (state) {
		case 0:	return;
		case 1: {
			// per eases from 0.2 toward 1; the factor reaches 1 about 1.43 s after ShowChar, which
			// ends the fade-in.
			per		 					= Mathf.Lerp(per,1,(Time.time-startTime)*0.7f);
			if (per >= 1)	state = 3;
			
			float a						= per;
			Color color					= GUI.color;
			color.a						= a;
			GUI.color					= color;
			
			a							= 1;
			color						= GUI.color;
			color.a						= a;
			GUI.color					= color;
			break;
		}
		case 2: {
			// Fade-out reaches 0 after 0.5 s; the view then stops and isShow is cleared.
			per		 					= Mathf.Lerp(1,0,(Time.time-startTime)*2);
			if (per == 0) {
				state					= 0;
				isShow					= false;
			}
			
			float a						= per;
			Color color					= GUI.color;
			color.a						= a;
			GUI.color					= color;
			
			a							= 1;
			color						= GUI.color;
			color.a						= a;
			GUI.color					= color;
			break;
		}
		case 3:
			if (isLoading) {
				float a						= 0.5f;
				Color color					= GUI.color;
				color.a						= a;
				GUI.color					= color;

				// The loading image is centred on the left half of the screen, at a quarter of the
				// screen's width.
				GUI.DrawTexture(new Rect(gi.width*0.25f-loading.width*sc*0.5f,gi.height*0.5f-loading.height*sc*0.5f,loading.width*sc,loading.height*sc),loading);

				a							= 1;
				color						= GUI.color;
				color.a						= a;
				GUI.color					= color;
			}
			break;
		}
	}
}
