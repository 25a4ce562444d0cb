/*
 * Story coroutines for the first chapters of episode 1. Each one plays dialogue through scTel and
 * then hands control back to the batting game by sending messages to the main camera.
 * SCENE_01_01_01 plays the opening, fills gi with the batter, pitcher and slot data, and loads the
 * "single" level. The other scenes take a winLevel, where 0 means the goal was missed and 1 to 4
 * mean it was met. A miss asks whether to retry and then sends GoRematch or fades out to "Story".
 * A pass either starts the next test with a new goal tip and new scene names, or, at a chapter's
 * last test, records progress and rewards and offers next, retry or exit. Choices, input state and
 * progress are shared through gi fields such as dlgChoiceNum, isInputAvail, storyClearFlags and
 * the story archive.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_01 : MonoBehaviour
{
	// 1 - 1 튜토리얼
	
	public IEnumerator SCENE_01_02_02 (int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
			
		// Only winLevel 0 to 4 has a case; any other value runs no dialogue, and the method just
		// shows and then hides the story layer.
		switch(winLevel)
		{			
		case 0:
			// 실패
			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft6( gi.IsLangKr() ? "집중력이 흐트러지면 높은 콤보점수를 얻을 수 없어! 더 분발하길 바래." : (gi.IsLangEn() ? "You need to concentrate to score high combo points! I hope you can do better than that." : "集中力が乱れると、高いコンボ点数をゲットできないぞ！ もっと頑張れ！") );
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			// The choice dialog is opened by a message on gi.thisObj. The loop below polls once
			// per frame until gi.isInputAvail is set, then reads gi.dlgChoiceNum: 1 takes the
			// retry path and any other value fades out to "Story".
			gi.thisObj.SendMessage("ShowDlgChoice",gi.GetText (gi.TXT_ASK_CHALLENGE) );
			while( !gi.isInputAvail ) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				// The goal tip was hidden at the start of this method, so the same goal is shown
				// again before the rematch.
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ?
						                    "3연속 홈런 콤보" : (gi.IsLangEn() ? "3 homerun combo" : "3連続ホームランコンボ"), 9 );
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut","Story");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// 성공
			Camera.main.SendMessage("ShowHUDSlideOut");
			// The fade-in runs without being awaited; the 0.3 second wait gives it time before the
			// first line of talk appears.
			scTel.StartCoroutine_Auto( scTel.FadeInCharRight(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft2( gi.IsLangKr() ? "기대 이상인걸? 콤보만 잘 이용해도 상위랭커가 될 수 있어." : (gi.IsLangEn() ? "Better than I expected. You can become a high ranker by using combos effectively." : "思った以上にやるじやないか！ コンボだけ上手く使っても上位ランカーになれるさ。") );
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.TalkLeft2( gi.IsLangKr() ? "이번엔 크래쉬 홈런을 한 번 이상 쳐야해. 운도 따라야 하는 어려운 시험이야." : (gi.IsLangEn() ? "This time, you need to hit a crash homerun at least once. This is a difficult exam that will test your luck." : "今回はクラッシュホームランを1本以上打つのよ。 運がないと難しいテストなの。")  );
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.TalkLeft2( gi.IsLangKr() ? "힌트를 주자면 공의 약간 아래 부분을 치면 공을 위로 띄울 수 있어." : (gi.IsLangEn() ? "Well, here's a tip. You need to hit the bottom of the ball to make it go up high." : "ヒントを出してあげる。 ボールの少し下の部分を打つと、ボールが上に上がるよ。") );
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
			// The tip dialog is awaited, so the new goal tip appears only after the player closes
			// it.
			yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_02_02"));
			scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ?
						                    "크래쉬 홈런 1개 이상" : (gi.IsLangEn() ? "More than 1 crash homerun" : "クラッシュホームラン1本以上"), 9 );
			// These names match the coroutine methods in this class; the end scene points at
			// SCENE_01_02_03 below, which judges this crash homerun test.
			scTel.SetCurScene("SCENE_01_02_02");
			scTel.SetEndScene("SCENE_01_02_03");
			Camera.main.SendMessage("GoRematch");
			break;
		}
		// Reached after both cases and after an unmatched winLevel.
		scTel.HideStory();
	}
	
	/// <summary>
	/// Result of the crash homerun test, which uses archive index 1. A miss offers a retry; a pass
	/// records the clear, grants rewards only for an improved rating, and shows the result dialog.
	/// </summary>
	public IEnumerator SCENE_01_02_03 (int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
			
		switch(winLevel)
		{			
		case 0:
			// 실패
			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft6( gi.IsLangKr() ? "설마 이 정도 실력이 다는 아니겠지?" : (gi.IsLangEn() ? "Is this the best you can do?" : "まさか、これがお前の実力ではないよな？" ));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			gi.thisObj.SendMessage("ShowDlgChoice",gi.GetText (gi.TXT_ASK_CHALLENGE) );
			while( !gi.isInputAvail ) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "크래쉬 홈런 1개 이상" : (gi.IsLangEn() ? "More than 1 crash homerun" : "クラッシュホームラン1本以上"), 9 );
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut","Story");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// 성공
			scTel.StartCoroutine_Auto( scTel.FadeInCharRight(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft5( gi.IsLangKr() ? "와아! 이정도면 바로 시합에 나가도 되겠는데! 훈련도 필요 없겠는걸?" : (gi.IsLangEn() ? "Wow! I think you're ready to compete! You probably don't even need to train." : "わあ！これくらいならすぐ試合に出ても大丈夫ね！訓練も必要なさそうだし。" ));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );

			// 챕터 이펙트 결산
			int ep = 0;//story_1_1
			// ep picks episode 1's entry in storyClearFlags and in the archive; the archive calls
			// below use index 1 for this chapter.
			int ch = 2;

			// Clear flags only rise: a flag already at 2 or higher is kept, so this scene never
			// lowers stored progress.
			if ( gi.storyClearFlags[ep] < 2 )
				gi.storyClearFlags[ep] = 2;

			string rewardMsg = string.Empty;
			// Rewards are paid only when this result beats the stored one. For example, with a
			// stored value of 1 and winLevel 3, the test 1 < 3 holds, so the three reward texts
			// are added and 3 is stored. A later winLevel 2 fails the test and only the
			// already-rewarded text is shown.
			if( gi.GetStoryArchive(ep,1) < winLevel )
			{
				rewardMsg += RewardChapterClear( 1, winLevel);
				rewardMsg += RewardEpisodeClear( 1, winLevel);
				rewardMsg += RewardAllGold( 1, winLevel);
				// When offline, an extra text is appended after the reward lines; the archive is
				// still updated below.
				if( !gi.isOnline )
					rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				gi.SetStoryArchive(ep,1,winLevel);
			}
			else
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			
			// Saved on both branches, so the raised clear flag is kept even when no reward is due.
			gi.SaveStoryInfo();
		
			// Here the story layer is hidden before the result dialog; SCENE_01_01_04 shows its
			// dialog with the layer still up.
			scTel.HideStory();
			// The dialog gets winLevel minus one, so pass levels 1 to 4 arrive as 0 to 3. It is
			// awaited, so gi.dlgChoiceNum holds the player's pick when the checks below run.
			yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, rewardMsg));
		
			if( gi.dlgChoiceNum == story_dlg_result.NEXT )
			{
				// Chapter selection is updated and saved on the next and exit paths; the retry
				// path keeps the current selection.
				gi.selectedEpisode = 0;
				gi.selectedChapter = 2;
				gi.SaveStoryInfo();
				// Starts the next chapter's opening by a message to this object; yield break then
				// skips the HideStory call at the end of this method.
				SendMessage("SCENE_01_03_01");
				yield break;
			}
			else if( gi.dlgChoiceNum == story_dlg_result.RETRY)
			{
				// Retry replays this same test, so the goal tip matches the one set in
				// SCENE_01_02_02.
				scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "크래쉬 홈런 1개 이상" : (gi.IsLangEn() ? "More than 1 crash homerun" : "クラッシュホームラン1本以上"), 9 );
				Camera.main.SendMessage("GoRematch");
			}
			else
			{
				gi.selectedEpisode = 0;
				gi.selectedChapter = 2;
				gi.SaveStoryInfo();
				Camera.main.SendMessage("StartFadeOut","Story");
			}
			break;
		}
		scTel.HideStory();
	}

		//---------------------------------------------------
	// 에피소드 1:
	// Chapter 1: 입단
	//---------------------------------------------------
	public IEnumerator SCENE_01_01_01()
	{
		// The first asset bundle is loaded before anything is shown.
		yield return scTel.StartCoroutine(scTel.LoadRes("story_1_1a.ab"));

		scTel.SetSecondScale(1);
		scTel.ShowStory();
		bgm.StopBGM();

		// Explain is started without waiting, so the caption and the crash sound run together
		// while WaitSecondsOrTouch holds for 3 seconds or until a touch.
		scTel.StartCoroutine_Auto(scTel.Explain(gi.IsLangKr() ? "10년 전..." : (gi.IsLangEn() ? "10 years ago..." : "10年前・・・"))); 
		sfx.Play( play_sound.SFX_CAR_CRASH );
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3));
	
		yield return scTel.StartCoroutine(scTel.HideExplain(  ));

		yield return scTel.StartCoroutine(scTel.FadeInBGSlow(story_teller.ACCIDENT_OMEGA));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3));
		yield return scTel.StartCoroutine(scTel.HideBGSlow());

		yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.LOCKER_ROOM));
	
		// Each dialogue call is awaited, so a line starts only after the one before it has
		// finished.
		yield return scTel.StartCoroutine(scTel.FadeInLeft( story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "늦는군..." : (gi.IsLangEn() ? "He's late…" : "遅いな・・・"),0));			
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그 쯤은 봐주자구. 대스타잖아. 아~ 실제로 봐도 멋질 것 같지 않아?" : (gi.IsLangEn() ? "Let's give him a chance. After all, he's a big star. Ah, I can't wait to meet him face to face." : "それぐらいは大目に見ようよー。 だって大スターじゃん。 あ～実際に見てもかっこよさそうじゃない？"),0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft( story_teller.VICTOR, story_teller.EMOT_NORMAL, 1, gi.IsLangKr() ? "너무 기대 말아. 메이저리그 MVP가 대단한 것도 아니고." : (gi.IsLangEn() ? "Don't hold your breath. A Major League MVP isn't a big deal." : "あんまり期待しないほうがいいぞ。メジャーリーグのMVPがすごいわけでもないし。"),0));	
	
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.SUNNY, story_teller.EMOT_ANGRY, 5, gi.IsLangKr() ? "쳇. 실력 얘기가 아니라고!!!" : (gi.IsLangEn() ? "Come on. I wasn't talking about his skills!" : "もう、実力の話じゃないって！"),0));
		
		yield return scTel.StartCoroutine(scTel.OverlapLeft( story_teller.VICTOR, story_teller.EMOT_NORMAL, 1, gi.IsLangKr() ? "뭐가 됐든 직접 보면 알게 되겠지." : (gi.IsLangEn() ? "Doesn't matter. Let's wait and see." : "まぁ、実際会ってみりゃ分かるさ"),0));
		
		yield return scTel.StartCoroutine(scTel.HideBG());
		bgm.PlayBGM("ticktok");
		// In the waiting montage, each hour caption is started without waiting and replaced by the
		// next one, with a 3 second or touch pause in between.
		scTel.StartCoroutine_Auto(scTel.Explain(gi.IsLangKr() ? "2시간..." : (gi.IsLangEn() ? "2 hours..." : "2時間…"))); 
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3));
		
		scTel.StartCoroutine_Auto(scTel.Explain(gi.IsLangKr() ? "3시간..." : (gi.IsLangEn() ? "3 hours..." : "3時間…"))); 
		yield return scTel.StartCoroutine(scTel.OverlapCharRight( story_teller.VICTOR)); 
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3));
		
		scTel.StartCoroutine_Auto(scTel.Explain(gi.IsLangKr() ? "4시간..." : (gi.IsLangEn() ? "4 hours..." : "4時間…"))); 
		yield return scTel.StartCoroutine(scTel.OverlapCharLeft( story_teller.VICTOR)); 
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3));
		// The music started for the montage is stopped before the locker room background returns.
		bgm.StopBGM();
	
		yield return scTel.StartCoroutine(scTel.FadeInBG(story_teller.LOCKER_ROOM));
		yield return scTel.StartCoroutine(scTel.HideExplain(  ));

		yield return scTel.StartCoroutine(scTel.OverlapLeft( story_teller.VICTOR, story_teller.EMOT_ANGRY, 0, gi.IsLangKr() ? "대체 지금이 몇시야!! 필요없다. 난 먼저 가겠어." : (gi.IsLangEn() ? "What time is it? I can't stand it anymore. I'm leaving." : "一体今何時だ？これ以上待ってられない。 オレは先に行くぞ。"),0));
		
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "조금만 더 기다려보자. 분명 무슨 사정이 있을..." : (gi.IsLangEn() ? "Let's wait a little longer. He probably has a good reason…" : "ねぇ、もうちょっと待ってみよー。 何か事情があるかも・・・"),0));
	
		yield return scTel.StartCoroutine(scTel.SlideInLeft( story_teller.Anderson, story_teller.EMOT_NORMAL, 1, gi.IsLangKr() ? "여어~ 날 기다리고 있었나봐? 이런 약간 늦었군." : (gi.IsLangEn() ? "Hey, you've been waiting for me? Sorry, I'm a bit late, huh?" : "よ～オレを待ってたみたいだな。 少し遅れたな。"),0));
		
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.VICTOR, story_teller.EMOT_ANGRY, 3, gi.IsLangKr() ? "약간? 약간 이라고? 뭐 이런 녀석이..." : (gi.IsLangEn() ? "A little late? That's supposed to be a joke?" : "少し？少しだと？何だこいつは！"),0));
	
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "빅터 잠깐!\n무슨 사정이 있었겠지. 그렇지?" : (gi.IsLangEn() ? "Johnson, wait! I'm sure he had a good reason. Right?" : "ビクター待って！彼なりに何か事情があったのよ。 そうでしょ？"),0));
		
		yield return scTel.StartCoroutine(scTel.OverlapLeft( story_teller.Anderson, story_teller.EMOT_NORMAL, 1, gi.IsLangKr() ? "물론이지. 오늘은 래드 도너츠 한정 판매잖아. 5시간이나 줄섰다고." : (gi.IsLangEn() ? "Of course! Today, they had a special limited sale on Red Donuts! I waited in line for 5 hours!" : "もちろん。 今日はレッドドーナツの限定販売日さ。 それで5時間も並んだんだ！"),0));
		
		// The treasure image fades in without waiting; the touch wait keeps it up until the player
		// taps, and it is faded out before the next line.
		scTel.StartCoroutine_Auto(scTel.FadeInTreasure(story_teller.TREASURE_DONUT));
		scTel.sfx.Play( play_sound.SFX_BINGO );
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		yield return scTel.StartCoroutine(scTel.FadeOutTreasure());
		scTel.TalkRight1( gi.IsLangKr() ? "정말 아깝지만 너도 하나 줄까?" : (gi.IsLangEn() ? "I don't have that many, but do you want one?" : "本当は、勿体ないんだけど一つやろうか？") );
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.VICTOR, story_teller.EMOT_ANGRY, 3, gi.IsLangKr() ? "도너츠? 도너츠라고? 뭐 이런 녀석이..." : (gi.IsLangEn() ? "Donuts? You've gotta be kidding…" : "ドーナツ？ドーナツって？何だこいつ・・・"),0));
		yield return scTel.StartCoroutine(scTel.OverlapRight( story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "자, 자.. 해지기 전에 입단 테스트 부터 시작하자." : (gi.IsLangEn() ? "Hey, calm down. Let's begin the tryout before the sun goes down." : "さぁ、さぁ、暗くなる前に入団テストから始めましょ。"),0));
		
		scTel.TalkLeft2( gi.IsLangKr() ? "먼저 공을 치는 방법부터 익숙해질 필요가 있겠어. 10개의 연습구를 치도록 해봐." : (gi.IsLangEn() ? "First, you need to get used to hitting the ball. Now, try and hit 10 balls for practice." : "まず、ボールを打つ方法に慣れなきゃね。 10球、試しに打ってみて") );
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		
		yield return scTel.StartCoroutine(scTel.HideBG());
		
		scTel.HideStory();
		
		// Names of the scenes to run around the coming session; they match SCENE_01_01_02 and
		// SCENE_01_01_03 below.
		scTel.SetBeginScene("SCENE_01_01_02");
		scTel.SetEndScene("SCENE_01_01_03");
		
		//배틀 데이타 설정
		gi.curChar = gi.originChars[story_teller.Anderson].Clone();
		// The batter is cloned from the Anderson entry of gi.originChars and the pitcher from the
		// VICTOR entry.
		gi.pitcherInfo = gi.originChars[story_teller.VICTOR].Clone();
		gi.pitcherName = gi.pitcherInfo.charName;
		
		// 슬롯 정보
		gi.slots = new CharInfo[1] ;
		// The slot list holds just the batter, and slot 0 is selected.
		gi.slots[0] = gi.curChar.Clone();
		gi.selectedSlot = 0;
		gi.defaultStageName = "stage_z";
	
		// The pitcher gets exactly one pitching, at level 0 and set up as "Four Seam", and no
		// magic balls.
		gi.pitcherInfo.pitchings = new Pitching[1];
		gi.pitcherInfo.pitchings[0] = new Pitching();
		gi.pitcherInfo.pitchings[0].lv = 0;
		gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam" );	
		gi.pitcherInfo.magicBalls = null;
		gi.gameMode = game_info.GAMEMODE_SINGLE;
		// All battle data is in gi before the second bundle loads and the level changes.
		yield return scTel.StartCoroutine(scTel.LoadRes("story_1_1b.ab"));
	    Application.LoadLevel("single");	
	}
	
	/// <summary>
	/// Scene named as the begin scene above. It shows a hint, then the tip dialog, then the goal of
	/// 3 hits or homeruns, and it sends StartGame where the other scenes send GoRematch.
	/// </summary>
	public IEnumerator SCENE_01_01_02 ()
	{
		scTel.ShowStory();
		scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
		yield return new WaitForSeconds (0.3f);
		scTel.TalkLeft6( gi.IsLangKr() ? "잠시 후 나오는 [TIP]을 잘 읽고 조작하는 법을 익히도록 해." : (gi.IsLangEn() ? "Read the [Tips] carefully and learn how to control." : "後から出てくる[TIP]をよーく読んで、操作方法を覚えてね。") );
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
		yield return new WaitForSeconds (0.3f);

		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_01_02"));
		
		// Only the current scene is set here; the end scene name was already set in
		// SCENE_01_01_01.
		scTel.SetCurScene("SCENE_01_01_02");
		scTel.HideStory();
		scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "히트나 홈런 3개" : (gi.IsLangEn() ? "3 hits or homeruns" : "ヒットかホームラン3本"), 10 );
		Camera.main.SendMessage("StartGame");
	}
	
	/// <summary>
	/// Result of the practice session. A miss offers a retry with the same goal; a pass moves on to
	/// the homerun test and points the end scene to SCENE_01_01_04.
	/// </summary>
	public IEnumerator SCENE_01_01_03 (int winLevel)
	{
		// Unlike the other result scenes, the HUD slide-out is sent for every outcome, before the
		// goal tip is hidden.
		Camera.main.SendMessage("ShowHUDSlideOut");
		scTel.GetTrip().HideGoalTip();
		scTel.ShowStory();
		switch(winLevel)
		{
		case 0:
			// 실패
			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft6( gi.IsLangKr() ? "아직 몸이 덜 풀린 모양이야. 좀 더 분발해서 다시 해 봐. 홈런이나 히트 3개만 치면 돼." : (gi.IsLangEn() ? "Maybe you're not warmed up yet. Now, try again. You just need to hit 3 homeruns or hits." : "まだ、体が温まってないみたいだぞ。 もうちょっと頑張ってやってみな。 ホームランかヒット3本でいいからさ。") );
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			gi.thisObj.SendMessage("ShowDlgChoice",gi.GetText (gi.TXT_ASK_CHALLENGE) );
			while( !gi.isInputAvail ) yield return null;
			// As in the other retry dialogs, 1 restarts with the same goal tip and any other value
			// fades out to "Story".
			if(gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "히트나 홈런 3개" : (gi.IsLangEn() ? "3 hits or homeruns" : "ヒットかホームラン3本"), 10 );
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut","Story");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// 성공
			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft6( gi.IsLangKr() ? "제법인데? 이번엔 진짜 테스트니까 10개의 공 중에 홈런을 최대한 많이 쳐보도록 해." : (gi.IsLangEn() ? "Not bad! Now, this is the real test. Try to hit as many homeruns as you can. You'll have 10 balls thrown to you." : "なかなかやるな？今回が本番テストだから、10球中できるだけホームランをたくさん打ってみてくれ！") );
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
			// The tip dialog is awaited, so the homerun goal appears only after it is closed.
			yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_01_03"));
			scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 10 );
			scTel.SetCurScene("SCENE_01_01_03");
			scTel.SetEndScene("SCENE_01_01_04");
			Camera.main.SendMessage("GoRematch");
			break;
		}
		scTel.HideStory();
	}
	
	/// <summary>
	/// Result of the homerun test, the last test of the first chapter. It records the clear at
	/// archive index 0 and leads on to SCENE_01_02_01.
	/// </summary>
	public IEnumerator SCENE_01_01_04 (int winLevel)
	{
		scTel.GetTrip().HideGoalTip();
		scTel.ShowStory();
		switch(winLevel)
		{
		case 0:
			// 실패
			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft6( gi.IsLangKr() ? "설마 이 정도 실력이 다는 아니겠지? 크래쉬존을 맞춰야만 통과할 수 있다구." : (gi.IsLangEn() ? "Is this the best you can do? You need to hit the crash zone to pass the test." : "まさか、これがお前の実力ではないよな？クラッシュゾーンを打たないと通過できないぞ。" ));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			gi.thisObj.SendMessage("ShowDlgChoice",gi.GetText (gi.TXT_ASK_CHALLENGE) );
			while( !gi.isInputAvail ) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 10 );
				Camera.main.SendMessage("GoRematch");
			}
			else
				Camera.main.SendMessage("StartFadeOut","Story");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// 성공
			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.SUNNY) );
			yield return new WaitForSeconds (0.3f);
			scTel.TalkLeft6( gi.IsLangKr() ? "잘했어. 하지만 우쭐하지 말라구. 아마추어들도 다 하는거잖아." : (gi.IsLangEn() ? "You did well, but don't let it get to your head. This is easy, even for amateurs." : "なかなかやるな。 しかし調子に乗るな。 これくらいは、アマチュアでもやってのけるからな。" ));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );

			// 챕터 이펙트 결산
			int ep = 0;//story_1_1
			int ch = 1;
			
			// Raises episode 1's clear flag to at least 1; SCENE_01_02_03 later raises it to at
			// least 2.
			if ( gi.storyClearFlags[ep] < 1 )
				gi.storyClearFlags[ep] = 1;
		
			string rewardMsg = string.Empty;
			// Same rule as in SCENE_01_02_03, here for archive index 0: rewards are paid only when
			// winLevel is greater than the stored value, and that value is then replaced by
			// winLevel.
			if( gi.GetStoryArchive(ep,0) < winLevel )
			{
				rewardMsg += RewardChapterClear( 0, winLevel);
				rewardMsg += RewardEpisodeClear( 0, winLevel);
				rewardMsg += RewardAllGold( 0, winLevel);
				if( !gi.isOnline )
					rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				gi.SetStoryArchive(ep,0,winLevel);
			}
			else
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			
			gi.SaveStoryInfo();
		
			// Unlike SCENE_01_02_03, the story layer stays shown while this result dialog is up;
			// the dialog is awaited so dlgChoiceNum is set below.
			yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, rewardMsg));
		
			if( gi.dlgChoiceNum == story_dlg_result.NEXT )
			{
				gi.selectedEpisode = 0;
				gi.selectedChapter = 1;
				gi.SaveStoryInfo();
				// Starts the next chapter's opening by a message; yield break skips the HideStory
				// call at the end.
				SendMessage("SCENE_01_02_01");
				yield break;
			}
			else if( gi.dlgChoiceNum == story_dlg_result.RETRY)
			{
				scTel.GetTrip().ShowGoalTip( gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 10 );
				Camera.main.SendMessage("GoRematch");
			}
			else
			{
				// The exit path also saves the chapter selection before fading out, just as the
				// next path does.
				gi.selectedEpisode = 0;
				gi.selectedChapter = 1;
				gi.SaveStoryInfo();
				Camera.main.SendMessage("StartFadeOut","Story");
			}
			break;
		}
		// Reached by the fail branch, the retry and exit paths, and unmatched winLevel values.
		scTel.HideStory();
	}
}
