/*
 * Draws and animates the story screen's top bar (background strip, title image, help and back
 * buttons) with immediate-mode GUI, and turns Escape or clicks on those buttons into messages sent
 * to this GameObject. LoadRes must run first: it finds the shared GameInfo, SFX and BGM objects,
 * loads the textures and computes every rectangle from the screen size and scale. ShowTop or
 * ShowTopMenu starts a slide-in, HideTop starts a slide-out that DrawGUI completes, and DrawGUI
 * also plays a short grow-and-fade press effect. UpdateSub and DrawGUI have to be called every
 * frame by other code.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class story_top_menu : MonoBehaviour {
	/// <summary>
	/// Index 0 is the normal image, 1 the pressed image and 2 the image drawn by the press effect.
	/// </summary>
	private Texture2D[] btBack = new Texture2D[3];
	private Texture2D[] btHelp = new Texture2D[3];
	private Texture2D titleStory, titleLobby, titleBack, effImg;
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	private float sc;
	private Rect rcTitle, rcTxt, rcExit, rcHelp, rcEff;
	private bool isShow = false, isBtHelp = false, isBtExit = false;
	private float startTime = -1;
	/// <summary>
	/// Time.time when the current slide began; both slide interpolations measure elapsed time from
	/// it.
	/// </summary>
	private float titleTime = -1;
	private bool titleSlideIn = false;
	private bool titleSlideOut = false;
	
	/// <summary>
	/// A value of -1 means no press effect is running; a positive value is its start time and
	/// blocks input in UpdateSub until DrawGUI resets it.
	/// </summary>
	private float effStartTime = -1;
	/// <summary>
	/// Set once by OnClickedExit and not cleared in this class, so the exit sequence runs at most
	/// once per scene load.
	/// </summary>
	private bool isExiting = false;

	//-----------------------------------------------------------------------------------------------------
	public virtual void LoadRes(AssetBundle ab){
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		sc = gi.GetScale();

		titleStory = (Texture2D)ab.Load("Sub_Title_Story", typeof(Texture2D));
		titleBack = (Texture2D)ab.Load("Main_Menu_Bg", typeof(Texture2D));

		btBack[0] = (Texture2D)ab.Load("Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D)ab.Load("Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D)ab.Load("Btn_Back_eff", typeof(Texture2D));

		btHelp[0] = (Texture2D)ab.Load("Main_Btn_Help_no", typeof(Texture2D));
		btHelp[1] = (Texture2D)ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
		// The help press effect comes from Resources rather than from the asset bundle.
		btHelp[2] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));


		rcTitle = new Rect(0, gi.height * 0.01f, (float)gi.width, gi.height * 0.13f);
		// Centers the scaled title image vertically in the bar: with bar y 10, height 130 and
		// image height 40 at scale 1, y is 10 + 65 - 20 = 55.
		rcTxt = new Rect(gi.width * 0.03f, rcTitle.y + rcTitle.height / 2 - titleStory.height * sc / 2, titleStory.width * sc, titleStory.height * sc);
		rcExit = new Rect((gi.width * 0.99f) - (btBack[0].width * sc), gi.height * 0.017f, btBack[0].width * sc, btBack[0].height * sc);
		// Places the help button left of the back button, offset by the back button's width plus a
		// gap of 0.5% of screen width.
		rcHelp = new Rect(rcExit.x - (gi.width * 0.005f) - rcExit.width, rcExit.y, btHelp[0].width * sc, btHelp[0].height * sc);
	}	
	//-----------------------------------------------------------------------------------------------------
	public virtual void	ShowTopMenu(){
		isShow = true;
		titleSlideIn = true;
		titleSlideOut = false;
		titleTime = Time.time;
	}
	public virtual void	ShowTop(){
		isShow = true;
		titleSlideIn = true;
		titleSlideOut = false;
		titleTime = Time.time;
	}
	/// <summary>
	/// Ends only after DrawGUI has drawn the final slide-out frame and cleared titleSlideOut.
	/// </summary>
	public virtual IEnumerator	HideTop(){
		titleSlideOut = true;
		titleTime = Time.time;
		while(titleSlideOut){
			yield return null;
		}
	}
	//-----------------------------------------------------------------------------------------------------
	public virtual IEnumerator	OnClickedExit() {
		if (isExiting)
			yield break;
		isExiting = true;
		SendMessage("HideTop");
		SendMessage("HideSlideScroll");
		// The half-second wait gives the slide-out animations time to play before resources are
		// unloaded and the scene changes.
		yield return new WaitForSeconds(0.5f);

		SendMessage("UnloadResources");
		Application.LoadLevel ("main");
	}
	//-----------------------------------------------------------------------------------------------------
	public virtual void UpdateSub() {
		if (!isShow) 
			return;
		// While a press effect is playing or an exit is under way, further key and mouse input
		// is ignored, which blocks double presses during the 0.5 s exit wait.
		if (effStartTime > 0 || isExiting)
			return;

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape is ignored while game_info disallows input or while the story teller is
			// showing.
			if(gi.isInputAvail == false)
				return;
			story_teller teller = (story_teller)GameObject.Find("Story").GetComponent(typeof(story_teller));
			if(teller && teller.IsShow())
				return;

			effStartTime = Time.time;
			rcEff = rcExit;
			effImg = btBack[2];
			sfx.Play(play_sound.SFX_TOUCH);
			SendMessage("OnClickedExit");
		}

		
		if(Input.GetMouseButtonDown(0)){
			Vector2 m = gi.GetMousePos();
			// Help is tested first, so a click inside both rectangles counts as help.
			if(rcHelp.Contains(m)){
				effStartTime = Time.time;
				rcEff = rcHelp;
				effImg = btHelp[2];
				sfx.Play(play_sound.SFX_TICK_02);
				SendMessage("OnClickedHelp");
			}
			else if (rcExit.Contains(m)) {
				effStartTime = Time.time;
				rcEff = rcExit;
				effImg = btBack[2];
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("OnClickedExit");
			}			
		}
	}
	//-----------------------------------------------------------------------------------------------------
	public virtual void DrawGUI () {
		if (!isShow)
			return;

		float startY, offsetY;
		if (titleSlideIn) {
			// Lerp clamps its factor at 1, so with factor 3 the strip reaches its rest y after 1/3
			// s and startY then equals rcTitle.y exactly; offsetY moves the title and buttons
			// along with the strip.
			startY = Mathf.Lerp(-rcTitle.height, rcTitle.y, (Time.time - titleTime) * 3);
			offsetY = rcTitle.y - startY;
			GUI.DrawTexture(new Rect(rcTitle.x, startY, rcTitle.width, rcTitle.height), titleBack);
			GUI.DrawTexture(new Rect(rcTxt.x, rcTxt.y - offsetY, titleStory.width * sc, titleStory.height * sc), titleStory);

			if(isBtHelp)
				GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - offsetY, rcHelp.width, rcHelp.height), btHelp[1]);
			else
				GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - offsetY, rcHelp.width, rcHelp.height), btHelp[0]);

			if(isBtExit)
				GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - offsetY, rcExit.width, rcExit.height), btBack[1]);
			else
				GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - offsetY, rcExit.width, rcExit.height), btBack[0]);
			if (startY == rcTitle.y) {
				titleSlideIn = false;

			}
		}
		else if (titleSlideOut) {
			// Factor 5 makes the slide-out take 0.2 s; once the strip is fully above the screen
			// the whole bar stops drawing.
			startY = Mathf.Lerp(rcTitle.y, -rcTitle.height, (Time.time - titleTime) * 5);
			offsetY = rcTitle.y - startY;
			GUI.DrawTexture(new Rect(rcTitle.x, startY, rcTitle.width, rcTitle.height), titleBack);
			GUI.DrawTexture(new Rect(rcTxt.x, rcTxt.y - offsetY, titleStory.width * sc, titleStory.height * sc), titleStory);

			if(isBtHelp)
				GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - offsetY, rcHelp.width, rcHelp.height), btHelp[1]);
			else
				GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - offsetY, rcHelp.width, rcHelp.height), btHelp[0]);

			if(isBtExit)
				GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - offsetY, rcExit.width, rcExit.height), btBack[1]);
			else
				GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - offsetY, rcExit.width, rcExit.height), btBack[0]);


			if (startY == -rcTitle.height) {
				titleSlideOut = false;
				isShow = false;
			}
		}
		else {
			// Steady state: everything is drawn at its rest rectangle.
			GUI.DrawTexture(rcTitle, titleBack);
			GUI.DrawTexture(new Rect(rcTxt.x, rcTxt.y, titleStory.width * sc, titleStory.height * sc), titleStory);
			if(isBtHelp)
				GUI.DrawTexture(rcHelp , btHelp[1]);
			else
				GUI.DrawTexture(rcHelp , btHelp[0]);
			if(isBtExit)
				GUI.DrawTexture(rcExit, btBack[1]);
			else
				GUI.DrawTexture(rcExit, btBack[0]);
		}
		if (effStartTime > 0) {
			// Factor 8 gives an effect of 0.125 s in which the image doubles in size around the
			// button's center while fading out; at 1/16 s, size is 1.5 and alpha 0.5.
			float size = Mathf.Lerp(1, 2, (Time.time-effStartTime)*8);
			float alpha = Mathf.Lerp(1, 0, (Time.time-effStartTime)*8);

			// Alpha is saved and restored so later GUI drawing is not faded.
			float alpha1 = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,alpha);
			GUI.DrawTexture(new Rect(rcEff.x - (rcEff.width * size - rcEff.width) / 2, rcEff.y - (rcEff.height * size - rcEff.height) / 2, rcEff.width * size, rcEff.height * size), effImg);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha1);
			
			// Size becomes exactly 2 once the factor clamps, which ends the effect and lets
			// UpdateSub accept input again.
			if (size == 2)
				effStartTime = -1;
		}
	}
	//-----------------------------------------------------------------------------------------------------
	public virtual void Main () {

	}
}
