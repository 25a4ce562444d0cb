/*
 * Runs a horizontally scrolling strip of character face slots in Unity's immediate-mode GUI, with
 * drag scrolling, a coasting glide after release, snapping to slot edges, and tap-to-select.
 * LoadRes must finish first, since it loads every texture and the face bundle the other methods
 * draw. ShowFaceSlider then supplies the slots, lays out the rects and sets the first scroll
 * offset. Each frame UpdateSub turns mouse input into changes to scrollPosition, while DrawGUI
 * (through DrawScrollFace) draws the strip and writes scrollPosition back from
 * GUI.BeginScrollView. The drag hit test uses cursorPosition, which only a prior draw sets, and a
 * selection sends "OnFaceSelected" to this GameObject.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class shop_side_scroll_char : MonoBehaviour
{
    private game_info gi;

    private play_sound sfx;

    private assetbundle_manager abm;

    private AssetBundle abObj;

    private shop_controller con;

    public GameObject slotMasterObj;

    public GameObject slotEmptyObj;

    private CharInfo[] slots;

    private int SLOT_WIDTH = 40;

    private float ROTATER_CENTER = 480;

    private float ROTATER_SPEED = 0.6f;

    private Texture2D btBg;

    private Texture2D btBackSlot;

    private Texture2D[] btFront;

    private Texture2D noneFace;

    private Texture2D btLeft;

    private Texture2D btRight;

    private Texture2D btRock;

    private Rect rcBackSlot;

    private Rect rcFront;

    private Rect rcLeft;

    private Rect rcRight;

    private Rect rcRock;

    private float effectStartTime;

    private float cursorStartTime;

    private float scrollStartTime;

    private float scrollStartTime_1;

    private float halfStartTime;

    private float moveStartTime;

    private float selectStartTime;

    /// <summary>
    /// activeBt and effectBt take these values; effectBt stays ACTIVE_FRONT only while the
    /// selection burst animates.
    /// </summary>
    public static int ACTIVE_NONE = -1;

    public static int ACTIVE_LEFT = 0;

    public static int ACTIVE_RIGHT = 1;

    public static int ACTIVE_FRONT = 2;

    private int activeBt = ACTIVE_NONE;

    private int effectBt = ACTIVE_NONE;

    /// <summary>
    /// Scale for the GUI textures, from GetResourcesScale; the lock mark uses sc2 from GetScale
    /// instead.
    /// </summary>
    private float scale;

    private float sc2;

    private float startTime;

    private bool isShow;

    private bool isSlideIn;

    private bool isSlideOut;

    private int slideX;

    private bool isKeyBlock;

    private Texture2D[] faces;

    private Vector2 scrollPosition = Vector2.zero;

    /// <summary>
    /// Viewport rect from the last DrawScrollFace call, in the same space as gi.GetMousePos, used
    /// as the drag hit area.
    /// </summary>
    private Rect cursorPosition;

    private Vector2 btEvent = Vector2.zero;

    private Vector2 ScrollPos = Vector2.zero;

    private float DownPosX;

    private float DownScrollPosX;

    private float moveRangeX;

    private float moveTime;

    private float MoveScrollX;

    private bool isScrollDragFlag;

    /// <summary>
    /// Stays true unless the pointer has moved 10 px or more during a drag, so a GUI.Button press
    /// only counts as a tap.
    /// </summary>
    private bool isScrollClickButton;

    private bool isScrollMoveSlide;

    private bool isScrollhalfSlide;

    private bool isScrollSelectCharSlide;

    /// <summary>
    /// Despite the name, set true only when the dragged offset lies within 0 to width*(total-view),
    /// the normal scroll range.
    /// </summary>
    private bool isScrollOutLine;

    /// <summary>
    /// Slot count and visible slot count; ShowFaceSlider replaces these defaults.
    /// </summary>
    private int scrollTotal_Length = 5;

    private int scrollView_Length = 3;

    private GUIStyle st;

    private GUISkin scrollSkin;

    private bool isBuyCharacter;

    private float cursorLength;

    private int selected;

    public Vector2 ap;

    /// <summary>
    /// Coroutine that must complete before any show or draw call; it yields until the manager has
    /// loaded faces.ab.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadRes(AssetBundle abShop)
    {
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
        scale = gi.GetResourcesScale();
        sc2 = gi.GetScale();
        con = (shop_controller)GetComponent(typeof(shop_controller));
        scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
        btBackSlot = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot", typeof(Texture2D));
        btFront = new Texture2D[3];
        btFront[0] = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
        btFront[1] = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
        btFront[2] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
        btLeft = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Left_no", typeof(Texture2D));
        btRight = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Right_no", typeof(Texture2D));
        btRock = (Texture2D)abShop.Load("Mark_UnlockEquip", typeof(Texture2D));
        var path = $"{gi.GetAssetBundlePath()}faces.ab";
        yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
        abObj = abm.GetAssetObj(path);
        faces = new Texture2D[gi.originChars.Length];
        for (int i = 0; i < faces.Length; i = i + 1)
        {
            // Face textures are looked up by character name plus "_s", and the array follows
            // gi.originChars order so originCharIdx can index it.
            faces[i] = (Texture2D)abObj.Load(gi.originChars[i].charName + "_s", typeof(Texture2D));
            Debug.Log("gi.originChars[i].charName=" + gi.originChars[i].charName + "_s" + ", loaded texture :" + faces[i]);
        }
        noneFace = (Texture2D)abObj.Load("None_s", typeof(Texture2D));
        st = new GUIStyle();
        st.border = new RectOffset(0, 0, 0, 0);
        st.margin = new RectOffset(0, 0, 0, 0);
        st.padding = new RectOffset(0, 0, 0, 0);
        st.fixedWidth = 0;
        st.fixedHeight = 0;
        st.normal.background = (Texture2D)faces[0];
    }

    public virtual void ReleaseRes()
    {
        // Unloads the bundle through the manager that loaded it; after this, LoadRes must run
        // again before faces.ab can be used.
        abm.UnloadAsset(abObj);
        abm = null;
        abObj = null;
    }

    public virtual void CreateCustomSlots(int[] originSlotIdxArr)
    {
        // Each slot holds a clone of the origin character at the given index, so changes to a slot
        // leave gi.originChars alone.
        slots = new CharInfo[originSlotIdxArr.Length];
        for (int i = 0; i < originSlotIdxArr.Length; i = i + 1)
            slots[i] = gi.originChars[originSlotIdxArr[i]].Clone();
    }

    public virtual CharInfo GetCustomSlot(object idx)
    {
        // The index arrives boxed and is unboxed to an int before indexing.
        return slots[RuntimeServices.UnboxInt32(idx)];
    }

    public virtual void ShowFaceSlider(int sx, int sy, int viewCount, CharInfo[] cis, int slotIdx)
    {
        slots = cis;
        selected = slotIdx;
        scrollTotal_Length = slots.Length;
        scrollView_Length = viewCount;
        // A gap three arrow-widths wide separates each arrow from the slot row.
        cursorLength = btLeft.width * scale * 3;
        // The left arrow sits at sx and is centred vertically on the slot height; the right arrow
        // sits after viewCount slots plus the gap.
        rcLeft = new Rect(sx, sy + btBackSlot.height * scale / 2 - btLeft.height * scale / 2, btLeft.width * scale, btLeft.height * scale);
        rcRight = new Rect(sx + btBackSlot.width * scale * viewCount + cursorLength, rcLeft.y, btRight.width * scale, btRight.height * scale);
        rcBackSlot = new Rect(sx + cursorLength, (float)sy, btBackSlot.width * scale, btBackSlot.height * scale);
        rcFront = new Rect(sx + cursorLength, (float)sy, btFront[0].width * scale, btFront[0].height * scale);
        rcRock = new Rect(sx + cursorLength, (float)sy, btRock.width * sc2, btRock.height * sc2);
        // With the last slot selected the offset puts it at the right edge of a three-wide view;
        // otherwise the selected slot is centred, e.g. width 80, view 3, selected 5 gives
        // 80*(5-1)=320, showing slots 4 to 6.
        if (scrollTotal_Length == selected + 1)
            scrollPosition.x = rcBackSlot.width * (selected - 2);
        else scrollPosition.x = rcBackSlot.width * (selected - ((scrollView_Length % 2 <= 0) ? (scrollView_Length / 2 - 1) : scrollView_Length / 2));
        isShow = true;
    }

    public virtual void HideFaceSlider()
    {
        isShow = false;
        // Clearing slots also stops UpdateSub, whose guard returns on null slots.
        slots = null;
    }

    public virtual void ShowShopSideCharMenu()
    {
        startTime = Time.time;
        isSlideIn = true;
        isSlideOut = false;
        isShow = true;
        activeBt = ACTIVE_NONE;
        effectBt = ACTIVE_NONE;
        effectStartTime = 0;
        cursorStartTime = 0;
        scrollStartTime = 0;
        // The menu starts just off the right edge; DrawGUI eases slideX toward rcLeft.x.
        slideX = gi.width;
    }

    public virtual void HideShopSideCharMenu()
    {
        startTime = Time.time;
        isSlideOut = true;
        // Slide-out starts from the resting x; DrawGUI clears isShow once slideX reaches gi.width.
        slideX = (int)rcLeft.x;
    }

    public virtual int GetSelectedSlot()
    {
        return selected;
    }

    public virtual void UpdateSub()
    {
        // No input is handled while hidden, with no slots, or while isKeyBlock is set.
        if (!isShow || RuntimeServices.EqualityOperator(slots, null) || slots.Length < 1 || isKeyBlock) return;
        UpdateSlide();
    }

    public virtual void UpdateSlide()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DownPosX = gi.GetMousePos().x;
            isScrollClickButton = true;
        }
        else if (Input.GetMouseButton(0))
        {
            // A drag starts only after the pointer has moved more than 10 px from the press,
            // inside the viewport, and only when there are more slots than fit in view.
            if (!isScrollDragFlag)
                if (DownPosX - 10 > Input.mousePosition.x || DownPosX + 10 < Input.mousePosition.x)
                    if (gi.GetMousePos().x >= cursorPosition.x)
                        if (gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
                            if (gi.GetMousePos().y >= cursorPosition.y)
                                if (gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
                                {
                                    if (scrollTotal_Length <= scrollView_Length) return;
                                    isScrollDragFlag = true;
                                    DownPosX = gi.GetMousePos().x;
                                    DownScrollPosX = scrollPosition.x;
                                    scrollStartTime = Time.time;
                                }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (isScrollDragFlag)
            {
                isScrollDragFlag = false;
                isScrollClickButton = false;
                isScrollMoveSlide = true;
                isScrollhalfSlide = false;
                cursorStartTime = Time.time;
                halfStartTime = Time.time;
            }
        }

        float a;
        if (isScrollDragFlag)
        {
            isScrollhalfSlide = false;
            isScrollClickButton = false;
            // Dragging right lowers the offset, so content follows the finger.
            MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
            if (gi.GetMousePos().x - DownPosX > -10)
                if (gi.GetMousePos().x - DownPosX < 10)
                    isScrollClickButton = true;
            // The limits allow overscroll of up to view-1 slots before 0 and up to the last slot's
            // start on the right.
            a = scrollView_Length - 1;
            if (MoveScrollX < -(rcBackSlot.width * a))
            {
                MoveScrollX = -(rcBackSlot.width * a);
                isScrollOutLine = false;
            }
            else if (MoveScrollX >= -(rcBackSlot.width * a) && MoveScrollX < 0)
            {
                isScrollOutLine = false;
            }
            else if (MoveScrollX > rcBackSlot.width * (scrollTotal_Length - 1))
            {
                MoveScrollX = rcBackSlot.width * (scrollTotal_Length - 1);
                isScrollOutLine = false;
            }
            else if (MoveScrollX <= rcBackSlot.width * (scrollTotal_Length - 1)
                    && MoveScrollX > (scrollTotal_Length - scrollView_Length) * rcBackSlot.width)
            {
                isScrollOutLine = false;
            }
            else isScrollOutLine = true;
            scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
            moveStartTime = Time.time;
            moveTime = moveStartTime - scrollStartTime;
        }

        if (isScrollMoveSlide)
        {
            if (MoveScrollX == DownScrollPosX) return;
            // Inside the normal range the glide speed comes from the drag distance over its
            // duration, e.g. 60 px in 0.3 s gives 60/(0.3*100) = 2 px per frame; outside it the
            // raw offset is used.
            if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
            else moveRangeX = MoveScrollX;
            if (moveTime > 1) moveTime = 0.9f;
            float movePos = moveRangeX / ((isScrollOutLine ? moveTime : 1) * (isScrollOutLine ? 100 : 1));
            // Past the right limit the offset is pinned to the maximum before the decaying glide
            // is added.
            if (scrollPosition.x > rcBackSlot.width * (scrollTotal_Length - scrollView_Length))
            {
                scrollPosition.x = rcBackSlot.width * (scrollTotal_Length - scrollView_Length);
                if (!isScrollOutLine) movePos = movePos - scrollPosition.x;
                // Lerp's t is clamped to 1, so the per-frame step decays to zero within 0.5 s,
                // which ends the glide and hands over to snapping.
                float addX = Mathf.Lerp(movePos, 0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x += addX;
                if (addX == 0)
                {
                    cursorStartTime = -1;
                    isScrollMoveSlide = false;
                    isScrollhalfSlide = true;
                }
            }
            else
            {
                float addX = Mathf.Lerp(movePos, 0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x += addX;
                if (addX == 0)
                {
                    cursorStartTime = -1;
                    isScrollMoveSlide = false;
                    isScrollhalfSlide = true;
                }
            }
        }

        float popX, decX, incX;
        if (isScrollhalfSlide)
        {
            // Snaps to the nearest slot edge: width 80 at x=130 gives popX 50, so it moves on
            // toward 160; at x=100, popX 20 pulls back toward 80.
            popX = scrollPosition.x % rcBackSlot.width;
            if (popX >= rcBackSlot.width / 2)
            {
                incX = Mathf.Lerp(0, rcBackSlot.width - popX, (Time.time - halfStartTime) * 0.3f);
                scrollPosition.x += incX;
                if (incX == rcBackSlot.width - popX)
                {
                    halfStartTime = -1;
                    isScrollhalfSlide = false;
                }
            }
            else if (popX < rcBackSlot.width / 2)
            {
                // For a negative offset C# % gives a negative popX, so decX is negative and
                // subtracting it moves the strip back toward 0.
                decX = Mathf.Lerp(0, popX, (Time.time - halfStartTime) * 0.5f);
                scrollPosition.x -= decX;
                if (decX == popX)
                {
                    halfStartTime = -1;
                    isScrollhalfSlide = false;
                }
            }
        }
    }

    public virtual void DrawScrollFace(float x, float y, float w, float h)
    {
        cursorPosition = new Rect(x, y, w, h);
        // Widening the content rect by any overscroll, and starting it at a negative x, keeps
        // BeginScrollView from clamping the offset that UpdateSlide set.
        var injureX = (scrollPosition.x < 0) ? scrollPosition.x : 0;
        var injureWidth = (scrollPosition.x <= rcBackSlot.width * (scrollTotal_Length - scrollView_Length))
            ? (rcBackSlot.width * scrollTotal_Length) : ((scrollPosition.x - rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) + rcBackSlot.width * scrollTotal_Length);
        scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(injureX, 0, injureWidth, rcBackSlot.height));

        for (var j = 0; j < slots.Length; j = j + 1)
        {
            // Null or unnamed slots show noneFace and cannot be selected; others index faces by
            // originCharIdx.
            var tmp = (slots[j] != null && slots[j].charName != null) ? faces[(int)slots[j].originCharIdx] : noneFace;
            GUI.DrawTexture(new Rect(rcBackSlot.width * j, 0, rcBackSlot.width, rcBackSlot.height), tmp);
            if (GUI.Button(new Rect(rcBackSlot.width * j, 0, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none) == true)
                if (gi.isInputAvail && slots[j] != null && slots[j].charName != null && isScrollClickButton == true)
                {
                    if (j == selected)
                    {
                        // The scroll view is closed before the early return so GUI begin and end
                        // calls stay paired.
                        GUI.EndScrollView();
                        return;
                    }
                    // Stores the tapped slot's screen x so DrawGUI can centre the selection burst
                    // on it.
                    btEvent.x = rcBackSlot.width * j + cursorPosition.x - scrollPosition.x;
                    selected = j;
                    sfx.Play(play_sound.SFX_TICK_02);
                    SendMessage("OnFaceSelected", this);
                    effectBt = ACTIVE_FRONT;
                    activeBt = ACTIVE_FRONT;
                    selectStartTime = Time.time;
                }
            // Valid slots that cannot be bought get the lock mark centred on them.
            if (gi.IsValidSlot(slots[j]))
                if (!slots[j].goodsInfo.isBuyPossible)
                    GUI.DrawTexture(new Rect(rcBackSlot.width * j + (rcBackSlot.width - rcRock.width) / 2, (rcBackSlot.height - rcRock.height) / 2, rcRock.width, rcRock.height), btRock);
            // The static selection frame is drawn only while no burst plays.
            if (effectBt == ACTIVE_NONE)
                GUI.DrawTexture(new Rect(rcBackSlot.width * selected, 0, rcBackSlot.width, rcBackSlot.height), btFront[0]);
        }
        GUI.EndScrollView();
    }

    public virtual void DrawGUI(float ad)
    {
        if (!isShow) return;
        if (isSlideIn)
        {
            // Slide-in ends when the eased slideX equals the integer left-arrow x.
            slideX = (int)Mathf.Lerp(slideX, rcLeft.x, (Time.time - startTime) * 2);
            if (slideX == UnityBuiltins.parseInt(rcLeft.x))
                isSlideIn = false;
        }
        else if (isSlideOut)
        {
            slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);
            if (slideX == gi.width)
            {
                isSlideOut = false;
                isShow = false;
            }
        }
        else
            slideX = (int)rcLeft.x;

        GUI.skin = scrollSkin;

        var cx = 0;
        DrawScrollFace(ad + cx + ap.x + rcBackSlot.x, rcBackSlot.y + ap.y, rcBackSlot.width * scrollView_Length, rcBackSlot.height);
        // Arrows pulse: scale grows 1 to 3.9 over 1 s while alpha fades to 0 in 0.5 s; the cycle
        // restarts when scale reaches 3.9.
        var scaler = Mathf.Lerp(1, 3.9f, (Time.time - effectStartTime) * 1);
        var fader = Mathf.Lerp(1, 0f, (Time.time - effectStartTime) * 2);

        var maxWidth = (int)(rcBackSlot.width * (scrollTotal_Length - scrollView_Length));
        var scrollPosX = (int)scrollPosition.x;
        var col = GUI.color;
        col.a = fader;
        GUI.color = col;
        // The left arrow shows only when scrolled away from 0, the right only below the maximum
        // offset; both drift outward as scaler grows.
        if (scrollPosition.x != 0)
            GUI.DrawTexture(new Rect(ad + cx + ap.x + rcLeft.x + rcLeft.width * 2 - (rcLeft.width * (scaler * 2) - rcLeft.width) / 2, rcLeft.y + ap.y, rcLeft.width, rcLeft.height), btLeft);

        if (scrollPosX < maxWidth)
            GUI.DrawTexture(new Rect(ad + cx + ap.x + rcRight.x + (rcRight.width * (scaler * 2) - rcRight.width) / 2, rcRight.y + ap.y, rcRight.width, rcRight.height), btRight);
        // Alpha goes back to 1 so later GUI drawing is not faded.
        col = GUI.color;
        col.a = 1;
        GUI.color = col;

        if (scaler == 3.9f)
            effectStartTime = Time.time;

        if (effectBt == ACTIVE_FRONT)
        {
            // The burst doubles in size and fades out over 1/8 s, centred on the tapped slot;
            // reaching scale 2 ends it and brings back the static frame.
            var tmpScaler = Mathf.Lerp(1, 2, (Time.time - selectStartTime) * 8);
            var tmpFader = Mathf.Lerp(1, 0, (Time.time - selectStartTime) * 8);
            col = GUI.color;
            col.a = tmpFader;
            GUI.color = col;
            GUI.DrawTexture(new Rect(ad + btEvent.x - (rcFront.width * tmpScaler - rcFront.width) / 2, rcFront.y - (rcFront.height * tmpScaler - rcFront.height) / 2, rcFront.width * tmpScaler, rcFront.height * tmpScaler), btFront[2]);
            col = GUI.color;
            col.a = 1;
            GUI.color = col;

            if (tmpScaler == 2)
            {
                selectStartTime = -1;
                effectBt = ACTIVE_NONE;
            }
        }
    }
}
