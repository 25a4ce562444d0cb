/*
 * Loads, reloads and releases the batter, pitcher, stadium and skybox for a match, then runs the
 * opening and the per-frame play loop. PreLoading loads the hitter, the pitcher and the stage in
 * that order. StartGame then enters the opening, and the "Openning" branch of OnSceneClose ends by
 * setting isPlaying and STATE_WAIT, which Update turns into a pitch. ReloadForPause freezes time
 * and swaps textures back in from asset bundles; isReloading and isWaitReload keep reloads from
 * overlapping. Points from AddScore go into a waiting score, which CalcWaitScore moves into
 * gameState and verifyGameState a little each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class game_controller : MonoBehaviour
{
	/// <summary>
	/// If a second call arrives while a reload runs, it waits and then does the whole reload
	/// itself. Any further call returns at once. Once a waiter exists, the running call sees
	/// isWaitReload and skips its remaining load steps, leaving them to the waiter.
	/// </summary>
	public virtual IEnumerator ReloadForPause()
	{
		if (isReloading && isWaitReload) yield break;
		if (isReloading)
		{
			isWaitReload = true;
			while (isReloading) yield return null;
			isWaitReload = false;
		}

		Debug.Log("ReloadForPause========================== ");
		// The dialog hold, the input flag and the time scale are saved or set here and restored
		// near the end, so pausing for a reload does not change the player's state.
		gi.isDlgHold = true;
		bool isInputAvailBackup = gi.isInputAvail;
		float timeScaleBackup = Time.timeScale;

		// The obj_list on the "GameInfo" object is used only as a presence check. If it returns an
		// object for the hitter, pitcher or stage, that object's textures are left as they are.
		obj_list ol = (obj_list) GameObject.Find("GameInfo").GetComponent(typeof(obj_list));
		gi.thisObj.SendMessage("ShowDlgLoading",gi.GetText(gi.TXT_LOADING_WAIT));

		// With timeScale at 0, Update returns early, so no score draining or pitching happens
		// during the reload.
		Time.timeScale = 0;
		isReloading = true;

		// 히터
		GameObject hitterObj = ol.GetCharObj(gi.GetCharObjectName(gi.curChar));
		// Reloads only a hitter that has a valid slot and a model. The bundle is "<bundle
		// path><char file name>.ab".
		if (!isWaitReload && !hitterObj && gi.IsValidSlot(gi.curChar) && gi.curChar.obj)
		{
			string path = gi.GetAssetBundlePath() + gi.GetCharFileName(gi.curChar) + ".ab";
			yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
			AssetBundle tempAB = abm.GetAssetObj(path);

			// Each enabled renderer in the model's hierarchy gets its _MainTex replaced by the
			// bundle texture of the same name. Disabled renderers and materials without a main
			// texture are skipped.
			Component[] comps = gi.curChar.obj.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer r in comps)
			{
				if (r.enabled)
				{
					Texture mt = r.material.GetTexture("_MainTex");
					if (mt)
					{
						Texture newT = (Texture)tempAB.Load(mt.name, typeof(Texture));
						r.material.SetTexture("_MainTex", newT);
					}
				}
			}

			abm.UnloadAsset(tempAB, false);
		}

		// 피처
		GameObject pitcherObj = ol.GetPitcherObj(gi.GetCharObjectName(gi.pitcherInfo));
		if (!isWaitReload && !pitcherObj && gi.IsValidSlot(gi.pitcherInfo) && gi.pitcherInfo.obj)
		{
			string path;

			// Picks the pitcher bundle: some story scenes use a fixed bundle, one story scene and
			// VS-user mode use the plain ".ab" file, and every other case appends "_p.ab" to the
			// character file name.
			if (scStory && scStory.GetCurScene() == "SCENE_02_02_01") 
				path = gi.GetAssetBundlePath() + "csa.ab";  // 바이올렛(퀸)이 등판
			else if (scStory && (scStory.GetCurScene() == "SCENE_03_01_01" || scStory.GetCurScene() == "SCENE_03_01_03")) 
				path = gi.GetAssetBundlePath() + "csb.ab";  // 캐런이 등판
			else if (scStory && (scStory.GetCurScene() == "SCENE_03_02_01" || scStory.GetCurScene() == "SCENE_03_02_03")) 
				path = gi.GetAssetBundlePath() + "csb.ab";  // 캐런이 등판
			else if (scStory && scStory.GetCurScene() == "SCENE_01_06_01")
				path = gi.GetAssetBundlePath() + gi.GetCharFileName(gi.pitcherInfo) + ".ab";		// 시나리오 3막, 투수가 주인공모습(필드3,2,1 이긴후)으로 등판
			else if (gi.gameMode == game_info.GAMEMODE_VS_USER)
				path = gi.GetAssetBundlePath() + gi.GetCharFileName(gi.pitcherInfo) + ".ab";		// 대전모드에서는 이미 로딩되어 있으므로 해당됨이 없음
			else
				path = gi.GetAssetBundlePath() + gi.GetCharFileName(gi.pitcherInfo) + "_p.ab";

			yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
			AssetBundle tempAB = abm.GetAssetObj(path);

			Component[] comps = gi.pitcherInfo.obj.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer r in comps)
			{
				if (r.enabled)
				{
					Texture mt = r.material.GetTexture("_MainTex");
					if (mt)
					{
						Texture newT = (Texture)tempAB.Load(mt.name, typeof(Texture));
						r.material.SetTexture("_MainTex", newT);
					}
				}
			}

			abm.UnloadAsset(tempAB, false);
		}

		// 구장
		GameObject stageObj = ol.GetStageObj(gi.defaultStageName);
		// The stage reload also rebuilds the skybox material named "skybox_" plus the stage name
		// from the same bundle.
		if (!isWaitReload && !stageObj && gi.curStage)
		{
			// 스테이지
			string path = gi.GetAssetBundlePath() + gi.defaultStageName + ".ab";
			yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
			AssetBundle tempAB = abm.GetAssetObj(path);

			Component[] comps = gi.curStage.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer r in comps)
			{
				if (r.enabled)
				{
					Texture mt = r.material.GetTexture("_MainTex");
					if (mt)
					{
						Texture newT = (Texture)tempAB.Load(mt.name, typeof(Texture));
						r.material.SetTexture("_MainTex", newT);
					}
				}
			}

			// 스카이박스
			gi.curStageSky = (Material)Instantiate((Material)tempAB.Load("skybox_" + gi.defaultStageName, typeof(Material)));
			RenderSettings.skybox = gi.curStageSky;

			abm.UnloadAsset(tempAB, false);
		}

		if (!isWaitReload)
		{
			// In VS modes, either the picture-in-picture view or the LIP view reloads its own
			// resources; which one follows gi.isPIP.
			if (gi.IsVS())
			{
				if (gi.isPIP)
				{
					yield return scPIP.StartCoroutine_Auto(scPIP.ReloadPIPForPause());
				}
				else
				{
					yield return scLIP.StartCoroutine_Auto(scLIP.LoadRes());
				}
			}
		}

		gi.thisObj.SendMessage("HideDlgLoading");
		// Input is restored before the story and resource reloads and set again once they finish.
		gi.isInputAvail = isInputAvailBackup;

		//마지막으로 스토리 스크립트를 리로드로딩한다.
		Debug.Log("isWaitReload ==============" + isWaitReload + ", scStory = " + scStory);
		if (!isWaitReload && scStory)
			yield return scStory.StartCoroutine_Auto(scStory.ReloadRes());

		if (!isWaitReload)
			yield return StartCoroutine_Auto(LoadResources());

		gi.isInputAvail = isInputAvailBackup;
		Time.timeScale = timeScaleBackup;
		// Clearing isReloading releases a call waiting in the loop near the top.
		isReloading = false;
		gi.isDlgHold = false;

		// After a reload during play, if input was available before, the player is asked whether
		// to continue. The wait ends when gi.isInputAvail turns true, and choice 0 closes the
		// game.
		if (!isWaitReload && isPlaying)
		{
			if (isInputAvailBackup)
			{
				gi.dlgResume.ShowDlgResumeYesNo("PAUSE", gi.GetText(gi.TXT_ASK_CONTINUE_PLAY));
				while (!gi.isInputAvail)
					yield return null;

				if (gi.dlgChoiceNum == 0)
				{
					isClosing = true;
					StartCoroutine_Auto(OnExitUpperLevel());
				}
			}
		}
	}

	/// <summary>
	/// Hides the scene and frees everything loaded for the match. Bundle fields are nulled after
	/// unloading, so a second call skips them. The LIP view is released only if it exists.
	/// </summary>
	public virtual void ReleaseScene()
	{
		isShow = false;

		SendMessage("UnloadResources");
		if (abGame)
		{
			abm.UnloadAsset(abGame);
			abGame = null;
		}
		if (abTrip)
		{
			abm.UnloadAsset(abTrip);
			abTrip = null;			
		}

		if (gi.curChar != null)
		{
			gi.curChar.Release();
			gi.curChar = null;
		}
		gi.ReleaseOpponent();
		gi.ReleaseStage();
		scPIP.ReleasePIP();
		if (scLIP) scLIP.ReleaseLIP();
	}

	/// <summary>
	/// Starts stage loading on gi's coroutine runner and polls every frame until gi.curStage is
	/// assigned. Only then are the cycling objects set up and the skybox applied, because both need
	/// the loaded stage.
	/// </summary>
	public virtual IEnumerator LoadStage()
	{
		gi.StartCoroutine_Auto(gi.LoadStage(gi.defaultStageName));
		while (!gi.curStage) yield return null;
		scCyclingController.SetupCyclingObj(gi.curStage);
		SetSkyMap();
	}

	/// <summary>
	/// When curStageSky is null, the skybox is cleared and nothing else runs. Otherwise all six
	/// faces are clamped so their edges do not wrap, and the tint is set to mid grey.
	/// </summary>
	public virtual void SetSkyMap()
	{
		Texture t;

		RenderSettings.skybox = gi.curStageSky;
		if (!RenderSettings.skybox) return;
		t = RenderSettings.skybox.GetTexture("_FrontTex");
		t.wrapMode = TextureWrapMode.Clamp;
		t = RenderSettings.skybox.GetTexture("_BackTex");
		t.wrapMode = TextureWrapMode.Clamp;
		t = RenderSettings.skybox.GetTexture("_LeftTex");
		t.wrapMode = TextureWrapMode.Clamp;
		t = RenderSettings.skybox.GetTexture("_RightTex");
		t.wrapMode = TextureWrapMode.Clamp;
		t = RenderSettings.skybox.GetTexture("_UpTex");
		t.wrapMode = TextureWrapMode.Clamp;
		t = RenderSettings.skybox.GetTexture("_DownTex");
		t.wrapMode = TextureWrapMode.Clamp;
		RenderSettings.skybox.SetColor("_Tint", new Color(0.5f, 0.5f, 0.5f));
	}

	/// <summary>
	/// Loads the batter only when its slot is invalid or has no model, through LoadChar in story
	/// play and LoadCurChar otherwise. charObj is created once from hitterMaster and reused on
	/// later calls.
	/// </summary>
	public virtual IEnumerator LoadHitter()
	{
		if (!gi.IsValidSlot(gi.curChar) || !gi.curChar.obj)
		{
			if (storyObj)
				yield return gi.StartCoroutine_Auto(gi.LoadChar(gi.curChar));
			else
				yield return gi.StartCoroutine_Auto(gi.LoadCurChar());

			if (gi.gameMode == game_info.GAMEMODE_VS_USER)
				gi.curChar.EquipAllBySelected();
		}
		ci = gi.curChar;
		gi.curChar.costume.CleanUpUnnecessary();

		if (!charObj)
		{
			charObj = (GameObject)Instantiate(hitterMaster, new Vector3(0, 0, 0), Quaternion.identity);
			cc = (char_controller)charObj.AddComponent("char_controller");
			charObj.tag = "Player";
		}

		// 초기값 설정
		if (!ci.leftHitter)
		{
			// A right-handed batter stands at x = 115 facing yaw 200 with the right shadow shown.
			// A left-handed batter is mirrored to x = -115 and yaw 160 with the left shadow shown.
			charObj.transform.position = new Vector3(115, 0, -10);
			charObj.transform.eulerAngles = new Vector3(
								charObj.transform.eulerAngles.x,
								200,
								charObj.transform.eulerAngles.z
							);

			MeshRenderer rd;
			rd = (MeshRenderer)shadowLeftHitter.GetComponent(typeof(MeshRenderer));
			rd.enabled = false;
			rd = (MeshRenderer)shadowRightHitter.GetComponent(typeof(MeshRenderer));
			rd.enabled = true;
		}
		else
		{
			charObj.transform.position = new Vector3(-115, 0, -10);
			charObj.transform.eulerAngles = new Vector3(
								charObj.transform.eulerAngles.x,
								160,
								charObj.transform.eulerAngles.z
							);

			MeshRenderer rd;
			rd = (MeshRenderer)shadowLeftHitter.GetComponent(typeof(MeshRenderer));
			rd.enabled = true;
			rd = (MeshRenderer)shadowRightHitter.GetComponent(typeof(MeshRenderer));
			rd.enabled = false;
		}


		GameObject newChar = gi.curChar.obj;
		newChar.transform.position = charObj.transform.position;
		newChar.transform.eulerAngles = charObj.transform.eulerAngles;
		// The world pose is copied before parenting, so the model starts exactly at the anchor's
		// position and rotation.
		newChar.transform.parent = charObj.transform;
		charObj.SendMessage("SetAniObj", newChar);

		// The model is flipped on x to match the batting side: scale 1 for right-handed and -1 for
		// left-handed, reversed for "Johnson".
		if (!ci.leftHitter)
		{
			if (ci.charName == "Johnson")
			{
				newChar.transform.localScale = new Vector3(
										-1,
										newChar.transform.localScale.y,
										newChar.transform.localScale.z
									);
			}
			else
			{
				newChar.transform.localScale = new Vector3(
												1,
												newChar.transform.localScale.y,
												newChar.transform.localScale.z
											);		
			}
		}
		else
		{
			if (ci.charName == "Johnson")
			{
				newChar.transform.localScale = new Vector3(
													1,
													newChar.transform.localScale.y,
													newChar.transform.localScale.z
												);
			}
			else
			{
				newChar.transform.localScale = new Vector3(
												-1,
												newChar.transform.localScale.y,
												newChar.transform.localScale.z
											);		
			}
		}

		// Saved so that RestoreHitterPos can put the model back to this pose later.
		hitterPos = newChar.transform.position;
		hitterAngle = newChar.transform.eulerAngles;

		specialCostumeEff = gi.GetSpecialCostumeType(gi.curChar);
		// A special costume type of 0 or more attaches the aura effect to the anchor at its
		// origin.
		if (specialCostumeEff >= 0)
		{
			GameObject effAura = (GameObject)Instantiate((GameObject)Resources.Load("effect/force_ch08", typeof(GameObject)));
			effAura.transform.parent = charObj.transform;
			effAura.transform.localPosition = Vector3.zero;
		}

		charObj.SendMessage("ResetMotion");
	}

	/// <summary>
	/// Each call makes a new pitcher GameObject at a fixed position and adds a new
	/// pitcher_controller. The loaded model is placed through pc.LoadPitcherObj.
	/// </summary>
	public virtual IEnumerator LoadPitcher()
	{
		pitcherObj = new GameObject("pitcher_" + gi.pitcherName);
		pitcherObj.transform.position = new Vector3(2.8f, 0, -1926);
		pitcherObj.transform.eulerAngles = new Vector3(0, 0, 0);
		pitcherObj.tag = "Pitcher";

		pc = (pitcher_controller)pitcherObj.AddComponent(typeof(pitcher_controller));

		pitcherObj.SendMessage("InitPlayerMode");

		// The existing pitcherInfo is kept only if its charName matches gi.pitcherName. Otherwise
		// it is released and replaced by a Clone of the origin info for that name.
		if (gi.pitcherInfo != null && gi.pitcherInfo.charName != gi.pitcherName)
		{
			gi.pitcherInfo.Release();
			gi.pitcherInfo = null;
		}
		if (gi.pitcherInfo == null)
			gi.pitcherInfo = gi.GetOriginCharInfo(gi.pitcherName).Clone();

		yield return pc.StartCoroutine_Auto(pc.LoadPitcherObj(gi.pitcherInfo));

		// 스페셜 옷 장착
		int oppSpecialCostumeEff = gi.GetSpecialCostumeType(gi.pitcherInfo);
		if (oppSpecialCostumeEff >= 0)
		{
			GameObject effAura = (GameObject)Instantiate((GameObject)Resources.Load("effect/force_ch08", typeof(GameObject)));
			effAura.transform.parent = pitcherObj.transform;
			effAura.transform.localPosition = Vector3.zero;
		}

		pitcherObj.SendMessage("ResetMotion");
	}

	public virtual void RestoreHitterPos()
	{
		gi.curChar.obj.transform.position = hitterPos;
		gi.curChar.obj.transform.eulerAngles = hitterAngle;
	}

	/// <summary>
	/// Resets the camera to a fixed FOV and pose and to full viewport width, keeping x, y and
	/// height, then clears the event camera.
	/// </summary>
	public virtual void RestoreCameraSettings()
	{
		camera.fov = 37;
		transform.position = new Vector3(0, 76.30737f, 392.0099f);
		transform.eulerAngles = new Vector3(355.9804f, 180, 0);
		camera.rect = new Rect(
								camera.rect.x,
								camera.rect.y,
								1,
								camera.rect.height
							);
		camera.enabled = true;
		scEventScene.ClearEventCamera();
	}
	
	/// <summary>
	/// Only "Openning" is handled; other names do nothing. The steps are: music, ready-go, a 0.5 s
	/// wait, HUD setup, another 0.5 s wait, an optional wait for the opponent, then play starts.
	/// </summary>
	public virtual IEnumerator OnSceneClose(string sceneName)
	{
		switch (sceneName)
		{
			case "Openning":
				bgm.PlayBGM("spec_ambient");

				scReadyGo.SendMessage("ReadyGo");

				if (gi.gameMode == game_info.GAMEMODE_VS_USER)
					netObj.SendMessage("SendVSLoadComplete");

				yield return new WaitForSeconds(0.5f);

				if (gi.IsVS())
				{
					scVSTop.ShowVSTop();
					if (scStory && scStory.GetCurScene() == "SCENE_02_04_02") //5막 4투에서 비네가 50%로 시작
					{
						// With a max HP of 1000, this starts the opponent with 500 damage; the
						// 0.66 case below gives 660.
						scVSTop.AddDamage(1, (int)(scVSTop.GetMaxHP(1) * 0.5f));
						scVSTop.ConfirmDamage(1);
					}
					else if (scStory && scStory.GetCurScene() == "SCENE_02_07_03") //6막 6투에서 비네가 66% 시작
					{
						scVSTop.AddDamage(1, (int)(scVSTop.GetMaxHP(1) * 0.66f));
						scVSTop.ConfirmDamage(1);
					}

					if (gi.isPIP) scPIP.ShowPIP();
					else
					{
						if (storyObj) scPIP.ShowPIP();
						scLIP.ShowLIP();
					}
					scNet.ClearCameraPIP();
				}
				else
				{
					scArcadeHud.SendMessage("ShowHUDSlideIn");
					if (!storyObj)
					{
						if (gi.IsArcadePhase())
						{
							scTrip.ShowGoalTip(gi.IsLangKr() ? "투수 레벨" : "Pitcher Lv", 5);
							scTrip.SetGoalIndicate(0, 1);
							scTrip.FlipIndicate(0);
						}
					}
				}

				yield return new WaitForSeconds(0.5f);

				if (gi.gameMode == game_info.GAMEMODE_VS_USER)
				{
					// isWaitOpponent is set true by ClearWaitOpponent and false by
					// OnRecvLoadedOpponent, so this loop holds the start until the opponent's load
					// message arrives.
					isShowWaitOpponent = true;
					while (isWaitOpponent) yield return null;
					isShowWaitOpponent = false;
				}

				isPlaying = true;
				state = STATE_WAIT;
				break;
		}
	}

	/// <summary>
	/// Shows the same HUD as the opening, without the delays, and returns to STATE_WAIT so Update
	/// throws the next pitch.
	/// </summary>
	public virtual void CompleteStoryMidstream()
	{
		if (gi.gameMode == game_info.GAMEMODE_VS_USER)
		{
			scVSTop.SendMessage("ShowVSTop");

			if (gi.isPIP) scPIP.ShowPIP();
			else
			{
				if (storyObj) scPIP.ShowPIP();
				scLIP.ShowLIP();
			}
		}
		else
		{
			scArcadeHud.SendMessage("ShowHUDSlideIn");
		}
		
		state = STATE_WAIT;
	}

	/// <summary>
	/// A coin flip (Random.Range(0, 2) gives 0 or 1) chooses between two sets of ranges. The second
	/// set lets y go as low as -1000. The vector is sent to ProcForcedHit.
	/// </summary>
	public virtual void AutoHit()
	{
		int x, y, z;

		if (Random.Range(0, 2) == 0)
		{
			x = Random.Range(-40000, 40000);
			y = Random.Range(10000, 30000);
			z = Random.Range(-10000, -20000);
		}
		else
		{
			x = Random.Range(-40000, 40000);
			y = Random.Range(-1000, 30000);
			z = Random.Range(-1000, -20000);
		}

		charObj.SendMessage("ProcForcedHit", new Vector3(x, y, z));
	}

	/// <summary>
	/// The order is hitter, pitcher, stage, then ResetGameState. Bundles are unloaded and nulled
	/// unless assets are kept, and always in VS-user mode.
	/// </summary>
	public virtual IEnumerator PreLoading()
	{
		gi.thisObj.SendMessage("ShowLoadingIcon");

		yield return StartCoroutine_Auto(LoadHitter());
		yield return StartCoroutine_Auto(LoadPitcher());
		yield return StartCoroutine_Auto(LoadStage());

		ResetGameState();

		if (!gi.IsKeepAsset() || gi.gameMode == game_info.GAMEMODE_VS_USER)
		{
			abm.UnloadAsset(gi.curChar.ab, false);
			abm.UnloadAsset(gi.pitcherInfo.ab, false);
			abm.UnloadAsset(gi.curStageAB, false);

			gi.curChar.ab = null;
			gi.pitcherInfo.ab = null;
			gi.curStageAB = null;
		}

		// 네트웍소켓 설정 후 초기화.
		if (gi.IsVS())
		{
			if (gi.isPIP)
			{
				yield return scPIP.StartCoroutine_Auto(scPIP.InitPIP(false));
			}
			else
			{
				// In non-PIP story play, both the PIP (with true) and the LIP view are
				// initialised.
				if (storyObj) 
					yield return scPIP.StartCoroutine_Auto(scPIP.InitPIP(true));

				yield return scLIP.StartCoroutine_Auto(scLIP.InitLIP());
			}

			scNet.ForcedSetCameraPIP();
		}

		gi.thisObj.SendMessage("HideLoadingIcon");
	}

	/// <summary>
	/// Story play runs OnSceneClose("Openning") directly, while other modes go through the scene
	/// manager. Online single and daily games outside story play record the current level in oldLv.
	/// </summary>
	public virtual void StartGame()
	{
		scArcadeHud.SendMessage("SetHUDInfo", gameState);

		charObj.SendMessage("ResetMotion");
		pitcherObj.SendMessage("ResetMotion");

		SendMessage("HideStrikeZone");
		state = STATE_OPENNING;

		// 스토리 전용 openning을 호출해준다.
		if (storyObj)
		{
			isDiamond = gi.isDiamond[gi.selectedEpisode];
			SendMessage("OnSceneClose", "Openning");
		}
		else
		{
			scSceneManager.SendMessage("Openning");
		}

		if (gi.gameMode == game_info.GAMEMODE_SINGLE ||
			gi.gameMode == game_info.GAMEMODE_DAILY
			)
			if (gi.isOnline && !storyObj) gi.oldLv = gi.curChar.lv;
	}
	
	/// <summary>
	/// Zero adds nothing. In VS modes, sp is applied as damage to side 1. In single and daily
	/// modes, it is added to both waiting scores, which CalcWaitScore drains.
	/// </summary>
	public virtual void AddScore(int sp)
	{
		if (sp == 0) return;

		switch (gi.gameMode)
		{
			case game_info.GAMEMODE_VS_USER:
			case game_info.GAMEMODE_VS_COM:
				if (scStory && gi.oppUser.name == "Luna")
				{
					// Example: 25000 becomes 15000, while 8000 becomes -2000 and is dropped.
					sp = sp - 10000; //5막 6투 아이돌에게 피해 10000감소
					if (sp < 0) return;
				}

				scVSTop.AddDamage(1, sp);
				scVSTop.ConfirmDamage(1);

				// The flip size is sp / 7500, so 15000 gives 2.0.
				if (gi.isPIP)
					scPIP.ShowDamageFlip((int.Parse(sp.ToString()) / 7500f));
				else
					scLIP.ShowDamageFlip((int.Parse(sp.ToString()) / 7500f));
				break;

			case game_info.GAMEMODE_SINGLE:
			case game_info.GAMEMODE_DAILY:
				gameState.SetWaitScore(gameState.GetWaitScore() + sp);
				verifyGameState.SetWaitScore(verifyGameState.GetWaitScore() + sp);

				break;
		}
	}

	public virtual void ClearWaitOpponent()
	{
		isWaitOpponent = true;
		isShowWaitOpponent = false;
	}

	public virtual void OnRecvLoadedOpponent()
	{
		isWaitOpponent = false;
	}

	/// <summary>
	/// Damage received from the other side goes to side 0. The bar flip is sp / 7500, so 7500 gives
	/// 1.0.
	/// </summary>
	public virtual void OnRecvDamage(uint sp)
	{
		if (gi.IsVS() && sp != 0)
		{
			scVSTop.AddDamage(0, (int)sp);
			scVSTop.ConfirmDamage(0);

			float damage = ((int)sp / 7500f);
			scVSTop.StartCoroutine_Auto(scVSTop.FlipVSTopLimit(damage));
		}
	}
	
	/// <summary>
	/// Moves part of the waiting score into the score each frame, faster the more is waiting. At
	/// deltaTime 0.0167, a wait of 2000 moves about 166 per frame and a wait of 50 moves 8, with a
	/// minimum of 1. When less remains than the step, all of it moves. verifyGameState gets the
	/// same step, but in the flush branch it moves its own waiting score.
	/// </summary>
	public virtual void CalcWaitScore()
	{
		tempInt = gameState.GetWaitScore();

		if (tempInt > 0)
		{
			if (tempInt > 1000)
				calcSp = (int)(Time.deltaTime * 10000);
			else if (tempInt > 500)
				calcSp = (int)(Time.deltaTime * 5000);
			else if (tempInt > 100)
				calcSp = (int)(Time.deltaTime * 1000);
			else
				calcSp = (int)(Time.deltaTime * 500);
			// 최소 깍을 점수가 없다면 - 1점자리까지 점수를 채굴한다.
			if (calcSp < 1) calcSp = 1;

			// 남은 점수가 연산 점수보다 작으면 즉, 남김없이 전체를 연산점수에 채굴해버린다.
			if (tempInt < calcSp)
			{
				gameState.SetScore(gameState.GetScore() + gameState.GetWaitScore());
				gameState.SetWaitScore(0);
				verifyGameState.SetScore(verifyGameState.GetScore() + verifyGameState.GetWaitScore());
				verifyGameState.SetWaitScore(0);
			}
			else
			{
				gameState.SetScore(gameState.GetScore() + calcSp);
				gameState.SetWaitScore(gameState.GetWaitScore() - calcSp);
				verifyGameState.SetScore(verifyGameState.GetScore() + calcSp);
				verifyGameState.SetWaitScore(verifyGameState.GetWaitScore() - calcSp);
			}
		}
		
		// topScore only grows, following the score.
		if (gameState.GetScore() > gameState.topScore) gameState.topScore = gameState.GetScore();
	}
	
	public virtual void Update()
	{
		// Nothing runs while not playing, while closing or while time is frozen.
		if (!isPlaying || isClosing || Time.timeScale == 0) return;

		CalcWaitScore();
	
		if (ballObj && !bhm.crashed)
		{
			// Distance from the origin divided by 32.8084, so 3280.84 units gives 100. distMsg is
			// rebuilt only when the whole-number value changes.
			calcFt = Vector3.Distance(new Vector3(0, 0, 0), ballObj.transform.position) / 32.8084f;
			if (lastDistance != (int)calcFt)
			{
				lastDistance = (int)calcFt;
				distMsg = calcFt + "ft";
			}

			// 이전 거리(ft)
			gameState.prevDist = calcFt;
			if (gameState.maxDist < calcFt) gameState.maxDist = calcFt;
		}

		
		switch (state)
		{
			case STATE_WAIT:
				// STATE_WAIT moves to STATE_THROW in the same frame, so a pitch or called motion
				// is sent once per entry into waiting.
				state = STATE_THROW;
				if (calledDir != DIR_NONE)
					SendMessage("ProcCalledMotion");
				else
					SendMessage("ThrowPitch");

				break;
			
			case STATE_THROW:
				break;
			case STATE_RESULT:
				break;
		}
		
		// The test keys work only in debug builds.
		if (Debug.isDebugBuild)
		{
			if (Input.GetKeyDown("1"))
				isForcedKey[0] = true;
			else if (Input.GetKeyDown("2"))
				isForcedKey[1] = true;
			else if (Input.GetKeyDown("3"))
				isForcedKey[2] = true;
			else if (Input.GetKeyDown("4"))
				isForcedKey[3] = true;
			else if (Input.GetKeyDown("5"))
				isForcedKey[4] = true;
			else if (Input.GetKeyDown("6"))
			{
				gameState.SetOuts(4);
				verifyGameState.SetOuts(4);
			}
			else if (Input.GetKeyDown("p"))
				gi.dlgResume.ShowDlgResumeYesNo("PAUSE", gi.GetText(gi.TXT_ASK_CONTINUE_PLAY));
			else if (Input.GetKeyDown(KeyCode.F6))	//디버그키
			{
				scVSTop.AddDamage(1, 20000);
				scVSTop.ConfirmDamage(1);
			}
		}

		// ESC키나 백버튼 처리.
		if ((gi.isInputAvail && Input.GetKeyDown(KeyCode.Escape)) || 
			(Input.GetMouseButtonDown(0) && rcBack.Contains(gi.GetMousePos())))
		{
			sfx.Play(play_sound.SFX_TOUCH);
			SendMessage("AskExit");
		}
	}

	/// <summary>
	/// VS-user games show a choice carrying the penalty text; other modes show the resume dialog.
	/// Here choice 1 means exit. Online VS-user games also tell the network to leave the room.
	/// </summary>
	public virtual IEnumerator AskExit()
	{
		if (gi.gameMode != game_info.GAMEMODE_VS_USER)
			gi.dlgResume.ShowDlgResumeYesNo("PAUSE", gi.GetText(gi.TXT_ASK_EXIT));
		else
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_BREAK_GAME_PENALTY));

		while (!gi.isInputAvail)
			yield return null;

		if (gi.dlgChoiceNum == 1)
		{
			isClosing = true;
			if (gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)
			{
				scNet.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
				scNet.StartCoroutine_Auto(scNet.SendExitMatchUpRoom());
			}

			StartCoroutine_Auto(OnExitUpperLevel());
		}
	}

	public virtual void SetHitSwingType (int t)
	{
		hitSwingType = t;
	}
	
	public virtual void SetHomerunSwingType (int t)
	{
		homerunSwingType = t;
	}

	public virtual int GetHomerunSwingType ()
	{
		return homerunSwingType;
	}	
	
	public virtual void SetAutoTargetHit (bool b)
	{
		isAutoTargetHit = b;
	}

	public virtual bool IsAutoTargetHit ()
	{
		return isAutoTargetHit;
	}
	
	public virtual int GetCalledDir()
	{
		return calledDir;
	}

	public virtual bool IsCyclingLeft()
	{
		return cyclingLeft;
	}

	public virtual bool IsCyclingCenter()
	{
		return cyclingCenter;
	}

	public virtual bool IsCyclingRight()
	{
		return cyclingRight;
	}
	
	/// <summary>
	/// Each swing variant sets the power and contact flags before OnSwing, with at most one of them
	/// true.
	/// </summary>
	public virtual void OnSwingPower()
	{
		charObj.SendMessage("SetSwingPower", true);
		charObj.SendMessage("SetSwingContact", false);
		OnSwing();
	}
	
	public virtual void OnSwingContact()
	{
		charObj.SendMessage("SetSwingContact", true);
		charObj.SendMessage("SetSwingPower", false);
		OnSwing();
	}
	
	public virtual void OnSwingNormal()
	{
		charObj.SendMessage("SetSwingContact", false);
		charObj.SendMessage("SetSwingPower", false);
		OnSwing();
	}
	
	/// <summary>
	/// Runs only when there is no web input component.
	/// </summary>
	public virtual void ClearSwingButton()
	{
		if (!scWebInput)
			scHitButton.ClearSwingButton();
	}
}
