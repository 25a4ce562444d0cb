/*
 * Shows a horizontally paged help overlay for the ranking screen, built with Unity's
 * immediate-mode GUI. ShowHelp must run first, because it fetches gi, the sound player and the
 * text styles; LoadRes reads gi before it assigns it. HelpSlide then loads the asset bundle
 * textures through LoadRes, sets up the slider and starts a slide-in that DrawGUI animates on each
 * GUI pass. Update handles the back button and finger drags only while no slide is running.
 * UpdateSlide writes scrollPosition, DrawScroll passes it to a scroll view that draws three pages
 * from TextLists by fixed indices, and OnClickedBack slides the panel out and messages sibling
 * components.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class rank_help : MonoBehaviour
{
    /// <summary>
    /// Found by name on the "GameInfo" object. It supplies screen size, scale, mouse position and
    /// the asset bundle path.
    /// </summary>
    private game_info gi;
    private play_sound sfx;
    private play_bgm bgm;
    private Texture2D btBG;
    private Texture2D btBG_top;
    private Texture2D btTitle;
    private Texture2D[] btBack;
    private Texture2D[] btBackTop;
    private Texture2D[] btBackMiddle;
    private Texture2D[] btBackBottom;
    private Texture2D[] btPage;
    private Rect rcBG;
    private Rect rcBG_top;
    private Rect rcTitle;
    private Rect rcBack;
    private Rect rcBackGround;
    private Rect rcBackTop;
    private Rect rcBackMiddle;
    private Rect rcBackBottom;
    private Rect rcPage_0;
    private Rect rcPage_1;
    private Rect rcPage_2;
    private Rect rcPage_3;
    private Rect rcPage_4;
    /// <summary>
    /// UI scale from gi, applied to every texture size computed in LoadRes.
    /// </summary>
    private float scale;
    private float startTime;
    private float effStartTime;
    private bool isShow;
    private bool isKeyBlock;
    private bool isSlideIn;
    private bool isSlideOut;
    /// <summary>
    /// Offsets that DrawGUI animates: slideX shifts the pages sideways and slideY shifts the top
    /// bar vertically during slide-in and slide-out.
    /// </summary>
    private int slideX;
    private int slideY;
    /// <summary>
    /// Button ids for activeBt and effectBt. ACTIVE_NONE (-1) means nothing is pressed or
    /// animating.
    /// </summary>
    public static int ACTIVE_HELP;
    public static int ACTIVE_NONE = -1;
    public static int ACTIVE_BACK = 1;
    /// <summary>
    /// activeBt selects the pressed back texture. effectBt enables the back button's grow-and-fade
    /// effect in DrawGUI. Both are reset together when that effect finishes.
    /// </summary>
    private int activeBt;
    private int effectBt;
    private float effectStartTime;
    private GUIStyle numSt;
    private GUIStyle numLSt;
    private GUIStyle nameSt;
    private GUIStyle nameSt_y;
    private GUIStyle nameLSt;
    /// <summary>
    /// Size of one help page (the scaled background texture). Every scroll offset is a multiple of
    /// its width when snapped to a page.
    /// </summary>
    private Rect rcBackSlot;
    /// <summary>
    /// Horizontal scroll offset in pixels. It is shared by drag handling, the slide-in animation
    /// and GUI.BeginScrollView, which can also write it back.
    /// </summary>
    private Vector2 scrollPosition;
    /// <summary>
    /// Screen rect of the scroll view, recorded by DrawScroll. UpdateSlide uses it to test whether
    /// a drag started over the pages.
    /// </summary>
    private Rect cursorPosition;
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
    /// Page count, pages visible at once, and the current page index. LoadRes ends with 3, 1 and 0.
    /// </summary>
    private int scrollTotal_Length;
    private int scrollView_Length;
    private int scrollPage;
    private float cursorStartTime;
    private float scrollStartTime;
    private float halfStartTime;
    private float moveStartTime;
    public GUISkin scrollSkin;
    /// <summary>
    /// Help strings addressed by fixed indices in the DrawHelpPage methods. It must be filled
    /// through helpTextList before drawing, with at least 26 entries for DrawHelpPage_4.
    /// </summary>
    private Array TextLists;
    private assetbundle_manager abm;
    /// <summary>
    /// Loaded asset bundle. When it is non-null, LoadRes skips loading and UnloadResources knows
    /// there is something to release.
    /// </summary>
    private AssetBundle abObj;
    /// <summary>
    /// Scratch values that the DrawHelpPage methods set: x is the page's left edge in scroll
    /// content space and startText is the first TextLists index used.
    /// </summary>
    private float x;
    private int startText;
    /// <summary>
    /// These defaults are overwritten once LoadRes calls ShowHelpSlider.
    /// </summary>
    public rank_help()
    {
        activeBt = -1;
        effectBt = -1;
        scrollPosition = Vector2.zero;
        scrollTotal_Length = 7;
        scrollView_Length = 3;
        scrollPage = 4;
        TextLists = new Array();
    }
    /// <summary>
    /// Coroutine that loads the bundle only once, then resolves every texture and derives all
    /// layout rects from texture size times scale. It finishes by resetting the slider to 3 pages,
    /// 1 visible, page 0.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadRes()
    {
        if (!abObj)
        {
            abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
            // gi is read here before the line below assigns it, so on the first load gi must
            // already be set by ShowHelp.
            string path = RuntimeServices.op_Addition(gi.GetAssetBundlePath(), "help_rank.ab");
            // Waits until the assetbundle_manager has finished loading the bundle before asking it
            // for the loaded object.
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            abObj = abm.GetAssetObj(path);
        }
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        btBG = (Texture2D)abObj.Load("Sub_Help_Bg", typeof(Texture2D));
        btBG_top = (Texture2D)abObj.Load("Main_Menu_Bg", typeof(Texture2D));
        btTitle = (Texture2D)abObj.Load("Sub_Title_Help", typeof(Texture2D));
        btBack = new Texture2D[3];
        btBack[0] = (Texture2D)abObj.Load("Btn_Back_no", typeof(Texture2D));
        btBack[1] = (Texture2D)abObj.Load("Btn_Back_pr", typeof(Texture2D));
        btBack[2] = (Texture2D)abObj.Load("Btn_Back_eff", typeof(Texture2D));
        btPage = new Texture2D[5];
        btPage[0] = (Texture2D)abObj.Load("Rank_All", typeof(Texture2D));
        btPage[1] = (Texture2D)abObj.Load("Rank_Btn_Rival_no", typeof(Texture2D));
        btPage[2] = (Texture2D)abObj.Load("Rank_Btn_Renewal_no", typeof(Texture2D));
        btPage[3] = (Texture2D)abObj.Load("Rank_Btn_Del_no", typeof(Texture2D));
        btPage[4] = (Texture2D)abObj.Load("Rank_season", typeof(Texture2D));
        btBackTop = new Texture2D[5];
        btBackTop[0] = (Texture2D)abObj.Load("Rank_TotalRank_Top01", typeof(Texture2D));
        btBackTop[1] = (Texture2D)abObj.Load("Rank_LocalRank_Top01", typeof(Texture2D));
        btBackTop[2] = (Texture2D)abObj.Load("Rank_RivalRank_Top01", typeof(Texture2D));
        btBackTop[3] = (Texture2D)abObj.Load("Rank_ArcadeRank_Top01", typeof(Texture2D));
        btBackTop[4] = (Texture2D)abObj.Load("Rank_HallofFame_Top01", typeof(Texture2D));
        btBackMiddle = new Texture2D[5];
        btBackMiddle[0] = (Texture2D)abObj.Load("Rank_TotalRank_Top02", typeof(Texture2D));
        btBackMiddle[1] = (Texture2D)abObj.Load("Rank_LocalRank_Top02", typeof(Texture2D));
        btBackMiddle[2] = (Texture2D)abObj.Load("Rank_RivalRank_Top02", typeof(Texture2D));
        btBackMiddle[3] = (Texture2D)abObj.Load("Rank_ArcadeRank_Top02", typeof(Texture2D));
        btBackMiddle[4] = (Texture2D)abObj.Load("Rank_HallofFame_Top02", typeof(Texture2D));
        btBackBottom = new Texture2D[5];
        btBackBottom[0] = (Texture2D)abObj.Load("Rank_TotalRank_Top03", typeof(Texture2D));
        btBackBottom[1] = (Texture2D)abObj.Load("Rank_LocalRank_Top03", typeof(Texture2D));
        btBackBottom[2] = (Texture2D)abObj.Load("Rank_RivalRank_Top03", typeof(Texture2D));
        btBackBottom[3] = (Texture2D)abObj.Load("Rank_ArcadeRank_Top03", typeof(Texture2D));
        btBackBottom[4] = (Texture2D)abObj.Load("Rank_HallofFame_Top03", typeof(Texture2D));
        scale = gi.GetScale();
        // Pages start at the left edge and a quarter of the way down the screen.
        rcBG = new Rect((float)gi.width * (float)0, gi.height * 0.25f, (float)((Texture)btBG).width * scale, (float)((Texture)btBG).height * scale);
        // Top bar height is the scaled back-button height plus 10% of its unscaled height, so the
        // button fits inside with a margin.
        rcBG_top = new Rect((float)0, (float)0, (float)gi.width, (float)((Texture)btBack[0]).height * scale + (float)((Texture)btBack[0]).height * 0.1f);
        rcTitle = new Rect(rcBG_top.x + rcBG_top.width * 0.01f, rcBG_top.y + rcBG_top.height * 0.1f, (float)((Texture)btTitle).width * scale, (float)((Texture)btTitle).height * scale);
        // Back button is placed at 90% of screen width and 5% down the top bar. UpdateButton uses
        // this rect for hit testing.
        rcBack = new Rect(gi.width * 0.9f, rcBG_top.height * 0.05f, (float)((Texture)btBack[0]).width * scale, (float)((Texture)btBack[0]).height * scale);
        rcBackGround = new Rect((float)0, (float)0, (float)gi.width, (float)gi.height);
        rcPage_0 = new Rect((float)0, (float)0, (float)((Texture)btPage[0]).width * scale, (float)((Texture)btPage[0]).height * scale);
        rcPage_1 = new Rect((float)0, (float)0, (float)((Texture)btPage[1]).width * scale, (float)((Texture)btPage[1]).height * scale);
        rcPage_2 = new Rect((float)0, (float)0, (float)((Texture)btPage[2]).width * scale, (float)((Texture)btPage[2]).height * scale);
        rcPage_3 = new Rect((float)0, (float)0, (float)((Texture)btPage[3]).width * scale, (float)((Texture)btPage[3]).height * scale);
        // The season texture is drawn at 80% of its scaled size.
        rcPage_4 = new Rect((float)0, (float)0, (float)((Texture)btPage[4]).width * scale * 0.8f, (float)((Texture)btPage[4]).height * scale * 0.8f);
        // All three header strips use 60% scale. DrawScroll sizes every strip with rcBackTop only.
        rcBackTop = new Rect((float)0, (float)0, (float)((Texture)btBackTop[0]).width * scale * 0.6f, (float)((Texture)btBackTop[0]).height * scale * 0.6f);
        rcBackMiddle = new Rect((float)0, (float)0, (float)((Texture)btBackMiddle[0]).width * scale * 0.6f, (float)((Texture)btBackMiddle[0]).height * scale * 0.6f);
        rcBackBottom = new Rect((float)0, (float)0, (float)((Texture)btBackBottom[0]).width * scale * 0.6f, (float)((Texture)btBackBottom[0]).height * scale * 0.6f);
        scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
        scrollTotal_Length = 3;
        scrollPage = 1;
        // Slot origin is (20, 40), but DrawScroll draws pages at slot-relative positions inside
        // the scroll view, so only the slot's size affects layout there.
        ShowHelpSlider(20, 40, scrollTotal_Length, scrollPage, 0);
    }
    /// <summary>
    /// Releases the bundle through the manager that loaded it and clears both references, so the
    /// next LoadRes loads the bundle again.
    /// </summary>
    public virtual void UnloadResources()
    {
        if ((bool)abObj)
        {
            abm.UnloadAsset(abObj);
            abObj = null;
            abm = null;
        }
    }
    /// <summary>
    /// Stores the slider dimensions and jumps the scroll offset straight to the given page. For
    /// example, page 2 with a 400-pixel slot gives offset 800.
    /// </summary>
    public virtual void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page)
    {
        scrollTotal_Length = total;
        scrollView_Length = viewCount;
        scrollPage = page;
        // Needs btBG and scale, so it only works after LoadRes has loaded textures.
        rcBackSlot = new Rect((float)sx, (float)sy, (float)((Texture)btBG).width * scale, (float)((Texture)btBG).height * scale);
        scrollPosition.x = rcBackSlot.width * scrollPage;
        isShow = true;
    }
    public virtual void helpTextList(Array list)
    {
        TextLists = list;
    }
    /// <summary>
    /// Looks up the sound, music, game info and font components, then builds the five text styles.
    /// Screens taller than 320 pixels get the larger font of each pair.
    /// </summary>
    public virtual void ShowHelp()
    {
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list a = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        numSt = new GUIStyle();
        numSt.alignment = TextAnchor.LowerCenter;
        numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
        numSt.font = ((!(gi.height > 320)) ? a.font16 : a.font24);
        numLSt = new GUIStyle();
        numLSt.alignment = TextAnchor.LowerCenter;
        numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
        numLSt.font = ((!(gi.height > 320)) ? a.font24 : a.font48);
        nameSt = new GUIStyle();
        nameSt.wordWrap = true;
        nameSt.alignment = TextAnchor.UpperLeft;
        nameSt.normal.textColor = new Color(1f, 1f, 1f);
        nameSt.font = ((!(gi.height > 320)) ? a.han9 : a.han12);
        nameSt_y = new GUIStyle();
        nameSt_y.wordWrap = true;
        nameSt_y.alignment = TextAnchor.UpperLeft;
        nameSt_y.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
        nameSt_y.font = ((!(gi.height > 320)) ? a.han9 : a.han12);
        nameLSt = new GUIStyle();
        nameLSt.alignment = TextAnchor.UpperLeft;
        nameLSt.normal.textColor = new Color(1f, (float)0, (float)0);
        nameLSt.font = ((!(gi.height > 320)) ? a.han12 : a.han19);
        activeBt = ACTIVE_NONE;
        effectBt = ACTIVE_NONE;
        effectStartTime = (float)0;
        // Places the pages off the right edge and the top bar above the screen, ready for a
        // slide-in.
        slideX = gi.width;
        slideY = (int)(0f - rcBG_top.height);
    }
    /// <summary>
    /// Loads resources, then starts the slide-in toward the given page. Setting effStartTime also
    /// starts the background grow effect in DrawGUI.
    /// </summary>
    public virtual System.Collections.IEnumerator HelpSlide(int page)
    {
        yield return StartCoroutine_Auto(LoadRes());
        isShow = true;
        isSlideIn = true;
        isSlideOut = false;
        slideX = gi.width;
        slideY = (int)(0f - rcBG_top.height);
        startTime = Time.time;
        effStartTime = Time.time;
        scrollPage = page;
        // This is only a target. The DrawGUI slide-in overrides scrollPosition.x each frame,
        // easing it from 0 to the page offset.
        scrollPosition.x = rcBackSlot.width * scrollPage;
    }
    /// <summary>
    /// Starts the slide-out animation and the background effect, then tells components on the same
    /// GameObject that help is closed.
    /// </summary>
    public virtual void HelpSlideOut()
    {
        isSlideIn = false;
        isSlideOut = true;
        effectStartTime = Time.time;
        startTime = Time.time;
        effStartTime = Time.time;
        SendMessage("IsHelp", false);
    }
    public virtual void Update()
    {
        // Input is ignored while sliding, so drags and back presses cannot interrupt an animation.
        if (isShow && !isSlideIn && !isSlideOut)
        {
            UpdateButton();
            UpdateSlide();
        }
    }
    /// <summary>
    /// Coroutine run through SendMessage. It marks the back button pressed, plays the touch sound,
    /// records the page now showing, slides out, and after 0.2 s sends ChangeBeforePage.
    /// </summary>
    public virtual System.Collections.IEnumerator OnClickedBack()
    {
        activeBt = ACTIVE_BACK;
        effectBt = ACTIVE_BACK;
        sfx.Play(play_sound.SFX_TOUCH);
        // The 10-pixel tolerance keeps a slightly short snap on the intended page. For example,
        // with width 400 and offset 395, (395+10)/400 = 1.01, which truncates to 1.
        scrollPage = (int)((scrollPosition.x + 10) / rcBackSlot.width);
        SendMessage("HelpSlideOut");
        yield return new WaitForSeconds(0.2f);
        SendMessage("ChangeBeforePage");
    }
    public virtual void UpdateButton()
    {
        if (isShow && !isSlideIn && !isSlideOut)
        {
            // Escape is checked first, and a click only counts when it lands inside rcBack.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SendMessage("OnClickedBack");
            }
            else if (Input.GetMouseButtonDown(0) && rcBack.Contains((Vector3)gi.GetMousePos()))
            {
                SendMessage("OnClickedBack");
            }
        }
    }
    /// <summary>
    /// Drag-to-scroll state machine run each frame. Press records the start, motion beyond 10
    /// pixels inside the pages starts a drag, drag moves the offset, release starts a decaying
    /// momentum phase, and that phase then hands over to snapping to the nearest page.
    /// </summary>
    public virtual void UpdateSlide()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DownPosX = gi.GetMousePos().x;
            isScrollClickButton = true;
        }
        else if (Input.GetMouseButton(0))
        {
            // A drag starts only once the pointer has moved more than 10 pixels sideways from the
            // press point and is inside cursorPosition, so a small tap never scrolls.
            if (!isScrollDragFlag && ((DownPosX - 10 > Input.mousePosition.x || DownPosX + 10 < Input.mousePosition.x) && gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width && gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height))
            {
                // When every page already fits on screen there is nothing to scroll, so the drag
                // never starts.
                if (scrollTotal_Length <= scrollView_Length)
                {
                    return;
                }
                isScrollDragFlag = true;
                DownPosX = gi.GetMousePos().x;
                DownScrollPosX = scrollPosition.x;
                scrollStartTime = Time.time;
            }
        }
        else if (Input.GetMouseButtonUp(0) && isScrollDragFlag)
        {
            // On release, momentum starts and snapping waits. Both timers restart so the lerps in
            // the phases below start from this moment.
            isScrollDragFlag = false;
            isScrollClickButton = false;
            isScrollMoveSlide = true;
            isScrollhalfSlide = false;
            cursorStartTime = Time.time;
            halfStartTime = Time.time;
        }
        if (isScrollDragFlag)
        {
            isScrollhalfSlide = false;
            isScrollClickButton = false;
            // The offset moves opposite to the finger. For example, starting at 400 and moving the
            // finger 150 pixels left gives 400 - (-150) = 550, revealing the next page.
            MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
            // With one visible page, num is 0: the first branch clamps negative offsets to 0 and
            // the second branch cannot match.
            int num = scrollView_Length - 1;
            int num2 = 0;
            if (MoveScrollX < -(rcBackSlot.width * (float)num))
            {
                MoveScrollX = -(rcBackSlot.width * (float)num);
                isScrollOutLine = false;
            }
            else if (MoveScrollX >= -(rcBackSlot.width * (float)num) && MoveScrollX < (float)num2)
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
            // How long the drag lasted, later used to turn the drag distance into a speed.
            moveTime = moveStartTime - scrollStartTime;
        }
        if (isScrollMoveSlide)
        {
            // A release with no net movement does no momentum or snapping. isScrollMoveSlide stays
            // set until a later drag changes MoveScrollX.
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
                moveRangeX = (float)0;
            }
            // Caps the duration so a long, slow drag still yields a small, non-zero speed.
            if (moveTime > (float)1)
            {
                moveTime = 0.9f;
            }
            // Per-frame momentum step. For example, a 150-pixel drag over 0.5 s gives 150 / (0.5 ×
            // 100) = 3 pixels. Clamped drags get 0, so they go straight to snapping.
            float val = moveRangeX / ((!isScrollOutLine ? (float)1 : moveTime) * (float)((!isScrollOutLine) ? 1 : 100));
            // Past the last scroll position, the offset is pinned before applying the step. For a
            // clamped drag, the step becomes a pull back by the pinned offset.
            if (scrollPosition.x > rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length))
            {
                scrollPosition.x = rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length);
                if (!isScrollOutLine)
                {
                    val -= scrollPosition.x;
                }
                // The step decays linearly from val to 0 over 0.5 s after release. Reaching
                // exactly 0 switches to the snap phase.
                float num3 = Mathf.Lerp(val, (float)0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x += num3;
                if (num3 == (float)0)
                {
                    cursorStartTime = -1f;
                    isScrollMoveSlide = false;
                    isScrollhalfSlide = true;
                }
            }
            else
            {
                float num4 = Mathf.Lerp(val, (float)0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x += num4;
                if (num4 == (float)0)
                {
                    cursorStartTime = -1f;
                    isScrollMoveSlide = false;
                    isScrollhalfSlide = true;
                }
            }
        }
        if (!isScrollhalfSlide)
        {
            return;
        }
        // Distance past the previous page boundary. At least half a page snaps forward to the next
        // boundary, otherwise it snaps back. With width 400, 650 leaves 250 and goes to 800, while
        // 550 leaves 150 and goes to 400.
        float num5 = scrollPosition.x % rcBackSlot.width;
        if (num5 >= rcBackSlot.width / 2f)
        {
            // Each frame moves a growing fraction of the remaining gap, with the fraction rising
            // by 0.05 per second since release. The phase ends when a step equals the whole gap,
            // which is immediate when the remainder is already 0.
            float num6 = Mathf.Lerp((float)0, rcBackSlot.width - num5, (Time.time - halfStartTime) * 0.05f);
            scrollPosition.x += num6;
            if (num6 == rcBackSlot.width - num5)
            {
                halfStartTime = -1f;
                isScrollhalfSlide = false;
            }
        }
        else if (num5 < rcBackSlot.width / 2f)
        {
            float num7 = Mathf.Lerp((float)0, num5, (Time.time - halfStartTime) * 0.05f);
            scrollPosition.x -= num7;
            if (num7 == num5)
            {
                halfStartTime = -1f;
                isScrollhalfSlide = false;
            }
        }
    }
    /// <summary>
    /// Draws the overlay each GUI pass and advances the slide animations. It also records
    /// cursorPosition through DrawScroll, which drag detection depends on.
    /// </summary>
    public virtual void DrawGUI()
    {
        if (!isShow)
        {
            return;
        }
        if (isSlideIn)
        {
            // Because slideX is fed back into its own lerp, it closes in on the target with a
            // growing fraction each frame and reaches it 0.5 s after the slide began.
            slideX = (int)Mathf.Lerp((float)slideX, rcBG.x, (Time.time - startTime) * 2);
            slideY = (int)Mathf.Lerp((float)slideY, (float)0, (Time.time - startTime) * 1);
            // During slide-in the scroll offset eases from 0 to the chosen page's offset in 0.5 s,
            // which overrides any earlier value.
            scrollPosition.x = Mathf.Lerp((float)0, (float)UnityBuiltins.parseInt(rcBackSlot.width * scrollPage), (Time.time - startTime) * 2);
            // The slide-in ends only when both the pages and the scroll offset have arrived. Until
            // then, Update ignores input.
            if (slideX == UnityBuiltins.parseInt(rcBG.x) && scrollPosition.x == UnityBuiltins.parseInt(rcBackSlot.width * scrollPage))
            {
                isSlideIn = false;
            }
        }
        else if (isSlideOut)
        {
            // Slides pages off to the right in about a third of a second. Reaching the screen
            // width ends the slide-out, while isShow stays true.
            slideX = (int)Mathf.Lerp((float)slideX, (float)gi.width, (Time.time - startTime) * 3);
            slideY = (int)Mathf.Lerp((float)slideY, 0f - rcBG_top.height, (Time.time - startTime) * 1);
            if (slideX == UnityBuiltins.parseInt(gi.width))
            {
                isSlideOut = false;
            }
        }
        else
        {
            slideX = (int)rcBG.x;
            slideY = 0;
        }
        float result;
        int a;
        // A full-screen disabled button grows from 1× to 2× about its centre over 0.5 s, while its
        // alpha rises from 0 to 1 within the first 0.2 s.
        if (effStartTime > (float)0)
        {
            float num = Mathf.Lerp(1f, 2f, (Time.time - effStartTime) * 2);
            float num2 = Mathf.Lerp(1f, (float)0, (Time.time - effStartTime) * 5);
            result = 1 - num2;
            Color color = GUI.color;
            color.a = result;
            GUI.color = color;
            GUI.enabled = false;
            GUI.Button(new Rect(rcBackGround.x - (rcBackGround.width * num - rcBackGround.width) / 2f, rcBackGround.y - (rcBackGround.height * num - rcBackGround.height) / 2f, rcBackGround.width * num, rcBackGround.height * num), string.Empty);
            GUI.enabled = true;
            float num3 = 1f;
            Color color3 = GUI.color;
            color3.a = num3;
            GUI.color = color3;
            // When the scale reaches 2, effStartTime becomes -1 so later frames take the static
            // branch below.
            if (num == 2f)
            {
                effStartTime = -1f;
            }
        }
        else
        {
            GUI.enabled = false;
            GUI.Button(new Rect(rcBackGround.x, rcBackGround.y, rcBackGround.width, rcBackGround.height), string.Empty);
            GUI.enabled = true;
        }
        // A second full-screen button at half alpha is drawn over the first. GUI.color alpha is
        // restored to 1 afterwards so the textures that follow are drawn opaque.
        float num4 = 0.5f;
        Color color5 = GUI.color;
        color5.a = num4;
        GUI.color = color5;
        GUI.Button(new Rect(rcBackGround.x, rcBackGround.y, rcBackGround.width, rcBackGround.height), string.Empty);
        float num5 = 1f;
        Color color7 = GUI.color;
        color7.a = num5;
        GUI.color = color7;
        GUI.DrawTexture(new Rect(rcBG_top.x, rcBG_top.y + (float)slideY, rcBG_top.width, rcBG_top.height), btBG_top);
        GUI.DrawTexture(new Rect(rcTitle.x, rcTitle.y + (float)slideY, rcTitle.width, rcTitle.height), btTitle);
        // Index 1 is the pressed texture while the back button is active, otherwise index 0.
        a = ((activeBt != ACTIVE_BACK) ? 0 : 1);
        GUI.DrawTexture(new Rect(rcBack.x, rcBack.y + (float)slideY, rcBack.width, rcBack.height), btBack[a]);
        // The blank skin must be current before DrawScroll, because TextWidth edits GUI.skin and
        // measures with scrollSkin and expects them to be the same.
        GUI.skin = scrollSkin;
        DrawScroll((float)(slideX + 0), rcBG.y, (float)gi.width, rcBG.height);
        if (effectBt != ACTIVE_BACK)
        {
            return;
        }
        // Back press effect: the glow texture grows to 3× and fades out in 0.125 s, then both
        // button ids and the timer are reset.
        float num6 = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
        float num7 = Mathf.Lerp(1f, (float)0, (Time.time - effectStartTime) * 8);
        float num8 = num7;
        Color color9 = GUI.color;
        color9.a = num8;
        GUI.color = color9;
        GUI.DrawTexture(new Rect(rcBack.x - (rcBack.width * num6 - rcBack.width) / 2f, rcBack.y - (rcBack.height * num6 - rcBack.height) / 2f, rcBack.width * num6, rcBack.height * num6), btBack[2]);
        float num9 = 1f;
        Color color11 = GUI.color;
        color11.a = num9;
        GUI.color = color11;
        if (num6 == 3f)
        {
            effectBt = ACTIVE_NONE;
            activeBt = ACTIVE_NONE;
            effectStartTime = -1f;
        }
    }
    /// <summary>
    /// Draws the pages inside a scroll view spanning the screen width. It stores that rect for hit
    /// testing and writes the scroll view's returned offset back into scrollPosition.
    /// </summary>
    public virtual void DrawScroll(float x, float y, float w, float h)
    {
        cursorPosition = new Rect(x, y, w, h);
        // A negative offset is kept by extending the content rect to the left. Otherwise the
        // scroll view would clamp it to 0 and undo the overshoot.
        float num = ((!(scrollPosition.x >= (float)0)) ? scrollPosition.x : ((float)0));
        // Normal content width is all pages. When the offset passes the last page's start, the
        // content is widened by the overshoot so the scroll view keeps the offset.
        float num2 = ((!(scrollPosition.x > rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length))) ? (rcBackSlot.width * (float)scrollTotal_Length) : (scrollPosition.x - rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length) + rcBackSlot.width * (float)scrollTotal_Length));
        // The content is also shifted left by half of the screen-minus-page margin and widened by
        // the full margin, so the page area is centred on screen.
        scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(num - ((float)gi.width - rcBG.width) / 2f, (float)0, num2 + ((float)gi.width - rcBG.width), rcBackSlot.height), false, false);
        for (int i = 0; i < scrollTotal_Length; i++)
        {
            // Draws only pages near the view. Page i is skipped when the offset is more than
            // (visible + 0.2) pages before it or at least 1.2 pages past it. With width 400, one
            // visible page and offset 0, page 2 (difference -800, below -480) is skipped.
            if (!(scrollPosition.x - rcBackSlot.width * (float)i < (0f - rcBackSlot.width) * ((float)scrollView_Length + 0.2f)) && !(scrollPosition.x - rcBackSlot.width * (float)i >= rcBackSlot.width * 1.2f))
            {
                GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i, (float)0, rcBackSlot.width, rcBackSlot.height), btBG);
                // Page counter such as "(2/3)", near the page's top right corner.
                GUI.Label(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.91f, rcBackSlot.height * 0.05f, 40f, 30f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", i + 1), "/"), scrollTotal_Length), ")"), nameSt);
                switch (i)
                {
                    case 0:
                        // Three header strips are stacked from 20% of the page height, each one
                        // rcBackTop height below the previous one. Slot 0 uses strip set 0, slot 1
                        // uses set 3 and slot 2 uses set 4.
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 0f, rcBackTop.width, rcBackTop.height), btBackTop[0]);
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 1f, rcBackTop.width, rcBackTop.height), btBackMiddle[0]);
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 2f, rcBackTop.width, rcBackTop.height), btBackBottom[0]);
                        DrawHelpPage_0();
                        break;
                    case 1:
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 0f, rcBackTop.width, rcBackTop.height), btBackTop[3]);
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 1f, rcBackTop.width, rcBackTop.height), btBackMiddle[3]);
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 2f, rcBackTop.width, rcBackTop.height), btBackBottom[3]);
                        DrawHelpPage_3();
                        break;
                    case 2:
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 0f, rcBackTop.width, rcBackTop.height), btBackTop[4]);
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 1f, rcBackTop.width, rcBackTop.height), btBackMiddle[4]);
                        GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcBackTop.height * 1f * 2f, rcBackTop.width, rcBackTop.height), btBackBottom[4]);
                        DrawHelpPage_4();
                        break;
                }
            }
        }
        GUI.EndScrollView();
    }
    /// <summary>
    /// Measures the rendered width of text in the given font. It sets the font on the current
    /// skin's Box style but measures with scrollSkin, so it depends on GUI.skin being scrollSkin.
    /// </summary>
    public virtual float TextWidth(string text, Font font)
    {
        GUI.skin.GetStyle("Box").font = font;
        return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
    }
    /// <summary>
    /// First page: a large heading from TextLists[0], a highlighted phrase from [1] followed on the
    /// same line by plain text from [2], and text from [3] beside the texture btPage[0].
    /// </summary>
    public virtual void DrawHelpPage_0()
    {
        x = rcBackSlot.width * 0;
        startText = 0;
        GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText]), nameLSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt_y);
        // The plain text starts exactly where the highlighted text ends, so the two read as one
        // line with a coloured prefix.
        float num = TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt_y.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f + num, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.2f, rcBackSlot.height * 0.65f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 3]), nameSt);
        GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.63f, rcPage_0.width, rcPage_0.height), btPage[0]);
    }
    /// <summary>
    /// Page at slot 1 built from TextLists[5] to [10]. It draws three inline segments (plain,
    /// highlighted, plain) joined by accumulated widths, and two lines beside two button textures.
    /// </summary>
    public virtual void DrawHelpPage_1()
    {
        x = rcBackSlot.width * 1;
        startText = 5;
        GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText]), nameLSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt);
        float num = TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f + num, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt_y);
        // num accumulates across segments, so the third segment starts after the combined width of
        // the first two.
        num += TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f + num, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 3]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.2f, rcBackSlot.height * 0.65f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 4]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.2f, rcBackSlot.height * 0.8f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 5]), nameSt);
        GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.6f, rcPage_2.width, rcPage_2.height), btPage[2]);
        GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.77f, rcPage_1.width, rcPage_1.height), btPage[1]);
    }
    /// <summary>
    /// Page at slot 2 built from TextLists[11] to [15]. Both of its lines use a highlighted prefix
    /// followed by plain text measured from that prefix.
    /// </summary>
    public virtual void DrawHelpPage_2()
    {
        x = rcBackSlot.width * 2;
        startText = 11;
        GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText]), nameLSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt_y);
        float num = TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt_y.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f + num, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.2f, rcBackSlot.height * 0.65f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 3]), nameSt_y);
        // num is reassigned, not accumulated, because this second line starts from its own left
        // edge.
        num = TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 3]), nameSt_y.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.2f + num, rcBackSlot.height * 0.65f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 4]), nameSt);
        GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.63f, rcPage_3.width, rcPage_3.height), btPage[3]);
    }
    /// <summary>
    /// Content for slot 1, which DrawScroll calls: a heading and two plain lines from TextLists[16]
    /// to [18].
    /// </summary>
    public virtual void DrawHelpPage_3()
    {
        x = rcBackSlot.width * 1;
        startText = 16;
        GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText]), nameLSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.65f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt);
    }
    /// <summary>
    /// Content for slot 2, which DrawScroll calls: TextLists[20] to [25] as a heading, a
    /// plain-highlighted-plain inline line and two further lines, with the season texture at 80%
    /// scale.
    /// </summary>
    public virtual void DrawHelpPage_4()
    {
        x = rcBackSlot.width * 2;
        startText = 20;
        GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText]), nameLSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt);
        float num = TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 1]), nameSt.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f + num, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt_y);
        num += TextWidth(RuntimeServices.op_Addition(string.Empty, TextLists[startText + 2]), nameSt_y.font);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f + num, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 3]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.65f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 4]), nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.9f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), RuntimeServices.op_Addition(string.Empty, TextLists[startText + 5]), nameSt);
        GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.07f, rcBackSlot.height * 0.75f, rcPage_4.width, rcPage_4.height), btPage[4]);
    }
    public virtual void Main()
    {
    }
}
