/*
 * Runs an account-choice login panel as two textured strips that slide in from opposite screen
 * edges. LoadRes must run first: it finds the shared components, loads textures from the asset
 * bundle, lays out the rectangles, and then sends OnLoginSlide, which also starts Facebook login
 * without waiting for a tap. UpdateSub turns clicks on the button rectangles into messages for
 * this GameObject, and DrawGUI advances the slide and tap-effect animations every frame. The flags
 * isSlideIn, isSlideOut, isKeyBlock and isFacebookBlock are shared between the two, and any of
 * them stops input.
 */
using UnityEngine;
using System.Collections;

// Guest 2 Join
// guest2join_account.cs
[System.Serializable]
public class guest2join_account : MonoBehaviour {

	/// <summary>
	/// Values held by activeBt and effectBt to record which button is pressed or animating;
	/// ACTIVE_NONE means no button.
	/// </summary>
	public static int ACTIVE_NONE 		= -1;
	public static int ACTIVE_CIRCLE 	= 0;
	public static int ACTIVE_FACE		= 1;
	public static int ACTIVE_GOOGLE 	= 2;
	public static int ACTIVE_SIGN	 	= 3;

	private string debugMsg				= string.Empty;
	private bool isWaiting				= false;

	private NetAdaptor net;
	private game_info gi;
	private play_sound sfx;
	private guest2join_controller con;

	private bool isShow					= false;

	private bool isSlideIn				= false;
	private bool isSlideOut				= false;
	private bool isKeyBlock				= false;
	/// <summary>
	/// Set while Facebook login runs and cleared only through IsKeyBlockAccount, so input stays
	/// blocked until that call.
	/// </summary>
	private bool isFacebookBlock		= false;

	/// <summary>
	/// Horizontal offsets for the upper strip (slideX_0) and the lower strip (slideX_1), and their
	/// shared target. With a screen width of 480 they start at -480 and 480 and both move to 0.
	/// </summary>
	private float slideX_0				= 0;
	private float slideX_1				= 0;
	private float slideX_end			= 0;
	private float startTime				= 0;
	private float scale					= 0;

	private Texture2D btBG;
	private Texture2D[] btIconCircle;
	private Texture2D[] btIconFace;
	private Texture2D[] btIconGoogle;
	private Texture2D[] btIconJoin;
	private Texture2D[] btSign;
	private Texture2D btIconEff;
	private Texture2D btSignEff;
	private Rect rcBG_H, rcBG_L;
	private Rect rcIconCircle, rcIconFace, rcIconGoogle;
	private Rect rcJoin, rcSign, rcSignCircle;
	private GUIStyle nameSt;

	/// <summary>
	/// activeBt picks the pressed texture (index 1) for its button, and effectBt picks the
	/// rectangle that gets the expanding tap effect.
	/// </summary>
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime		= 0;

