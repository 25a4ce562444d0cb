/*
 * Plays story dialogue scenes as Unity coroutines. Each scene shows characters through scTel,
 * picks each line's text with gi.IsLangKr and gi.IsLangEn (Japanese is the fallback), and pauses
 * for a touch or a timeout before the next line. Setup scenes hand control on: they call another
 * scene with SendMessage, or they post StartGame or GoRematch to the main camera. Result scenes
 * take a winLevel. Zero offers a challenge choice. A win raises gi.storyClearFlags, grants rewards
 * once per better result, saves, and routes on the result dialog's NEXT, RETRY or EXIT. Dialog
 * answers in gi.dlgChoiceNum are read only after the wait for input ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public partial class story_ep_01 : MonoBehaviour {

// ------------------------------------------------------------------------- //
// Story
// ------------------------------------------------------------------------- //
	public virtual IEnumerator SCENE_01_05_07(int winLevel) {
		// The goal tip is hidden first so it does not sit over the dialogue. A winLevel of 0 takes
		// the short loss branch below. Any other value falls through to the win dialogue and the
		// reward step.
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();

		// The game_controller is fetched from the main camera once, up front. The loss branch and
		// the RETRY branch both restart play through it with the same three calls.
		var gc = (game_controller)Camera.main.GetComponent(typeof(game_controller));

		if (winLevel==0) {
			// StartCoroutine_Auto is not yielded here, so the fade runs in the background. The
			// fixed 0.3 s wait gives it time to finish before the text appears. The same
			// fade-then-wait pair recurs throughout the file.
			scTel.StartCoroutine_Auto( scTel.FadeInCharLeft(story_teller.SUNNY) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkRight2(
			    gi.IsLangKr() ? "아이참~ 역시 예고홈런은 어렵네. 시범 보여주는 것도 쉽지가 않아." : 
			    gi.IsLangEn() ? "Ah… Called homeruns sure are tough. It's not easy to give you a demonstration." :
			    "はぁ・・・やっぱり予告ホームランは難しいっ。 お手本見せるのも、簡単じゃないわね。"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();

			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
			yield return new WaitForSeconds(0.3f);
			scTel.HideStory();

			// The choice dialog is opened by message, and SendMessage returns at once. The
			// coroutine therefore polls gi.isInputAvail each frame and reads gi.dlgChoiceNum only
			// once the poll ends.
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail)
				yield return null;

			// Choice 1 accepts the challenge. The goal tip is shown again, then GoRematch,
			// FlipCyclingAll and GoCalledEvent are called in that order, the same sequence the
			// RETRY path uses below. Any other choice fades back to the story screen.
			if (gi.dlgChoiceNum==1) {
				scTel.GetTrip().ShowGoalTip(
				    gi.IsLangKr() ? "최대한 연속으로 예고홈런 성공하기" :
				    gi.IsLangEn() ? "Hit as many called homeruns as you can." : 
				    "できるだけ多く連続で予告ホームランに成功する", 0);
				gc.GoRematch();
				gc.scCyclingController.FlipCyclingAll();
				gc.GoCalledEvent();
				
			} else {
				Camera.main.SendMessage("StartFadeOut", "Story");
			}

			yield break;
		}



		scTel.StartCoroutine_Auto( scTel.FadeInCharLeft(story_teller.SUNNY) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "어때 잘 알겠어?" : 
		    gi.IsLangEn() ? "Did you see that?" : 
		    "どう？分かった？"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();

		// Only winLevel 3 gets the two-line praise. Values 1, 2 or any other nonzero value take
		// the shorter reply.
		if (winLevel==3) {
			scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.Anderson) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft2(
			    gi.IsLangKr() ? "그런데 너 굉장해! 예고홈런을 연속으로 그렇게 많이 치다니." : 
			    gi.IsLangEn() ? "Anyway, you're incredible. I can't believe you can hit that many called homeruns in a row!" : 
			    "す、すげぇーなお前！予告ホームランをあれだけ連続で打てるなんて！"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

			scTel.TalkLeft2(
			    gi.IsLangKr() ? "아무튼 많은 도움이 됐어." : 
			    gi.IsLangEn() ? "Well, you helped me a lot." : 
			    "とにかくとても助けになった！"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
		}
		else {
			scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.Anderson) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft2(
			    gi.IsLangKr() ? "어? 으..응. 꽤 도움이 된 거 같군." : 
			    gi.IsLangEn() ? "What? Um… Yeah. I guess I did." : 
			    "お？う、うん。 助けになったと思う。"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
		}

		scTel.StartCoroutine_Auto( scTel.OverlapCharLeft(story_teller.SUNNY) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "마구도 곧 던질 수 있을테니까 조급해 하지 말아. 그럼 나 먼저 가볼께." : 
		    gi.IsLangEn() ? "You'll be able to throw special pitches too, so be patient. Well, I gotta go." : 
		    "魔球もすぐ投げれるようになるから、そんな焦らなくていいよ。 じゃ、お先に"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();

		// SUNNY slides out before Anderson fades in alone for the closing aside. Each change gets
		// its own 0.3 s wait so the two transitions do not overlap.
		scTel.StartCoroutine_Auto(scTel.SlideOutChar());
		yield return new WaitForSeconds(0.3f);

		scTel.StartCoroutine_Auto(scTel.FadeInCharRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft6(
		    gi.IsLangKr() ? "저 녀석..." : 
		    gi.IsLangEn() ? "Hmm…she is…" : 
		    "あ、あいつ"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.TalkLeft6(
		    gi.IsLangKr() ? "귀여운데?" : 
		    gi.IsLangEn() ? "kind of cute?" : 
		    "かわいいなぁ"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();

		// Progress only moves forward. Episode 0's clear flag is raised to 5 if it is lower and is
		// never lowered here, so a replay cannot undo progress already recorded.
		var ep = 0; var ch = 5;
		if(gi.storyClearFlags[ep] < ch) gi.storyClearFlags[ep] = ch;

		var rewardMsg = string.Empty;
		// Rewards are granted only when winLevel beats the stored archive value for index 4.
		// Example: stored 2 with winLevel 3 adds the chapter, episode and all-gold texts and
		// stores 3. A replay at winLevel 2 or lower only appends the already-rewarded text. The
		// archive index (4) is one less than the clear flag (5).
		if(gi.GetStoryArchive(0, 4) < winLevel) {
			rewardMsg += RewardChapterClear(4, winLevel);
			rewardMsg += RewardEpisodeClear(4, winLevel);
			rewardMsg += RewardAllGold(4, winLevel);
			// When gi.isOnline is false, an extra notice is appended to the reward text. The
			// archive value is still stored in that case.
			if(!gi.isOnline)
				rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
			gi.SetStoryArchive(0, 4, winLevel);
		} else {
			rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
		}

		// Saving before the result dialog keeps the clear flag and archive value whichever option
		// the player picks next.
		gi.SaveStoryInfo();

		// ShowDlgResult receives winLevel-1, so winLevel 1 is passed as 0 and winLevel 3 as 2. The
		// dialog is yielded on, so dlgChoiceNum is read only after it closes.
		yield return scTel.StartCoroutine_Auto( scTel.ShowDlgResult(winLevel-1, rewardMsg) );
		var choice = gi.dlgChoiceNum;
		// NEXT selects episode 0, chapter 5 and queues SCENE_01_06_01 as the direct scene before
		// fading to the story screen. EXIT saves the same selection but passes null to
		// SetDirectScene. A choice matching none of the three leaves the coroutine with nothing
		// further done.
		if (choice == story_dlg_result.NEXT) {
			gi.selectedEpisode = 0; gi.selectedChapter = 5;
			gi.SaveStoryInfo();
			scTel.SetDirectScene("SCENE_01_06_01");
			Camera.main.SendMessage("StartFadeOut", "Story");
			yield break;
		}
		if (choice == story_dlg_result.RETRY) {
			scTel.GetTrip().ShowGoalTip(
			    gi.IsLangKr() ? "최대한 연속으로 예고홈런 성공하기" :
			    gi.IsLangEn() ? "Hit as many called homeruns as you can." : 
			    "できるだけ多く連続で予告ホームランに成功する", 0);
			gc.GoRematch();
			gc.scCyclingController.FlipCyclingAll();
			gc.GoCalledEvent();
			yield break;
		}
		if (choice == story_dlg_result.EXIT) {
			gi.selectedEpisode = 0; gi.selectedChapter = 5;
			gi.SaveStoryInfo();
			scTel.SetDirectScene(null);
			Camera.main.SendMessage("StartFadeOut", "Story");
		}
	}

	/// <summary>
	/// Runs a two-line exchange, then chains straight into SCENE_01_03_01 by SendMessage. That
	/// scene's challenge choice therefore follows directly from this one.
	/// </summary>
	public virtual IEnumerator SCENE_01_04_01() {
		scTel.ShowStory();
		scTel.StartCoroutine_Auto( scTel.SlideInCharLeft(story_teller.Anderson) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "하하. 걱정말라구. 저런 비호감 안경잡이 녀석쯤이야..." : 
		    gi.IsLangEn() ? "Ha ha, don't worry. I can beat that nerdy guy..." : 
		    "ハハ。 心配しなくてもいいさ！あんなくそメガネぐらい・・・"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();

		// SlideInRight is yielded on rather than started in the background, so the fade-out below
		// waits until this line has finished.
		yield return scTel.StartCoroutine_Auto(scTel.SlideInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2,
		    gi.IsLangKr() ? "홈런수로만 쳐도 그놈의 안경은 제가 가져도 되겠네요." : 
		    gi.IsLangEn() ? "Since I'm the victor, could I have that nerdy glasses you're wearing?" : 
		    "ホームラン数だけ上回ったら、そのメガネは僕が持ってもいいんですよね？", 0f));

		scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();
		SendMessage("SCENE_01_03_01");
	}

	public virtual IEnumerator SCENE_01_04_02() {
		scTel.ShowStory();
		scTel.StartCoroutine_Auto( scTel.SlideInCharRight(story_teller.SUNNY) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(
		    gi.IsLangKr() ? "잠깐. 대전모드는 처음이잖아? 간단히 설명해줄테니 잘 들어야 해." : 
		    gi.IsLangEn() ? " Wait. It's your first time in the match mode. I'm going to explain briefly, so listen carefully." : 
		    "待って。 対戦モードは初めてじゃない？ 簡単に説明するから、よーく聞いて！"
		);
		// These three tutorial lines replace one another without ClearTalk between them, each
		// waiting for a touch. The talk is cleared only before the speaker changes.
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.TalkLeft2(
		    gi.IsLangKr() ? "홈런을 치면 상대에게 데미지를 줄 수 있어. 상대 HP를 먼저 소모시키는 쪽이 승리하는 게임이야." : 
		    gi.IsLangEn() ? "You can hurt your opponent by hitting a homerun. The first person to eliminate the opponent's HP wins." : 
		    "ホームランを打つと相手にダメージを与えれるのよ。 相手のHPを先になくした方がゲームの勝利者になるの。"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.TalkLeft2(
		    gi.IsLangKr() ? "잠시 후 나오는 [TIP]을 잘 읽고 게임 룰을 익히도록 해." : 
		    gi.IsLangEn() ? "Make sure you read the [Tips] carefully and learn the rules." : 
		    "後から出る[TIP]をよーく読んで、ゲームルールを覚えてね"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		
		scTel.StartCoroutine_Auto( scTel.OverlapCharLeft(story_teller.Anderson) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "하하. 걱정말라구. 저런 비호감 안경잡이 녀석쯤이야..." : 
		    gi.IsLangEn() ? "Ha ha, don't worry. I can beat that nerdy guy..." : 
		    "ハハ。 心配しなくてもいいさ！あんなくそメガネぐらい・・・"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();

		yield return scTel.StartCoroutine_Auto(scTel.SlideInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2,
		    gi.IsLangKr() ? "제 HP의 1/5만 줄어도 제가 진걸로 하죠. 그것조차 당신한테는 힘겹겠지만." : 
		    gi.IsLangEn() ? "Look, if my HP gets reduced by 1/5, I'll accept my defeat. It won't be easy, though." : 
		    "僕のHPの1/5を減らしたら僕の負けとしましょう。 それすらあなたには大変でしょうけど。", 0f));

		scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();
		// Hands off to SCENE_01_04_02_re, which holds only the tip and the game start. Retries
		// from SCENE_01_04_03 can re-enter there without replaying this dialogue.
		SendMessage("SCENE_01_04_02_re");
	}

	public virtual IEnumerator SCENE_01_04_02_re() {
		scTel.ShowStory();
		// The tip dialog is yielded on, so the goal tip and the game start come only after it
		// closes.
		yield return scTel.StartCoroutine_Auto( scTel.ShowDlgTip("SCENE_01_04_02") );
		scTel.GetTrip().ShowGoalTip(
		    gi.IsLangKr() ? "블랙의 HP 1/5 소모" :
		    gi.IsLangEn() ? "Reduce Alvarez's HP by 1/5" : 
		    "ブラックのHP1/5を減らす", 0);

		scTel.HideStory();

		// Current and end scenes are set before StartGame is sent. The match is then tagged with
		// this scene, and SCENE_01_04_03 is named as the end scene.
		scTel.SetCurScene("SCENE_01_04_02");
		scTel.SetEndScene("SCENE_01_04_03");
		Camera.main.SendMessage("StartGame");
	}

	public virtual IEnumerator SCENE_01_04_03(int winLevel) {
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();

		// winLevel 0 is the loss branch and values 1 through 4 share the win branch. Any other
		// value skips both and only reaches HideStory at the end.
		switch(winLevel) {
		case 0 :
			scTel.StartCoroutine_Auto( scTel.FadeInCharRight(story_teller.BLACK) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft1(
			    gi.IsLangKr() ? "이거 뭐 상대가 되지 않는군요. 주제파악부터 하시는게 어떻습니까?" : 
			    gi.IsLangEn() ? "Well, you're not that good after all. Why don't you learn your place first?" : 
			    "これはこれは、相手になりませんね。 まずは自分の実力から見直した方がいいのではありませんか？"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();

			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
			yield return new WaitForSeconds(0.3f);

			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail)
				yield return null;

			// Accepting hides the story, sets SCENE_01_04_02_re as the begin scene and fades out
			// with OnVSGameOver, skipping the pre-match dialogue. Declining fades to the story
			// screen and then falls through to HideStory below.
			if (gi.dlgChoiceNum==1) {
				scTel.HideStory();
				scTel.SetBeginScene("SCENE_01_04_02_re");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			} else {
				Camera.main.SendMessage("StartFadeOut", "Story");
			}

			break;

		case 1:case 2:case 3:case 4:

			scTel.StartCoroutine_Auto( scTel.FadeInChar(story_teller.BLACK) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft6(
			    gi.IsLangKr() ? "전력을 다하진 않았지만 이정도까지 따라붙은 것은 제법이군요. 얕잡아 본건 사과해야겠네요." : 
			    gi.IsLangEn() ? "I didn't give you my all, but you still proved your skills. Sorry for underestimating you." : 
			    "全力を使ったわけではありませんが、ここまで追いつくとは・・・ さすがですね。 見下したことお詫びいたします。"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();

			scTel.StartCoroutine_Auto( scTel.FadeInCharAngry(story_teller.BLACK) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft6(
			    gi.IsLangKr() ? "하지만 듀얼볼은 이제부터가 진짜입니다. 마지막 선물을 드리죠." : 
			    gi.IsLangEn() ? "But, from now on, you'll be really playing duel ball. Please accept my last gift..." : 
			    "しかし、デュエルボールはこれからが本番です。 最後にプレゼントを1つ渡します。"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();

			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
			yield return new WaitForSeconds(0.3f);
			// The pitcher's magic ball list is replaced with a single entry set up as "Ghost". The
			// pitching style is then set up again before the camera is told to run
			// StorySceneAlvarezMagicBall.
			gi.pitcherInfo.magicBalls = new Pitching[1];
			gi.pitcherInfo.magicBalls[0] = new Pitching();
			gi.DUMMY_SetMagicBall(gi.pitcherInfo.magicBalls[0], "Ghost");

			var scPitcher = (pitcher_controller)GameObject.FindWithTag("Pitcher").GetComponent(typeof(pitcher_controller));
			scPitcher.SetupPitchingStyle(scPitcher.ci.leftPitcher, scPitcher.ci.pitchStyle);

			Camera.main.SendMessage("StorySceneAlvarezMagicBall");
			// SendMessage returns as soon as its handler returns, so this fixed 6 s wait is what
			// holds the story while the camera-side sequence plays.
			yield return new WaitForSeconds(6);
			Camera.main.SendMessage("HideStrikeZone");
			Camera.main.SendMessage("StartFadeOut", string.Empty);

			yield return new WaitForSeconds(1);
			scTel.StartCoroutine_Auto( scTel.Explain(
			    gi.IsLangKr() ? "뭐지.. 이 엄청난 볼은." : 
			    gi.IsLangEn() ? "What was that…? That was incredible." : 
			    "な・・・なんだ。 このすごいボールは"
			) );
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

			// The treasure fade is yielded on, and the frustration sound plays only once the image
			// is in.
			yield return scTel.StartCoroutine_Auto( scTel.FadeInTreasure(story_teller.TREASURE_LOSER) );
			sfx.Play(play_sound.SFX_FRUSTRATION);
			yield return new WaitForSeconds(0.3f);

			scTel.StartCoroutine_Auto( scTel.HideExplain() );
			yield return new WaitForSeconds(1);

			scTel.StartCoroutine_Auto( scTel.Explain(
			    gi.IsLangKr() ? "손가락 하나 움직일 수 없었다." : 
			    gi.IsLangEn() ? "I couldn't even move my fingers." : 
			    "指1本すら動けなかったぜ"
			) );
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

			scTel.StartCoroutine_Auto( scTel.HideExplain() );
			yield return new WaitForSeconds(0.5f);
			scTel.StartCoroutine_Auto( scTel.FadeOutTreasure() );
			yield return new WaitForSeconds(1);

			scTel.HideStory();

			// Same forward-only progress update as the chapter-5 result, here raising the flag to
			// 4 and using archive index 3. Example: stored archive 1 with winLevel 2 grants
			// rewards and stores 2.
			var ep = 0; var ch = 4;
			if(gi.storyClearFlags[ep] < ch) gi.storyClearFlags[ep] = ch;

			var rewardMsg = string.Empty;
			if(gi.GetStoryArchive(0, 3) < winLevel) {
				rewardMsg += RewardChapterClear(3, winLevel);
				rewardMsg += RewardEpisodeClear(3, winLevel);
				rewardMsg += RewardAllGold(3, winLevel);
				if(!gi.isOnline)
					rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				gi.SetStoryArchive(0, 3, winLevel);
			} else {
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			}

			gi.SaveStoryInfo();

			yield return scTel.StartCoroutine_Auto( scTel.ShowDlgResult(winLevel-1, rewardMsg) );
			var choice = gi.dlgChoiceNum;
			if (choice == story_dlg_result.NEXT) {
				gi.selectedEpisode = 0; gi.selectedChapter = 4;
				gi.SaveStoryInfo();
				scTel.SetDirectScene("SCENE_01_05_01");
				Camera.main.SendMessage("StartFadeOut", "Story");
				yield break;
			}
			// RETRY takes the same route as accepting the challenge after a loss: begin scene
			// SCENE_01_04_02_re, then the OnVSGameOver fade.
			if (choice == story_dlg_result.RETRY) {
				scTel.HideStory();
				scTel.SetBeginScene("SCENE_01_04_02_re");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			if (choice == story_dlg_result.EXIT) {
				gi.selectedEpisode = 0; gi.selectedChapter = 4;
				gi.SaveStoryInfo();
				scTel.SetDirectScene(null);
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			break;
		}

		// Reached after a declined challenge, after a win whose dialog choice was EXIT or matched
		// nothing, and for winLevel outside 0 to 4. The NEXT, RETRY and accept paths leave earlier
		// with yield break.
		scTel.HideStory();
	}

	public virtual IEnumerator SCENE_01_03_01() {
		scTel.ShowStory();
		scTel.StartCoroutine_Auto( scTel.FadeInCharAngryRight(story_teller.VICTOR) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft5(
		    gi.IsLangKr() ? "에이 그만둬! 그만둬! 이런 녀석과 함께 훈련하다니, 시간 아깝다." : 
		    gi.IsLangEn() ? "Oh, I'm done! I'm done! Why the hell should I waste my time on this bumbling bozo?" : 
		    "에잇 관뒀다! 관둬! 이런 놈과 훈련하다니 내가 시간 낭비했지."
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.TalkLeft5(
		    gi.IsLangKr() ? "너도 실력이 이정도라니, 능력도 별 볼일 없어 보이고..." : 
		    gi.IsLangEn() ? "The way you play's so pitiful... your ability can't be all that impressive either..." : 
		    "너도 본때가 이렇게나 대단치 않은데 실력이 대단할리가 없지..."
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		// There is no wait after this FadeOutChar, unlike the other scenes, so the choice dialog
		// opens while the character is still fading.
		scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
		while(!gi.isInputAvail)
			yield return null;

		// Choice 1 shows the goal tip and sends GoRematch to the camera. Any other choice fades to
		// the story screen. HideStory runs after either branch.
		if (gi.dlgChoiceNum==1) {
			scTel.GetTrip().ShowGoalTip(
			    gi.IsLangKr() ? "홈런 3개 이상" : 
			    gi.IsLangEn() ? "More than 3 homeruns" : 
			    "ホームラン3本以上", 9);
			Camera.main.SendMessage("GoRematch");
		} else {
			Camera.main.SendMessage("StartFadeOut", "Story");
		}

		scTel.HideStory();
	}

	public virtual IEnumerator SCENE_01_03_02(int winLevel) {
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();

		// Result of the three-homerun goal. winLevel 0 re-offers the challenge, and 1 to 4 record
		// chapter 3 progress using archive index 2. Other values only hide the story.
		switch(winLevel) {
		case 0 :
			scTel.StartCoroutine_Auto( scTel.FadeInCharRight(story_teller.VICTOR) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft6(
			    gi.IsLangKr() ? "구제불능인 녀석이군. 홈런 3개도 못치다니." : 
			    gi.IsLangEn() ? "Ugh, you're hopeless. You can't even hit 3 homeruns." : 
			    "救いようのない奴だ。 ホームラン3本も打てないなんて"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();

			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail)
				yield return null;

			if (gi.dlgChoiceNum==1) {
				scTel.GetTrip().ShowGoalTip(
				    gi.IsLangKr() ? "홈런 3개 이상" : 
				    gi.IsLangEn() ? "More than 3 homeruns" : 
				    "ホームラン3本以上", 9);
				Camera.main.SendMessage("GoRematch");

			} else {
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			
			break;

		case 1:case 2:case 3:case 4:
			scTel.StartCoroutine_Auto( scTel.FadeInCharAngryRight(story_teller.VICTOR) );
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft5(
			    gi.IsLangKr() ? "으윽! 정말로 성공할 줄은..." : 
			    gi.IsLangEn() ? "No way! I can't believe you did it…" : 
			    "うわあ！本当に成功するとは"
			);
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
			// The fade-out is not waited on, so the reward step and the result dialog begin while
			// it is still running.
			scTel.StartCoroutine_Auto( scTel.FadeOutChar() );

			var ep = 0; var ch = 3;
			if(gi.storyClearFlags[ep] < ch) gi.storyClearFlags[ep] = ch;

			var rewardMsg = string.Empty;
			// Rewards follow the same rule as the other result scenes. Example: stored 0 with
			// winLevel 1 grants them and stores 1, while a later winLevel 1 only shows the
			// already-rewarded text.
			if(gi.GetStoryArchive(0, 2) < winLevel) {
				rewardMsg += RewardChapterClear(2, winLevel);
				rewardMsg += RewardEpisodeClear(2, winLevel);
				rewardMsg += RewardAllGold(2, winLevel);
				if(!gi.isOnline)
					rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				gi.SetStoryArchive(0, 2, winLevel);
			} else {
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			}

			gi.SaveStoryInfo();

			yield return scTel.StartCoroutine_Auto( scTel.ShowDlgResult(winLevel-1, rewardMsg) );
			// NEXT saves chapter 3 as selected and queues SCENE_01_04_01 as the direct scene.
			// RETRY restarts with GoRematch. Any other choice, EXIT included, saves chapter 3 and
			// fades out without calling SetDirectScene.
			if (gi.dlgChoiceNum == story_dlg_result.NEXT) {
				gi.selectedEpisode = 0; gi.selectedChapter = 3;
				gi.SaveStoryInfo();

				gi.selectedEpisode = 0;
				scTel.SetDirectScene("SCENE_01_04_01");
				Camera.main.SendMessage("StartFadeOut", "Story");
				yield break;
			}
			if (gi.dlgChoiceNum == story_dlg_result.RETRY) {
				scTel.GetTrip().ShowGoalTip(
				    gi.IsLangKr() ? "홈런 3개 이상" : 
				    gi.IsLangEn() ? "More than 3 homeruns" : 
				    "ホームラン3本以上", 9);
				Camera.main.SendMessage("GoRematch");
			} else {
				gi.selectedEpisode = 0; gi.selectedChapter = 3;
				gi.SaveStoryInfo();
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			break;
		}

		scTel.HideStory();
	}

	public virtual IEnumerator SCENE_01_02_01() {
		// This scene needs the single level. From any other level it registers itself as the begin
		// scene and SCENE_01_02_02 as the end scene. It then sets up a one-slot roster and a
		// pitcher with one level-0 Four Seam pitch and no magic balls, loads single and stops
		// here.
		if(Application.loadedLevelName!="single") {
			scTel.SetBeginScene("SCENE_01_02_01");
			scTel.SetEndScene("SCENE_01_02_02");

			gi.curChar = gi.originChars[story_teller.Anderson].Clone();
			gi.pitcherInfo = gi.originChars[story_teller.VICTOR].Clone();
			gi.pitcherName = gi.pitcherInfo.charName;
			
			gi.slots = new CharInfo[1];
			gi.slots[0] = gi.curChar.Clone();
			gi.selectedSlot = 0;
			gi.defaultStageName = "stage_z";
			
			gi.pitcherInfo.pitchings = new Pitching[1];
			gi.pitcherInfo.pitchings[0] = new Pitching();
			gi.pitcherInfo.pitchings[0].lv = 0;
			gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");
			gi.pitcherInfo.magicBalls = null;

			gi.gameMode = game_info.GAMEMODE_SINGLE;
			Application.LoadLevel("single");
			// The flag is set on the loading path only. It is read at the end of this method to
			// choose StartGame over GoRematch.
			isScene02NewLoading = true;
			yield break;
		}

		// On the single level the asset bundle is loaded and waited for before any character
		// appears. The second scale is then set to 1.
		yield return scTel.StartCoroutine_Auto( scTel.LoadRes("story_1_2.ab") );
		scTel.SetSecondScale(1f);

		scTel.ShowStory();
		scTel.StartCoroutine_Auto( scTel.SlideInCharLeft(story_teller.Anderson) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "하하! 어때? 천재의 실력이!" : 
		    gi.IsLangEn() ? "Ha ha! Did you see that? That's the skill of a prodigy!" : 
		    "ハハハ！見たか？天才の実力を！"
		);
		// Lines here advance on a touch or after the given seconds, 10 for most and 5 for the last
		// two, so the scene can play through without input.
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.SUNNY) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft4(
		    gi.IsLangKr() ? "(홈런 몇 개로 천재라고 하기는 좀...)" : 
		    gi.IsLangEn() ? "(It was just a few homeruns…)" : 
		    "(ホームラン何本で天才って・・・）"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.VICTOR) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft4("...");
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharLeft(story_teller.Anderson) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "자. 이제 계약서나 쓰러 가자고." : 
		    gi.IsLangEn() ? "Now, let's go and sign the contract." : 
		    "じゃ、契約書にサインしに行こう！"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.VICTOR) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft4(
		    gi.IsLangKr() ? "자. 이제 다음 테스트로 넘어간다." : 
		    gi.IsLangEn() ? "Now, let's get on with the next stage of the tryout." : 
		    "じゃあ、次のテストだ"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharLeft(story_teller.Anderson) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(
		    gi.IsLangKr() ? "계약금은 얼마로 하는게 좋을까?" : 
		    gi.IsLangEn() ? "How much should I ask for the down payment?" : 
		    "契約金はいくらにしようかしら～"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.VICTOR) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft4(
		    gi.IsLangKr() ? "다음은 콤보와 크래시 존에 대한 테스트다." : 
		    gi.IsLangEn() ? "Now, it's time to test your combo and crash zone skills." : 
		    "次はコンボとクラッシュゾーンのテストだ。"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(5));
		scTel.ClearTalk();

		scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.SUNNY) );
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft4(
		    gi.IsLangKr() ? "자.. 잠깐 너희들 서로 듣기는 하는거야?" : 
		    gi.IsLangEn() ? "Um, are you guys listening to each other?" : 
		    "ま・・・待って！ あなた達お互いの話聞いてるの？"
		);
		yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(5));
		scTel.ClearTalk();
		scTel.StartCoroutine_Auto( scTel.FadeOutChar() );
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();

		// The HUD is slid out before the tip dialog. The tip is yielded on, so the goal tip and
		// the game start wait for it to close.
		Camera.main.SendMessage("ShowHUDSlideOut");
		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_01_02_01"));
		scTel.GetTrip().ShowGoalTip(
		    gi.IsLangKr() ? "3연속 홈런 콤보" : 
		    gi.IsLangEn() ? "3 homerun combo" : 
		    "3連続ホームランコンボ", 9);

		// Current and end scenes are set again here because this part also runs when the level was
		// already loaded and the block above was skipped.
		scTel.SetCurScene("SCENE_01_02_01");
		scTel.SetEndScene("SCENE_01_02_02");
		// A run that came through the level load above starts a fresh game. Otherwise GoRematch is
		// sent instead.
		if(isScene02NewLoading)
			Camera.main.SendMessage("StartGame");
		else
			Camera.main.SendMessage("GoRematch");
	}
}
