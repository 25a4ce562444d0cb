/*
 * Shows a horizontal, draggable strip of stadium images between left and right arrows, and tracks
 * which stadium sits nearest the strip's centre. LoadRes must finish before ShowStadiumSlider,
 * because ShowStadiumSlider reads the loaded textures to lay out the arrow and slot rectangles.
 * Update handles input only while the strip is shown and after yourTouch(true). A press on an
 * arrow zone steps the selection, and a drag moves scrollPosition directly; on release a decaying
 * slide runs, then a snap to the nearest slot boundary. DrawGUI recomputes selected from
 * scrollPosition each pass and reports it, and the drag state, through SendMessage to handlers
 * named StadiumName and IsStadiumName, as gui_you_pitcher defines.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_stadium_slider : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	private Rect rcBackSlot;
	private Rect rcFront;
	private Rect rcLeft;
	private Rect rcRight;
	private Texture2D btBg;
	public Texture2D btBackSlot;
	private Texture2D[] btFront;
	private Texture2D btLeft;
	private Texture2D btRight;
	private Texture2D[] stadiums;
	private float effectStartTime;
	private float cursorStartTime;
	private float scrollStartTime;
	private float scrollStartTime_1;
	private float halfStartTime;
	private float moveStartTime;
	private float selectStartTime;
	private float autoStartTime;
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_RIGHT = 1;
	public static int ACTIVE_FRONT = 2;
	/// <summary>
	/// Has no initializer, so its value is 0.
	/// </summary>
	public static int ACTIVE_LEFT;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float scale;
	private float startTime;
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	private int slideX;
	private bool isKeyBlock;
	private bool isLoaded;
	private Vector2 scrollPosition = Vector2.zero;
	private Rect cursorPosition;
	private Vector2 btEvent = Vector2.zero;
	private Vector2 ScrollPos = Vector2.zero;
	private float DownPosX;
	private float DownScrollPosX;
	private float moveRangeX;
	private float moveTime;
	private float MoveScrollX;
	private bool isScrollDragFlag;
	private bool isScrollClickButton;
	private bool isScrollMoveSlide;
	private bool isScrollhalfSlide;
	private bool isScrollSelectCharSlide;
	private bool isScrollOutLine;
	/// <summary>
	/// These defaults only last until ShowStadiumSlider replaces them with the number of loaded
	/// stadiums and the requested view count.
	/// </summary>
	private int scrollTotal_Length = 2;
	private int scrollView_Length = 1;
	private GUISkin scrollSkin;
	private int selected;
	private float yourCharNum = 10f;
	private bool yourScrollTouch;
	private float cursorLength;
	private assetbundle_manager abm;
	private AssetBundle abObj;
	private bool isScrollLock;

	/// <summary>
	/// The Resources textures, scene lookups and scale are fetched only on the first call, guarded
	/// by isLoaded. The bundle is loaded whenever abObj is null. The ab parameter is not read.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadRes(AssetBundle ab)
	{
		if (!isLoaded)
		{
			sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
			gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
			btBackSlot = (Texture2D)Resources.Load("gui/Sub_Stadium_Slot", typeof(Texture2D));
			btFront = new Texture2D[3];
			// Slot 0 is drawn as the fixed frame over the centre slot. Slot 2 is the enlarging
			// select flash.
			btFront[0] = (Texture2D)Resources.Load("gui/Sub_Stadium_Slot_eff", typeof(Texture2D));
			btFront[1] = (Texture2D)Resources.Load("gui/Sub_Stadium_Slot_eff", typeof(Texture2D));
			btFront[2] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
			btLeft = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Left_no", typeof(Texture2D));
			btRight = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Right_no", typeof(Texture2D));
			scale = gi.GetResourcesScale();
			scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		}
		if (null == abObj)
		{
			string path = gi.GetAssetBundlePath() + "ui_stadiums.ab";
			yield return abm.StartCoroutine(abm.LoadAsset(path));
			abObj = abm.GetAssetObj(path);
			// Slot i of the strip shows stadiums[i], in the order LoadAll returns the textures,
			// and each texture name must parse as an integer for SelectedStadium.
			UnityEngine.Object[] objs = abObj.LoadAll(typeof(Texture2D));
			Debug.Log(" objs.length = " + objs.Length);
			stadiums = new Texture2D[objs.Length];
			for (int i = 0; i < stadiums.Length; i++)
			{
				Debug.Log(" objs[i] = " + objs[i].name);
				stadiums[i] = (Texture2D)objs[i];
			}
			// Unless the game keeps assets, the bundle is released right away and abObj is
			// cleared, so the next LoadRes call loads it again.
			if (!gi.IsKeepAsset())
			{
				abm.UnloadAsset(abObj, false);
				abObj = null;
			}
		}
		isLoaded = true;
		yield return null;
	}

	/// <summary>
	/// Acts only while a bundle is still held, which happens in the keep-asset case. Because abm is
	/// cleared and isLoaded is reset, a later LoadRes looks up the manager again in its first-load
	/// branch.
	/// </summary>
	public virtual void UnloadResources()
	{
		if ((bool)abObj)
		{
			isShow = false;
			abm.UnloadAsset(abObj);
			abObj = null;
			abm = null;
			isLoaded = false;
		}
	}

	/// <summary>
	/// Slot width times scale times the slot count, plus one cursorLength on each side. Example: a
	/// 100-px slot, scale 1, 3 slots and a cursorLength of 60 give 300 + 120 = 420. cursorLength
	/// stays 0 until ShowStadiumSlider runs.
	/// </summary>
	public virtual int GetWidth(int slotCount)
	{
		return (int)((float)btBackSlot.width * scale * (float)slotCount + cursorLength * 2f);
	}

	public virtual void SelectStadiumSlot(int idx)
	{
		selected = idx;
		// The last slot scrolls to two slots before it. Example: with 5 stadiums, selecting slot 4
		// gives x = 2 × width.
		if (scrollTotal_Length == selected + 1)
		{
			scrollPosition.x = rcBackSlot.width * (float)(selected - 2);
		}
		else
		{
			// Other slots are offset back by view/2 for an odd view, or view/2 − 1 for an even
			// one. Example: a view of 3 and slot 4 give x = 3 × width.
			scrollPosition.x = rcBackSlot.width * (float)(selected - ((scrollView_Length % 2 <= 0) ? (scrollView_Length / 2 - 1) : (scrollView_Length / 2)));
		}
	}

	public virtual int GetSelectedSlot()
	{
		return selected;
	}

	public virtual bool IsSelectedStadium()
	{
		// True from mouse release until the decaying slide in UpdateSlide has finished.
		return isScrollMoveSlide;
	}

	public virtual void SelectedStadium()
	{
		// Int32.Parse throws FormatException if the selected texture's name is not an integer.
		SendMessage("OnStadiumSelected", Int32.Parse(stadiums[selected].name));
	}

	public virtual void ShowStadiumSlider(int sx, int sy, int viewCount)
	{
		scrollTotal_Length = stadiums.Length;
		scrollView_Length = viewCount;
		// The margin kept on each side for the arrows is three scaled arrow widths.
		cursorLength = (float)btLeft.width * scale * 3f;
		// The left arrow sits at sx and is centred vertically on the slot height. The slots start
		// after cursorLength, and the right arrow comes after viewCount slots plus cursorLength.
		// Example: a 20-px arrow, a 100-px slot, scale 1 and a view of 3 put the first slot at
		// sx+60 and the right arrow at sx+360.
		rcLeft = new Rect(sx, (float)sy + (float)btBackSlot.height * scale / 2f - (float)btLeft.height * scale / 2f, (float)btLeft.width * scale, (float)btLeft.height * scale);
		rcRight = new Rect((float)sx + (float)btBackSlot.width * scale * (float)viewCount + cursorLength, rcLeft.y, (float)btRight.width * scale, (float)btRight.height * scale);
		rcBackSlot = new Rect((float)sx + cursorLength, sy, (float)btBackSlot.width * scale, (float)btBackSlot.height * scale);
		rcFront = rcBackSlot;
		slideX = (int)rcLeft.x;
		isShow = true;
	}

	public virtual void HideStadiumSlider()
	{
		isShow = false;
	}

	public virtual void Update()
	{
		if (!isShow || isKeyBlock)
		{
			return;
		}
		UpdateSlide();
		UpdateAutoSlide();
	}

	public virtual void yourTouch(bool boo)
	{
		yourScrollTouch = boo;
	}

	/// <summary>
	/// Runs three phases in order each frame: the drag, then the decaying slide after release, then
	/// the snap to a slot boundary. Each phase is entered by a flag the previous one sets.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (!yourScrollTouch || !gi.isInputAvail)
		{
			return;
		}
		Vector2 mousePos = gi.GetMousePos();
		if (Input.GetMouseButtonDown(0))
		{
			// The hit zone starts at the arrow's x but is a third of a slot wide, not the arrow's
			// own width.
			if (new Rect(rcLeft.x, rcLeft.y, rcBackSlot.width * 0.33f, rcLeft.height).Contains(mousePos) && GetSelectedSlot() > 0)
			{
				SelectStadiumSlot(GetSelectedSlot() - 1);
			}
			else if (new Rect(rcRight.x, rcRight.y, rcBackSlot.width * 0.33f, rcRight.height).Contains(mousePos) && GetSelectedSlot() < stadiums.Length - 1)
			{
				// Stepping right writes scrollPosition directly as selected × width instead of
				// going through SelectStadiumSlot.
				selected = GetSelectedSlot() + 1;
				scrollPosition.x = rcBackSlot.width * (float)selected;
			}
			else if (gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width && gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
			{
				// A press inside the scroll view only arms a drag. The drag itself starts once the
				// pointer has moved more than 10 px.
				DownPosX = gi.GetMousePos().x;
				isScrollClickButton = true;
				SendMessage("IsStadiumName", false);
				isScrollLock = true;
			}
		}
		else if (Input.GetMouseButton(0) && isScrollLock)
		{
			if (!isScrollDragFlag && ((float)Input.mousePosition.x < DownPosX - 10f || (float)Input.mousePosition.x > DownPosX + 10f) && gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width && gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
			{
				isScrollDragFlag = true;
				// The press point and start position are re-captured here, so the drag offset is
				// measured from the moment dragging began.
				DownPosX = gi.GetMousePos().x;
				DownScrollPosX = scrollPosition.x;
				scrollStartTime = Time.time;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// Releasing ends the lock. If a drag was under way, the slide phase starts, timed from
			// cursorStartTime.
			isScrollLock = false;
			if (isScrollDragFlag)
			{
				isScrollDragFlag = false;
				isScrollClickButton = false;
				SendMessage("IsStadiumName", true);
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime = Time.time;
			}
		}
		if (isScrollDragFlag)
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			SendMessage("IsStadiumName", true);
			// The content moves opposite to the pointer. Example: a start position of 200 and a
			// pointer that moved +50 give 150.
			MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
			// A pointer within 10 px of where the drag began still counts as a click.
			if (gi.GetMousePos().x - DownPosX > -10f && gi.GetMousePos().x - DownPosX < 10f)
			{
				isScrollClickButton = true;
				SendMessage("IsStadiumName", false);
			}
			// Positions are clamped to the range from −(view−1) × width to (total−1) × width.
			// isScrollOutLine ends up true only inside the normal range of 0 to (total−view) ×
			// width. Example: width 100, view 3 and total 5 give a clamp of −200..400 and a normal
			// range of 0..200.
			float num = scrollView_Length - 1;
			float num2 = 0f;
			if (MoveScrollX < -(rcBackSlot.width * num))
			{
				MoveScrollX = -(rcBackSlot.width * num);
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= -(rcBackSlot.width * num) && MoveScrollX < num2)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.width * (float)(scrollTotal_Length - 1))
			{
				MoveScrollX = rcBackSlot.width * (float)(scrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.width * (float)(scrollTotal_Length - 1) && MoveScrollX > (float)(scrollTotal_Length - scrollView_Length) * rcBackSlot.width)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
			{
				isScrollOutLine = true;
			}
			scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
			moveStartTime = Time.time;
			// The drag's duration, used to scale the release speed.
			moveTime = moveStartTime - scrollStartTime;
		}
		if (isScrollMoveSlide)
		{
			// If the drag ended where it began, this frame returns before the snap phase.
			if (MoveScrollX == DownScrollPosX)
			{
				return;
			}
			if (isScrollOutLine)
			{
				moveRangeX = MoveScrollX - DownScrollPosX;
			}
			else
			{
				moveRangeX = MoveScrollX;
			}
			// Any duration over one second becomes 0.9.
			if (!(moveTime <= 1f))
			{
				moveTime = 0.9f;
			}
			// Inside the normal range the starting step is the drag distance ÷ duration ÷ 100;
			// outside it, the step is the absolute position. Example: 90 px over 0.5 s gives 1.8
			// px per frame at first.
			float num3 = moveRangeX / ((!isScrollOutLine) ? 1 : moveTime) / (float)((!isScrollOutLine) ? 1 : 100);
			// Past the right end the position is pinned to the maximum. Outside the normal range
			// the maximum is also taken off the step, so the remaining step is the overshoot.
			if (scrollPosition.x > rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length))
			{
				scrollPosition.x = rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length);
				if (!isScrollOutLine)
				{
					num3 -= scrollPosition.x;
				}
				// The step decays to 0 over half a second. Lerp clamps its factor at 1, so the
				// step becomes exactly 0 and the snap phase can start.
				float num4 = Mathf.Lerp(num3, 0f, (Time.time - cursorStartTime) * 2f);
				scrollPosition.x += num4;
				if (0f == num4)
				{
					cursorStartTime = -1f;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
					halfStartTime = Time.time;
				}
			}
			else
			{
				float num5 = Mathf.Lerp(num3, 0f, (Time.time - cursorStartTime) * 2f);
				scrollPosition.x += num5;
				if (0f == num5)
				{
					cursorStartTime = -1f;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
					halfStartTime = Time.time;
				}
			}
		}
		if (!isScrollhalfSlide)
		{
			return;
		}
		// C#'s % keeps the sign of x, so a negative position takes the second branch. Example:
		// width 100 and x 260 leave a remainder of 60, which is at least 50, so x moves up to 300
		// over about a third of a second.
		float num6 = scrollPosition.x % rcBackSlot.width;
		if (num6 >= rcBackSlot.width / 2f)
		{
			float num7 = Mathf.Lerp(0f, rcBackSlot.width - num6, (Time.time - halfStartTime) * 3f);
			scrollPosition.x += num7;
			// The exact equality holds once Lerp's clamped factor reaches 1.
			if (num7 == rcBackSlot.width - num6)
			{
				halfStartTime = -1f;
				isScrollhalfSlide = false;
			}
		}
		else if (num6 < rcBackSlot.width / 2f)
		{
			float num8 = Mathf.Lerp(0f, num6, (Time.time - halfStartTime) * 3f);
			scrollPosition.x -= num8;
			if (num8 == num6)
			{
				halfStartTime = -1f;
				isScrollhalfSlide = false;
			}
		}
	}

	/// <summary>
	/// Sets the slot and starts the eased scroll that UpdateAutoSlide runs.
	/// </summary>
	public virtual void yourStadiumSlide(int num)
	{
		selected = num;
		isScrollSelectCharSlide = true;
		autoStartTime = Time.time;
	}

	public virtual void UpdateAutoSlide()
	{
		if (!isScrollSelectCharSlide)
		{
			return;
		}
		// The target leaves the selected slot second from the left. It is 0 for the first slot and
		// selected−2 for the last. Example: width 100, selected 4 and total 5 give 200.
		float num = rcBackSlot.width * (float)(selected - 1);
		if (selected == 0)
		{
			num = 0f;
		}
		if (selected == scrollTotal_Length - 1)
		{
			num = rcBackSlot.width * (float)(selected - 2);
		}
		if (scrollPosition.x < num)
		{
			// Each frame adds a growing fraction of the remaining distance. The factor is clamped
			// at 1 after half a second, so the position then lands exactly on the target.
			float num2 = Mathf.Lerp(0f, num - scrollPosition.x, (Time.time - autoStartTime) * 2f);
			scrollPosition.x += num2;
			if (scrollPosition.x == num)
			{
				autoStartTime = -1f;
				isScrollSelectCharSlide = false;
			}
		}
		else if (scrollPosition.x > num)
		{
			float num3 = Mathf.Lerp(0f, scrollPosition.x - num, (Time.time - autoStartTime) * 2f);
			scrollPosition.x -= num3;
			if (scrollPosition.x == num)
			{
				autoStartTime = -1f;
				isScrollSelectCharSlide = false;
			}
		}
		else
		{
			isScrollSelectCharSlide = false;
		}
	}

	/// <summary>
	/// Resets the button and effect timers, then starts a slide-in that DrawGUI eases from the
	/// screen width back to rcLeft.x.
	/// </summary>
	public virtual void ShowDugoutSideCharMenu()
	{
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0f;
		cursorStartTime = 0f;
		scrollStartTime = 0f;
		slideX = gi.width;
	}

	public virtual void HideDugoutSideCharMenu()
	{
		startTime = Time.time;
		isSlideOut = true;
		slideX = (int)rcLeft.x;
	}

	public virtual void DrawScrollStadium(float x, float y, float w, float h)
	{
		cursorPosition = new Rect(x, y, w, h);
		// The content rect starts at min(x, 0) and is widened by any overshoot past the right end.
		// This keeps the overshoot positions set during a drag inside the content rect given to
		// GUI.BeginScrollView.
		float num = ((!((double)scrollPosition.x >= 0.0)) ? scrollPosition.x : 0f);
		float height = (((double)scrollPosition.x <= rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length)) ? (rcBackSlot.width * (float)scrollTotal_Length) : (scrollPosition.x - rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length) + rcBackSlot.width * (float)scrollTotal_Length));
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(num, 0f, height, rcBackSlot.height), false, false);
		for (int i = 0; i < scrollTotal_Length; i++)
		{
			// Adding half a width rounds the centre to the nearest slot. Example: x 260 and width
			// 100 give (260+50)/100 = 3.1, so slot 3.
			selected = (int)((scrollPosition.x + rcBackSlot.width / 2f) / rcBackSlot.width % (float)stadiums.Length);
			SendMessage("StadiumName", selected);
			// Draws slot i only while its offset from the scroll position falls between −(view +
			// 0.2) and 1.2 slot widths.
			if (!(scrollPosition.x - rcBackSlot.width * (float)i < 0.0 - rcBackSlot.width * ((float)scrollView_Length + 0.2f)) && !(scrollPosition.x - rcBackSlot.width * (float)i >= rcBackSlot.width * 1.2f))
			{
				GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i, 0f, rcBackSlot.width, rcBackSlot.height), stadiums[i]);
			}
		}
		GUI.EndScrollView();
	}

	public virtual void DrawGUI(Vector2 ap)
	{
		if (!isShow)
		{
			return;
		}
		// slideX eases toward its target, and reaching the screen width on a slide-out hides the
		// slider.
		if (isSlideIn)
		{
			slideX = (int)Mathf.Lerp(slideX, rcLeft.x, (Time.time - startTime) * 2f);
			if (slideX == (int)rcLeft.x)
			{
				isSlideIn = false;
			}
		}
		else if (isSlideOut)
		{
			slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3f);
			if (slideX == gi.width)
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		else
		{
			slideX = (int)rcLeft.x;
		}
		GUI.skin = scrollSkin;
		int x = 0;
		DrawScrollStadium((float)x + ap.x + rcBackSlot.x, rcBackSlot.y + ap.y, rcBackSlot.width * (float)scrollView_Length, rcBackSlot.height);
		// The centre frame is hidden while the release slide runs.
		if (!isScrollMoveSlide)
		{
			GUI.DrawTexture(rcFront, btFront[0]);
		}
		// The arrows pulse: a size factor grows from 1 to 3.9 over one second, and alpha fades to
		// 0 over half a second. Each arrow is pushed outward by (2 × factor − 1) × width / 2.
		float num = Mathf.Lerp(1f, 3.9f, (Time.time - effectStartTime) * 1f);
		float num2 = Mathf.Lerp(1f, 0f, (Time.time - effectStartTime) * 2f);
		int num3 = (int)(rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length));
		int num4 = (int)scrollPosition.x;
		Color color = GUI.color;
		color.a = num2;
		GUI.color = color;
		// The left arrow is hidden at position 0. The right arrow is hidden at or past the right
		// end, (total−view) × width.
		if (scrollPosition.x != 0f)
		{
			GUI.DrawTexture(new Rect((float)x + ap.x + rcLeft.x + rcLeft.width * 2f - (rcLeft.width * (num * 2f) - rcLeft.width) / 2f, rcLeft.y + ap.y, rcLeft.width, rcLeft.height), btLeft);
		}
		if (num4 < num3)
		{
			GUI.DrawTexture(new Rect((float)x + ap.x + rcRight.x + (rcRight.width * (num * 2f) - rcRight.width) / 2f, rcRight.y + ap.y, rcRight.width, rcRight.height), btRight);
		}
		Color color2 = GUI.color;
		color2.a = 1f;
		GUI.color = color2;
		// Once the factor reaches 3.9, the pulse cycle restarts.
		if (num == 3.9f)
		{
			effectStartTime = Time.time;
		}
		if (effectBt != ACTIVE_FRONT)
		{
			return;
		}
		// The select flash grows to twice the slot size and fades out over an eighth of a second,
		// then clears effectBt.
		float num8 = Mathf.Lerp(1f, 2f, (Time.time - selectStartTime) * 8f);
		float num9 = Mathf.Lerp(1f, 0f, (Time.time - selectStartTime) * 8f);
		Color color4 = GUI.color;
		color4.a = num9;
		GUI.color = color4;
		GUI.DrawTexture(new Rect(btEvent.x - (rcFront.width * num8 - rcFront.width) / 2f, rcFront.y - (rcFront.height * num8 - rcFront.height) / 2f, rcFront.width * num8, rcFront.height * num8), btFront[2]);
		Color color5 = GUI.color;
		color5.a = 1f;
		GUI.color = color5;
		if (num8 == 2f)
		{
			selectStartTime = -1f;
			effectBt = ACTIVE_NONE;
		}
	}
}