	public virtual void LoadRes( AssetBundle ab )
	{
		gi 		= (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx 	= (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net		= (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		font_list font = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		con 	= (guest2join_controller)GetComponent(typeof(guest2join_controller));

		scale	= gi.GetScale();
		nameSt  = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(1,1,1);
		// Screens taller than 320 get the larger font.
		nameSt.font = gi.height > 320 ? font.han19 : font.han12;
		nameSt.wordWrap = true;

		btBG 			= (Texture2D)ab.Load("Login_Panel",typeof(Texture2D));
		btIconCircle 	= new Texture2D[3];
		btIconCircle[0]	= (Texture2D)ab.Load("Login_Btn_Circledom_no",typeof(Texture2D));
		btIconCircle[1]	= (Texture2D)ab.Load("Login_Btn_Circledom_pr",typeof(Texture2D));
		btIconCircle[2]	= (Texture2D)ab.Load("Login_circledom",typeof(Texture2D));


		btIconFace 		= new Texture2D[2];
		btIconFace[0]	= (Texture2D)ab.Load("Login_Btn_Facebook_no",typeof(Texture2D));
		btIconFace[1]	= (Texture2D)ab.Load("Login_Btn_Facebook_pr",typeof(Texture2D));


		btIconGoogle= new Texture2D[2];
		btIconGoogle[0]	= (Texture2D)ab.Load("Login_Btn_google_no",typeof(Texture2D));
		btIconGoogle[1]	= (Texture2D)ab.Load("Login_Btn_google_pr",typeof(Texture2D)); 

		// A missing texture makes the Unity object test false, so the Nate textures go into the
		// same two slots.
		if(!btIconGoogle[0])
		{
			btIconGoogle[0]	= (Texture2D)ab.Load("Login_Btn_Nate_no",typeof(Texture2D));
			btIconGoogle[1]	= (Texture2D)ab.Load("Login_Btn_Nate_pr",typeof(Texture2D));
		}

		btIconJoin		= new Texture2D[2];
		btIconJoin[0]	= (Texture2D)ab.Load("Login_Btn_Join_no",typeof(Texture2D));
		btIconJoin[1]	= (Texture2D)ab.Load("Login_Btn_Join_pr",typeof(Texture2D)); 

		btSign			= new Texture2D[2];
		if(gi.IsLangKr())
		{
			btSign[0]	= (Texture2D)ab.Load("Login_Btn_Signup_Ko_no",typeof(Texture2D));
			btSign[1]	= (Texture2D)ab.Load("Login_Btn_Signup_Ko_pr",typeof(Texture2D));
		}
		else
		{
			btSign[0]	= (Texture2D)ab.Load("Login_Btn_Signup_En_no",typeof(Texture2D));
			btSign[1]	= (Texture2D)ab.Load("Login_Btn_Signup_En_pr",typeof(Texture2D));
		}

		btIconEff 		= (Texture2D)Resources.Load("gui/button_effect",typeof(Texture2D)); 
		btSignEff		= (Texture2D)Resources.Load("gui/button_effect",typeof(Texture2D)); 

		// Both strips are centred horizontally. The upper strip starts 10% down the screen, and
		// the lower one ends 10% above the bottom. For example, width 480, texture 400 and scale 1
		// give x = 40.
		rcBG_H			= new Rect( (gi.width - btBG.width * scale)/2 	, gi.height * 0.1f							, btBG.width * scale , btBG.height * scale);
		rcBG_L			= new Rect( (gi.width - btBG.width * scale)/2 	, gi.height - (gi.height*0.1f+btBG.height*scale)		, btBG.width * scale , btBG.height * scale);

		// Rectangles at (-100,-100) with size 1 lie off screen, so an on-screen tap never lands in
		// them.
		rcIconCircle	= new Rect(-100,-100,1,1);

		// Centred in the upper strip, 43% of the way down, and sized from the Circledom texture
		// rather than the Facebook one.
		rcIconFace		= new Rect( rcBG_H.x + rcBG_H.width *0.5f - btIconCircle[0].width * scale /2,	rcBG_H.y + rcBG_H.height * 0.43f, btIconCircle[0].width * scale , btIconCircle[0].height * scale);
		rcIconGoogle	= new Rect(-100,-100,1,1);
		rcSign			= new Rect(-100,-100,1,1);

		// UpdateSub ignores all input until this is set.
		isShow			= true;;
		SendMessage("OnLoginSlide");
	}

	//----------------------------------------------------------------
	// START
	//----------------------------------------------------------------

	public virtual IEnumerator OnLoginSlide()
	{
		// Puts the upper strip one screen width to the left and the lower strip one width to the
		// right. Both then head for 0.
		slideX_0		= 0 - gi.width;
		slideX_1		= gi.width;
		slideX_end		= 0;
		isSlideIn		= true;
		isSlideOut 		= false;
		isKeyBlock		= false;
		startTime  		= Time.time;

		yield return new WaitForSeconds(0.2f);
		sfx.Play(play_sound.SFX_SLIDE_02);

		// Right after the slide starts, the user is marked as a Facebook user, input is blocked
		// and login is requested.
		gi.curUser.idType = 2;
		isFacebookBlock = true;
		gi.isFacebook = true;
		SendMessage("LoginFacebook");
	}

	//----------------------------------------------------------------
	// END
	//----------------------------------------------------------------

	public virtual void OutLoginSlide()
	{
		// Reuses the slide-in phase with target -width. The upper strip moves left from 0, and
		// when it arrives DrawGUI sends the lower strip the same way.
		isSlideIn		= true;
		isKeyBlock		= false;
		slideX_end		= 0 - gi.width;
		startTime  		= Time.time;

		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
	//----------------------------------------------------------------
	// SET
	//----------------------------------------------------------------
	
	public virtual void IsKeyBlockAccount(bool _bool) {	isFacebookBlock = _bool;	}

	//----------------------------------------------------------------
	// UPDATE
	//----------------------------------------------------------------

	public virtual IEnumerator UpdateSub()
	{	
		// No input is taken while either strip is moving, while a tap is being handled, or while
		// Facebook login is pending.
		if(!isShow || isSlideIn || isSlideOut || isKeyBlock || isFacebookBlock || !gi.isInputAvail)
			yield break;

		// Rectangles are tested without slide offsets, which lines up because both offsets rest at
		// 0 once the slide-in ends.
		Vector3 mp = gi.GetMousePos();

		if(Input.GetMouseButtonDown(0))
		{
			// Sets isKeyBlock so no second tap gets in. It waits 0.2 s for the effect, slides out,
			// waits 0.5 s more, then opens the join slide and switches the controller state.
			if(rcIconCircle.Contains(mp))
			{
				isKeyBlock		= true;
				activeBt		= ACTIVE_CIRCLE;
				effectBt		= ACTIVE_CIRCLE;
				sfx.Play(play_sound.SFX_TOUCH);
				effectStartTime = Time.time;
				
				gi.curUser.idType = 1;

				yield return new WaitForSeconds(0.2f);
				SendMessage("OutLoginSlide");		
				yield return new WaitForSeconds(0.5f);

				SendMessage("OnJoinSlide");
				SendMessage("SetState", guest2join_controller.ACTIVE_LOGIN_JOIN);
			}
			else if(rcIconFace.Contains(mp))
			{
				// Does not set isKeyBlock, because isFacebookBlock already blocks input until
				// IsKeyBlockAccount clears it.
				activeBt		= ACTIVE_FACE;
				effectBt		= ACTIVE_FACE;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				gi.curUser.idType = 2;
				isFacebookBlock = true;

				gi.isFacebook = true;

				yield return new WaitForSeconds(0.2f);
				SendMessage("LoginFacebook");
			}

			else if(rcSign.Contains(mp))
			{
				// Same order as the Circledom branch, but with a 0.3 s wait before the new-account
				// slide.
				isKeyBlock		= true;
				activeBt		= ACTIVE_SIGN;
				effectBt		= ACTIVE_SIGN;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				gi.curUser.idType = 1;

				yield return new WaitForSeconds(0.2f);
				SendMessage("OutLoginSlide");
				yield return new WaitForSeconds(0.3f);

				SendMessage("OnNewSlide");
				SendMessage("SetState", guest2join_controller.ACTIVE_LOGIN_NEW);
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// Releasing the button returns its texture to normal. Because of the early exit, this
			// only happens while input is allowed.
			activeBt = ACTIVE_NONE;
		}
	}

	//----------------------------------------------------------------
	// DRAW
	//----------------------------------------------------------------

	public virtual void DrawGUI()
	{
		if(isSlideIn)
		{
			// Mathf.Lerp clamps t, and t = elapsed × 2 reaches 1 after 0.5 s. At that point the
			// value equals the target exactly, so the equality test ends the phase.
			slideX_0 = Mathf.Lerp(slideX_0,(int)slideX_end,(Time.time - startTime)*2);
			if(slideX_0 == (int)slideX_end)
			{
				isSlideIn	 	= false;
				// The lower strip starts moving only after the upper one arrives. Its t = elapsed
				// × 3 reaches the target in about 0.33 s.
				isSlideOut	 	= true;
				startTime		= Time.time;
				sfx.Play(play_sound.SFX_SLIDE_01);
			}
		}
		else if(isSlideOut)
		{
			slideX_1 = Mathf.Lerp(slideX_1,(int)slideX_end,(Time.time - startTime)*3);
			if(slideX_1 == (int)slideX_end)
				isSlideOut 		= false;
		}


		// HORIZON

		float sX		= slideX_0;
		GUI.DrawTexture(new Rect(sX+rcBG_H.x 	, rcBG_H.y 	, rcBG_H.width 	, rcBG_H.height),	btBG);
		GUI.Label(new Rect(sX+rcBG_H.x , rcBG_H.y+rcBG_H.height *0.2f 	, rcBG_H.width 	, rcBG_H.height),	gi.GetText(gi.TXT_CHOICE_REAL_ACCOUNT), nameSt);
		// Index 1 is the pressed texture, shown only while activeBt matches this button.
		int i		= (activeBt==ACTIVE_CIRCLE) ? 1 : 0;
		GUI.DrawTexture(new Rect(sX+rcIconCircle.x,rcIconCircle.y, rcIconCircle.width, rcIconCircle.height),btIconCircle[i]);
		i			= (activeBt==ACTIVE_FACE) ? 1 : 0;
		GUI.DrawTexture(new Rect(sX+rcIconFace.x,rcIconFace.y, rcIconFace.width, rcIconFace.height),btIconFace[i]);

		// VERTICAL

		sX				= slideX_1;
		GUI.DrawTexture(new Rect(sX+rcBG_L.x 	, rcBG_L.y 	, rcBG_L.width 	, rcBG_L.height),	btBG);
		GUI.Label(new Rect(sX+rcBG_L.x,	rcBG_L.y+rcBG_L.height*0.4f , rcBG_L.width ,rcBG_L.height),		gi.GetText(gi.TXT_CIRCLE_START_PLAY_1), nameSt);
		// Draws the Circledom logo as a label image at 20% of the strip width, at half the size of
		// rcIconCircle.
		GUI.Label(new Rect(sX+rcBG_L.x + rcBG_L.width *0.2f,rcBG_L.y+rcBG_L.height*0.1f ,rcIconCircle.width*0.5f,rcIconCircle.height*0.5f),		btIconCircle[2]);
		i				= (activeBt==ACTIVE_SIGN) ? 1 : 0;
		GUI.DrawTexture(new Rect(sX+rcSign.x,rcSign.y, rcSign.width, rcSign.height),btSign[i]);

		// EFFECT

		if(effectBt == ACTIVE_CIRCLE)
		{
			// With t = elapsed × 8, the effect grows from 1× to 2× while fading out over 0.125 s.
			// It stays centred on the icon, so width 100 at sc = 1.5 shifts left by 25 and becomes
			// 150 wide.
			float sc	= Mathf.Lerp(1,2, (Time.time - effectStartTime)*8);
			float alpha	= Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
			Color color	= GUI.color;
			color.a		= alpha;
			GUI.color	= color;
			
			GUI.DrawTexture(new Rect(rcIconCircle.x - (rcIconCircle.width*sc-rcIconCircle.width)/2, rcIconCircle.y - (rcIconCircle.height*sc-rcIconCircle.height)/2, rcIconCircle.width*sc, rcIconCircle.height*sc), btIconEff);
			
			// Sets GUI alpha back to 1 so that later GUI drawing is not faded.
			alpha		= 1;
			color		= GUI.color;
			color.a		= alpha;
			GUI.color	= color;
			
			// Once t clamps at 1, sc is exactly 2, and the effect and pressed state are cleared.
			if(sc == 2)
			{
				effectStartTime = -1;
				effectBt	= ACTIVE_NONE;
				activeBt	= ACTIVE_NONE;
			}
		}
		else if(effectBt == ACTIVE_FACE)
		{
			// Same expanding fade as the Circledom effect, centred on the Facebook icon.
			float sc	= Mathf.Lerp(1,2, (Time.time - effectStartTime)*8);
			float alpha	= Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
			Color color	= GUI.color;
			color.a		= alpha;
			GUI.color	= color;
			
			GUI.DrawTexture(new Rect(rcIconFace.x - (rcIconFace.width*sc-rcIconFace.width)/2, rcIconFace.y - (rcIconFace.height*sc-rcIconFace.height)/2, rcIconFace.width*sc, rcIconFace.height*sc), btIconEff);
			
			alpha		= 1;
			color		= GUI.color;
			color.a		= alpha;
			GUI.color	= color;
			
			if(sc == 2)
			{
				effectStartTime = -1;
				effectBt	= ACTIVE_NONE;
				activeBt	= ACTIVE_NONE;
			}
		}
	}
	
	//----------------------------------------------------------------
	// MAIN
	//----------------------------------------------------------------
	
	public virtual void Main() {}
}
