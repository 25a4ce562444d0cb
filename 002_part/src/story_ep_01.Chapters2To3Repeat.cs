/*
 * Runs episode one's chapter 2 and 3 story scenes as coroutines that alternate dialogue with
 * gameplay rounds. SCENE_01_02_01 prepares a single-mode match and loads the "single" level if it
 * is not already active, then plays the intro and starts play. The other coroutines take a
 * winLevel and react to a finished round: 0 offers a retry, and 1 to 4 either set the next goal or
 * record progress and rewards. Each step updates scTel's current and end scene names before
 * handing control to the camera object through SendMessage.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_01 : MonoBehaviour
{
	IEnumerator SCENE_01_02_01()
	{
		// Outside the "single" level, the match state is built, the level is loaded and the
		// coroutine stops; the dialogue below runs only once the active level is "single".
		if(Application.loadedLevelName != "single")
		{
			// Begin and end scene names are set here because this run ends right after the load
			// request.
			scTel.SetBeginScene("SCENE_01_02_01");
			scTel.SetEndScene("SCENE_01_02_02");
			
			gi.curChar = gi.originChars[story_teller.Anderson].Clone();
			gi.pitcherInfo = gi.originChars[story_teller.VICTOR].Clone();
			gi.pitcherName = gi.pitcherInfo.charName;
			
			// The player gets exactly one slot, holding a Clone() of curChar, and that slot is
			// selected.
			gi.slots = new CharInfo[1];
			gi.slots[0] = gi.curChar.Clone();
			gi.selectedSlot = 0;
			
			gi.defaultStageName = "stage_z";
			
			// The pitcher is limited to one pitching entry at lv 0, set up by name, and magicBalls
			// is nulled.
			gi.pitcherInfo.pitchings = new Pitching[1];
			gi.pitcherInfo.pitchings[0] = new Pitching();
			gi.pitcherInfo.pitchings[0].lv = 0;
			gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");
			
			gi.pitcherInfo.magicBalls = null;
			
			gi.gameMode = game_info.GAMEMODE_SINGLE;
			
			Application.LoadLevel("single");
			// The flag is set just before the coroutine ends, so only a later run reads it, in the
			// check after the dialogue.
			isScene02NewLoading = true;
			yield break;
		}
		else
		{
			// In the "single" level, the asset bundle must finish loading before any character or
			// talk call below.
			yield return scTel.StartCoroutine(scTel.LoadRes("story_1_2.ab"));
		}
		
		// Each exchange below follows one pattern: start a character move without waiting, pause
		// 0.3 s so it can play, show the line, wait for a touch or a timeout, then clear the text.
		scTel.SetSecondScale(1.0f);
		scTel.ShowStory();
		
		scTel.StartCoroutine(scTel.SlideInCharLeft(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkRight2(gi.IsLangKr() ? "하하! 어때? 천재의 실력이!" : (gi.IsLangEn() ? "Ha ha! Did you see that? That's the skill of a prodigy!" : "ハハハ！見たか？天才の実力を！"));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkLeft4(gi.IsLangKr() ? "(홈런 몇 개로 천재라고 하기는 좀...)" : (gi.IsLangEn() ? "(It was just a few homeruns…)" : "(ホームラン何本で天才って・・・）"));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.VICTOR));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkLeft4("...");
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkRight2(gi.IsLangKr() ? "자. 이제 계약서나 쓰러 가자고." : (gi.IsLangEn() ? "Now, let's go and sign the contract." : "じゃ、契約書にサインしに行こう！"));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.VICTOR));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkLeft4(gi.IsLangKr() ? "자. 이제 다음 테스트로 넘어간다." : (gi.IsLangEn() ? "Now, let's get on with the next stage of the tryout." : "じゃあ、次のテストだ"));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkRight2(gi.IsLangKr() ? "계약금은 얼마로 하는게 좋을까?" : (gi.IsLangEn() ? "How much should I ask for the down payment?" : "契約金はいくらにしようかしら～"));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.VICTOR));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkLeft4(gi.IsLangKr() ? "다음은 콤보와 크래시 존에 대한 테스트다." : (gi.IsLangEn() ? "Now, it's time to test your combo and crash zone skills." : "次はコンボとクラッシュゾーンのテストだ。"));
		// The last two lines of the exchange time out after 5 s instead of 10.
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(5.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		
		scTel.TalkLeft4(gi.IsLangKr() ? "자.. 잠깐 너희들 서로 듣기는 하는거야?" : (gi.IsLangEn() ? "Um, are you guys listening to each other?" : "ま・・・待って！ あなた達お互いの話聞いてるの？"));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(5.0f));
		
		scTel.ClearTalk();
		
		scTel.StartCoroutine(scTel.FadeOutChar());
		
		yield return new WaitForSeconds(0.3f);
		
		scTel.HideStory();
		
		// The HUD slide-out and the tip dialog run after the story layer is hidden and before the
		// goal tip is shown.
		Camera.main.SendMessage("ShowHUDSlideOut");
		
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_02_01"));
		
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "3연속 홈런 콤보" : (gi.IsLangEn() ? "3 homerun combo" : "3連続ホームランコンボ"), 9);
		
		// The end scene is set again here because the earlier SetEndScene call happens only in the
		// loading branch.
		scTel.SetCurScene("SCENE_01_02_01");
		scTel.SetEndScene("SCENE_01_02_02");
		
		// When isScene02NewLoading was set by the loading branch, the game is started with
		// StartGame; otherwise the round is replayed with GoRematch.
		if(isScene02NewLoading)
			Camera.main.SendMessage("StartGame");
		else
			Camera.main.SendMessage("GoRematch");
	}
	
	/// <summary>
	/// winLevel 0 means the combo goal failed, and 1 to 4 mean it passed; any other value skips
	/// both branches and only hides the story.
	/// </summary>
	IEnumerator SCENE_01_02_02(int winLevel)
	{
		scTel.ShowStory();
		
		scTel.GetTrip().HideGoalTip();
		
		if(winLevel == 0)
		{
			scTel.StartCoroutine(scTel.FadeInChar(story_teller.SUNNY));
			yield return new WaitForSeconds(0.3f);
			
			scTel.TalkLeft6(gi.IsLangKr() ? "집중력이 흐트러지면 높은 콤보점수를 얻을 수 없어! 더 분발하길 바래." : (gi.IsLangEn() ? "You need to concentrate to score high combo points! I hope you can do better than that." : "集中力が乱れると、高いコンボ点数をゲットできないぞ！ もっと頑張れ！"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();	
			
			// The choice dialog is opened by message, and the loop yields one frame at a time
			// until gi.isInputAvail turns true, so dlgChoiceNum is read only after input is
			// allowed.
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			
			// Choice 1 shows the same goal again and replays; any other choice fades out to
			// "Story".
			if(gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "3연속 홈런 콤보" : (gi.IsLangEn() ? "3 homerun combo" : "3連続ホームランコンボ"), 9);
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut", "Story");
		}
		else if(winLevel == 1 || winLevel == 2 || winLevel == 3 || winLevel == 4)
		{
			Camera.main.SendMessage("ShowHUDSlideOut");
			
			scTel.StartCoroutine(scTel.FadeInCharRight(story_teller.SUNNY));
			yield return new WaitForSeconds(0.3f);
			
			scTel.TalkLeft2(gi.IsLangKr() ? "기대 이상인걸? 콤보만 잘 이용해도 상위랭커가 될 수 있어." : (gi.IsLangEn() ? "Better than I expected. You can become a high ranker by using combos effectively." : "思った以上にやるじやないか！ コンボだけ上手く使っても上位ランカーになれるさ。"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.TalkLeft2(gi.IsLangKr() ? "이번엔 크래쉬 홈런을 한 번 이상 쳐야해. 운도 따라야 하는 어려운 시험이야." : (gi.IsLangEn() ? "This time, you need to hit a crash homerun at least once. This is a difficult exam that will test your luck." : "今回はクラッシュホームランを1本以上打つのよ。 運がないと難しいテストなの。"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.TalkLeft2(gi.IsLangKr() ? "힌트를 주자면 공의 약간 아래 부분을 치면 공을 위로 띄울 수 있어." : (gi.IsLangEn() ? "Well, here's a tip. You need to hit the bottom of the ball to make it go up high." : "ヒントを出してあげる。 ボールの少し下の部分を打つと、ボールが上に上がるよ。"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();
			
			scTel.StartCoroutine(scTel.FadeOutChar());
			
			yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_02_02"));
			
			scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "크래쉬 홈런 1개 이상" : (gi.IsLangEn() ? "More than 1 crash homerun" : "クラッシュホームラン1本以上"), 9);
			
			// Moving the current and end scene names forward makes the next rematch count toward
			// the crash homerun goal instead of the combo goal.
			scTel.SetCurScene("SCENE_01_02_02");
			scTel.SetEndScene("SCENE_01_02_03");
			
			Camera.main.SendMessage("GoRematch");
		}
		
		scTel.HideStory();
	}
    
	IEnumerator SCENE_01_02_03(int winLevel)
	{
		scTel.ShowStory();
		
		scTel.GetTrip().HideGoalTip();
		
		if(winLevel == 0)
		{
			scTel.StartCoroutine(scTel.FadeInChar(story_teller.SUNNY));
			yield return new WaitForSeconds(0.3f);
			
			scTel.TalkLeft6(gi.IsLangKr() ? "설마 이 정도 실력이 다는 아니겠지?" : (gi.IsLangEn() ? "Is this the best you can do?" : "まさか、これがお前の実力ではないよな？"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();	
			
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			
			if(gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "크래쉬 홈런 1개 이상" : (gi.IsLangEn() ? "More than 1 crash homerun" : "クラッシュホームラン1本以上"), 9);
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut", "Story");
		}
		else if(winLevel == 1 || winLevel == 2 || winLevel == 3 || winLevel == 4)
		{  
			scTel.StartCoroutine(scTel.FadeInCharRight(story_teller.SUNNY));
			yield return new WaitForSeconds(0.3f);
			
			scTel.TalkLeft5(gi.IsLangKr() ? "와아! 이정도면 바로 시합에 나가도 되겠는데! 훈련도 필요 없겠는걸?" : (gi.IsLangEn() ? "Wow! I think you're ready to compete! You probably don't even need to train." : "わあ！これくらいならすぐ試合に出ても大丈夫ね！訓練も必要なさそうだし。"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();
			
			scTel.StartCoroutine(scTel.FadeOutChar());
			
			// update cursor to next level
			if( gi.storyClearFlags[0] < 2) gi.storyClearFlags[0] = 2;
			
			var arc_reward = "";
			// Rewards are granted only when the new winLevel beats the stored one. For example,
			// stored 2 and winLevel 3 grant the three rewards and store 3, while winLevel 2 adds
			// the "already" text instead.
			if( gi.GetStoryArchive(0, 1) < winLevel )
			{
				arc_reward += RewardChapterClear(1, winLevel);
				arc_reward += RewardEpisodeClear(1, winLevel);
				arc_reward += RewardAllGold(1, winLevel);
				
				// When offline, a notice is appended to the reward text.
				if(!gi.isOnline) arc_reward += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				
				// update the story archive
				gi.SetStoryArchive(0, 1, winLevel);
			}
			else arc_reward += gi.GetText(gi.TXT_REWARD_ALREADY);
			
			// update user's information
			gi.SaveStoryInfo ();
			
			scTel.HideStory();
			
			// The result dialog takes winLevel minus one, so levels 1 to 4 become 0 to 3.
			yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel - 1, arc_reward));
			
			// On NEXT, the chapter selection moves to 2 and SCENE_01_03_01 is called by name on
			// this object, so the next chapter starts without leaving the level.
			if(gi.dlgChoiceNum == story_dlg_result.NEXT)
			{
				gi.selectedEpisode = 0;
				gi.selectedChapter = 2;
				gi.SaveStoryInfo();
				
				SendMessage("SCENE_01_03_01");
				yield break;
			}
			else if(gi.dlgChoiceNum == story_dlg_result.RETRY)
			{
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "크래쉬 홈런 1개 이상" : (gi.IsLangEn() ? "More than 1 crash homerun" : "クラッシュホームラン1本以上"), 9);
				Camera.main.SendMessage("GoRematch");
			}
			else
			{
				gi.selectedEpisode = 0;
				gi.selectedChapter = 2;
				gi.SaveStoryInfo();
				
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		}
		
		scTel.HideStory();
	}
    
	/// <summary>
	/// Same layout as SCENE_01_02_03 for the three-homerun round, but its progress goes to archive
	/// slot 2 and clear flag 3.
	/// </summary>
	IEnumerator SCENE_01_03_02(int winLevel)
	{
		scTel.ShowStory();
		
		scTel.GetTrip().HideGoalTip();
		
		if(winLevel == 0)
		{
			scTel.StartCoroutine(scTel.FadeInCharRight(story_teller.VICTOR));
			yield return new WaitForSeconds(0.3f);
			
			scTel.TalkLeft6(gi.IsLangKr() ? "구제불능인 녀석이군. 홈런 3개도 못치다니." : (gi.IsLangEn() ? "Ugh, you're hopeless. You can't even hit 3 homeruns." : "救いようのない奴だ。 ホームラン3本も打てないなんて"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();
			
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			
			if(gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 9);
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut", "Story");
		}
		else if(winLevel == 1 || winLevel == 2 || winLevel == 3 || winLevel == 4)
		{
			scTel.StartCoroutine(scTel.FadeInCharAngryRight(story_teller.VICTOR));
			yield return new WaitForSeconds(0.3f);
			
			scTel.TalkLeft5(gi.IsLangKr() ? "으윽! 정말로 성공할 줄은..." : (gi.IsLangEn() ? "No way! I can't believe you did it…" : "うわあ！本当に成功するとは"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();
			
			scTel.StartCoroutine(scTel.FadeOutChar());
			
			// update cursor to next level
			if( gi.storyClearFlags[0] < 3) gi.storyClearFlags[0] = 3;
			
			var arc_reward = "";
			if( gi.GetStoryArchive(0, 2) < winLevel )
			{
				arc_reward += RewardChapterClear(2, winLevel);
				arc_reward += RewardEpisodeClear(2, winLevel);
				arc_reward += RewardAllGold(2, winLevel);
				
				if(!gi.isOnline) arc_reward += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				
				// update the story archive
				gi.SetStoryArchive(0, 2, winLevel);
			}
			else arc_reward += gi.GetText(gi.TXT_REWARD_ALREADY);
			
			// update user's information
			gi.SaveStoryInfo ();
			
			yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel - 1, arc_reward));
			
			// Unlike SCENE_01_02_03, NEXT does not call the next scene here: it stores
			// SCENE_01_04_01 as the direct scene and fades out to "Story".
			if(gi.dlgChoiceNum == story_dlg_result.NEXT)
			{
				gi.selectedEpisode = 0;
				gi.selectedChapter = 3;
				gi.SaveStoryInfo();
				gi.selectedEpisode = 0;
				
				scTel.SetDirectScene("SCENE_01_04_01");
				Camera.main.SendMessage("StartFadeOut", "Story");
				yield break;
			}
			else if(gi.dlgChoiceNum == story_dlg_result.RETRY)
			{
				// RETRY shows the three-homerun goal again and replays.
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 9);
				Camera.main.SendMessage("GoRematch");
			}
			else
			{
				gi.selectedEpisode = 0;
				gi.selectedChapter = 3;
				gi.SaveStoryInfo();
				
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		}
		
		scTel.HideStory();
	}
}
