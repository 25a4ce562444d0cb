/*
 * Draws a scrolling local ranking list with Unity's immediate-mode GUI, reading entries from the
 * game_info component's listRanking array. LoadRes must run first, because it fetches the sound
 * and game-info components every other method uses and lays out all rectangles from screen size
 * and scale. ShowListLocal builds the text styles, then the ExtractRanking coroutine reveals rows
 * one at a time after SetupLocalHonorIconList flattens each entry's honors into parallel arrays.
 * Update turns drags into scrolling, inertia and row snapping through the shared scrollPosition,
 * which DrawGUI reads on each GUI pass to slide the panel in or out, draw the visible rows and
 * play button bursts. UpdateSlide hit-tests drags against the scroll view rectangle that
 * DrawScrollView stores, so dragging only starts after at least one draw.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class rank_list_local : MonoBehaviour
{
    /// <summary>
    /// Shared game state, looked up in LoadRes: screen width and height, scale, input availability,
    /// pointer position and the listRanking entries every row is drawn from.
    /// </summary>
    private game_info gi;
    private play_sound sfx;
    private Texture2D[] btRenewal;
    private Texture2D[] btRival;
    private Texture2D btScrollLine;
    private Texture2D btHonorBg;
    private Texture2D[] btHonor;
    private Texture2D btEvent;
    private Rect rcBG;
    /// <summary>
    /// One ranking row. Its height is the unit of all scroll math, since row i sits at
    /// rcBackSlot.height * i in content coordinates, and its y is the top of the scroll view on
    /// screen.
    /// </summary>
    private Rect rcBackSlot;
    private Rect rcRenewal;
    private Rect rcRival;
    private Rect rcScrollLine;
    private Rect rcHonor;
    private Rect rcEvent;
    /// <summary>
    /// Time the current button burst began; DrawRivalEffect and DrawRenewalEffect measure their
    /// progress from it and set it to -1 when they finish.
    /// </summary>
    private float effectStartTime;
    /// <summary>
    /// cursorStartTime times the inertia decay after release, scrollStartTime marks when a drag
    /// began so its duration can be measured, and halfStartTime times the snap to a row boundary.
    /// </summary>
    private float cursorStartTime;
    private float scrollStartTime;
    private float scrollStartTime_1;
    private float halfStartTime;
    private float autoStartTime;
    private float scale;
    private float startTime;
    private bool isShow;
    private bool isSlideIn;
    private bool isSlideOut;
    /// <summary>
    /// Horizontal offset of the scroll view during slide-in and slide-out, kept in whole pixels
    /// because DrawGUI truncates each step to int.
    /// </summary>
    private int slideX;
    private bool isKeyBlock;
    private GUIStyle nameSSt;
    private GUIStyle numSt;
    private GUIStyle numLSt;
    private GUIStyle nameSt;
    private GUIStyle nameLSt;
    private GUIStyle homerunSt;
    private Texture2D nationFlag;
    /// <summary>
    /// Index into listRanking whose place text DrawRenewalView shows. It is rolled from 0 to 8, so
    /// listRanking needs at least nine entries for every roll to be in range.
    /// </summary>
    private int charPlace;
    private int rivalNum;
    /// <summary>
    /// Content offset of the list in pixels. Its y can go negative or past the bottom limit while
    /// dragging and settling, and DrawScrollView widens the content rect so that offset is kept.
    /// </summary>
    private Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Screen rect of the scroll view from the last draw; UpdateSlide only starts a drag when the
    /// pointer is inside it.
    /// </summary>
    private Rect cursorPosition;
    private bool faceClick;
    private Vector2 ScrollPos = Vector2.zero;
    /// <summary>
    /// DownPosX holds a vertical value despite its name: the pointer y at press, replaced by the
    /// pointer y when a drag starts. DownScrollPosX is scrollPosition.y at that same moment.
    /// </summary>
    private float DownPosX;
    private float DownScrollPosX;
    private float moveRangeX;
    private float moveTime;
    private float MoveScrollX;
    private bool isScrollDragFlag;
    private bool isScrollClickButton;
    /// <summary>
    /// isScrollMoveSlide marks the inertia phase after release, and isScrollhalfSlide the phase
    /// that follows it, where the list settles onto a row boundary.
    /// </summary>
    private bool isScrollMoveSlide;
    private bool isScrollhalfSlide;
    private bool isScrollSelectCharSlide;
    private float myCharNum = 10;
    /// <summary>
    /// Number of rows revealed so far. ExtractRanking grows it by one per step, and drawing,
    /// culling and scroll limits all use it instead of listRanking.Length.
    /// </summary>
    private int scrollTotal_Length;
    /// <summary>
    /// Rows visible at once; the scroll view is this many row heights tall.
    /// </summary>
    private int scrollView_Length = 7;
    /// <summary>
    /// Set during a drag. It is true only when the position lies inside the normal range from 0 to
    /// the bottom limit, and false in the overscroll bands.
    /// </summary>
    private bool isScrollOutLine;

    public static int ACTIVE_NONE = -1;
    /// <summary>
    /// ACTIVE_RIVAL takes the default value 0. These values are stored in activeBt, which picks
    /// button textures, and effectBt, which picks the burst to play.
    /// </summary>
    public static int ACTIVE_RIVAL;
    public static int ACTIVE_RENEWAL = 2;
    private int activeBt = ACTIVE_NONE;
    private int effectBt = ACTIVE_NONE;
    /// <summary>
    /// Time of the latest row reveal; DrawCursor times its flash from it.
    /// </summary>
    private float eventTime;
    private int userRank;
    /// <summary>
    /// Flattened honor data from SetupLocalHonorIconList. num3 holds each nonzero honor value and
    /// listNum its slot (0 to 5), packed entry after entry. Entry i's items run from subNum[i] up
    /// to, but not including, subNum[i + 1].
    /// </summary>
    public int[] num3;
    public int listAdd;
    public int[] listNum;
    public int[] subNum;

    /// <summary>
    /// Looks up the SFX and GameInfo objects by name, so both must exist in the scene, then loads
    /// button textures from the bundle and derives every layout rect from screen size and scale.
    /// </summary>
    public virtual void LoadRes(AssetBundle ab)
    {
        this.sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        this.gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        this.scale = this.gi.GetScale();
        this.btRenewal = new Texture2D[3];
        this.btRenewal[0] = (Texture2D)ab.Load("Rank_Btn_Renewal_no", typeof(Texture2D));
        this.btRenewal[1] = (Texture2D)ab.Load("Rank_Btn_Renewal_se", typeof(Texture2D));
        this.btRenewal[2] = (Texture2D)ab.Load("Rank_Btn_Renewal_pr", typeof(Texture2D));
        this.btRival = new Texture2D[2];
        this.btRival[0] = (Texture2D)ab.Load("Rank_Btn_Rival_no", typeof(Texture2D));
        this.btRival[1] = (Texture2D)ab.Load("Rank_Btn_Rival_pr", typeof(Texture2D));
        this.btHonorBg = (Texture2D)ab.Load("honor_bg", typeof(Texture2D));
        this.btEvent = (Texture2D)Resources.Load("gui/white", typeof(Texture2D));
        this.btScrollLine = (Texture2D)ab.Load("Rank_Bg_Line1", typeof(Texture2D));
        this.rcBG = new Rect(0, 0, this.gi.width, this.gi.height);
        // The renewal button sits at 29% of screen height, and its size is its texture size times
        // scale.
        this.rcRenewal = new Rect(this.rcBG.x + this.gi.width * this.scale * 0.1f, this.rcBG.y + this.gi.height * 0.29f, ((Texture)this.btRenewal[0]).width * this.scale, ((Texture)this.btRenewal[0]).height * this.scale);
        // A row is 78% of the screen wide and 7.8% of it tall; the list begins at 45% of screen
        // height.
        this.rcBackSlot = new Rect(this.rcBG.x + this.rcBG.width * 0.01f, this.rcBG.y + this.rcBG.height * 0.45f, this.gi.width * 0.78f, this.rcBG.height * 0.078f);
        this.rcRival = new Rect(this.rcBG.x + this.rcBG.width * 0.717f, this.rcBackSlot.y, ((Texture)this.btRival[0]).width * this.scale, ((Texture)this.btRival[0]).height * this.scale);
        // Only the width of the separator line is scaled; its height is half the texture height
        // without scale.
        this.rcScrollLine = new Rect(this.rcBG.x + this.rcBG.width * 0.03f, this.rcBG.y + this.rcBG.height * 0.5f, ((Texture)this.btScrollLine).width * this.scale, ((Texture)this.btScrollLine).height * 0.5f);
        this.rcHonor = new Rect(0, 0, ((Texture)this.btHonorBg).width * this.scale, ((Texture)this.btHonorBg).height * this.scale);
        // Highlight rect for the newest revealed row, one row in size and placed in content
        // coordinates by DrawCursor.
        this.rcEvent = new Rect(0, 0, this.rcBackSlot.width, this.rcBackSlot.height);
    }

    /// <summary>
    /// Builds the six text styles and resets the reveal count, so no rows draw until ExtractRanking
    /// runs. Screens 320 pixels tall or less get the smaller font of each pair.
    /// </summary>
    public virtual void ShowListLocal()
    {
        font_list font_list = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        this.nameSSt = new GUIStyle();
        this.nameSSt.alignment = TextAnchor.LowerLeft;
        this.nameSSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        this.nameSSt.font = (this.gi.height <= 320) ? font_list.font12 : font_list.font16;
        this.numSt = new GUIStyle();
        this.numSt.alignment = TextAnchor.LowerCenter;
        this.numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        this.numSt.font = (this.gi.height <= 320) ? font_list.font16 : font_list.font24;
        this.numLSt = new GUIStyle();
        this.numLSt.alignment = TextAnchor.LowerCenter;
        this.numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
        this.numLSt.font = (this.gi.height <= 320) ? font_list.font24 : font_list.font48;
        this.nameSt = new GUIStyle();
        this.nameSt.alignment = TextAnchor.LowerLeft;
        this.nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        this.nameSt.font = (this.gi.height <= 320) ? font_list.han12 : font_list.han19;
        this.nameLSt = new GUIStyle();
        this.nameLSt.alignment = TextAnchor.LowerLeft;
        this.nameLSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        this.nameLSt.font = (this.gi.height <= 320) ? font_list.han19 : font_list.han24;
        this.homerunSt = new GUIStyle();
        this.homerunSt.alignment = TextAnchor.LowerLeft;
        this.homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
        this.homerunSt.font = (this.gi.height <= 320) ? font_list.font10 : font_list.font16;
        // Integer Random.Range excludes its upper bound, so this picks 0 to 8.
        this.charPlace = UnityEngine.Random.Range(0, 9);
        this.scrollTotal_Length = 0;
    }

    public virtual void LoadTexture2D(Texture2D[] ab)
    {
        this.btHonor = ab;
    }

    /// <summary>
    /// Packs the positive honors of the first idx entries into num3 and listNum. Example: honors
    /// {0,2,0,1,0,0} for entry 0 give num3 = {2,1}, listNum = {1,3}, subNum[0] = 0 and subNum[1] =
    /// 2.
    /// </summary>
    public virtual void SetupLocalHonorIconList(int idx)
    {
        // Six slots per entry is the most that can be packed, so these sizes cannot overflow.
        // subNum needs one extra cell for the end offset of the last entry.
        this.num3 = new int[6 * idx];
        this.listNum = new int[6 * idx];
        this.subNum = new int[idx + 1];
        this.listAdd = 0;
        for (int i = 0; i < idx; i++)
        {
            this.subNum[i] = this.listAdd;
            for (int j = 0; j < 6; j++)
            {
                int num = this.gi.listRanking[i].honor[j];
                if (0 < num)
                {
                    this.num3[this.listAdd] = num;
                    this.listNum[this.listAdd] = j;
                    this.listAdd++;
                }
            }
            this.subNum[i + 1] = this.listAdd;
        }
    }

    /// <summary>
    /// Coroutine that reveals one more row every 0.1 s and, once the list is longer than the view,
    /// moves the scroll so the chosen row stays at the bottom. It stops early if listRanking
    /// becomes null.
    /// </summary>
    public virtual IEnumerator ExtractRanking()
    {
        if (this.gi.listRanking == null)
        {
            UnityEngine.Debug.Log("ExtractRanking null");
        }
        else
        {
            // The honor arrays must be built before any row is drawn, because DrawHonor indexes
            // subNum for every revealed row.
            this.SetupLocalHonorIconList(this.gi.listRanking.Length);
            int num = 0;
            // With userRank at 0 the else branch below runs on every step, so num follows the
            // reveal count.
            this.userRank = 0;
            this.scrollTotal_Length = 0;
            while (this.gi.listRanking != null && this.scrollTotal_Length < this.gi.listRanking.Length)
            {
                this.scrollTotal_Length++;
                if (this.userRank != 0)
                {
                    // When userRank is nonzero, num keeps following only while the newest row is
                    // fewer than 4.2 rows past userRank. Example: with userRank 3, num follows up
                    // to row 7, then stays at 7.
                    if (this.scrollTotal_Length - this.userRank < (float)this.scrollView_Length * 0.6f)
                    {
                        num = this.scrollTotal_Length;
                    }
                }
                else
                {
                    num = this.scrollTotal_Length;
                }
                if (this.scrollTotal_Length > this.scrollView_Length)
                {
                    // Puts row num at the bottom of the seven visible rows. Example: nine rows
                    // revealed with num 9 gives y = 2 row heights, which shows rows 2 to 8.
                    this.scrollPosition.y = this.rcBackSlot.height * (float)(num - this.scrollView_Length);
                }
                // Restarts the highlight flash in DrawCursor for the row just revealed.
                this.eventTime = Time.time;
                yield return new WaitForSeconds(0.1f);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Skips all drag and scroll handling while isKeyBlock is set.
    /// </summary>
    public virtual void Update()
    {
        if (this.isKeyBlock)
        {
            return;
        }
        this.UpdateSlide();
    }

    /// <summary>
    /// Handles a press on the renewal button. Nothing happens while isKeyBlock is set or game_info
    /// reports input unavailable.
    /// </summary>
    public virtual void UpdateButton()
    {
        if (this.isKeyBlock || !this.gi.isInputAvail)
        {
            return;
        }
        Vector3 mousePos = (Vector3)this.gi.GetMousePos();
        if (Input.GetMouseButtonDown(0) && this.rcRenewal.Contains(mousePos))
        {
            this.activeBt = ACTIVE_RENEWAL;
            this.effectBt = ACTIVE_RENEWAL;
            this.effectStartTime = Time.time;
            this.sfx.Play(play_sound.SFX_BUTTON_02);
            // Rolls a new index, so DrawRenewalView shows another entry's place text after the
            // press.
            this.charPlace = UnityEngine.Random.Range(0, 9);
        }
    }

    /// <summary>
    /// Runs the scroll state machine: press, drag, release, then inertia (isScrollMoveSlide), then
    /// snap to a row (isScrollhalfSlide). Input.mousePosition.y grows upward, so dragging up raises
    /// scrollPosition.y and moves the content up.
    /// </summary>
    public virtual void UpdateSlide()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Records where the press began, so the next block can measure how far the pointer has
            // moved.
            this.DownPosX = Input.mousePosition.y;
            this.isScrollClickButton = true;
        }
        else if (Input.GetMouseButton(0))
        {
            // A drag starts once the pointer has moved more than 10 pixels vertically while inside
            // the scroll view. The rightmost 50 pixels of the view are excluded.
            if (!this.isScrollDragFlag && (this.DownPosX - 10f > Input.mousePosition.y || this.DownPosX + 10 < Input.mousePosition.y) && this.gi.GetMousePos().x >= this.cursorPosition.x && this.gi.GetMousePos().x < this.cursorPosition.x + this.cursorPosition.width - 50 && this.gi.GetMousePos().y > this.cursorPosition.y && this.gi.GetMousePos().y <= this.cursorPosition.y + this.cursorPosition.height)
            {
                // A list that fits in the view never scrolls; returning here also skips the
                // inertia and snap steps for this frame.
                if (this.scrollTotal_Length <= this.scrollView_Length)
                {
                    return;
                }
                this.isScrollDragFlag = true;
                // Re-anchors on the current pointer and scroll position, so the 10-pixel threshold
                // does not make the list jump.
                this.DownPosX = Input.mousePosition.y;
                this.DownScrollPosX = this.scrollPosition.y;
                this.scrollStartTime = Time.time;
            }
        }
        else if (Input.GetMouseButtonUp(0) && this.isScrollDragFlag)
        {
            // Release ends the drag and hands over to inertia. halfStartTime is also set here, so
            // the later snap is timed from release.
            this.isScrollDragFlag = false;
            this.isScrollClickButton = false;
            this.isScrollMoveSlide = true;
            this.isScrollhalfSlide = false;
            this.cursorStartTime = Time.time;
            this.halfStartTime = Time.time;
        }

        if (this.isScrollDragFlag)
        {
            this.isScrollhalfSlide = false;
            this.isScrollClickButton = false;
            // New position equals the starting scroll plus pointer travel since the drag started.
            this.MoveScrollX = this.DownScrollPosX + (Input.mousePosition.y - this.DownPosX);
            float num = this.scrollView_Length - 1;
            float num2 = 0f;
            // Clamps into bands. Example with row height 50, 10 rows and 7 visible: below -300 is
            // clamped to -300, -300 to 0 and 150 to 450 are kept as overscroll, and above 450 is
            // clamped to 450. Only 0 to 150, the normal range, sets isScrollOutLine.
            if (this.MoveScrollX < -(this.rcBackSlot.height * num))
            {
                this.MoveScrollX = -(this.rcBackSlot.height * num);
                this.isScrollOutLine = false;
            }
            else if (-(this.rcBackSlot.height * num) <= this.MoveScrollX && this.MoveScrollX < 0f)
            {
                this.MoveScrollX = this.MoveScrollX;
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX > this.rcBackSlot.height * (scrollTotal_Length - 1))
            {
                this.MoveScrollX = this.rcBackSlot.height * (scrollTotal_Length - 1);
                this.isScrollOutLine = false;
            }
            else if (this.MoveScrollX <= this.rcBackSlot.height * (scrollTotal_Length - 1) && this.MoveScrollX > (scrollTotal_Length - scrollView_Length) * this.rcBackSlot.height)
            {
                this.MoveScrollX = this.MoveScrollX;
                this.isScrollOutLine = false;
            }
            else
            {
                this.isScrollOutLine = true;
            }
            this.scrollPosition = new Vector2(this.scrollPosition.x, this.MoveScrollX);
            this.scrollStartTime_1 = Time.time;
            // Drag duration, used as the divisor for the inertia speed after release.
            this.moveTime = this.scrollStartTime_1 - this.scrollStartTime;
        }
        if (this.isScrollMoveSlide)
        {
            // If the drag ended where it started, this returns at once and skips both inertia and
            // snapping for this frame.
            if (this.MoveScrollX == this.DownScrollPosX)
            {
                return;
            }
            // In the normal range the inertia uses the distance dragged; in overscroll it uses the
            // absolute position.
            if (this.isScrollOutLine)
            {
                this.moveRangeX = this.MoveScrollX - this.DownScrollPosX;
            }
            else
            {
                this.moveRangeX = this.MoveScrollX;
            }
            // Limits the drag duration to below one second, so slow drags still get some inertia.
            if (this.moveTime > 1f)
            {
                this.moveTime = 0.9f;
            }
            // Normal range: step = distance / (duration * 100), so a 60-pixel drag in 0.3 s starts
            // at 2 pixels per frame. Overscroll: the step starts at the full position.
            float num3 = this.moveRangeX / (((!this.isScrollOutLine) ? 1f : this.moveTime) * ((!this.isScrollOutLine) ? 1f : 100f));
            // Past the bottom limit the position is pulled back to the limit first. In overscroll
            // the step is reduced by that limit.
            if (this.scrollPosition.y > this.rcBackSlot.height * (this.scrollTotal_Length - scrollView_Length))
            {
                this.scrollPosition.y = this.rcBackSlot.height * (this.scrollTotal_Length - scrollView_Length);
                if (!this.isScrollOutLine)
                {
                    num3 -= this.scrollPosition.y;
                }
                // The step decays linearly to 0 over 0.5 s from release; when it reaches 0 the
                // inertia ends and snapping begins.
                float num2 = Mathf.Lerp(num3, 0f, (Time.time - this.cursorStartTime) * 2f);
                this.scrollPosition.y = this.scrollPosition.y + num2;
                if (num2 == 0f)
                {
                    this.cursorStartTime = -1f;
                    this.isScrollMoveSlide = false;
                    this.isScrollhalfSlide = true;
                }
            }
            else
            {
                float num2 = Mathf.Lerp(num3, 0f, (Time.time - this.cursorStartTime) * 2f);
                this.scrollPosition.y = this.scrollPosition.y + num2;
                if (num2 == 0f)
                {
                    this.cursorStartTime = -1f;
                    this.isScrollMoveSlide = false;
                    this.isScrollhalfSlide = true;
                }
            }
        }
        if (this.isScrollhalfSlide)
        {
            // Snaps to the nearest row boundary using the remainder of the position within a row.
            // Example: row height 50 and y 130 give remainder 30, which is at least 25, so y moves
            // toward 150. A negative y gives a negative remainder and takes the second branch,
            // which moves it toward the boundary above.
            float num4 = this.scrollPosition.y % this.rcBackSlot.height;
            if (num4 >= this.rcBackSlot.height / 2f)
            {
                // Each frame adds a growing share of the gap that is left; the Lerp factor reaches
                // 1 about 3.3 s after halfStartTime, and then the gap closes exactly and the flag
                // clears.
                float num5 = Mathf.Lerp(0f, this.rcBackSlot.height - num4, (Time.time - this.halfStartTime) * 0.3f);
                this.scrollPosition.y = this.scrollPosition.y + num5;
                if (num5 == this.rcBackSlot.height - num4)
                {
                    this.halfStartTime = -1f;
                    this.isScrollhalfSlide = false;
                }
            }
            else if (num4 < this.rcBackSlot.height / 2f)
            {
                float num7 = Mathf.Lerp(0f, num4, (Time.time - this.halfStartTime) * 0.3f);
                this.scrollPosition.y = this.scrollPosition.y - num7;
                if (num7 == num4)
                {
                    this.halfStartTime = -1f;
                    this.isScrollhalfSlide = false;
                }
            }
        }
    }

    /// <summary>
    /// Starts the slide-in from the right screen edge, scrolled to the top, with every effect timer
    /// reset.
    /// </summary>
    public virtual void ShowRankListLocal()
    {
        this.startTime = Time.time;
        this.isSlideIn = true;
        this.isSlideOut = false;
        this.isShow = true;
        this.effectStartTime = 0;
        this.cursorStartTime = 0;
        this.scrollStartTime = 0;
        this.slideX = this.gi.width;
        this.scrollPosition.y = 0;
    }

    /// <summary>
    /// Starts the slide-out from the resting position; DrawGUI clears isShow once it reaches the
    /// right edge.
    /// </summary>
    public virtual void HideRankListWorld()
    {
        this.startTime = Time.time;
        this.isSlideOut = true;
        this.slideX = (int)this.rcBG.x;
    }

    /// <summary>
    /// Runs on each GUI pass. It first moves slideX, then draws the renewal area, the list and the
    /// two button bursts. Only the scroll view is shifted by slideX. The bursts are drawn last so
    /// they appear on top.
    /// </summary>
    public virtual void DrawGUI()
    {
        if (this.isSlideIn)
        {

            // Eases from the current slideX toward rest: each frame covers a growing share of what
            // remains, and the Lerp factor reaches 1 after 0.5 s. Truncating to int lets the
            // comparison below match exactly.
            this.slideX = (int)Mathf.Lerp(this.slideX, this.rcBG.x, (Time.time - this.startTime) * 2f);
            if (this.slideX == UnityBuiltins.parseInt(this.rcBG.x))
            {
                this.isSlideIn = false;
            }
        }
        else if (this.isSlideOut)
        {
            // The same easing toward the right edge at a faster rate, finishing within 1/3 s.
            this.slideX = (int)Mathf.Lerp(this.slideX, this.gi.width, (Time.time - this.startTime) * 3f);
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
        this.DrawRenewalView();
        this.DrawScrollView(this.slideX + this.rcBackSlot.x, this.rcBackSlot.y, this.rcBackSlot.width, this.rcBackSlot.height * this.scrollView_Length);
        this.DrawRivalEffect();
        this.DrawRenewalEffect();
    }

    /// <summary>
    /// Draws the renewal button, using texture 1 while a renewal press is active and texture 0
    /// otherwise, plus a label with the place text of listRanking[charPlace].
    /// </summary>
    public virtual void DrawRenewalView()
    {
        float num = (this.activeBt != ACTIVE_RENEWAL) ? 0f : 1f;
        GUI.DrawTexture(new Rect(this.rcRenewal.x, this.rcRenewal.y, this.rcRenewal.width, this.rcRenewal.height), this.btRenewal[(int)num]);
        GUI.Label(new Rect(this.rcBG.x + this.gi.width * 0.15f, this.gi.height * 0.29f, this.gi.width * 0.7f, this.gi.height * 0.1f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your Local Name Is [", this.gi.listRanking[this.charPlace].place), "]"), this.nameLSt);
    }

    /// <summary>
    /// Draws one row at vertical offset height inside the scroll content: rank, flag, honors, home
    /// runs, name, win/loss, DP, rival button image and separator line.
    /// </summary>
    public virtual void DrawRankView(float height, float idx)
    {
        // Ranks above 1000 are drawn in the smaller nameSSt style instead of numSt.
        GUI.Label(new Rect(this.rcBG.x + this.gi.width * (0f), this.gi.height * 0.01f + height, this.gi.width * 0.06f, this.gi.height * 0.05f), RuntimeServices.op_Addition(string.Empty, this.gi.listRanking[(int)idx].ranking), (this.gi.listRanking[(int)idx].ranking > 1000) ? this.nameSSt : this.numSt);
        GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.06f, this.gi.height * 0.008f + height, this.rcHonor.width, this.rcHonor.height), this.gi.GetNationFlagIcon(this.gi.listRanking[(int)idx].nation));
        this.DrawHonor(height, (int)idx);
        GUI.Label(new Rect(this.rcBG.x + this.gi.width * 0.23f, (float)this.gi.height * (0f) + height, this.gi.width * 0.15f, this.gi.height * 0.04f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("[", this.gi.listRanking[(int)idx].homerun), "]"), this.homerunSt);
        GUI.Label(new Rect(this.rcBG.x + this.gi.width * 0.228f, this.gi.height * 0.03f + height, this.gi.width * 0.252f, this.gi.height * 0.045f), RuntimeServices.op_Addition(string.Empty, this.gi.listRanking[(int)idx].name), this.nameSt);
        // homerunSt and nameSt are shared, so each colour change here is undone right after its
        // label; otherwise the next row's labels would inherit it.
        this.homerunSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        GUI.Label(new Rect(this.rcBG.x + this.gi.width * 0.46f, this.gi.height * 0.01f + height, this.gi.width * 0.1f, this.gi.height * 0.05f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, this.gi.listRanking[(int)idx].win), "/"), this.gi.listRanking[(int)idx].lose), this.homerunSt);
        this.homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
        this.nameSt.normal.textColor = new Color(0.654f, 0.184f, 0f);
        GUI.Label(new Rect(this.rcBG.x + this.gi.width * 0.53f, this.gi.height * 0.012f + height, this.gi.width * 0.2f, this.gi.height * 0.05f), RuntimeServices.op_Addition("DP", this.gi.listRanking[(int)idx].dp), this.nameSt);
        this.nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        // Only the rival image is drawn here; the click is detected by the button DrawScrollView
        // places in the same spot first.
        GUI.DrawTexture(new Rect(this.rcRival.x, this.gi.height * 0.008f + height, this.rcRival.width, this.rcRival.height), this.btRival[0]);
        GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.01f, this.gi.height * 0.071f + height, this.rcBackSlot.width, this.rcScrollLine.height), this.btScrollLine);
    }

    /// <summary>
    /// Fills three honor slots for entry idx: the first up to three packed honors, then the empty
    /// honor background. Texture index = value - 1 + slot * 3; value 2 in slot 1 picks btHonor[4].
    /// </summary>
    public virtual void DrawHonor(float height, int idx)
    {
        // The item count for this entry comes from consecutive subNum offsets; more than three
        // items still shows only the first three.
        if (this.subNum[idx + 1] - this.subNum[idx] > 2)
        {
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 0f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonor[this.num3[this.subNum[idx]] - 1 + this.listNum[this.subNum[idx]] * 3]);
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 1f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonor[this.num3[this.subNum[idx] + 1] - 1 + this.listNum[this.subNum[idx] + 1] * 3]);
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 2f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonor[this.num3[this.subNum[idx] + 2] - 1 + this.listNum[this.subNum[idx] + 2] * 3]);
        }
        else if (this.subNum[idx + 1] - this.subNum[idx] == 2)
        {
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 0f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonor[this.num3[this.subNum[idx]] - 1 + this.listNum[this.subNum[idx]] * 3]);
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 1f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonor[this.num3[this.subNum[idx] + 1] - 1 + this.listNum[this.subNum[idx] + 1] * 3]);
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 2f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonorBg);
        }
        else if (this.subNum[idx + 1] - this.subNum[idx] == 1)
        {
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 0f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonor[this.num3[this.subNum[idx]] - 1 + this.listNum[this.subNum[idx]] * 3]);
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 1f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonorBg);
            GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * 2f, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonorBg);
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                GUI.DrawTexture(new Rect(this.rcBG.x + this.gi.width * 0.105f + (this.rcHonor.width + this.gi.width * 0.001f) * (float)i, this.gi.height * 0.006f + height, this.rcHonor.width, this.rcHonor.height), this.btHonorBg);
            }
        }
    }

    /// <summary>
    /// Stores the view rect for UpdateSlide, sets up a content rect that accepts the current scroll
    /// position, then draws only rows near the viewport. Each row has a button that selects a
    /// rival.
    /// </summary>
    public virtual void DrawScrollView(float x, float y, float w, float h)
    {
        bool flag = true;
        this.cursorPosition = new Rect(x, y, w, h);
        // When scrolled above the top, the content rect starts at that negative y so the scroll
        // view keeps the overscroll.
        float top = (this.scrollPosition.y >= 0f) ? 0f : this.scrollPosition.y;
        // Past the bottom limit the content is made taller by the overshoot. Example: row height
        // 50, 10 rows, 7 visible, y = 200: limit 150, height = 50 + 500 = 550.
        float height = (this.scrollPosition.y > this.rcBackSlot.height * (float)(this.scrollTotal_Length - this.scrollView_Length)) ? (this.scrollPosition.y - this.rcBackSlot.height * (float)(this.scrollTotal_Length - this.scrollView_Length) + this.rcBackSlot.height * (float)this.scrollTotal_Length) : (this.rcBackSlot.height * (float)this.scrollTotal_Length);
        // The scroll view may adjust the position it returns, which becomes the new
        // scrollPosition.
        this.scrollPosition = GUI.BeginScrollView(this.cursorPosition, this.scrollPosition, new Rect(0f, top, this.rcBackSlot.width, height));
        this.DrawCursor();
        for (int i = 0; i < this.scrollTotal_Length; i++)
        {
            // Culls rows: row i is drawn when its top lies from one row above the viewport down to
            // the viewport's bottom edge. With y = 100 and row height 50, rows 2 to 9 pass.
            if (this.scrollPosition.y - this.rcBackSlot.height * (float)i >= -this.rcBackSlot.height * (float)this.scrollView_Length && this.scrollPosition.y - this.rcBackSlot.height * (float)i < this.rcBackSlot.height * 1f)
            {
                // flag is always true, so this is just the click result. The button is drawn
                // before DrawRankView, so the row's rival texture is painted over it.
                bool flag2 = GUI.Button(new Rect(this.rcRival.x, this.gi.height * 0.008f + this.rcBackSlot.height * (float)i, this.rcRival.width, this.rcRival.height), string.Empty) == flag;
                if (flag2)
                {
                    this.rivalNum = i;
                    this.activeBt = ACTIVE_RIVAL;
                    this.effectBt = ACTIVE_RIVAL;
                    this.effectStartTime = Time.time;
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition(" rivalNum = ", this.rivalNum));
                }
                this.DrawRankView(this.rcBackSlot.height * (float)i, (float)i);
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Plays the rival burst for 1/8 s: the pressed texture grows from 1 to 3 times its size around
    /// its centre while fading to clear. GUI alpha goes back to 1 afterwards.
    /// </summary>
    public virtual void DrawRivalEffect()
    {
        if (this.effectBt == ACTIVE_RIVAL)
        {
            float num = Mathf.Lerp(1f, 3f, (Time.time - this.effectStartTime) * 8f);
            float num2 = Mathf.Lerp(1f, 0f, (Time.time - this.effectStartTime) * 8f);
            Color color = GUI.color;
            color.a = num2;
            GUI.color = color;
            // Drawn outside the scroll view, so the row's content position is turned into screen
            // space by subtracting scrollPosition.y. Example: scale 2 on a 40-wide image shifts x
            // left by 20 and widens it to 80.
            GUI.DrawTexture(new Rect(this.rcRival.x - (this.rcRival.width * num - this.rcRival.width) / 2f, this.rcRival.y - (this.rcRival.height * num - this.rcRival.height) / 2f - this.scrollPosition.y + this.rcBackSlot.height * this.rivalNum, this.rcRival.width * num, this.rcRival.height * num), this.btRival[1]);
            float num3 = 1f;
            Color color2 = GUI.color;
            color2.a = num3;
            GUI.color = color2;
            // Lerp clamps its factor at 1, so the scale reaches exactly 3 and the burst ends.
            if (num == 3f)
            {
                this.effectStartTime = -1f;
                this.effectBt = ACTIVE_NONE;
            }
        }
    }

    /// <summary>
    /// The same 1/8 s burst over the renewal button, using the pressed texture up to double size
    /// and the selected texture after that.
    /// </summary>
    public virtual void DrawRenewalEffect()
    {
        if (this.effectBt == ACTIVE_RENEWAL)
        {
            float num = Mathf.Lerp(1f, 3f, (Time.time - this.effectStartTime) * 8f);
            float num2 = Mathf.Lerp(1f, 0f, (Time.time - this.effectStartTime) * 8f);
            Color color = GUI.color;
            color.a = num2;
            GUI.color = color;
            GUI.DrawTexture(new Rect(this.rcRenewal.x - (this.rcRenewal.width * num - this.rcRenewal.width) / 2f, this.rcRenewal.y - (this.rcRenewal.height * num - this.rcRenewal.height) / 2f, this.rcRenewal.width * num, this.rcRenewal.height * num), this.btRenewal[(num <= 2f) ? 2 : 1]);
            float num3 = 1f;
            Color color2 = GUI.color;
            color2.a = num3;
            GUI.color = color2;
            if (num == 3f)
            {
                this.effectStartTime = -1f;
                this.effectBt = ACTIVE_NONE;
                // Clearing activeBt here returns the renewal button to its normal texture once the
                // burst ends.
                this.activeBt = ACTIVE_NONE;
            }
        }
    }

    /// <summary>
    /// Flashes a white highlight on the newest revealed row, drawn inside the scroll view, so it
    /// uses content coordinates. eventTime is reset on each reveal.
    /// </summary>
    public virtual void DrawCursor()
    {
        // Alpha rises from 0.1 to 1 in about 0.06 s, then falls back to 0 by 0.125 s.
        float num = Mathf.Lerp(0.1f, 2f, (Time.time - this.eventTime) * 8f);
        if (num < 1f)
        {
            float num2 = num;
            Color color = GUI.color;
            color.a = num2;
            GUI.color = color;
        }
        else
        {
            float num3 = 2f - num;
            Color color5 = GUI.color;
            color5.a = num3;
            GUI.color = color5;
        }
        // The highlight shows only while fewer than seven rows are revealed and the list is not
        // fully revealed yet.
        if (this.scrollTotal_Length < this.scrollView_Length && this.scrollTotal_Length != this.gi.listRanking.Length)
        {
            GUI.DrawTexture(new Rect(this.rcEvent.x, this.rcEvent.y + this.rcBackSlot.height * (this.scrollTotal_Length - 1), this.rcEvent.width, this.rcEvent.height), this.btEvent);
        }
        // Restores full alpha so later GUI drawing is not faded.
        float num4 = 1f;
        Color color9 = GUI.color;
        color9.a = num4;
        GUI.color = color9;
        if (num == 0f)
        {
            this.eventTime = -1f;
        }
    }

    public virtual void Main()
    {
    }
}
