/*
 * Runs the story scenes for chapters 4 to 6 of episode 3 as coroutines that hand control to each
 * other. Each chapter starts with an intro coroutine that shows dialogue through scTel, waits for
 * taps, and then starts the setup coroutine with SendMessage. The setup coroutine records the
 * current and end scene names, shows the match goal and starts the game through Camera.main. The
 * end-scene coroutine receives winLevel and branches between a loss, with an optional retry, and a
 * win, which updates gi's clear flags, archive and rewards before a result dialog. All scenes
 * share the gi, scTel and bgm objects.
 */
using System.Collections;

using UnityEngine;



public partial class story_ep_03 : MonoBehaviour

{

	/// <summary>
	/// Intro for chapter 4. Every spoken line picks its text with a nested ternary: Korean if
	/// IsLangKr, otherwise English if IsLangEn, otherwise Japanese.
	/// </summary>
	public virtual IEnumerator SCENE_03_04_02()

	{

		scTel.SetSecondScale(1f);

		scTel.ShowStory();

		bgm.PlayBGM("spec_ambient");

		// Yielding on StartCoroutine_Auto suspends this scene until the slide-in coroutine
		// completes, so the next line cannot overwrite the text while it is still animating.
		yield return scTel.StartCoroutine_Auto(scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "試合が度重なるごとに、選手たちのコンディションは最高潮に上がっています。" : "As the game continues, the players are in top form.") : "경기가 거듭될수록 선수들의 컨디션은 절정으로 치닫고 있습니다.", 0f));

		// TalkRight2 is not yielded. The WaitForTouch that follows is what keeps the line on
		// screen, and ClearTalk removes it before the next line is shown.
		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "今回も迫力ある名勝負を見せてくれることでしょう。楽しみです。" : "I'm looking forward to another exciting match.") : "이번에도 박진감 넘치는 명승부를 보여줄 수 있을지 기대되는 시합입니다.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "準々決勝第1回目の試合。モルト球団両選手の戦いです。" : "The first quarter-final match! Two players from Team Malt will be facing each other.") : "8강 1경기. 몰트 구단의 두 선수가 맞붙게 되었는데요.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "ここまで驚きのスピードで上がってきたルーキーエクスル選手とデュエルボールのアイドル、サニーちゃんの対決です。" : "It's Anderson, a rookie who's displayed surprisingly great performance, versus Sunny, duelball's idol star.") : "무서운 기세로 올라온 신예 엑슬선수와 듀얼볼 아이돌 써니양의 대결입니다.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		// The commentator slides out before Anderson fades in, so the two characters never share
		// the screen.
		yield return scTel.StartCoroutine_Auto(scTel.SlideOutChar());

		yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_CRY, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "な・・・なにかサニーが燃えているようだな" : "Oh… I think… Sunny is burning up.") : "왜..왠지 써니가 불타오르고 있는거 같아.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

		scTel.HideStory();

		bgm.StopBGM();

		// Hides the story UI and stops the music before passing control to the setup scene.
		// SendMessage runs SCENE_03_04_03 on this same GameObject.
		SendMessage("SCENE_03_04_03");

	}



	/// <summary>
	/// Sets up the chapter 4 match. The tip dialog must finish before the scene names are recorded
	/// and the game starts. This coroutine ends once the game starts, and the match result comes
	/// back through the end scene.
	/// </summary>
	public virtual IEnumerator SCENE_03_04_03()

	{

		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_03_04_03"));

		scTel.SetCurScene("SCENE_03_04_03");

		// The end scene is SCENE_03_04_04, the coroutine in this file that takes winLevel.
		scTel.SetEndScene("SCENE_03_04_04");

		scTel.GetTrip().ShowGoalTip(!gi.IsLangKr() ? (!gi.IsLangEn() ? "サニーを倒せ！" : "Beat Sunny") : "써니를 쓰러트려라!", 0);

		Camera.main.SendMessage("StartGame");

	}



	/// <summary>
	/// Handles the end of the chapter 4 match. A winLevel of 0 is the loss branch and 1 to 4 are
	/// the win branch. Any other value matches no case and reaches only the final HideStory.
	/// </summary>
	public virtual IEnumerator SCENE_03_04_04(int winLevel)

	{

		scTel.ShowStory();

		scTel.GetTrip().HideGoalTip();

		switch (winLevel)

		{

			case 0:

				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 1, !gi.IsLangKr() ? (!gi.IsLangEn() ? "あぁ、もうドーナツは二度と買えないか？・・・" : "Will I ever see another donut again?") : "정녕 도너츠는 다시 살 수 없는가!", 0f));

				// Opens the challenge prompt through gi.thisObj and then polls once per frame
				// until gi.isInputAvail is set. Only after that is gi.dlgChoiceNum read.
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));

				while (!gi.isInputAvail)

				{

					yield return null;

				}

				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

				// Choice 1 replays the match. The current scene goes back to the chapter's first
				// scene, and the begin scene is set to the match setup scene, so the fade-out with
				// "OnVSGameOver" restarts at SCENE_03_04_03 instead of replaying the intro.
				if (gi.dlgChoiceNum == 1)

				{

					scTel.HideStory();

					scTel.SetCurScene("SCENE_03_04_01");

					scTel.SetBeginScene("SCENE_03_04_03");

					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");

					yield break;

				}

				else

				{

					// Any other choice fades back to "Story" and then falls through to the
					// HideStory after the switch.
					Camera.main.SendMessage("StartFadeOut", "Story");

				}

				break;

			case 4:

			case 3:

			case 2:

			case 1:

				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.YANG, story_teller.EMOT_NORMAL, 6, !gi.IsLangKr() ? (!gi.IsLangEn() ? "意外な結果です。ルーキーのエクスル選手の勝ちです。怪我を負っているにも関わらず、すごい精神力です！" : "What an upset! The winner is Anderson. He has shown great spirit despite his injuries.") : "의외의 결과네요. 신예 엑슬 선수의 승리입니다. 부상에도 불구하고 투혼을 보여주는군요.", 0f));

				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, !gi.IsLangKr() ? (!gi.IsLangEn() ? "くそ・・・傷がひどくなっている。あとどれだけ持つか・・・" : "Ugh… My wounds are getting worse. How long can I hold up…?") : "크윽. 부상이 심해지고 있어. 얼마나 버틸 수 있을지..", 0f));

				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

				Camera.main.SendMessage("HideStrikeZone");

				scTel.HideStory();

				// The clear flag for episode index 2 only rises. A stored value of 5 stays at 5,
				// while 3 becomes 4, so replaying an earlier chapter never lowers progress.
				if (gi.storyClearFlags[2] < 4)

				{

					gi.storyClearFlags[2] = 4;

				}

				string rewardMsg = string.Empty;

				// Rewards are granted only when this result beats the archived one for slot (2,
				// 3). For example, with 2 stored and winLevel 3, all three reward texts are
				// appended and 3 is stored. With 3 stored and winLevel 3, only the
				// already-rewarded text is shown.
				if (gi.GetStoryArchive(2, 3) < winLevel)

				{

					rewardMsg += RewardChapterClear(3, winLevel);

					rewardMsg += RewardEpisodeClear(3, winLevel);

					rewardMsg += RewardAllGold(3, winLevel);

					// When offline, a notice is appended to the reward text, but the archive is
					// still updated below.
					if (!gi.isOnline)

					{

						rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);

					}

					gi.SetStoryArchive(2, 3, winLevel);

				}

				else

				{

					rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);

				}

				// Progress is saved before the result dialog opens, so it is kept whichever button
				// the player picks.
				gi.SaveStoryInfo();

				// The result dialog receives winLevel minus one, so winLevel 1 to 4 becomes 0 to
				// 3. The player's choice is read from gi.dlgChoiceNum only after the dialog
				// coroutine returns.
				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, rewardMsg));
				int choice = gi.dlgChoiceNum;

				if (choice == story_dlg_result.NEXT)

				{

					// The same episode and chapter selection is saved on every button. The episode
					// index 2 matches the clear-flag index, while selectedChapter is 4 here and
					// the archive slot is 3.
					gi.selectedEpisode = 2;

					gi.selectedChapter = 4;

					gi.SaveStoryInfo();

					// NEXT names SCENE_03_05_01 as the direct scene for the "Story" fade-out and
					// exits before the HideStory at the bottom.
					scTel.SetDirectScene("SCENE_03_05_01");

					Camera.main.SendMessage("StartFadeOut", "Story");

					yield break;

				}

				if (choice == story_dlg_result.RETRY)

				{

					gi.selectedEpisode = 2;

					gi.selectedChapter = 4;

					gi.SaveStoryInfo();

					scTel.HideStory();

					// RETRY uses the same current and begin scene pair as the retry in the loss
					// branch, so both restart at the match setup.
					scTel.SetCurScene("SCENE_03_04_01");

					scTel.SetBeginScene("SCENE_03_04_03");

					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");

					yield break;

				}

				if (choice == story_dlg_result.EXIT)

				{

					gi.selectedEpisode = 2;

					gi.selectedChapter = 4;

					gi.SaveStoryInfo();

					// EXIT clears the direct scene before fading to "Story". If the choice matches
					// none of the three constants, nothing is changed and only the break and
					// HideStory run.
					scTel.SetDirectScene(null);

					Camera.main.SendMessage("StartFadeOut", "Story");

				}
				break;

		}

		// This line is reached after the loss branch without a retry, after EXIT, after an
		// unmatched choice, or after a winLevel outside 0 to 4.
		scTel.HideStory();

	}





	/// <summary>
	/// Intro for chapter 5. It uses a second scale of 1.25 where chapter 4 used 1, and otherwise
	/// follows the same show, music, dialogue and hand-off order.
	/// </summary>
	public virtual IEnumerator SCENE_03_05_02()

	{

		scTel.SetSecondScale(1.25f);

		scTel.ShowStory();

		bgm.PlayBGM("spec_ambient");

		yield return scTel.StartCoroutine_Auto(scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "第３スタジアムで繰り広げられる準々決勝第3回目の試合です。" : "This is the 3rd Stadium where we're holding the 3rd quarter-final match.") : "제 3 경기장에서 펼쳐지는 8강 3경기 입니다.", 0f));

		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "モルトチームの破壊者ビクター対カオスチームのすばしっこいトゥエルブです" : "It's Johnson the Destroyer from Team Malt and Twelve the Swift from Team Chaos.") : "몰트팀의 파괴자 빅터 대 카오스팀의 날쌘돌이 트웰브의 대결입니다.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		yield return scTel.StartCoroutine_Auto(scTel.SlideOutChar());

		yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_CRY, 6, !gi.IsLangKr() ? (!gi.IsLangEn() ? "いくら好きなだけ食っていいといったって食いすぎだろう！" : "I told you to eat as much you want, but that was too much!") : "실컷먹으라고 했지만 너무 많이 나왔어!", 0f));

		// FadeInRight and OverlapLeft alternate the two speakers between sides. Each call is
		// yielded, so every line finishes before the next one starts.
		yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "チチッ、やっぱ進化が止まった奴だぜ。これしか食べないのにどうやって力が出るんだ？" : "Tsk, tsk. You must still be unevolved. You eat like a baby, but still want to play against me?") : "쯧쯧. 역시 진화가 덜 된 녀석이군. 그렇게 깨작거리고 힘이 나겠어?", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "力なら誰にも負けねぇ！" : "Hey, that says nothing about my strength!") : "힘이라면 누구에게도 지지 않는다.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_ANGRY, 1, !gi.IsLangKr() ? (!gi.IsLangEn() ? "ところで、このサル！誰が誰に進化が止まっただと。" : "And hey, who are you to say I'm unevolved, you stupid monkey?") : "근데 이 원숭이가! 자꾸 누가 누가한테 진화가 덜됐다는거야.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "このルインスタジアムで場外ホームランを打てば、真のスラッガーとして認めてやろう。" : "Fine, fine. If you hit an out-of-the-park homerun in Ruin Stadium, I will respect you as a true slugger.") : "이 곳 루인 스타디움에서 장외홈런을 친다면 진정한 슬러거로 인정하지.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "ふん、そんなの簡単に決まってるぜ" : "Ha! That's piece of cake.") : "흥. 그런거라면 우습다.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "よーし。オレの攻撃が終わるまで、場外ホームランを1本でも打てば、オレの負けにしてやる。" : "All right. If you hit at least one out-of-the-park homerun until my attack ends, I'll accept my defeat.") : "좋아. 내 공격이 끝날때까지 장외홈런을 하나라도 친다면 내가 진걸로 하겠어.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "後悔するなよ、サルめ！" : "It's a deal, monkey boy.") : "후회하지 마라. 원숭이.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

		scTel.HideStory();

		bgm.StopBGM();

		SendMessage("SCENE_03_05_03");

	}



	/// <summary>
	/// Sets up the chapter 5 match. It has the same order as chapter 4, with SCENE_03_05_04 as the
	/// end scene and an out-of-the-park home run as the goal text.
	/// </summary>
	public virtual IEnumerator SCENE_03_05_03()

	{

		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_03_05_03"));

		scTel.SetCurScene("SCENE_03_05_03");

		scTel.SetEndScene("SCENE_03_05_04");

		scTel.GetTrip().ShowGoalTip(!gi.IsLangKr() ? (!gi.IsLangEn() ? "場外ホームランを1本以上打つ" : "Hit at least one out-of-the-park homerun") : "장외 홈런을 1개 이상 쳐라", 0);

		Camera.main.SendMessage("StartGame");

	}



	/// <summary>
	/// End scene for chapter 5. It mirrors SCENE_03_04_04, but uses archive slot (2, 4), raises the
	/// clear flag to 5, saves selectedChapter 5, and has NEXT lead to SCENE_03_06_01.
	/// </summary>
	public virtual IEnumerator SCENE_03_05_04(int winLevel)

	{

		scTel.ShowStory();

		scTel.GetTrip().HideGoalTip();

		switch (winLevel)

		{

			case 0:

				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_CRY, 6, !gi.IsLangKr() ? (!gi.IsLangEn() ? "飯もおごって試合にも負けるなんて・・・" : "I pay for the meal. I lose the match… Geez…") : "밥도 사고 경기도 지다니...", 0f));

				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));

				while (!gi.isInputAvail)

				{

					yield return null;

				}

				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

				// A retry points back to SCENE_03_05_01, with SCENE_03_05_03 as the begin scene.
				if (gi.dlgChoiceNum == 1)

				{

					scTel.HideStory();

					scTel.SetCurScene("SCENE_03_05_01");

					scTel.SetBeginScene("SCENE_03_05_03");

					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");

					yield break;

				}

				else

				{

					Camera.main.SendMessage("StartFadeOut", "Story");

				}

				break;

			case 4:

			case 3:

			case 2:

			case 1:

				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.TWELVE, story_teller.EMOT_ANGRY, 6, !gi.IsLangKr() ? (!gi.IsLangEn() ? "・・・ただだからといって食いすぎたかな" : "…Maybe I ate too much.") : "...공짜라고 너무 먹었나?", 0f));

				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());

				Camera.main.SendMessage("HideStrikeZone");

				scTel.HideStory();

				if (gi.storyClearFlags[2] < 5)

				{

					gi.storyClearFlags[2] = 5;

				}

				string rewardMsg = string.Empty;

				// For example, with 0 stored and winLevel 1, rewards are granted and 1 is stored
				// in slot (2, 4). That stored value is what SCENE_03_06_01 reads later to decide
				// whether to wait.
				if (gi.GetStoryArchive(2, 4) < winLevel)

				{

					rewardMsg += RewardChapterClear(4, winLevel);

					rewardMsg += RewardEpisodeClear(4, winLevel);

					rewardMsg += RewardAllGold(4, winLevel);

					if (!gi.isOnline)

					{

						rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);

					}

					gi.SetStoryArchive(2, 4, winLevel);

				}

				else

				{

					rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);

				}

				gi.SaveStoryInfo();

				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, rewardMsg));
				int choice = gi.dlgChoiceNum;

				if (choice == story_dlg_result.NEXT)

				{

					gi.selectedEpisode = 2;

					gi.selectedChapter = 5;

					gi.SaveStoryInfo();

					// This is the only exit from chapter 5 that leads into chapter 6.
					scTel.SetDirectScene("SCENE_03_06_01");

					Camera.main.SendMessage("StartFadeOut", "Story");

					yield break;

				}

				if (choice == story_dlg_result.RETRY)

				{

					gi.selectedEpisode = 2;

					gi.selectedChapter = 5;

					gi.SaveStoryInfo();

					scTel.HideStory();

					scTel.SetCurScene("SCENE_03_05_01");

					scTel.SetBeginScene("SCENE_03_05_03");

					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");

					yield break;

				}

				if (choice == story_dlg_result.EXIT)

				{

					gi.selectedEpisode = 2;

					gi.selectedChapter = 5;

					gi.SaveStoryInfo();

					scTel.SetDirectScene(null);

					Camera.main.SendMessage("StartFadeOut", "Story");

				}
				break;

		}

		scTel.HideStory();

	}



	/// <summary>
	/// Entry point of chapter 6. It first initialises the story with "STORY_EP_03", then decides
	/// whether to go straight to the intro or wait for the previous scene's win.
	/// </summary>
	public virtual IEnumerator SCENE_03_06_01()

	{

		gameObject.SendMessage("InitStory", "STORY_EP_03");

		// Reads the chapter 5 archive slot. A value above 0 means chapter 5 already has a stored
		// win.
		int winLevel = gi.GetStoryArchive(2, 4);

		if (winLevel > 0)

		{

			// With a stored win, this calls CTX_TERMINATE and sends SCENE_03_06_02 right away,
			// skipping the wait and the WinOff and RecoverTip steps below.
			CTX_TERMINATE();

			gameObject.SendMessage("SCENE_03_06_02");

			yield break;

		}

		if (!gi.IsWinOfPrevScene())

		{

			// With no stored win, it polls once per frame until gi reports a win for the previous
			// scene. The check before the loop only skips entering the loop when the win is
			// already reported.
			while (!gi.IsWinOfPrevScene())

			{

				yield return null;

			}

		}

		// Once the win has been seen, the flag is turned off and gi.isSceneEnding is reset before
		// the tip is restored and the intro starts.
		gi.WinOff();

		gi.isSceneEnding = false;

		scTel.RecoverTip();

		gameObject.SendMessage("SCENE_03_06_02");

	}



	/// <summary>
	/// Intro for chapter 6. It uses a mix of yielded character calls and unyielded Talk calls,
	/// where each unyielded call is held on screen by the WaitForTouch after it.
	/// </summary>
	public virtual IEnumerator SCENE_03_06_02()

	{

		scTel.SetSecondScale(1.25f);

		scTel.ShowStory();

		bgm.PlayBGM("spec_ambient");

		yield return scTel.StartCoroutine_Auto(scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "いよいよ、準決勝！ビッグマッチです！" : "Finally, the semi-finals! We have ourselves a big match.") : "드디어 준결승전! 빅매치가 성사되었습니다.", 0f));

		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "7年間不動の1位  'ホームランゴッド'の名誉を守ってきたディベンディングチャンピオンのブラック！" : "It's Alvarez, the defending champion who has preserved the honor of 'Homerun God' and remained Number 1 in the last 7 years.") : "7년째 부동의 1위 'Homerun GOD'의 명예를 지켜온 디펜딩 챔피언 블랙.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "その相手とは無冠の帝王である破壊者ビクター" : "His opponent is Johnson the Destroyer, who is known as an uncrowned king.") : "그에 맞설 상대는 무관의 제왕이자 파괴자 빅터!");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "両選手、実力のみで勝負する覚悟です。熱い戦いが予想されますね。" : "Both players have decided to test each other's skills. This is going to be great.") : "양 선수 모두 오로지 실력으로만 승부하겠다는 각오인데요. 정말 화끈한 경기가 예상됩니다.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		yield return scTel.StartCoroutine_Auto(scTel.SlideOutChar());

		yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "ビクター、無冠の帝王っていう話、もう飽き飽きしませんか？僕がいなかったらあなたは最高のはずなのに・・・" : "Johnson! Aren't you tired of being an 'uncrowned king'? You know, if I weren't around, you'd be the best player.") : "빅터. 무관의 제왕이란 말이 지겹지 않으신가요? 제가 없었다면 당신은 최고였을텐데 말이죠.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "調子に乗るなブラック！今回は違うぞ！" : "Don't flatter yourself, Alvarez. It's gonna be different this time.") : "자만하지 마라 블랙. 이번엔 다르다.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "おー、秘密兵器でも持っているのでしょうか？" : "Oh, so you have a secret weapon?") : "오호 비밀병기라도 있는건가요?", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "もちろんだ。エクスルのVVFを研究した甲斐があってさ" : "Of course. I've been studying Anderson's VVF.") : "물론이다. 엑슬의 VVF를 연구한 보람이 있었지.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "ハハ、楽しみですね。ルーキーから学んだ技なんて・・・" : "Ha ha… I'm certainly looking forward to it. A skill learned from a rookie…") : "하하. 기대되는군요. 신참에게 배운 구질이라...", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "バカにしてるのか？ふん、ちゃんとみろよ！" : "You're laughing, huh? We'll see...") : "비웃는건가? 두고 보면 알테지.", 0f));

		// TalkRight2 adds a line without changing the character. The WaitForTouch and ClearTalk
		// after it must run before the next OverlapRight.
		scTel.TalkRight2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "・・・それより、数日前にエクスルに大事故があった。運がよくて、ようやく命拾いはしたけどな。" : "…By the way, Anderson got hurt in a big accident. He's lucky he's still alive.") : "... 그보다 얼마전 엑슬에게 큰 사고가 있었다. 운이 좋아 겨우 살아났지.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "それは、よかったですね。Dr.アルファが彼に寄せる期待が大きいようですので・・・" : "That's a relief. Dr. Alpha had great expectations.") : "다행이군요. 닥터 알파의 기대가 크던데 말이죠.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "おもしろいのは、エクスルの事故と10年前のオメガの事故がよく似てるってことだ。" : "You know… What's interesting is that Anderson's accident is very similar to what happened to Omega 10 years ago.") : "재밌는건 엑슬의 사고와 10년 전 오메가의 사고가 굉장히 비슷하다는 거지.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "そんな事故はよくあるものではありませんか？" : "But isn't that common?") : "그런 사고는 흔한일 아닌가요?", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "事故現場で変なサルを見たっていう目撃者がいるんだ。" : "Well, witnesses are saying they saw some strange monkey at the site.") : "사고 현장에서 특이한 원숭이를 봤다는 사람들이 있네.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "じゃ、そのサルを探すべきですよね。" : "Hm. You should find that monkey then.") : "그럼 그 원숭이를 찾아야겠군요.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "それがさ、最近トゥエルブがお前の事務所をよく出入りするらしいぜ" : "Yeah, but you know what? I heard Twelve is visiting your office regularly these days.") : "공교롭게도 말이지 최근에 트웰브가 자네 사무실을 자주 드나든다더군.", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "デュエルボール選手が協会に出入りするのはおかしいですか？" : "Is it wrong for a duelball player to visit the association?") : "듀얼볼 선수가 협회에 드나드는 것이 이상한가요?", 0f));

		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, !gi.IsLangKr() ? (!gi.IsLangEn() ? "あなたも年をとりましたね。くだらない妄想をするなんて。" : "You must be getting old. What you're thinking is ridiculous.") : "당신도 늙었군요. 쓸데없는 망상이라니.", 0f));

		// TalkLeft2 shows the closing line. It stays up until the WaitForTouch below returns.
		scTel.TalkLeft2(!gi.IsLangKr() ? (!gi.IsLangEn() ? "好奇心がネコを殺しますよ。ビクター" : "Curiosity killed the cat, Johnson.") : "호기심이 고양이를 죽이는 거랍니다. 빅터.");

		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());

		scTel.ClearTalk();

		scTel.StartCoroutine_Auto(scTel.FadeOutChar());

		scTel.HideStory();

		bgm.StopBGM();

		// As in the earlier intros, the setup scene is started only after the story UI is hidden
		// and the music is stopped.
		SendMessage("SCENE_03_06_03");

	}



	/// <summary>
	/// Sets up the chapter 6 match. The end scene is named SCENE_03_06_04, the goal text names the
	/// opponent, and the game starts through Camera.main.
	/// </summary>
	public virtual IEnumerator SCENE_03_06_03()

	{

		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_03_06_03"));

		scTel.SetCurScene("SCENE_03_06_03");

		scTel.SetEndScene("SCENE_03_06_04");

		scTel.GetTrip().ShowGoalTip(!gi.IsLangKr() ? (!gi.IsLangEn() ? "ビクターを倒せ！" : "Beat Johnson") : "빅터를 쓰러트려라!", 0);

		Camera.main.SendMessage("StartGame");

	}

}
