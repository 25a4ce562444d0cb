/*
 * Shows the selected character in the shop through its own scene camera and fades a loading
 * overlay over it. LoadRes must run first to resolve game_info and the overlay texture. ShowChar
 * then enables the camera and starts the fade-in, and HideChar starts the fade-out. The Focus
 * methods set a target camera pose for each character name. While the view is shown, FixedUpdate
 * pins the model in place, tracks whether it exists yet and steps the camera toward that target.
 * DrawGUI, called from an OnGUI pass, advances the fade and draws the overlay.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class gui_shop_char_render : MonoBehaviour
{
	/// Variables
	Camera charCamera;
	/// <summary>
	/// World position the model is pinned to while shown; UpdateCharObj moves it back whenever it
	/// drifts more than one unit away.
	/// </summary>
	public static Vector3 YOU_POS = new Vector3(120, 0, 49950);
	public static float YOU_ANGLE = 330;
	Texture2D loading;
	bool isShow;
	/// <summary>
	/// Fade state used by DrawGUI: 0 idle, 1 fading in, 2 fading out, 3 fully shown with the
	/// loading overlay.
	/// </summary>
	int state;
	float startTime;
	float per;
	float sc;
	game_info gi;
	bool isLoading;
	/// <summary>
	/// Camera pose captured when a focus starts; UpdateCameraFocus interpolates from here toward
	/// the tar values.
	/// </summary>
	Vector3 srcPos;
	Vector3 srcAng;
	float srcFov;
	Vector3 tarPos;
	Vector3 tarAng;
	float tarFov;
	/// <summary>
	/// Time the current focus began. The interpolation factor is three times the seconds since
	/// then, so a move completes after a third of a second.
	/// </summary>
	float fTime;

	////////////////////////////////////////////////////////////////////////

	/// LoadRes()
  
	public virtual void LoadRes(AssetBundle ab)
	{
		// gi is assigned only here, so every method that reads the character or the screen size
		// needs LoadRes to have run.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sc = gi.GetScale();
		loading = (Texture2D)ab.Load("vs_loading", typeof(Texture2D));
	}

	////////////////////////////////////////////////////////////////////////

	/// ShowChar(), HideChar()

	public virtual void ShowChar()
	{
		isShow = true;
		state = 1; 
		per = 0.2f; 
		startTime = Time.time;
		charCamera = GameObject.Find("CharCamera").camera;
		charCamera.enabled = true;
    
		// FocusDefault computes targets, but the lines below set both source and target to the
		// camera's current pose, so the camera stays put until another Focus method runs.
		FocusDefault();
		srcPos = charCamera.transform.position;
		srcAng = charCamera.transform.eulerAngles;
		srcFov = charCamera.camera.fov; 					 
		tarPos = charCamera.transform.position;
		tarAng = charCamera.transform.eulerAngles;
		tarFov = charCamera.camera.fov;

		UpdateCharObj();
	}  

	public virtual void HideChar()
	{ 
		state = 2; 
		per = 1.0f; 
		startTime = Time.time;
		// The camera switches off at once, while DrawGUI's fade-out in state 2 continues for
		// another half second.
		charCamera.enabled = false; 
	}

	////////////////////////////////////////////////////////////////////////

	/// FocusDefault(), FocusUniform(), FocusBat(), FocusGlove(), FocusHelmet(), FocusShoes()

	public virtual void FocusDefault()
	{
		string charName = gi.curChar.charName;
		if(charName == "Alvarez"){
			tarPos = new Vector3(15,120,50400);
			tarAng = new Vector3(0,180,0);
			tarFov = 33;
		}else{
			tarPos = new Vector3(0,120,50400);
			tarAng = new Vector3(0,180,0);
			tarFov = 37;
		}
		// Unlike the other Focus methods, this one tolerates a missing camera and then keeps the
		// previous source pose; the others need ShowChar to have run first.
		if(charCamera){
			srcPos = charCamera.transform.position;
			srcAng = charCamera.transform.eulerAngles;
			srcFov = charCamera.camera.fov; 
		}
		fTime = Time.time;
	}
	public virtual void FocusUniform(){ SendMessage("FocusDefault"); }

	public virtual void FocusBat()
	{
		string charName = gi.curChar.charName;
		// Johnson, Willis and Yang share one bat framing, and unlisted names fall back to a
		// centred view tilted 8 degrees.
		if(charName == "Johnson"){
			tarPos = new Vector3(10,120,50400);
			tarAng = new Vector3(10,180,0);
			tarFov = 35;
		}else if(charName == "Alvarez"){
			tarPos = new Vector3(50,120,50400);
			tarAng = new Vector3(11,180,0);
			tarFov = 33;
		}else if(charName == "Willis"){
			tarPos = new Vector3(10,120,50400);
			tarAng = new Vector3(10,180,0);
			tarFov = 35;
		}else if(charName == "Yang"){
			tarPos = new Vector3(10,120,50400);
			tarAng = new Vector3(10,180,0);
			tarFov = 35;
		}else{
			tarPos = new Vector3(0,120,50400);
			tarAng = new Vector3(8,180,0);
			tarFov = 37;
		} 
		srcPos = charCamera.transform.position;
		srcAng = charCamera.transform.eulerAngles;
		srcFov = charCamera.camera.fov; 
		fTime = Time.time;
	}

	public virtual void FocusGlove()
	{
		string charName = gi.curChar.charName;
		if(charName == "Anderson")			{
			tarPos = new Vector3(15,120,50400);
			tarAng = new Vector3(5,180,0);
			tarFov = 30;
		}else if(charName == "Johnson" || charName == "Willis" || charName == "Yang"){
			tarPos = new Vector3(10,120,50400);
			tarAng = new Vector3(5,180,0);
			tarFov = 33;
		}else if(charName == "Alvarez"){
			tarPos = new Vector3(25,120,50400);
			tarAng = new Vector3(2,180,0);
			tarFov = 30;
		}else{
			tarPos = new Vector3(0,120,50400);
			tarAng = new Vector3(5,180,0);
			tarFov = 33;
		}
		srcPos = charCamera.transform.position;
		srcAng = charCamera.transform.eulerAngles;
		srcFov = charCamera.camera.fov; 
		fTime = Time.time;	 
	}
  
	public virtual void FocusHelmet()
	{
		string charName = gi.curChar.charName;
		if(charName == "Anderson"){
			tarPos = new Vector3(35,120,50400);
			tarAng = new Vector3(-3,180,0);
			tarFov = 25;
		}else if(charName == "Johnson" || charName == "Willis" || charName == "Yang"){
			tarPos = new Vector3(15,120,50400);
			tarAng = new Vector3(-5,180,0);
			tarFov = 30;
		}else if(charName == "Alvarez"){
			tarPos = new Vector3(20,120,50400);
			tarAng = new Vector3(-3,180,0);
			tarFov = 28;
		}else{
			// Names without a helmet framing reuse the default view. The return skips the capture
			// below because FocusDefault already sets the source pose and the start time.
			SendMessage("FocusDefault");
			return;
		}
		srcPos = charCamera.transform.position;
		srcAng = charCamera.transform.eulerAngles;
		srcFov = charCamera.camera.fov; 
		fTime = Time.time;
	}
  
	public virtual void FocusShoes()
	{ 
		srcPos = charCamera.transform.position;
		srcAng = charCamera.transform.eulerAngles;
		srcFov = charCamera.camera.fov; 
		tarPos = new Vector3(0,120,50400);
		tarAng = new Vector3(12.32868f,180,0);
		tarFov = 30;
		fTime = Time.time;
	}

	////////////////////////////////////////////////////////////////////////

	/// FixedUpdate()

	public virtual void FixedUpdate()
	{
		if(!isShow) return;
		UpdateCharObj();
		CheckLoading();
		// A new coroutine starts on every fixed step and each applies at most one step before
		// yielding, so this repeated start is what keeps the camera moving.
		StartCoroutine_Auto(UpdateCameraFocus());
	}

	////////////////////////////////////////////////////////////////////////
	
	/// UpdateCameraFocus(), UpdateCharObj(), CheckLoading(), PlayCharIdleMotion()
  
	public virtual IEnumerator UpdateCameraFocus()
	{   
		// Stops once position and Euler angles are each within one unit of the target and the
		// integer parts of the field of view match.
		if(Vector3.Distance(charCamera.transform.position, tarPos) > 1 ||
		      Vector3.Distance(charCamera.transform.eulerAngles, tarAng) > 1 || 
		      UnityBuiltins.parseInt(charCamera.camera.fov) != UnityBuiltins.parseInt(tarFov)){
			// Lerp clamps its factor at 1. For example, 0.1 s after a focus from x 0 to a target
			// of 15, x = 15 * 0.3 = 4.5, and from 1/3 s on each component sits on its target.
			charCamera.transform.position = new Vector3(Mathf.Lerp(srcPos.x,tarPos.x,(Time.time - fTime)*3),
			                                            charCamera.transform.position.y, charCamera.transform.position.z); 
			charCamera.transform.position = new Vector3(charCamera.transform.position.x, 
			                                            Mathf.Lerp(srcPos.y,tarPos.y,(Time.time - fTime)*3),
			                                            charCamera.transform.position.z);
			charCamera.transform.position = new Vector3(charCamera.transform.position.x,
			                                            charCamera.transform.position.y, 
			                                            Mathf.Lerp(srcPos.z,tarPos.z,(Time.time - fTime)*3));
			  
			// LerpAngle takes the shorter way around 360 degrees, so a swing from 350 to 10 passes
			// through 0.
			charCamera.transform.eulerAngles = new Vector3(Mathf.LerpAngle(srcAng.x, tarAng.x, (Time.time - fTime)*3),
			                                               charCamera.transform.eulerAngles.y, charCamera.transform.eulerAngles.z); 

			charCamera.transform.eulerAngles = new Vector3(charCamera.transform.eulerAngles.x,
			                                               Mathf.LerpAngle(srcAng.y, tarAng.y, (Time.time - fTime)*3),
			                                               charCamera.transform.eulerAngles.z);
			charCamera.transform.eulerAngles = new Vector3(charCamera.transform.eulerAngles.x, charCamera.transform.eulerAngles.y,
			                                               Mathf.LerpAngle(srcAng.z, tarAng.z, (Time.time - fTime)*3));
			
			charCamera.camera.fov = Mathf.Lerp(srcFov,tarFov,(Time.time - fTime)*3);      
			yield return null;
		} 
	}

	public virtual void UpdateCharObj()
	{ 
		if(gi.curChar.obj){
		    // The model is moved and rotated only when it is away from YOU_POS, so the idle
		    // animation restarts only on the step that pins it.
		    if(Vector3.Distance(gi.curChar.obj.transform.position, YOU_POS) > 1){
		      gi.curChar.obj.transform.position = YOU_POS;
		      float newAngle = YOU_ANGLE;
		      Vector3 angle = gi.curChar.obj.transform.eulerAngles; 
		      angle.y = newAngle;
		      gi.curChar.obj.transform.eulerAngles = angle;
		      PlayCharIdleMotion();
		    }
		      
		}
	}

	public virtual void CheckLoading()
	{ 
		if(!gi.curChar.obj) isLoading = true; else isLoading = false;
	}

	public virtual void PlayCharIdleMotion()
	{ if(gi.curChar.obj) gi.curChar.obj.animation.Play("main01"); } 

	////////////////////////////////////////////////////////////////////////

	/// DrawGUI()
  
	public virtual void DrawGUI()
	{ 
		if(!isShow) return; 
		switch(state){
		case 0: return;
		case 1:{  
		    // per feeds back into its own Lerp, so the rise is faster than linear. Once about 1.43
		    // s have passed, the factor clamps to 1, per becomes exactly 1 and state moves to 3.
		    per = Mathf.Lerp(per, 1.0f, (Time.time - startTime) * 0.7f);
		    if(per >= 1.0f) state = 3;
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, per); GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
		    break; 
		} 
		case 2:{  
		    // Fades from 1 to 0 over half a second. The clamped factor makes per exactly 0, which
		    // ends the view and clears isShow.
		    per = Mathf.Lerp(1.0f, 0, (Time.time - startTime) * 2);
		    if(per == 0){ state = 0; isShow = false; }
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, per); GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
		    break;
		}
		case 3: 
		  if(isLoading){
		  	GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
		    // Centres the scaled overlay at a quarter of the screen width and half its height. For
		    // example, width 1280, a 256-pixel texture and sc 1 give x = 320 - 128 = 192.
		    GUI.DrawTexture(new Rect(gi.width * 0.25f - loading.width * sc * 0.5f,
		                             gi.height * 0.5f - loading.height * sc * 0.5f,
		                             loading.width * sc, loading.height * sc), loading);
		    		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);     		      
		  }
		  break;
		}
	}

	////////////////////////////////////////////////////////////////////////
  


	public virtual void Main(){}
}
