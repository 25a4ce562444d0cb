/*
 * Plays the story dialogue after each of three practice matches through the numbered OnScript
 * coroutines. Each one shows the story layer, hides the goal tip, then branches on its result
 * argument. A failed result shows a short line, hides the story and polls for a choice that either
 * restarts the match with the same goal tip or fades out to "Story". A passed result teaches the
 * next rule, sets a new goal tip, scene keys and skill values, and restarts the match; the third
 * script instead settles chapter rewards and offers next, retry or exit. Every text picks Japanese
 * unless IsLangKr or IsLangEn is true, English when IsLangEn is true, and Korean otherwise.
 */
using UnityEngine;
using System.Collections;

public partial class
story_ep_01 : MonoBehaviour
{
	// Script
	IEnumerator
	OnScript_1(int clearType)
	{
		// Runs after the first match. CHAPTER_CLEAR_NONE and CHAPTER_CLEAR_WHITE both lead to the
		// same retry prompt with different lines, and any other clearType continues to the cycling
		// homerun lesson.
		scTel.ShowStory ();

		// Trip
		scTel.GetTrip ().HideGoalTip ();

		// Chapter Clear
		{
			// -- not cleared
			if(clearType == game_info.CHAPTER_CLEAR_NONE)
			{
				// The fade is started without waiting on it, so the 0.3 second wait below is what
				// lets it play before the first line of talk appears.
				scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
				yield return new WaitForSeconds( 0.3f);
				scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
					"あら、オートターゲットを使って打たなきゃいけないのに、忘れてた。 もう1回やってみるね。" : gi.IsLangEn () ?
					"I have to use auto target to hit the ball, but I forgot. Let me try again." :
					"오토타겟을 사용해서 쳐야하는데 깜빡 했네. 다시 해볼께.");
				// Yielding on the started coroutine holds this script until WaitForTouch finishes,
				// so each line stays up until the player touches.
				yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
				scTel.ClearTalk ();
				scTel.StartCoroutine_Auto( scTel.FadeOutChar ());
				yield return new WaitForSeconds (0.3f);
				scTel.HideStory ();
				// The choice dialog is opened by message, so its answer is read back through gi
				// fields rather than returned.
				gi.thisObj.SendMessage ("ShowDlgChoice", gi.GetText (gi.TXT_ASK_CHALLENGE));
				// Polls once per frame until gi.isInputAvail is true; gi.dlgChoiceNum is only read
				// after that.
				while(!gi.isInputAvail)
					yield return 0;
				// A choice of 1 restarts the match with the goal tip passed 3; any other value
				// fades out to "Story" and drops the retry.
				if( gi.dlgChoiceNum == 1)
				{
					scTel.GetTrip().ShowGoalTip( (!gi.IsLangKr()&&!gi.IsLangEn()) ? "オートターゲットで2回ホームラン" : gi.IsLangEn()?"Hit 2 homeruns with auto target" : "오토타겟으로 2회 홈런",3);
					Camera.main.SendMessage("GoRematch");
				}
				else
				{
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				// Ends the coroutine so the lesson and save steps below run only when clearType
				// matched neither branch.
				yield break;
			}
			// -- perfect
			if(clearType == game_info.CHAPTER_CLEAR_WHITE)
			{
				// Same flow as the branch above with a different line; the retry goal tip and its
				// argument 3 are identical.
				scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
				yield return new WaitForSeconds( 0.3f);
				scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
					"あら～あたし本当は上手なのに、緊張したみたい。 も、もう一回！" : gi.IsLangEn () ?
					"Ah… I usually do better, but I'm kind of nervous. I'll try again." :
					"아이참~ 원래 잘하는데 긴장했나봐. 다시 해볼께.");
				yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
				scTel.ClearTalk ();
				scTel.StartCoroutine_Auto( scTel.FadeOutChar ());
				yield return new WaitForSeconds (0.3f);
				scTel.HideStory ();
				gi.thisObj.SendMessage ("ShowDlgChoice", gi.GetText (gi.TXT_ASK_CHALLENGE));
				while(!gi.isInputAvail)
					yield return 0;
				if( gi.dlgChoiceNum == 1)
				{
					scTel.GetTrip().ShowGoalTip( (!gi.IsLangKr()&&!gi.IsLangEn()) ? "オートターゲットで2回ホームラン" : gi.IsLangEn()?"Hit 2 homeruns with auto target" : "오토타겟으로 2회 홈런",3);
					Camera.main.SendMessage("GoRematch");
				}
				else
				{
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				yield break;
			}
		}

		// ShowHUDSlideOut is sent only on this pass path; neither retry branch sends it.
		Camera.main.SendMessage ("ShowHUDSlideOut");
		scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
		yield return new WaitForSeconds( 0.3f);
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"よーし！ スキルは全部教えたので、高得点になるサイクリングホームランを教えるね。" : gi.IsLangEn () ?
			"Good! Now, you learned all the skills. It's time to learn cycling homerun, which will allow you to score high points." :
			"좋아! 이제 스킬은 다 배웠으니 고득점을 올릴 수 있는 싸이클링 홈런을 알려줄께.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"左側、中間、右側の3つの方向に全部ホームランを打つと、サイクリングボーナスが得られるの。" : gi.IsLangEn () ?
			"You can get a cycling bonus by hitting homeruns in three directions. - left, middle, and right." :
			"좌측, 중간, 우측 세 방향으로 모두 홈런을 치면 싸이클링 보너스를 얻을 수 있어.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"スウィングのタイミングが早いとボールが左に飛ぶし、遅いと右に飛ぶの" : gi.IsLangEn () ?
			"If you swing with slightly early timing, you can send the ball to the left. If you swing a bit late, you can send it to the right." :
			"빠른 타이밍으로 스윙하면 볼을 좌측으로 날릴 수 있고, 늦게 스윙하면 우측으로 날릴 수 있어.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"じゃあ、お手本見せるからよーく見てて！" : gi.IsLangEn () ?
			"Now, let me show you how to do it. Watch me carefully." :
			"이제 시범을 보여줄테니 잘 보도록 해.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.ClearTalk ();
		scTel.StartCoroutine_Auto( scTel.FadeOutChar ());
		yield return new WaitForSeconds (0.3f);
		scTel.HideStory ();
		// The tip dialog is awaited, so the goal tip, scene keys and rematch below are set only
		// after it closes.
		yield return scTel.StartCoroutine_Auto (scTel.ShowDlgTip ("SCENE_01_05_05"));

		// Trip
		scTel.GetTrip ().ShowGoalTip ((!gi.IsLangKr () && !gi.IsLangEn ()) ? "サイクリン グホームランを打つ" : gi.IsLangEn () ? "Hit cycling homeruns" : "싸이클링 홈런 치기", 0);

		// Save
		scTel.SetCurScene ("SCENE_01_05_05");
		// Together with SetCurScene above, the scene keys move one step; OnScript_2 later stores
		// SCENE_01_05_06 and SCENE_01_05_07 the same way.
		scTel.SetEndScene ("SCENE_01_05_06");
		// All three skill values are set to 3 before the rematch, and OnScript_2 sets the same
		// values again before its own rematch.
		gi.curChar.skPredictEff = 3;
		gi.curChar.skPowerEff = 3;
		gi.curChar.skContactEff = 3;

		// Rematch
		Camera.main.SendMessage ("GoRematch");
	}

	/// <summary>
	/// Runs after the cycling match; winLevel 0 counts as failure and repeats the cycling goal, and
	/// any other value moves on to the called homerun lesson.
	/// </summary>
	IEnumerator
	OnScript_2(int winLevel)
	{
		scTel.ShowStory ();

		// Trip
		scTel.GetTrip ().HideGoalTip ();

		// Failure
		if (winLevel == 0)
		{
			scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
			yield return new WaitForSeconds( 0.3f);
			scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
				"あら・・・ やっぱりサイクリングは難しいや。 お手本見せるのも簡単じゃないね。" : gi.IsLangEn () ?
				"Ah… Cycling sure is difficult. It's not easy to give you a demonstration." :
				"아이참~ 역시 싸이클링은 어렵네. 시범 보여주는 것도 쉽지가 않아.");
			yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
			scTel.ClearTalk ();
			scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
				"これだけは覚えてて！ スウィングが早いと左、遅いと右に飛ばせるのよ！" : gi.IsLangEn () ?
				"Don't forget. If you swing early, you can send the ball to the left and if you swing late, you can send it to the right." :
				"명심해. 스윙을 빨리 하면 왼쪽으로, 늦게 하면 오른쪽으로 타구를 날릴 수 있어.");
			yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
			scTel.ClearTalk ();
			scTel.StartCoroutine_Auto( scTel.FadeOutChar ());
			yield return new WaitForSeconds (0.3f);
			scTel.HideStory ();
			gi.thisObj.SendMessage ("ShowDlgChoice", gi.GetText (gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail)
				yield return 0;
			if( gi.dlgChoiceNum == 1)
			{
				// Retry keeps the cycling goal and a plain GoRematch message, unlike the pass path
				// below, which also starts the called event.
				scTel.GetTrip().ShowGoalTip( (!gi.IsLangKr()&&!gi.IsLangEn()) ? "サイクリン グホームランを打つ" : gi.IsLangEn()?"Hit cycling homeruns" : "싸이클링 홈런 치기",0);
				Camera.main.SendMessage("GoRematch");
			}
			else
			{
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			yield break;
		}
		
		Camera.main.SendMessage ("ShowHUDSlideOut");
		scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
		yield return new WaitForSeconds( 0.3f);
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"最後に予告ホームランについて教えるね。 サイクリングを達成したら、3方向中の1つが指定されるの。" : gi.IsLangEn () ?
			"Now, let me teach you about 'called homeruns'. After finishing cycling, you can choose a direction among 3." :
			"마지막으로 예고 홈런에 대해 알려줄께. 싸이클링을 달성하게 되면 3방향 중에 한 곳을 지정하게 돼.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"その方向にホームランを打つと、予告ホームランボーナス (CALLED BONUS)が得られるの。" : gi.IsLangEn () ?
			"If you hit a homerun in that direction, you can get a 'called bonus'." :
			"그 방향으로 홈런을 날리면 예고홈런 보너스(CALLED BONUS)를 얻을 수 있어.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"予告ホームランは成功すれば何回でも打てるから、点数を稼ぐにはいいルールなの。" : gi.IsLangEn () ?
			"You can hit called homeruns as long as you do it successfully. It's useful for scoring big points." :
			"예고홈런은 성공하는 한 계속해서 칠수 있기 때문에 큰 점수를 얻을 수 있는 정말 유용한 규칙이야.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"じゃあ、今回もよーく見て覚えてね。 あたしも自分が予告ホームランを連続でどれだけ打てるのか気になるわ。" : gi.IsLangEn () ?
			"Now, let me give you a demonstration. I'm also curious how many called homeruns I can hit in a row." :
			"그럼 이번에도 잘 보고 배워봐. 나도 예고 홈런을 몇 개까지 연달아 칠 수 있는 지 궁금한 걸?");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.ClearTalk ();
		scTel.StartCoroutine_Auto( scTel.FadeOutChar ());
		yield return new WaitForSeconds (0.3f);
		scTel.HideStory ();
		yield return scTel.StartCoroutine_Auto (scTel.ShowDlgTip ("SCENE_01_05_06"));
		
		// Trip
		scTel.GetTrip ().ShowGoalTip ((!gi.IsLangKr () && !gi.IsLangEn ()) ? "できるだけ多く連続で予告ホームランに成功する" : gi.IsLangEn () ? "Hit as many called homeruns as you can." : "최대한 연속으로 예고홈런 성공하기", 0);
		
		// Save
		scTel.SetCurScene ("SCENE_01_05_06");
		scTel.SetEndScene ("SCENE_01_05_07");
		gi.curChar.skPredictEff = 3;
		gi.curChar.skPowerEff = 3;
		gi.curChar.skContactEff = 3;
		
		// Rematch
		game_controller gameController = (game_controller)Camera.main.GetComponent(typeof(game_controller));
		// These are called directly on the component instead of by message, so they run in a fixed
		// order: rematch, then FlipCyclingAll, then GoCalledEvent. Both retry paths in OnScript_3
		// repeat the same order.
		gameController.GoRematch ();
		gameController.scCyclingController.FlipCyclingAll ();
		gameController.GoCalledEvent ();
	}

	/// <summary>
	/// Runs after the called homerun match. winLevel 0 offers a retry, winLevel 3 gets the stronger
	/// reply from Anderson, and every other nonzero value gets the milder one before rewards are
	/// settled.
	/// </summary>
	IEnumerator
	OnScript_3(int winLevel)
	{
		scTel.ShowStory ();

		// Trip
		scTel.GetTrip ().HideGoalTip ();

		// Fetched before the branches because both the failure retry and the result dialog's retry
		// call the same three methods on it.
		game_controller gameController = (game_controller)Camera.main.GetComponent(typeof(game_controller));

		// Failure
		if (winLevel == 0)
		{
			scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
			yield return new WaitForSeconds( 0.3f);
			scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
				"はぁ・・・やっぱり予告ホームランは難しいっ。 お手本見せるのも、簡単じゃないわね。" : gi.IsLangEn () ?
				"Ah… Called homeruns sure are tough. It's not easy to give you a demonstration." :
				"아이참~ 역시 예고홈런은 어렵네. 시범 보여주는 것도 쉽지가 않아.");
			yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
			scTel.ClearTalk ();
			scTel.StartCoroutine_Auto( scTel.FadeOutChar ());
			yield return new WaitForSeconds (0.3f);
			scTel.HideStory ();
			gi.thisObj.SendMessage ("ShowDlgChoice", gi.GetText (gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail)
				yield return 0;
			if( gi.dlgChoiceNum == 1)
			{
				scTel.GetTrip().ShowGoalTip( (!gi.IsLangKr()&&!gi.IsLangEn()) ? "できるだけ多く連続で予告ホームランに成功する" : gi.IsLangEn()?"Hit as many called homeruns as you can." : "최대한 연속으로 예고홈런 성공하기",0);
				gameController.GoRematch ();
				gameController.scCyclingController.FlipCyclingAll ();
				gameController.GoCalledEvent ();
			}
			else
			{
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			yield break;
		}
		
		scTel.StartCoroutine_Auto( scTel.FadeInCharLeft (story_teller.SUNNY));
		yield return new WaitForSeconds( 0.3f);
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"どう？分かった？" : gi.IsLangEn () ?
			"Did you see that?" :
			"어때 잘 알겠어?");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.ClearTalk ();

		// Only the exact value 3 takes this reply; winLevel 1 or 2, for example, go to the else
		// branch.
		if (winLevel == 3)
		{
			scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.Anderson));
			yield return new WaitForSeconds( 0.3f);
			scTel.TalkLeft2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
				"す、すげぇーなお前！予告ホームランをあれだけ連続で打てるなんて！" : gi.IsLangEn () ?
				"Anyway, you're incredible. I can't believe you can hit that many called homeruns in a row!" :
				"그런데 너 굉장해! 예고홈런을 연속으로 그렇게 많이 치다니.");
			yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
			scTel.TalkLeft2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
				"とにかくとても助けになった！" : gi.IsLangEn () ?
				"Well, you helped me a lot." :
				"아무튼 많은 도움이 됐어.");
			yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
			scTel.ClearTalk ();
		}
		else
		{
			scTel.StartCoroutine_Auto( scTel.OverlapCharRight(story_teller.Anderson));
			yield return new WaitForSeconds( 0.3f);
			scTel.TalkLeft2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
				"お？う、うん。 助けになったと思う。" : gi.IsLangEn () ?
				"What? Um… Yeah. I guess I did." :
				"어? 으..응. 꽤 도움이 된 거 같군.");
			yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
			scTel.ClearTalk ();
		}

		scTel.StartCoroutine_Auto( scTel.OverlapCharLeft(story_teller.SUNNY));
		yield return new WaitForSeconds( 0.3f);
		scTel.TalkRight2 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"魔球もすぐ投げれるようになるから、そんな焦らなくていいよ。 じゃ、お先に" : gi.IsLangEn () ?
			"You'll be able to throw special pitches too, so be patient. Well, I gotta go." :
			"마구도 곧 던질 수 있을테니까 조급해 하지 말아. 그럼 나 먼저 가볼께.");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.ClearTalk ();
		scTel.StartCoroutine_Auto( scTel.SlideOutChar ());
		yield return new WaitForSeconds (0.3f);
		
		scTel.StartCoroutine_Auto( scTel.FadeInCharRight(story_teller.Anderson));
		yield return new WaitForSeconds( 0.3f);
		scTel.TalkLeft6 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"あ、あいつ" : gi.IsLangEn () ?
			"Hmm…she is…" :
			"저 녀석...");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.ClearTalk ();
		scTel.TalkLeft6 ((!gi.IsLangKr () && !gi.IsLangEn ()) ?
			"かわいいなぁ" : gi.IsLangEn () ?
			"kind of cute?" :
			"귀여운데?");
		yield return scTel.StartCoroutine_Auto (scTel.WaitForTouch ());
		scTel.StartCoroutine_Auto( scTel.FadeOutChar());
		yield return new WaitForSeconds (0.3f);
		
		scTel.HideStory ();
		
		// Reward
		int		reward				= 0;
		int		gold				= 5;
		// The first story clear flag is only raised to 5, never lowered, so a flag already above 5
		// keeps its value.
		if (gi.storyClearFlags [0] < 5)
			gi.storyClearFlags [0] = 5;
		string szReward = "";
		// Rewards are granted only when the stored archive value at (0, 4) is below winLevel. For
		// example, a stored 2 with winLevel 3 grants rewards and stores 3, while a stored 3 with
		// winLevel 2 shows the already-rewarded text.
		if (gi.GetStoryArchive (0, 4) < winLevel)
		{
			// The chapter, episode and gold reward texts are appended in this order to one string
			// that the result dialog shows.
			szReward += RewardChapterClear (4, winLevel);

			szReward += RewardEpisodeClear (4, winLevel);

			// gold reward
			szReward += RewardAllGold (4, winLevel);

			// When offline, an extra notice is appended to the reward text; the archive is still
			// updated below.
			if(!gi.isOnline)
				szReward += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);

			// Storing winLevel here is what stops the same or a lower result from granting rewards
			// again.
			gi.SetStoryArchive (0, 4, winLevel);
		}
		else	// already cleared
		{
			szReward += gi.GetText(gi.TXT_REWARD_ALREADY);
		}
		// Saved on both branches, so the raised clear flag is kept even when no reward is given.
		gi.SaveStoryInfo ();
		// winLevel minus 1 is passed, so winLevels 1 to 3 map to 0 to 2; winLevel 0 never reaches
		// here because it returns earlier.
		yield return scTel.StartCoroutine_Auto (scTel.ShowDlgResult (winLevel - 1, szReward));
		// The choice is compared against the story_dlg_result constants; a value matching none of
		// them ends the coroutine with nothing further done.
		int choice = gi.dlgChoiceNum;
		if (choice == story_dlg_result.NEXT)
		{
			// NEXT and EXIT both set episode 0 and chapter 5 and save; they differ only in the
			// direct scene handed to scTel before the fade to "Story".
			gi.selectedEpisode = 0;
			gi.selectedChapter = 5;
			gi.SaveStoryInfo ();
			// NEXT passes the first scene key of the following chapter, while EXIT below passes
			// null.
			scTel.SetDirectScene("SCENE_01_06_01");
			Camera.main.SendMessage("StartFadeOut", "Story");
			yield break;
		}
		else if (choice == story_dlg_result.RETRY)
		{
			// Retry repeats the same goal tip and the same three-call restart as the failure path
			// above, without saving the selected episode or chapter.
			scTel.GetTrip().ShowGoalTip( (!gi.IsLangKr()&&!gi.IsLangEn()) ? "できるだけ多く連続で予告ホームランに成功する" : gi.IsLangEn()?"Hit as many called homeruns as you can." : "최대한 연속으로 예고홈런 성공하기",0);
			gameController.GoRematch ();
			gameController.scCyclingController.FlipCyclingAll ();
			gameController.GoCalledEvent ();
		}
		else if (choice == story_dlg_result.EXIT)
		{
			gi.selectedEpisode = 0;
			gi.selectedChapter = 5;
			gi.SaveStoryInfo ();
			scTel.SetDirectScene(null);
			Camera.main.SendMessage("StartFadeOut", "Story");
			yield break;
		}
	}
}
