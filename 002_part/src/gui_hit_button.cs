/*
 * Draws and handles the batting buttons: a normal swing, plus power and contact swings that each
 * use up a limited count. LoadRes cuts the digit font and, on the first load only, fixes a layout
 * space and places each button in it. That space is 1024×768 when letterboxed on screens wider
 * than 1024, and the raw screen size otherwise. Update converts touches or clicks into that space
 * and fires at most one swing per show; the click methods record the active rect and start time
 * and notify sibling components through SendMessage. CountSkillButton later charges the chosen
 * skill, and DrawGUI renders the buttons, counts and a fading burst effect under its own GUI
 * matrix.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gui_hit_button : MonoBehaviour
{
	private bool isShow;

	private bool isLoaded;

	/// <summary>
	/// Set once a swing fires; Update ignores input until ShowStrikeZone or ClearSwingButton resets
	/// it.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Rect of the last pressed button; DrawGUI compares it by value to choose the active textures.
	/// </summary>
	private Rect rcActive;

	private float holdTime;

	/// <summary>
	/// Start time of the burst effect; a value at or below zero means no effect is running.
	/// </summary>
	private float startTime = -1f;

	private game_info gi;

	private float sc;

	private NetAdaptor net;

	private Texture2D btImg;

	private Texture2D btActiveImg;

	private Texture2D btEffectImg;

	private Rect rcSwing;

	private Rect rcSwingScope;

	private Texture2D btPow;

	private Texture2D btPowActive;

	private Rect rcSwingPow;

	private Rect rcSwingPowScope;

	private int powCount;

	private string powCountStr;

	private bool isPowEnabled;

	private float powFontTime;

	private bool isPopPowFont;

	private Texture2D btCon;

	private Texture2D btConActive;

	private Rect rcSwingCon;

	private Rect rcSwingConScope;

	private int conCount;

	private string conCountStr;

	private bool isConEnabled;

	private float conFontTime;

	private bool isPopConFont;

	private Texture2D[] fontW;

	/// <summary>
	/// Size of the layout space used for the button rects and for input mapping; set in LoadRes.
	/// </summary>
	public int widthHit;

	public int heightHit;

	private string str;

	private int w;

	private int h;

	private int n;

	private int scW;

	private int scH;

	private int i;

	private int ft;

	private Vector3 vec3Pos = Vector3.zero;

	private Quaternion q = Quaternion.identity;

	/// <summary>
	/// Scale used by SetGUIMatrix to stretch the 1024×768 layout onto the real screen.
	/// </summary>
	private Vector3 vec3Screen;

	public virtual void LoadRes(AssetBundle ab)
	{
		btImg = (Texture2D)ab.Load("swing", typeof(Texture2D));
		btActiveImg = (Texture2D)ab.Load("swing_active", typeof(Texture2D));
		btEffectImg = (Texture2D)ab.Load("swing_effect", typeof(Texture2D));
		btPow = (Texture2D)ab.Load("swing_con", typeof(Texture2D));
		btPowActive = (Texture2D)ab.Load("swing_con_active", typeof(Texture2D));
		btCon = (Texture2D)ab.Load("swing_pow", typeof(Texture2D));
		btConActive = (Texture2D)ab.Load("swing_pow_active", typeof(Texture2D));
		Texture2D texture2D = (Texture2D)ab.Load("font_white", typeof(Texture2D));
		int num = texture2D.width / 12;
		int num2 = texture2D.height;
		fontW = new Texture2D[12];
		for (int i = 0; i < 12; i = checked(i + 1))
		{
			Color[] pixels = texture2D.GetPixels(checked(i * num), 0, num, num2);
			fontW[i] = new Texture2D(num, num2, TextureFormat.RGBA32, false);
			fontW[i].SetPixels(0, 0, num, num2, pixels);
			fontW[i].Apply();
		}
		if (!gi)
		{
			isShow = false;
			isActive = false;
			gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
			sc = gi.GetScale();
			// Letterboxed screens wider than 1024 use a fixed 1024×768 layout, which SetGUIMatrix
			// scales up when drawing.
			if (gi.IsLetterBox() && Screen.width > 1024)
			{
				widthHit = 1024;
				heightHit = 768;
			}
			else
			{
				widthHit = gi.widthRaw;
				heightHit = gi.heightRaw;
			}
			// Buttons are anchored to the bottom-right corner, offset by fractions of the layout
			// height and sized by texture size times the GUI scale.
			rcSwing = new Rect((float)widthHit - (float)heightHit * 0.2375f, (float)heightHit - (float)heightHit * 0.2375f, (float)btImg.width * sc, (float)btImg.height * sc);
			rcSwingPow = new Rect((float)widthHit - (float)heightHit * 0.245f, (float)heightHit - (float)heightHit * 0.44625f, (float)btPow.width * sc, (float)btPow.height * sc);
			rcSwingCon = new Rect((float)widthHit - (float)heightHit * 0.4525f, (float)heightHit - (float)heightHit * 0.24125f, (float)btCon.width * sc, (float)btCon.height * sc);
			// The normal swing hit area is three times the button size in each direction, reaching
			// one button size beyond every edge.
			rcSwingScope = new Rect(rcSwing.x - rcSwing.width, rcSwing.y - rcSwing.height, rcSwing.width * 3f, rcSwing.height * 3f);
			rcSwingPowScope = rcSwingPow;
			rcSwingConScope = rcSwingCon;
		}
		isLoaded = true;
	}

	public virtual Vector2 GetMousePos()
	{
		Vector2 mousePosRaw = gi.GetMousePosRaw();
		// Rescales raw mouse coordinates into layout space; for example, a raw width of 2048 with
		// a layout width of 1024 halves x.
		mousePosRaw.x *= (float)widthHit / UnityBuiltins.parseFloat(gi.widthRaw);
		mousePosRaw.y *= (float)heightHit / UnityBuiltins.parseFloat(gi.heightRaw);
		return mousePosRaw;
	}

	public virtual void Update()
	{
		// Input is ignored before loading, while hidden, after a swing has fired, or while
		// game_info reports input as unavailable.
		if (!isLoaded || !isShow || isActive || ((bool)gi && !gi.isInputAvail))
		{
			return;
		}
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			for (int j = 0; j < touches.Length; j = checked(j + 1))
			{
				Touch touch = touches[j];
				Vector2 position = touch.position;
				position.y = (float)gi.heightRaw - position.y;
				// Touch y is flipped from bottom-origin to top-origin and then scaled into layout
				// space, just as GetMousePos does for the mouse.
				position.x *= (float)widthHit / UnityBuiltins.parseFloat(gi.widthRaw);
				position.y *= (float)heightHit / UnityBuiltins.parseFloat(gi.heightRaw);
				// Power is tested before contact, and both before the larger swing area, so
				// overlaps resolve to the skill buttons; the first touch that hits any area ends
				// the loop.
				if (rcSwingPowScope.Contains(position))
				{
					ClickSwingPowButton();
					break;
				}
				if (rcSwingConScope.Contains(position))
				{
					ClickSwingConButton();
					break;
				}
				if (rcSwingScope.Contains(position))
				{
					ClickSwingButton();
					break;
				}
			}
			// While any touch is present, the mouse checks are skipped.
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Vector2 mousePos = GetMousePos();
			if (rcSwingPowScope.Contains(mousePos))
			{
				ClickSwingPowButton();
			}
			else if (rcSwingConScope.Contains(mousePos))
			{
				ClickSwingConButton();
			}
			else if (rcSwingScope.Contains(mousePos))
			{
				ClickSwingButton();
			}
		}
		else if (Input.GetMouseButtonDown(1))
		{
			// The right mouse button swings from anywhere on the screen.
			ClickSwingButton();
		}
	}

	public virtual void ShowStrikeZone()
	{
		isShow = true;
		isActive = false;
		isPowEnabled = false;
		isConEnabled = false;
		// Each show starts with no button active and no skill chosen.
		rcActive = new Rect(0f, 0f, 0f, 0f);
	}

	public virtual void HideStrikeZone()
	{
		isShow = false;
	}

	public virtual void HoldSwingButton()
	{
		isActive = true;
	}

	public virtual void ClickSwingButton()
	{
		startTime = Time.time;
		rcActive = rcSwing;
		isActive = true;
		SendMessage("OnSwingNormal");
	}

	public virtual void ClickSwingPowButton()
	{
		// With no uses left the press is ignored, and Update still stops checking the other
		// buttons for that touch.
		if (powCount >= 1)
		{
			startTime = Time.time;
			rcActive = rcSwingPow;
			isActive = true;
			isPowEnabled = true;
			SendMessage("OnSwingPower");
		}
	}

	public virtual void ClickSwingConButton()
	{
		if (conCount >= 1)
		{
			startTime = Time.time;
			rcActive = rcSwingCon;
			isActive = true;
			isConEnabled = true;
			SendMessage("OnSwingContact");
		}
	}

	public virtual void ClearSwingButton()
	{
		isActive = false;
		rcActive = new Rect(0f, 0f, 0f, 0f);
	}

	public virtual void ClearSkillButton()
	{
		isConEnabled = false;
		isPowEnabled = false;
	}

	public virtual void CountSkillButton()
	{
		// Charges whichever skill the last swing used and reports it in online versus-user games;
		// ClearSkillButton at the end makes a repeat call charge nothing.
		if (isPowEnabled)
		{
			powCount--;
			powCountStr = RuntimeServices.op_Addition(string.Empty, powCount);
			isPopPowFont = true;
			powFontTime = Time.time;
			if ((bool)gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)
			{
				net.StartCoroutine_Auto(net.SendUseSkillPowerSwing(1));
			}
		}
		if (isConEnabled)
		{
			conCount--;
			conCountStr = RuntimeServices.op_Addition(string.Empty, conCount);
			isPopConFont = true;
			conFontTime = Time.time;
			if ((bool)gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)
			{
				net.StartCoroutine_Auto(net.SendUseSkillContactSwing(1));
			}
		}
		ClearSkillButton();
	}

	public virtual void SetPowerCount(int n)
	{
		powCount = n;
		powCountStr = RuntimeServices.op_Addition(string.Empty, powCount);
	}

	public virtual void SetContactCount(int n)
	{
		conCount = n;
		conCountStr = RuntimeServices.op_Addition(string.Empty, conCount);
	}

	public virtual int GetPowerCount()
	{
		return powCount;
	}

	public virtual int GetContactCount()
	{
		return conCount;
	}

	public virtual void DrawWhite(int x, int y, string str)
	{
		// Glyph size comes from the layout height; at 768, w is 38 and h is 45.
		w = (int)((float)heightHit * 0.05f);
		h = (int)((float)w * 1.1875f);
		// Centring: for one digit at w 38, the start moves left by 38 × 0.6 × 0.5 = 11.4 px before
		// truncating to an int.
		x = (int)((float)x - (float)w * 0.6f * (float)str.Length * 0.5f);
		for (i = 0; i < str.Length; i = checked(i + 1))
		{
			int index = UnityBuiltins.parseInt((int)str[i]) - 48;
			// Characters below '0' give a negative index and are skipped without advancing x.
			if (index >= 0)
			{
				GUI.DrawTexture(new Rect(x, y, w, h), fontW[index]);
				x = (int)((float)x + (float)w * 0.6f);
			}
		}
	}

	public virtual void DrawWhiteScale(int x, int y, int num, float fsc)
	{
		// The absolute value is drawn, so a negative number shows no minus sign.
		num = Mathf.Abs(num);
		str = RuntimeServices.op_Addition(string.Empty, num);
		w = (int)((float)heightHit * 0.05f);
		h = (int)((float)w * 1.1875f);
		scW = (int)((float)w * fsc);
		scH = (int)((float)h * fsc);
		x = (int)((float)x - (float)w * 0.6f * (float)str.Length * 0.5f);
		// Moves up by half the extra height so a scaled number stays vertically centred on the
		// unscaled line.
		y -= (scH - h) / 2;
		for (i = 0; i < str.Length; i = checked(i + 1))
		{
			n = UnityBuiltins.parseInt((int)str[i]) - 48;
			GUI.DrawTexture(new Rect(x, y, scW, scH), fontW[n]);
			x = (int)((float)x + (float)scW * 0.6f);
		}
	}

	public virtual void SetGUIMatrix()
	{
		// Only the letterboxed wide layout needs scaling; otherwise the layout space already
		// matches screen pixels.
		if (gi.IsLetterBox() && Screen.width > 1024)
		{
			vec3Screen.x = UnityBuiltins.parseFloat(Screen.width) / 1024f;
			vec3Screen.y = UnityBuiltins.parseFloat(Screen.height) / 768f;
			vec3Screen.z = 1f;
			GUI.matrix = Matrix4x4.TRS(vec3Pos, q, vec3Screen);
		}
	}

	public virtual void SetGUIMatrixRestore()
	{
		if (gi.IsLetterBox() && Screen.width > 1024)
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, 1f));
		}
	}

	public virtual void DrawGUI()
	{
		if (!isShow)
		{
			return;
		}
		// game_info's matrix is swapped for this layer's own and swapped back at the end, so other
		// GUI drawing is unaffected.
		gi.SetGUIMatrixRestore();
		SetGUIMatrix();
		if (!(startTime <= 0f))
		{
			// The burst grows from 1× to 4× size while alpha falls to 0 over 1/7 s (about 0.143
			// s); Lerp clamps t to 1, so num then equals exactly 4 and the effect stops.
			float num = Mathf.Lerp(1f, 4f, (Time.time - startTime) * 7f);
			float num2 = Mathf.Lerp(1f, 0f, (Time.time - startTime) * 7f);
			float num3 = num2;
			Color color = GUI.color;
			color.a = num3;
			GUI.color = color;
			// The expanded rect keeps the same centre as the active button.
			GUI.DrawTexture(new Rect(rcActive.x + rcActive.width / 2f - rcActive.width * num / 2f, rcActive.y + rcActive.height / 2f - rcActive.height * num / 2f, rcActive.width * num, rcActive.height * num), btEffectImg);
			// Alpha is set back to 1 so later drawing is not faded.
			float num4 = 1f;
			Color color3 = GUI.color;
			color3.a = num4;
			GUI.color = color3;
			if (num == 4f)
			{
				startTime = -1f;
			}
		}
		if (rcActive == rcSwing)
		{
			GUI.DrawTexture(rcSwing, btActiveImg);
		}
		else
		{
			GUI.DrawTexture(rcSwing, btImg);
		}
		if (powCount > 0)
		{
			if (rcActive == rcSwingPow)
			{
				GUI.DrawTexture(rcSwingPow, btPowActive);
			}
			else
			{
				GUI.DrawTexture(rcSwingPow, btPow);
			}
			checked
			{
				// The count is centred horizontally on the button and raised above its bottom edge
				// by the scaled glyph height plus 10% of the button height.
				DrawWhite((int)((float)rcSwingPow.x + (float)rcSwingPow.width * 0.5f), (int)((float)rcSwingPow.y + (float)rcSwingPow.height - (float)fontW[0].height * sc - (float)rcSwingPow.height * 0.1f), powCountStr);
			}
		}
		if (conCount > 0)
		{
			if (rcActive == rcSwingCon)
			{
				GUI.DrawTexture(rcSwingCon, btConActive);
			}
			else
			{
				GUI.DrawTexture(rcSwingCon, btCon);
			}
			checked
			{
				DrawWhite((int)((float)rcSwingCon.x + (float)rcSwingCon.width * 0.5f), (int)((float)rcSwingCon.y + (float)rcSwingCon.height - (float)fontW[0].height * sc - (float)rcSwingCon.height * 0.1f), conCountStr);
			}
		}
		SetGUIMatrixRestore();
		gi.SetGUIMatrix();
	}

	public virtual void Main()
	{
	}
}
