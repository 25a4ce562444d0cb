/*
 * Runs the picture-in-picture batting view's cut-scenes. It swaps this camera for a dynamic or
 * close-up event camera during special swings, places those cameras and the ball, and plays zoom,
 * scale and particle effects for magic pitches. Awake creates the effect objects and parks them
 * far below the scene (y = -50000), unless the PIP controller is in hidden mode. Start caches
 * game_info and both event cameras, then loads the dynamic camera's animation clips from an asset
 * bundle in a coroutine. Each swing coroutine disables this camera, enables an event camera, and
 * waits for a clip or a timer. It then restores the cameras and hands off through BeginEventChase
 * or BeginEventStrong with the ball force. Cut-scene positions are raised by pipY.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class pip_scene_manager : MonoBehaviour
{
    public static float PreludeZoomFOV = 14f;

    private GameObject cameraDynamic;
    private GameObject cameraCloseUp;
    /// <summary>
    /// Holds the spawned hit effect, not the prefab. Between cut-scenes it is parked at y = -50000;
    /// during one it is parented to the batter's ball dummy.
    /// </summary>
    private GameObject hit_sc_effect;
    private game_info gi;
    /// <summary>
    /// Height offset added to every cut-scene camera, ball and prelude effect position. For
    /// example, CloseUpSwing's first shot sits at y = 100000 + 9.333984.
    /// </summary>
    private int pipY = 100000;

    /// <summary>
    /// Reset before each zoom loop in MagicBallGoldenHawk and read there as its interpolation
    /// clock.
    /// </summary>
    private float startTime;
    /// <summary>
    /// This camera's rotation, taken in Start and put back by MagicBallGoldenHawk once the look-at
    /// target is cleared.
    /// </summary>
    private Vector3 mainCameraAngleBackup;
    /// <summary>
    /// The pip_controller on this object. The swing coroutines declare a local pc for the player
    /// object, which hides this field inside them.
    /// </summary>
    private pip_controller pc;

    private bool isShowPreludeGUI;
    private float startTimePreludeGUI;

    // prelude magic ball 
    private GameObject magic_a;
    /// <summary>
    /// Created in Awake_PreludeMagicBall. Start uses magic_a being set as the sign that all four
    /// exist.
    /// </summary>
    private GameObject magic_b;
    private GameObject magic_c;
    private GameObject magic_c01;


    public virtual void Awake()
    {
        pip_controller ctrl = (pip_controller)(GameObject.Find("PIP/PIPCamera").GetComponent(typeof(pip_controller)));
        // In hidden mode Awake returns before creating any effect, so hit_sc_effect and the magic
        // objects stay null.
        if ((bool)ctrl && ctrl.IsHiddenMode()) return;

        Awake_PreludeMagicBall();

        // Load effect object
        hit_sc_effect = (GameObject)Resources.Load("Effect_lo/hit_sc_effect", typeof(GameObject));
        // Replaces the loaded prefab reference with the spawned copy, placed far below the scene.
        hit_sc_effect = (GameObject)Instantiate(hit_sc_effect, new Vector3(0, -50000, 0), Quaternion.identity);
    }
    public virtual void Start()
    {
        gi = (game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
        pc = (pip_controller)(GetComponent(typeof(pip_controller)));
        // Snapshot of the starting rotation, used only by MagicBallGoldenHawk.
        mainCameraAngleBackup = transform.eulerAngles;
        cameraDynamic = GameObject.Find("/PIP/PIPCameraDynamicCamera");
        cameraCloseUp = GameObject.Find("/PIP/PIPCameraCloseUp");

        // Emitters are switched off here rather than in Awake because gi, which provides
        // ParticleEmitterOff, is only cached in this method.
        if ((bool)magic_a) Start_PreludeMagicBall();

        // Started last. SpinningSwing and both ZoomingSwing variants play clips by name, and those
        // clips only exist on the dynamic camera after this coroutine finishes.
        StartCoroutine(SetupDynamicCamera());
    }
    public virtual void SetupEventCameras(Rect rc)
    {
        // Both event cameras get the same viewport rect, so a cut-scene fills the same screen area
        // whichever camera is used.
        cameraDynamic.camera.rect = rc;
        cameraCloseUp.camera.rect = rc;
    }
    public virtual IEnumerator SetupDynamicCamera()
    {
        assetbundle_manager abm = (assetbundle_manager)(GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)));
        string abPath = gi.GetAssetBundlePath() + "cm_ani.ab";
        // Waits for assetbundle_manager to load cm_ani.ab from game_info's bundle path before
        // reading it.
        yield return StartCoroutine(abm.LoadAsset(abPath));
        AssetBundle ab = abm.GetAssetObj(abPath);
        Object[] animObj = ab.LoadAll(typeof(AnimationClip));
        GameObject cm = cameraDynamic;
        for (int i = 0; i < animObj.Length; i++)
        {
            AnimationClip clip = (AnimationClip)animObj[i];
            // Each clip is registered under its own name, which is the name the swing coroutines
            // later build and pass to Play.
            cm.animation.AddClip(clip, clip.name);
        }
        // In Unity, false releases the bundle but keeps the clips already loaded from it.
        abm.UnloadAsset(ab, false);
    }

    /// <summary>
    /// Rotating-camera cut-scene. It darkens the stadium, switches to the dynamic camera and pins
    /// the ball and hit effect to the batter's ball dummy while the endure-swing motion plays.
    /// After the camera clip ends it undoes each step and sends BeginEventChase with ballForce.
    /// </summary>
    public virtual IEnumerator SpinningSwing(Vector3 ballForce)
    {
        GameObject st = GameObject.FindWithTag("PIPStadium");
        st.SendMessage("FadeMaterialDarken", 0.3f);

        CharInfo sc = gi.pitcherInfo;
        GameObject pc = GameObject.FindWithTag("PIPPlayer");
        GameObject ball = GameObject.FindWithTag("PIPBall");
        GameObject cm = cameraDynamic;
        // Saved because the clip moves the dynamic camera; the position is restored after playback
        // so the next clip starts from the same place.
        Vector3 pos = cm.transform.position;
        camera.enabled = false;
        cm.camera.enabled = true;
        pip_char_controller cc = (pip_char_controller)(pc.GetComponent(typeof(pip_char_controller)));
        // Without a ball dummy the ball and effect stay where they are for the whole clip.
        if ((bool)cc.ballPosDummy)
        {
            ball.transform.position = cc.ballPosDummy.transform.position;
            ball.transform.parent = cc.ballPosDummy.transform;
            ball.SendMessage("ClearPitchMoving");
            hit_sc_effect.transform.position = cc.ballPosDummy.transform.position;
            hit_sc_effect.transform.parent = cc.ballPosDummy.transform;
        }
        // ClearPitchMoving is sent here as well as in the branch above, so the ball gets it
        // whether or not a dummy exists.
        ball.SendMessage("ClearPitchMoving");
        pc.SendMessage("PlayEndureSwingMotion");
        // The clip name comes from the pitcher object's name and pitcherInfo.leftHitter. For a
        // pitcher object named P with leftHitter false, it becomes "stop_rotate_camera_P_r02".
        string aniName = "stop_rotate_camera_" + gi.pitcherInfo.obj.name;
        if (sc.leftHitter) aniName += "_l02";
        else aniName += "_r02";

        // The coroutine then checks isPlaying once per frame and continues only when the clip has
        // stopped.
        cm.animation.Play(aniName);
        while (cm.animation.isPlaying) yield return null;

        // Unparenting comes first so that parking the effect only changes its world height and
        // keeps its x and z.
        ball.transform.parent = null;
        hit_sc_effect.transform.parent = null;
        hit_sc_effect.transform.position = new Vector3(hit_sc_effect.transform.position.x, -50000, hit_sc_effect.transform.position.z);
        pc.SendMessage("HitMiddleMotionClear");
        pc.SendMessage("OnCutSceneComplete");
        cm.transform.position = pos;
        cm.camera.enabled = false;
        camera.enabled = true;
        // Hand-off goes to this object and passes on the force the coroutine was started with.
        SendMessage("BeginEventChase", ballForce);
        st.SendMessage("FadeMaterialOrigin");
    }

    /// <summary>
    /// Shaking close-up. It places the close-up camera per pitcher, pins ball and effect to the
    /// dummy, and shakes and pushes the camera forward for one second, cutting to a reverse shot at
    /// 0.85 s. Then it shows a strong hit, holds 0.6 s and sends BeginEventStrong.
    /// </summary>
    public virtual IEnumerator EndureSwing(Vector3 ballForce)
    {
        CharInfo sc = gi.pitcherInfo;
        GameObject pc = GameObject.FindWithTag("PIPPlayer");
        GameObject pipStadium = GameObject.FindWithTag("PIPStadium");
        pip_char_controller cc = (pip_char_controller)pc.GetComponent(typeof(pip_char_controller));
        GameObject ball = GameObject.FindWithTag("PIPBall");
        // Looked up by path here rather than through the cached cameraCloseUp field.
        GameObject cm = GameObject.Find("/PIP/PIPCameraCloseUp");

        camera.enabled = false;
        cm.camera.enabled = true;
        // Starting at 37 also arms the reverse-shot cut, which fires only while fov is below 40.
        cm.camera.fov = 37;

        // A pitcher not listed here keeps the close-up camera's last position, which is not
        // raised by pipY again below.
        bool listed = true;
        switch (sc.charName)
        {
            case "Anderson":
                cm.transform.position = new Vector3(-86.0631f, 67.06464f, -103.379f);
                cm.transform.eulerAngles = new Vector3(354.8666f, 51.74356f, 369.3855f);
                break;
            case "Johnson":
            case "Willis":
            case "Yang":
                cm.transform.position = new Vector3(-114.8459f, 74.76263f, -131.1432f);
                cm.transform.eulerAngles = new Vector3(353.9474f, 41.22064f, 356.1133f);
                break;
            case "Alvarez":
                cm.transform.position = new Vector3(-98.0799f, 89.39728f, -123.3841f);
                cm.transform.eulerAngles = new Vector3(361.2518f, 47.79519f, 359.9883f);
                break;
            default:
                listed = false;
                break;
        }
        // Only listed pitchers are raised into the cut-scene area; for example Anderson ends at y
        // = 67.06464 + 100000.
        if (listed) cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y + pipY, cm.transform.position.z);
        // A left-handed batter mirrors the shot across x = 0. Anderson's x -86.0631 becomes
        // 86.0631 and yaw 51.74356 becomes -51.74356.
        if (listed && cc.isLeftHitter)
        {
            cm.transform.position = new Vector3(cm.transform.position.x * -1, cm.transform.position.y, cm.transform.position.z);
            cm.transform.eulerAngles = new Vector3(cm.transform.eulerAngles.x, cm.transform.eulerAngles.y * -1, cm.transform.eulerAngles.z);
        }
        if ((bool)cc.ballPosDummy)
        {
            ball.transform.position = cc.ballPosDummy.transform.position;
            ball.transform.parent = cc.ballPosDummy.transform;
            ball.SendMessage("ClearPitchMoving");
            hit_sc_effect.transform.position = cc.ballPosDummy.transform.position;
            hit_sc_effect.transform.parent = cc.ballPosDummy.transform;
        }
        pc.SendMessage("PlayEndureSwingMotion");

        // lastTime stays at the loop's start, so the Lerp factor below is elapsed seconds times
        // 0.01.
        float startTime = Time.time;
        float lastTime = Time.time;
        float shakeWt = 1.5f;
        float delta = 1.3f;
        while ((Time.time - startTime) < 1)
        {
            // At 0.5 s, for example, delta moves only 0.5% of the way toward 0 that frame, so it
            // shrinks slowly from 1.3 during the second.
            delta = Mathf.Lerp(delta, 0, (Time.time - lastTime) * 0.01f);
            // Pushes the camera along its own forward axis by delta, then jitters each world axis
            // by up to ±delta × 1.5 (±1.95 at the start).
            cm.transform.Translate(delta * Vector3.forward);
            cm.transform.position = new Vector3(cm.transform.position.x + Random.Range(-delta * shakeWt, delta * shakeWt), cm.transform.position.y, cm.transform.position.z);
            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y + Random.Range(-delta * shakeWt, delta * shakeWt), cm.transform.position.z);
            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y, cm.transform.position.z + Random.Range(-delta * shakeWt, delta * shakeWt));
            // After 0.85 s the camera cuts once; setting fov to 40 makes this condition false on
            // every later frame.
            if ((Time.time - startTime) > 0.85f && cm.camera.fov < 40)
            {
                cm.camera.fov = 40;
                // This switch has no default, so an unlisted pitcher keeps the shaken position,
                // and with listed false it is neither raised nor mirrored.
                switch (sc.charName)
                {
                    case "Anderson":
                        cm.transform.position = new Vector3(12.32091f, 19.65375f, 132.9979f);
                        cm.transform.eulerAngles = new Vector3(-23.73816f, 172.0555f, 1.585678f);
                        break;
                    case "Johnson":
                    case "Willis":
                    case "Yang":
                        cm.transform.position = new Vector3(-4.960571f, 43.48951f, 175.3617f);
                        cm.transform.eulerAngles = new Vector3(-23.73816f, -187.9445f, 1.585678f);
                        break;
                    case "Alvarez":
                        cm.transform.position = new Vector3(36.38125f, 56.89243f, 154.761f);
                        cm.transform.eulerAngles = new Vector3(-15.14673f, 180.3642f, -2.517E-03f);
                        break;
                }
                if (listed) cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y + pipY, cm.transform.position.z);
                if (listed && cc.isLeftHitter)
                {
                    cm.transform.position = new Vector3(cm.transform.position.x * -1, cm.transform.position.y, cm.transform.position.z);
                    cm.transform.eulerAngles = new Vector3(cm.transform.eulerAngles.x, cm.transform.eulerAngles.y * -1, cm.transform.eulerAngles.z);
                }
            }
            yield return null;
        }
        // The ball is released and the effect parked before the strong hit effect and completion
        // message go to the player.
        ball.transform.parent = null;
        hit_sc_effect.transform.parent = null;
        hit_sc_effect.transform.position = new Vector3(hit_sc_effect.transform.position.x, -50000, hit_sc_effect.transform.position.z);
        pc.SendMessage("ShowHitEffect", pip_char_controller.HIT_LV_STRONG);
        pc.SendMessage("OnCutSceneComplete");
        // Holds the close-up for 0.6 s after the hit before returning to this camera.
        yield return new WaitForSeconds(0.6f);
        camera.enabled = true;
        cm.camera.enabled = false;
        SendMessage("BeginEventStrong", ballForce);
    }

    /// <summary>
    /// Same sequence as SpinningSwing, but it plays the "stop_zoom_camera_" clip with suffix "_l02"
    /// or "_r02".
    /// </summary>
    public virtual IEnumerator ZoomingSwing(Vector3 ballForce)
    {
        GameObject st = GameObject.FindWithTag("PIPStadium");
        st.SendMessage("FadeMaterialDarken", 0.3f);

        CharInfo sc = gi.pitcherInfo;
        GameObject pc = GameObject.FindWithTag("PIPPlayer");
        GameObject ball = GameObject.FindWithTag("PIPBall");
        GameObject cm = cameraDynamic;
        Vector3 pos = cm.transform.position;
        camera.enabled = false;
        cm.camera.enabled = true;
        pip_char_controller cc = (pip_char_controller)(pc.GetComponent(typeof(pip_char_controller)));
        if ((bool)cc.ballPosDummy)
        {
            ball.transform.position = cc.ballPosDummy.transform.position;
            ball.transform.parent = cc.ballPosDummy.transform;
            ball.SendMessage("ClearPitchMoving");
            hit_sc_effect.transform.position = cc.ballPosDummy.transform.position;
            hit_sc_effect.transform.parent = cc.ballPosDummy.transform;
        }
        ball.SendMessage("ClearPitchMoving");
        pc.SendMessage("PlayEndureSwingMotion");
        string aniName = "stop_zoom_camera_" + gi.pitcherInfo.obj.name;
        if (sc.leftHitter) aniName += "_l02";
        else aniName += "_r02";
        cm.animation.Play(aniName);
        // The 0.1 s wait comes before the isPlaying check, so the shot lasts at least that long.
        yield return new WaitForSeconds(0.1f);
        while (cm.animation.isPlaying) yield return null;

        ball.transform.parent = null;
        hit_sc_effect.transform.parent = null;
        hit_sc_effect.transform.position = new Vector3(hit_sc_effect.transform.position.x, -50000, hit_sc_effect.transform.position.z);
        pc.SendMessage("HitMiddleMotionClear");
        cm.transform.position = pos;
        cm.camera.enabled = false;
        camera.enabled = true;
        // Here the player gets OnCutSceneComplete after the cameras are swapped back, whereas
        // SpinningSwing sends it before restoring the camera.
        pc.SendMessage("OnCutSceneComplete");
        SendMessage("BeginEventChase", ballForce);
        st.SendMessage("FadeMaterialOrigin");
    }
    /// <summary>
    /// Identical to ZoomingSwing except for the clip suffix "_l03" or "_r03".
    /// </summary>
    public virtual IEnumerator ZoomingSwing03(Vector3 ballForce)
    {
        GameObject st = GameObject.FindWithTag("PIPStadium");
        st.SendMessage("FadeMaterialDarken", 0.3f);

        CharInfo sc = gi.pitcherInfo;
        GameObject pc = GameObject.FindWithTag("PIPPlayer");
        GameObject ball = GameObject.FindWithTag("PIPBall");
        GameObject cm = cameraDynamic;
        Vector3 pos = cm.transform.position;
        camera.enabled = false;
        cm.camera.enabled = true;
        pip_char_controller cc = (pip_char_controller)(pc.GetComponent(typeof(pip_char_controller)));
        if ((bool)cc.ballPosDummy)
        {
            ball.transform.position = cc.ballPosDummy.transform.position;
            ball.transform.parent = cc.ballPosDummy.transform;
            ball.SendMessage("ClearPitchMoving");
            hit_sc_effect.transform.position = cc.ballPosDummy.transform.position;
            hit_sc_effect.transform.parent = cc.ballPosDummy.transform;
        }
        ball.SendMessage("ClearPitchMoving");
        pc.SendMessage("PlayEndureSwingMotion");
        string aniName = "stop_zoom_camera_" + gi.pitcherInfo.obj.name;
        if (sc.leftHitter) aniName += "_l03";
        else aniName += "_r03";

        cm.animation.Play(aniName);
        yield return new WaitForSeconds(0.1f);
        while (cm.animation.isPlaying) yield return null;

        ball.transform.parent = null;
        hit_sc_effect.transform.parent = null;
        hit_sc_effect.transform.position = new Vector3(hit_sc_effect.transform.position.x, -50000, hit_sc_effect.transform.position.z);
        pc.SendMessage("HitMiddleMotionClear");
        cm.transform.position = pos;
        cm.camera.enabled = false;
        camera.enabled = true;
        pc.SendMessage("OnCutSceneComplete");
        SendMessage("BeginEventChase", ballForce);
        st.SendMessage("FadeMaterialOrigin");
    }
    /// <summary>
    /// Single close-up on a strong hit. It picks one of three camera shots at random, mirrored for
    /// a left-handed batter, and places the ball at a point chosen by pitcher name. It then shows a
    /// good hit effect for 0.4 s and sends BeginEventStrong.
    /// </summary>
    public virtual IEnumerator CloseUpSwing(Vector3 ballForce)
    {
        GameObject pc = GameObject.FindWithTag("PIPPlayer");
        pip_char_controller cc = (pip_char_controller)(pc.GetComponent(typeof(pip_char_controller)));
        GameObject cm = cameraCloseUp;
        GameObject ball = GameObject.FindWithTag("PIPBall");

        // With no ball the cameras are not switched, but the completion and BeginEventStrong
        // messages are still sent below.
        if ((bool)ball)
        {
            camera.enabled = false;
            cm.camera.enabled = true;

            if (!cc.isLeftHitter)
            {
                // The integer Random.Range excludes its upper bound, so ra is 0, 1 or 2 and
                // exactly one shot is chosen.
                int ra = Random.Range(0, 3);
                if (ra == 0)
                {
                    cm.transform.position = new Vector3(-171.1262f, pipY + 9.333984f, -157.1457f);
                    cm.transform.eulerAngles = new Vector3(340.8189f, 53.98373f, 0.2807358f);
                }
                else if (ra == 1)
                {
                    cm.transform.position = new Vector3(-224.767f, pipY + 174.6125f, -228.4406f);
                    cm.transform.eulerAngles = new Vector3(15.34398f, 54.32929f, 334.4188f);
                }
                else if (ra == 2)
                {
                    cm.transform.position = new Vector3(326.0137f, pipY + 240.1309f, -362.6978f);
                    cm.transform.eulerAngles = new Vector3(18.6862f, 313.6397f, 343.6107f);
                }
            }
            else
            {
                // The left-handed set negates x and yaw of the right-handed one; shot 2 at x
                // 326.0137, yaw 313.6397 becomes -326.0137, -313.6397.
                int r1 = Random.Range(0, 3);
                if (r1 == 0)
                {
                    cm.transform.position = new Vector3(171.1262f, pipY + 9.333984f, -157.1457f);
                    cm.transform.eulerAngles = new Vector3(340.8189f, -53.98373f, 0.2807358f);
                }
                else if (r1 == 1)
                {
                    cm.transform.position = new Vector3(224.767f, pipY + 174.6125f, -228.4406f);
                    cm.transform.eulerAngles = new Vector3(15.34398f, -54.32929f, 334.4188f);
                }
                else if (r1 == 2)
                {
                    cm.transform.position = new Vector3(-326.0137f, pipY + 240.1309f, -362.6978f);
                    cm.transform.eulerAngles = new Vector3(18.6862f, -313.6397f, 343.6107f);
                }
            }
            // Placement is keyed on gi.pitcherName rather than the pitcherInfo.charName used by
            // EndureSwing. Any name not matched uses the fallback point at x = 0.
            string n = gi.pitcherName;
            if (n == "Anderson")
                ball.transform.position = new Vector3(-19.92196f, pipY + 76.23257f, -52.34409f);
            else if (n == "Johnson" || n == "Willis" || n == "Yang")
                ball.transform.position = new Vector3(44.26454f, pipY + 105.2004f, -31.19565f);
            else if (n == "Windy")
                ball.transform.position = new Vector3(-9.893927f, pipY + 100.0826f, -35.82697f);
            else
                ball.transform.position = new Vector3(0, pipY + 81.66583f, -52.34409f);

            // The close-up is held for 0.4 s after the good hit effect, then control returns to
            // this camera.
            pc.SendMessage("ShowHitEffect", pip_char_controller.HIT_LV_GOOD);
            yield return new WaitForSeconds(0.4f);
            cm.camera.enabled = false;
            camera.enabled = true;
        }
        pc.SendMessage("OnCutSceneComplete");
        SendMessage("BeginEventStrong", ballForce);
    }
    /// <summary>
    /// Two-shot close-up. A fixed low shot with a strong hit effect holds 0.35 s, then one of two
    /// high shots is chosen at random while the swing motion plays. A second strong effect follows,
    /// and after 0.5 s the coroutine sends BeginEventStrong.
    /// </summary>
    public virtual IEnumerator CloseUpSwingArray(Vector3 ballForce)
    {
        GameObject pc = GameObject.FindWithTag("PIPPlayer");
        pip_char_controller cc = (pip_char_controller)(pc.GetComponent(typeof(pip_char_controller)));
        GameObject cm = cameraCloseUp;
        GameObject ball = GameObject.FindWithTag("PIPBall");

        camera.enabled = false;
        cm.camera.enabled = true;

        if (!cc.isLeftHitter)
        {
            cm.transform.position = new Vector3(-171.1262f, pipY + 9.333984f, -157.1457f);
            cm.transform.eulerAngles = new Vector3(340.8189f, 53.98373f, 0.2807358f);
        }
        else
        {
            cm.transform.position = new Vector3(171.1262f, pipY + 9.333984f, -157.1457f);
            cm.transform.eulerAngles = new Vector3(340.8189f, -53.98373f, 0.2807358f);
        }
        // The effect is given an explicit world point, the same one CloseUpSwing uses as its
        // fallback ball position.
        pc.SendMessage("ShowHitEffectStrong", new Vector3(0, pipY + 81.66583f, -52.34409f));
        yield return new WaitForSeconds(0.35f);

        // Range(0, 2) returns 0 or 1, giving an even choice between the two follow-up shots.
        if (Random.Range(0, 2) == 0)
        {
            if (!cc.isLeftHitter)
            {
                cm.transform.position = new Vector3(-224.767f, pipY + 174.6125f, -228.4406f);
                cm.transform.eulerAngles = new Vector3(15.34398f, 54.32929f, 334.4188f);
            }
            else
            {
                cm.transform.position = new Vector3(224.767f, pipY + 174.6125f, -228.4406f);
                cm.transform.eulerAngles = new Vector3(15.34398f, -54.32929f, 334.4188f);
            }
        }
        else
        {
            if (!cc.isLeftHitter)
            {
                // Same rotation as CloseUpSwing's third shot but placed nearer: 247.8861 and
                // 215.555 instead of 326.0137 and 240.1309.
                cm.transform.position = new Vector3(247.8861f, pipY + 215.555f, -269.7858f);
                cm.transform.eulerAngles = new Vector3(18.6862f, 313.6397f, 343.6107f);
            }
            else
            {
                cm.transform.position = new Vector3(-247.8861f, pipY + 215.555f, -269.7858f);
                cm.transform.eulerAngles = new Vector3(18.6862f, -313.6397f, 343.6107f);
            }
        }
        pc.SendMessage("PlaySwingMotion");
        // Waits the swing duration defined by pip_char_controller before the second hit effect.
        yield return new WaitForSeconds(pip_char_controller.SWING_TIME);
        // The player can be gone after the wait, so it is checked here and before its completion
        // message.
        if ((bool)pc) pc.SendMessage("ShowHitEffectStrong", new Vector3(0, pipY + 81.66583f, -52.34409f));
        yield return new WaitForSeconds(0.5f);
        cm.camera.enabled = false;
        camera.enabled = true;
        if ((bool)pc) pc.SendMessage("OnCutSceneComplete");
        SendMessage("BeginEventStrong", ballForce);
    }

    /// <summary>
    /// Zooms this camera onto the ball down to 5 degrees, holds 0.15 s, then restores the saved
    /// rotation and zooms back to the original field of view.
    /// </summary>
    public virtual IEnumerator MagicBallGoldenHawk(GameObject ballObj)
    {
        float originFOV = camera.fieldOfView;

        SendMessage("SetTargetObj", ballObj);
        SmoothLookAt sl = (SmoothLookAt)GetComponent(typeof(SmoothLookAt));
        // Smoothing is off during the zoom-in and switched back on for the zoom-out.
        sl.smooth = false;
        startTime = Time.time;
        for (; ; )
        {
            // The factor is elapsed × 2, reaching 1 at 0.5 s. Unity clamps it there, so fov lands
            // on 5 and the equality check ends the loop. At 0.25 s, for example, fov moves halfway
            // from its current value to 5 that frame.
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 5, (Time.time - startTime) * 2f);
            if (camera.fieldOfView == 5)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.15f);

        SendMessage("ClearTargetObj");
        // Rotation comes from the snapshot taken in Start.
        transform.eulerAngles = mainCameraAngleBackup;
        sl.smooth = true;
        startTime = Time.time;
        for (; ; )
        {
            // The factor here is plain elapsed seconds, so the zoom-out reaches its clamp at 1 s.
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, originFOV, (Time.time - startTime));
            if (camera.fieldOfView == originFOV)
            {
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Stretches the ball to x = 4, then shrinks x by 0.1 every 0.02 s until it is no longer above
    /// the original. From an original x of 1 that is about 30 steps, roughly 0.6 s; y and z are
    /// untouched.
    /// </summary>
    public virtual IEnumerator MagicBallGhost(GameObject ballObj)
    {
        Vector3 originScale = ballObj.transform.localScale;
        ballObj.transform.localScale = new Vector3(4, originScale.y, originScale.z);
        while (ballObj.transform.localScale.x > originScale.x)
        {
            ballObj.transform.localScale = new Vector3(ballObj.transform.localScale.x - 0.1f, ballObj.transform.localScale.y, ballObj.transform.localScale.z);
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Loads the four magic-ball prefabs and keeps only the spawned copies, each parked at y =
    /// -50000. It runs only from Awake outside hidden mode.
    /// </summary>
    public virtual void Awake_PreludeMagicBall()
    {
        magic_a = (GameObject)(Resources.Load("effect_lo/magicball_effect_a", typeof(GameObject)));
        magic_a = (GameObject)(Instantiate(magic_a, new Vector3(0, -50000, 0), Quaternion.identity));
        magic_b = (GameObject)(Resources.Load("effect_lo/magicball_effect_b", typeof(GameObject)));
        magic_b = (GameObject)(Instantiate(magic_b, new Vector3(0, -50000, 0), Quaternion.identity));
        magic_c = (GameObject)(Resources.Load("effect_lo/magicball_effect_c", typeof(GameObject)));
        magic_c = (GameObject)(Instantiate(magic_c, new Vector3(0, -50000, 0), Quaternion.identity));
        magic_c01 = (GameObject)(Resources.Load("effect_lo/magicball_effect_c01", typeof(GameObject)));
        magic_c01 = (GameObject)(Instantiate(magic_c01, new Vector3(0, -50000, 0), Quaternion.identity));
    }
    /// <summary>
    /// Needs gi, so it can only run once Start has cached it.
    /// </summary>
    public virtual void Start_PreludeMagicBall()
    {
        Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOff(emts);
        emts = magic_b.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOff(emts);
        emts = magic_c.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOff(emts);
        emts = magic_c01.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOff(emts);
    }

    /// <summary>
    /// Bursts effect a above the pitcher for 0.2 s, then runs effect b for 1 s. Effect a is parked
    /// after that second, and effect b is parked 0.1 s after its emitters stop.
    /// </summary>
    public virtual IEnumerator PreludeMagicBallA()
    {
        Camera mainCamera = Camera.main;
        GameObject pitcherObj = GameObject.FindWithTag("PIPPitcher");

        magic_a.transform.position = pitcherObj.transform.position;
        // Keeps the pitcher's x and z but sets a fixed height of pipY + 100, i.e. 100100, whatever
        // the pitcher's own height.
        magic_a.transform.position = new Vector3(magic_a.transform.position.x, pipY + 100, magic_a.transform.position.z);
        Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOn(emts);
        yield return new WaitForSeconds(0.2f);
        gi.ParticleEmitterOff(emts);

        magic_b.transform.position = pitcherObj.transform.position;
        magic_b.transform.position = new Vector3(magic_b.transform.position.x, pipY + 100, magic_b.transform.position.z);
        Component[] emts_b = magic_b.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOn(emts_b);
        yield return new WaitForSeconds(1f);
        // Effect a is parked only once effect b has finished its second.
        magic_a.transform.position = new Vector3(magic_a.transform.position.x, -50000, magic_a.transform.position.z);
        emts = null;
        gi.ParticleEmitterOff(emts_b);
        yield return new WaitForSeconds(0.1f);
        magic_b.transform.position = new Vector3(magic_b.transform.position.x, -50000, magic_b.transform.position.z);
    }
    /// <summary>
    /// Same timing and placement as PreludeMagicBallA, with magic_c01 in place of magic_b.
    /// </summary>
    public virtual IEnumerator PreludeMagicBallB()
    {
        Camera mainCamera = Camera.main;
        gui_strikezone gs = (gui_strikezone)mainCamera.gameObject.GetComponent(typeof(gui_strikezone));
        GameObject pitcherObj = GameObject.FindWithTag("PIPPitcher");

        magic_a.transform.position = pitcherObj.transform.position;
        magic_a.transform.position = new Vector3(magic_a.transform.position.x, pipY + 100, magic_a.transform.position.z);
        Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOn(emts);
        yield return new WaitForSeconds(0.2f);
        gi.ParticleEmitterOff(emts);

        magic_c01.transform.position = pitcherObj.transform.position;
        magic_c01.transform.position = new Vector3(magic_c01.transform.position.x, pipY + 100, magic_c01.transform.position.z);
        Component[] emts_c01 = magic_c01.GetComponentsInChildren(typeof(ParticleEmitter));
        gi.ParticleEmitterOn(emts_c01);
        yield return new WaitForSeconds(1f);

        magic_a.transform.position = new Vector3(magic_a.transform.position.x, -50000, magic_a.transform.position.z);
        // Effect c01's emitters stop here; the object itself is parked 0.1 s later.
        gi.ParticleEmitterOff(emts_c01);
        yield return new WaitForSeconds(0.1f);
        magic_c01.transform.position = new Vector3(magic_c01.transform.position.x, -50000, magic_c01.transform.position.z);
    }

    public virtual void Main() { }
}
