/*
 * Shows a side panel that lists the items held by one character slot of gi.slots. The panel slides
 * in from the right screen edge and holds a vertically drag-scrolled list that keeps coasting
 * after release, eases back from overscroll and, for the item list, snaps to whole rows. LoadRes
 * must run first: it fixes the slot index, finds the shared game objects and loads the background,
 * slot and per-item icon textures from the asset bundle. ShowDugoutSideItem then builds the text
 * styles and starts the slide-in, and HideDugoutSideItem starts the slide-out. Each frame
 * UpdateSub sends mouse input through UpdateSlide to slideInfo or slideItem, which write the
 * scroll offsets, while DrawGUI animates the panel and draws the scroll views.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class dugout_side_item : MonoBehaviour
{
    private game_info gi;
    private play_sound sfx;
    private play_bgm bgm;
    private NetAdaptor net;
    private Texture2D btBackSlot;
    private Texture2D bg;
    private Texture2D[] btIcon;
    private Texture2D[] btSlot;
    private Rect rcIcon;
    private Rect rcBG;
    private Rect rcBackSlot;
    /// <summary>
    /// Time stamps from Time.time that drive the Lerp-based animations; each animation's progress
    /// is the seconds since its stamp times a rate, and Mathf.Lerp clamps that to 1, so the
    /// animation ends exactly at its target.
    /// </summary>
    private float effectStartTime;
    private float cursorStartTime;
    private float scrollStartTime;
    private float scrollStartTime_1;
    private float halfStartTime;
    private float autoStartTime;
    private float scale;
    private float startTime;
    /// <summary>
    /// isSlideIn and isSlideOut select which slide DrawGUI runs, and isShow is cleared when the
    /// slide-out reaches the right edge; slideX is the panel's current left edge in pixels, before
    /// the ad offset.
    /// </summary>
    private bool isShow;
    private bool isSlideIn;
    private bool isSlideOut;
    private int slideX;
    private bool isKeyBlock;
    private GUIStyle numSt;
    private GUIStyle numLSt;
    private GUIStyle nameSt;
    private GUIStyle nameLSt;
    private GUIStyle homerunSt;
    private Texture2D nationFlag;
    private Vector2 scrollPosition;
    /// <summary>
    /// Screen rects of the info and item scroll views as last drawn; UpdateSlide tests the mouse
    /// against them, so a drag can only start after DrawGUI has run at least once.
    /// </summary>
    private Rect cursorPosition_item;
    private Rect cursorPosition_info;
    private Vector2 btEvent;
    private bool faceClick;
    private Vector2 ScrollPos;
    /// <summary>
    /// Despite the X in their names, DownPosX, DownScrollPosX and MoveScrollX hold vertical values:
    /// the mouse Y at drag start, the scroll Y at drag start, and the scroll Y the drag currently
    /// asks for.
    /// </summary>
    private float DownPosX;
    private float DownScrollPosX;
    private float moveRangeX;
    private float moveTime;
    private float MoveScrollX;
    /// <summary>
    /// isScrollDragFlag is set while a drag is active, isScrollMoveSlide while the release inertia
    /// or ease-back runs, and isScrollhalfSlide while the item list snaps to a row boundary.
    /// </summary>
    private bool isScrollDragFlag;
    private bool isScrollClickButton;
    private bool isScrollMoveSlide;
    private bool isScrollhalfSlide;
    /// <summary>
    /// View lengths count visible rows and total lengths count rows of content; both are multiplied
    /// by rcBackSlot.height to get pixels.
    /// </summary>
    private int InfoscrollView_Length;
    private int InfoScrollTotal_Length;
    private int ItemscrollView_Length;
    private int ItemScrollTotal_Length;
    /// <summary>
    /// True when the last drag position lay inside the normal range from 0 to the maximum offset,
    /// false when it was clamped or inside an overscroll band; on release it chooses between
    /// inertia and easing back.
    /// </summary>
    private bool isScrollOutLine;
    private float loopStartTime;
    private bool isLoading;
    public GUISkin scrollSkin;
    public static int ACTIVE_INFO;
    /// <summary>
    /// CurrentTap is compared with these to pick the active list; SCROLLITEM_INFO keeps its default
    /// 0, so the info list is selected until an item drag starts.
    /// </summary>
    private int SCROLLITEM_INFO;
    private int SCROLLITEM_ITEM;
    private Vector2 scrollPositionInfo;
    private Vector2 scrollPositionItem;
    private int CurrentTap;
    private int char_num;
    private int activeBt;
    private int effectBt;
    private string staticStr;

    public static int ACTIVE_NONE = -1;
    public static int ACTIVE_ITEM = 1;

    public dugout_side_item()
    {
        this.scrollPosition = Vector2.zero;
        this.btEvent = Vector2.zero;
        this.ScrollPos = Vector2.zero;
        this.InfoScrollTotal_Length = 3;
        this.ItemscrollView_Length = 4;
        this.ItemScrollTotal_Length = 14;
        this.SCROLLITEM_ITEM = 1;
        this.scrollPositionInfo = Vector2.zero;
        this.scrollPositionItem = Vector2.zero;
        this.activeBt = ACTIVE_NONE;
        this.effectBt = ACTIVE_NONE;
    }

	public virtual void LoadRes(byte charSlotIdx, AssetBundle ab)
	{
        // Caches the slot index and finds the sound, music and game info components by object
        // name; gi is found here because every later method reads it.
        this.char_num = ((int)charSlotIdx);
        this.sfx = ((play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound)));
        this.bgm = ((play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm)));
        this.gi = ((game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
        this.scale = this.gi.GetScale();
        this.btBackSlot = ((Texture2D)ab.Load("List_se2", typeof(Texture2D)));
        this.bg = ((Texture2D)ab.Load("Shop_Bg_Costume", typeof(Texture2D)));
        this.btSlot = new Texture2D[4];
        this.btSlot[0] = ((Texture2D)ab.Load("List_no2", typeof(Texture2D)));
        this.btSlot[1] = ((Texture2D)ab.Load("List_se2", typeof(Texture2D)));
        this.btSlot[2] = ((Texture2D)ab.Load("List_no2", typeof(Texture2D)));
        this.btSlot[3] = ((Texture2D)ab.Load("List_UnlockEquip", typeof(Texture2D)));
        this.scrollSkin = ((GUISkin)Resources.Load("blank_skin", typeof(GUISkin)));
        // The background sits at 48% of the screen width and 18% of its height and is sized from
        // its texture times gi's scale. The back slot rect is inset from it by 5% of the
        // background width on both axes, and its height is the row height used by all the scroll
        // maths.
        this.rcBG = new Rect(((float)this.gi.width) * 0.48f, ((float)this.gi.height) * 0.18f, ((float)this.bg.width) * this.scale, ((float)this.bg.height) * this.scale);
        this.rcBackSlot = new Rect(this.rcBG.x + this.rcBG.width * 0.05f, this.rcBG.y + this.rcBG.width * 0.05f, ((float)this.btBackSlot.width) * this.scale, ((float)this.btBackSlot.height) * this.scale);
        this.rcIcon = new Rect(0, 0, 0, 0);
        // Loads one icon per item from the bundle, using the item code as the asset name; for an
        // empty slot btIcon is not assigned here and rcIcon stays zero.
        if (this.gi.slots[this.char_num].item.length > 0)
        {
            this.btIcon = new Texture2D[this.gi.slots[this.char_num].item.length];
            for (int num = 0; num < this.btIcon.Length; num++)
            {
                InvenItemInfo invenItemInfo = (InvenItemInfo)RuntimeServices.Coerce(this.gi.slots[this.char_num].item[num], typeof(InvenItemInfo));
                this.btIcon[num] = ((Texture2D)ab.Load(string.Empty + invenItemInfo.itemCode, typeof(Texture2D)));
            }
            // All icons are sized from the first icon, and each icon is offset into its row by 15%
            // of its own scaled width and height.
            this.rcIcon = new Rect(((float)this.btIcon[0].width) * this.scale * 0.15f, ((float)this.btIcon[0].height) * this.scale * 0.15f, ((float)this.btIcon[0].width) * this.scale, ((float)this.btIcon[0].height) * this.scale);
        }
        this.CurrentTap = 0;
	}

	public virtual void ShowDugoutSideItem()
	{
        // Fonts switch to the larger set when the screen is taller than 320 pixels, e.g. 24 rather
        // than 16 for names.
        font_list component = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        this.numSt = new GUIStyle();
        this.numSt.alignment = TextAnchor.LowerCenter;
        this.numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        this.numSt.font = ((this.gi.height > 320) ? component.font24 : component.font16);
        this.numLSt = new GUIStyle();
        this.numLSt.alignment = TextAnchor.LowerCenter;
        this.numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
        this.numLSt.font = ((this.gi.height > 320) ? component.font48 : component.font24);
        this.nameSt = new GUIStyle();
        this.nameSt.alignment = TextAnchor.LowerLeft;
        this.nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        this.nameSt.font = ((this.gi.height > 320) ? component.font24 : component.font16);
        this.nameLSt = new GUIStyle();
        this.nameLSt.alignment = TextAnchor.LowerLeft;
        this.nameLSt.normal.textColor = new Color(1f, 0f, 0f);
        this.nameLSt.font = ((this.gi.height > 320) ? component.font24 : component.font16);
        this.homerunSt = new GUIStyle();
        this.homerunSt.alignment = TextAnchor.LowerLeft;
        this.homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
        this.homerunSt.font = ((this.gi.height > 320) ? component.font16 : component.font10);
        // Starting slideX at gi.width puts the panel just off the right edge; DrawGUI then eases
        // it to rcBG.x.
        this.startTime = Time.time;
        this.isSlideIn = true;
        this.isSlideOut = false;
        this.isShow = true;
        this.effectStartTime = 0f;
        this.cursorStartTime = 0f;
        this.scrollStartTime = 0f;
        this.slideX = this.gi.width;
        // The item total is read from the slot here, while DrawScrollViewItem indexes btIcon,
        // built in LoadRes, by row up to this count. An empty slot sets isLoading, which holds off
        // all drawing for two seconds.
        this.ItemScrollTotal_Length = this.gi.slots[this.char_num].item.length;
        this.isLoading = (this.ItemScrollTotal_Length <= 0);
        this.loopStartTime = Time.time;
	}

	public virtual int GetCharNum(int charNum)
	{
        this.char_num = charNum;
        return this.char_num;
	}

	public virtual void HideDugoutSideItem()
	{
        // The slide-out starts from the panel's resting x and takes a third of a second.
        this.startTime = Time.time;
        this.isSlideOut = true;
        this.slideX = (int)this.rcBG.x;
	}

	public virtual void UpdateSub()
	{
        // Input is ignored while blocked or while gi reports input unavailable; running inertia
        // and snapping pause too, because they advance only through UpdateSlide.
        if (this.isKeyBlock || !this.gi.isInputAvail)
        {
            return;
        }
        this.UpdateSlide();
	}

    public virtual Vector2 GetScrollPos()
	{
        // Any tap value other than the two list ids falls back to ScrollPos.
        int currentTap = this.CurrentTap;
        if (currentTap == this.SCROLLITEM_INFO)
        {
            return this.scrollPositionInfo;
        }
        if (currentTap != this.SCROLLITEM_ITEM)
        {
            return this.ScrollPos;
        }
        return this.scrollPositionItem;
	}

    public virtual void UpdateSlide()
    {
        // Input.mousePosition has its origin at the bottom left, so Y grows upward; a drag starts
        // only after the pointer moves more than 10 pixels vertically from the press.
        if (Input.GetMouseButtonDown(0))
        {
            this.DownPosX = Input.mousePosition.y;
            this.isScrollClickButton = true;
        }
        else if (Input.GetMouseButton(0))
        {
            // The horizontal test uses the info rect for both lists; DrawGUI gives both views the
            // same x and width, so it covers the item rect too.
            if (!this.isScrollDragFlag && (this.DownPosX - 10f > Input.mousePosition.y || this.DownPosX + 10f < Input.mousePosition.y) && this.gi.GetMousePos().x >= this.cursorPosition_info.x && this.gi.GetMousePos().x < this.cursorPosition_info.x + this.cursorPosition_info.width)
            {
                if (this.gi.GetMousePos().y > this.cursorPosition_info.y && this.gi.GetMousePos().y <= this.cursorPosition_info.y + this.cursorPosition_info.height)
                {
                    this.CurrentTap = this.SCROLLITEM_INFO;
                    this.isScrollDragFlag = true;
                    this.DownPosX = Input.mousePosition.y;
                    this.DownScrollPosX = this.GetScrollPos().y;
                    this.scrollStartTime = Time.time;
                }
                else if (this.gi.GetMousePos().y > this.cursorPosition_item.y && this.gi.GetMousePos().y <= this.cursorPosition_item.y + this.cursorPosition_item.height)
                {
                    // A list that fits in its visible rows cannot be dragged, e.g. 3 items against
                    // 4 rows.
                    if (this.ItemScrollTotal_Length <= this.ItemscrollView_Length)
                    {
                        return;
                    }
                    this.CurrentTap = this.SCROLLITEM_ITEM;
                    this.isScrollDragFlag = true;
                    this.DownPosX = Input.mousePosition.y;
                    this.DownScrollPosX = this.GetScrollPos().y;
                    this.scrollStartTime = Time.time;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && this.isScrollDragFlag)
        {
            this.isScrollDragFlag = false;
            this.isScrollClickButton = false;
            this.isScrollMoveSlide = true;
            this.isScrollhalfSlide = false;
            this.cursorStartTime = Time.time;
            this.halfStartTime = Time.time;
        }
        // The active list's slide routine runs every frame, not only during a drag, so inertia and
        // snapping go on after release.
        int currentTap = this.CurrentTap;
        if (currentTap == this.SCROLLITEM_INFO)
        {
            this.slideInfo();
        }
        else if (currentTap == this.SCROLLITEM_ITEM)
        {
            this.slideItem();
        }
    }

    /// <summary>
    /// Uses the same drag and release logic as slideItem, but on scrollPositionInfo and without the
    /// row snap at the end.
    /// </summary>
    public virtual void slideInfo()
    {
        if (this.isScrollDragFlag)
        {
            this.isScrollhalfSlide = false;
            this.isScrollClickButton = false;
            // Moving the pointer up raises its Y and so raises the scroll offset, keeping the
            // content under the pointer.
            this.MoveScrollX = this.DownScrollPosX + (Input.mousePosition.y - this.DownPosX);
            float num = this.InfoscrollView_Length - 1;
            if (this.MoveScrollX < -(this.rcBackSlot.height * num))
            {
                this.MoveScrollX = -(this.rcBackSlot.height * num);
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX >= -(this.rcBackSlot.height * num) && this.MoveScrollX < 0f)
            {
                this.MoveScrollX = this.MoveScrollX;
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX > this.rcBackSlot.height * (this.InfoScrollTotal_Length - 1))
            {
                this.MoveScrollX = this.rcBackSlot.height * (this.InfoScrollTotal_Length - 1);
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX <= this.rcBackSlot.height * (this.InfoScrollTotal_Length - 1) && this.MoveScrollX > (this.InfoScrollTotal_Length - this.InfoscrollView_Length) * this.rcBackSlot.height)
            {
                this.MoveScrollX = this.MoveScrollX;
                this.isScrollOutLine = false;
            }
            else
            {
                this.isScrollOutLine = true;
            }
            this.scrollPositionInfo = new Vector2(this.scrollPositionInfo.x, this.MoveScrollX);
            this.scrollStartTime_1 = Time.time;
            this.moveTime = this.scrollStartTime_1 - this.scrollStartTime;
        }
        if (this.isScrollMoveSlide)
        {
            if (this.MoveScrollX == this.DownScrollPosX)
            {
                return;
            }
            if (this.isScrollOutLine)
            {
                this.moveRangeX = this.MoveScrollX - this.DownScrollPosX;
            }
            else
            {
                this.moveRangeX = this.MoveScrollX;
            }
            // A drag that took longer than one second is counted as 0.9 seconds.
            bool flag = this.moveTime <= 1f;
            if (!flag)
            {
                this.moveTime = 0.9f;
            }
            float num3 = this.moveRangeX / ((float)((!this.isScrollOutLine) ? 1 : this.moveTime) * (float)((!this.isScrollOutLine) ? 1 : 100));
            if (this.scrollPositionInfo.y > this.rcBackSlot.height * (this.InfoScrollTotal_Length - this.InfoscrollView_Length))
            {
                this.scrollPositionInfo.y = this.rcBackSlot.height * (this.InfoScrollTotal_Length - this.InfoscrollView_Length);
                if (!this.isScrollOutLine)
                {
                    num3 -= this.scrollPositionInfo.y;
                }
                float num4 = Mathf.Lerp(num3, 0f, (Time.time - this.cursorStartTime) * 2f);
                this.scrollPositionInfo.y = this.scrollPositionInfo.y + num4;
                if (num4 == 0f)
                {
                    this.cursorStartTime = -1f;
                    this.isScrollMoveSlide = false;
                    this.isScrollhalfSlide = true;
                    return;
                }
            }
            else
            {
                float num5 = Mathf.Lerp(num3, 0f, (Time.time - this.cursorStartTime) * 2f);
                this.scrollPositionInfo.y = this.scrollPositionInfo.y + num5;
                if (num5 == 0f)
                {
                    this.cursorStartTime = -1f;
                    this.isScrollMoveSlide = false;
                    this.isScrollhalfSlide = true;
                }
            }
        }
    }

    public virtual void slideItem()
    {
        if (this.isScrollDragFlag)
        {
            this.isScrollhalfSlide = false;
            this.isScrollClickButton = false;
            // Example with row height 100, 14 items and 4 visible rows: offsets below -300 clamp
            // to -300, -300 to 0 is top overscroll, 0 to 1000 is the normal range where
            // isScrollOutLine is set, 1000 to 1300 is bottom overscroll, and anything above 1300
            // clamps to 1300.
            this.MoveScrollX = this.DownScrollPosX + (Input.mousePosition.y - this.DownPosX);
            float num = this.ItemscrollView_Length - 1;
            if (this.MoveScrollX < -(this.rcBackSlot.height * num))
            {
                this.MoveScrollX = -(this.rcBackSlot.height * num);
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX >= -(this.rcBackSlot.height * num) && this.MoveScrollX < 0f)
            {
                this.MoveScrollX = this.MoveScrollX;
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX > this.rcBackSlot.height * (this.ItemScrollTotal_Length - 1))
            {
                this.MoveScrollX = this.rcBackSlot.height * (this.ItemScrollTotal_Length - 1);
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX <= this.rcBackSlot.height * (this.ItemScrollTotal_Length - 1) && this.MoveScrollX > (this.ItemScrollTotal_Length - this.ItemscrollView_Length) * this.rcBackSlot.height)
            {
                this.MoveScrollX = this.MoveScrollX;
                this.isScrollOutLine = false;
            }
            else
            {
                this.isScrollOutLine = true;
            }
            this.scrollPositionItem = new Vector2(this.scrollPositionItem.x, this.MoveScrollX);
            this.scrollStartTime_1 = Time.time;
            // moveTime is the drag duration so far and sets the release speed.
            this.moveTime = this.scrollStartTime_1 - this.scrollStartTime;
        }
        if (this.isScrollMoveSlide)
        {
            // If the drag ended where it began, there is nothing to coast or ease back.
            if (this.MoveScrollX == this.DownScrollPosX)
            {
                return;
            }
            // Inside the normal range the speed comes from the distance dragged; in overscroll the
            // whole offset is used instead.
            if (this.isScrollOutLine)
            {
                this.moveRangeX = this.MoveScrollX - this.DownScrollPosX;
            }
            else
            {
                this.moveRangeX = this.MoveScrollX;
            }
            bool flag = this.moveTime <= 1f;
            if (!flag)
            {
                this.moveTime = 0.9f;
            }
            // Inside the normal range the first per-frame step is distance / (seconds * 100), e.g.
            // 200 pixels over 0.5 s gives 4 pixels per frame; in overscroll the step starts as the
            // offset itself.
            float num3 = this.moveRangeX / ((float)((!this.isScrollOutLine) ? 1 : this.moveTime) * (float)((!this.isScrollOutLine) ? 1 : 100));
            // Past the bottom, the offset is pinned to the maximum each frame and the remaining
            // overshoot is added back with a weight that decays to zero, e.g. released at 1200
            // with maximum 1000 it goes from 1200 to 1000 over half a second.
            if (this.scrollPositionItem.y > this.rcBackSlot.height * (this.ItemScrollTotal_Length - this.ItemscrollView_Length))
            {
                this.scrollPositionItem.y = this.rcBackSlot.height * (this.ItemScrollTotal_Length - this.ItemscrollView_Length);
                if (!this.isScrollOutLine)
                {
                    num3 -= this.scrollPositionItem.y;
                }
                // The time factor reaches 1 after 0.5 s, the step becomes exactly 0, and control
                // passes to the row snap.
                float num4 = Mathf.Lerp(num3, 0f, (Time.time - this.cursorStartTime) * 2f);
                this.scrollPositionItem.y = this.scrollPositionItem.y + num4;
                if (num4 == 0f)
                {
                    this.cursorStartTime = -1f;
                    this.isScrollMoveSlide = false;
                    this.isScrollhalfSlide = true;
                }
            }
            else
            {
                float num5 = Mathf.Lerp(num3, 0f, (Time.time - this.cursorStartTime) * 2f);
                this.scrollPositionItem.y = this.scrollPositionItem.y + num5;
                if (num5 == 0f)
                {
                    this.cursorStartTime = -1f;
                    this.isScrollMoveSlide = false;
                    this.isScrollhalfSlide = true;
                }
            }
        }
        // Snaps to the nearest row boundary from the remainder of the offset by the row height:
        // with height 100, 1260 leaves 60 and moves up toward 1300, while 1230 leaves 30 and moves
        // down toward 1200.
        if (this.isScrollhalfSlide)
        {
            // For a negative offset the C# remainder is negative, e.g. -30, so it takes the second
            // branch, where subtracting -30 moves the offset toward 0.
            float num6 = this.scrollPositionItem.y % this.rcBackSlot.height;
            if (num6 >= this.rcBackSlot.height / 2f)
            {
                // The amount added each frame grows with time and is computed from the current
                // remainder; at the latest it equals the full distance once 1/0.3 seconds have
                // passed since release, which ends the snap.
                float num7 = Mathf.Lerp(0f, this.rcBackSlot.height - num6, (Time.time - this.halfStartTime) * 0.3f);
                this.scrollPositionItem.y = this.scrollPositionItem.y + num7;
                if (num7 == this.rcBackSlot.height - num6)
                {
                    this.halfStartTime = -1f;
                    this.isScrollhalfSlide = false;
                    return;
                }
            }
            else if (num6 < this.rcBackSlot.height / 2f)
            {
                float num8 = Mathf.Lerp(0f, num6, (Time.time - this.halfStartTime) * 0.3f);
                this.scrollPositionItem.y = this.scrollPositionItem.y - num8;
                if (num8 == num6)
                {
                    this.halfStartTime = -1f;
                    this.isScrollhalfSlide = false;
                }
            }
        }
    }

    /// <summary>
    /// ad shifts the whole panel horizontally and is added to slideX everywhere the panel is drawn.
    /// </summary>
    public virtual void DrawGUI(float ad)
    {
        if (this.isSlideIn)
        {
            // slideX is fed back into Lerp each frame while the time factor grows, so the panel
            // eases in and lands exactly on rcBG.x after half a second.
            this.slideX = (int)Mathf.Lerp((float)this.slideX, this.rcBG.x, (Time.time - this.startTime) * 2f);
            if (this.slideX == UnityBuiltins.parseInt(this.rcBG.x))
            {
                this.isSlideIn = false;
            }
        }
        else if (this.isSlideOut)
        {
            // The slide-out runs to the screen's right edge in a third of a second and then hides
            // the panel.
            this.slideX = (int)Mathf.Lerp((float)this.slideX, (float)this.gi.width, (Time.time - this.startTime) * 3f);
            if (this.slideX == this.gi.width)
            {
                this.isSlideOut = false;
                this.isShow = false;
            }
        }
        else
        {
            this.slideX = (int)this.rcBG.x;
        }
        // With an empty slot nothing is drawn for the first two seconds after ShowDugoutSideItem,
        // after which isLoading clears and drawing goes on.
        if (this.isLoading)
        {
            float num = Mathf.Lerp(0f, 2f, (Time.time - this.loopStartTime) * 0.5f);
            if (num == 2f)
            {
                this.loopStartTime = Time.time;
                this.isLoading = false;
            }
            else if (this.isLoading && num != 2f)
            {
                return;
            }
        }
        GUI.DrawTexture(new Rect(ad + (float)this.slideX, this.rcBG.y, this.rcBG.width, this.rcBG.height), this.bg);
        float num2 = ad + (float)this.slideX + this.rcBG.width * 0.05f;
        // The second assignment wins, so both lists start at 4% of the background width.
        num2 = ad + (float)this.slideX + this.rcBG.width * 0.04f;
        // Setting GUI.skin here also applies scrollSkin to every later GUI call in the same OnGUI
        // pass.
        GUI.skin = this.scrollSkin;
        // The info view sits 1.15 rows above the item view.
        this.DrawScrollViewInfo(num2, this.rcBackSlot.y - this.rcBackSlot.height * 1.15f, this.rcBackSlot.width, this.rcBackSlot.height * this.InfoscrollView_Length);
        this.DrawScrollViewItem(num2, this.rcBackSlot.y, this.rcBackSlot.width, this.rcBackSlot.height * this.ItemscrollView_Length);
        // For an empty list, the not-found text fades from half alpha to zero over two seconds and
        // then restarts, because num3 reaches 1.5 at that same moment.
        if (this.ItemScrollTotal_Length == 0)
        {
            float num3 = Mathf.Lerp(0f, 1.5f, (Time.time - this.loopStartTime) * 0.5f);
            float num4 = Mathf.Lerp(0.5f, 0f, (Time.time - this.loopStartTime) * 0.5f);
            Color color = GUI.color;
            color.a = num4;
            GUI.color = color;
            // nameSt is shared with the item rows, so its alignment and colour are restored right
            // after the label.
            this.nameSt.alignment = TextAnchor.LowerCenter;
            this.nameSt.normal.textColor = new Color(1f, 1f, 1f);
            GUI.Label(new Rect(num2, this.rcBackSlot.y + this.rcBackSlot.height / 2f, this.rcBackSlot.width, this.rcBackSlot.height), this.gi.GetText(this.gi.TXT_ITEM_NOT_FOUND), this.nameSt);
            this.nameSt.alignment = TextAnchor.LowerLeft;
            this.nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
            Color color2 = GUI.color;
            color2.a = 1f;
            GUI.color = color2;
            if (num3 == 1.5f)
            {
                this.loopStartTime = Time.time;
            }
        }
    }

    public virtual void DrawScrollViewInfo(float x, float y, float w, float h)
    {
        this.cursorPosition_info = new Rect(x, y, w, h);
        // Widens the content rect to include the current offset, as the item view does, so
        // overscroll positions stay inside the content.
        float x2 = (this.scrollPositionInfo.y < 0f) ? this.scrollPositionInfo.y : 0f;
        float y2 = (this.scrollPositionInfo.y <= this.rcBackSlot.height * (this.InfoScrollTotal_Length - this.InfoscrollView_Length)) ? (this.rcBackSlot.height * this.InfoScrollTotal_Length) : (this.scrollPositionInfo.y - this.rcBackSlot.height * (this.InfoScrollTotal_Length - this.InfoscrollView_Length) + this.rcBackSlot.height * this.InfoScrollTotal_Length);
        this.scrollPositionInfo = GUI.BeginScrollView(this.cursorPosition_info, this.scrollPositionInfo, new Rect(0f, x2, this.rcBackSlot.width, y2));
        GUI.EndScrollView();
    }

    public virtual void DrawScrollViewItem(float x, float y, float w, float h)
    {
        this.cursorPosition_item = new Rect(x, y, w, h);
        // Despite its name, x2 is the content's top edge: it moves up to a negative offset, and
        // past the maximum the height grows by the overshoot, e.g. 14 rows of 100 at offset 1200
        // with maximum 1000 give a height of 1600.
        float x2 = (this.scrollPositionItem.y < 0f) ? this.scrollPositionItem.y : 0f;
        float y2 = (this.scrollPositionItem.y <= this.rcBackSlot.height * (this.ItemScrollTotal_Length - this.ItemscrollView_Length)) ? (this.rcBackSlot.height * this.ItemScrollTotal_Length) : (this.scrollPositionItem.y - this.rcBackSlot.height * (this.ItemScrollTotal_Length - this.ItemscrollView_Length) + this.rcBackSlot.height * this.ItemScrollTotal_Length);
        this.scrollPositionItem = GUI.BeginScrollView(this.cursorPosition_item, this.scrollPositionItem, new Rect(0f, x2, this.rcBackSlot.width, y2));
        // Each row draws btSlot[0] as its background, then the item icon and its text; btIcon must
        // hold at least ItemScrollTotal_Length entries.
        for (int i = 0; i < this.ItemScrollTotal_Length; i++)
        {
            GUI.DrawTexture(new Rect(0f, this.rcBackSlot.height * i, this.rcBackSlot.width, this.rcBackSlot.height), this.btSlot[0]);
            GUI.DrawTexture(new Rect(this.rcIcon.x, this.rcIcon.y + this.rcBackSlot.height * i, this.rcIcon.width, this.rcIcon.height), this.btIcon[i]);
            this.DrawItemText(this.rcIcon.width * 1.4f, this.rcBackSlot.height * i, this.rcBackSlot.width, this.rcBackSlot.height, i);
        }
        GUI.EndScrollView();
    }

    public virtual void DrawItemText(float x, float y, float w, float h, int itemNum)
    {
        // The name gets the quantity in parentheses when more than one is held, e.g. name (3).
        InvenItemInfo invenItemInfo = (InvenItemInfo)RuntimeServices.Coerce(this.gi.slots[this.char_num].item[itemNum], typeof(InvenItemInfo));
        this.nameSt.normal.textColor = new Color(1f, 1f, 1f);
        if (invenItemInfo.qty > 1)
        {
            this.staticStr = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(invenItemInfo.name, " ("), (object)invenItemInfo.qty), ")");
        }
        else
        {
            this.staticStr = invenItemInfo.name;
        }
        // timeAmount is shown with integer division: below 3600 as timeAmount/60 followed by 분,
        // otherwise as timeAmount/3600 followed by 시간, so 90 shows 1분 and 5400 shows 1시간.
        if (invenItemInfo.timeAmount > 0)
        {
            this.staticStr = RuntimeServices.op_Addition(this.staticStr, RuntimeServices.op_Addition(" ", (invenItemInfo.timeAmount < 3600) ? RuntimeServices.op_Addition((object)(invenItemInfo.timeAmount / 60), "분") : RuntimeServices.op_Addition((object)(invenItemInfo.timeAmount / 3600), "시간")));
        }
        // The white name line sits 5% into the row and the green description at 35%, each a third
        // of the row high; nameSt is left green afterwards.
        GUI.Label(new Rect(x, y + this.rcBackSlot.height * 0.05f, w, h / 3f), this.staticStr, this.nameSt);
        this.nameSt.normal.textColor = new Color(0f, 1f, 0f);
        GUI.Label(new Rect(x, y + this.rcBackSlot.height * 0.35f, w, h / 3f), invenItemInfo.desc, this.nameSt);
    }

	public virtual void Main()
	{
	}
}
