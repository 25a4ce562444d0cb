/// <summary>
/// Runs a small picture-in-picture camera that replays the opponent's side of a versus match.
/// InitPIP loads the result effects and then LoadResources builds the batter from gi.pitcherInfo,
/// the pitcher from gi.curChar and the stage; isLoaded is set only when all three are done, and
/// ShowPIP, Update and ReleasePIP do nothing before that. Events of type VSPitchingInfo,
/// VSSwingInfo, VSHitResultInfo and VSCalledInfo are queued through AddPIPInfo. While the view is
/// shown, Update sends PlayPIP once per frame, which takes one event from the queue and drives the
/// models, the cycling display and the effects. OnResult holds `state` at STATE_RESULT for one
/// second before returning it to STATE_WAIT, and called-direction events wait in the queue until
/// then. In hidden mode no models, effects or sky are built and the viewport stays zero width, but
/// swing events still reach the character controller.
/// </summary>
[System.Serializable]
public class pip_controller : UnityEngine.MonoBehaviour{
/// <summary>
/// Prefab instantiated at the parent's position as the batter root. The visible model loaded in
/// LoadHitter becomes its child, and pip_char_controller is added to this root.
/// </summary>
public UnityEngine.GameObject hitterMaster;
/// <summary>
/// PIP_X, PIP_Y, PIP_W and PIP_H are viewport fractions (0 to 1) of the fully open window. They are
/// static, so every instance shares them, and InitPIP rewrites PIP_X from the character's batting
/// side.
/// </summary>
public static float PIP_X = 0.69f;
public static float PIP_Y = 0.575f;
public static float PIP_W = 0.25f;
public static float PIP_H = 0.25f;
/// <summary>
/// Left edge used when the window sits on the right. For a left hitter InitPIP mirrors it as 1 -
/// 0.67 - 0.25 = 0.08, which puts the window the same distance from the left edge.
/// </summary>
public static float PIP_RIGHT_X = 0.67f;
/// <summary>
/// Compared against VSCalledInfo.dir in PlayPIP. A dir of DIR_NONE, or any other value, matches no
/// branch, so nothing flips.
/// </summary>
private static int DIR_NONE = -1;
private static int DIR_CENTER = 1;
private static int DIR_LEFT = 0;
private static int DIR_RIGHT = 2;
/// <summary>
/// Values for `state`. In PlayPIP only STATE_WAIT lets a VSCalledInfo play, and OnResult holds
/// STATE_RESULT for one second.
/// </summary>
private static int STATE_NONE = 0;
private static int STATE_OPENNING = 1;
private static int STATE_WAIT = 2;
private static int STATE_THROW = 3;
private static int STATE_RESULT = 4;
private static int STATE_STORY_MIDSTREAM = 5;
private int state = STATE_NONE;
/// <summary>
/// FIFO queue of pending VS*Info events. Add appends, Shift takes the front, and Unshift puts a
/// deferred event back at the front.
/// </summary>
private UnityScript.Lang.Array pipList = new UnityScript.Lang.Array();
/// <summary>
/// isShow is true from ShowPIP until the close animation reaches zero, or at once in hidden mode.
/// isLoaded turns true only at the end of LoadResources.
/// </summary>
private bool isShow;
private bool isLoaded;
/// <summary>
/// Exclusive animation flags read by Update. startTime is the time origin of whichever animation is
/// running.
/// </summary>
private bool isOpenPIP;
private bool isClosePIP;
/// <summary>
/// Set by ShowPIP and HidePIP. Update measures elapsed time from it to drive the open and close
/// animation ratios.
/// </summary>
private float startTime;
/// <summary>
/// Each effect object is instantiated once in InitPIP, parked at y = -50000 with its emitters off,
/// moved to the ball while it emits briefly, and then parked again.
/// </summary>
private UnityEngine.GameObject effOutHomerun;
private UnityEngine.Component[] effOutHomerunEmit;
private UnityEngine.GameObject effHomerun;
private UnityEngine.Component[] effHomerunEmit;
private UnityEngine.GameObject effCrash;
private UnityEngine.Component[] effCrashEmit;
private UnityEngine.GameObject effHit;
private UnityEngine.Component[] effHitEmit;
private UnityEngine.GameObject effFoul;
private UnityEngine.Component[] effFoulEmit;
/// <summary>
/// Red overlay texture that DrawGUI flashes over the window's pixel rectangle.
/// </summary>
private UnityEngine.Texture2D red;
/// <summary>
/// Set through SetBallObj. Every Show*Effect reads its position, so it must be set before any
/// result effect plays.
/// </summary>
public UnityEngine.GameObject ballObj;
private UnityEngine.GameObject pitcherObj;
private UnityEngine.GameObject charObj;
private UnityEngine.GameObject stageObj;
private UnityEngine.GameObject mainCam;
private CharInfo ci;
private pip_char_controller cc;
private pitcher_controller pc;
private hit_movement bhm;
private game_info gi;
private game_controller gc;
private cycling_controller scCyclingController;
private story_teller scStory;
private assetbundle_manager abm;
private obj_list ol;
/// <summary>
/// Bundles stay referenced only when gi.IsKeepAsset() is true and the game is not an online VS_USER
/// match. Otherwise each load method unloads its bundle at once, and ReleasePIP unloads whatever
/// remains.
/// </summary>
private UnityEngine.AssetBundle abHitter;
private UnityEngine.AssetBundle abPitcher;
private UnityEngine.AssetBundle abStage;
/// <summary>
/// A private copy of the stage sky material, made in LoadStage and destroyed in ReleasePIP.
/// </summary>
private UnityEngine.Material curStageSkyPIP;
/// <summary>
/// Taken from InitPIP's argument. It skips every visual step but keeps event handling.
/// </summary>
private bool isHiddenMode;
private bool isMagicBall;
private bool isBoomHomerun;
private bool isOutsideHomerun;
/// <summary>
/// Count of consecutive hit results with a totalScore of zero or less. After OnResult's one-second
/// hold, three or more plays the angry motion and resets the count.
/// </summary>
private int angryCount;
/// <summary>
/// A negative value means no flash. ShowDamageFlip stores the current time here and the duration
/// below, and DrawGUI flashes until the duration has passed.
/// </summary>
private float redFlipTime = -1;
private float redFlipDuration;
/// <summary>
/// The type, local play time and remote timestamp of the most recently played event, written by
/// each PlayPIP branch.
/// </summary>
private System.Type lastRecvType;
private float lastExecTime;
private float lastExecOppTime;
public virtual bool IsShow(){
return isShow;
}
public virtual bool IsHiddenMode(){
return isHiddenMode;
}
/// <summary>
/// Must run first, as a coroutine, and it completes only after LoadResources has finished. It finds
/// shared components on the MainCamera and GameInfo objects and adds a cycling_controller to this
/// GameObject.
/// </summary>
public virtual System.Collections.IEnumerator InitPIP(object isHidden ){
    mainCam = UnityEngine.GameObject.FindWithTag( "MainCamera" ) ;
    gc = (game_controller ) mainCam.GetComponent( typeof( game_controller ) ) ;
    scCyclingController = (cycling_controller ) gameObject.AddComponent( typeof( cycling_controller ) ) ;
    gi = (game_info ) UnityEngine.GameObject.Find( "GameInfo" ).GetComponent( typeof( game_info ) ) ;
    ol = (obj_list ) UnityEngine.GameObject.Find( "GameInfo" ).GetComponent( typeof( obj_list ) ) ;
    ci = gi.curChar;
    // A zero-size rect and a disabled camera keep the window invisible until ShowPIP starts the
    // open animation.
    camera.rect = new UnityEngine.Rect( 0 , 0 , 0 , 0 );
    camera.enabled = false;
    isLoaded = false;
    isBoomHomerun = false;
    isOutsideHomerun = false;
    redFlipTime = -1;
    isHiddenMode = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean( isHidden ) ;
    if (!isHiddenMode )
    {
        // In the effect blocks below, each prefab is loaded from Resources, placed far below the
        // scene, and its ParticleEmitter children are collected so they can be turned on and off
        // together.
        UnityEngine.GameObject effMaster = ( UnityEngine.GameObject ) UnityEngine.Resources.Load( "effect_lo/judge_homerun"  ,typeof( UnityEngine.GameObject )) ;
        effHomerun = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( effMaster , new UnityEngine.Vector3( 0 , -50000 , 0 ) , UnityEngine.Quaternion.identity );
        effHomerunEmit = effHomerun.GetComponentsInChildren( typeof( UnityEngine.ParticleEmitter ) );
        gi.ParticleEmitterOff( effHomerunEmit );
        effMaster = ( UnityEngine.GameObject ) UnityEngine.Resources.Load( "effect_lo/judge_out_homerun"  ,typeof( UnityEngine.GameObject )) ;
        effOutHomerun = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( effMaster , new UnityEngine.Vector3( 0 , -50000 , 0 ) , UnityEngine.Quaternion.identity );
        effOutHomerunEmit = effOutHomerun.GetComponentsInChildren( typeof( UnityEngine.ParticleEmitter ) );
        gi.ParticleEmitterOff( effOutHomerunEmit );
        effMaster = ( UnityEngine.GameObject ) UnityEngine.Resources.Load( "effect_lo/judge_crash"  ,typeof( UnityEngine.GameObject )) ;
        effCrash = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( effMaster , new UnityEngine.Vector3( 0 , -50000 , 0 ) , UnityEngine.Quaternion.identity );
        effCrashEmit = effCrash.GetComponentsInChildren( typeof( UnityEngine.ParticleEmitter ) );
        gi.ParticleEmitterOff( effCrashEmit );
        effMaster = ( UnityEngine.GameObject ) UnityEngine.Resources.Load( "effect_lo/judge_foul"  ,typeof( UnityEngine.GameObject )) ;
        effFoul = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( effMaster , new UnityEngine.Vector3( 0 , -50000 , 0 ) , UnityEngine.Quaternion.identity );
        effFoulEmit = effFoul.GetComponentsInChildren( typeof( UnityEngine.ParticleEmitter ) );
        gi.ParticleEmitterOff( effFoulEmit );
        effMaster = ( UnityEngine.GameObject ) UnityEngine.Resources.Load( "effect_lo/judge_hit"  ,typeof( UnityEngine.GameObject )) ;
        effHit = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( effMaster , new UnityEngine.Vector3( 0 , -50000 , 0 ) , UnityEngine.Quaternion.identity );
        effHitEmit = effHit.GetComponentsInChildren( typeof( UnityEngine.ParticleEmitter ) );
        gi.ParticleEmitterOff( effHitEmit );
        red = ( UnityEngine.Texture2D ) UnityEngine.Resources.Load( "gui/red"  ,typeof( UnityEngine.Texture2D )) ;
        // Puts the window on the side set by the player's batting hand. A left hitter gives PIP_X
        // = 0.08, and a right hitter gives 0.67.
        if (ci.leftHitter )
        {
            PIP_X = 1 - PIP_RIGHT_X - PIP_W;
        }
        else
        {
            PIP_X = PIP_RIGHT_X;
        }
    }
    // pip_scene_manager is added only when the window is visible.
    if (!Boo.Lang.Runtime.RuntimeServices.ToBool( isHidden ) ) gameObject.AddComponent( typeof( pip_scene_manager ) ) ;
    // Waiting here means the caller of InitPIP resumes only after isLoaded has become true.
    yield return StartCoroutine_Auto(LoadResources());
}
/// <summary>
/// The order matters. LoadStage calls SetupCyclingObj on the controller InitPIP created, and
/// SetSkyMap needs the curStageSkyPIP that LoadStage sets. isLoaded is set last, so other methods
/// stay idle until the whole set exists.
/// </summary>
public virtual System.Collections.IEnumerator LoadResources(){
    abm = (assetbundle_manager ) UnityEngine.GameObject.Find( "GameInfo" ).GetComponent( typeof( assetbundle_manager ) ) ;
    yield return StartCoroutine_Auto(LoadHitter());
    yield return StartCoroutine_Auto(LoadPitcher());
    yield return StartCoroutine_Auto(LoadStage());
    SetSkyMap();
    isLoaded = true;
}
/// <summary>
/// Tears down everything LoadResources and InitPIP built. HidePIP runs first so the AI is stopped,
/// and RestoreCamera is sent to components on this GameObject.
/// </summary>
public virtual void ReleasePIP(){
    if (!isLoaded ) return ;
    HidePIP();
    SendMessage( "RestoreCamera"  ) ;
    ( ( pip_char_controller ) charObj.GetComponent( typeof( pip_char_controller ) ) ).ReleaseRes();
    UnityEngine.Object.DestroyImmediate( pitcherObj );
    UnityEngine.Object.DestroyImmediate( charObj );
    UnityEngine.Object.DestroyImmediate( stageObj );
    UnityEngine.Object.DestroyImmediate( curStageSkyPIP );
    UnityEngine.Object.DestroyImmediate( effOutHomerun );
    UnityEngine.Object.DestroyImmediate( effHomerun );
    UnityEngine.Object.DestroyImmediate( effCrash );
    UnityEngine.Object.DestroyImmediate( effHit );
    UnityEngine.Object.DestroyImmediate( effFoul );
    // The cycling controller is a component of this GameObject, so it is removed with a deferred
    // Destroy rather than DestroyImmediate.
    UnityEngine.Object.Destroy( scCyclingController );
    if ((bool) ballObj) UnityEngine.Object.DestroyImmediate( ballObj );
    // Each bundle still held (kept because IsKeepAsset was true) is unloaded with false and the
    // field is cleared so it is not unloaded twice.
    if ((bool) abHitter)
    {
        abm.UnloadAsset( abHitter , false );
        abHitter = null;
    }
    if ((bool) abPitcher)
    {
        abm.UnloadAsset( abPitcher , false );
        abPitcher = null;
    }
    if ((bool) abStage)
    {
        abm.UnloadAsset( abStage , false );
        abStage = null;
    }
    // Empties the event queue. The clear() after the loop removes anything the index loop left
    // behind.
    for( int i = 0; i < pipList.length; i++)
    {
        ((System.Collections.CollectionBase)pipList).RemoveAt(i);
    }
    pipList.clear();
    // Expects a vs_single_ai on this GameObject. StopVSAI is called here whether or not gi.pipAI
    // is set.
    vs_single_ai vsAI = (vs_single_ai ) GetComponent( typeof( vs_single_ai ) ) ;
    vsAI.StopVSAI();
}
/// <summary>
/// Starts a showing session. It resets the per-session counters and flags and sets STATE_WAIT so
/// called events can play.
/// </summary>
public virtual void ShowPIP(){
    if (!isLoaded ) return ;
    isShow = true;
    isOpenPIP = true;
    isClosePIP = false;
    // Time origin of the open animation. Update grows the rect over about 1/3 s from this point.
    startTime = UnityEngine.Time.time;
    camera.enabled = true;
    angryCount = 0;
    lastExecTime = 0;
    lastExecOppTime = 0;
    isBoomHomerun = false;
    isOutsideHomerun = false;
    state = STATE_WAIT;
    SetRandomCamera();
    // The AI is started only when gi.pipAI is set. It receives the three objects built by
    // LoadResources.
    if (gi.pipAI)
    {
        vs_single_ai vsAI = (vs_single_ai ) GetComponent( typeof( vs_single_ai ) ) ;
        vsAI.StartVSAI( charObj , pitcherObj , stageObj );
    }
    // Hidden mode skips the animation and keeps the rect zero width. isShow stays true, so Update
    // still dispatches queued events.
    if (isHiddenMode )
    {
        isOpenPIP = false;
        UnityEngine.Rect rect = camera.rect;
        rect.width = 0;
        camera.rect = rect;
    }
}
/// <summary>
/// Begins the close animation. isShow stays true until Update shrinks the rect to zero after 0.25
/// s, so queued events keep playing during the close.
/// </summary>
public virtual void HidePIP(){
    isClosePIP = true;
    isOpenPIP = false;
    startTime = UnityEngine.Time.time;
    if (gi.pipAI)
    {
        vs_single_ai vsAI = (vs_single_ai ) GetComponent( typeof( vs_single_ai ) ) ;
        vsAI.StopVSAI();
    }
    // Hidden mode has no animation, so the session ends at once.
    if (isHiddenMode )
    {
        isClosePIP = false;
        isShow = false;
        camera.enabled = false;
    }
}
/// <summary>
/// Builds the batter. charObj is an empty root carrying pip_char_controller; in hidden mode the
/// method stops there. Otherwise a model is chosen (a story model in certain story scenes, else
/// gi.pitcherInfo's file name), taken from obj_list's cache or from a bundle, dressed and parented
/// under charObj.
/// </summary>
public virtual System.Collections.IEnumerator LoadHitter(){
    charObj = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( hitterMaster , transform.parent.position , UnityEngine.Quaternion.identity ) ;
    charObj.transform.parent = transform.parent;
    charObj.AddComponent( "pip_char_controller"  ) ;
    charObj.tag = "PIPPlayer";
    cc = (pip_char_controller ) charObj.GetComponent( typeof( pip_char_controller ) ) ;
    if (isHiddenMode ) yield break ;
    UnityEngine.GameObject storyObj = UnityEngine.GameObject.Find( "Story"  ) ;
    if ((bool) storyObj) scStory = (story_teller ) storyObj.GetComponent( typeof( story_teller ) ) ;
    // Position and facing depend on gi.pitcherInfo.leftHitter. When that is false the root goes to
    // x = 115 with yaw 200, and when it is true to x = -125 with yaw 160, both at z = -10.
    if (!gi.pitcherInfo.leftHitter )
    {
        charObj.transform.position = new UnityEngine.Vector3( 115 , charObj.transform.position.y , -10 );
        UnityEngine.Vector3 angles = charObj.transform.eulerAngles;
        angles.y = 200;
        charObj.transform.eulerAngles = angles;
    }
    else
    {
        charObj.transform.position = new UnityEngine.Vector3( -125 , charObj.transform.position.y , -10 );
        UnityEngine.Vector3 angles = charObj.transform.eulerAngles;
        angles.y = 160;
        charObj.transform.eulerAngles = angles;
    }
    UnityEngine.GameObject obj;
    // Picks a cached prefab by name. Each scene pair maps to one story model name, and any other
    // scene, or no Story object, uses the character's file name.
    if ((bool) scStory && (scStory.GetCurScene() == "SCENE_02_02_01" || scStory.GetCurScene() == "SCENE_02_02_02"))
    {
        obj = ol.GetPitcherObj( "csa" ) ;
    }
    else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03"))
    {
        obj = ol.GetPitcherObj( "csb" ) ;
    }
    else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_02_01" || scStory.GetCurScene() == "SCENE_03_02_03"))
    {
        obj = ol.GetPitcherObj( "csb" ) ;
    }
    else
    {
        obj = ol.GetPitcherObj( gi.GetCharFileName( gi.pitcherInfo ) ) ;
    }
    UnityEngine.GameObject newChar;
    // With no cached prefab, the matching bundle is loaded and kept in abHitter, and the model is
    // loaded from it by the same name. For a normal character the path is the bundle path plus the
    // file name plus "_p.ab".
    if (!obj)
    {
        string path;
        if ((bool) scStory && (scStory.GetCurScene() == "SCENE_02_02_01" || scStory.GetCurScene() == "SCENE_02_02_02"))
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , "csa.ab" ) ;
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            abHitter = abm.GetAssetObj( path ) ;
            obj = ( UnityEngine.GameObject ) abHitter.Load( "csa"  ,typeof( UnityEngine.GameObject )) ;
            newChar = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , new UnityEngine.Vector3( 0 , 0 , 0 ) , UnityEngine.Quaternion.identity );
            newChar.name = "c1";
        }
        else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03"))
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , "csb.ab" ) ;
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            abHitter = abm.GetAssetObj( path ) ;
            obj = ( UnityEngine.GameObject ) abHitter.Load( "csb"  ,typeof( UnityEngine.GameObject )) ;
            newChar = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , new UnityEngine.Vector3( 0 , 0 , 0 ) , UnityEngine.Quaternion.identity );
            newChar.name = "c4";
        }
        else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_02_01" || scStory.GetCurScene() == "SCENE_03_02_03"))
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , "csb.ab" ) ;
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            abHitter = abm.GetAssetObj( path ) ;
            obj = ( UnityEngine.GameObject ) abHitter.Load( "csb"  ,typeof( UnityEngine.GameObject )) ;
            newChar = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , new UnityEngine.Vector3( 0 , 0 , 0 ) , UnityEngine.Quaternion.identity );
            newChar.name = "c4";
        }
        else
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , gi.GetCharFileName( gi.pitcherInfo ) ) , "_p.ab" ) ;
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            abHitter = abm.GetAssetObj( path ) ;
            obj = ( UnityEngine.GameObject ) abHitter.Load( gi.GetCharFileName( gi.pitcherInfo ) ,typeof( UnityEngine.GameObject )) ;
            newChar = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , new UnityEngine.Vector3( 0 , 0 , 0 ) , UnityEngine.Quaternion.identity );
            newChar.name = gi.GetCharFileName( gi.pitcherInfo );
        }
    }
    else
    {
        newChar = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , new UnityEngine.Vector3( 0 , 0 , 0 ) , UnityEngine.Quaternion.identity );
        // A cached prefab has no bundle, so CostumeMap.Extract receives null and the unload check
        // at the end is skipped.
        abHitter = null;
        // The instance is renamed from the prefab name: story model names map to fixed names, and
        // anything else takes the character file name.
        if (obj.name == "csa")
        {
            newChar.name = "c1";
        }
        else if (obj.name == "csb")
        {
            newChar.name = "c4";
        }
        else
        {
            newChar.name = gi.GetCharFileName( gi.pitcherInfo );
        }
    }
    // The CostumeMap is read from the new instance, and then parts are swapped according to the
    // game mode.
    CostumeMap cm = new CostumeMap() ;
    cm.Extract( newChar , abHitter );
    // In a VS_USER game the opponent's selected slot supplies all five items, each coerced to
    // InvenItemInfo, and the unused parts are cleaned up afterwards.
    if (gi.gameMode == game_info.GAMEMODE_VS_USER )
    {
        CharInfo oppSlot = gi.oppSlots[ gi.oppSelSlot ] ;
        object     helmetItem = oppSlot.helmet[ oppSlot.selectedHelmet ] ;
        if (!( helmetItem is InvenItemInfo )) helmetItem = Boo.Lang.Runtime.RuntimeServices.Coerce( helmetItem , typeof( InvenItemInfo ) ) ;
        InvenItemInfo helmetInfo = (InvenItemInfo ) helmetItem ;
        object     gloveItem = oppSlot.glove[ oppSlot.selectedGlove ] ;
        if (!( gloveItem is InvenItemInfo )) gloveItem = Boo.Lang.Runtime.RuntimeServices.Coerce( gloveItem , typeof( InvenItemInfo ) ) ;
        InvenItemInfo gloveInfo = (InvenItemInfo ) gloveItem ;
        object     uniformItem = oppSlot.uniform[ oppSlot.selectedUniform ] ;
        if (!( uniformItem is InvenItemInfo )) uniformItem = Boo.Lang.Runtime.RuntimeServices.Coerce( uniformItem , typeof( InvenItemInfo ) ) ;
        InvenItemInfo uniformInfo = (InvenItemInfo ) uniformItem ;
        object     batItem = oppSlot.bat[ oppSlot.selectedBat ] ;
        if (!( batItem is InvenItemInfo )) batItem = Boo.Lang.Runtime.RuntimeServices.Coerce( batItem , typeof( InvenItemInfo ) ) ;
        InvenItemInfo batInfo = (InvenItemInfo ) batItem ;
        object     shoesItem = oppSlot.shoes[ oppSlot.selectedShoes ] ;
        if (!( shoesItem is InvenItemInfo )) shoesItem = Boo.Lang.Runtime.RuntimeServices.Coerce( shoesItem , typeof( InvenItemInfo ) ) ;
        InvenItemInfo shoesInfo = (InvenItemInfo ) shoesItem ;
        cm.ChangeHelmet( helmetInfo.meshName , helmetInfo.texName );
        cm.ChangeGlove( gloveInfo.meshName , gloveInfo.texName );
        cm.ChangeUniform( uniformInfo.meshName , uniformInfo.texName );
        cm.ChangeBat( batInfo.meshName , batInfo.texName );
        cm.ChangeShoes( shoesInfo.meshName , shoesInfo.texName );
        cm.CleanUpUnnecessary();
    }
    else if (gi.gameMode == game_info.GAMEMODE_VS_COM )
    {
        // In a VS_COM game the story scenes use a fixed uniform and bat and skip
        // CleanUpUnnecessary. Other cases equip the character's default costume.
        if ((bool) scStory && (scStory.GetCurScene() == "SCENE_02_02_01" || scStory.GetCurScene() == "SCENE_02_02_02"))
        {
            cm.ChangeUniform( "cs_a_u" , "cs_a_u" );
            cm.ChangeBat( "cs_a_b" , "c1_1_b1" );
        }
        else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03"))
        {
            cm.ChangeUniform( "cs_b_u" , "cs_b_u" );
            cm.ChangeBat( "cs_b_b" , "c4_1_b1" );
        }
        else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_02_01" || scStory.GetCurScene() == "SCENE_03_02_03"))
        {
            cm.ChangeUniform( "cs_b_u" , "cs_b_u" );
            cm.ChangeBat( "cs_b_b" , "c4_1_b1" );
        }
        else
        {
            gi.EquipDefaultCostume( gi.pitcherInfo.charName , cm );
            cm.CleanUpUnnecessary();
        }
    }
    // The model copies the root's pose before being parented, so it ends up aligned with charObj.
    newChar.transform.position = charObj.transform.position;
    newChar.transform.eulerAngles = charObj.transform.eulerAngles;
    newChar.transform.parent = charObj.transform;
    // The controller receives the model to animate first, and then its motion is reset.
    charObj.SendMessage( "SetAniObj" , newChar );
    charObj.SendMessage( "ResetMotion" );
    // Mirrors the model with scale.x: 1 for a right hitter and -1 for a left hitter. One specific
    // character name reverses this, so that character as a right hitter gets -1.
    if (!gi.pitcherInfo.leftHitter )
    {
        if (gi.pitcherInfo.charName == "Johnson")
        {
            UnityEngine.Vector3 scale = newChar.transform.localScale;
            scale.x = -1;
            newChar.transform.localScale = scale;
        }
        else
        {
            UnityEngine.Vector3 scale = newChar.transform.localScale;
            scale.x = 1;
            newChar.transform.localScale = scale;
        }
    }
    else
    {
        if (gi.pitcherInfo.charName == "Johnson")
        {
            UnityEngine.Vector3 scale = newChar.transform.localScale;
            scale.x = 1;
            newChar.transform.localScale = scale;
        }
        else
        {
            UnityEngine.Vector3 scale = newChar.transform.localScale;
            scale.x = -1;
            newChar.transform.localScale = scale;
        }
    }
    // Unloads the bundle right away unless assets are being kept. In an online VS_USER game it is
    // unloaded even when they are kept.
    if ((!gi.IsKeepAsset() && (bool) abHitter) || (gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER && (bool) abHitter))
    {
        abm.UnloadAsset( abHitter , false );
        abHitter = null;
    }
}
/// <summary>
/// Builds the pitcher from gi.curChar. In hidden mode it is only an empty GameObject, but it still
/// gets a pitcher_controller, which PlayPIP looks up with GetComponent.
/// </summary>
public virtual System.Collections.IEnumerator LoadPitcher(){
    if (!isHiddenMode )
    {
        // Uses the cached prefab from obj_list when there is one, and otherwise loads the
        // character's "_p.ab" bundle into abPitcher.
        UnityEngine.GameObject obj = ol.GetPitcherObj( gi.GetCharFileName( gi.curChar ) ) ;
        if (!obj)
        {
            string path = Boo.Lang.Runtime.RuntimeServices.op_Addition( Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , gi.GetCharFileName( gi.curChar ) ) , "_p.ab" ) ;
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            abPitcher = abm.GetAssetObj( path ) ;
            obj = ( UnityEngine.GameObject ) abPitcher.Load( gi.GetCharFileName( gi.curChar ) ,typeof( UnityEngine.GameObject )) ;
        }
        pitcherObj = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , new UnityEngine.Vector3( 0 , 0 , 0 ) , UnityEngine.Quaternion.identity );
        pitcherObj.name = gi.GetCharFileName( gi.curChar );
        CostumeMap cm = new CostumeMap() ;
        cm.Extract( pitcherObj , abPitcher );
        // In a VS_USER game the player's own selected slot dresses the pitcher. Unlike the batter,
        // PitcherGloveOn is applied before cleanup.
        if (gi.gameMode == game_info.GAMEMODE_VS_USER )
        {
            CharInfo slot = gi.slots[ gi.selectedSlot ] ;
            object     helmetItem = slot.helmet[ slot.selectedHelmet ] ;
            if (!( helmetItem is InvenItemInfo )) helmetItem = Boo.Lang.Runtime.RuntimeServices.Coerce( helmetItem , typeof( InvenItemInfo ) ) ;
            InvenItemInfo helmetInfo = (InvenItemInfo ) helmetItem ;
            object     gloveItem = slot.glove[ slot.selectedGlove ] ;
            if (!( gloveItem is InvenItemInfo )) gloveItem = Boo.Lang.Runtime.RuntimeServices.Coerce( gloveItem , typeof( InvenItemInfo ) ) ;
            InvenItemInfo gloveInfo = (InvenItemInfo ) gloveItem ;
            object     uniformItem = slot.uniform[ slot.selectedUniform ] ;
            if (!( uniformItem is InvenItemInfo )) uniformItem = Boo.Lang.Runtime.RuntimeServices.Coerce( uniformItem , typeof( InvenItemInfo ) ) ;
            InvenItemInfo uniformInfo = (InvenItemInfo ) uniformItem ;
            object     batItem = slot.bat[ slot.selectedBat ] ;
            if (!( batItem is InvenItemInfo )) batItem = Boo.Lang.Runtime.RuntimeServices.Coerce( batItem , typeof( InvenItemInfo ) ) ;
            InvenItemInfo batInfo = (InvenItemInfo ) batItem ;
            object     shoesItem = slot.shoes[ slot.selectedShoes ] ;
            if (!( shoesItem is InvenItemInfo )) shoesItem = Boo.Lang.Runtime.RuntimeServices.Coerce( shoesItem , typeof( InvenItemInfo ) ) ;
            InvenItemInfo shoesInfo = (InvenItemInfo ) shoesItem ;
            cm.ChangeHelmet( helmetInfo.meshName , helmetInfo.texName );
            cm.ChangeGlove( gloveInfo.meshName , gloveInfo.texName );
            cm.ChangeUniform( uniformInfo.meshName , uniformInfo.texName );
            cm.ChangeBat( batInfo.meshName , batInfo.texName );
            cm.ChangeShoes( shoesInfo.meshName , shoesInfo.texName );
            cm.PitcherGloveOn();
            cm.CleanUpUnnecessary();
        }
        else if (gi.gameMode == game_info.GAMEMODE_VS_COM )
        {
            gi.EquipDefaultCostume( gi.curChar.charName , cm );
            cm.PitcherGloveOn();
            cm.CleanUpUnnecessary();
        }
        // Fixed pitcher spot at the parent's height. Facing is copied from gi.pitcherInfo's scene
        // object.
        pitcherObj.transform.position = new UnityEngine.Vector3( 2.8f , transform.parent.position.y , -1926 );
        pitcherObj.transform.eulerAngles = gi.pitcherInfo.obj.transform.eulerAngles;
        pitcherObj.transform.parent = transform.parent;
    }
    else
    {
        pitcherObj = new UnityEngine.GameObject();
    }
    pitcherObj.tag = "PIPPitcher";
    // Setup order: PIP mode first, then the pitcher reference, a pitch type, a motion reset, and
    // finally the pitching style from the player's handedness.
    pc = (pitcher_controller ) pitcherObj.AddComponent( typeof( pitcher_controller ) ) ;
    pc.InitPIPMode();
    pc.pitcherObj = pitcherObj;
    pc.ChangePitchType();
    pitcherObj.SendMessage( "ResetMotion" );
    pc.SetupPitchingStyle( ci.leftPitcher , ci.pitchStyle );
    // The same mirroring rule as the batter, driven by ci.leftPitcher and with the same
    // character-name exception.
    if (!ci.leftPitcher )
    {
        if (ci.charName == "Johnson")
        {
            UnityEngine.Vector3 scale = pitcherObj.transform.localScale;
            scale.x = -1;
            pitcherObj.transform.localScale = scale;
        }
        else
        {
            UnityEngine.Vector3 scale = pitcherObj.transform.localScale;
            scale.x = 1;
            pitcherObj.transform.localScale = scale;
        }
    }
    else
    {
        if (ci.charName == "Johnson")
        {
            UnityEngine.Vector3 scale = pitcherObj.transform.localScale;
            scale.x = 1;
            pitcherObj.transform.localScale = scale;
        }
        else
        {
            UnityEngine.Vector3 scale = pitcherObj.transform.localScale;
            scale.x = -1;
            pitcherObj.transform.localScale = scale;
        }
    }
    // The same unload rule as LoadHitter, applied to the pitcher bundle.
    if ((!gi.IsKeepAsset() && (bool) abPitcher) || (gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER && (bool) abPitcher))
    {
        abm.UnloadAsset( abPitcher , false );
        abPitcher = null;
    }
}
/// <summary>
/// Hidden mode needs only collision, so it places a copy of gi.curStageCol and returns without
/// loading a bundle or a sky.
/// </summary>
public virtual System.Collections.IEnumerator LoadStage(){
    if (isHiddenMode )
    {
        stageObj = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( gi.curStageCol , transform.parent.position , UnityEngine.Quaternion.identity ) ;
        yield break ;
    }
    // Looks up cached stage collision, stage model and sky in obj_list. The stage model and
    // collision are then taken from the bundle and from gi.curStageCol in any case.
    UnityEngine.GameObject col = ol.GetStageCol( gi.defaultStageName ) ;
    UnityEngine.GameObject obj = ol.GetStagePIP( gi.defaultStageName ) ;
    curStageSkyPIP = ol.GetStageSky( gi.defaultStageName ) ;
    string path = Boo.Lang.Runtime.RuntimeServices.op_Addition( Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , gi.defaultStageName ) , "_p.ab" ) ;
    yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
    abStage = abm.GetAssetObj( path ) ;
    obj = ( UnityEngine.GameObject ) abStage.Load( gi.defaultStageName  ,typeof( UnityEngine.GameObject )) ;
    // When obj_list has no sky, the bundle's material named "skybox_" plus the stage name is used.
    if (!curStageSkyPIP ) curStageSkyPIP = ( UnityEngine.Material ) abStage.Load( Boo.Lang.Runtime.RuntimeServices.op_Addition( "skybox_" , gi.defaultStageName ) ,typeof( UnityEngine.Material )) ;
    obj = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( obj , transform.parent.position , UnityEngine.Quaternion.identity );
    col = (UnityEngine.GameObject ) UnityEngine.Object.Instantiate( gi.curStageCol , transform.parent.position , UnityEngine.Quaternion.identity );
    // Object.Instantiate gives a material copy, so the tint in SetSkyMap and the DestroyImmediate
    // in ReleasePIP touch only this copy.
    curStageSkyPIP = (UnityEngine.Material ) UnityEngine.Object.Instantiate( curStageSkyPIP );
    obj.name = Boo.Lang.Runtime.RuntimeServices.op_Addition( "pip_" , gi.defaultStageName );
    obj.transform.parent = transform.parent;
    obj.tag = "PIPStadium";
    // The stage gets material_tint, which OnResult later signals with FadeMaterialOrigin through
    // the PIPStadium tag.
    obj.AddComponent( "material_tint"  ) ;
    // Collision is parented under the stage, so destroying stageObj in ReleasePIP removes it too.
    col.transform.parent = obj.transform;
    col.AddComponent( "collision_setup"  ) ;
    stageObj = obj;
    scCyclingController.SetupCyclingObj( stageObj );
    if ((!gi.IsKeepAsset() && (bool) abStage) || (gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER && (bool) abStage))
    {
        abm.UnloadAsset( abStage , false );
        abStage = null;
    }
}
/// <summary>
/// Adds a Skybox to this camera object with the stage sky. It does nothing in hidden mode or
/// without a sky material.
/// </summary>
public virtual void SetSkyMap(){
    if (isHiddenMode ) return ;
    if (!curStageSkyPIP ) return ;
    UnityEngine.Skybox skybox = (UnityEngine.Skybox ) gameObject.AddComponent( typeof( UnityEngine.Skybox ) ) ;
    skybox.material = curStageSkyPIP;
    // Returns early when there is no front face. Past that point all six faces are expected to
    // exist.
    UnityEngine.Texture t = skybox.material.GetTexture( "_FrontTex" ) ;
    if (!t ) return ;
    // Clamp wrapping keeps each face from sampling its opposite edge, which would show seams where
    // faces meet.
    t.wrapMode = UnityEngine.TextureWrapMode.Clamp;
    t = skybox.material.GetTexture( "_BackTex" ) ;
    t.wrapMode = UnityEngine.TextureWrapMode.Clamp;
    t = skybox.material.GetTexture( "_LeftTex" ) ;
    t.wrapMode = UnityEngine.TextureWrapMode.Clamp;
    t = skybox.material.GetTexture( "_RightTex" ) ;
    t.wrapMode = UnityEngine.TextureWrapMode.Clamp;
    t = skybox.material.GetTexture( "_UpTex" ) ;
    t.wrapMode = UnityEngine.TextureWrapMode.Clamp;
    t = skybox.material.GetTexture( "_DownTex" ) ;
    t.wrapMode = UnityEngine.TextureWrapMode.Clamp;
    // Half-grey tint, which darkens the sky.
    skybox.material.SetColor( "_Tint" , new UnityEngine.Color( 0.5f , 0.5f , 0.5f ) );
}
/// <summary>
/// Reloads the main textures of the batter, pitcher and stage from their bundles. Each part is
/// reloaded only when obj_list has no cached prefab for it, so cached models are left alone.
/// </summary>
public virtual System.Collections.IEnumerator ReloadPIPForPause(){
    story_teller scStory = default( story_teller ) ;
    UnityEngine.GameObject storyObj = UnityEngine.GameObject.Find( "Story"  ) ;
    if ((bool) storyObj) scStory = (story_teller ) storyObj.GetComponent( typeof( story_teller ) ) ;
    UnityEngine.GameObject obj;
    // The same model choice as in LoadHitter, so the bundle path matches the one the batter was
    // built from.
    if ((bool) scStory && (scStory.GetCurScene() == "SCENE_02_02_01" || scStory.GetCurScene() == "SCENE_02_02_02"))
    {
        obj = ol.GetPitcherObj( "csa" ) ;
    }
    else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03"))
    {
        obj = ol.GetPitcherObj( "csb" ) ;
    }
    else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_02_01" || scStory.GetCurScene() == "SCENE_03_02_03"))
    {
        obj = ol.GetPitcherObj( "csb" ) ;
    }
    else
    {
        obj = ol.GetPitcherObj( gi.GetCharFileName( gi.pitcherInfo ) ) ;
    }
    // Runs only for a bundle-loaded batter that still exists.
    if (!obj && (bool) charObj)
    {
        string path;
        if ((bool) scStory && (scStory.GetCurScene() == "SCENE_02_02_01" || scStory.GetCurScene() == "SCENE_02_02_02"))
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , "csa.ab" ) ;
        }
        else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03"))
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , "csb.ab" ) ;
        }
        else if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_02_01" || scStory.GetCurScene() == "SCENE_03_02_03"))
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , "csb.ab" ) ;
        }
        else
        {
            path = Boo.Lang.Runtime.RuntimeServices.op_Addition( Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , gi.GetCharFileName( gi.pitcherInfo ) ) , "_p.ab" ) ;
        }
        yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
        UnityEngine.AssetBundle tempAB = abm.GetAssetObj( path ) ;
        // For every enabled renderer with a _MainTex, the bundle's texture with the same name
        // replaces it. Disabled renderers are skipped.
        UnityEngine.Component[] comps = charObj.GetComponentsInChildren( typeof( UnityEngine.Renderer ) ) ;
        int i = 0;
        UnityEngine.Component[] charComps = comps;
        int charCount = charComps.Length;
        while (i < charCount)
        {
            UnityEngine.Renderer r = (UnityEngine.Renderer ) charComps[ i ] ;
            if (r.enabled )
            {
                UnityEngine.Texture mt = r.material.GetTexture( "_MainTex" ) ;
                if ((bool) mt)
                {
                    UnityEngine.Texture newT = ( UnityEngine.Texture ) tempAB.Load( mt.name  ,typeof( UnityEngine.Texture )) ;
                    r.material.SetTexture( "_MainTex" , newT );
                }
            }
            i++;
        }
        // The temporary bundle is unloaded with false as soon as its textures have been swapped
        // in.
        abm.UnloadAsset( tempAB , false );
    }
    // The pitcher is handled the same way, keyed on gi.curChar.
    obj = ol.GetPitcherObj( gi.GetCharFileName( gi.curChar ) ) ;
    if (!obj && (bool) pitcherObj)
    {
        string path = Boo.Lang.Runtime.RuntimeServices.op_Addition( Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , gi.GetCharFileName( gi.curChar ) ) , "_p.ab" ) ;
        yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
        UnityEngine.AssetBundle tempAB = abm.GetAssetObj( path ) ;
        UnityEngine.Component[] comps = pitcherObj.GetComponentsInChildren( typeof( UnityEngine.Renderer ) ) ;
        int j = 0;
        UnityEngine.Component[] pitcherComps = comps;
        int pitcherCount = pitcherComps.Length;
        while (j < pitcherCount)
        {
            UnityEngine.Renderer r = (UnityEngine.Renderer ) pitcherComps[ j ] ;
            if (r.enabled )
            {
                UnityEngine.Texture mt = r.material.GetTexture( "_MainTex" ) ;
                if ((bool) mt)
                {
                    UnityEngine.Texture newT = ( UnityEngine.Texture ) tempAB.Load( mt.name  ,typeof( UnityEngine.Texture )) ;
                    r.material.SetTexture( "_MainTex" , newT );
                }
            }
            j++;
        }
        abm.UnloadAsset( tempAB , false );
    }
    // The stage is handled the same way. Its branch also replaces the skybox material with a fresh
    // copy of the bundle's "skybox_" material.
    obj = ol.GetStagePIP( gi.defaultStageName ) ;
    if (!obj)
    {
        string path = Boo.Lang.Runtime.RuntimeServices.op_Addition( Boo.Lang.Runtime.RuntimeServices.op_Addition( gi.GetAssetBundlePath() , gi.defaultStageName ) , "_p.ab" ) ;
        yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
        UnityEngine.AssetBundle tempAB = abm.GetAssetObj( path ) ;
        UnityEngine.Component[] comps = stageObj.GetComponentsInChildren( typeof( UnityEngine.Renderer ) ) ;
        int k = 0;
        UnityEngine.Component[] stageComps = comps;
        int stageCount = stageComps.Length;
        while (k < stageCount)
        {
            UnityEngine.Renderer r = (UnityEngine.Renderer ) stageComps[ k ] ;
            if (r.enabled )
            {
                UnityEngine.Texture mt = r.material.GetTexture( "_MainTex" ) ;
                if ((bool) mt)
                {
                    UnityEngine.Texture newT = ( UnityEngine.Texture ) tempAB.Load( mt.name  ,typeof( UnityEngine.Texture )) ;
                    r.material.SetTexture( "_MainTex" , newT );
                }
            }
            k++;
        }
        UnityEngine.Skybox sb = (UnityEngine.Skybox ) gameObject.GetComponent( typeof( UnityEngine.Skybox ) ) ;
        if ((bool) sb) sb.material = (UnityEngine.Material ) UnityEngine.Object.Instantiate( ( UnityEngine.Material ) tempAB.Load( Boo.Lang.Runtime.RuntimeServices.op_Addition( "skybox_" , gi.defaultStageName ) ,typeof( UnityEngine.Material )) );
        abm.UnloadAsset( tempAB , false );
    }
}
/// <summary>
/// Runs the open and close animations and dispatches one queued event per frame, but only while the
/// window is shown and loaded.
/// </summary>
public virtual void Update(){
    if (!isShow || !isLoaded ) return ;
    float ratio;
    if (isOpenPIP )
    {
        // Mathf.Lerp clamps t to 0–1, so after 0.1 s the ratio is 0.3, and it reaches exactly 1
        // after 1/3 s, which ends the opening.
        ratio = UnityEngine.Mathf.Lerp( 0 , 1 , ( UnityEngine.Time.time - startTime ) * 3 ) ;
        // Grows the window from its centre. With PIP_X = 0.69 and PIP_W = 0.25 at a ratio of 0.5,
        // x = 0.69 + (0.125 - 0.0625) = 0.7525 and the width is 0.125.
        camera.rect = new UnityEngine.Rect( PIP_X + ( PIP_W / 2 - PIP_W / 2 * ratio ) , PIP_Y + ( PIP_H / 2 - PIP_H / 2 * ratio ) , PIP_W * ratio , PIP_H * ratio ) ;
        // Other components on this GameObject receive the current rect every animated frame.
        SendMessage( "SetupEventCameras" , camera.rect );
        if (ratio == 1 ) isOpenPIP = false;
    }
    else if (isClosePIP )
    {
        // Closing runs four times faster than t, so the ratio hits exactly 0 after 0.25 s. Only
        // then do isShow and the camera turn off.
        ratio = UnityEngine.Mathf.Lerp( 1 , 0 , ( UnityEngine.Time.time - startTime ) * 4 ) ;
        camera.rect = new UnityEngine.Rect( PIP_X + ( PIP_W / 2 - PIP_W / 2 * ratio ) , PIP_Y + ( PIP_H / 2 - PIP_H / 2 * ratio ) , PIP_W * ratio , PIP_H * ratio ) ;
        SendMessage( "SetupEventCameras" , camera.rect );
        if (ratio == 0 )
        {
            isClosePIP = false;
            isShow = false;
            camera.enabled = false;
        }
    }
    // PlayPIP removes at most one event per call, so a backlog of five events takes five frames to
    // drain.
    if (pipList.length != 0 ) SendMessage( "PlayPIP"  ) ;
}
/// <summary>
/// With camType at 1, the camera is placed at a fixed pose high above the field, looking back along
/// yaw 180 with a 36° field of view.
/// </summary>
public virtual void SetRandomCamera(){
    int camType = 1;
    if (camType == 0 )
    {
        transform.position = new UnityEngine.Vector3( 1062.405f , 100579.64f , -12120.04f );
        transform.eulerAngles = new UnityEngine.Vector3( 2.326609f , 354.6489f , 0.07601506f );
        camera.fov = 2.1f;
    }
    else if (camType == 1 )
    {
        transform.position = new UnityEngine.Vector3( 0 , 100076.305f , 392.0099f );
        transform.eulerAngles = new UnityEngine.Vector3( 355.9804f , 180 , 0.07601506f );
        camera.fov = 36;
    }
}
/// <summary>
/// Takes the front event and branches on its exact runtime type. An object of any other type is
/// removed without effect.
/// </summary>
public virtual void PlayPIP(){
    object p = pipList.Shift() ;
    System.Type t = (System.Type ) UnityScript.Lang.UnityRuntimeServices.GetTypeOf( p ) ;
    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator( t , typeof( VSPitchingInfo ) ))
    {
        // Each pitch resets the camera pose before the throw starts.
        SetRandomCamera();
        object     pitchData = p;
        if (!( pitchData is VSPitchingInfo )) pitchData = Boo.Lang.Runtime.RuntimeServices.Coerce( pitchData , typeof( VSPitchingInfo ) ) ;
        VSPitchingInfo vspi = (VSPitchingInfo ) pitchData ;
        pitcher_controller pc = (pitcher_controller ) pitcherObj.GetComponent( typeof( pitcher_controller ) ) ;
        if (!isHiddenMode )
        {
            // Type 0 starts a direct pitch and type 1 a magic ball, with the same index, speed and
            // target. Other values throw nothing.
            int     pitchType = vspi.type;
            switch (pitchType)
            {
                case 0 :
                    pc.StartCoroutine_Auto(pc.ThrowPitchBallDirect(vspi.pitchIdx, vspi.speed, vspi.x, vspi.y));
                    break;
                case 1 :
                    pc.StartCoroutine_Auto(pc.ThrowMagicBallDirect(vspi.pitchIdx, vspi.speed, vspi.x, vspi.y));
                    break;
            }
        }
        // Every handled branch records the local time, the sender's timestamp and the type.
        lastExecTime = UnityEngine.Time.time;
        lastExecOppTime = vspi.timeStamp;
        lastRecvType = vspi.GetType();
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator( t , typeof( VSSwingInfo ) ))
    {
        object     swingData = p;
        if (!( swingData is VSSwingInfo )) swingData = Boo.Lang.Runtime.RuntimeServices.Coerce( swingData , typeof( VSSwingInfo ) ) ;
        VSSwingInfo vssi = (VSSwingInfo ) swingData ;
        // Result -2 only clears the flipped cycling marks, and -1 also plays a plain swing motion.
        // Any other value is forwarded whole to the character controller, through the hidden
        // handler in hidden mode.
        int     swingResult = vssi.result;
        switch (swingResult)
        {
            case -2 :
                if (!isHiddenMode ) scCyclingController.ClearFlipCycling();
                break;
            case -1 :
                if (!isHiddenMode )
                {
                    charObj.SendMessage( "PlaySwingMotion" );
                    scCyclingController.ClearFlipCycling();
                }
                break;
            default:
                if (!isHiddenMode ) charObj.SendMessage( "OnRecvSwing" , vssi );
                else charObj.SendMessage( "OnRecvSwingHidden" , vssi );
                break;
        }
        lastExecTime = UnityEngine.Time.time;
        lastExecOppTime = vssi.timeStamp;
        lastRecvType = vssi.GetType();
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator( t , typeof( VSHitResultInfo ) ))
    {
        object     hitResultData = p;
        if (!( hitResultData is VSHitResultInfo )) hitResultData = Boo.Lang.Runtime.RuntimeServices.Coerce( hitResultData , typeof( VSHitResultInfo ) ) ;
        VSHitResultInfo vshri = (VSHitResultInfo ) hitResultData ;
        // The magic-ball attack is enabled on combos of 3, 6, 9 and so on. A combo of 0 is
        // excluded even though 0 % 3 == 0.
        if (vshri.combo != 0 && vshri.combo % 3 == 0 ) gc.SendMessage(
        "SetMagicBallAttack" , true );
        if (!isHiddenMode )
        {
            // Clears the flip marks, then shows the three cycling values carried by the result.
            scCyclingController.ClearFlipCycling();
            scCyclingController.ShowCyclingLeft( vshri.cycleLeft );
            scCyclingController.ShowCyclingCenter( vshri.cycleCenter );
            scCyclingController.ShowCyclingRight( vshri.cycleRight );
            // A positive score resets the streak, and zero or less extends it. OnResult plays the
            // angry motion at 3.
            if (( int ) vshri.totalScore > 0 ) angryCount = 0;
            else angryCount++;
            // In one pair of story scenes the streak is always reset, so the angry motion never
            // plays there.
            if ((bool) scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03")) angryCount = 0;
        }
        lastExecTime = UnityEngine.Time.time;
        lastExecOppTime = vshri.timeStamp;
        lastRecvType = vshri.GetType();
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator( t , typeof( VSCalledInfo ) ))
    {
        object     calledData = p;
        if (!( calledData is VSCalledInfo )) calledData = Boo.Lang.Runtime.RuntimeServices.Coerce( calledData , typeof( VSCalledInfo ) ) ;
        VSCalledInfo vsci = (VSCalledInfo ) calledData ;
        // ShowPIP and OnResult set STATE_WAIT. While a result is being held, a called-direction
        // event stays at the head of the queue.
        if (state != STATE_WAIT )
        {
            // The event is put back at the front and the method returns before recording
            // timestamps. Update retries it each frame until the state is STATE_WAIT, and
            // meanwhile it blocks the events behind it.
            pipList.Unshift( p );
            return ;
        }
        if (!isHiddenMode )
        {
            // Plays the called motion with the direction, then flips the cycling mark on the
            // matching side.
            charObj.SendMessage( "PlayCalledMotion" , vsci.dir );
            if (vsci.dir == DIR_LEFT ) scCyclingController.FlipCyclingLeft();
            else if (vsci.dir == DIR_CENTER ) scCyclingController.FlipCyclingCenter();
            else if (vsci.dir == DIR_RIGHT ) scCyclingController.FlipCyclingRight();
        }
        lastExecTime = UnityEngine.Time.time;
        lastExecOppTime = vsci.timeStamp;
        lastRecvType = vsci.GetType();
    }
    p = null;
}
/// <summary>
/// Events sent while the window is not shown are dropped, not queued.
/// </summary>
public virtual void AddPIPInfo(object o){
    if (!isShow ) return ;
    pipList.Add( o );
}
/// <summary>
/// OnBoomHomerun and OnOutParkHomerun set flags that OnResult reads for the next homerun effect and
/// then clears.
/// </summary>
public virtual void OnBoomHomerun(){
    isBoomHomerun = true;
}
public virtual void OnOutParkHomerun(){
    isOutsideHomerun = true;
}
/// <summary>
/// Receives a homerun direction and does nothing with it.
/// </summary>
public virtual void OnHomerunDir(int dir){
}
/// <summary>
/// Plays the effect for a result string, holds STATE_RESULT for one second, then resets motions and
/// returns to STATE_WAIT. Unknown strings play no effect but still go through the hold.
/// </summary>
public virtual System.Collections.IEnumerator OnResult(string r ){
    if (!isShow ) yield break ;
    if (!isHiddenMode )
    {
        // The stadium is found by the tag LoadStage gave it. It is told to fade its materials back
        // to their original look, if it exists.
        UnityEngine.GameObject st = UnityEngine.GameObject.FindWithTag( "PIPStadium" ) ;
        if ((bool) st) st.SendMessage( "FadeMaterialOrigin"  ) ;
        string result = r;
        switch (result)
        {
            case "homerun" :
                // An out-of-park flag gives the out-of-park effect. Otherwise a boom flag gives
                // the crash effect, and with neither flag the out-of-park effect plays as well.
                if (isOutsideHomerun ) SendMessage( "ShowOutHomerunEffect" );
                else if (isBoomHomerun ) SendMessage( "ShowCrashEffect" );
                else SendMessage( "ShowOutHomerunEffect" );
                break;
            case "hit" :
                SendMessage( "ShowHitEffect" );
                break;
            case "foul" :
                SendMessage( "ShowFoulEffect" );
                break;
            case "strike" :
                break;
        }
    }
    // Clears the flags so they apply only to this result.
    isBoomHomerun = false;
    isOutsideHomerun = false;
    state = STATE_RESULT;
    yield return new UnityEngine.WaitForSeconds( 1 );
    // Checked again because the window may have been hidden during the one-second wait. In that
    // case the motions are left alone and the state stays at STATE_RESULT.
    if (!isShow ) yield break ;
    if (!isHiddenMode )
    {
        charObj.SendMessage( "ResetMotion" );
        pitcherObj.SendMessage( "ResetMotion" );
        // After three or more scoreless results in a row, the angry motion plays once and the
        // streak restarts.
        if (angryCount >= 3 )
        {
            charObj.SendMessage( "PlayAngryMotion" );
            angryCount = 0;
        }
    }
    state = STATE_WAIT;
}
/// <summary>
/// Tilts the camera by -offset, then +2·offset, then -offset, 0.03 s apart, so the net rotation is
/// zero.
/// </summary>
public virtual System.Collections.IEnumerator ShakeCamera(float offset){
    transform.Rotate( UnityEngine.Vector3.right * -offset );
    yield return new UnityEngine.WaitForSeconds( 0.03f );
    transform.Rotate( UnityEngine.Vector3.right * ( offset * 2 ) );
    yield return new UnityEngine.WaitForSeconds( 0.03f );
    transform.Rotate( UnityEngine.Vector3.right * -offset );
}
/// <summary>
/// Emits at the ball for 0.4 s, then parks the effect at y = -50000.
/// </summary>
public virtual System.Collections.IEnumerator ShowHomerunEffect(){
    effHomerun.transform.position = ballObj.transform.position;
    gi.ParticleEmitterOn( effHomerunEmit );
    yield return new UnityEngine.WaitForSeconds( 0.4f );
    gi.ParticleEmitterOff( effHomerunEmit );
    UnityEngine.Vector3 pos = effHomerun.transform.position;
    pos.y = -50000;
    effHomerun.transform.position = pos;
}
public virtual System.Collections.IEnumerator ShowOutHomerunEffect(){
    effOutHomerun.transform.position = ballObj.transform.position;
    gi.ParticleEmitterOn( effOutHomerunEmit );
    yield return new UnityEngine.WaitForSeconds( 0.5f );
    gi.ParticleEmitterOff( effOutHomerunEmit );
    // The effect may be destroyed by ReleasePIP during the wait, and Unity's bool conversion is
    // false for a destroyed object.
    if ((bool) effOutHomerun)
    {
        UnityEngine.Vector3 pos = effOutHomerun.transform.position;
        pos.y = -50000;
        effOutHomerun.transform.position = pos;
    }
}
public virtual System.Collections.IEnumerator ShowCrashEffect(){
    effCrash.transform.position = ballObj.transform.position;
    UnityEngine.Vector3 pos = effCrash.transform.position;
    // The crash burst is placed 100 units further along z than the ball.
    pos.z = pos.z + 100;
    effCrash.transform.position = pos;
    gi.ParticleEmitterOn( effCrashEmit );
    yield return new UnityEngine.WaitForSeconds( 0.6f );
    gi.ParticleEmitterOff( effCrashEmit );
    if ((bool) effCrash)
    {
        pos = effCrash.transform.position;
        pos.y = -50000;
        effCrash.transform.position = pos;
    }
}
public virtual System.Collections.IEnumerator ShowFoulEffect(){
    // Plays only for a ball at negative z and at least 6000 from the origin. A ball at (0, 0,
    // -5000) is skipped, because its distance is 5000.
    if (ballObj.transform.position.z >= 0 || UnityEngine.Vector3.Distance( ballObj.transform.position , new UnityEngine.Vector3( 0 , 0 , 0 ) ) < 6000 ) yield break ;
    effFoul.transform.position = ballObj.transform.position;
    gi.ParticleEmitterOn( effFoulEmit );
    yield return new UnityEngine.WaitForSeconds( 0.4f );
    gi.ParticleEmitterOff( effFoulEmit );
    if ((bool) effFoul)
    {
        UnityEngine.Vector3 pos = effFoul.transform.position;
        pos.y = -50000;
        effFoul.transform.position = pos;
    }
}
public virtual System.Collections.IEnumerator ShowHitEffect(){
    effHit.transform.position = ballObj.transform.position;
    gi.ParticleEmitterOn( effHitEmit );
    yield return new UnityEngine.WaitForSeconds( 0.4f );
    gi.ParticleEmitterOff( effHitEmit );
    if ((bool) effHit)
    {
        UnityEngine.Vector3 pos = effHit.transform.position;
        pos.y = -50000;
        effHit.transform.position = pos;
    }
}
/// <summary>
/// Called with the ball object whose position the result effects use.
/// </summary>
public virtual void SetBallObj(UnityEngine.GameObject obj ){
    ballObj = obj;
}
/// <summary>
/// Starts the red flash that DrawGUI draws for `duration` seconds.
/// </summary>
public virtual void ShowDamageFlip(float duration){
    redFlipTime = UnityEngine.Time.time;
    redFlipDuration = duration;
}
/// <summary>
/// These receive messages by name and leave the state unchanged.
/// </summary>
public virtual void SetBallSpeed(string ballSpeed ){
}
public virtual void SetBallType(string ballName ){
}
public virtual void ShowBallInfo(string ballName ){
}
public virtual void SetBallPos(BallPosParam bpp ){
}
public virtual void ShowStrikeZone(){
}
public virtual void HideStrikeZone(){
}
public virtual void OnLeftHitter(){
}
public virtual void OnSceneClose(string n ){
}
public virtual void ShowBallFT(){
}
public virtual void HideBallFT(){
}
/// <summary>
/// Draws the red damage flash over the window. It returns at once unless the window is shown,
/// loaded, flashing and not hidden.
/// </summary>
public virtual void DrawGUI(){
    if (!isShow || !isLoaded || redFlipTime < 0 || isHiddenMode ) return ;
    // Switches to the restore GUI matrix so the camera's raw pixel rect can be used. The normal
    // matrix is set back at the end.
    gi.SetGUIMatrixRestore();
    // The alpha bounces between 0 and 1 every 1/6 s, because PingPong's input advances 12 units
    // per second.
    UnityEngine.GUI.color = new UnityEngine.Color( 1 , 0 , 0 , UnityEngine.Mathf.PingPong( ( UnityEngine.Time.time - redFlipTime ) * 12 , 1 ) ) ;
    UnityEngine.Rect pixelRect = camera.pixelRect;
    // The camera pixelRect counts y from the bottom, but GUI counts from the top. With heightRaw =
    // 640, y = 368 and height = 160, the GUI y is 112.
    pixelRect.y = gi.heightRaw - pixelRect.y - pixelRect.height;
    UnityEngine.GUI.DrawTexture( pixelRect , red );
    UnityEngine.GUI.color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
    // The check comes after drawing, so the last frame within the duration still draws. After that
    // the flash is switched off.
    if (!( UnityEngine.Time.time - redFlipTime <= redFlipDuration )) redFlipTime = -1;
    gi.SetGUIMatrix();
}
/// <summary>
/// Has an empty body.
/// </summary>
public virtual void Main(){
}
}
