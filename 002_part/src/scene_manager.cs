/*
 * Stages the scripted camera cuts, effects and character poses of a batting game: story scenes,
 * opening and ending shows, special-hit cut scenes and magic-pitch preludes. Start looks up the
 * shared game_info and play_sound components and records the main camera's angles. It also creates
 * reusable effect instances parked far below the field at y = -50000; later scenes move them into
 * view and park them again. Most coroutines follow one pattern: set the main camera's viewport
 * width to 0, enable a cut-scene camera, play motions, sounds and particles, then set the width
 * back to 1, disable that camera and pass control on through SendMessage. Every scene reads fields
 * that Start fills, so Start must run before any scene does.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class scene_manager : MonoBehaviour
{
	/// <summary>
	/// Shared game state found on the "GameInfo" object in Start; scenes read the current
	/// character, pitcher, stage, language and screen height from it.
	/// </summary>
	private game_info gi;

	/// <summary>
	/// Sound player found on the "SFX" object in Start; every scene plays its cues through it by
	/// play_sound constant.
	/// </summary>
	private play_sound sfx;

	/// <summary>
	/// Start time for the two field-of-view lerps in MagicBallGoldenHawk. It is a field, so two
	/// overlapping runs of that coroutine would share it; EndureSwing uses a local of the same name
	/// instead.
	/// </summary>
	private float startTime;

	private GameObject mainCameraObj;

	/// <summary>
	/// Main camera Euler angles captured once in Start. MagicBallGoldenHawk writes them back after
	/// the camera stops tracking the ball.
	/// </summary>
	private Vector3 mainCameraAngleBackup;

	/// <summary>
	/// Hit-effect instance shared by SpinningSwing, ZoomingSwing and CloseUpSlowSwing. It is never
	/// destroyed, only moved into view and back to y = -50000.
	/// </summary>
	private GameObject hit_sc_effect;

	/// <summary>
	/// Second hit-effect instance, used by ZoomingSwing03 and EndureSwing in the same park-and-show
	/// way.
	/// </summary>
	private GameObject hit_sc_effect01;

	private GameObject hit_sc_effect02;

	/// <summary>
	/// Set to true only while the EndureSwing shake loop runs, and back to false once the hit
	/// lands.
	/// </summary>
	private bool isEffVertical;

	private int effVertCnt;

	private float lastVertCntTime;

	/// <summary>
	/// Stop flag for the training loop. StorySceneTranningAndersonBegin clears it on entry and
	/// polls it; StorySceneTranningAndersonEnd sets it.
	/// </summary>
	private bool isStopTrainningAnderson;

	public static float PreludeZoomFOV = 14f;

	private bool isShowPreludeGUI;

	private float startTimePreludeGUI;

	/// <summary>
	/// Four magic-pitch particle instances created in Start_PreludeMagicBall. They start parked
	/// with their emitters off; the prelude and awakening scenes turn them on above the pitcher.
	/// </summary>
	private GameObject magic_a;

	private GameObject magic_b;

	private GameObject magic_c;

	private GameObject magic_c01;

	/// <summary>
	/// Awake_PreludeMagicBall has an empty body, so all effect setup happens in Start, after gi is
	/// known.
	/// </summary>
	public virtual void Awake()
	{
		Awake_PreludeMagicBall();
	}

	public virtual void Start()
	{
		// Both lookups use fixed object names. If either object is missing, the later casts and
		// member reads in this method fail before anything is created.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		mainCameraObj = GameObject.FindWithTag("MainCamera");
		// Captured before any scene moves the camera, so it holds the starting orientation.
		mainCameraAngleBackup = mainCameraObj.transform.eulerAngles;
		// The quality folder depends on screen height: above 480 picks effect_hi. For example, a
		// height of 600 loads hit effects from effect_hi, while Start_PreludeMagicBall (threshold
		// 720) would take the magic effects from effect_lo.
		string text = ((gi.height > 480) ? "effect_hi/" : "effect_lo/");
		hit_sc_effect = (GameObject)Resources.Load(text + "hit_sc_effect", typeof(GameObject));
		// The loaded prefab reference is overwritten by its instance. The instance is placed at y
		// = -50000, below anything the cameras show, and later scenes move it instead of
		// instantiating again.
		hit_sc_effect = (GameObject)UnityEngine.Object.Instantiate(hit_sc_effect, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		hit_sc_effect01 = (GameObject)Resources.Load(text + "hit_sc_effect01", typeof(GameObject));
		hit_sc_effect01 = (GameObject)UnityEngine.Object.Instantiate(hit_sc_effect01, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		hit_sc_effect02 = (GameObject)Resources.Load(text + "hit_sc_effect02", typeof(GameObject));
		hit_sc_effect02 = (GameObject)UnityEngine.Object.Instantiate(hit_sc_effect02, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		// Runs after gi is assigned, because Start_PreludeMagicBall reads gi.height.
		Start_PreludeMagicBall();
		// Dispatched by name on this GameObject, so the camera clips load while Start returns.
		SendMessage("SetupDynamicCamera");
	}

	public virtual IEnumerator SetupDynamicCamera()
	{
		// Loads the cm_ani.ab bundle from the game's asset bundle path and waits until the
		// assetbundle_manager reports it loaded. It then copies every AnimationClip in it onto the
		// DynamicCamera's Animation component, keyed by clip name. Scenes below play DynamicCamera
		// clips by name through that component.
		assetbundle_manager abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		string url = gi.GetAssetBundlePath() + "cm_ani.ab";
		yield return abm.StartCoroutine_Auto(abm.LoadAsset(url));
		AssetBundle ab = abm.GetAssetObj(url);
		UnityEngine.Object[] clips = ab.LoadAll(typeof(AnimationClip));
		GameObject mainCm = GameObject.Find("/Cameras/DynamicCamera");
		for (int i = 0; i < clips.Length; i++)
		{
			AnimationClip clip = (AnimationClip)clips[i];
			// A clip whose name is already on the component is added under the same name again.
			mainCm.animation.AddClip(clip, clip.name);
		}
		// The bundle is released through the manager right after copying, with false passed as the
		// second argument.
		abm.UnloadAsset(ab, false);
	}

	/// <summary>
	/// Puts pitcher and batter back to their rest motions, restores the main camera and sets a
	/// 30-degree field of view. It then asks the pitcher to throw magic ball index 0.
	/// </summary>
	public virtual void StorySceneAlvarezMagicBall()
	{
		pitcher_controller scPitcher = (pitcher_controller)GameObject.FindWithTag("Pitcher").GetComponent(typeof(pitcher_controller));
		GameObject obj = GameObject.FindWithTag("Player");
		obj.SendMessage("ResetMotion");
		scPitcher.ResetMotion();
		mainCameraObj.SendMessage("RestoreCameraSettings");
		mainCameraObj.camera.fov = 30f;
		scPitcher.SendMessage("ThrowMagicBall", 0);
	}

	/// <summary>
	/// Story training loop. It switches to the DynamicCamera at a fixed pose, then repeats one
	/// cycle until StorySceneTranningAndersonEnd sets the stop flag. A cycle is: random pitch, wait
	/// 2 s, wait while any object tagged Ball exists, wait 0.5 s. The flag is checked only at the
	/// top of the loop, so a stop request lets the current cycle finish before the main camera
	/// comes back.
	/// </summary>
	public virtual IEnumerator StorySceneTranningAndersonBegin()
	{
		pitcher_controller scPitcher = (pitcher_controller)GameObject.FindWithTag("Pitcher").GetComponent(typeof(pitcher_controller));
		GameObject charObj = GameObject.FindWithTag("Player");
		charObj.SendMessage("ResetMotion");
		scPitcher.ResetMotion();
		GameObject cm = GameObject.Find("/Cameras/DynamicCamera");
		Vector3 storyCmDefaultPos = cm.transform.position;
		cm.camera.enabled = true;
		cm.camera.fov = 52.323f;
		cm.transform.position = new Vector3(227.7038f, 23.6597f, -98.32992f);
		cm.transform.eulerAngles = new Vector3(345.6774f, 206.2182f, 358.7949f);
		// Setting the main camera's viewport width to 0 hides it while the DynamicCamera renders.
		// Width 1 brings it back at the end.
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		// Cleared here so that a stop request from an earlier run does not end this one at once.
		isStopTrainningAnderson = false;
		while (!isStopTrainningAnderson)
		{
			scPitcher.SendMessage("ThrowPitchBallRandom");
			yield return new WaitForSeconds(2f);
			// Waits frame by frame until the thrown ball is gone. A Ball object that never goes
			// away keeps the loop here.
			while (GameObject.FindWithTag("Ball"))
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.5f);
		}
		cm.camera.enabled = false;
		tempRect = mainCameraObj.camera.rect;
		tempRect.width = 1f;
		mainCameraObj.camera.rect = tempRect;
	}

	/// <summary>
	/// Only sets the flag; the camera is restored by the running StorySceneTranningAndersonBegin
	/// when its cycle completes.
	/// </summary>
	public virtual void StorySceneTranningAndersonEnd()
	{
		isStopTrainningAnderson = true;
	}

	/// <summary>
	/// Magic-pitch cut scene on the DynamicCamera with the strike zone hidden. magic_a bursts at
	/// the pitcher's spot at height 100 for 0.2 s. magic_b then emits for 1 s, after which magic_a
	/// is parked. The coroutine then waits for the "story_c1_pitch01" camera clip to finish before
	/// restoring the main view, parking magic_b and showing the strike zone again.
	/// </summary>
	public virtual IEnumerator AwakeningAndersonVVF()
	{
		Camera mainCamera = Camera.main;
		gui_strikezone gs = (gui_strikezone)mainCamera.gameObject.GetComponent(typeof(gui_strikezone));
		GameObject pitcherObj = GameObject.FindWithTag("Pitcher");
		GameObject cm = GameObject.Find("/Cameras/DynamicCamera");
		gs.HideStrikeZoneImmediately();
		sfx.Play(play_sound.SFX_MAGIC_01);
		cm.camera.enabled = true;
		Rect tempRect = mainCamera.rect;
		tempRect.width = 0f;
		mainCamera.rect = tempRect;
		cm.animation.Play("story_c1_pitch01");
		magic_a.transform.position = pitcherObj.transform.position;
		Vector3 tempPos = magic_a.transform.position;
		tempPos.y = 100f;
		magic_a.transform.position = tempPos;
		// The particle emitters are collected from the instance's children on every run.
		// gi.ParticleEmitterOn and ParticleEmitterOff switch them as a group.
		Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts);
		yield return new WaitForSeconds(0.2f);
		gi.ParticleEmitterOff(emts);
		magic_b.transform.position = pitcherObj.transform.position;
		tempPos = magic_b.transform.position;
		tempPos.y = 100f;
		magic_b.transform.position = tempPos;
		Component[] emts_b = magic_b.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts_b);
		yield return new WaitForSeconds(1f);
		tempPos = magic_a.transform.position;
		tempPos.y = -50000f;
		magic_a.transform.position = tempPos;
		emts = null;
		gi.ParticleEmitterOff(emts_b);
		// Waits until the camera's Animation component reports no clip playing, so the scene's
		// length follows the clip.
		while (cm.animation.isPlaying)
		{
			yield return null;
		}
		cm.camera.enabled = false;
		tempRect = mainCamera.rect;
		tempRect.width = 1f;
		mainCamera.rect = tempRect;
		tempPos = magic_b.transform.position;
		tempPos.y = -50000f;
		magic_b.transform.position = tempPos;
		gs.ShowStrikeZone();
	}

	/// <summary>
	/// Swaps roles for a story event. The pitcher model is destroyed, its bundle unloaded and the
	/// model reloaded through gi.LoadChar, then set at the batter's position and angles. The
	/// current character moves to the pitcher's old spot and gets a single "Golden Hawk" magic
	/// ball. A new "event_pitcher" object tagged Pitcher loads that character's model. After two
	/// captioned chase-camera shots and the magic effects, it throws and waits 7 s before the stage
	/// materials return to normal.
	/// </summary>
	public virtual IEnumerator AwakeningAndersonGoldenHawk()
	{
		story_teller scTel = (story_teller)GameObject.Find("Story").GetComponent(typeof(story_teller));
		GameObject chaseCam = GameObject.Find("Cameras/ChaseCamera");
		GameObject dynCam = GameObject.Find("Cameras/DynamicCamera");
		// Positions and angles are read before the pitcher object is destroyed below; they are
		// used afterwards to place both characters.
		Vector3 pitcherPos = gi.pitcherInfo.obj.transform.position;
		Vector3 hitterPos = gi.curChar.obj.transform.position;
		Vector3 hitterAng = gi.curChar.obj.transform.eulerAngles;
		gi.dlgLoading.ShowLoadingIcon();
		UnityEngine.Object.Destroy(gi.pitcherInfo.obj);
		// Unloads the bundle only if one is set, then clears the reference so the reload below
		// starts from none.
		if ((bool)gi.pitcherInfo.ab)
		{
			assetbundle_manager abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
			abm.UnloadAsset(gi.pitcherInfo.ab);
			gi.pitcherInfo.ab = null;
		}
		yield return new WaitForSeconds(0.1f);
		// The pitcher's info is reloaded with true as the second argument. The rest of the scene
		// waits for that coroutine to finish, because obj is used right after.
		yield return gi.StartCoroutine_Auto(gi.LoadChar(gi.pitcherInfo, true));
		gi.pitcherInfo.obj.transform.position = hitterPos;
		gi.pitcherInfo.obj.transform.eulerAngles = hitterAng;
		gi.EquipDefaultCostume(gi.pitcherInfo);
		gi.pitcherInfo.obj.animation.Play("ready01");
		gi.dlgLoading.HideLoadingIcon();
		gi.curChar.obj.transform.position = pitcherPos;
		// Replaces any existing magic ball list with a single entry, filled by name through
		// gi.DUMMY_SetMagicBall.
		gi.curChar.magicBalls = new Pitching[1];
		gi.curChar.magicBalls[0] = new Pitching();
		gi.DUMMY_SetMagicBall(gi.curChar.magicBalls[0], "Golden Hawk");
		GameObject pitcherObj = new GameObject("event_pitcher");
		pitcherObj.transform.position = new Vector3(2.8f, 0f, -1926f);
		pitcherObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		// Tagged Pitcher and given a pitcher_controller so the scene can drive it like the normal
		// pitcher. The component's setup is sent by name before the model loads.
		pitcherObj.tag = "Pitcher";
		pitcher_controller pc = (pitcher_controller)pitcherObj.AddComponent(typeof(pitcher_controller));
		pitcherObj.SendMessage("InitPlayerMode");
		yield return pc.StartCoroutine_Auto(pc.LoadPitcherObj(gi.curChar));
		pitcherObj.SendMessage("ResetMotion");
		GameObject playerObj = GameObject.FindWithTag("Player");
		// Whatever object carries the Player tag at this point loses it, so later
		// FindWithTag("Player") lookups no longer return it.
		playerObj.tag = string.Empty;
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		chaseCam.camera.enabled = true;
		gi.curStage.SendMessage("FadeMaterialDarken", 0.3f);
		chaseCam.transform.position = new Vector3(151.7274f, 36.49182f, -1611.155f);
		chaseCam.transform.eulerAngles = new Vector3(344.1323f, 218.2424f, 356.6194f);
		// Caption text is chosen by language: Korean when IsLangKr is true, otherwise English when
		// IsLangEn is true, otherwise Japanese. Each caption waits for Explain, shows for 1 s,
		// then waits for HideExplain.
		yield return scTel.StartCoroutine_Auto(scTel.Explain((!gi.IsLangKr()) ? (gi.IsLangEn() ? "Breathe..." : "呼吸･･･") : "호흡..."));
		yield return new WaitForSeconds(1f);
		yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
		chaseCam.transform.position = new Vector3(-68.0751f, 72.51868f, -1739.196f);
		chaseCam.transform.eulerAngles = new Vector3(347.5734f, 128.9151f, 0f);
		yield return scTel.StartCoroutine_Auto(scTel.Explain((!gi.IsLangKr()) ? (gi.IsLangEn() ? "Timing..." : "･タイミング･･･") : "타이밍..."));
		yield return new WaitForSeconds(1f);
		yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
		chaseCam.camera.enabled = false;
		dynCam.camera.enabled = true;
		dynCam.animation.Play("story_c1_pitch02");
		sfx.Play(play_sound.SFX_MAGIC_01);
		magic_a.transform.position = pitcherObj.transform.position;
		Vector3 tempPos = magic_a.transform.position;
		tempPos.y = 100f;
		magic_a.transform.position = tempPos;
		Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts);
		yield return new WaitForSeconds(0.2f);
		gi.ParticleEmitterOff(emts);
		// Unlike the two captions above, this one stays up through the effect sequence and is
		// hidden only after the camera clip ends.
		yield return scTel.StartCoroutine_Auto(scTel.Explain((!gi.IsLangKr()) ? (gi.IsLangEn() ? "Yes, this is it." : "そうだ、これだ") : "그래. 이거야!"));
		magic_b.transform.position = pitcherObj.transform.position;
		tempPos = magic_b.transform.position;
		tempPos.y = 100f;
		magic_b.transform.position = tempPos;
		Component[] emts_b = magic_b.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts_b);
		yield return new WaitForSeconds(1f);
		tempPos = magic_a.transform.position;
		tempPos.y = -50000f;
		magic_a.transform.position = tempPos;
		emts = null;
		gi.ParticleEmitterOff(emts_b);
		while (dynCam.animation.isPlaying)
		{
			yield return null;
		}
		dynCam.camera.enabled = false;
		tempRect = mainCameraObj.camera.rect;
		tempRect.width = 1f;
		mainCameraObj.camera.rect = tempRect;
		mainCameraObj.SendMessage("RestoreCameraSettings");
		tempPos = magic_b.transform.position;
		tempPos.y = -50000f;
		magic_b.transform.position = tempPos;
		yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
		// Throws from the event pitcher. The 7 s wait that follows only delays restoring the
		// darkened stage materials.
		pitcherObj.SendMessage("ThrowMagicBallRandom");
		yield return new WaitForSeconds(7f);
		gi.curStage.SendMessage("FadeMaterialOrigin", 0.3f);
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so r is 0 or 1 and one of the two
	/// openings always runs.
	/// </summary>
	public virtual IEnumerator Openning()
	{
		int r = UnityEngine.Random.Range(0, 2);
		if (r == 0)
		{
			yield return StartCoroutine_Auto(OpenningWalk());
		}
		else if (r == 1)
		{
			yield return StartCoroutine_Auto(OpenningPracticeSwing());
		}
	}

	/// <summary>
	/// Walk-in opening on the "OpenningRight" camera. The batter's position and angles are saved,
	/// then he is placed at (655, 0, -5.4) facing yaw 270 and plays "main05" for 1.2 s. A fade-out
	/// follows, then 0.5 s later the main view, motion and saved transform are restored.
	/// OnSceneClose("Openning") is sent and the fade-in starts. The crowd level goes to 3 during
	/// the scene and back to 0 afterwards.
	/// </summary>
	public virtual IEnumerator OpenningWalk()
	{
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		GameObject cm = GameObject.Find("/Cameras/OpenningRight");
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		cm.camera.enabled = true;
		sfx.Play(play_sound.SFX_ENTRANCE_01);
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		gi.curStage.SendMessage("Crowdedness", 3);
		Vector3 tempPos = pc.transform.position;
		Vector3 tempAng = pc.transform.eulerAngles;
		// The saved tempPos and tempAng are what put the batter back at the end; changing this
		// order would restore the staged pose instead.
		pc.transform.position = new Vector3(655f, 0f, -5.4f);
		Vector3 tempVec = pc.transform.eulerAngles;
		tempVec.y = 270f;
		pc.transform.eulerAngles = tempVec;
		pc.SendMessage("PlayAni", "main05");
		yield return new WaitForSeconds(1.2f);
		// StartFadeOut, OnSceneClose and StartFadeIn are sent to this GameObject, so other
		// components on it handle the fade and the scene-closed notice.
		SendMessage("StartFadeOut", string.Empty);
		yield return new WaitForSeconds(0.5f);
		cm.camera.enabled = false;
		tempRect = mainCameraObj.camera.rect;
		tempRect.width = 1f;
		mainCameraObj.camera.rect = tempRect;
		pc.SendMessage("ResetMotion");
		pc.transform.position = tempPos;
		pc.transform.eulerAngles = tempAng;
		SendMessage("OnSceneClose", "Openning");
		SendMessage("StartFadeIn", string.Empty);
		gi.curStage.SendMessage("SpectatorPlanMode", false);
		gi.curStage.SendMessage("Crowdedness", 0);
	}

	/// <summary>
	/// Opening without a camera change: crowd level 3 and the practice-swing motion for 2.2 s, then
	/// crowd level 0 and the same "Openning" close notice as the walk.
	/// </summary>
	public virtual IEnumerator OpenningPracticeSwing()
	{
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		sfx.Play(play_sound.SFX_ENTRANCE_02);
		gi.curStage.SendMessage("Crowdedness", 3);
		pc.SendMessage("PlayPracticeSwingMotion");
		yield return new WaitForSeconds(2.2f);
		gi.curStage.SendMessage("Crowdedness", 0);
		SendMessage("OnSceneClose", "Openning");
	}

	/// <summary>
	/// Turns the batter to face the main camera, then zeroes pitch (x) and roll (z) so only the yaw
	/// turn remains and he stays upright. Raises the crowd level to 3 and plays the win motion.
	/// EndingDraw and EndingLoser differ only in sound cue and motion; the draw plays no sound.
	/// </summary>
	public virtual void EndingWinner()
	{
		CharInfo ci = gi.curChar;
		GameObject obj = GameObject.FindWithTag("Player");
		obj.transform.LookAt(mainCameraObj.transform);
		Vector3 tempAng = obj.transform.eulerAngles;
		tempAng.x = 0f;
		obj.transform.eulerAngles = tempAng;
		tempAng = obj.transform.eulerAngles;
		tempAng.z = 0f;
		obj.transform.eulerAngles = tempAng;
		sfx.Play(play_sound.SFX_SPEC_WOW);
		gi.curStage.SendMessage("Crowdedness", 3);
		obj.SendMessage("PlayWinMotion");
	}

	public virtual void EndingDraw()
	{
		CharInfo ci = gi.curChar;
		GameObject obj = GameObject.FindWithTag("Player");
		obj.transform.LookAt(mainCameraObj.transform);
		Vector3 tempAng = obj.transform.eulerAngles;
		tempAng.x = 0f;
		obj.transform.eulerAngles = tempAng;
		tempAng = obj.transform.eulerAngles;
		tempAng.z = 0f;
		obj.transform.eulerAngles = tempAng;
		gi.curStage.SendMessage("Crowdedness", 3);
		obj.SendMessage("PlayDrawMotion");
	}

	public virtual void EndingLoser()
	{
		CharInfo ci = gi.curChar;
		GameObject obj = GameObject.FindWithTag("Player");
		obj.transform.LookAt(mainCameraObj.transform);
		Vector3 tempAng = obj.transform.eulerAngles;
		tempAng.x = 0f;
		obj.transform.eulerAngles = tempAng;
		tempAng = obj.transform.eulerAngles;
		tempAng.z = 0f;
		obj.transform.eulerAngles = tempAng;
		sfx.Play(play_sound.SFX_SPEC_WOO_01);
		gi.curStage.SendMessage("Crowdedness", 3);
		obj.SendMessage("PlayLoseMotion");
	}

	/// <summary>
	/// Special-hit cut scene. The stadium is darkened and the DynamicCamera takes the view. The
	/// ball is parented to the batter's ballPosDummy so it follows that point, and the shared hit
	/// effect goes with it. The coroutine then plays a per-character camera clip and waits until it
	/// ends. After that it detaches and parks everything, restores the camera position, main view
	/// and stadium materials, and sends OnCutSceneComplete to the batter and BeginEventChase with
	/// ballForce to this GameObject.
	/// </summary>
	public virtual IEnumerator SpinningSwing(Vector3 ballForce)
	{
		Vector3 ballScale = default(Vector3);
		GameObject st = GameObject.FindWithTag("Stadium");
		st.SendMessage("FadeMaterialDarken", 0.3f);
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/DynamicCamera");
		// Saved because the clip moves the DynamicCamera. The position is written back before the
		// camera is disabled.
		Vector3 orgPos = cm.transform.position;
		cm.camera.enabled = true;
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		Debug.Log("ball scale : " + ball.transform.localScale);
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		if ((bool)hitterSC.ballPosDummy)
		{
			// The ball's local scale is reapplied after reparenting so that, under the dummy, it
			// keeps the same local value it had before.
			ballScale = ball.transform.localScale;
			ball.transform.position = hitterSC.ballPosDummy.transform.position;
			ball.transform.parent = hitterSC.ballPosDummy.transform;
			ball.transform.localScale = ballScale;
			ball.SendMessage("ClearPitchMoving");
			hit_sc_effect.transform.position = hitterSC.ballPosDummy.transform.position;
			hit_sc_effect.transform.parent = hitterSC.ballPosDummy.transform;
		}
		// Sent a second time outside the dummy check, so pitch movement is cleared even when the
		// batter has no ballPosDummy.
		ball.SendMessage("ClearPitchMoving");
		Debug.Log("ball scale : " + ball.transform.localScale);
		pc.SendMessage("PlayEndureSwingMotion");
		sfx.Play(play_sound.SFX_EVENT_KKANG);
		// The clip name is built from the character object's name and batting side. For an object
		// named "Yang" batting left, the result is "stop_rotate_camera_Yang_l02". That name must
		// match a clip on the DynamicCamera, such as one added by SetupDynamicCamera.
		string aniName = "stop_rotate_camera_" + gi.curChar.obj.name;
		if (ci.leftHitter)
		{
			aniName += "_l02";
		}
		else
		{
			aniName += "_r02";
		}
		cm.animation.Play(aniName);
		yield return new WaitForSeconds(0.1f);
		sfx.Play(play_sound.SFX_EVENT_SPIN);
		Debug.Log("ball scale : " + ball.transform.localScale);
		while (cm.animation.isPlaying)
		{
			yield return null;
		}
		// The ball is unparented before the chase event starts, so it no longer follows the dummy
		// when force is applied.
		ball.transform.parent = null;
		ball.transform.localScale = ballScale;
		hit_sc_effect.transform.parent = null;
		Vector3 tempPos3 = hit_sc_effect.transform.position;
		tempPos3.y = -50000f;
		hit_sc_effect.transform.position = tempPos3;
		cm.transform.position = orgPos;
		cm.camera.enabled = false;
		tempRect = mainCameraObj.camera.rect;
		tempRect.width = 1f;
		mainCameraObj.camera.rect = tempRect;
		sfx.Play(play_sound.SFX_HIT_04);
		pc.SendMessage("OnCutSceneComplete");
		SendMessage("BeginEventChase", ballForce);
		st.SendMessage("FadeMaterialOrigin");
	}

	/// <summary>
	/// Same flow as SpinningSwing, but it plays the "stop_zoom_camera_" clip family with suffix
	/// _l02 or _r02, and the ball-scale debug logging is absent.
	/// </summary>
	public virtual IEnumerator ZoomingSwing(Vector3 ballForce)
	{
		Vector3 ballScale = default(Vector3);
		GameObject st = GameObject.FindWithTag("Stadium");
		st.SendMessage("FadeMaterialDarken", 0.3f);
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/DynamicCamera");
		Vector3 orgPos = cm.transform.position;
		cm.camera.enabled = true;
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		if ((bool)hitterSC.ballPosDummy)
		{
			ballScale = ball.transform.localScale;
			ball.transform.position = hitterSC.ballPosDummy.transform.position;
			ball.transform.parent = hitterSC.ballPosDummy.transform;
			ball.transform.localScale = ballScale;
			ball.SendMessage("ClearPitchMoving");
			hit_sc_effect.transform.position = hitterSC.ballPosDummy.transform.position;
			hit_sc_effect.transform.parent = hitterSC.ballPosDummy.transform;
		}
		ball.SendMessage("ClearPitchMoving");
		pc.SendMessage("PlayEndureSwingMotion");
		sfx.Play(play_sound.SFX_EVENT_KKANG);
		string aniName = "stop_zoom_camera_" + gi.curChar.obj.name;
		if (ci.leftHitter)
		{
			aniName += "_l02";
		}
		else
		{
			aniName += "_r02";
		}
		cm.animation.Play(aniName);
		yield return new WaitForSeconds(0.1f);
		sfx.Play(play_sound.SFX_EVENT_SPIN);
		while (cm.animation.isPlaying)
		{
			yield return null;
		}
		ball.transform.parent = null;
		ball.transform.localScale = ballScale;
		hit_sc_effect.transform.parent = null;
		Vector3 tempPos3 = hit_sc_effect.transform.position;
		tempPos3.y = -50000f;
		hit_sc_effect.transform.position = tempPos3;
		cm.transform.position = orgPos;
		cm.camera.enabled = false;
		tempRect = mainCameraObj.camera.rect;
		tempRect.width = 1f;
		mainCameraObj.camera.rect = tempRect;
		sfx.Play(play_sound.SFX_HIT_04);
		pc.SendMessage("OnCutSceneComplete");
		SendMessage("BeginEventChase", ballForce);
		st.SendMessage("FadeMaterialOrigin");
	}

	/// <summary>
	/// Same flow as ZoomingSwing, but it uses the second hit-effect instance and the _l03 or _r03
	/// clip suffix. For example, a right hitter whose object is named "Johnson" plays
	/// "stop_zoom_camera_Johnson_r03".
	/// </summary>
	public virtual IEnumerator ZoomingSwing03(Vector3 ballForce)
	{
		Vector3 ballScale = default(Vector3);
		GameObject st = GameObject.FindWithTag("Stadium");
		st.SendMessage("FadeMaterialDarken", 0.3f);
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/DynamicCamera");
		Vector3 orgPos = cm.transform.position;
		cm.camera.enabled = true;
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		if ((bool)hitterSC.ballPosDummy)
		{
			ballScale = ball.transform.localScale;
			ball.transform.position = hitterSC.ballPosDummy.transform.position;
			ball.transform.parent = hitterSC.ballPosDummy.transform;
			ball.transform.localScale = ballScale;
			ball.SendMessage("ClearPitchMoving");
			hit_sc_effect01.transform.position = hitterSC.ballPosDummy.transform.position;
			hit_sc_effect01.transform.parent = hitterSC.ballPosDummy.transform;
		}
		ball.SendMessage("ClearPitchMoving");
		pc.SendMessage("PlayEndureSwingMotion");
		sfx.Play(play_sound.SFX_EVENT_KKANG);
		string aniName = "stop_zoom_camera_" + gi.curChar.obj.name;
		if (ci.leftHitter)
		{
			aniName += "_l03";
		}
		else
		{
			aniName += "_r03";
		}
		cm.animation.Play(aniName);
		yield return new WaitForSeconds(0.1f);
		sfx.Play(play_sound.SFX_EVENT_SPIN);
		while (cm.animation.isPlaying)
		{
			yield return null;
		}
		ball.transform.parent = null;
		ball.transform.localScale = ballScale;
		hit_sc_effect01.transform.parent = null;
		Vector3 tempPos3 = hit_sc_effect01.transform.position;
		tempPos3.y = -50000f;
		hit_sc_effect01.transform.position = tempPos3;
		cm.transform.position = orgPos;
		cm.camera.enabled = false;
		tempRect = mainCameraObj.camera.rect;
		tempRect.width = 1f;
		mainCameraObj.camera.rect = tempRect;
		sfx.Play(play_sound.SFX_HIT_04);
		pc.SendMessage("OnCutSceneComplete");
		SendMessage("BeginEventChase", ballForce);
		st.SendMessage("FadeMaterialOrigin");
	}

	/// <summary>
	/// Close-up shake shot before a strong hit. The CloseUp camera starts at a per-character pose
	/// and, for one second, pushes forward while jittering on all three axes. After 0.85 s it jumps
	/// once to a reverse pose. Then the ball and effect are released, the hit effect plays and
	/// BeginEventStrong is sent with ballForce after 0.6 s.
	/// </summary>
	public virtual IEnumerator EndureSwing(Vector3 ballForce)
	{
		Vector3 ballScale = default(Vector3);
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/CloseUp");
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		cm.camera.enabled = true;
		cm.camera.fov = 37f;
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		// Camera placements are set per character. Any name not listed keeps the CloseUp camera's
		// previous transform, which is not mirrored again below.
		bool listed = true;
		switch (ci.charName)
		{
		case "Anderson":
			cm.transform.position = new Vector3(-86.0631f, 67.06464f, -103.379f);
			cm.transform.eulerAngles = new Vector3(354.8666f, 51.74356f, 369.3855f);
			break;
		case "Johnson":
			cm.transform.position = new Vector3(-114.8459f, 74.76263f, -131.1432f);
			cm.transform.eulerAngles = new Vector3(353.9474f, 41.22064f, 356.1133f);
			break;
		case "Willis":
			cm.transform.position = new Vector3(-56.97622f, 77.61832f, -120.6854f);
			cm.transform.eulerAngles = new Vector3(349.9804f, 41.49411f, 356.075f);
			break;
		case "Yang":
			cm.transform.position = new Vector3(-56.97622f, 77.61832f, -120.6854f);
			cm.transform.eulerAngles = new Vector3(349.9804f, 41.49411f, 356.075f);
			break;
		case "Alvarez":
			cm.transform.position = new Vector3(-98.0799f, 89.39728f, -123.3841f);
			cm.transform.eulerAngles = new Vector3(361.2518f, 47.79519f, 359.9883f);
			break;
		default:
			listed = false;
			break;
		}
		// For left hitters, the pose is mirrored across the x = 0 plane: the x position and the
		// yaw angle are negated. For example, Johnson's x of -114.8459 becomes 114.8459 and his
		// yaw of 41.22 becomes -41.22.
		if (listed && hitterSC.isLeftHitter)
		{
			float posX = cm.transform.position.x * -1f;
			Vector3 tempPos4 = cm.transform.position;
			tempPos4.x = posX;
			cm.transform.position = tempPos4;
			float angY = cm.transform.eulerAngles.y * -1f;
			Vector3 tempAng = cm.transform.eulerAngles;
			tempAng.y = angY;
			cm.transform.eulerAngles = tempAng;
		}
		if ((bool)hitterSC.ballPosDummy)
		{
			ballScale = ball.transform.localScale;
			ball.transform.position = hitterSC.ballPosDummy.transform.position;
			ball.transform.parent = hitterSC.ballPosDummy.transform;
			ball.transform.localScale = ballScale;
			ball.SendMessage("ClearPitchMoving");
			hit_sc_effect01.transform.position = hitterSC.ballPosDummy.transform.position;
			hit_sc_effect01.transform.parent = hitterSC.ballPosDummy.transform;
		}
		Debug.Log("ball scale : " + ball.transform.localScale);
		pc.SendMessage("PlayEndureSwingMotion");
		sfx.Play(play_sound.SFX_EVENT_DRILL);
		float startTime = Time.time;
		float lastTime = Time.time;
		// delta is the step size per frame, and shakeWt scales the random jitter. Each frame moves
		// the camera delta units forward, then adds a random offset within ±1.5·delta on each of
		// x, y and z. It starts at up to ±1.95 units.
		float shakeWt = 1.5f;
		float delta = 1.3f;
		isEffVertical = true;
		while (Time.time - startTime < 1f)
		{
			// lastTime is never advanced, so the lerp factor grows with time since the start. At
			// 0.5 s it is 0.005, which makes delta shrink only slightly over the one-second loop.
			delta = Mathf.Lerp(delta, 0f, (Time.time - lastTime) * 0.01f);
			cm.transform.Translate(delta * Vector3.forward);
			float tempPosX = cm.transform.position.x + UnityEngine.Random.Range((0f - delta) * shakeWt, delta * shakeWt);
			Vector3 tempPos3 = cm.transform.position;
			tempPos3.x = tempPosX;
			cm.transform.position = tempPos3;
			tempPosX = cm.transform.position.y + UnityEngine.Random.Range((0f - delta) * shakeWt, delta * shakeWt);
			tempPos3 = cm.transform.position;
			tempPos3.y = tempPosX;
			cm.transform.position = tempPos3;
			tempPosX = cm.transform.position.z + UnityEngine.Random.Range((0f - delta) * shakeWt, delta * shakeWt);
			tempPos3 = cm.transform.position;
			tempPos3.z = tempPosX;
			cm.transform.position = tempPos3;
			// The fov is 37 before the switch and 40 after it, so this check fires only on the
			// first frame past 0.85 s.
			if (Time.time - startTime > 0.85f && cm.camera.fov < 40f)
			{
				cm.camera.fov = 40f;
				switch (ci.charName)
				{
				case "Anderson":
					cm.transform.position = new Vector3(12.32091f, 19.65375f, 132.9979f);
					cm.transform.eulerAngles = new Vector3(-23.73816f, 172.0555f, 1.585678f);
					break;
				case "Johnson":
					cm.transform.position = new Vector3(-4.960571f, 43.48951f, 175.3617f);
					cm.transform.eulerAngles = new Vector3(-23.73816f, -187.9445f, 1.585678f);
					break;
				case "Willis":
					cm.transform.position = new Vector3(30.38541f, 69.68517f, 211.9189f);
					cm.transform.eulerAngles = new Vector3(-10.60779f, 178.9051f, 0.2015686f);
					break;
				case "Yang":
					cm.transform.position = new Vector3(30.38541f, 69.68517f, 211.9189f);
					cm.transform.eulerAngles = new Vector3(-10.60779f, 178.9051f, 0.2015686f);
					break;
				case "Alvarez":
					cm.transform.position = new Vector3(36.38125f, 56.89243f, 154.761f);
					cm.transform.eulerAngles = new Vector3(-15.14673f, 180.3642f, -0.002517f);
					break;
				}
				// The listed flag comes from the first switch. A character missing there is never
				// mirrored here either, and also has no reverse pose, since this switch has no
				// default.
				if (listed && hitterSC.isLeftHitter)
				{
					float posX = cm.transform.position.x * -1f;
					Vector3 tempPos5 = cm.transform.position;
					tempPos5.x = posX;
					cm.transform.position = tempPos5;
					float angY = cm.transform.eulerAngles.y * -1f;
					Vector3 tempAng = cm.transform.eulerAngles;
					tempAng.y = angY;
					cm.transform.eulerAngles = tempAng;
				}
			}
			yield return null;
		}
		ball.transform.parent = null;
		ball.transform.localScale = ballScale;
		hit_sc_effect01.transform.parent = null;
		Vector3 tempPos6 = hit_sc_effect01.transform.position;
		tempPos6.y = -50000f;
		hit_sc_effect01.transform.position = tempPos6;
		// The strong hit effect and cut-scene-complete notice are sent while the CloseUp camera is
		// still showing. The main view returns 0.6 s later.
		pc.SendMessage("ShowHitEffect", char_controller.HIT_LV_STRONG);
		pc.SendMessage("OnCutSceneComplete");
		sfx.Play(play_sound.SFX_HIT_04);
		isEffVertical = false;
		yield return new WaitForSeconds(0.6f);
		Rect tempRect2 = mainCameraObj.camera.rect;
		tempRect2.width = 1f;
		mainCameraObj.camera.rect = tempRect2;
		cm.camera.enabled = false;
		SendMessage("BeginEventStrong", ballForce);
	}

	/// <summary>
	/// Slow-motion close-up. The shared hit effect is fixed at (0, 90, -52), the swing plays, and
	/// after 0.2 s the hit lands. Time.timeScale is then raised by 0.05 per step, each step 0.01 s
	/// of scaled time, until it is clamped at 1. The effect is parked, the main view restored and
	/// BeginEventStrong sent.
	/// </summary>
	public virtual IEnumerator CloseUpSlowSwing(Vector3 ballForce)
	{
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/CloseUp");
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		cm.camera.enabled = true;
		cm.camera.fov = 45f;
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		ball.SendMessage("ClearPitchMoving");
		hit_sc_effect.transform.position = new Vector3(0f, 90f, -52f);
		hit_sc_effect.transform.parent = null;
		pc.SendMessage("PlaySwingMotion");
		sfx.Play(play_sound.SFX_SWING);
		yield return new WaitForSeconds(0.2f);
		pc.SendMessage("OnCutSceneComplete");
		pc.SendMessage("ShowHitEffect", char_controller.HIT_LV_GOOD);
		sfx.Play(play_sound.SFX_HIT_04);
		// Starting from a time scale of 0.2, this takes 16 steps to reach 1; the clamp stops
		// floating-point error from overshooting past 1.
		while (Time.timeScale < 1f)
		{
			Time.timeScale += 0.05f;
			if (Time.timeScale > 1f)
			{
				Time.timeScale = 1f;
			}
			yield return new WaitForSeconds(0.01f);
		}
		Vector3 tempPos3 = hit_sc_effect.transform.position;
		tempPos3.y = -50000f;
		hit_sc_effect.transform.position = tempPos3;
		Rect tempRect2 = mainCameraObj.camera.rect;
		tempRect2.width = 1f;
		mainCameraObj.camera.rect = tempRect2;
		cm.camera.enabled = false;
		SendMessage("BeginEventStrong", ballForce);
	}

	/// <summary>
	/// Close-up of the hit without a swing motion. One of three camera poses is picked at random
	/// and mirrored for left hitters. The ball is placed at a per-character point and the good-hit
	/// effect shown. After 0.4 s the main view returns and the strong-hit event begins.
	/// </summary>
	public virtual IEnumerator CloseUpSwing(Vector3 ballForce)
	{
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/CloseUp");
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		cm.camera.enabled = true;
		cm.camera.fov = 45f;
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		if (!hitterSC.isLeftHitter)
		{
			// Random.Range(0, 3) returns 0, 1 or 2, so one pose is always set.
			int r2 = UnityEngine.Random.Range(0, 3);
			if (r2 == 0)
			{
				cm.transform.position = new Vector3(-171.1262f, 9.333984f, -157.1457f);
				cm.transform.eulerAngles = new Vector3(340.8189f, 53.98373f, 0.2807358f);
			}
			else if (r2 == 1)
			{
				cm.transform.position = new Vector3(-224.767f, 174.6125f, -228.4406f);
				cm.transform.eulerAngles = new Vector3(15.34398f, 54.32929f, 334.4188f);
			}
			else if (r2 == 2)
			{
				cm.transform.position = new Vector3(326.0137f, 240.1309f, -362.6978f);
				cm.transform.eulerAngles = new Vector3(18.6862f, 313.6397f, 343.6107f);
			}
		}
		else
		{
			int r3 = UnityEngine.Random.Range(0, 3);
			if (r3 == 0)
			{
				// The left-hitter poses mirror the right-hitter ones: same y, z, pitch and roll,
				// with x and yaw negated.
				cm.transform.position = new Vector3(171.1262f, 9.333984f, -157.1457f);
				cm.transform.eulerAngles = new Vector3(340.8189f, -53.98373f, 0.2807358f);
			}
			else if (r3 == 1)
			{
				cm.transform.position = new Vector3(224.767f, 174.6125f, -228.4406f);
				cm.transform.eulerAngles = new Vector3(15.34398f, -54.32929f, 334.4188f);
			}
			else if (r3 == 2)
			{
				cm.transform.position = new Vector3(-326.0137f, 240.1309f, -362.6978f);
				cm.transform.eulerAngles = new Vector3(18.6862f, -313.6397f, 343.6107f);
			}
		}
		// Johnson, Willis and Yang share one ball position, Windy and Anderson have their own, and
		// any other name gets the default.
		switch (ci.charName)
		{
		case "Anderson":
			ball.transform.position = new Vector3(-19.92196f, 76.23257f, -52.34409f);
			break;
		case "Johnson":
		case "Willis":
		case "Yang":
			ball.transform.position = new Vector3(44.26454f, 105.2004f, -31.19565f);
			break;
		case "Windy":
			ball.transform.position = new Vector3(-9.893927f, 100.0826f, -35.82697f);
			break;
		default:
			ball.transform.position = new Vector3(0f, 81.66583f, -52.34409f);
			break;
		}
		pc.SendMessage("ShowHitEffect", char_controller.HIT_LV_GOOD);
		yield return new WaitForSeconds(0.4f);
		Rect tempRect2 = mainCameraObj.camera.rect;
		tempRect2.width = 1f;
		mainCameraObj.camera.rect = tempRect2;
		cm.camera.enabled = false;
		pc.SendMessage("OnCutSceneComplete");
		SendMessage("BeginEventStrong", ballForce);
	}

	/// <summary>
	/// Two-shot close-up. First a fixed near pose with a strong hit effect at a fixed point for
	/// 0.35 s. Then one of two wider poses is picked at random, the swing plays and, after
	/// char_controller.SWING_TIME, a second strong hit effect fires. After 0.5 s more, the main
	/// view returns and BeginEventStrong is sent.
	/// </summary>
	public virtual IEnumerator CloseUpSwingArray(Vector3 ballForce)
	{
		CharInfo ci = gi.curChar;
		GameObject pc = GameObject.FindWithTag("Player");
		char_controller hitterSC = (char_controller)pc.GetComponent(typeof(char_controller));
		GameObject ball = GameObject.FindWithTag("Ball");
		GameObject cm = GameObject.Find("/Cameras/CloseUp");
		Rect tempRect = mainCameraObj.camera.rect;
		tempRect.width = 0f;
		mainCameraObj.camera.rect = tempRect;
		cm.camera.enabled = true;
		cm.camera.fov = 45f;
		gi.curStage.SendMessage("SpectatorPlanMode", true);
		if (!hitterSC.isLeftHitter)
		{
			cm.transform.position = new Vector3(-171.1262f, 9.333984f, -157.1457f);
			cm.transform.eulerAngles = new Vector3(340.8189f, 53.98373f, 0.2807358f);
		}
		else
		{
			cm.transform.position = new Vector3(171.1262f, 9.333984f, -157.1457f);
			cm.transform.eulerAngles = new Vector3(340.8189f, -53.98373f, 0.2807358f);
		}
		sfx.Play(play_sound.SFX_HIT_04);
		pc.SendMessage("ShowHitEffectStrong", new Vector3(0f, 81.66583f, -52.34409f));
		yield return new WaitForSeconds(0.35f);
		// 0 picks the high side pose and 1 the far pose, each mirrored for left hitters by
		// negating x and yaw.
		int r2 = UnityEngine.Random.Range(0, 2);
		if (r2 == 0)
		{
			if (!hitterSC.isLeftHitter)
			{
				cm.transform.position = new Vector3(-224.767f, 174.6125f, -228.4406f);
				cm.transform.eulerAngles = new Vector3(15.34398f, 54.32929f, 334.4188f);
			}
			else
			{
				cm.transform.position = new Vector3(224.767f, 174.6125f, -228.4406f);
				cm.transform.eulerAngles = new Vector3(15.34398f, -54.32929f, 334.4188f);
			}
		}
		else if (!hitterSC.isLeftHitter)
		{
			cm.transform.position = new Vector3(247.8861f, 215.555f, -269.7858f);
			cm.transform.eulerAngles = new Vector3(18.6862f, 313.6397f, 343.6107f);
		}
		else
		{
			cm.transform.position = new Vector3(-247.8861f, 215.555f, -269.7858f);
			cm.transform.eulerAngles = new Vector3(18.6862f, -313.6397f, 343.6107f);
		}
		pc.SendMessage("PlaySwingMotion");
		sfx.Play(play_sound.SFX_SWING);
		yield return new WaitForSeconds(char_controller.SWING_TIME);
		pc.SendMessage("ShowHitEffectStrong", new Vector3(0f, 81.66583f, -52.34409f));
		sfx.Play(play_sound.SFX_HIT_04);
		yield return new WaitForSeconds(0.5f);
		Rect tempRect2 = mainCameraObj.camera.rect;
		tempRect2.width = 1f;
		mainCameraObj.camera.rect = tempRect2;
		cm.camera.enabled = false;
		pc.SendMessage("OnCutSceneComplete");
		SendMessage("BeginEventStrong", ballForce);
	}

	/// <summary>
	/// Makes the main camera track the ball and narrow its field of view to 5. It holds for 0.15 s,
	/// stops tracking, restores the angles saved in Start, then widens back to the original field
	/// of view.
	/// </summary>
	public virtual IEnumerator MagicBallGoldenHawk(GameObject ballObj)
	{
		float originFOV = Camera.main.fieldOfView;
		Camera.main.SendMessage("SetTargetObj", ballObj);
		SmoothLookAt sl = (SmoothLookAt)Camera.main.GetComponent(typeof(SmoothLookAt));
		sl.smooth = false;
		startTime = Time.time;
		while (true)
		{
			// The lerp factor is twice the elapsed time, so it reaches 1 after 0.5 s. Lerp clamps
			// the factor at 1, which makes the value exactly 5 and ends the loop.
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 5f, (Time.time - startTime) * 2f);
			if (Camera.main.fieldOfView == 5f)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.15f);
		Camera.main.SendMessage("ClearTargetObj");
		Camera.main.transform.eulerAngles = mainCameraAngleBackup;
		sl.smooth = true;
		startTime = Time.time;
		while (true)
		{
			// Here the factor is the plain elapsed time, so the return to originFOV completes
			// within 1 s and the equality test then succeeds.
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, originFOV, Time.time - startTime);
			if (Camera.main.fieldOfView == originFOV)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Stretches the ball to width 4 on x, then narrows it by 0.1 every 0.02 s until it reaches its
	/// saved width. For a saved x of 1, that is 30 steps, about 0.6 s. The loop stops on the first
	/// step that brings x to or below the saved value.
	/// </summary>
	public virtual IEnumerator MagicBallGhost(GameObject ballObj)
	{
		Vector3 scaleBackup = ballObj.transform.localScale;
		ballObj.transform.localScale = new Vector3(4f, scaleBackup.y, scaleBackup.z);
		while (ballObj.transform.localScale.x > scaleBackup.x)
		{
			float tempFloat2 = ballObj.transform.localScale.x - 0.1f;
			Vector3 tempScale = ballObj.transform.localScale;
			tempScale.x = tempFloat2;
			ballObj.transform.localScale = tempScale;
			yield return new WaitForSeconds(0.02f);
		}
	}

	public virtual void Awake_PreludeMagicBall()
	{
	}

	/// <summary>
	/// Creates the four magic-effect instances parked at y = -50000 and switches off all their
	/// child particle emitters, so nothing shows until a scene turns them on. The folder threshold
	/// is 720 here: a height of exactly 720 uses effect_hi.
	/// </summary>
	public virtual void Start_PreludeMagicBall()
	{
		string text = ((gi.height >= 720) ? "effect_hi/" : "effect_lo/");
		magic_a = (GameObject)Resources.Load(text + "magicball_effect_a", typeof(GameObject));
		magic_a = (GameObject)UnityEngine.Object.Instantiate(magic_a, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		magic_b = (GameObject)Resources.Load(text + "magicball_effect_b", typeof(GameObject));
		magic_b = (GameObject)UnityEngine.Object.Instantiate(magic_b, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		magic_c = (GameObject)Resources.Load(text + "magicball_effect_c", typeof(GameObject));
		magic_c = (GameObject)UnityEngine.Object.Instantiate(magic_c, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		magic_c01 = (GameObject)Resources.Load(text + "magicball_effect_c01", typeof(GameObject));
		magic_c01 = (GameObject)UnityEngine.Object.Instantiate(magic_c01, new Vector3(0f, -50000f, 0f), Quaternion.identity);
		Component[] componentsInChildren = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOff(componentsInChildren);
		componentsInChildren = magic_b.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOff(componentsInChildren);
		componentsInChildren = magic_c.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOff(componentsInChildren);
		componentsInChildren = magic_c01.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOff(componentsInChildren);
	}

	/// <summary>
	/// Magic-pitch prelude without a camera change. With the strike zone hidden, magic_a bursts for
	/// 0.2 s above the pitcher at height 100. magic_b then emits for 1 s and magic_a is parked.
	/// After another 0.1 s magic_b is parked and the strike zone shown again.
	/// </summary>
	public virtual IEnumerator PreludeMagicBallA()
	{
		Camera mainCamera = Camera.main;
		gui_strikezone gs = (gui_strikezone)mainCamera.gameObject.GetComponent(typeof(gui_strikezone));
		GameObject pitcherObj = GameObject.FindWithTag("Pitcher");
		gs.HideStrikeZoneImmediately();
		sfx.Play(play_sound.SFX_MAGIC_01);
		magic_a.transform.position = pitcherObj.transform.position;
		Vector3 tempPos = magic_a.transform.position;
		tempPos.y = 100f;
		magic_a.transform.position = tempPos;
		Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts);
		yield return new WaitForSeconds(0.2f);
		gi.ParticleEmitterOff(emts);
		magic_b.transform.position = pitcherObj.transform.position;
		tempPos = magic_b.transform.position;
		tempPos.y = 100f;
		magic_b.transform.position = tempPos;
		Component[] emts_b = magic_b.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts_b);
		yield return new WaitForSeconds(1f);
		tempPos = magic_a.transform.position;
		tempPos.y = -50000f;
		magic_a.transform.position = tempPos;
		emts = null;
		gi.ParticleEmitterOff(emts_b);
		yield return new WaitForSeconds(0.1f);
		tempPos = magic_b.transform.position;
		tempPos.y = -50000f;
		magic_b.transform.position = tempPos;
		gs.ShowStrikeZone();
	}

	/// <summary>
	/// Same timing as PreludeMagicBallA, but it plays SFX_MAGIC_02 and uses magic_c01 as the second
	/// effect instead of magic_b.
	/// </summary>
	public virtual IEnumerator PreludeMagicBallB()
	{
		Camera mainCamera = Camera.main;
		gui_strikezone gs = (gui_strikezone)mainCamera.gameObject.GetComponent(typeof(gui_strikezone));
		GameObject pitcherObj = GameObject.FindWithTag("Pitcher");
		gs.HideStrikeZoneImmediately();
		sfx.Play(play_sound.SFX_MAGIC_02);
		magic_a.transform.position = pitcherObj.transform.position;
		Vector3 tempPos = magic_a.transform.position;
		tempPos.y = 100f;
		magic_a.transform.position = tempPos;
		Component[] emts = magic_a.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts);
		yield return new WaitForSeconds(0.2f);
		gi.ParticleEmitterOff(emts);
		magic_c01.transform.position = pitcherObj.transform.position;
		tempPos = magic_c01.transform.position;
		tempPos.y = 100f;
		magic_c01.transform.position = tempPos;
		Component[] emts_c01 = magic_c01.GetComponentsInChildren(typeof(ParticleEmitter));
		gi.ParticleEmitterOn(emts_c01);
		yield return new WaitForSeconds(1f);
		tempPos = magic_a.transform.position;
		tempPos.y = -50000f;
		magic_a.transform.position = tempPos;
		gi.ParticleEmitterOff(emts_c01);
		yield return new WaitForSeconds(0.1f);
		tempPos = magic_c01.transform.position;
		tempPos.y = -50000f;
		magic_c01.transform.position = tempPos;
		gs.ShowStrikeZone();
	}

	/// <summary>
	/// The per-frame body is empty; all timing in this component runs inside the coroutines above.
	/// </summary>
	public virtual void Update()
	{
	}

	public virtual void DrawGUI()
	{
	}

	public virtual void Main()
	{
	}
}
