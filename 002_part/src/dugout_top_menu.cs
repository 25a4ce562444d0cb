/*
 * Runs the dugout screen's top bar: a background strip with a main title, a sub-title chosen by
 * dugout_controller.ACTIVE_STATE, and Help and Back buttons. LoadRes must run first to fetch
 * textures and lay out the rectangles. ShowDugoutTopMenu then starts a slide down and
 * HideDugoutTopMenu a slide up, and DrawGUI animates both each GUI pass while UpdateSub reads
 * input. A click plays a sound and starts a short grow-and-fade effect on the button. It then
 * hands off through SendMessage to other components on the same GameObject, ending in a fade-out
 * and a scene load in OnFadeOutComplete.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class dugout_top_menu : MonoBehaviour
{
	private game_info gi;
	private dugout_controller con;
	private play_sound sfx;
	private Texture2D bg;
	private Texture2D[] btHelp;
	private Texture2D[] btBack;
	private Texture2D[] btTitle;
	private Rect rcBG;
	private Rect rcHelp;
	private Rect rcBack;
	private Rect rcMainTitle;
	private Rect rcSubTitle;
	private float scale;
	/// <summary>
	/// Shared by both slide animations and also reset by OnClickedExit; DrawGUI measures slide
	/// progress from it.
	/// </summary>
	private float startTime;
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	/// <summary>
	/// Vertical offset of the bar in pixels: -rcBG.height when fully hidden, 0 when fully shown,
	/// truncated to int every frame.
	/// </summary>
	private int slideY;
	/// <summary>
	/// Left at the default 0, so Help is 0, Back is 1 and no button is -1.
	/// </summary>
	public static int ACTIVE_HELP;
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;
	/// <summary>
	/// activeBt selects the pressed frame and is cleared on mouse-up; effectBt drives the burst
	/// effect and outlives the press.
	/// </summary>
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime;

	public virtual void LoadRes(AssetBundle ab)
	{
		this.sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		this.gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		this.scale = this.gi.GetScale();
		this.bg = (Texture2D) ab.Load("Sub_Dogout_Top", typeof(Texture2D));
		this.btTitle = new Texture2D[4];
		this.btTitle[0] = (Texture2D) ab.Load("Sub_Title_Dogout", typeof(Texture2D));
		this.btTitle[1] = (Texture2D) ab.Load("Sub_Title_Costume", typeof(Texture2D));
		this.btTitle[2] = (Texture2D) ab.Load("Sub_Title_Item", typeof(Texture2D));
		this.btTitle[3] = (Texture2D) ab.Load("Sub_Title_Stadium", typeof(Texture2D));
		this.btHelp = new Texture2D[3];
		this.btHelp[0] = (Texture2D) ab.Load("Main_Btn_Help_no", typeof(Texture2D));
		this.btHelp[1] = (Texture2D) ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
		this.btHelp[2] = (Texture2D) ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
		this.btBack = new Texture2D[3];
		this.btBack[0] = (Texture2D) ab.Load("Btn_Back_no", typeof(Texture2D));
		this.btBack[1] = (Texture2D) ab.Load("Btn_Back_pr", typeof(Texture2D));
		this.btBack[2] = (Texture2D) ab.Load("Btn_Back_eff", typeof(Texture2D));
		// Bar height is the help button's scaled height plus a tenth of its unscaled height; e.g.
		// a 100-pixel texture at scale 1.5 gives 150 + 10 = 160.
		this.rcBG = new Rect(0f, 0f, (float) this.gi.width, (this.btHelp[0].height * this.scale) + (this.btHelp[0].height * 0.1f));
		this.rcMainTitle = new Rect(this.rcBG.x + (this.rcBG.width * 0.01f), this.rcBG.y + (this.rcBG.height * 0.1f), this.btTitle[0].width * this.scale, this.btTitle[0].height * this.scale);
		this.rcSubTitle = new Rect(this.rcBG.x + (this.rcBG.width * 0.28f), this.rcBG.y + (this.rcBG.height * 0.1f), this.btTitle[1].width * this.scale, this.btTitle[1].height * this.scale);
		// Help and Back sit at 80% and 90% of the screen width, e.g. x = 1024 and 1152 on a
		// 1280-wide screen.
		this.rcHelp = new Rect(this.gi.width * 0.8f, 0f, this.btHelp[0].width * this.scale, this.btHelp[0].height * this.scale);
		this.rcBack = new Rect(this.gi.width * 0.9f, 0f, this.btBack[0].width * this.scale, this.btBack[0].height * this.scale);
	}

	public virtual void UnloadResources()
	{
		this.isShow = false;
	}

	public virtual void ShowDugoutTopMenu()
	{
		this.con = (dugout_controller) this.GetComponent(typeof(dugout_controller));
		this.startTime = Time.time;
		this.isSlideIn = true;
		this.isSlideOut = false;
		this.isShow = true;
		this.activeBt = ACTIVE_NONE;
		this.effectBt = ACTIVE_NONE;
		this.effectStartTime = 0;
		// Starts fully above the screen so DrawGUI slides the bar down to 0.
		this.slideY = (int) (-this.rcBG.height);
	}

	public virtual void HideDugoutTopMenu()
	{
		this.startTime = Time.time;
		this.isSlideOut = true;
		// Slide-out always starts from the shown position, wherever a slide-in had reached.
		this.slideY = 0;
	}

	public virtual IEnumerator OnClickedHelp()
	{
		this.activeBt = ACTIVE_HELP;
		this.effectBt = ACTIVE_HELP;
		this.effectStartTime = Time.time;
		this.sfx.Play(play_sound.SFX_TICK_02);
		// The help page is ACTIVE_STATE + 2 for any non-negative state, and 0 otherwise; e.g.
		// state 1 gives page 3.
		int page = (dugout_controller.ACTIVE_STATE >= 0) ? (dugout_controller.ACTIVE_STATE + 2) : 0;
		// The waits let the click sound and button effect play before the help slide opens and the
		// dugout state changes.
		yield return new WaitForSeconds(0.2f);
		this.SendMessage("DugoutHelpSlide", page);
		yield return new WaitForSeconds(0.1f);
		this.SendMessage("SetStateDugout", dugout_controller.ACTIVE_DUGOUT_HELP);
	}

	public virtual void OnClickedExit()
	{
		this.activeBt = ACTIVE_BACK;
		this.effectBt = ACTIVE_BACK;
		this.startTime = Time.time;
		this.effectStartTime = Time.time;
		int activeState = dugout_controller.ACTIVE_STATE;
		// In one of the three sub screens, Back only slides that screen out. At the top level it
		// leaves the dugout. Any other state gets only the sound.
		if ((activeState == dugout_controller.ACTIVE_DUGOUT_COSTUME) || (activeState == dugout_controller.ACTIVE_DUGOUT_ITEM) || (activeState == dugout_controller.ACTIVE_DUGOUT_STADIUM))
		{
			this.SendMessage("OnDugoutIsSlideOut_sub");
		}
		else if (activeState == dugout_controller.ACTIVE_DUGOUT_NONE)
		{
			this.SendMessage("ClickedDugoutTopMenu", "Back");
		}
		this.sfx.Play(play_sound.SFX_TOUCH);
	}

	public virtual void UpdateSub()
	{
		// Input is ignored while the bar is hidden, mid-slide, or while game_info reports input
		// unavailable, so no click can land during an animation.
		if (!this.isShow || this.isSlideIn || this.isSlideOut || !this.gi.isInputAvail)
		{
			return;
		}
		Vector3 mousePos = this.gi.GetMousePos();
		if (Input.GetMouseButtonDown(0))
		{
			// Help responds only while ACTIVE_STATE is below ACTIVE_DUGOUT_HELP, so it cannot be
			// reopened from the help state.
			if (this.rcHelp.Contains(mousePos) && (dugout_controller.ACTIVE_STATE < dugout_controller.ACTIVE_DUGOUT_HELP))
			{
				this.SendMessage("OnClickedHelp");
			}
			else if (this.rcBack.Contains(mousePos))
			{
				this.OnClickedExit();
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			this.activeBt = ACTIVE_NONE;
		}
		// Escape is checked even without a click and acts exactly like pressing Back.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.OnClickedExit();
		}
	}

	public virtual IEnumerator ClickedDugoutTopMenu(string fn)
	{
		this.sfx.Play(play_sound.SFX_BUTTON_03);
		// Waits 0.2 s for the sound and tells every menu on this object to slide away. It then
		// waits 0.3 s so the slides can finish before the fade. fn is carried through to
		// OnFadeOutComplete.
		yield return new WaitForSeconds(0.2f);
		this.SendMessage("HideDugoutTopMenu");
		this.SendMessage("HideBottomMenu");
		this.SendMessage("HideDugoutSideInfoMenu");
		this.SendMessage("HideDugoutSideCharMenu");
		this.SendMessage("HideDugoutSideMoveMenu");
		yield return new WaitForSeconds(0.3f);
		this.SendMessage("StartFadeOut", fn);
	}

	public virtual void OnFadeOutComplete(string fn)
	{
		// Resources are released and game data saved before the scene switch; any fn other than
		// the three names loads nothing.
		this.SendMessage("UnloadResources");
		this.gi.SaveGameInfo();
		if (fn == "Help")
		{
			Application.LoadLevel("help");
		}
		else if (fn == "Back")
		{
			Application.LoadLevel("main");
		}
		else if (fn == "Shop")
		{
			Application.LoadLevel("shop");
		}
	}

	public virtual void DrawGUI()
	{
		if (!this.isShow)
		{
			return;
		}
		if (this.isSlideIn)
		{
			// Lerps from the current slideY toward 0 with t = elapsed × 2, so t reaches 1 and the
			// bar lands exactly on 0 within 0.5 s.
			this.slideY = (int) Mathf.Lerp((float) this.slideY, 0f, (Time.time - this.startTime) * 2);
			if (this.slideY == 0)
			{
				this.isSlideIn = false;
			}
		}
		else if (this.isSlideOut)
		{
			// Same easing toward -rcBG.height at three times the rate, finishing within about a
			// third of a second.
			this.slideY = (int) Mathf.Lerp((float) this.slideY, -this.rcBG.height, (Time.time - this.startTime) * 3);
			// rcBG.height is a float; it is truncated the same way as slideY, an int, so the
			// slide-out ends.
			if (this.slideY == (int) (-this.rcBG.height))
			{
				this.isSlideOut = false;
				this.isShow = false;
			}
		}
		else
		{
			this.slideY = (int) this.rcBG.y;
		}
		int y = this.slideY;
		GUI.DrawTexture(new Rect(0f, (float) y, this.rcBG.width, this.rcBG.height), this.bg);
		// Buttons sit 5% of the bar height below its top edge, e.g. 8 pixels for a 160-pixel bar.
		y = (int) (y + (this.rcBG.height * 0.05f));
		GUI.DrawTexture(new Rect(this.rcMainTitle.x, this.rcMainTitle.y, this.rcMainTitle.width, this.rcMainTitle.height), this.btTitle[0]);
		if (dugout_controller.ACTIVE_STATE != dugout_controller.ACTIVE_DUGOUT_NONE)
		{
			// The sub-title index is ACTIVE_STATE + 1, so state 0 draws btTitle[1]; the state must
			// stay within 0 to 2 to index the four-entry array.
			GUI.DrawTexture(new Rect(this.rcSubTitle.x, this.rcSubTitle.y, this.rcSubTitle.width, this.rcSubTitle.height), this.btTitle[dugout_controller.ACTIVE_STATE + 1]);
		}
		int frame = (this.activeBt == ACTIVE_HELP) ? 1 : 0;
		GUI.DrawTexture(new Rect(this.rcHelp.x, (float) y, this.rcHelp.width, this.rcHelp.height), this.btHelp[frame]);
		frame = (this.activeBt == ACTIVE_BACK) ? 1 : 0;
		GUI.DrawTexture(new Rect(this.rcBack.x, (float) y, this.rcBack.width, this.rcBack.height), this.btBack[frame]);
		if (this.effectBt == ACTIVE_HELP)
		{
			// Over 1/8 s the effect copy grows from 1× to 2× while fading out. Lerp clamps t, so
			// the scale reaches exactly 2 and the check below ends the effect.
			float effectScale = Mathf.Lerp(1f, 2f, (Time.time - this.effectStartTime) * 8);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time - this.effectStartTime) * 8);
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			// Shifts x and y by half the added size to keep the enlarged copy centred; e.g. an
			// 80-pixel button at 2× is drawn 160 wide, starting 40 pixels further left.
			GUI.DrawTexture(new Rect(this.rcHelp.x - (((this.rcHelp.width * effectScale) - this.rcHelp.width) / 2), this.rcHelp.y - (((this.rcHelp.height * effectScale) - this.rcHelp.height) / 2), this.rcHelp.width * effectScale, this.rcHelp.height * effectScale), this.btHelp[2]);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			if (effectScale == 2f)
			{
				this.effectBt = ACTIVE_NONE;
				this.effectStartTime = -1;
			}
		}
		else if (this.effectBt == ACTIVE_BACK)
		{
			// Back's effect grows to 3× instead of 2×, on the same 1/8 s timing.
			float effectScale = Mathf.Lerp(1f, 3f, (Time.time - this.effectStartTime) * 8);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time - this.effectStartTime) * 8);
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(this.rcBack.x - (((this.rcBack.width * effectScale) - this.rcBack.width) / 2), this.rcBack.y - (((this.rcBack.height * effectScale) - this.rcBack.height) / 2), this.rcBack.width * effectScale, this.rcBack.height * effectScale), this.btBack[2]);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			if (effectScale == 3f)
			{
				this.effectStartTime = -1;
			}
		}
	}

	public virtual void Main()
	{
	}
}
