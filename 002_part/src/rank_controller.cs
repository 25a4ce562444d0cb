/*
 * Drives a Unity ranking screen with five ranking pages (world, local, rival, arcade, hall of
 * fame) and a help page. Start gathers sibling components and the shared GameInfo, SFX and BGM
 * objects, then waits on LoadRes, which loads textures from an asset bundle, works out the layout
 * rects, hands the bundle and honor icons to the page components and only then sets isLoaded. The
 * static rankState picks which page component OnGUI draws. ChangePage and ChangeBeforePage ask the
 * Network object for data and start a three-band header slide from rankStateBefore to rankState,
 * which OnGUI advances each frame. OnRecvRanking routes received data to the current page's
 * ExtractRanking, and OnFadeOutComplete unloads the bundle and loads the next scene.
 */
using System;
using System.Collections;
using System.IO;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class rank_controller : MonoBehaviour
{
    /// <summary>
    /// Page ids, set in the static constructor. Values 0 to 4 also index the five-entry header
    /// texture arrays, so HELP (5) must never reach those arrays as an index.
    /// </summary>
    public static int RANK_STATE_NONE;
    public static int RANK_STATE_WORLD;
    public static int RANK_STATE_LOCAL;
    public static int RANK_STATE_RIVAL;
    public static int RANK_STATE_ARCADE;
    public static int RANK_STATE_FAME;
    public static int RANK_STATE_HELP;
    private play_sound sfx;
    private play_bgm bgm;
    /// <summary>
    /// Lets Update send FirstUpdate exactly once, on the first frame after loading has finished.
    /// </summary>
    private bool isFirstUpdate;
    private game_info gi;
    private assetbundle_manager abm;
    private AssetBundle abObj;
    private CharInfo ci;
    /// <summary>
    /// Set only at the very end of LoadRes and cleared in OnFadeOutComplete. It gates OnGUI and the
    /// first-update message, so nothing draws with textures or rects that are unset or unloaded.
    /// </summary>
    private bool isLoaded;
    private bool isLoading;
    private Texture2D[] bodys;
    private Rect rcCharL;
    private AssetBundle abIllust;
    private AssetBundle abGUI;
    private float sc;
    private Vector2 adjustPos;
    private Texture2D black;
    private Texture2D[] bg_bottom;
    private Texture2D btBackHalfLine;
    private Texture2D[] btBackMenuLine;
    private Texture2D btBackWorldSub;
    private Texture2D[] btBack;
    private Texture2D[] btBackTop;
    private Texture2D[] btBackMiddle;
    private Texture2D[] btBackBottom;
    private Rect rcBack;
    private Rect rcBack_r;
    private Rect rcBG_top;
    private Rect rcBG_bottom;
    private Rect rcBackHalfLine;
    private Rect rcBackMenuLine;
    private Rect rcBackArcade;
    private Rect rcBackWorldSub;
    /// <summary>
    /// UI scale from game_info.GetScale. Rects sized with it differ from those sized with the
    /// width-fit factor idx computed in LoadRes.
    /// </summary>
    private float scale;
    /// <summary>
    /// Start time shared by both slide-in bands: it is reset when the first band lands, so the
    /// second band starts its own lerp from then.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Start time of the middle band's slide-out, which begins midway through the first slide-in.
    /// </summary>
    private float startTime1;
    /// <summary>
    /// Start time of the list-back fade-in. A negative value means no fade is running and the back
    /// is drawn opaque.
    /// </summary>
    private float bgFadeTime;
    /// <summary>
    /// Start of the current OnEvent replay period measured in OnGUI.
    /// </summary>
    private float startEventTime;
    /// <summary>
    /// Start times of the two staggered copies of the scrolling world subtitle.
    /// </summary>
    private float worldTime;
    private float worldTime_1;
    private bool isShow;
    /// <summary>
    /// Animation flags and positions are static, so they are shared by every instance and outlive a
    /// scene load.
    /// </summary>
    private static bool isSlideIn_first;
    private static bool isSlideIn_second;
    private static bool isSlideOut;
    private static bool isEvent;
    /// <summary>
    /// Current x of the first and second sliding bands, the middle band's outgoing x and the two
    /// subtitle start offsets.
    /// </summary>
    private static int slideX;
    private static int slideLeft_first;
    private static int slideLeft_second;
    private static int slideRight;
    private static float slideWordSub;
    private static float slideWordSub_1;
    private Texture2D[] btHonor;
    private fader scFader;
    private draw_fps scDrawFPS;
    private rank_side_menu scSideMenu;
    private rank_list_world scWorld;
    private rank_list_local scLocal;
    private rank_list_rival scRival;
    private rank_list_arcade scArcade;
    private rank_list_fame scFame;
    private rank_help scHelp;
    /// <summary>
    /// Current page and the page shown before it; rankStateBefore picks the outgoing header
    /// textures and the help page's backdrop.
    /// </summary>
    public static int rankState;
    public static int rankStateBefore;
    public GUISkin scrollSkin;
    /// <summary>
    /// One-shot flag: set by each slide start and cleared when the middle-band slide-out begins, so
    /// the slide-out starts once per slide-in.
    /// </summary>
    public static bool second;
    private bool isHelp;
    /// <summary>
    /// Multiplier on elapsed time in the slide lerps: 7 gives a slide of about 1/7 s, and 3 (set by
    /// OnEvent) gives about 1/3 s.
    /// </summary>
    private float gabTime;
    private float subMove;
    private float subMove_1;
    private bool isSubMove;
    /// <summary>
    /// Lerp value from 1 to 3 that times the periodic OnEvent replay.
    /// </summary>
    private float eventLoop;
    /// <summary>
    /// bgFadeTime starts at -1, so the list back draws opaque until LoadRes starts the fade.
    /// </summary>
    public rank_controller() : base()
    {
        this.isFirstUpdate = true;
        this.bgFadeTime = -1f;
    }

    /// <summary>
    /// Both current and previous page start as NONE (-1) until Start selects WORLD.
    /// </summary>
    static rank_controller()
    {
        RANK_STATE_NONE = -1;
        RANK_STATE_WORLD = 0;
        RANK_STATE_LOCAL = 1;
        RANK_STATE_RIVAL = 2;
        RANK_STATE_ARCADE = 3;
        RANK_STATE_FAME = 4;
        RANK_STATE_HELP = 5;
        rankState = RANK_STATE_NONE;
        rankStateBefore = RANK_STATE_NONE;
    }

    /// <summary>
    /// Coroutine: it finds the page and helper components on this GameObject, stops any playing
    /// BGM, selects WORLD as both current and previous page, and ends only when LoadRes has
    /// finished.
    /// </summary>
    public virtual IEnumerator Start()
    {
        this.isLoaded = false;
        this.scFader = ((fader)(this.GetComponent(typeof(fader))));
        this.scDrawFPS = ((draw_fps)(this.GetComponent(typeof(draw_fps))));
        this.scSideMenu = ((rank_side_menu)(this.GetComponent(typeof(rank_side_menu))));
        this.scWorld = ((rank_list_world)(this.GetComponent(typeof(rank_list_world))));
        this.scLocal = ((rank_list_local)(this.GetComponent(typeof(rank_list_local))));
        this.scRival = ((rank_list_rival)(this.GetComponent(typeof(rank_list_rival))));
        this.scArcade = ((rank_list_arcade)(this.GetComponent(typeof(rank_list_arcade))));
        this.scFame = ((rank_list_fame)(this.GetComponent(typeof(rank_list_fame))));
        this.scHelp = ((rank_help)(this.GetComponent(typeof(rank_help))));
        this.gi = ((game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info))));
        // Stores this scene's name in the shared game_info.
        this.gi.lastLevelName = Application.loadedLevelName;
        this.abm = ((assetbundle_manager)(GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager))));
        this.sfx = ((play_sound)(GameObject.Find("SFX").GetComponent(typeof(play_sound))));
        this.bgm = ((play_bgm)(GameObject.Find("BGM").GetComponent(typeof(play_bgm))));
        this.bgm.audio.Stop();
        this.scale = this.gi.GetScale();
        this.black = ((Texture2D)Resources.Load("gui/black", (Type)typeof(Texture2D)));
        // Setting rankState before LoadRes calls ChangePage means that first call is not from
        // NONE, so it plays the button sound.
        rankState = RANK_STATE_WORLD;
        rankStateBefore = RANK_STATE_WORLD;
        this.isHelp = false;
        // Start does not return until all resources are loaded and isLoaded is true.
        yield return
            (Coroutine)StartCoroutine_Auto(this.LoadRes());
    }

    /// <summary>
    /// Loads this screen's assets, works out the layout, then shows the page components. Everything
    /// before the 0.5 s wait sets up data only; isLoaded is set at the very end.
    /// </summary>
    public virtual IEnumerator LoadRes()
    {
        string path = RuntimeServices.op_Addition(this.gi.GetAssetBundlePath(), "ui_rank.ab");
        // The bundle has to be fully loaded by the manager before GetAssetObj can return it.
        yield return (Coroutine)this.abm.StartCoroutine_Auto(this.abm.LoadAsset(path));
        this.abObj = this.abm.GetAssetObj(path);
        // Only entry 0 of bg_bottom is drawn here, as the list back.
        this.bg_bottom = new Texture2D[3];
        this.bg_bottom[0] = ((Texture2D)this.abObj.Load("Rank_Bg", (Type)typeof(Texture2D)));
        this.bg_bottom[1] = ((Texture2D)this.abObj.Load("Rank_Bg_Line0", (Type)typeof(Texture2D)));
        this.bg_bottom[2] = ((Texture2D)this.abObj.Load("Rank_Bg_Line1", (Type)typeof(Texture2D)));
        this.btBackHalfLine = ((Texture2D)this.abObj.Load("Rank_Bg_Line0", (Type)typeof(Texture2D)));
        // These five-entry arrays are indexed directly by page id 0 to 4: header, band-top,
        // band-middle and band-bottom art for each page.
        this.btBackMenuLine = new Texture2D[5];
        this.btBackMenuLine[0] = ((Texture2D)this.abObj.Load("Rank_TotalRank_Menu_Bg", (Type)typeof(Texture2D)));
        this.btBackMenuLine[1] = ((Texture2D)this.abObj.Load("Rank_LocalRank_Menu_Bg", (Type)typeof(Texture2D)));
        this.btBackMenuLine[2] = ((Texture2D)this.abObj.Load("Rank_RivalRank_Menu_Bg", (Type)typeof(Texture2D)));
        this.btBackMenuLine[3] = ((Texture2D)this.abObj.Load("Rank_ArcadeRank_Menu_Bg", (Type)typeof(Texture2D)));
        this.btBackMenuLine[4] = ((Texture2D)this.abObj.Load("Rank_HallofFame_Menu_Bg", (Type)typeof(Texture2D)));
        this.btBack = new Texture2D[5];
        this.btBack[0] = ((Texture2D)this.abObj.Load("Rank_TotalRank_Top", (Type)typeof(Texture2D)));
        this.btBack[1] = ((Texture2D)this.abObj.Load("Rank_LocalRank_Top", (Type)typeof(Texture2D)));
        this.btBack[2] = ((Texture2D)this.abObj.Load("Rank_RivalRank_Top", (Type)typeof(Texture2D)));
        this.btBack[3] = ((Texture2D)this.abObj.Load("Rank_ArcadeRank_Top", (Type)typeof(Texture2D)));
        this.btBack[4] = ((Texture2D)this.abObj.Load("Rank_HallofFame_Top", (Type)typeof(Texture2D)));
        this.btBackTop = new Texture2D[5];
        this.btBackTop[0] = ((Texture2D)this.abObj.Load("Rank_TotalRank_Top01", (Type)typeof(Texture2D)));
        this.btBackTop[1] = ((Texture2D)this.abObj.Load("Rank_LocalRank_Top01", (Type)typeof(Texture2D)));
        this.btBackTop[2] = ((Texture2D)this.abObj.Load("Rank_RivalRank_Top01", (Type)typeof(Texture2D)));
        this.btBackTop[3] = ((Texture2D)this.abObj.Load("Rank_ArcadeRank_Top01", (Type)typeof(Texture2D)));
        this.btBackTop[4] = ((Texture2D)this.abObj.Load("Rank_HallofFame_Top01", (Type)typeof(Texture2D)));
        this.btBackMiddle = new Texture2D[5];
        this.btBackMiddle[0] = ((Texture2D)this.abObj.Load("Rank_TotalRank_Top02", (Type)typeof(Texture2D)));
        this.btBackMiddle[1] = ((Texture2D)this.abObj.Load("Rank_LocalRank_Top02", (Type)typeof(Texture2D)));
        this.btBackMiddle[2] = ((Texture2D)this.abObj.Load("Rank_RivalRank_Top02", (Type)typeof(Texture2D)));
        this.btBackMiddle[3] = ((Texture2D)this.abObj.Load("Rank_ArcadeRank_Top02", (Type)typeof(Texture2D)));
        this.btBackMiddle[4] = ((Texture2D)this.abObj.Load("Rank_HallofFame_Top02", (Type)typeof(Texture2D)));
        this.btBackBottom = new Texture2D[5];
        this.btBackBottom[0] = ((Texture2D)this.abObj.Load("Rank_TotalRank_Top03", (Type)typeof(Texture2D)));
        this.btBackBottom[1] = ((Texture2D)this.abObj.Load("Rank_LocalRank_Top03", (Type)typeof(Texture2D)));
        this.btBackBottom[2] = ((Texture2D)this.abObj.Load("Rank_RivalRank_Top03", (Type)typeof(Texture2D)));
        this.btBackBottom[3] = ((Texture2D)this.abObj.Load("Rank_ArcadeRank_Top03", (Type)typeof(Texture2D)));
        this.btBackBottom[4] = ((Texture2D)this.abObj.Load("Rank_HallofFame_Top03", (Type)typeof(Texture2D)));
        this.btBackWorldSub = ((Texture2D)this.abObj.Load("Rank_Top_text", (Type)typeof(Texture2D)));
        // Twenty-one honor icons, seven groups of three, shared with four list components further
        // down.
        this.btHonor = new Texture2D[21];
        this.btHonor[0] = ((Texture2D)this.abObj.Load("Icon_Honor_Unbeaten_01", (Type)typeof(Texture2D)));
        this.btHonor[1] = ((Texture2D)this.abObj.Load("Icon_Honor_Unbeaten_02", (Type)typeof(Texture2D)));
        this.btHonor[2] = ((Texture2D)this.abObj.Load("Icon_Honor_Unbeaten_03", (Type)typeof(Texture2D)));
        this.btHonor[3] = ((Texture2D)this.abObj.Load("Icon_Honor_MrPerfect_01", (Type)typeof(Texture2D)));
        this.btHonor[4] = ((Texture2D)this.abObj.Load("Icon_Honor_MrPerfect_02", (Type)typeof(Texture2D)));
        this.btHonor[5] = ((Texture2D)this.abObj.Load("Icon_Honor_MrPerfect_03", (Type)typeof(Texture2D)));
        this.btHonor[6] = ((Texture2D)this.abObj.Load("Icon_Honor_Drum_01", (Type)typeof(Texture2D)));
        this.btHonor[7] = ((Texture2D)this.abObj.Load("Icon_Honor_Drum_02", (Type)typeof(Texture2D)));
        this.btHonor[8] = ((Texture2D)this.abObj.Load("Icon_Honor_Drum_03", (Type)typeof(Texture2D)));
        this.btHonor[9] = ((Texture2D)this.abObj.Load("Icon_Honor_Kill_01", (Type)typeof(Texture2D)));
        this.btHonor[10] = ((Texture2D)this.abObj.Load("Icon_Honor_Kill_02", (Type)typeof(Texture2D)));
        this.btHonor[11] = ((Texture2D)this.abObj.Load("Icon_Honor_Kill_03", (Type)typeof(Texture2D)));
        this.btHonor[12] = ((Texture2D)this.abObj.Load("Icon_Honor_DavidGoalath_01", (Type)typeof(Texture2D)));
        this.btHonor[13] = ((Texture2D)this.abObj.Load("Icon_Honor_DavidGoalath_02", (Type)typeof(Texture2D)));
        this.btHonor[14] = ((Texture2D)this.abObj.Load("Icon_Honor_DavidGoalath_03", (Type)typeof(Texture2D)));
        this.btHonor[15] = ((Texture2D)this.abObj.Load("Icon_Honor_Armed_01", (Type)typeof(Texture2D)));
        this.btHonor[16] = ((Texture2D)this.abObj.Load("Icon_Honor_Armed_02", (Type)typeof(Texture2D)));
        this.btHonor[17] = ((Texture2D)this.abObj.Load("Icon_Honor_Armed_03", (Type)typeof(Texture2D)));
        this.btHonor[18] = ((Texture2D)this.abObj.Load("Icon_Honor_dia_01", (Type)typeof(Texture2D)));
        this.btHonor[19] = ((Texture2D)this.abObj.Load("Icon_Honor_dia_02", (Type)typeof(Texture2D)));
        this.btHonor[20] = ((Texture2D)this.abObj.Load("Icon_Honor_dia_03", (Type)typeof(Texture2D)));
        // Width-fit factor: screen width divided by the world header's texture width. For example,
        // a screen width of 1280 and a texture width of 640 give idx 2, so the header height
        // doubles too.
        float idx =
            UnityBuiltins.parseFloat(this.gi.width) /
            ((Texture)((Texture)this.btBack[0])).width;
        ((rank_list_world)this.scWorld).SetTopMenu(((Texture)((Texture)this.btBack[0]))
                .height*
            idx);
        ((rank_list_arcade)this.scArcade).SetTopMenu(((Texture)((Texture)this.btBack[0]))
                .height*
            idx);
        // Header area: full screen width, with the world header's height scaled by idx.
        this.rcBack = new Rect((float)0, (float)0, (float)this.gi.width,
            ((Texture)((Texture)this.btBack[0])).height*idx);
        // The sum of the three texture heights uses checked integer addition before scaling. Only
        // this rect's x (0) is read later, as the slide-in target and the list-back x.
        this.rcBG_top = new Rect((float)0, (float)0, (float)this.gi.width,
            checked(
            ((Texture)((Texture)this.btBackTop[0])).height+
            ((Texture)((Texture)this.btBackTop[1])).height+
            ((Texture)((Texture)this.btBackTop[2])).height)*
            idx);
        // List area: from the bottom of the header to the bottom of the screen.
        this.rcBG_bottom = new Rect((float)0, this.rcBack.height, (float)this.gi.width,
            this.gi.height-this.rcBack.height);
        // Divider line at 44% of screen height, full width, with its height scaled by scale rather
        // than idx.
        this.rcBackHalfLine = new Rect(
            this.gi.width*this.scale*(float)0,
            this.gi.height*(float)0.44,
            (float)this.gi.width,
            ((Texture)((Texture)this.btBackHalfLine)).height*this.scale);
        // Menu line art aligned to the right edge, 10 scaled units below the top of the list area.
        this.rcBackMenuLine = new Rect(
            this.gi.width-
            (((Texture)((Texture)this.btBackMenuLine[0]))).width*this.scale,
            this.rcBG_bottom.y+(10*this.scale),
            ((Texture)((Texture)this.btBackMenuLine[0]))
            .width*this.scale,
            ((Texture)((Texture)this.btBackMenuLine[0]))
            .height*this.scale);
        // The first of three stacked header bands. It starts one third of the way down the header
        // and has the top-band height; the middle and bottom bands sit one and two heights lower.
        this.rcBackArcade = new Rect((float)0, this.rcBack.height/(float)3, (float)this.gi.width,
            ((Texture)((Texture)this.btBackTop[0])).height*idx);
        // Only width and height are used; the subtitle's x comes from the scroll offsets and its y
        // from rcBackArcade.
        this.rcBackWorldSub = new Rect((float)0, (float)0, ((Texture)((Texture)this.btBackWorldSub))
            .width*idx, ((Texture)((Texture)this.btBackWorldSub))
            .height*idx);
        ((rank_side_menu)this.scSideMenu).LoadRes(this.abObj);
        ((rank_list_world)this.scWorld).LoadRes(this.abObj);
        ((rank_list_local)this.scLocal).LoadRes(this.abObj);
        ((rank_list_rival)this.scRival).LoadRes(this.abObj);
        ((rank_list_arcade)this.scArcade).LoadRes(this.abObj);
        ((rank_list_fame)this.scFame).LoadRes(this.abObj);
        // Each page component gets the bundle before any of them is told to show.
        yield return (WaitForSeconds)new WaitForSeconds((float)0.5);
        ((rank_side_menu)this.scSideMenu).ShowRankSideMenu();
        ((rank_list_world)this.scWorld)
            .StartCoroutine_Auto(((rank_list_world)this.scWorld).ShowListWorld());
        ((rank_list_local)this.scLocal).ShowListLocal();
        ((rank_list_rival)this.scRival).ShowListRival();
        ((rank_list_arcade)this.scArcade)
            .StartCoroutine_Auto(((rank_list_arcade)this.scArcade).ShowListArcade());
        ((rank_list_fame)this.scFame).ShowListFame();
        ((rank_help)this.scHelp).ShowHelp();
        // Reads the help text synchronously; a file that cannot be opened throws here and ends
        // LoadRes before isLoaded is set.
        this.LoadTextHelp();
        isSlideIn_first = false;
        isSlideOut = false;
        isEvent = false;
        // Normal slide speed for the first page change.
        this.gabTime = (float)7;
        ((rank_list_world)this.scWorld).LoadTexture2D(this.btHonor);
        ((rank_list_local)this.scLocal).LoadTexture2D(this.btHonor);
        ((rank_list_rival)this.scRival).LoadTexture2D(this.btHonor);
        ((rank_list_arcade)this.scArcade).LoadTexture2D(this.btHonor);
        // Shows the world page and requests its data; rankStateBefore becomes WORLD because Start
        // set rankState to WORLD.
        this.ChangePage(RANK_STATE_WORLD);
        // Starts the list-back fade-in and both subtitle scroll clocks from this moment.
        this.bgFadeTime = Time.time;
        this.worldTime = Time.time;
        this.worldTime_1 = Time.time;
        this.isSubMove = false;
        // Both subtitle copies start one text-width left of the clip area, so they scroll in from
        // the left.
        slideWordSub = -((Rect)this.rcBackWorldSub).width;
        slideWordSub_1 = -((Rect)this.rcBackWorldSub).width;
        // Set last so OnGUI and Update only run their work once every rect and texture above
        // exists.
        this.isLoaded = true;
    }

    /// <summary>
    /// Runs only while the bundle reference is still a live Unity object. On the fade-out path
    /// ReleaseScene has already nulled abObj, so this body is skipped there.
    /// </summary>
    public virtual void UnloadResources()
    {
        if ((AssetBundle)((AssetBundle)this.abObj))
        {
            ((assetbundle_manager)this.abm)
                .UnloadAsset((AssetBundle)((AssetBundle)this.abObj));
            this.abObj = null;
            this.abm = null;
        }
    }

    /// <summary>
    /// Reads the whole raw help file as UTF-8, splits it with game_info.StringParser on the '^'
    /// separator, and passes the pieces to the help component.
    /// </summary>
    public virtual void LoadTextHelp()
    {
        string path = RuntimeServices.op_Addition(this.gi.GetAssetBundleRawPath(), "help_rank_0.txt");
        FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read);
        // The checked cast throws OverflowException for a file longer than int.MaxValue bytes.
        byte[] bytes = new byte[checked((int)f.Length)];
        f.Read(bytes, 0, bytes.Length);
        f.Close();
        string helpDesc = System.Text.Encoding.UTF8
            .GetString(bytes, 0, bytes.Length);
        UnityScript.Lang.Array helps = ((game_info)this.gi).StringParser(helpDesc, "^");
        ((rank_help)this.scHelp).helpTextList(helps);
    }

    /// <summary>
    /// Stores the help flag and tells every component on this GameObject to show the side menu only
    /// when help is off.
    /// </summary>
    public virtual void IsHelp(bool idx)
    {
        this.isHelp = idx;
        this.SendMessage("IsShowSideMenu", (object)!this.isHelp);
    }

    /// <summary>
    /// Unloads the bundle with no null check and drops the reference; called before the scene
    /// change.
    /// </summary>
    public virtual void ReleaseScene()
    {
        ((assetbundle_manager)this.abm).UnloadAsset((AssetBundle)((AssetBundle)this.abObj));
        this.abObj = null;
    }

    /// <summary>
    /// Passes on whether the hall-of-fame list is blocking key input.
    /// </summary>
    public virtual bool IsFameKeyBlock()
    {
        return ((rank_list_fame)this.scFame).IsKeyBlock();
    }

    /// <summary>
    /// Sent once by Update after loading: the slide sound plays 0.15 s later, then the 'sub01'
    /// track one second after that.
    /// </summary>
    public virtual IEnumerator FirstUpdate()
    {
        yield return (WaitForSeconds)new WaitForSeconds((float)0.15);
        ((play_sound)this.sfx).PlayDouble(play_sound.SFX_SLIDE_03);
        yield return (WaitForSeconds)new WaitForSeconds((float)1);
        ((play_bgm)this.bgm).PlayBGM("sub01");
    }

    public virtual void Update()
    {
        // Both flags are needed: isFirstUpdate makes this one-shot, and isLoaded delays it until
        // LoadRes is done.
        if (this.isFirstUpdate && this.isLoaded)
        {
            this.SendMessage("FirstUpdate");
            this.isFirstUpdate = false;
        }
        // The subtitle clocks advance every frame, whichever page is shown.
        this.Update_SubText();
    }

    /// <summary>
    /// Scrolls the world subtitle across 1.5 screen widths over 10 s (elapsed time times 0.1). Past
    /// the halfway point a second copy starts, so two copies run half a cycle apart.
    /// </summary>
    public virtual void Update_SubText()
    {
        // Mathf.Lerp clamps t to 0..1, so subMove stops exactly at the end value. That exact value
        // is what the equality checks below rely on.
        this.subMove = Mathf
            .Lerp((float)0,
                this.gi.width*(float)1.5,
                (Time.time-this.worldTime)*(float)0.1);
        // With a width of 1280 the end is 1920 and the halfway point 960, reached just after 5 s.
        // isSubMove is never cleared here, so the second copy keeps cycling from then on.
        if (this.subMove > this.gi.width*(float)1.5*(float)0.5 && !this.isSubMove)
        {
            this.isSubMove = true;
            this.worldTime_1 = Time.time;
        }
        // At the clamped end, the first copy jumps back to its left start and its clock restarts.
        if (this.subMove == UnityBuiltins.parseFloat(this.gi.width*(float)1.5))
        {
            this.subMove = 0f;
            slideWordSub = -((Rect)this.rcBackWorldSub).width;
            this.worldTime = Time.time;
        }
        // subMove_1 is advanced in DrawWorldSubTitle during OnGUI, so this reset fires only while
        // that method keeps running.
        if (this.subMove_1 == UnityBuiltins.parseFloat(this.gi.width*(float)1.5))
        {
            this.subMove_1 = 0f;
            slideWordSub_1 = -((Rect)this.rcBackWorldSub).width;
            this.worldTime_1 = Time.time;
        }
    }

    /// <summary>
    /// Requests data for the new page (nothing is requested for LOCAL or RIVAL) and starts the
    /// header slide from the current page to page. Passing the current page slides a page's bands
    /// over themselves.
    /// </summary>
    public virtual void ChangePage(int page)
    {
        if (page == RANK_STATE_WORLD)
        {
            GameObject.Find("Network")
                .SendMessage("SendGetRankingWorld");
        }
        else if (page == RANK_STATE_LOCAL || page == RANK_STATE_RIVAL)
        {
        }
        else if (page == RANK_STATE_ARCADE)
        {
            GameObject.Find("Network")
                .SendMessage("SendGetRankingArcade");
        }
        else if (page == RANK_STATE_FAME)
        {
            // The hall-of-fame page is first told to use contest mode, then the contest ranking is
            // requested.
            this.SendMessage("isContestTrue");
            GameObject.Find("Network")
                .SendMessage("SendGetRankingFameContest");
        }
        // The button click is skipped only while rankState is NONE; the slide sound plays in every
        // case.
        if (rankState != RANK_STATE_NONE)
            this.sfx.Play(play_sound.SFX_BUTTON_02);
        ((play_sound)this.sfx).PlayDouble(play_sound.SFX_SLIDE_02);
        // The outgoing page is saved before rankState changes, so DrawBackground can slide the old
        // bands out while the new ones slide in.
        rankStateBefore = rankState;
        isSlideIn_first = true;
        slideLeft_first = this.gi.width;
        this.startTime = Time.time;
        // Starts the periodic OnEvent replay timed in OnGUI.
        isEvent = true;
        this.startEventTime = Time.time;
        second = true;
        rankState = page;
        this.gabTime = (float)7;
        slideWordSub = -((Rect)this.rcBackWorldSub).width;
        slideWordSub_1 = -((Rect)this.rcBackWorldSub).width;
    }

    /// <summary>
    /// Sent every 5 s by OnGUI: it replays the slide-in at the slower gabTime of 3, with the
    /// previous page set equal to the current one, so the header animates over itself.
    /// </summary>
    public virtual void OnEvent()
    {
        isSlideIn_first = true;
        slideLeft_first = this.gi.width;
        this.startTime = Time.time;
        second = true;
        rankStateBefore = rankState;
        this.gabTime = (float)3;
    }

    /// <summary>
    /// Clears isLoaded first so OnGUI stops drawing before the bundle is unloaded, then releases
    /// the scene. Only 'Main' and 'Shop' load a new scene; any other name leaves the screen empty
    /// and unloaded.
    /// </summary>
    public virtual void OnFadeOutComplete(string fn)
    {
        this.isLoaded = false;
        ((rank_controller)this).ReleaseScene();
        // SendMessage reaches UnloadResources on every component of this GameObject, not only this
        // one.
        this.SendMessage("UnloadResources");
        if (fn == "Main")
            Application.LoadLevel("main");
        else if (fn == "Shop")
            Application.LoadLevel("shop");
    }

    public virtual void OnFadeInComplete(string fn)
    {
    }

    /// <summary>
    /// Loading flags set by messages from elsewhere.
    /// </summary>
    public virtual void OnBeginLoading()
    {
        this.isLoading = true;
    }

    public virtual void OnEndLoading()
    {
        this.isLoading = false;
    }

    /// <summary>
    /// Hands received data to the ExtractRanking of the page current when this starts, and waits
    /// for it to finish. WORLD, ARCADE and FAME wait 0.1 s first. NONE and HELP do nothing, and a
    /// page change during the wait does not redirect the data.
    /// </summary>
    public virtual IEnumerator OnRecvRanking()
    {
        // Captured once, so every branch below works on the page current at entry.
        int state = rankState;
        if (state == RANK_STATE_WORLD)
        {
            yield return (WaitForSeconds)new WaitForSeconds((float)0.1);
            yield return (Coroutine)
                ((rank_list_world)this.scWorld).StartCoroutine_Auto(
                    ((rank_list_world)this.scWorld)
                    .ExtractRanking());
        }
        else if (state == RANK_STATE_LOCAL)
        {
            yield return (Coroutine)
                ((rank_list_local)this.scLocal).StartCoroutine_Auto(
                    ((rank_list_local)this.scLocal)
                    .ExtractRanking());
        }
        else if (state == RANK_STATE_RIVAL)
        {
            yield return (Coroutine)
                ((rank_list_rival)this.scRival).StartCoroutine_Auto(
                    ((rank_list_rival)this.scRival)
                    .ExtractRanking());
        }
        else if (state == RANK_STATE_ARCADE)
        {
            yield return (WaitForSeconds)new WaitForSeconds((float)0.1);
            yield return (Coroutine)
                ((rank_list_arcade)this.scArcade).StartCoroutine_Auto(
                    ((rank_list_arcade)this.scArcade)
                    .ExtractRanking());
        }
        else if (state == RANK_STATE_FAME)
        {
            yield return (WaitForSeconds)new WaitForSeconds((float)0.1);
            yield return (Coroutine)
                ((rank_list_fame)this.scFame).StartCoroutine_Auto(
                    ((rank_list_fame)this.scFame)
                    .ExtractRanking());
        }
    }

    /// <summary>
    /// Returns to rankStateBefore and repeats ChangePage's request, sounds and slide setup.
    /// rankStateBefore is left unchanged, so both band sets show the same page.
    /// </summary>
    public virtual void ChangeBeforePage()
    {
        rankState = rankStateBefore;
        // Branches on the restored page, with the same requests as ChangePage.
        if (rankState == RANK_STATE_WORLD)
        {
            GameObject.Find("Network")
                .SendMessage("SendGetRankingWorld");
        }
        else if (rankState == RANK_STATE_LOCAL || rankState == RANK_STATE_RIVAL)
        {
        }
        else if (rankState == RANK_STATE_ARCADE)
        {
            GameObject.Find("Network")
                .SendMessage("SendGetRankingArcade");
        }
        else if (rankState == RANK_STATE_FAME)
        {
            this.SendMessage("isContestTrue");
            GameObject.Find("Network")
                .SendMessage("SendGetRankingFameContest");
        }
        if (rankState != RANK_STATE_NONE)
            this.sfx.Play(play_sound.SFX_BUTTON_02);
        ((play_sound)this.sfx).PlayDouble(play_sound.SFX_SLIDE_02);
        isSlideIn_first = true;
        slideLeft_first = this.gi.width;
        this.startTime = Time.time;
        isEvent = true;
        // Unlike ChangePage, this also restarts the event timer lerp from 0.
        this.eventLoop = (float)0;
        this.startEventTime = Time.time;
        second = true;
        this.gabTime = (float)7;
        slideWordSub = -((Rect)this.rcBackWorldSub).width;
        slideWordSub_1 = -((Rect)this.rcBackWorldSub).width;
    }

    /// <summary>
    /// Once loaded, it advances the event timer and the three slide animations each frame, then
    /// draws the current page's background, list and side menu, and then the fader, the debug FPS
    /// counter and game_info's overlay on top.
    /// </summary>
    public virtual void OnGUI()
    {
        if (!this.isLoaded) return;
        ((game_info)this.gi).SetGUIMatrix();
        // Skipped on the help page: OnEvent would copy HELP (5) into rankStateBefore, which
        // indexes the five-entry arrays in DrawHelpBackground.
        if (isEvent && rankState != RANK_STATE_HELP)
        {
            // Goes from 1 to 3 with t = elapsed times 0.2, so it reaches the clamped end after 5
            // s, restarts the period and sends OnEvent.
            this.eventLoop = Mathf
                .Lerp((float)1,
                    (float)3,
                    (Time.time-this.startEventTime)*(float)0.2);
            if (this.eventLoop == UnityBuiltins.parseFloat((float)3))
            {
                this.eventLoop = (float)1;
                this.startEventTime = Time.time;
                this.SendMessage("OnEvent");
            }
        }
        if (isSlideIn_first)
        {
            // The first band moves from the right screen edge to x 0. With gabTime 7 this takes
            // about 0.14 s, and the int cast truncates each step.
            slideLeft_first = checked((int) Mathf
                .Lerp((float)this.gi.width,
                    ((Rect)this.rcBG_top).x,
                    (Time.time-this.startTime)*this.gabTime));
            // Landing hands over to the second band, which starts its own slide from the right
            // edge.
            if (slideLeft_first == UnityBuiltins.parseInt(((Rect)this.rcBG_top).x))
            {
                isSlideIn_first = false;
                isSlideIn_second = true;
                slideLeft_second = this.gi.width;
                this.startTime = Time.time;
            }
            // Halfway through (below 640 for a width of 1280) the old page's middle band starts
            // sliding out to the right, once per slide thanks to the second flag.
            if (slideLeft_first < this.gi.width/2 && second)
            {
                isSlideOut = true;
                this.startTime1 = Time.time;
                slideRight = 0;
                second = false;
            }
        }
        if (isSlideOut)
        {
            // The middle band slides out from 0 to the screen width at the same gabTime speed.
            slideRight = checked((int) Mathf
                .Lerp((float)0,
                    (float)this.gi.width,
                    (Time.time-this.startTime1)*this.gabTime));
            if (slideRight == this.gi.width)
            {
                isSlideOut = false;
                isShow = false;
            }
        }
        else
        {
            // While idle, slideRight sits at the screen width, so DrawBackground draws the new
            // middle band at x 0.
            slideRight = this.gi.width;
        }
        if (isSlideIn_second)
        {
            // The second band runs the same lerp as the first, starting from the time the first
            // band landed.
            slideLeft_second = checked((int) Mathf
                .Lerp((float)this.gi.width,
                    ((Rect)this.rcBG_top).x,
                    (Time.time-this.startTime)*this.gabTime));
            if (slideLeft_second == UnityBuiltins.parseInt(((Rect)this.rcBG_top).x))
                isSlideIn_second = false;
        }
        else
        {
            // While idle, the second band rests at x 0.
            slideLeft_second = checked((int)((Rect)this.rcBG_top).x);
        }
        GUI.skin = this.scrollSkin;
        // Each page draws its own list and the side menu over its background; the help page has no
        // side menu.
        int state = rankState;
        if (state == RANK_STATE_WORLD)
        {
            ((rank_controller)this).DrawHelpBackground();
            ((rank_controller)this).DrawBackground();
            GUI.DrawTexture(new Rect(((Rect)this.rcBackHalfLine).x,
                    ((Rect)this.rcBackHalfLine).y,
                    ((Rect)this.rcBackHalfLine).width,
                    ((Rect)this.rcBackHalfLine).height),
                (Texture)this.btBackHalfLine);
            ((rank_list_world)this.scWorld).DrawGUI();
            ((rank_side_menu)this.scSideMenu).DrawGUI();
        }
        else if (state == RANK_STATE_LOCAL)
        {
            ((rank_controller)this).DrawBackground();
            GUI.DrawTexture(new Rect(((Rect)this.rcBackHalfLine).x,
                    ((Rect)this.rcBackHalfLine).y,
                    ((Rect)this.rcBackHalfLine).width,
                    ((Rect)this.rcBackHalfLine).height),
                (Texture)this.btBackHalfLine);
            ((rank_list_local)this.scLocal).DrawGUI();
            ((rank_side_menu)this.scSideMenu).DrawGUI();
        }
        else if (state == RANK_STATE_RIVAL)
        {
            ((rank_controller)this).DrawBackground();
            ((rank_list_rival)this.scRival).DrawGUI();
            ((rank_side_menu)this.scSideMenu).DrawGUI();
        }
        else if (state == RANK_STATE_ARCADE)
        {
            ((rank_controller)this).DrawBackground();
            GUI.DrawTexture(new Rect(((Rect)this.rcBackHalfLine).x,
                    ((Rect)this.rcBackHalfLine).y,
                    ((Rect)this.rcBackHalfLine).width,
                    ((Rect)this.rcBackHalfLine).height),
                (Texture)this.btBackHalfLine);
            ((rank_list_arcade)this.scArcade).DrawGUI();
            ((rank_side_menu)this.scSideMenu).DrawGUI();
        }
        else if (state == RANK_STATE_FAME)
        {
            ((rank_controller)this).DrawBackground();
            ((rank_list_fame)this.scFame).DrawGUI();
            ((rank_side_menu)this.scSideMenu).DrawGUI();
        }
        else if (state == RANK_STATE_HELP)
        {
            ((rank_controller)this).DrawHelpBackground();
            ((rank_help)this.scHelp).DrawGUI();
        }
        ((fader)this.scFader).DrawGUI();
        if (Debug.isDebugBuild)
            ((draw_fps)this.scDrawFPS).DrawGUI();
        ((game_info)this.gi).DrawGUI();
    }

    /// <summary>
    /// Header for page 0 to 4 only. It draws the static header, then each of the old page's three
    /// bands next to the new page's band as it slides, plus the subtitle, list back and menu line.
    /// </summary>
    public virtual void DrawBackground()
    {
        GUI.DrawTexture(new Rect(((Rect)this.rcBack).x,
                ((Rect)this.rcBack).y,
                ((Rect)this.rcBack).width,
                ((Rect)this.rcBack).height),
            (Texture)this.btBack[rankState]);
        if (rankStateBefore != RANK_STATE_NONE)
        {
            // The old top band sits one width left of the new one, so the pair scrolls left
            // together. For example, with width 1280 and slideLeft_first 400, the new band is at
            // 400 and the old one at -880. At 0 the old band would be fully off screen.
            if (slideLeft_first != 0)
                GUI.DrawTexture(new Rect((float)(
                        slideLeft_first+
                        ((Rect)this.rcBackArcade).x-
                        ((Rect)this.rcBackArcade).width),
                        ((Rect)this.rcBackArcade).y,
                        ((Rect)this.rcBackArcade).width,
                        ((Rect)this.rcBackArcade).height),
                    (Texture)this.btBackTop[rankStateBefore]);
            // The old middle band is pushed right by the new one, which is drawn one width to its
            // left; this is skipped once it has left the screen.
            if (slideRight != this.gi.width)
                GUI.DrawTexture(new Rect((float)slideRight,
                        ((Rect)this.rcBackArcade).y+
                        UnityBuiltins
                        .parseInt(((Rect)this.rcBackArcade)
                            .height),
                        ((Rect)this.rcBackArcade).width,
                        ((Rect)this.rcBackArcade).height),
                    (Texture)this.btBackMiddle[rankStateBefore]);
            if (slideLeft_second != 0)
                GUI.DrawTexture(new Rect((float)(
                        slideLeft_second+
                        ((Rect)this.rcBackArcade).x-
                        ((Rect)this.rcBackArcade).width),
                        ((Rect)this.rcBackArcade).y+
                        checked(
                            UnityBuiltins
                                .parseInt(((Rect)this.rcBackArcade).height)*
                            2),
                        ((Rect)this.rcBackArcade).width,
                        ((Rect)this.rcBackArcade).height),
                    (Texture)this.btBackBottom[rankStateBefore]);
        }
        ((rank_controller)this).DrawWorldSubTitle();
        // The new top band is drawn while sliding or at rest at 0.
        if (isSlideIn_first || slideLeft_first == 0)
            GUI.DrawTexture(new Rect((float)(slideLeft_first+
                                             ((Rect)this.rcBackArcade).x),
                    ((Rect)this.rcBackArcade).y,
                    ((Rect)this.rcBackArcade).width,
                    ((Rect)this.rcBackArcade).height),
                (Texture)this.btBackTop[rankState]);
        // The new middle band is at slideRight minus the width, so it is at x 0 once slideRight is
        // at the screen width.
        GUI.DrawTexture(new Rect(
                (float)(slideRight-((Rect)this.rcBackArcade).width),
                ((Rect)this.rcBackArcade).y+
                UnityBuiltins.parseInt(((Rect)this.rcBackArcade).height),
                ((Rect)this.rcBackArcade).width,
                ((Rect)this.rcBackArcade).height),
            (Texture)this.btBackMiddle[rankState]);
        // Idle middle band, offset by the scaled top-texture height. It shows the current page
        // once the first band has landed, and the previous page before that.
        if (!isSlideOut && slideRight == this.gi.width)
            if (!isSlideIn_first || rankStateBefore != RANK_STATE_NONE)
                GUI.DrawTexture(new Rect((float)(
                        slideRight-
                        ((Rect)this.rcBackArcade).width),
                        ((Rect)this.rcBackArcade).y+
                        ((Texture)((Texture)this.btBackTop[0]))
                        .height*this.scale,
                        ((Rect)this.rcBackArcade).width,
                        ((Rect)this.rcBackArcade).height),
                    (Texture)this.btBackMiddle[!isSlideIn_first
                        ? rankState
                        : rankStateBefore]);
        // The old bottom band follows slideLeft_second; at rest (0) it sits one width left, off
        // screen.
        if (rankStateBefore != RANK_STATE_NONE)
            GUI.DrawTexture(new Rect((float)(slideLeft_second-
                                             ((Rect)this.rcBackArcade).width+
                                             ((Rect)this.rcBackArcade).x),
                    ((Rect)this.rcBackArcade).y+
                    ((Rect)this.rcBackArcade).height*(float)2,
                    ((Rect)this.rcBackArcade).width,
                    ((Rect)this.rcBackArcade).height),
                (Texture)this.btBackBottom[rankStateBefore]);
        // The new bottom band appears only after the first band has landed, since that is when the
        // second slide starts.
        if (!isSlideIn_first)
            if (isSlideIn_second || slideLeft_second == 0)
                GUI.DrawTexture(new Rect((float)(slideLeft_second+
                                                 ((Rect)this.rcBackArcade).x),
                        ((Rect)this.rcBackArcade).y+
                        ((Rect)this.rcBackArcade).height*(float)2,
                        ((Rect)this.rcBackArcade).width,
                        ((Rect)this.rcBackArcade).height),
                    (Texture)this.btBackBottom[rankState]);
        ((rank_controller)this).DrawListBack();
        GUI.DrawTexture(new Rect(((Rect)this.rcBackMenuLine).x,
                ((Rect)this.rcBackMenuLine).y,
                ((Rect)this.rcBackMenuLine).width,
                ((Rect)this.rcBackMenuLine).height),
            (Texture)this.btBackMenuLine[rankState]);
    }

    /// <summary>
    /// Help backdrop: the previous page's header and all three bands at rest, then the list back,
    /// with no menu line. It draws nothing while rankStateBefore is NONE.
    /// </summary>
    public virtual void DrawHelpBackground()
    {
        if (rankStateBefore == RANK_STATE_NONE)
            return;
        GUI.DrawTexture(new Rect(((Rect)this.rcBack).x,
                ((Rect)this.rcBack).y,
                ((Rect)this.rcBack).width,
                ((Rect)this.rcBack).height),
            (Texture)this.btBack[rankStateBefore]);
        GUI.DrawTexture(new Rect(((Rect)this.rcBackArcade).x,
                ((Rect)this.rcBackArcade).y,
                ((Rect)this.rcBackArcade).width,
                ((Rect)this.rcBackArcade).height),
            (Texture)this.btBackTop[rankStateBefore]);
        GUI.DrawTexture(new Rect(((Rect)this.rcBackArcade).x,
                ((Rect)this.rcBackArcade).y+
                UnityBuiltins.parseInt(((Rect)this.rcBackArcade).height),
                ((Rect)this.rcBackArcade).width,
                ((Rect)this.rcBackArcade).height),
            (Texture)this.btBackMiddle[rankStateBefore]);
        GUI.DrawTexture(new Rect(((Rect)this.rcBackArcade).x,
                ((Rect)this.rcBackArcade).y+
                checked(
                    UnityBuiltins
                        .parseInt(((Rect)this.rcBackArcade).height)*
                    2),
                ((Rect)this.rcBackArcade).width,
                ((Rect)this.rcBackArcade).height),
            (Texture)this.btBackBottom[rankStateBefore]);
        ((rank_controller)this).DrawListBack();
    }

    /// <summary>
    /// Draws the list back over the list area. While a fade runs, GUI alpha rises from 0 to 1 over
    /// about 0.29 s (elapsed times 3.5), then bgFadeTime returns to -1 so later frames draw it
    /// opaque.
    /// </summary>
    public virtual void DrawListBack()
    {
        if (!(this.bgFadeTime < 0))
        {
            float a = Mathf
                .Lerp((float)0,
                    (float)1,
                    (Time.time-this.bgFadeTime)*(float)3.5);
            Color b = GUI.color;
            b.a = a;
            GUI.color = b;
            // Checked after assigning, so the frame that reaches full alpha ends the fade.
            if (GUI.color.a >= (float)1)
                this.bgFadeTime = -1f;
            GUI.DrawTexture(new Rect(((Rect)this.rcBG_top).x,
                    ((Rect)this.rcBG_bottom).y,
                    ((Rect)this.rcBG_bottom).width,
                    ((Rect)this.rcBG_bottom).height),
                (Texture)this.bg_bottom[0]);
            // Alpha is put back to 1 so everything drawn later in this OnGUI is opaque.
            a = (float)1;
            b = GUI.color;
            b.a = a;
            GUI.color = b;
        }
        else
        {
            GUI.DrawTexture(new Rect(((Rect)this.rcBG_top).x,
                    ((Rect)this.rcBG_bottom).y,
                    ((Rect)this.rcBG_bottom).width,
                    ((Rect)this.rcBG_bottom).height),
                (Texture)this.bg_bottom[0]);
        }
    }

    /// <summary>
    /// Draws the scrolling subtitle inside a clip group starting at x 10, 79% of the screen wide
    /// and 100 units high, so coordinates inside are relative to that group.
    /// </summary>
    public virtual void DrawWorldSubTitle()
    {
        bool trur = true;
        GUI.BeginGroup(new Rect((float)10,
            (float)0,
            (float)((float)this.gi.width*(float)0.79),
            (float)100));
        // The second copy's offset is advanced here, once per OnGUI call, whichever page is shown;
        // Update_SubText only resets it.
        if (this.isSubMove == trur)
            this.subMove_1 = Mathf
                .Lerp((float)0,
                    this.gi.width*(float)1.5,
                    (Time.time-this.worldTime_1)*(float)0.1);
        if (rankState == RANK_STATE_WORLD)
        {
            // The copy sits one band height above the top band and moves right from its negative
            // start offset.
            GUI.DrawTexture(new Rect(
                    (float)(slideWordSub+this.subMove),
                    ((Rect)this.rcBackArcade).y-
                    ((Rect)this.rcBackArcade).height,
                    ((Rect)this.rcBackWorldSub).width,
                    ((Rect)this.rcBackWorldSub).height),
                (Texture)this.btBackWorldSub);
            if (this.isSubMove == trur)
                GUI.DrawTexture(new Rect(
                        (float)(
                        slideWordSub_1+
                        (float)this.subMove_1),
                        ((Rect)this.rcBackArcade).y-
                        ((Rect)this.rcBackArcade).height,
                        ((Rect)this.rcBackWorldSub).width,
                        ((Rect)this.rcBackWorldSub).height),
                    (Texture)this.btBackWorldSub);
        }
        // EndGroup is outside the page check, so it pairs with BeginGroup on every page.
        GUI.EndGroup();
    }
}
