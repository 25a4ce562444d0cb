/*
 * Turns device tilt into a bat position on the strike zone and runs an auto-target toggle button
 * with a remaining-use counter. LoadRes must run first: it looks up the shared game_info, network
 * and strike-zone components, sizes the tilt range, captures a neutral tilt and cuts the digit
 * font. Each frame, Update turns the tilt measured from that neutral reading into a clamped,
 * smoothed offset and passes it to the strike zone's SetBatPos; it also watches for taps on the
 * auto button. ShowStrikeZone re-centres the tilt each time the zone appears, and CountSkillButton
 * spends one use while auto is on.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gui_gyro_abs : MonoBehaviour
{
	public bool isShow;

	private bool isLoaded;

	private Rect rc;

	/// <summary>
	/// Acceleration captured as the neutral pose; Update measures tilt as the difference from this
	/// reading.
	/// </summary>
	private Vector3 centerAcc;

	/// <summary>
	/// Target offset that only moves once tilt passes a dead band, so small hand tremors are
	/// ignored.
	/// </summary>
	private Vector2 tarPos;

	/// <summary>
	/// Smoothed offset actually sent to the strike zone; it eases toward tarPos every frame.
	/// </summary>
	private Vector2 sendPos;

	private gui_strikezone scStrikezone;

	private game_info gi;

	private NetAdaptor net;

	private float sc;

	public static float gyroSensitivityX = 10f;

	public static float gyroSensitivityY = 10f;

	private Texture2D btAutoOff;

	private Texture2D btAutoOn;

	private Rect rcAuto;

	private int autoCount;

	private string autoCountStr;

	private float autoTime;

	private bool isAutoEnabled;

	/// <summary>
	/// True for 0.3 s after a toggle; it blocks another toggle and makes DrawGUI blink the button.
	/// </summary>
	private bool isBlingAuto;

	private Texture2D[] fontW;

	private string str;

	private int w;

	private int h;

	private int n;

	private int scW;

	private int scH;

	private int i;

	private int ft;

	public virtual void LoadRes(AssetBundle ab)
	{
		btAutoOn = (Texture2D)ab.Load("autotarget_on", typeof(Texture2D));
		btAutoOff = (Texture2D)ab.Load("autotarget_off", typeof(Texture2D));
		// Component lookups and layout happen only on the first load; later calls only reload the
		// textures and the font.
		if (!gi)
		{
			scStrikezone = (gui_strikezone)GetComponent(typeof(gui_strikezone));
			gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
			sc = gi.GetScale();
			Rect rect = scStrikezone.GetRect();
			// The tilt range is 1.4 times the strike zone size and centred on zero, so the bat
			// reaches 0.7 zone widths or heights either side of the middle.
			rc = new Rect((0f - rect.width) * 0.7f, (0f - rect.height) * 0.7f, rect.width * 1.4f, rect.height * 1.4f);
			ResetGyroCenter();
			// Placed from the screen height; with height 768 the button sits at x 64.32 and y 768
			// − 292.8 = 475.2, sized by texture size times the GUI scale.
			rcAuto = new Rect((float)gi.height * 0.08375f, (float)gi.height - (float)gi.height * 0.38125f, (float)btAutoOn.width * sc, (float)btAutoOn.height * sc);
			isLoaded = true;
			isShow = false;
		}
		Texture2D texture2D = (Texture2D)ab.Load("font_white", typeof(Texture2D));
		// The font strip holds 12 equal glyphs side by side; each is copied into its own texture
		// so DrawWhite can index it by digit.
		w = texture2D.width / 12;
		h = texture2D.height;
		fontW = new Texture2D[12];
		for (int i = 0; i < 12; i = checked(i + 1))
		{
			Color[] pixels = texture2D.GetPixels(checked(i * w), 0, w, h);
			fontW[i] = new Texture2D(w, h, TextureFormat.RGBA32, false);
			fontW[i].SetPixels(0, 0, w, h, pixels);
			fontW[i].Apply();
		}
	}

	public virtual void Update()
	{
		if (isLoaded && isShow && gi.isInputAvail)
		{
			// Tilt about the y axis drives horizontal movement and tilt about the z axis drives
			// vertical movement, each scaled to the screen height.
			float x = (centerAcc.y - Input.acceleration.y) * ((float)gi.height * 0.8f);
			float y = (0f - (centerAcc.z - Input.acceleration.z)) * ((float)gi.height * 0.5f);
			if (x < rc.x)
			{
				x = rc.x;
			}
			else if (x > rc.x + rc.width)
			{
				x = rc.x + rc.width;
			}
			if (y < rc.y)
			{
				y = rc.y;
			}
			else if (y > rc.y + rc.height)
			{
				y = rc.y + rc.height;
			}
			// Dead band: with height 768 the target moves only after a change of more than 15.36
			// px horizontally or 9.216 px vertically.
			if (Mathf.Abs(tarPos.x - x) > (float)gi.height * 0.02f || Mathf.Abs(tarPos.y - y) > (float)gi.height * 0.012f)
			{
				tarPos.x = x;
				tarPos.y = y;
			}
			// The lerp factor is deltaTime times sensitivity; at 60 fps and a sensitivity of 10,
			// the bat covers about a sixth of the remaining gap each frame.
			sendPos.x = Mathf.Lerp(sendPos.x, tarPos.x, Time.deltaTime * gyroSensitivityX);
			sendPos.y = Mathf.Lerp(sendPos.y, tarPos.y, Time.deltaTime * gyroSensitivityY);
			scStrikezone.SetBatPos(sendPos);
			if (Input.GetMouseButton(0) || Input.touchCount >= 1)
			{
				if (Input.touchCount > 0)
				{
					Touch[] touches = Input.touches;
					for (int i = 0; i < touches.Length; i = checked(i + 1))
					{
						Touch touch = touches[i];
						Vector2 position = touch.position;
						// Touch y is measured from the bottom and GUI rects from the top, so y is
						// flipped before testing against rcAuto.
						position.y = (float)gi.height - position.y;
						// Toggling is allowed only while uses remain and no Ball-tagged object
						// exists.
						if (autoCount > 0 && rcAuto.Contains(position) && !GameObject.FindWithTag("Ball"))
						{
							ClickAutoTargetButton();
							break;
						}
					}
				}
				else
				{
					Vector2 mousePos = gi.GetMousePos();
					if (autoCount > 0 && rcAuto.Contains(mousePos) && !GameObject.FindWithTag("Ball"))
					{
						ClickAutoTargetButton();
					}
				}
			}
		}
	}

	public virtual void ClickAutoTargetButton()
	{
		if (isLoaded && !isBlingAuto)
		{
			autoTime = Time.time;
			isBlingAuto = true;
			// SendMessage reaches every component on this GameObject that has a SetAutoTarget
			// method.
			isAutoEnabled = !isAutoEnabled;
			SendMessage("SetAutoTarget", isAutoEnabled);
		}
	}

	public virtual void SetAutoCount(int n)
	{
		autoCount = n;
		autoCountStr = RuntimeServices.op_Addition(string.Empty, n);
	}

	public virtual int GetAutoCount()
	{
		return autoCount;
	}

	public virtual void CountSkillButton()
	{
		if (!isLoaded)
		{
			return;
		}
		if (isAutoEnabled)
		{
			autoCount--;
			autoCountStr = RuntimeServices.op_Addition(string.Empty, autoCount);
			// In online versus-user games, each spent use is also reported over the network.
			if ((bool)gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)
			{
				net.StartCoroutine_Auto(net.SendUseSkillAutoTarget(1));
			}
			// When the last use is spent, the blink guard is cleared so ClickAutoTargetButton runs
			// and switches auto off.
			if (autoCount < 1)
			{
				isBlingAuto = false;
				ClickAutoTargetButton();
			}
		}
	}

	public virtual void ShowStrikeZone()
	{
		if (isLoaded && !isShow)
		{
			isShow = true;
			ResetGyroCenter();
		}
	}

	public virtual void HideStrikeZone()
	{
		if (isLoaded)
		{
			isShow = false;
		}
	}

	public virtual void HoldJogButton()
	{
		if (isLoaded)
		{
			isShow = false;
		}
	}

	public virtual void ResetGyroCenter()
	{
		if (isLoaded)
		{
			tarPos = (sendPos = new Vector2(0f, 0f));
			// Whatever tilt the device has now becomes the new centre.
			centerAcc = Input.acceleration;
		}
	}

	public virtual void DrawWhite(int x, int y, string str)
	{
		w = (int)((float)gi.height * 0.05f);
		h = (int)((float)w * 1.1875f);
		// Shifts left by half the string's nominal width so the text is centred on x.
		x = (int)((float)x - (float)w * 0.6f * (float)str.Length * 0.5f);
		for (i = 0; i < str.Length; i++)
		{
			// The character code minus 48 maps '0'..'9' to glyphs 0..9; for example, "12" draws
			// glyph 1 and then glyph 2.
			int index = UnityBuiltins.parseInt((int)str[i]) - 48;
			GUI.DrawTexture(new Rect(x, y, w, h), fontW[index]);
			x = (int)((float)x + (float)w * 0.5f);
		}
	}

	public virtual void DrawGUI()
	{
		if (!isShow || !isLoaded)
		{
			return;
		}
		if (autoCount > 0)
		{
			// While blinking, PingPong over 0.06 s hides the button whenever its value is at most
			// 0.015, which is a quarter of each 0.12 s cycle.
			if (!isBlingAuto || !(Mathf.PingPong(Time.time - autoTime, 0.06f) <= 0.015f))
			{
				if (isAutoEnabled)
				{
					GUI.DrawTexture(rcAuto, btAutoOn);
					checked
					{
						DrawWhite((int)((float)rcAuto.x + (float)rcAuto.width * 0.78f), (int)((float)rcAuto.y + (float)rcAuto.height * 0.13f), autoCountStr);
					}
				}
				else
				{
					GUI.DrawTexture(rcAuto, btAutoOff);
					checked
					{
						DrawWhite((int)((float)rcAuto.x + (float)rcAuto.width * 0.16f), (int)((float)rcAuto.y + (float)rcAuto.height * 0.13f), autoCountStr);
					}
				}
				// The blink ends 0.3 s after the toggle; apart from running out of uses, this is
				// the only place isBlingAuto is cleared.
				if (isBlingAuto && !(Time.time - autoTime <= 0.3f))
				{
					isBlingAuto = false;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
