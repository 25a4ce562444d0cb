/*
 * Turns the outcome of a swing into score, counters, effects and sounds, then either returns play
 * to the waiting state or ends the game. ProcessHitResult is a coroutine that takes one of
 * "homerun", "hit", "foul" or "strike". It updates gameState and, for combo, called-combo, crash
 * and out counters, verifyGameState in step. In user-versus-user play it fills a VSHitResultInfo
 * and sends it over the network. In single and daily modes it ends the run once outs reach five.
 * VSGameOver raises this object and widens its camera, records the winning slot, then hands off to
 * the story check or a fade that targets OnVSGameOver.
 */
using UnityEngine;
using System.Collections;

public partial class game_controller : MonoBehaviour {

	private IEnumerator ProcessHitResult(string result_check) { 
		// Outside story mode, a failed local or network stat check shows the cheat notice, waits
		// until input is available again, then quits the application.
		if (!this.storyObj && (VerifyCheater() || scNet.VerifyCheatParam()))
		{
			if (gi.isOnline) scNet.LogToServer("캐릭터 능력치 치트 유저.");
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_NOTIFY_CHEAT));
			while(!gi.isInputAvail) yield return null;
         	Application.Quit(); 
		}

		// In versus modes a STATE_NONE state means the match has already ended, so a late result
		// is dropped before it can touch the score.
		if (gi.IsVS() && state == STATE_NONE)
			yield break;
		
		VSHitResultInfo vsHitInfos = null;
		// The info object exists only for user-versus-user games that are not closing. Every later
		// "vsHitInfos != null" test therefore means "report this to the opponent".
		if (gi.gameMode == game_info.GAMEMODE_VS_USER && !isClosing) {
			vsHitInfos = new VSHitResultInfo();
			vsHitInfos.specialBallIdx = -1;
			vsHitInfos.totalScore = 0;
		}
		
		GameObject stadium = GameObject.FindWithTag("Stadium");
		stadium.SendMessage("FadeMaterialOrigin");
		
		// Story scenes can change scoring: simpleResult makes every branch score just the raw
		// distance. calledAccept records whether a called shot succeeded, for the scene check
		// further down.
		bool calledAccept = false;
		bool simpleResult = false;
		if (this.storyObj)
		{
			if (scStory.GetCurScene() == "SCENE_01_05_06")
				calledAccept = false;
			if (scStory.GetCurScene() == "SCENE_02_05_02")
				simpleResult = true;
			
			this.isAutoTarget = this.isAutoTargetHit;
		}
		
		switch (result_check)
		{
		// 홈런
		case "homerun":
			// The simple homerun adds prevDist as score, with no bonuses and no combo tracking,
			// and always passes weight 2 to the result text.
			if (simpleResult)
			{
				gameState.homeruns++;
				
				AddScore((int)gameState.prevDist);
				sfx.Play(play_sound.SFX_HOMERUN_02);
			
				if (this.isBoomHomerun)
					gameObject.SendMessage("ShowCrashEffect");
				else if (this.isOutsideHomerun)
					gameObject.SendMessage("ShowOutHomerunEffect");
				else gameObject.SendMessage("ShowHomerunEffect");
				scResultText.SendMessage("ShowResultHomerunText", 2);
				scArcadeHud.SendMessage("PoppingHomerun");
				
				SetHomerunSwingType(hitSwingType);
				lastHitResult = HR_HOMERUN;
				angryCount = 0;
			}
			else {
				int comboBonus = 0;
				int crashBonus = 0;
				int calledBonus = 0;
				int cyclingBonus = 0;
				int specialBallBonus = 0;
				int magicBallBonus = 0;
				int homerunWeight = 0;
				
				// Distance bonus is twelve points per unit of prevDist. For example, 400 gives
				// 4800.
				float distBonus = gameState.prevDist * 12.0f;
				
				gameState.SetCombo((ushort)(gameState.GetCombo() + 1));
				verifyGameState.SetCombo((ushort)(verifyGameState.GetCombo() + 1));
				
				// The combo bonus applies only when the previous result was also a homerun. The
				// combo is incremented first, so a second homerun in a row gives 2 × 1000 = 2000.
				if (lastHitResult == HR_HOMERUN)
				{
					gameState.maxCombo = (gameState.GetCombo() <= gameState.maxCombo) ? gameState.maxCombo : gameState.GetCombo();
					comboBonus = System.Convert.ToInt32(gameState.GetCombo() * 1000);
					scRewardText.ShowBonusCombo(comboBonus, (int)gameState.GetCombo());
					homerunWeight++;
				}
				
				if (this.isBoomHomerun)
				{
					// The crash bonus is 6% of the crash power above 200000, with a floor of 3000.
					// For example, 300000 gives 6000, while 210000 gives 600 and is raised to
					// 3000.
					crashBonus = (int)Mathf.Max(3000.0f, (Mathf.Abs(crashPower) - 200000) * 0.06f);
					gameState.SetCrash((ushort)(gameState.GetCrash() + 1));
					verifyGameState.SetCrash((ushort)(verifyGameState.GetCrash() + 1));
					
					scRewardText.ShowBonusBoom((int)crashBonus);
					homerunWeight++;
					
					if (vsHitInfos != null)
						vsHitInfos.crashed = true;
				}

				if (this.isOutsideHomerun)
				{
					// Two particular characters get +2000 distance bonus on an outside homerun. On
					// stage_c, a selected stadium entry of 203 adds 10000 more; the index is
					// bounds-checked first.
					if (gi.curChar.charName == "Willis") distBonus += 2000;
					if (gi.curChar.charName == "Yang") distBonus += 2000;
					if (gi.defaultStageName == "stage_c") {
						if (gi.curChar.selectedStadium >= 0 && gi.curChar.stadium.length > gi.curChar.selectedStadium) {
							if (System.Convert.ToInt32(gi.curChar.stadium[gi.curChar.selectedStadium]) == 203) {
								distBonus += 10000;
							}
						}
					}
					
					
					gameState.outsideCount++;
				}
	
				// A called shot pays only when the homerun lands in the called direction.
				// Otherwise the called event is cleared and the continued-called streak is broken.
				if (this.calledDir != DIR_NONE) {
					if (this.calledDir == this.homerunDir) {
						calledBonus = 3000;

						if (gi.defaultStageName == "stage_b") {
							if (gi.curChar.selectedStadium >= 0 && gi.curChar.stadium.length > gi.curChar.selectedStadium) {
								if (System.Convert.ToInt32(gi.curChar.stadium[gi.curChar.selectedStadium]) == 205) {
									calledBonus += 5000;
								}
							}
						}
						
						if (specialCostumeEff == game_info.SPECIAL_COSTUME_CYCLING_CALLED_5000)
							calledBonus += 5000;
					
						gameState.SetCalledCombo((ushort)(gameState.GetCalledCombo() + 1));
						verifyGameState.SetCalledCombo((ushort)(verifyGameState.GetCalledCombo() + 1));
					
						// The called combo is incremented before this line, so the second success
						// in a row adds 5000 × 2 on top of the base 3000, giving 13000 without
						// stage or costume extras.
						calledBonus += 5000 * gameState.GetCalledCombo();
						gameState.calledCount++;
					
						scRewardText.ShowBonusCalled(calledBonus);
						GoCalledEvent();
						
						homerunWeight++;
					
						if (vsHitInfos != null)
							vsHitInfos.called = true;
					
						// calledContinuedCnt counts successive successful calls, and
						// gameState.calledContinued keeps the highest streak reached.
						if (this.isCalledContinued) {
							this.calledContinuedCnt++;
							if (gameState.calledContinued < this.calledContinuedCnt) {
								gameState.calledContinued = (ushort)this.calledContinuedCnt;
							}
						}
						
						this.isCalledContinued = true;
						calledAccept = true;
					}
					else {
						ClearCalledEvent();
						this.isCalledContinued = false;
					}
				}

				// A cycling bonus needs the left, center and right flags all set. FlipCyclingAll
				// is then called on the cycling controller.
				if (cyclingLeft && cyclingCenter && cyclingRight) {
					cyclingBonus = 5000;
					if (gi.defaultStageName == "stage_e") {
						if (gi.curChar.selectedStadium >= 0 && gi.curChar.stadium.length > gi.curChar.selectedStadium) {
							if (System.Convert.ToInt32(gi.curChar.stadium[gi.curChar.selectedStadium]) == 206) {
								cyclingBonus += 3000;
							}
						}
					}
					
					if (specialCostumeEff == game_info.SPECIAL_COSTUME_CYCLING_5000 || specialCostumeEff == game_info.SPECIAL_COSTUME_CYCLING_CALLED_5000)
						cyclingBonus += 5000;
					
					gameState.cyclingCount++;
					scRewardText.ShowBonusCycling(cyclingBonus);
					scCyclingController.FlipCyclingAll();
					GoCalledEvent();
					
					homerunWeight++;
				}

				if (curSpeicalBallIdx != gui_specialball_text.SPECIAL_NONE)
				{
					int specialBallIdx = curSpeicalBallIdx;
					
                	// Multiplier balls add whole multiples of the base sum: X2 adds the sum once,
                	// so the total is doubled; X3 adds twice the sum, so the total is tripled. For
                	// example, a base of 10000 with X3 adds 20000.
                	if (specialBallIdx == gui_specialball_text.SPECIAL_PLUS500)
						specialBallBonus = 500;
                	else if (specialBallIdx == gui_specialball_text.SPECIAL_PLUS1000)
						specialBallBonus = 1000;
                	else if (specialBallIdx == gui_specialball_text.SPECIAL_X2)
						specialBallBonus = (int)(distBonus + crashBonus + calledBonus + comboBonus + cyclingBonus);
                	else if (specialBallIdx == gui_specialball_text.SPECIAL_X3)
						specialBallBonus = (int)((distBonus + crashBonus + calledBonus + comboBonus + cyclingBonus) * 2);
                	else if (specialBallIdx == gui_specialball_text.SPECIAL_X4)
						specialBallBonus = (int)((distBonus + crashBonus + calledBonus + comboBonus + cyclingBonus) * 3);
					
					if (specialBallBonus > 0) {
						scRewardText.ShowBonusSpecialBall(specialBallBonus);
						homerunWeight++;
					}
					
					if (vsHitInfos != null)
						vsHitInfos.specialBallIdx = curSpeicalBallIdx;

				}

				if (isMagicBall) {
					// The magic ball adds the same base sum again, and it stacks with any
					// special-ball bonus.
					magicBallBonus = (int)(distBonus + crashBonus + calledBonus + comboBonus + cyclingBonus);
					scRewardText.ShowBonusMagicBall(magicBallBonus);
					homerunWeight++;
					
					if (vsHitInfos != null)
						vsHitInfos.magicBall = true;
					
				}
				
				gameState.homeruns++;
				float prevScore = (comboBonus + crashBonus + calledBonus + cyclingBonus) + specialBallBonus + magicBallBonus + distBonus;

				// In this story scene, a homerun without an accepted called shot scores nothing
				// and its reward texts are cleared.
				if (this.scStory && this.scStory.GetCurScene() == "SCENE_03_03_03" && !calledAccept)
				{
					prevScore = 0;
					scRewardText.ClearAll();
				}
				
				AddScore((int)prevScore);
				
				if (vsHitInfos != null)
				{
					vsHitInfos.result = 2;
					// For the opponent, result 2 marks a homerun, 1 a hit, 0 a foul and 3 a
					// strike. The reported total is the full homerun score.
					vsHitInfos.totalScore = (uint)prevScore;
					vsHitInfos.outside = this.isOutsideHomerun;
				}
				
				// The increments made above are replaced here: the weight that picks the sound and
				// the result text comes from HomerunWeightByScore on the final score.
				homerunWeight = HomerunWeightByScore((int)prevScore);
				
				switch (homerunWeight)
				{
					case 0:
						// Random.Range with int bounds excludes the upper bound, so this picks 0
						// or 1, an even choice between two clips.
						if (int.Parse(Random.Range(0, 2).ToString()) == 0)
							sfx.Play(play_sound.SFX_HOMERUN_01);
						else sfx.Play(play_sound.SFX_HOMERUN_02);
						break;
					case 1:
						if (int.Parse(Random.Range(0, 2).ToString()) == 0)
							sfx.Play(play_sound.SFX_HOMERUN_03);
						else sfx.Play(play_sound.SFX_HOMERUN_04);
						break;
					case 2:
						if (int.Parse(Random.Range(0, 2).ToString()) == 0)
							sfx.Play(play_sound.SFX_HOMERUN_03);
						else sfx.Play(play_sound.SFX_HOMERUN_04);
						break;
					case 3:
						if (int.Parse(Random.Range(0, 2).ToString()) == 0)
							sfx.Play(play_sound.SFX_HOMERUN_05);
						else sfx.Play(play_sound.SFX_HOMERUN_06);
						break;
				}

				if (this.isBoomHomerun)
					gameObject.SendMessage("ShowCrashEffect");
				else if (this.isOutsideHomerun)
					gameObject.SendMessage("ShowOutHomerunEffect");
				else gameObject.SendMessage("ShowHomerunEffect");
				scResultText.SendMessage("ShowResultHomerunText", homerunWeight);
				scArcadeHud.SendMessage("PoppingHomerun");
				gi.curStage.SendMessage("Crowdedness", 3);

				SetHomerunSwingType(hitSwingType);
				
				if (IsAutoTargetHit())
					countAutoTargetHomerun++;
				
				lastHitResult = HR_HOMERUN;
				// A homerun or hit resets angryCount, while fouls and strikes raise it. Three
				// misses in a row trigger the angry motion after the pause.
				angryCount = 0;
			}
			break;
		// 히트
		case "hit":
			
			if (simpleResult) {
				gameState.hits++;
				
				AddScore((int)gameState.prevDist);
				gameObject.SendMessage("ShowHitEffect");
				scResultText.SendMessage("ShowResultText", 1);

				lastHitResult = HR_HIT;
				angryCount = 0;
				
				sfx.Play(play_sound.SFX_SPEC_WOO_02);
			}
			else {
				gameState.hits++;
				
				// A non-homerun result breaks both the homerun combo and the called combo, in
				// gameState and verifyGameState alike.
				gameState.SetCombo(0);
				gameState.SetCalledCombo(0);
				
				verifyGameState.SetCombo(0);
				verifyGameState.SetCalledCombo(0);
				
				ClearCalledEvent();
				calledDir = DIR_NONE;
				
				// Hit score is five points per unit of prevDist, plus 1000 for one character and
				// 3000 for either hit costume. All of it is skipped in the scene that demands a
				// called shot.
				if (!this.scStory || this.scStory.GetCurScene() != "SCENE_03_03_03")
				{
					AddScore((int)(gameState.prevDist * 5.0f));
					if (gi.curChar.charName == "Sunny") AddScore(1000);
					if (specialCostumeEff == game_info.SPECIAL_COSTUME_HIT_3000 || specialCostumeEff == game_info.SPECIAL_COSTUME_HIT_FOUL_3000)
						AddScore(3000);
				}
				
				gameObject.SendMessage("ShowHitEffect");
				scResultText.SendMessage("ShowResultText", 1);
				gi.curStage.SendMessage("Crowdedness", 2);

				lastHitResult = HR_HIT;
				angryCount = 0;
				
				sfx.Play(play_sound.SFX_SPEC_WOO_02);
				
				if (vsHitInfos != null) {
					vsHitInfos.result = 1;
					// Only the distance part of the hit score is reported to the opponent, not the
					// character or costume extras.
					vsHitInfos.totalScore = (uint)(gameState.prevDist * 5.0f);
				}
			}
			break;
		// 파울
		case "foul":
			
			if (simpleResult) {
				gameState.fouls++;
				gameState.SetOuts((ushort)(gameState.GetOuts() + 1));
				verifyGameState.SetOuts((ushort)(verifyGameState.GetOuts() + 1));
				
				AddScore((int)gameState.prevDist);
				gameObject.SendMessage("ShowFoulEffect");
				scResultText.SendMessage("ShowResultText", 2);

				lastHitResult = HR_FOUL;
				angryCount++;
				
				sfx.Play(play_sound.SFX_SPEC_WOO_01);
			}
			else {
				// The foul costume bonus is granted before the combos are reset, and it applies
				// even though a foul counts as an out.
				if (specialCostumeEff == game_info.SPECIAL_COSTUME_HIT_FOUL_3000)
					AddScore(3000);
				
				gameState.SetCombo(0);
				gameState.SetCalledCombo(0);
				
				verifyGameState.SetCombo(0);
				verifyGameState.SetCalledCombo(0);
				
				ClearCalledEvent();
				
				gameState.fouls++;
				gameState.SetOuts((ushort)(gameState.GetOuts() + 1));
				verifyGameState.SetOuts((ushort)(verifyGameState.GetOuts() + 1));

				gameObject.SendMessage("ShowFoulEffect");
				scResultText.SendMessage("ShowResultText", 2);
				
				lastHitResult = HR_FOUL;
				angryCount++;
				
				sfx.Play(play_sound.SFX_SPEC_WOO_01);
				
				if (vsHitInfos != null)
					vsHitInfos.result = 0;
			}
			break;
		// 스트라이크
		case "strike":
			gameState.SetCombo(0);
			gameState.SetCalledCombo(0);
			
			verifyGameState.SetCombo(0);
			verifyGameState.SetCalledCombo(0);
			
			ClearCalledEvent();
			
			scResultText.SendMessage("ShowResultText", 3);
			gameState.SetOuts((ushort)(gameState.GetOuts() + 1));
			verifyGameState.SetOuts((ushort)(verifyGameState.GetOuts() + 1));

			lastHitResult = HR_STRIKE;
			angryCount++;
			
			sfx.Play(play_sound.SFX_SPEC_WOO_01);
			
			// Strikes alone send CountSkillButton, and unlike fouls they add no score.
			gameObject.SendMessage("CountSkillButton");
			
			if (vsHitInfos != null)
				vsHitInfos.result = 3;

			break;
		}
		
		if (vsHitInfos != null)
		{
			vsHitInfos.distance = scBallFT.ft;
			vsHitInfos.combo = gameState.GetCombo();
			
			vsHitInfos.cycleLeft  = cyclingLeft;
			vsHitInfos.cycleCenter = cyclingCenter;
			vsHitInfos.cycleRight = cyclingRight;
				
			// In user-versus-user play the filled result goes to the network object. The AI
			// magic-ball attack below is used only when no opponent report is made.
			netObj.SendMessage("SendVSHitResult", vsHitInfos);
		}
		else
		{
			// Every third consecutive homerun, with combo at 3, 6 and so on, makes the AI
			// picture-in-picture opponent prepare a magic ball attack.
			if (gi.IsVS() && gi.pipAI && gameState.GetCombo() != 0 && gameState.GetCombo() % 3 == 0) {
				scPIP.gameObject.SendMessage("SetMagicBallAttackAI");
			}
		}
		
		int gameMode = gi.gameMode;
		if (gameMode == game_info.GAMEMODE_SINGLE || gameMode == game_info.GAMEMODE_DAILY)
		{
			// Five outs end a single or daily run outside story mode. The state is set to
			// STATE_NONE first so the versus guard and the later reset step see the game as
			// finished.
			if (!this.storyObj && gameState.GetOuts() >= 5)
			{
				state = STATE_NONE;
				scArcadeHud.SendMessage("ShowHUDSlideOut");
				gameObject.SendMessage("HideStrikeZone");
				 
				if (scTrip)
					scTrip.HideGoalTip();
				
				if (gi.isOnline)
				{
					// The remaining count of each skill is the character's base plus the user's
					// extra minus the uses so far. It is stored only when positive.
					int remainSkAuto = gi.curChar.GetSkPredict() + gi.curUser.plusSkPre - GetAutoCount();
					int remainSkPow = gi.curChar.GetSkPower() + gi.curUser.plusSkPow - GetPowerCount();
					int remainSkCon = gi.curChar.GetSkContact() + gi.curUser.plusSkCon - GetContactCount();
					
					if (remainSkPow > 0) gameState.usedSkPow = (uint)remainSkPow;
					if (remainSkCon > 0) gameState.usedSkCon = (uint)remainSkCon;
					if (remainSkAuto > 0) gameState.usedSkAuto = (uint)remainSkAuto;
				}
				
				yield return new WaitForSeconds(0.5f);
				
				scSceneManager.SendMessage("EndingDraw");
				scResult.SendMessage("ShowResult", gameState);

				yield break;
			}
		}
		else if (gameMode != game_info.GAMEMODE_VS_USER && gameMode != game_info.GAMEMODE_VS_COM)
		{
			yield break;
		}
		
		state = STATE_RESULT;
		
		// The one-second pause lets effects play. The state is checked again afterwards because
		// the game may have ended during the wait.
		yield return new WaitForSeconds(1.0f);

		if (charObj && state != STATE_NONE && isPlaying) {
			if (angryCount >= 3) {
				charObj.SendMessage("PlayAngryMotion");
				angryCount = 0;
			}
			else { 
				charObj.SendMessage("ResetMotion");
			}

			pitcherObj.SendMessage("ResetMotion");
			gi.curStage.SendMessage("Crowdedness", 0);
			state = STATE_WAIT	;
			if (this.storyObj)
				VerifyResultForStory(result_check, calledAccept);
			
			// The per-pitch flags read by the homerun branch are reset only on this path, so the
			// next pitch starts clean.
			isBoomHomerun = false;
			isOutsideHomerun = false;
			curSpeicalBallIdx = gui_specialball_text.SPECIAL_NONE;

			SetHitSwingType(SWING_UNKNOWN);
			SetHomerunSwingType(SWING_UNKNOWN);

			SetAutoTargetHit(false);
		}
	}
	private IEnumerator FadeOutToUpperLevel() { 
		// Starts the fade, gives it half a second, then completes as though the fade had finished,
		// with the "UpperLevel" target.
		gameObject.SendMessage("StartFadeOut", string.Empty);
		yield return new WaitForSeconds(0.5f);
        OnFadeOutComplete("UpperLevel"); 
	}
	private IEnumerator VSGameOver(int	winIdx) { 
		isPlaying = false;
        state = STATE_NONE;
		
		// Both HP values are read before the top bar is flipped and hidden, for the story check at
		// the end.
		int lhp = scVSTop.GetCurHP(0);
		int rhp = scVSTop.GetCurHP(1);
		
		
		scEventScene.SendMessage("EndEvent", ballObj);
		scVSTop.SendMessage("FlipVSTop");
		gameObject.SendMessage("HideStrikeZone");
		
		if (gi.isPIP)
			scPIP.HidePIP();
		else {
			if (storyObj)
				scPIP.HidePIP();
			scLIP.HideLIP();
		}
		
		// This object rises 130 units per second and the camera's field of view widens 8 degrees
		// per second until y reaches 360. Starting at y 100, that takes two seconds and adds 16
		// degrees.
		while (transform.position.y < 360.0f)
		{
			float ty;
			Vector3 tpos;
			
			ty = transform.position.y + Time.deltaTime * 130.0f;
			tpos = transform.position;
			tpos.y = ty;
			transform.position = tpos;
			camera.fov = camera.fov + Time.deltaTime * 8.0f;
			
			yield return null;
		}
		
		scVSTop.SendMessage("HideVSTop");
		// The winner slot is stored on the shared game info before either handoff, so the story
		// check and OnVSGameOver can both read it.
		gi.vsWinSlot = winIdx;
		if (this.storyObj)
			VerifyVSGameOverForStory(lhp, rhp);
		
		else
			gameObject.SendMessage("StartFadeOut", "OnVSGameOver");
	}
}
