/*
 * Sliding top bar of the rivals scene with two buttons. ShowRivalTopMenu drops the bar in from
 * above the screen. Update takes a click only when the bar is fully in, no popup is open, gi
 * accepts input and no button is active yet. A click or Escape goes to a coroutine that plays the
 * press effect for 0.2 s, then hides the bars and messages other components. activeBt is cleared
 * only by ShowRivalTopMenu, so the bar takes one press per showing.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Top bar of the rivals scene with the Help and Back buttons. The controller calls LoadRes,
/// ShowRivalTopMenu and DrawGUI; input is read in its own Update. Help hides the bar and slides
/// the help page in (rivals_help shows the bar again when it closes); Back fades out to "Main".
/// </summary>
[Serializable]
public class rivals_top_menu : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	private Texture2D bg;
	private Texture2D[] btHelp;
	private Texture2D[] btBack;
	private Rect rcBG;
	private Rect rcHelp;
	private Rect rcBack;
	private float scale;
	private float startTime;
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	private bool isPop;
	private int slideY;
	/// <summary>
	/// ACTIVE_HELP is 0 by default; these values mark which button was pressed (activeBt) and whose
	/// press effect is running (effectBt).
	/// </summary>
	public static int ACTIVE_HELP;
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime;

	public virtual void LoadRes(AssetBundle ab)
	{
		this.sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		this.gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		this.scale = this.gi.GetScale();
		this.bg = (Texture2D) ab.Load("Main_Menu_Bg", typeof(Texture2D));
		this.btHelp = new Texture2D[3];
		this.btHelp[0] = (Texture2D) ab.Load("Main_Btn_Help_no", typeof(Texture2D));
		this.btHelp[1] = (Texture2D) ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
		// Index 2 is the press-effect image; Help uses its pressed image for it.
		this.btHelp[2] = (Texture2D) ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
		this.btBack = new Texture2D[3];
		this.btBack[0] = (Texture2D) ab.Load("Btn_Back_no", typeof(Texture2D));
		this.btBack[1] = (Texture2D) ab.Load("Btn_Back_pr", typeof(Texture2D));
		this.btBack[2] = (Texture2D) ab.Load("Btn_Back_eff", typeof(Texture2D));
		// The bar is as tall as a scaled button plus a tenth of the unscaled button height.
		this.rcBG = new Rect(0f, 0f, (float) this.gi.width, (this.btHelp[0].height * this.scale) + (this.btHelp[0].height * 0.1f));
		this.rcHelp = new Rect(this.gi.width * 0.8f, 0f, this.btHelp[0].width * this.scale, this.btHelp[0].height * this.scale);
		this.rcBack = new Rect(this.gi.width * 0.9f, 0f, this.btBack[0].width * this.scale, this.btBack[0].height * this.scale);
	}

	public virtual void ShowRivalTopMenu()
	{
		this.startTime = Time.time;
		this.isSlideIn = true;
		this.isSlideOut = false;
		this.isShow = true;
		this.activeBt = ACTIVE_NONE;
		this.effectBt = ACTIVE_NONE;
		this.effectStartTime = 0;
		// Starts fully above the screen; clearing activeBt lets input be taken again once the
		// slide-in ends.
		this.slideY = (int) (-this.rcBG.height);
	}

	public virtual void HideRivalTopMenu()
	{
		this.startTime = Time.time;
		this.isSlideIn = false;
		// activeBt is not cleared here, so input stays blocked until the next ShowRivalTopMenu.
		this.isSlideOut = true;
	}

	// 사이드 메뉴의 팝업이 열려 있는 동안은 버튼을 받지 않는다.
	public virtual void GetIsPop(bool pop)
	{
		this.isPop = pop;
	}

	public virtual IEnumerator OnClickedHelp()
	{
		this.activeBt = ACTIVE_HELP;
		this.effectBt = ACTIVE_HELP;
		this.effectStartTime = Time.time;
		this.sfx.Play(play_sound.SFX_TICK_02);
		// The wait lets the 0.125 s press effect finish before the bar slides away.
		yield return new WaitForSeconds(0.2f);
		// SendMessage reaches only components on this GameObject, so the help and side-slide
		// receivers must sit beside this one.
		this.SendMessage("IsHelp", true);
		this.SendMessage("HideRivalSideSlide");
		this.HideRivalTopMenu();
		yield return new WaitForSeconds(0.1f);
		this.SendMessage("RivalHelpSlide", 0);
	}

	public virtual IEnumerator OnClickedExit()
	{
		this.activeBt = ACTIVE_BACK;
		this.effectBt = ACTIVE_BACK;
		this.effectStartTime = Time.time;
		this.sfx.Play(play_sound.SFX_TOUCH);
		yield return new WaitForSeconds(0.2f);
		this.HideRivalTopMenu();
		this.SendMessage("HideRivalSideSlide");
		this.SendMessage("HideBottomMenu");
		// Gives the bars time to slide out before the scene fade starts.
		yield return new WaitForSeconds(0.3f);
		this.SendMessage("StartFadeOut", "Main");
	}

	public virtual void Update()
	{
		// No input while sliding, under a popup, while gi blocks input or after a press.
		if (!this.isShow || this.isSlideIn || this.isSlideOut || this.isPop || !this.gi.isInputAvail || this.activeBt != ACTIVE_NONE)
		{
			return;
		}
		Vector3 mousePos = this.gi.GetMousePos();
		if (Input.GetMouseButtonDown(0))
		{
			if (this.rcHelp.Contains(mousePos))
			{
				this.SendMessage("OnClickedHelp");
			}
			else if (this.rcBack.Contains(mousePos))
			{
				this.SendMessage("OnClickedExit");
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.SendMessage("OnClickedExit");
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
			// Lerps from the current slideY toward 0 as t grows from the show time; t is clamped
			// at 1 after 0.5 s, and the int cast truncates toward zero, so slideY reaches exactly
			// 0.
			this.slideY = (int) Mathf.Lerp((float) this.slideY, 0f, (Time.time - this.startTime) * 2);
			if (this.slideY == 0)
			{
				this.isSlideIn = false;
			}
		}
		else if (this.isSlideOut)
		{
			// The target is one pixel past the bar height so the truncated value can reach it;
			// with height 50 the target is -51, and -51 <= -50 ends the slide within 1/3 s.
			this.slideY = (int) Mathf.Lerp((float) this.slideY, -this.rcBG.height - 1, (Time.time - this.startTime) * 3);
			if (this.slideY <= -this.rcBG.height)
			{
				this.isSlideOut = false;
				this.isShow = false;
			}
		}
		int y = this.slideY;
		GUI.DrawTexture(new Rect(0f, (float) y, this.rcBG.width, this.rcBG.height), this.bg);
		// Buttons sit 5% of the bar height below its top edge.
		y = (int) (y + (this.rcBG.height * 0.05f));
		// Frame 1 while this button is the active one.
		int frame = (this.activeBt == ACTIVE_HELP) ? 1 : 0;
		GUI.DrawTexture(new Rect(this.rcHelp.x, (float) y, this.rcHelp.width, this.rcHelp.height), this.btHelp[frame]);
		frame = (this.activeBt == ACTIVE_BACK) ? 1 : 0;
		GUI.DrawTexture(new Rect(this.rcBack.x, (float) y, this.rcBack.width, this.rcBack.height), this.btBack[frame]);
		if (this.effectBt != ACTIVE_NONE && this.effectStartTime > 0)
		{
			// 눌림 효과: 0.125초 동안 커지면서 사라진다 (Help 2배, Back 3배).
			Rect rc = (this.effectBt == ACTIVE_HELP) ? this.rcHelp : this.rcBack;
			float maxScale = (this.effectBt == ACTIVE_HELP) ? 2f : 3f;
			float effectScale = Mathf.Lerp(1f, maxScale, (Time.time - this.effectStartTime) * 8);
			Color color = GUI.color;
			color.a = Mathf.Lerp(1f, 0f, (Time.time - this.effectStartTime) * 8);
			GUI.color = color;
			GUI.DrawTexture(new Rect(rc.x - (((rc.width * effectScale) - rc.width) / 2), rc.y - (((rc.height * effectScale) - rc.height) / 2), rc.width * effectScale, rc.height * effectScale), (this.effectBt == ACTIVE_HELP) ? this.btHelp[2] : this.btBack[2]);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			// Lerp clamps, so the scale reaches maxScale exactly 0.125 s after the press and the
			// effect stops; activeBt stays set.
			if (effectScale == maxScale)
			{
				this.effectBt = ACTIVE_NONE;
				this.effectStartTime = -1;
			}
		}
	}
}
