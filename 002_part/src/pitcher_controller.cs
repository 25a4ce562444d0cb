/*
 * Controls a pitcher character: it loads and places the character's model, builds control-point
 * paths for the regular and special pitches, samples the special paths into point arrays, and
 * spawns ball objects that fly a chosen pitch. Setup runs in this order: InitPlayerMode or
 * InitPIPMode fetches the scene objects, then LoadPitcherObj places the model and calls
 * SetupPitchingStyle. SetupPitchingStyle sends a message to SetupMagicBall, which regenerates the
 * special paths, samples each one with bspline and finally sets isLoaded. Each throw path waits
 * for isLoaded and pitcherObj, picks a pitch index, speed and aim offset in its own way, and ends
 * in ThrowPitchBallDirect or ThrowMagicBallDirect. The character data in ci is shared state: this
 * component writes curvs, wh and pts into its pitchings and magicBalls arrays.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using String = System.String;

/// <summary>
/// Component for the pitcher's anchor object. Its transform sets where the model stands and faces,
/// and it becomes the model's parent.
/// </summary>
[Serializable]
public class pitcher_controller : MonoBehaviour
{
    /// <summary>
    /// Clip played on pitcherObj when a throw starts; both throw paths use it.
    /// </summary>
    private string aniPitch = "p_pitch01";

    /// <summary>
    /// Idle clip that ResetMotion plays after the model is set up.
    /// </summary>
    private string aniReady = "p_ready01";

    /// <summary>
    /// The character's model. It is either loaded or reused by LoadPitcherObj, parented under this
    /// transform, and kept equal to ci.obj.
    /// </summary>
    public GameObject pitcherObj;

    public GameObject particleObj;

    /// <summary>
    /// Character whose pitchings and magicBalls arrays receive the paths, spread boxes and samples
    /// built here. It is set by LoadPitcherObj, or from gi.curChar in InitPIPMode.
    /// </summary>
    public CharInfo ci;

    /// <summary>
    /// Assigned only by the two Init methods. LoadPitcherObj and the throw coroutines read it, so
    /// one of those methods must run first.
    /// </summary>
    private game_info gi;

    /// <summary>
    /// Only InitPlayerMode assigns this field. That is why the throw methods play the pitch sound
    /// only when isPIP is false.
    /// </summary>
    private play_sound sfx;

    /// <summary>
    /// Template cloned once per throw, at the origin. The Init methods choose between ball_l and
    /// ball_h.
    /// </summary>
    private GameObject ballMaster;

    /// <summary>
    /// The ball most recently spawned by either throw path. GetPitchedBall returns it, and it is
    /// passed as the argument of magic-ball cut-scene messages.
    /// </summary>
    private GameObject pitchedBall;

    private GameObject mainCameraObj;

    /// <summary>
    /// Set at the end of SetupMagicBall. Until then, the throw coroutines wait a frame at a time
    /// together with a check on pitcherObj.
    /// </summary>
    private bool isLoaded;

    /// <summary>
    /// Set only by InitPIPMode. It switches cameras, tags, batter lookup, sound and network sending
    /// throughout the throw code.
    /// </summary>
    private bool isPIP;

    /// <summary>
    /// Sample count bspline writes into each pts array: 99 computed points plus the final control
    /// point, 100 in all.
    /// </summary>
    private float resolution = 100;

    /// <summary>
    /// Pitch index picked by ThrowPitchArcadePhase's phase branches and by ThrowPitchBallRandom.
    /// </summary>
    private int sel = -1;

    /// <summary>
    /// 0 when SetupPitchingStyle is called with left false, and 1 when left is true. The magic-ball
    /// generators negate x when it is 1.
    /// </summary>
    private int pitchHand;

    /// <summary>
    /// Selects which table row the path builders use. Only 0, 1 and 2 have rows, so any other value
    /// leaves the style-specific points at zero.
    /// </summary>
    private int pitchStyle;

    /// <summary>
    /// Step read by ThrowPitchArcadePhase to set the choice of pitches and the aim spread. It is
    /// written through SetPhase.
    /// </summary>
    private int phase;

    /// <summary>
    /// Used only in user-vs-user mode outside PIP, to send each throw's index, speed and offsets.
    /// </summary>
    private NetAdaptor scNet;

    /// <summary>
    /// Per-pitch weight shift for ThrowPitchBallSingle, paired index by index with pitchRateTable
    /// and scaled by whNum.
    /// </summary>
    private float[] wtTable;

    /// <summary>
    /// Base selection weights for the first four pitchings in ThrowPitchBallSingle.
    /// </summary>
    private float[] pitchRateTable;

    /// <summary>
    /// Upper bound of the random draw in ThrowPitchBallSingle. LoadPitcherObj adds pitchRateTable
    /// entries to it, one per pitching, up to four.
    /// </summary>
    private float pitchRateMax;

    /// <summary>
    /// Half-width of the aim spread chosen per phase in ThrowPitchArcadePhase. rangeH below is the
    /// matching half-height.
    /// </summary>
    private int rangeW;

    private int rangeH;

    /// <summary>
    /// Decides whether ThrowPitchArcadePhase ends in ThrowMagicBall or a regular pitch.
    /// IsThrowMagic exposes it.
    /// </summary>
    private bool isThrowMagic;

    /// <summary>
    /// Fills the two tables ThrowPitchBallSingle uses. The products pitchRateTable[i]*wtTable[i]
    /// are -8, -3, 3 and 8, which sum to zero. So for four pitchings the shifted weights still
    /// total 100 at any whNum; at whNum 2 they are 24, 24, 26 and 26.
    /// </summary>
    public pitcher_controller()
    {
        wtTable = new float[] { -0.2f, -0.1f, 0.15f, 0.8f };
        pitchRateTable = new float[] { 40f, 30f, 20f, 10f };
    }

    /// <summary>
    /// Caches the main camera, sound player, game info and network components, each found by object
    /// name. This must run before LoadPitcherObj, which reads gi.
    /// </summary>
    public virtual void InitPlayerMode()
    {
        mainCameraObj = GameObject.FindWithTag("MainCamera");
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        scNet = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
        // Uses the low-detail ball template only when gi.height is under 720 and IsLetterBox is
        // false; every other case gets ball_h.
        if (gi.height < 720 && !gi.IsLetterBox())
            ballMaster = GameObject.Find("ball_l");
        else
            ballMaster = GameObject.Find("ball_h");
    }

    /// <summary>
    /// Setup for the PIP instance: it uses the camera tagged PIPCamera, always the ball_l template,
    /// and the character from gi.curChar. It never looks up sfx, which is why the throw paths skip
    /// sound while isPIP is true.
    /// </summary>
    public virtual void InitPIPMode()
    {
        mainCameraObj = GameObject.FindWithTag("PIPCamera");
        ballMaster = GameObject.Find("ball_l");
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        scNet = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
        ci = gi.curChar;
        isPIP = true;
    }

    /// <summary>
    /// Coroutine that makes cInfo's model the pitcher. If the character has no object yet, it loads
    /// one (from a scene-specific bundle in three story scenes, otherwise through gi.LoadChar),
    /// dresses it and moves it onto this transform; an existing object is only moved. Both paths
    /// then parent the model, apply mirroring, rebuild the pitch paths and play the idle clip.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadPitcherObj(CharInfo cInfo)
    {
        ci = cInfo;
        if (!ci.obj)
        {
            GameObject objStory;
            // The Story object is optional. Without it, storyTeller stays null and every scene
            // test fails, so the default gi.LoadChar branch runs.
            objStory = GameObject.Find("Story");
            story_teller storyTeller = null;
            if (objStory)
                storyTeller = (story_teller)objStory.GetComponent(typeof(story_teller));
            // In this scene the model comes from csa.ab instead of the character loader.
            if (storyTeller && storyTeller.GetCurScene() == "SCENE_02_02_01")
            {
                assetbundle_manager abm;
                abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
                if (ci != null && ci.obj)
                    ci.Release();
                string url;
                url = gi.GetAssetBundlePath() + "csa.ab";
                // The bundle load is awaited before GetAssetObj reads it, so ci.ab is set only
                // once loading has finished.
                yield return abm.StartCoroutine_Auto(abm.LoadAsset(url));
                ci.ab = abm.GetAssetObj(url);
                ci.obj = (GameObject)ci.ab.Load("csa", typeof(GameObject));
                // The prefab is instantiated at y -50000. It is moved onto this controller's
                // position only after all branches finish.
                ci.obj = (GameObject)Instantiate(ci.obj, new Vector3(0, -50000, 0), Quaternion.identity);
                ci.obj.name = "c1";
                // Extract receives both the new instance and its bundle, so it must come after
                // ci.ab and ci.obj are assigned.
                ci.costume.Extract(ci.obj, ci.ab);
            }
            else if (storyTeller && (storyTeller.GetCurScene() == "SCENE_03_01_01" || storyTeller.GetCurScene() == "SCENE_03_02_01"))
            {
                // Same sequence as the branch above, using csb.ab for either of two scenes. Only
                // the bundle, prefab name and object name differ.
                assetbundle_manager abm;
                abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
                if (ci != null && ci.obj)
                    ci.Release();
                string url;
                url = gi.GetAssetBundlePath() + "csb.ab";
                yield return abm.StartCoroutine_Auto(abm.LoadAsset(url));
                ci.ab = abm.GetAssetObj(url);
                ci.obj = (GameObject)ci.ab.Load("csb", typeof(GameObject));
                ci.obj = (GameObject)Instantiate(ci.obj, new Vector3(0, -50000, 0), Quaternion.identity);
                ci.obj.name = "c4";
                ci.costume.Extract(ci.obj, ci.ab);
            }
            else if (storyTeller && storyTeller.GetCurScene() == "SCENE_01_06_01")
            {
                // This scene is the only one that passes true to LoadChar; the fallback below
                // passes false.
                yield return gi.StartCoroutine_Auto(gi.LoadChar(ci, true));
            }
            else
            {
                yield return gi.StartCoroutine_Auto(gi.LoadChar(ci, false));
            }
            // Whichever branch ran, ci.obj now holds the model. It takes this controller's world
            // position and rotation here.
            ci.obj.transform.position = transform.position;
            ci.obj.transform.eulerAngles = transform.eulerAngles;
            // A stored uniform selection takes priority. Without one, the two bundle scenes get
            // their own uniform names and every other case gets the default costume.
            if (ci.selectedUniform >= 0)
                ci.EquipAllBySelected();
            else if (storyTeller && storyTeller.GetCurScene() == "SCENE_02_02_01")
                ci.costume.ChangeUniform("cs_a_u", "cs_a_u");
            else if (storyTeller && (storyTeller.GetCurScene() == "SCENE_03_01_01" || storyTeller.GetCurScene() == "SCENE_03_02_01"))
                ci.costume.ChangeUniform("cs_b_u", "cs_b_u");
            else
                gi.EquipDefaultCostume(ci);
            pitcherObj = ci.obj;
        }
        else
        {
            // A reused model is not reloaded or re-dressed; only its position and rotation are
            // reset.
            pitcherObj = ci.obj;
            pitcherObj.transform.position = transform.position;
            pitcherObj.transform.eulerAngles = transform.eulerAngles;
        }
        // Runs on both paths, once the model exists.
        ci.costume.CleanUpUnnecessary();
        ci.costume.PitcherGloveOn();
        // Parenting after placement keeps the world pose just set; from here on the model follows
        // this transform.
        pitcherObj.transform.parent = transform;
        // Mirroring sets localScale.x to -1. Left pitchers are mirrored except the one character
        // name tested here. Right pitchers are mirrored only for that name, so the name inverts
        // the rule.
        if (ci.leftPitcher)
        {
            if (ci.charName != "Johnson")
            {
                Vector3 scale = pitcherObj.transform.localScale;
                scale.x = -1;
                pitcherObj.transform.localScale = scale;
            }
        }
        else
        {
            if (ci.charName == "Johnson")
            {
                Vector3 scale = pitcherObj.transform.localScale;
                scale.x = -1;
                pitcherObj.transform.localScale = scale;
            }
        }
        // Written back so that ci.obj and pitcherObj refer to the same object on both paths.
        ci.obj = pitcherObj;
        // Path building reads ci.pitchings, so it must follow the assignment of ci. It also
        // triggers SetupMagicBall, which is what sets isLoaded.
        SetupPitchingStyle(ci.leftPitcher, ci.pitchStyle);
        ResetMotion();
        // Only single and daily modes outside a story scene accumulate pitchRateMax, one table
        // entry per pitching and at most four. With three pitchings it grows by 40 + 30 + 20 = 90.
        if (gi.gameMode == game_info.GAMEMODE_SINGLE || gi.gameMode == game_info.GAMEMODE_DAILY)
            if (!GameObject.Find("Story"))
                for (int i = 0; i < Extensions.get_length(ci.pitchings) && i < Extensions.get_length(pitchRateTable); i++)
                    pitchRateMax = pitchRateMax + pitchRateTable[i];
    }

    public virtual void ReleaseRes()
    {
    }

    public virtual void Update()
    {
        // Editor-only shortcut. While q, w or e is held, the paths are rebuilt every frame as
        // style 0, 1 or 2 with left false, and SetupMagicBall runs again each time.
        if (Application.isEditor)
            if (Input.GetKey("q"))
                SetupPitchingStyle(false, 0);
            else if (Input.GetKey("w"))
                SetupPitchingStyle(false, 1);
            else if (Input.GetKey("e"))
                SetupPitchingStyle(false, 2);
    }

    /// <summary>
    /// Stores the hand and style, then gives every pitching in ci a new control-point array chosen
    /// by its name and the style, plus a spread box wh, and mirrors x for a left hand. In every
    /// table the first point has z -1710 and the last has z 500; the points between them shape the
    /// path. It ends by messaging SetupMagicBall, which reads pitchHand and pitchStyle, so those
    /// two fields are set first.
    /// </summary>
    public virtual void SetupPitchingStyle(bool left, int style)
    {
        pitchHand = !left ? 0 : 1;
        pitchStyle = style;
        for (int i = 0; i < Extensions.get_length(ci.pitchings); i++)
        {
            Pitching p = ci.pitchings[i];
            string name = p.name;
            // Each branch allocates a fresh array, so no point from an earlier style survives. A
            // style other than 0, 1 or 2 leaves the array as all zero vectors.
            if (name == "Four Seam")
            {
                {
                    // A zero middle point is still a control point, so it takes part in the curve
                    // like the others.
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(0, 0, 0);
                        p.curvs[2] = new Vector3(-7, 58, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(0, 0, 0);
                        p.curvs[2] = new Vector3(-20, 75, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(0, 0, 0);
                        p.curvs[2] = new Vector3(-15, 82, 500);
                    }
                }
                
            }
            else if (name == "Two Seam")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(-110, 75, 700);
                        p.curvs[2] = new Vector3(35, 18, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-120, 100, 500);
                        p.curvs[2] = new Vector3(20, 33, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-120, 120, 500);
                        p.curvs[2] = new Vector3(30, 33, 500);
                    }
                }
                
            }
            else if (name == "Two Seam II")
            {
                {
                    // The II variants reuse their base pitch's numbers exactly; the same holds for
                    // Knuckle, Curve, Slider, Fork, Screw and Sinker below.
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(-110, 75, 700);
                        p.curvs[2] = new Vector3(35, 18, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-120, 100, 500);
                        p.curvs[2] = new Vector3(20, 33, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-120, 120, 500);
                        p.curvs[2] = new Vector3(30, 33, 500);
                    }
                }
            }
            else if (name == "Knuckle")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(0, 250, 500);
                        p.curvs[2] = new Vector3(-9, -65, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-18, 290, 500);
                        p.curvs[2] = new Vector3(-22, -50, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-12, 325, 500);
                        p.curvs[2] = new Vector3(-15, -55, 500);
                    }
                }
                
            }
            else if (name == "Knuckle II")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(0, 250, 500);
                        p.curvs[2] = new Vector3(-9, -65, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-18, 290, 500);
                        p.curvs[2] = new Vector3(-22, -50, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-12, 325, 500);
                        p.curvs[2] = new Vector3(-15, -55, 500);
                    }
                }
            }
            else if (name == "Curve")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(80, 147, 500);
                        p.curvs[2] = new Vector3(-48, -18, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(130, 220, 500);
                        p.curvs[2] = new Vector3(-88, -20, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(120, 235, 500);
                        p.curvs[2] = new Vector3(-76, -17, 500);
                    }
                }
            }
            else if (name == "Curve II")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(80, 147, 500);
                        p.curvs[2] = new Vector3(-48, -18, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(130, 220, 500);
                        p.curvs[2] = new Vector3(-88, -20, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(120, 235, 500);
                        p.curvs[2] = new Vector3(-76, -17, 500);
                    }
                }
            }
            else if (name == "Slider")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(155, 90, 500);
                        p.curvs[2] = new Vector3(-82, 5, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(125, 110, 500);
                        p.curvs[2] = new Vector3(-86, 28, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(138, 130, 500);
                        p.curvs[2] = new Vector3(-82, 28, 500);
                    }
                }
            }
            else if (name == "Slider II")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(155, 90, 500);
                        p.curvs[2] = new Vector3(-82, 5, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(125, 110, 500);
                        p.curvs[2] = new Vector3(-86, 28, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(138, 130, 500);
                        p.curvs[2] = new Vector3(-82, 28, 500);
                    }
                }
            }
            else if (name == "Change Up")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(55, 160, 500);
                        p.curvs[2] = new Vector3(-38, -22, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(80, 175, 500);
                        p.curvs[2] = new Vector3(-66, -2, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(75, 185, 500);
                        p.curvs[2] = new Vector3(-55, 5, 500);
                    }
                }
            }
            else if (name == "Fork")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(55, 200, 500);
                        p.curvs[2] = new Vector3(-35, -38, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(20, 230, 500);
                        p.curvs[2] = new Vector3(-35, -22, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(35, 240, 500);
                        p.curvs[2] = new Vector3(-35, -18, 500);
                    }
                }
            }
            else if (name == "Fork II")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(50, 220, -1710);
                        p.curvs[1] = new Vector3(55, 200, 500);
                        p.curvs[2] = new Vector3(-35, -38, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(20, 230, 500);
                        p.curvs[2] = new Vector3(-35, -22, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(35, 240, 500);
                        p.curvs[2] = new Vector3(-35, -18, 500);
                    }
                }
            }
            else if (name == "Screw")
            {
                {
                    // Screw is the only regular pitch with four points. Its second point sits at z
                    // 1300, beyond the final z 500.
                    p.curvs = new Vector3[4];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(-100, 110, 1300);
                        p.curvs[2] = new Vector3(0, -5, 500);
                        p.curvs[3] = new Vector3(0, 38, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-140, 160, 1300);
                        p.curvs[2] = new Vector3(-20, 10, 500);
                        p.curvs[3] = new Vector3(-8, 58, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-140, 250, 1300);
                        p.curvs[2] = new Vector3(-10, 25, 500);
                        p.curvs[3] = new Vector3(-5, 55, 500);
                    }
                }
            }
            else if (name == "Screw II")
            {
                {
                    p.curvs = new Vector3[4];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(-100, 110, 1300);
                        p.curvs[2] = new Vector3(0, -5, 500);
                        p.curvs[3] = new Vector3(0, 38, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-140, 160, 1300);
                        p.curvs[2] = new Vector3(-20, 10, 500);
                        p.curvs[3] = new Vector3(-8, 58, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-140, 250, 1300);
                        p.curvs[2] = new Vector3(-10, 25, 500);
                        p.curvs[3] = new Vector3(-5, 55, 500);
                    }
                }
            }
            else if (name == "Sinker")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(-90, 112, 700);
                        p.curvs[2] = new Vector3(25, 3, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-120, 140, 700);
                        p.curvs[2] = new Vector3(20, 20, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-105, 167, 700);
                        p.curvs[2] = new Vector3(20, 20, 500);
                    }
                }
            }
            else if (name == "Sinker II")
            {
                {
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(-90, 112, 700);
                        p.curvs[2] = new Vector3(25, 3, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(-120, 140, 700);
                        p.curvs[2] = new Vector3(20, 20, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(-105, 167, 700);
                        p.curvs[2] = new Vector3(20, 20, 500);
                    }
                }
            }
            else
            {
                {
                    // Any pitch name not matched above falls back to the Four Seam table.
                    p.curvs = new Vector3[3];
                    int curStyle = style;
                    if (curStyle == 0)
                    {
                        p.curvs[0] = new Vector3(35, 220, -1710);
                        p.curvs[1] = new Vector3(0, 0, 0);
                        p.curvs[2] = new Vector3(-7, 58, 500);
                    }
                    else if (curStyle == 1)
                    {
                        p.curvs[0] = new Vector3(105, 100, -1710);
                        p.curvs[1] = new Vector3(0, 0, 0);
                        p.curvs[2] = new Vector3(-20, 75, 500);
                    }
                    else if (curStyle == 2)
                    {
                        p.curvs[0] = new Vector3(80, 60, -1710);
                        p.curvs[1] = new Vector3(0, 0, 0);
                        p.curvs[2] = new Vector3(-15, 82, 500);
                    }
                }
            }

            // The spread box grows with list position: width 15+(i+1)*5 and height 15+i*5, each
            // capped at 40. For i = 0 it is 20 by 15, for i = 4 it is 40 by 35, and from i = 5 on
            // both sides are 40.
            p.wh = new Vector2((15 + (i + 1) * 5), (15 + i * 5));
            if (!(p.wh.x <= 40)) p.wh.x = 40;
            if (!(p.wh.y <= 40)) p.wh.y = 40;
            // A left-handed path is the right-handed one reflected across x = 0. wh is symmetric,
            // so it is left as is.
            if (left)
            {
                for (int j = 0; j < Extensions.get_length(p.curvs); j++)
                    p.curvs[j].x = p.curvs[j].x * -1f;
            }
        }
        // Dispatched as a message on this object rather than as a direct call; SetupMagicBall
        // rebuilds and samples the magic-ball paths.
        SendMessage("SetupMagicBall");
    }

    /// <summary>
    /// Rebuilds the special-ball paths for the current style and hand, loads each ball's particle
    /// prefab, and samples each ball's path into pts, one ball at a time. isLoaded is set
    /// afterwards even if the character has no magic balls, so their absence does not hold throws
    /// back.
    /// </summary>
    public virtual System.Collections.IEnumerator SetupMagicBall()
    {
        {
            if (ci.magicBalls != null && Extensions.get_length(ci.magicBalls) > 0)
            {
                {
                    // Each generator searches for its own ball by name and returns at once if the
                    // character lacks it, so for a missing ball the call does nothing.
                    GenerateMagicBallHurricane();
                    GenerateMagicBallVVF();
                    GenerateMagicBallGhost();
                    GenerateMagicBallSnake();
                    GenerateMagicBallGoldenHawk();
                    GenerateMagicBallWildFast();
                    GenerateMagicBallTornado();
                }
                for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
                {
                    {
                        if (!String.IsNullOrEmpty(ci.magicBalls[i].particleName))
                        {
                            String path;
                            // The effect folder depends only on whether gi.height reaches 720.
                            path = gi.height >= 720 ? "effect_hi/" : "effect_lo/";
                            ci.magicBalls[i].particleObj = (GameObject)Resources.Load(path + ci.magicBalls[i].particleName, typeof(GameObject));
                        }
                        // Each sampling is awaited before the next one starts, so isLoaded becomes
                        // true only after every magic ball's pts array is filled.
                        yield return StartCoroutine_Auto(bspline(ci.magicBalls[i]));
                    }
                }
            }
            isLoaded = true;
        }
    }

    /// <summary>
    /// Builds a corkscrew path of 26 points. The first (release) and last (target) points are set
    /// per style. The 24 points between them lie along the straight line at fractions k/26 (k =
    /// 1..24), each pushed 55 units in x and y in a repeating corner cycle (-,-), (-,+), (+,+),
    /// (+,-), six cycles in all.
    /// </summary>
    public virtual void GenerateMagicBallHurricane()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "Hurricane")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        int loops = 6;
        // The size is four points per cycle plus the two ends: 6*4 + 2 = 26.
        Vector3[] curvs = new Vector3[loops * 4 + 2];
        int offsetX = 55;
        int offsetY = 55;
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-35, 107, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-44, 146, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-38, 155, 500);
        }
        // The signs cancel, so start - stepX*k equals start + (end - start)*k/26. In style 0,
        // stepX = (65 + 35)/26 ≈ 3.85 and stepY = (230 - 107)/26 ≈ 4.73, so k = 1 gives (61.15 -
        // 55, 225.27 - 55) = (6.15, 170.27). stepZ = 2300/26 ≈ 88.46 gives z ≈ -1711.5. Because
        // the divisor is the array length, the last generated point lies at 24/26 of the line.
        float stepX = -(curvs[Extensions.get_length(curvs) - 1].x - curvs[0].x) / (float)Extensions.get_length(curvs);
        float stepY = -(curvs[Extensions.get_length(curvs) - 1].y - curvs[0].y) / (float)Extensions.get_length(curvs);
        float stepZ = (curvs[Extensions.get_length(curvs) - 1].z - curvs[0].z) / (float)Extensions.get_length(curvs);
        for (int j = 0; j < loops; j++)
        {
            float newX = curvs[0].x - stepX * (float)(j * 4 + 1);
            float newY = curvs[0].y - stepY * (float)(j * 4 + 1);
            float newZ = curvs[0].z + stepZ * (float)(j * 4 + 1);
            curvs[1 + j * 4] = new Vector3(newX - offsetX, newY - offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 2);
            newY = curvs[0].y - stepY * (float)(j * 4 + 2);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 2);
            curvs[2 + j * 4] = new Vector3(newX - offsetX, newY + offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 3);
            newY = curvs[0].y - stepY * (float)(j * 4 + 3);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 3);
            curvs[3 + j * 4] = new Vector3(newX + offsetX, newY + offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 4);
            newY = curvs[0].y - stepY * (float)(j * 4 + 4);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 4);
            curvs[4 + j * 4] = new Vector3(newX + offsetX, newY - offsetY, newZ);
        }
        // The array is stored first and then negated in place for a left hand, so ci holds the
        // mirrored copy.
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int k = 0; k < Extensions.get_length(ci.magicBalls[ballIdx].curvs); k++)
                ci.magicBalls[ballIdx].curvs[k].x = ci.magicBalls[ballIdx].curvs[k].x * -1;
    }

    /// <summary>
    /// Same corkscrew as Hurricane with 50-unit offsets, except that each cycle j multiplies its z
    /// progress by zScale[j]. The first cycles therefore crowd toward the release point and the
    /// later ones spread further along z. In style 0 with j = 0 and k = 1, z = -1800 + 88.46*1*0.5
    /// ≈ -1755.8, where Hurricane gives -1711.5.
    /// </summary>
    public virtual void GenerateMagicBallTornado()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "Tornado")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        int loops = 6;
        // One factor per cycle; its six entries match loops.
        float[] zScale = new float[] { 0.5f, 0.8f, 1f, 1f, 1.25f, 2f };
        Vector3[] curvs = new Vector3[loops * 4 + 2];
        int offsetX = 50;
        int offsetY = 50;
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(19, 57, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(0, 127, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(12, 152, 500);
        }
        float stepX = -(curvs[Extensions.get_length(curvs) - 1].x - curvs[0].x) / (float)Extensions.get_length(curvs);
        float stepY = -(curvs[Extensions.get_length(curvs) - 1].y - curvs[0].y) / (float)Extensions.get_length(curvs);
        float stepZ = (curvs[Extensions.get_length(curvs) - 1].z - curvs[0].z) / (float)Extensions.get_length(curvs);
        for (int j = 0; j < loops; j++)
        {
            float newX = curvs[0].x - stepX * (float)(j * 4 + 1);
            float newY = curvs[0].y - stepY * (float)(j * 4 + 1);
            float newZ = curvs[0].z + stepZ * (float)(j * 4 + 1) * zScale[j];
            curvs[1 + j * 4] = new Vector3(newX - offsetX, newY - offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 2);
            newY = curvs[0].y - stepY * (float)(j * 4 + 2);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 2) * zScale[j];
            curvs[2 + j * 4] = new Vector3(newX - offsetX, newY + offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 3);
            newY = curvs[0].y - stepY * (float)(j * 4 + 3);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 3) * zScale[j];
            curvs[3 + j * 4] = new Vector3(newX + offsetX, newY + offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 4);
            newY = curvs[0].y - stepY * (float)(j * 4 + 4);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 4) * zScale[j];
            curvs[4 + j * 4] = new Vector3(newX + offsetX, newY - offsetY, newZ);
        }
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int k = 0; k < Extensions.get_length(ci.magicBalls[ballIdx].curvs); k++)
                ci.magicBalls[ballIdx].curvs[k].x = ci.magicBalls[ballIdx].curvs[k].x * -1;
    }

    /// <summary>
    /// Three-point path: release point, target, and their exact midpoint, which keeps the sampled
    /// path on the straight line between them. The style 0 midpoint is ((65 - 16)/2, (230 + 42)/2,
    /// (-1800 + 500)/2) = (24.5, 136, -650).
    /// </summary>
    public virtual void GenerateMagicBallVVF()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "VV Fast")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        Vector3[] curvs = new Vector3[3];
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-16, 42, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-28, 77, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-21, 90, 500);
        }
        curvs[1] = new Vector3(curvs[0].x + (curvs[Extensions.get_length(curvs) - 1].x - curvs[0].x) * 0.5f, curvs[0].y + (curvs[Extensions.get_length(curvs) - 1].y - curvs[0].y) * 0.5f, curvs[0].z + (curvs[Extensions.get_length(curvs) - 1].z - curvs[0].z) * 0.5f);
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int j = 0; j < Extensions.get_length(ci.magicBalls[ballIdx].curvs); j++)
                ci.magicBalls[ballIdx].curvs[j].x = ci.magicBalls[ballIdx].curvs[j].x * -1;
    }

    /// <summary>
    /// Uses the same numbers as the VV Fast builder; only the ball name searched for differs.
    /// </summary>
    public virtual void GenerateMagicBallWildFast()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "Wild & Fast")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        Vector3[] curvs = new Vector3[3];
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-16, 42, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-28, 77, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-21, 90, 500);
        }
        curvs[1] = new Vector3(curvs[0].x + (curvs[Extensions.get_length(curvs) - 1].x - curvs[0].x) * 0.5f, curvs[0].y + (curvs[Extensions.get_length(curvs) - 1].y - curvs[0].y) * 0.5f, curvs[0].z + (curvs[Extensions.get_length(curvs) - 1].z - curvs[0].z) * 0.5f);
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int j = 0; j < Extensions.get_length(ci.magicBalls[ballIdx].curvs); j++)
                ci.magicBalls[ballIdx].curvs[j].x = ci.magicBalls[ballIdx].curvs[j].x * -1;
    }

    /// <summary>
    /// Spiral of 40 cycles (162 points) whose radius shrinks toward the target. All four points of
    /// a cycle share one radius, and x and y use offsets of 80 and 60.
    /// </summary>
    public virtual void GenerateMagicBallGhost()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "Ghost")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        int loops = 40;
        Vector3[] curvs = new Vector3[loops * 4 + 2];
        int offsetX = 80;
        int offsetY = 60;
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-25, 53, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-40, 88, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-32, 100, 500);
        }
        float stepX = -(curvs[Extensions.get_length(curvs) - 1].x - curvs[0].x) / (float)Extensions.get_length(curvs);
        float stepY = -(curvs[Extensions.get_length(curvs) - 1].y - curvs[0].y) / (float)Extensions.get_length(curvs);
        float stepZ = (curvs[Extensions.get_length(curvs) - 1].z - curvs[0].z) / (float)Extensions.get_length(curvs);
        for (int j = 0; j < loops; j++)
        {
            // The radius is offset*(1 - (4j+1)/152), where 152 is the array length minus 10. In x
            // it is about 79.5 at j = 0 and 1.6 at j = 37. At j = 38 the factor is negative, so it
            // is floored to 0 and the last two cycles lie on the straight line.
            float radiusX = (float)offsetX - (float)offsetX * ((float)(j * 4 + 1) / ((float)Extensions.get_length(curvs) - 10));
            float radiusY = (float)offsetY - (float)offsetY * ((float)(j * 4 + 1) / ((float)Extensions.get_length(curvs) - 10));
            if (!(radiusX >= 0)) radiusX = 0;
            if (!(radiusY >= 0)) radiusY = 0;
            float newX = curvs[0].x - stepX * (float)(j * 4 + 1);
            float newY = curvs[0].y - stepY * (float)(j * 4 + 1);
            float newZ = curvs[0].z + stepZ * (float)(j * 4 + 1);
            curvs[1 + j * 4] = new Vector3(newX - radiusX, newY - radiusY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 2);
            newY = curvs[0].y - stepY * (float)(j * 4 + 2);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 2);
            curvs[2 + j * 4] = new Vector3(newX - radiusX, newY + radiusY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 3);
            newY = curvs[0].y - stepY * (float)(j * 4 + 3);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 3);
            curvs[3 + j * 4] = new Vector3(newX + radiusX, newY + radiusY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 4 + 4);
            newY = curvs[0].y - stepY * (float)(j * 4 + 4);
            newZ = curvs[0].z + stepZ * (float)(j * 4 + 4);
            curvs[4 + j * 4] = new Vector3(newX + radiusX, newY - radiusY, newZ);
        }
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int k = 0; k < Extensions.get_length(ci.magicBalls[ballIdx].curvs); k++)
                ci.magicBalls[ballIdx].curvs[k].x = ci.magicBalls[ballIdx].curvs[k].x * -1;
    }

    /// <summary>
    /// Ten points with a zero vertical offset, so the path swings only in x. Points 1 and 2 sit 120
    /// below the line's x at fraction 1/10, points 3 and 4 likewise at 3/10, points 5 and 6 sit 120
    /// above at 5/10, and points 7 and 8 likewise at 7/10. In style 0, stepX = (65 + 115)/10 = 18,
    /// so point 1 has x = 65 - 18 - 120 = -73.
    /// </summary>
    public virtual void GenerateMagicBallSnake()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "Snake")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        int loops = 1;
        Vector3[] curvs = new Vector3[loops * 8 + 2];
        int offsetX = 120;
        int offsetY = 0;
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-115, 42, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-127, 78, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-120, 87, 500);
        }
        float stepX = -(curvs[Extensions.get_length(curvs) - 1].x - curvs[0].x) / (float)Extensions.get_length(curvs);
        float stepY = -(curvs[Extensions.get_length(curvs) - 1].y - curvs[0].y) / (float)Extensions.get_length(curvs);
        float stepZ = (curvs[Extensions.get_length(curvs) - 1].z - curvs[0].z) / (float)Extensions.get_length(curvs);
        for (int j = 0; j < loops; j++)
        {
            float newX = curvs[0].x - stepX * (float)(j * 8 + 1);
            float newY = curvs[0].y - stepY * (float)(j * 8 + 1);
            float newZ = curvs[0].z + stepZ * (float)(j * 8 + 1);
            // Every point is written twice. A repeated control point pulls the sampled curve
            // closer to it than a single copy would.
            curvs[1 + j * 8] = new Vector3(newX - offsetX, newY - offsetY, newZ);
            curvs[2 + j * 8] = new Vector3(newX - offsetX, newY - offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 8 + 3);
            newY = curvs[0].y - stepY * (float)(j * 8 + 3);
            newZ = curvs[0].z + stepZ * (float)(j * 8 + 3);
            curvs[3 + j * 8] = new Vector3(newX - offsetX, newY + offsetY, newZ);
            curvs[4 + j * 8] = new Vector3(newX - offsetX, newY + offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 8 + 5);
            newY = curvs[0].y - stepY * (float)(j * 8 + 5);
            newZ = curvs[0].z + stepZ * (float)(j * 8 + 5);
            curvs[5 + j * 8] = new Vector3(newX + offsetX, newY + offsetY, newZ);
            curvs[6 + j * 8] = new Vector3(newX + offsetX, newY + offsetY, newZ);
            newX = curvs[0].x - stepX * (float)(j * 8 + 7);
            newY = curvs[0].y - stepY * (float)(j * 8 + 7);
            newZ = curvs[0].z + stepZ * (float)(j * 8 + 7);
            curvs[7 + j * 8] = new Vector3(newX + offsetX, newY - offsetY, newZ);
            curvs[8 + j * 8] = new Vector3(newX + offsetX, newY - offsetY, newZ);
        }
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int k = 0; k < Extensions.get_length(ci.magicBalls[ballIdx].curvs); k++)
                ci.magicBalls[ballIdx].curvs[k].x = ci.magicBalls[ballIdx].curvs[k].x * -1;
    }

    /// <summary>
    /// Fixed 12-point path per style, with no interpolation. The ball climbs from the release point
    /// to a high point that is repeated seven times (indices 3 to 9), then drops through one more
    /// point to the target. The repeats hold a stretch of the sampled points at or near that spot
    /// before the descent.
    /// </summary>
    public virtual void GenerateMagicBallGoldenHawk()
    {
        int ballIdx = -1;
        for (int i = 0; i < Extensions.get_length(ci.magicBalls); i++)
            if (ci.magicBalls[i].name == "Golden Hawk")
            {
                ballIdx = i;
                break;
            }
        if (ballIdx < 0)
            return;
        Vector3[] curvs = new Vector3[12];
        int curStyle = pitchStyle;
        if (curStyle == 0)
        {
            curvs[0] = new Vector3(65, 230, -1800);
            curvs[1] = new Vector3(80, 260, -1510);
            curvs[2] = new Vector3(88, 275, -1410);
            curvs[3] = new Vector3(95, 290, -1300);
            curvs[4] = new Vector3(95, 290, -1300);
            curvs[5] = new Vector3(95, 290, -1300);
            curvs[6] = new Vector3(95, 290, -1300);
            curvs[7] = new Vector3(95, 290, -1300);
            curvs[8] = new Vector3(95, 290, -1300);
            curvs[9] = new Vector3(95, 290, -1300);
            curvs[10] = new Vector3(30, 150, -300);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-35, 0, 500);
        }
        else if (curStyle == 1)
        {
            curvs[0] = new Vector3(105, 100, -1800);
            curvs[1] = new Vector3(115, 140, -1510);
            curvs[2] = new Vector3(120, 150, -1410);
            curvs[3] = new Vector3(125, 175, -1300);
            curvs[4] = new Vector3(125, 175, -1300);
            curvs[5] = new Vector3(125, 175, -1300);
            curvs[6] = new Vector3(125, 175, -1300);
            curvs[7] = new Vector3(125, 175, -1300);
            curvs[8] = new Vector3(125, 175, -1300);
            curvs[9] = new Vector3(125, 175, -1300);
            curvs[10] = new Vector3(30, 100, -300);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-40, 50, 500);
        }
        else if (curStyle == 2)
        {
            curvs[0] = new Vector3(80, 60, -1800);
            curvs[1] = new Vector3(115, 110, -1510);
            curvs[2] = new Vector3(120, 120, -1410);
            curvs[3] = new Vector3(125, 135, -1300);
            curvs[4] = new Vector3(125, 135, -1300);
            curvs[5] = new Vector3(125, 135, -1300);
            curvs[6] = new Vector3(125, 135, -1300);
            curvs[7] = new Vector3(125, 135, -1300);
            curvs[8] = new Vector3(125, 135, -1300);
            curvs[9] = new Vector3(125, 135, -1300);
            curvs[10] = new Vector3(30, 85, -300);
            curvs[Extensions.get_length(curvs) - 1] = new Vector3(-40, 70, 500);
        }
        ci.magicBalls[ballIdx].curvs = curvs;
        if (pitchHand == 1)
            for (int j = 0; j < Extensions.get_length(ci.magicBalls[ballIdx].curvs); j++)
                ci.magicBalls[ballIdx].curvs[j].x = ci.magicBalls[ballIdx].curvs[j].x * -1;
    }

    public virtual void ChangePitchType()
    {
    }

    public virtual void ResetMotion()
    {
        // Does nothing when there is no model yet or the model has no animation component.
        if (pitcherObj && pitcherObj.animation) pitcherObj.animation.Play(aniReady);
    }

    /// <summary>
    /// Written from outside; ThrowPitchArcadePhase reads the value when it starts.
    /// </summary>
    public virtual void SetPhase(int lv) => phase = lv;

    public virtual int GetPhase() => phase;

    public virtual bool IsThrowMagic() => isThrowMagic;

    /// <summary>
    /// Waits until loading is done, then lets phase decide which pitches may be chosen and how far
    /// the aim may wander. Phase 0 always picks index 0 with ±5. Phases 1 to 4 draw from the first
    /// 2, 3, 4 or 6 pitchings with ±12, ±25, ±35 or ±45. A phase outside 0 to 4 keeps sel and the
    /// ranges from the previous call.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchArcadePhase()
    {
        while (true)
        {
            if (isLoaded && pitcherObj)
                break;
            yield return null;
        }
        int p;
        p = phase;
        if (p == 0)
        {
            sel = 0;
            rangeW = rangeH = 5;
            isThrowMagic = false;
        }
        else if (p == 1)
        {
            // The integer Random.Range excludes its upper bound, and Mathf.Min clamps the draw to
            // the last pitching. With two pitchings, phase 4 draws 0 to 5, so it picks 0 one time
            // in six and 1 otherwise.
            sel = Mathf.Min(Extensions.get_length(ci.pitchings) - 1, Random.Range(0, 2));
            rangeW = rangeH = 12;
            isThrowMagic = false;
        }
        else if (p == 2)
        {
            sel = Mathf.Min(Extensions.get_length(ci.pitchings) - 1, Random.Range(0, 3));
            rangeW = rangeH = 25;
            isThrowMagic = false;
        }
        else if (p == 3)
        {
            sel = Mathf.Min(Extensions.get_length(ci.pitchings) - 1, Random.Range(0, 4));
            rangeW = rangeH = 35;
            isThrowMagic = false;
        }
        else if (p == 4)
        {
            sel = Mathf.Min(Extensions.get_length(ci.pitchings) - 1, Random.Range(0, 6));
            rangeW = rangeH = 45;
            isThrowMagic = false;
        }

        // The throw is started but not awaited, so this coroutine ends as soon as the throw is
        // launched. Offsets come from the integer Random.Range, so phase 2 gives values from -25
        // to 24.
        if (isThrowMagic)
            StartCoroutine_Auto(ThrowMagicBall(sel));
        else
            StartCoroutine_Auto(ThrowPitchBallDirect(sel, ci.pitchings[sel].speed + Random.Range(0f, ci.pitchings[sel].speedRandom), Random.Range(0 - rangeW, rangeW), Random.Range(0 - rangeH, rangeH)));
    }

    /// <summary>
    /// Keeps drawing until it hits a pitching whose lv does not exceed the character's lv, then
    /// aims inside that pitching's wh box, with a random speed bonus of up to speedRandom.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallRandom()
    {
        while (true)
        {
            if (isLoaded && pitcherObj)
            {
                for (; ; )
                {
                    sel = Random.Range(0, Extensions.get_length(ci.pitchings));
                    if (ci.pitchings[sel].lv <= ci.lv)
                    {
                        break;
                    }
                }
                // The float draw is cast to int, which truncates toward zero. Every draw strictly
                // between -1 and 1 becomes 0, so 0 comes up about twice as often as any other
                // value.
                yield return StartCoroutine_Auto(ThrowPitchBallDirect(sel, ci.pitchings[sel].speed + Random.Range(0f, ci.pitchings[sel].speedRandom), (int)Random.Range(-ci.pitchings[sel].wh.x, ci.pitchings[sel].wh.x), (int)Random.Range(-ci.pitchings[sel].wh.y, ci.pitchings[sel].wh.y)));
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Picks a pitch based on score. whNum moves weight from the first two pitchings to the last
    /// two and widens the aim spread fmod = 10 + 5*whNum. A rate drawn from 0 to pitchRateMax is
    /// matched against the running total of the shifted weights. With score 90000, whNum is 2, the
    /// weights are 24, 24, 26, 26 and fmod is 20; a rate of 50 passes totals 24 and 48 and stops at
    /// index 2, where the total reaches 74.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallSingle(int score)
    {
        while (true)
        {
            if (isLoaded && pitcherObj)
            {
                int whNum;
                // The score is divided by 40000 and truncated, so 79999 gives 1 and 80000 gives 2.
                // The next line caps it at 5.
                whNum = (int)(UnityBuiltins.parseFloat(score) / 40000f);
                whNum = whNum <= 5 ? whNum : 5;
                int rate;
                // The cast truncates, so with pitchRateMax 100 the rate ranges from 0 to 100.
                rate = (int)Random.Range(0f, pitchRateMax);
                int idx;
                idx = 0;
                int total;
                total = 0;
                int fmod;
                fmod = 10 + whNum * 5;
                float weight;
                for (int i = 0; i < Extensions.get_length(ci.pitchings); i++)
                {
                    // parseInt drops fractions from the weight. At whNum 1 the weights are 32, 27,
                    // 23 and 18; at whNum 5 the first weight falls to 0.
                    weight = pitchRateTable[i] + pitchRateTable[i] * wtTable[i] * whNum;
                    total = total + UnityBuiltins.parseInt(weight);
                    // If no running total reaches the rate, idx keeps its start value of 0.
                    if (rate <= total)
                    {
                        idx = i;
                        break;
                    }
                }
                yield return
                    StartCoroutine_Auto(ThrowPitchBallDirect(idx,
                        ci.pitchings[idx].speed + Random.Range(0f, ci.pitchings[idx].speedRandom),
                        Random.Range(0 - (int)fmod, (int)fmod), Random.Range(0 - (int)fmod, (int)fmod)));
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Throws the given pitching with a speed bonus of up to speedRandom and an offset of -35 to 34
    /// on each axis, since the integer upper bound is exclusive.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallWithFullRange(int sel)
    {
        while (!isLoaded || !pitcherObj)
        {
            yield return null;
        }

        yield return
            StartCoroutine_Auto(ThrowPitchBallDirect(sel,
                ci.pitchings[sel].speed + Random.Range(0f, ci.pitchings[sel].speedRandom),
                Random.Range(-35, 35), Random.Range(-35, 35)));
    }

    /// <summary>
    /// Same as the full-range throw, but with an offset of -15 to 14 on each axis.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallWithMidRange(int sel)
    {
        while (!isLoaded || !pitcherObj)
        {
            yield return null;
        }

        yield return
            StartCoroutine_Auto(ThrowPitchBallDirect(sel,
                ci.pitchings[sel].speed + Random.Range(0f, ci.pitchings[sel].speedRandom),
                Random.Range(-15, 15), Random.Range(-15, 15)));
    }

    /// <summary>
    /// Picks any pitching regardless of lv and throws it with the mid-range spread.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallWithMidRangeRandom()
    {
        while (true)
        {
            if (isLoaded && pitcherObj)
            {
                {
                    // This local sel hides the field, so the field keeps whatever value it held
                    // before.
                    int sel;
                    sel = Random.Range(0, Extensions.get_length(ci.pitchings));
                    yield return
                        StartCoroutine_Auto(ThrowPitchBallDirect(sel,
                            ci.pitchings[sel].speed + Random.Range(0f, ci.pitchings[sel].speedRandom),
                            Random.Range(-15, 15), Random.Range(-15, 15)));
                }
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Picks any pitching and hands it to ThrowPitchBallWithFullRange, which repeats the loading
    /// wait before throwing. The local sel again hides the field.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallWithPerfectRange()
    {
        while (true)
        {
            if (isLoaded && pitcherObj)
            {
                {
                    int sel;
                    sel = Random.Range(0, Extensions.get_length(ci.pitchings));
                    yield return StartCoroutine_Auto(ThrowPitchBallWithFullRange(sel));
                }
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Performs one regular throw with the pitching, speed and offsets already chosen. The steps
    /// run in order: in user-vs-user mode the values are sent first, then the pitch clip plays, the
    /// coroutine waits ci.pitchReleaseTime, the batter is told, and only then is the ball cloned
    /// and started.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowPitchBallDirect(int idx, float speed, int x, int y)
    {
        while (!isLoaded || !pitcherObj)
        {
            yield return null;
        }
        // The first argument is 0 here, while ThrowMagicBall passes 1. The PIP instance never
        // sends.
        if (gi.gameMode == game_info.GAMEMODE_VS_USER && !isPIP) scNet.SendVSPitch(0, idx, speed, x, y);
        if (pitcherObj) pitcherObj.animation.Play(aniPitch);
        // The ball is created only after this wait, so it appears at the release moment of the
        // pitch clip rather than at its start.
        yield return new WaitForSeconds(ci.pitchReleaseTime);
        if (!isPIP)
        {
            GameObject player;
            player = GameObject.FindWithTag("Player");
            // Only the player instance notifies its batter here; the magic-ball path also notifies
            // one in PIP mode.
            if (player) player.SendMessage("OnPitching");
        }
        GameObject newObj;
        // The clone spawns at the origin; StartPitch below receives the pitching, speed and
        // offsets.
        newObj = (GameObject)Instantiate(ballMaster, new Vector3(0, 0, 0), Quaternion.identity);
        if (isPIP)
        {
            // The PIP copy loses its ball_shadow component before its init message. The two modes
            // tag their balls differently, PIPBall and Ball.
            Destroy((ball_shadow)newObj.GetComponent(typeof(ball_shadow)));
            newObj.SendMessage("InitPIPMode");
            newObj.tag = "PIPBall";
        }
        else
        {
            newObj.SendMessage("InitPlayerMode");
            newObj.tag = "Ball";
            sfx.Play(play_sound.SFX_PITCH);
        }
        pitch_movement pm;
        pm = (pitch_movement)newObj.GetComponent(typeof(pitch_movement));
        pm.StartPitch(ci.pitchings[idx], speed, x, y);
        // Stored so that GetPitchedBall returns this ball.
        pitchedBall = newObj;
        ParticleEmitter pe;
        pe = (ParticleEmitter)newObj.GetComponentInChildren(typeof(ParticleEmitter));
        // The ball's particle emitter starts switched off.
        pe.emit = false;
    }

    /// <summary>
    /// Uniform choice over all magic balls, with no lv check unlike ThrowPitchBallRandom. The
    /// loading wait happens inside ThrowMagicBall.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowMagicBallRandom()
    {
        int idx;
        idx = Random.Range(0, Extensions.get_length(ci.magicBalls));
        yield return StartCoroutine_Auto(ThrowMagicBall(idx));
    }

    /// <summary>
    /// Chooses speed and aim for a magic ball, sends them in user-vs-user mode, then plays the ball
    /// through ThrowMagicBallDirect. The network therefore carries the same truncated offsets that
    /// are used locally.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowMagicBall(int idx)
    {
        while (!isLoaded || !pitcherObj)
        {
            yield return null;
        }
        float sp;
        sp = ci.magicBalls[idx].speed + Random.Range(0f, ci.magicBalls[idx].speedRandom);
        float whx;
        whx = UnityBuiltins.parseFloat((ci.magicBalls[idx].wh.x));
        float why;
        why = UnityBuiltins.parseFloat((ci.magicBalls[idx].wh.y));
        float rdX;
        float rdY;
        // When nwh is positive on either axis, the offset avoids a central band: a draw within ±wh
        // is pushed outward by nwh, and zero counts as negative. With wh.x 30 and nwh.x 10, a draw
        // of 12 becomes 22 and -5 becomes -15, so x lands in -40 to -10 or in 10 to 40.
        if (ci.magicBalls[idx].nwh.x > 0 || !(ci.magicBalls[idx].nwh.y <= 0))
        {
            rdX = Random.Range(UnityBuiltins.parseFloat(-whx), UnityBuiltins.parseFloat(whx));
            rdY = Random.Range(UnityBuiltins.parseFloat(-why), UnityBuiltins.parseFloat(why));
            rdX = rdX <= 0 ? rdX - ci.magicBalls[idx].nwh.x : rdX + ci.magicBalls[idx].nwh.x;
            rdY = rdY <= 0 ? rdY - ci.magicBalls[idx].nwh.y : rdY + ci.magicBalls[idx].nwh.y;
        }
        else
        {
            // Without nwh, the offset is a plain float draw within ±wh on each axis.
            rdX = Random.Range(UnityBuiltins.parseFloat(-ci.magicBalls[idx].wh.x), UnityBuiltins.parseFloat(ci.magicBalls[idx].wh.x));
            rdY = Random.Range(UnityBuiltins.parseFloat(-ci.magicBalls[idx].wh.y), UnityBuiltins.parseFloat(ci.magicBalls[idx].wh.y));
        }
        Debug.Log("rdX=" + rdX + ", rdY=" + rdY);
        // The offsets are cast to int here and again for the local throw, so both sides receive
        // identical values.
        if (gi.gameMode == game_info.GAMEMODE_VS_USER && !isPIP) scNet.SendVSPitch(1, idx, sp, (int)rdX, (int)rdY);
        yield return StartCoroutine_Auto(ThrowMagicBallDirect(idx, sp, (int)rdX, (int)rdY));
    }

    /// <summary>
    /// Plays one magic ball with fixed values and sends nothing over the network itself. An
    /// optional prelude darkens the stadium, sends the prelude name to the camera as a message,
    /// waits 2.4 seconds and restores the stadium; only after that does the pitch clip start. The
    /// ball is then cloned, given its particle effect as a child, set up for its mode and started
    /// through magicball_movement.
    /// </summary>
    public virtual System.Collections.IEnumerator ThrowMagicBallDirect(int idx, float speed, int x, int y)
    {
        while (true)
        {
            if (isLoaded && pitcherObj)
            {
                {
                    if (!String.IsNullOrEmpty(ci.magicBalls[idx].preludeSceneName))
                    {
                        GameObject stadium;
                        if (isPIP)
                            stadium = GameObject.FindWithTag("PIPStadium");
                        else
                            stadium = GameObject.FindWithTag("Stadium");
                        // The stadium is looked up by tag, PIPStadium or Stadium, depending on the
                        // mode.
                        stadium.SendMessage("FadeMaterialDarken", 0.3f);
                        mainCameraObj.SendMessage(ci.magicBalls[idx].preludeSceneName);
                        yield return new WaitForSeconds(2.4f);
                        stadium.SendMessage("FadeMaterialOrigin", 0.3f);
                    }
                    pitcherObj.animation.Play(aniPitch);
                    yield return new WaitForSeconds(ci.pitchReleaseTime);
                }
                {
                    // Unlike ThrowPitchBallDirect, the PIP instance also notifies its batter here,
                    // found by the PIPPlayer tag.
                    GameObject player;
                    if (isPIP)
                        player = GameObject.FindWithTag("PIPPlayer");
                    else
                        player = GameObject.FindWithTag("Player");
                    if (player) player.SendMessage("OnPitching");
                    GameObject pitchedBallObj;
                    pitchedBallObj = (GameObject)Instantiate(ballMaster, new Vector3(0, 0, 0), Quaternion.identity);
                    // pitchedBall is set before the cut-scene messages below, which receive the
                    // ball as their argument.
                    pitchedBall = pitchedBallObj;
                    ParticleEmitter pe;
                    pe = (ParticleEmitter)pitchedBallObj.GetComponentInChildren(typeof(ParticleEmitter));
                    pe.emit = false;
                    // Only balls whose particleName loaded a prefab in SetupMagicBall get an
                    // effect. It is parented to the ball so that it moves with it.
                    if (ci.magicBalls[idx].particleObj)
                    {
                        GameObject ballEffObj;
                        ballEffObj = (GameObject)Instantiate(ci.magicBalls[idx].particleObj, new Vector3(0, 0, 0), Quaternion.identity);
                        ballEffObj.name = "MagicBallEffect";
                        ballEffObj.transform.parent = pitchedBallObj.transform;
                    }
                    if (isPIP)
                    {
                        pitchedBallObj.SendMessage("InitPIPMode");
                        pitchedBallObj.tag = "PIPBall";
                        if (!String.IsNullOrEmpty(ci.magicBalls[idx].cutSceneName) && Extensions.get_length(ci.magicBalls[idx].cutSceneName) > 0)
                        {
                            GameObject obj;
                            // In PIP mode the cut scene goes to the camera found by the path
                            // PIP/PIPCamera, not to mainCameraObj.
                            obj = GameObject.Find("PIP/PIPCamera");
                            obj.SendMessage(ci.magicBalls[idx].cutSceneName, pitchedBall);
                        }
                    }
                    else
                    {
                        pitchedBallObj.SendMessage("InitPlayerMode");
                        pitchedBallObj.tag = "Ball";
                        sfx.Play(play_sound.SFX_PITCH);
                        if (!String.IsNullOrEmpty(ci.magicBalls[idx].cutSceneName) && Extensions.get_length(ci.magicBalls[idx].cutSceneName) > 0)
                            mainCameraObj.SendMessage(ci.magicBalls[idx].cutSceneName, pitchedBall);
                    }
                    magicball_movement mb;
                    mb = (magicball_movement)pitchedBallObj.GetComponent(typeof(magicball_movement));
                    // Receives the magic ball's data, which holds the pts array sampled in
                    // SetupMagicBall, together with the fixed speed and offsets.
                    mb.StartMagicBall(ci.magicBalls[idx], speed, x, y);
                }
                break;
            }

            yield return null;
        }
    }

    public virtual GameObject GetPitchedBall() => pitchedBall;

    /// <summary>
    /// Samples pitchData.curvs into 100 points stored in pts. degree acts as the order in blend,
    /// where 1 means piecewise constant and 3 gives quadratic pieces. The knot vector has v +
    /// degree + 1 entries, and the parameter starts at 0 and advances by (v - degree + 2)/99, the
    /// top knot value spread over 99 gaps. With 3 points and degree 3, the knots are 0,0,0,1,1,1
    /// and the step is 1/99.
    /// </summary>
    public virtual System.Collections.IEnumerator bspline(Pitching pitchData)
    {
        int v;
        v = Extensions.get_length(pitchData.curvs) - 1;
        int degree;
        degree = pitchData.degree;
        Vector3[] p;
        p = pitchData.curvs;
        float u;
        u = resolution;
        Vector3[] showArray;
        showArray = new Vector3[(int)u];
        int[] knots;
        knots = new int[v + degree + 1];
        compute_intervals(knots, v, degree);
        float increment;
        increment = UnityBuiltins.parseFloat(v - degree + 2) / UnityBuiltins.parseFloat(u - 1);
        float t;
        t = 0;
        // One frame is yielded before sampling, so each call spans at least one frame; all the
        // samples are then computed within a single frame.
        yield return null;
        for (int i = 0; i < u - 1; i++)
        {
            showArray[i] = compute_point(knots, v, degree, t, p);
            t += increment;
        }
        // The loop stops one step short of the top knot. At the top knot no half-open span
        // contains the parameter, every basis is 0 and the computed point would be the origin, so
        // the last sample is set directly to the final control point.
        showArray[(int)(u - 1)] = p[v];
        pitchData.pts = showArray;
    }

    /// <summary>
    /// Cox–de Boor recursion over integer knots u. At order t = 1 the basis is 1 on the half-open
    /// span u[k] ≤ v &lt; u[k+1], and higher orders mix two lower-order bases weighted by where v
    /// sits in their spans. The equality tests drop terms whose span has zero length, so no
    /// division by zero occurs; because v is a float, the divisions are floating point. With knots
    /// 0,0,0,1,1,1, t = 3 and v = 0.5, the results are 0.25, 0.5 and 0.25 for k = 0, 1 and 2.
    /// </summary>
    public virtual float blend(int k, int t, int[] u, float v)
    {
        float value;
        value = default(float);
        if (t == 1)
            if (!(u[k] > v) && !(v >= u[k + 1]))
                value = 1;
            else
                value = 0;
        else if (u[k + t - 1] == u[k] && u[k + t] == u[k + 1])
            value = 0;
        else if (u[k + t - 1] == u[k])
            value = (u[k + t] - v) / (u[k + t] - u[k + 1]) * blend(k + 1, t - 1, u, v);
        else if (u[k + t] == u[k + 1])
            value = (v - u[k]) / (u[k + t - 1] - u[k]) * blend(k, t - 1, u, v);
        else
            value = (v - u[k]) / (u[k + t - 1] - u[k]) * blend(k, t - 1, u, v) + (u[k + t] - v) / (u[k + t] - u[k + 1]) * blend(k + 1, t - 1, u, v);
        return value;
    }

    /// <summary>
    /// Builds a clamped integer knot vector for n+1 control points and order t: first t zeros, then
    /// j - t + 1 for j from t to n, then the value n - t + 2 for the remaining entries. For n = 4
    /// and t = 3 it yields 0,0,0,1,2,3,3,3, and the top value 3 is the parameter range bspline
    /// steps through.
    /// </summary>
    public virtual void compute_intervals(int[] u, int n, int t)
    {
        int j;
        j = default(int);
        j = 0;
        while (j <= n + t)
        {
            if (j < t)
                u[j] = 0;
            else
            if (t <= j && j <= n)
                u[j] = j - t + 1;
            else
            if (j > n)
                u[j] = n - t + 2;
            j = j + 1;
        }
    }

    /// <summary>
    /// Weighted sum of all n+1 control points, each multiplied by its blend value at parameter v.
    /// The sum starts at zero, so at a v where every basis is 0 the result is the origin.
    /// </summary>
    public virtual Vector3 compute_point(int[] u, int n, int t, float v, Vector3[] control)
    {
        int k;
        k = default(int);
        float basis;
        basis = default(float);
        Vector3 result;
        result = default(Vector3);
        result.x = 0;
        result.y = 0;
        result.z = 0;
        k = 0;
        while (k <= n)
        {
            basis = blend(k, t, u, v);
            result.x = result.x + control[k].x * basis;
            result.y = result.y + control[k].y * basis;
            result.z = result.z + control[k].z * basis;
            k = k + 1;
        }
        return result;
    }
}
