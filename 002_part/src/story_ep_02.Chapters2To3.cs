/*
 * Coroutines on scTel and gi run story episode 2 from the restaurant cutscene through the chapter
 * 2 and 3 match results. Scene_02_03_02 plays dialogue, sets up gi with one batter, a pitcher with
 * a single pitch, a stage and scene ids, and then loads the "single" level. Scene_02_03_03 runs in
 * that level: it shows the tip and goal, records the current and end scenes, and starts the game.
 * Scene_02 and Scene_02_03 branch on winLevel: 0 offers a challenge choice, while 1 to 4 raise
 * clear flags, grant rewards, save, and route by the result dialog choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class story_ep_02 : MonoBehaviour
{
    /// <summary>
    /// Result handler whose archive slot is (1,1); a winLevel outside 0 to 4 matches no case, so it
    /// only shows and then hides the story layer.
    /// </summary>
    IEnumerator Scene_02(int winLevel)
    {
        scTel.ShowStory();
        switch (winLevel)
        {
	        case 0:
                yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.ACE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "이봐 원숭이 녀석! 겨우 그 정도 실력으로 허세를 부린건가?" : gi.IsLangEn() ? "Hey, monkey boy! Is that best you can do?" : "オイ、サル野郎！たったこの程度の実力で見栄を張ったのか？"));
		        
		        // The choice dialog is opened by message; the loop below yields one frame at a
		        // time until gi.isInputAvail is true, and only then is gi.dlgChoiceNum read.
		        gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			
		        while (!gi.isInputAvail)
			        yield return null;
			
		        yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			
		        // Choice 1 clears the begin scene and fades out toward "OnVSGameOver", ending the
		        // coroutine; any other choice fades back to "Story" and falls through to the final
		        // HideStory.
		        if (gi.dlgChoiceNum == 1)
		        {
			        scTel.HideStory();
			        scTel.SetBeginScene(null);
			        Camera.main.SendMessage("StartFadeOut","OnVSGameOver");
			        yield break;
		        }
		        else
		        {
			        Camera.main.SendMessage("StartFadeOut","Story");
		        }
		        break;
		
	        case 1:
	        case 2:
	        case 3:
	        case 4:
                yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.ACE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "크흑! 이렇게 어이없이 패하다니..." : gi.IsLangEn() ? "Ugh! I can't believe I lost this easily…" : "くそ！こんなにあっけなく負けるなんて・・・"));
                
		        yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "나, 카오스팀의 트웰브님을 똑똑히 기억해 두거라." : gi.IsLangEn() ? "Remember me, Twelve from Team Chaos." : "オレ、カオスチームのトゥエルブ様をよーく覚えておけよ！"));
                
		        yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
	            Camera.main.SendMessage("HideStrikeZone");
		        scTel.HideStory();
		
		        // The clear flag is only ever raised, so replaying this chapter never lowers
		        // progress already past it.
		        if (gi.storyClearFlags[ 1 ] < 2)
			        gi.storyClearFlags[ 1 ] = 2;
		
		        string winRewardString = "";
		        // Rewards are granted only when winLevel beats the stored archive value: with 2
		        // stored, a winLevel of 3 grants rewards and stores 3, and a later 3 or lower gets
		        // the already-rewarded text instead.
		        if (gi.GetStoryArchive(1,1) < winLevel)
		        {
		            winRewardString += RewardChapterClear(1, winLevel);
		            winRewardString += RewardEpisodeClear(1, winLevel);
			        winRewardString += RewardAllGold(1, winLevel);
			        // The offline notice is appended after the reward texts when gi.isOnline is
			        // false.
			        if (!gi.isOnline)
				        winRewardString += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
			        gi.SetStoryArchive(1, 1, winLevel);
		        }
		        else
		            winRewardString += gi.GetText(gi.TXT_REWARD_ALREADY);
		
		        // Saving happens before the result dialog, so the flag and archive changes persist
		        // whichever button is chosen.
		        gi.SaveStoryInfo();
		        // The dialog receives winLevel minus one, so winLevels 1 to 4 arrive as 0 to 3.
		        yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, winRewardString));
		
		        // NEXT and EXIT both set episode 1 chapter 2 and fade to "Story"; only NEXT names
		        // a direct scene, and EXIT clears it with null.
		        if (gi.dlgChoiceNum == story_dlg_result.NEXT)
		        {
				        gi.selectedEpisode = 1;
				        gi.selectedChapter = 2;
				        scTel.SetDirectScene("SCENE_02_03_01");
		                Camera.main.SendMessage("StartFadeOut","Story");
				        yield break;
		        }
		        else if (gi.dlgChoiceNum == story_dlg_result.RETRY)
		        {
				        scTel.HideStory();
				        scTel.SetBeginScene(null);
		                Camera.main.SendMessage("StartFadeOut","OnVSGameOver");
				        yield break;
		        }
		        else if (gi.dlgChoiceNum == story_dlg_result.EXIT)
		        {
				        gi.selectedEpisode = 1;
				        gi.selectedChapter = 2;
				        scTel.SetDirectScene(null);
		                Camera.main.SendMessage("StartFadeOut","Story");
		        }
		        break;
        }
        // Reached by the case 0 non-rematch path, by EXIT, by an unmatched choice, or by an
        // unmatched winLevel; the paths that yield break skip it.
        scTel.HideStory();
    }
    
    /// <summary>
    /// Result handler for archive slot (1,2); unlike Scene_02, its rematch paths send "GoRematch"
    /// after re-showing the goal tip, and it has no HideStory after the switch.
    /// </summary>
    IEnumerator Scene_02_03(int winLevel)
    {
        scTel.ShowStory();
        // The in-game goal tip is hidden first so it does not overlap the story dialogue.
        scTel.GetTrip().HideGoalTip();
		
        switch (winLevel)
        {
	        case 0:
		        yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "아악! 난 단순무식하고 힘만 센 원숭이였던건가?" : gi.IsLangEn() ? "Nooo! I guess I was just a dumb monkey, after all." : "あぁぁ！オレは単純無知で力だけ強いサルだったのか？"));
		
		        gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			
		        while (!gi.isInputAvail)
			        yield return null;
			
		        yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			
		        scTel.HideStory();
		        if (gi.dlgChoiceNum == 1)
		        {
		            // The goal tip is shown again before "GoRematch" so that the rematch opens
		            // with the same goal on screen.
		            scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 파울 5개 이상" : gi.IsLangEn() ? "Hit more than 5 hits or fouls" : "ヒットかファウルを5本以上", 10);
		            Camera.main.SendMessage("GoRematch");
		        }
		        else
		        {
			        Camera.main.SendMessage("StartFadeOut", "Story");
		        }
		        break;
		
	        case 1:
	        case 2:
	        case 3:
	        case 4:
		        yield return scTel.StartCoroutine_Auto(scTel.SlideInRight(story_teller.VICTOR, story_teller.EMOT_CRY, 2, gi.IsLangKr() ? "크흑. 정말로 해내다니..." : gi.IsLangEn() ? "Ugh! I can't believe you really did it…" : "くそ。ほんとに打てるなんて・・・"));
                
		        yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "누가 진화가 덜 된 건지 이로써 결판이 났군." : gi.IsLangEn() ? "Now we know who's dumber." : "誰が進化が止まったか、これで決着が付いたぞ！"));
                
		        yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
	            Camera.main.SendMessage("HideStrikeZone");
		        scTel.HideStory();
		
		        // As in Scene_02, the flag only rises, here to 3.
		        if (gi.storyClearFlags[ 1 ] < 3)
			        gi.storyClearFlags[ 1 ] = 3;
		
		        string winRewardString = "";
		        if (gi.GetStoryArchive(1,2) < winLevel)
		        {
			        winRewardString += RewardChapterClear(2, winLevel);
			        winRewardString += RewardEpisodeClear(2, winLevel);
			        winRewardString += RewardAllGold(2, winLevel);
			        if (!gi.isOnline)
				        winRewardString += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
			        gi.SetStoryArchive(1, 2, winLevel);
		        }
		        else
			        winRewardString += gi.GetText(gi.TXT_REWARD_ALREADY);
		        
                gi.SaveStoryInfo();
		        scTel.HideStory();
		        yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, winRewardString));
		
		        // NEXT targets the chapter 4 opening scene with chapter 3 selected; EXIT keeps the
		        // same selection with no direct scene.
		        if (gi.dlgChoiceNum == story_dlg_result.NEXT)
		        {
				        gi.selectedEpisode = 1;
				        gi.selectedChapter = 3;
				        scTel.SetDirectScene("SCENE_02_04_01");
		                Camera.main.SendMessage("StartFadeOut","Story");
		        }
		        else if (gi.dlgChoiceNum == story_dlg_result.RETRY)
		        {
				        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 파울 5개 이상" : gi.IsLangEn() ? "Hit more than 5 hits or fouls" : "ヒットかファウルを5本以上", 10);
				        Camera.main.SendMessage("GoRematch");
		        }
		        else if (gi.dlgChoiceNum == story_dlg_result.EXIT)
		        {
				        gi.selectedEpisode = 1;
				        gi.selectedChapter = 3;
				        scTel.SetDirectScene(null);
                        Camera.main.SendMessage("StartFadeOut","Story");
		        }
		        break;
        }
    }
    
	/// <summary>
	/// Cutscene before the chapter 3 match; it ends by replacing the Unity scene, so nothing can
	/// run after LoadLevel.
	/// </summary>
	IEnumerator Scene_02_03_02()
	{
		// The first asset bundle is loaded before anything is shown, so the background and
		// portraits used below come from it.
		yield return scTel.StartCoroutine_Auto(scTel.LoadRes("story_2_3a.ab"));

		scTel.SetSecondScale(1);
		scTel.ShowStory();
		
		yield return scTel.StartCoroutine_Auto(scTel.ShowBG(story_teller.RESTAURANT));
		yield return scTel.StartCoroutine_Auto(scTel.Explain(gi.IsLangKr() ? "시내의 한 식당에서 우연히 마주친 빅터와 트웰브." : gi.IsLangEn() ? "Johnson and Twelve meet each other at a restaurant in town." : "市内のある食堂で偶然出会ったビクターとトゥエルブ"));
		// Continues after five seconds or on a touch, whichever comes first.
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(5));
		yield return scTel.StartCoroutine_Auto(scTel.HideExplain());

		yield return scTel.StartCoroutine_Auto(scTel.FadeInLeft(story_teller.VICTOR, story_teller.EMOT_ANGRY, 1, gi.IsLangKr() ? "미련하고 무식하고 천박하군." : gi.IsLangEn() ? "Stupid, ignorant, and shallow." : "愚かで頭悪くて安っぽいな"));
		// TalkRight2 is not a coroutine, so the touch wait below keeps this line on screen until
		// the player taps, and ClearTalk then removes it.
		scTel.TalkRight2                      (                                                                                 gi.IsLangKr() ? "그런건 칼로리 섭취 이상의 의미는 없는거다." : gi.IsLangEn() ? "All you're doing is taking in the calories…" : "そんなのカロリー摂取以外なんの意味もないさ");
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "이봐. 음식을 차별하는 것은 사랑하는 것이 아니야." : gi.IsLangEn() ? "Hey, don't discriminate against food!" : "おい、食べ物を差別するのが嫌いなだけさ"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft( story_teller.VICTOR, story_teller.EMOT_NORMAL, 1, gi.IsLangKr() ? "네가 무식하게 입에 쑤셔넣어 삼킨 것들은 불에 익힌 단백질 덩어리일 뿐이다." : gi.IsLangEn() ? "Can you even call it food? I mean, you're just shoving slabs of meat in your mouth." : "お前が口の中に詰め込んだのは、火で焼いたタンパク質の固まりにすぎねーよ"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.TWELVE,  story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "웃기는군. 진정한 맛의 향연을 모르는 진화가 덜 된 녀석아." : gi.IsLangEn() ? "Hmpf. You don't know anything about flavor." : "笑わせるな。本当の味を知らずに進化が止まった奴め。"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft( story_teller.VICTOR,  story_teller.EMOT_ANGRY,  3, gi.IsLangKr() ? "이 원숭이가!! 누가 누구한테 진화가 덜 됐다는거야!" : gi.IsLangEn() ? "What? And you would know?" : "このサルめ！誰が誰に進化の話をしているんだ！"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft( story_teller.VICTOR,  story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "먹는걸 보니 듀얼볼도 단순무식하게 힘으로만 하는 녀석이겠군." : gi.IsLangEn() ? "Hey, after watching you eat, I'm sure you play duel ball the same way. All brute force and no finesse!" : "食べるのを見てるとデュエルボールも単純無知で力で押すタイプの奴だな。"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.TWELVE,  story_teller.EMOT_ANGRY,  2, gi.IsLangKr() ? "나의 듀얼볼을 모독하지마! 홈런도 정교함이 뒷받침 되야 칠수 있는거야." : gi.IsLangEn() ? "Don't insult my skills! Hitting homeruns requires finesse!" : "オレのデュエルボールをバカにするな！ホームランも精巧さがあるからこそ打てるんだ！"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft( story_teller.VICTOR,  story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "그럼 원하는 방향으로 마음대로 칠 수 있다는건가?" : gi.IsLangEn() ? "So, you're saying you can hit the ball in any direction you want?" : "じゃあ、好きな方向に打てるってことか？"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.TWELVE,  story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "당연하지. 거리도 마음대로 조절할 수 있다구." : gi.IsLangEn() ? "Heck yeah! I can even control the distance!" : "当たり前だ。距離も好きなようにコントロールできる！"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft( story_teller.VICTOR,  story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "홈런 안치고 파울이나 안타만 칠수도 있다는건가?" : gi.IsLangEn() ? "Hmm. You can even hit just fouls and hits without making any homeruns?" : "ホームランは打たずにヒットやファウルだけも打てるのか？"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.TWELVE,  story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그렇다니까!" : gi.IsLangEn() ? "Yes!" : "打てるってば！"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft( story_teller.VICTOR,  story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "그럼 어디 한 번 해봐." : gi.IsLangEn() ? "All right. Prove it." : "じゃあ、やってみて"));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.TWELVE,  story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "...응?" : gi.IsLangEn() ? "…What?" : "・・・・・うん？"));
		
		yield return scTel.StartCoroutine_Auto(scTel.HideBG());
		yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
		scTel.HideStory();

		// The batter comes from the TWELVE entry of originChars and the pitcher from the VICTOR
		// entry, and the pitcher's display name is taken from that entry.
		gi.curChar = gi.originChars[ story_teller.TWELVE ].Clone();
		
		gi.pitcherInfo = gi.originChars[ story_teller.VICTOR ].Clone();
		gi.pitcherName = gi.pitcherInfo.charName;
		
		// The slots are replaced by a one-element array holding the batter, and selectedSlot 0
		// points at it.
		gi.slots = new CharInfo[ 1 ];
		gi.slots[ 0 ] = gi.curChar.Clone();
		gi.selectedSlot = 0;
		
		// The pitcher is limited to a single pitching at lv 0, filled in by DUMMY_SetPitching as
		// "Four Seam", with magicBalls cleared.
		gi.pitcherInfo.pitchings = new Pitching[ 1 ];
		gi.pitcherInfo.pitchings[ 0 ] = new Pitching();
		gi.pitcherInfo.pitchings[ 0 ].lv = 0;
		gi.DUMMY_SetPitching( gi.pitcherInfo.pitchings[ 0 ], "Four Seam" );
		
		gi.pitcherInfo.magicBalls = null;

		gi.defaultStageName = "stage_d";

		// The begin and current scene ids are both this scene; Scene_02_03_03 later keeps the
		// current one and adds the end scene once the level is running.
		scTel.SetBeginScene("SCENE_02_03_02");
		scTel.SetCurScene("SCENE_02_03_02");
        gi.gameMode = game_info.GAMEMODE_SINGLE;
        
		// The second bundle is loaded before the level switch, because Application.LoadLevel tears
		// down the current scene by name.
		yield return scTel.StartCoroutine_Auto(scTel.LoadRes("story_2_3b.ab"));
		
		Application.LoadLevel("single");
	}
	
    /// <summary>
    /// Runs inside the match level: the tip dialog is keyed by the setup scene's id, and the scene
    /// ids are set before the main camera gets "StartGame".
    /// </summary>
    IEnumerator Scene_02_03_03()
    {
        yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_02_03_02"));
        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 파울 5개 이상" : gi.IsLangEn() ? "Hit more than 5 hits or fouls" : "ヒットかファウルを5本以上", 10);
        scTel.SetCurScene("SCENE_02_03_02");
        scTel.SetEndScene("SCENE_02_03_03");
        
        Camera.main.SendMessage("StartGame");
    }
}
