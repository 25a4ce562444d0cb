/*
 * Modal buy dialog drawn over a half-alpha black backdrop; LoadRes must run before any Show call,
 * because ShowDlg reads the button textures and gi. A Show call fades the dialog in over 0.2 s.
 * Update takes one button press, and only once the fade-in is done. DrawGUI then plays the press
 * effect and calls HideDlgBuy, and the fade-out ends with isShow false. While the dialog is up
 * gi.isInputAvail is false, and input comes back as soon as the fade-out starts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Purchase confirmation of the shop. ShowDlgBuy has Buy and Cancel; ShowDlgBuyAndWear and
/// ShowDlgBuyAndUse add a third button. After the fade-out gi.dlgChoiceNum holds 0 for cancel,
/// 1 for buy and 2 for buy and wear/use, and gi.isInputAvail is true again.
/// </summary>
[System.Serializable]
public class dialog_buy : MonoBehaviour
{
	private Texture2D	back;
	private Texture2D	black;
	private Texture2D	btEff;
	private Texture2D	btBuy;
	private Texture2D	btBuyA;
	private Texture2D	btCancel;
	private Texture2D	btCancelA;
	private Texture2D	btBlank;
	private Texture2D	btBlankA;

	private Rect		rcBack;
	private Rect		rcMsg;
	private Rect		rcBuy;
	private Rect		rcExtra;
	private Rect		rcCancel;

	private string		showTitle;
	private string		showTxt;
	private string		extraTxt;		// 세번째 버튼 글자 (null이면 버튼 2개)

	private game_info	gi;
	private play_sound	sfx;
	private float		sc;

	private GUIStyle	stLabel;
	private GUIStyle	stTitle;

	private bool		isShow = false;
	private int			pushed = -1;	// 눌린 버튼의 dlgChoiceNum 값
	private float		startTime;
	/// <summary>
	/// 0 idle, 1 fading in, 2 fading out; Update takes input only at 0.
	/// </summary>
	private int			fadeDir = 0;
	private float		fadeTime;

	public virtual void LoadRes(AssetBundle abDugout, AssetBundle abShop)
	{
		back = (Texture2D) abDugout.Load("Popup_Bg", typeof(Texture2D));
		black = (Texture2D) Resources.Load("gui/black", typeof(Texture2D));
		btEff = (Texture2D) Resources.Load("gui/Btn_Effect02", typeof(Texture2D));

		btBuy = (Texture2D) abShop.Load("Btn_Buy_no", typeof(Texture2D));
		btBuyA = (Texture2D) abShop.Load("Btn_Buy_pr", typeof(Texture2D));
		btCancel = (Texture2D) abShop.Load("Btn_Cancel_no", typeof(Texture2D));
		btCancelA = (Texture2D) abShop.Load("Btn_Cancel_pr", typeof(Texture2D));
		btBlank = (Texture2D) Resources.Load("gui/Btn_blank_no", typeof(Texture2D));
		btBlankA = (Texture2D) Resources.Load("gui/Btn_blank_pr", typeof(Texture2D));

		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fl = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		sc = gi.GetResourcesScale();

		// Centred box half the screen wide and 40% high; the message area keeps the middle 80% of
		// its width and its top three quarters.
		rcBack = new Rect(gi.width * 0.25f, gi.height * 0.3f, gi.width * 0.50f, gi.height * 0.40f);
		rcMsg = new Rect(rcBack.x + rcBack.width * 0.1f, rcBack.y, rcBack.width * 0.8f, rcBack.height * 0.75f);

		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		stLabel.wordWrap = true;
		// Font steps by screen height: above 480 the largest, above 320 the middle one, else the
		// smallest.
		if (gi.IsLangEn())
			stLabel.font = (gi.height > 320) ? (gi.height > 480) ? fl.font24 : fl.font16 : fl.font10;
		else if (gi.IsLangKr())
			stLabel.font = (gi.height > 320 ? fl.han19 : fl.han12);
		else
			stLabel.font = (gi.height > 320) ? fl.japan19 : fl.japan12;

		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
		stTitle.alignment = TextAnchor.UpperCenter;
		stTitle.wordWrap = true;
		stTitle.font = (gi.height > 320) ? (gi.height > 480) ? fl.font24 : fl.font16 : fl.font12;
	}

	public virtual void ShowDlgBuy(string title, string msg)
	{
		ShowDlg(title, msg, null);
	}

	public virtual void ShowDlgBuyAndWear(string title, string msg)
	{
		ShowDlg(title, msg, "Buy & Wear");
	}

	public virtual void ShowDlgBuyAndUse(string title, string msg)
	{
		ShowDlg(title, msg, "Buy & Use");
	}

	public virtual void ShowDlg(string title, string msg, string extra)
	{
		// A repeated call during fade-in keeps the running fade instead of restarting it.
		if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
		// Title and text share rcMsg; the leading newlines push the upper-centred title down, and
		// the text is centred vertically.
		showTitle = "\n\n" + title;
		showTxt = "\n" + msg;
		extraTxt = extra;

		// 버튼 2개는 1/3, 2/3 위치. 3개는 1/4, 2/4, 3/4 위치.
		float step = (extra == null) ? 0.33f : 0.25f;
		// With rcBack 240 wide at x 120 and two buttons, Buy is centred at 120 + 240 × 0.33 =
		// 199.2 and Cancel at 120 + 240 × 0.67 = 280.8; the extra button reuses the Buy size and
		// is only hit-tested and drawn when extraTxt is set.
		rcBuy = new Rect(rcBack.x + rcBack.width * step - btBuy.width * sc * 0.5f, gi.height * 0.53f, btBuy.width * sc, btBuy.height * sc);
		rcExtra = new Rect(rcBack.x + rcBack.width * 0.5f - btBuy.width * sc * 0.5f, gi.height * 0.53f, btBuy.width * sc, btBuy.height * sc);
		rcCancel = new Rect(rcBack.x + rcBack.width * (1 - step) - btCancel.width * sc * 0.5f, gi.height * 0.53f, btCancel.width * sc, btCancel.height * sc);

		isShow = true;
		gi.isInputAvail = false;
		pushed = -1;
		startTime = -1;
		sfx.Play(play_sound.SFX_BUZZER_02);
		Input.ResetInputAxes();
	}

	public virtual void HideDlgBuy()
	{
		// Input is given back at once, before the fade-out ends; isShow turns false later in
		// DrawGUI.
		if (!isShow || fadeDir == 2) return;

		gi.isInputAvail = true;
		fadeDir = 2;
		fadeTime = Time.time;
	}

	public virtual void Update()
	{
		// One press per showing: once pushed is set, clicks are ignored until the next ShowDlg.
		if (!isShow || fadeDir != 0 || pushed >= 0 || gi.isDlgHold) return;

		Vector2 pos = gi.GetMousePos();

		if (Input.GetMouseButtonDown(0))
		{
			// Buy is tested first, so it wins where rectangles overlap; a click outside every
			// button is dropped.
			if (rcBuy.Contains(pos)) pushed = 1;
			else if (extraTxt != null && rcExtra.Contains(pos)) pushed = 2;
			else if (rcCancel.Contains(pos)) pushed = 0;
			else return;

			// The choice is stored at press time, before the effect and fade-out have run.
			gi.dlgChoiceNum = pushed;
			startTime = Time.time;
			sfx.Play(play_sound.SFX_BUTTON_02);
			Input.ResetInputAxes();
		}
	}

	public virtual void DrawGUI()
	{
		if (!isShow) return;

		Color col;
		// The backdrop stays during fade-in and while shown, and goes as soon as the fade-out
		// begins.
		if (fadeDir != 2)
		{
			col = GUI.color;
			col.a = 0.5f;
			GUI.color = col;
			GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
			col = GUI.color;
			col.a = 1;
			GUI.color = col;
		}

		if (fadeDir == 1)
		{
			col = GUI.color;
			// Mathf.Lerp clamps t to 1, so alpha reaches exactly 1 after 0.2 s and the equality
			// check ends the fade.
			col.a = Mathf.Lerp(0, 1f, (Time.time - fadeTime) * 5);
			GUI.color = col;
			if (GUI.color.a == 1) fadeDir = 0;
		}
		else if (fadeDir == 2)
		{
			col = GUI.color;
			col.a = Mathf.Lerp(1f, 0, (Time.time - fadeTime) * 5);
			GUI.color = col;
			if (GUI.color.a == 0) { fadeDir = 0; isShow = false; }
		}

		GUI.DrawTexture(rcBack, back);
		GUI.Label(rcMsg, showTitle, stTitle);
		GUI.Label(rcMsg, showTxt, stLabel);

		if (startTime > 0)
		{
			// 눌림 효과가 2배로 커지면 닫는다.
			float scale = Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
			col = GUI.color;
			col.a = Mathf.Lerp(1f, 0, (Time.time - startTime) * 8);
			GUI.color = col;

			Rect rc = (pushed == 1) ? rcBuy : (pushed == 2) ? rcExtra : rcCancel;
			// Grows about the button's centre: at scale 2 a 100-wide button is drawn 200 wide,
			// starting 50 to its left.
			GUI.DrawTexture(new Rect(rc.x - (rc.width * scale - rc.width) / 2, rc.y - (rc.height * scale - rc.height) / 2, rc.width * scale, rc.height * scale), btEff);

			col = GUI.color;
			col.a = 1f;
			GUI.color = col;

			// The scale is clamped, so it reaches 2 exactly 0.125 s after the press, and the
			// dialog then closes itself.
			if (scale == 2)
			{
				HideDlgBuy();
				startTime = -1;
			}
		}

		// pushed keeps its value through the fade-out, so the chosen button keeps its pressed
		// texture.
		GUI.DrawTexture(rcBuy, (pushed == 1) ? btBuyA : btBuy);
		if (extraTxt != null)
		{
			GUI.DrawTexture(rcExtra, (pushed == 2) ? btBlankA : btBlank);
			GUI.Label(rcExtra, extraTxt, stLabel);
		}
		GUI.DrawTexture(rcCancel, (pushed == 0) ? btCancelA : btCancel);

		// Alpha is reset so GUI drawn after this dialog is not faded.
		col = GUI.color;
		col.a = 1;
		GUI.color = col;
	}
}
