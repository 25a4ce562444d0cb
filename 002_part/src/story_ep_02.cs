/*
 * Drives the second episode's story flow. It plays the scripted scenes around matches, builds the
 * localized reward text, and hands control between the story overlay and the match. Start caches
 * the story_teller on this object and the shared game_info, NetAdaptor, sound and music components
 * found by name, so it must run before any scene coroutine or reward method. SCENE_02_02_03 reacts
 * to a match result and calls the three Reward methods before the new record is stored.
 * SCENE_02_03_01 stages a dialogue, sets up the next match and loads the single level, and
 * SCENE_02_03_02 starts that match with a goal tip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class story_ep_02 : MonoBehaviour
{
	story_teller scTel;

	game_info gi;
	NetAdaptor net;
	play_sound sfx;
	play_bgm bgm;

	int omegaHpBackup;

	// 초기화
	public virtual void Start()
	{
		// If GameObject.Find finds nothing, the GetComponent call on its null result throws here.
		// A missing component instead leaves the field null until it is first used.
		scTel = gameObject.GetComponent(typeof(story_teller)) as story_teller;

		gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		net = GameObject.Find("Network").GetComponent(typeof(NetAdaptor)) as NetAdaptor;
		sfx = GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
		bgm = GameObject.Find("BGM").GetComponent(typeof(play_bgm)) as play_bgm;
	}

	// 챕터 클리어 보상 글 완성함수
	public virtual string RewardChapterClear(int ch, int winLv)
	{
		// ch arrives zero-based and is made one-based, so both the gold amount and the chapter
		// sent to the server count from 1.
		ch++;

		uint achievementGold = 0;

		// Gold scales with the one-based chapter: for ch 1 and winLv 2 this gives 2 * 15 = 30.
		// Levels 1 to 3 pay 10, 15 and 25 per chapter, and any other winLv, including 4, pays 50.
		if (winLv == 1)
			achievementGold = (uint)(ch * 10);
		else if (winLv == 2)
			achievementGold = (uint)(ch * 15);
		else if (winLv == 3)
			achievementGold = (uint)(ch * 25);
		else
			achievementGold = (uint)(ch * 50);

		string str = string.Empty;

		if (gi.IsLangKr())
			str += "챕터 클리어 보너스 +" + achievementGold + " Gold\n";
		else if (gi.IsLangEn())
			str += "Bonus for clearing the chapter +" + achievementGold + " Tokens\n";
		else
			str += "チャプタークリアボーナス +" + achievementGold + " ゴールド\n";

		// The record is sent only when online, as a coroutine started on the NetAdaptor. The text
		// is returned whether or not it is sent.
		if (gi.isOnline)
			net.StartCoroutine(net.SendStoryRecord(2, ch, winLv));

		return str;
	}

	public virtual string RewardAllGold(int ch, int winLv)
	{
		string str = string.Empty;

		// The diamond branch is tested first, so a winLv equal to CHAPTER_CLEAR_DIAMOND never
		// reaches the winLv >= 3 branch and its smaller bonus.
		if (winLv == game_info.CHAPTER_CLEAR_DIAMOND)
		{
			bool isGold = true;

			// Chapter ch is skipped because the caller stores the new record only after this
			// method returns. Every other one of the 7 chapters must already be at diamond level.
			for (int i = 0; i < 7; i++)
				if (gi.GetStoryArchive(1, i) < game_info.CHAPTER_CLEAR_DIAMOND && i != ch)
				{
					isGold = false;
					break;
				}

			if (isGold)
			{
				if (gi.IsLangKr())
					str += "에피소드-2 다이아몬드 클리어! +10000 Gold\n";
				else if (gi.IsLangEn())
					str += "Episode-2: Clear All with Diamond! +10000 Gold\n";
				else
					str += "エピソード2　ダイヤモンドでオールクリア＋10000ゴールド";
			}
		}
		else if (winLv >= 3)
		{
			// Same rule for the gold-ball bonus: any other chapter with a record below 3 ends the
			// method with empty text.
			for (int i = 0; i < 7; i++)
				if (gi.GetStoryArchive(1, i) < 3 && i != ch)
					return str;

			if (gi.IsLangKr())
				str += "에피소드-2 전체 금공 클리어! +2000 Gold\n";
			else if (gi.IsLangEn())
				str += "Episode-2: Clear All with Gold Ball! +2000 Tokens\n";
			else
				str += "エピソード2　ゴールデンボールでオールクリア! +2000 ゴールド\n";
		}

		return str;
	}

	// 에피소드 클리어 보상 글 완성함수
	public virtual string RewardEpisodeClear(int ch, int winLv)
	{
		// Only a first clear of chapter ch can unlock the bonus; an existing record of 1 or more
		// returns empty text.
		if (gi.GetStoryArchive(1, ch) >= 1)
			return string.Empty;

		// The unlock text appears only when this clear completes the set, that is, when every
		// other one of the 7 chapters already has a record of at least 1.
		for (int i = 0; i < 7; i++)
			if (gi.GetStoryArchive(1, i) < 1 && i != ch)
				return string.Empty;

		if (gi.IsLangKr())
			return "에피소드-2 클리어 보너스\n\"트웰브(Twelve)\" 구매제한이 풀렸습니다!\n";
		else if (gi.IsLangEn())
			return "Twelve is now unlocked and available for sale.\n";
		else
			return "チャプタークリアボーナス\nトゥエルブのロックが解除されました。";
	}

	/// <summary>
	/// winLevel 0 is handled as a loss and 1 to 4 as wins. Any other value matches no case and only
	/// hides the story.
	/// </summary>
	public virtual IEnumerator SCENE_02_02_03(int winLevel)
	{
		scTel.ShowStory();

		switch (winLevel)
		{
			case 0:
				yield return StartCoroutine(scTel.FadeInRight(story_teller.ACE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "이봐 원숭이 녀석! 겨우 그 정도 실력으로 허세를 부린건가?" :
											gi.IsLangEn() ? "Hey, monkey boy! Is that best you can do?" : "オイ、サル野郎！たったこの程度の実力で見栄を張ったのか？"));

				// Opens a choice dialog and polls each frame until gi.isInputAvail turns true,
				// then reads gi.dlgChoiceNum. Choice 1 restarts the match through OnVSGameOver;
				// any other choice returns to the story scene.
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				while (!gi.isInputAvail)
					yield return null;
				yield return StartCoroutine(scTel.FadeOutChar());

				if (gi.dlgChoiceNum == 1)
				{
					scTel.HideStory();
					scTel.SetBeginScene(null);
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					yield break;
				}
				else
					Camera.main.SendMessage("StartFadeOut", "Story");
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				yield return StartCoroutine(scTel.FadeInRight(story_teller.ACE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "크흑! 이렇게 어이없이 패하다니..." :
											gi.IsLangEn() ? "Ugh! I can't believe I lost this easily…" : "くそ！こんなにあっけなく負けるなんて・・・"));

				yield return StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "나, 카오스팀의 트웰브님을 똑똑히 기억해 두거라." :
											gi.IsLangEn() ? "Remember me, Twelve from Team Chaos." : "オレ、カオスチームのトゥエルブ様をよーく覚えておけよ！"));
				yield return StartCoroutine(scTel.FadeOutChar());
				Camera.main.SendMessage("HideStrikeZone");
				scTel.HideStory();

				// The episode progress flag only moves forward, so a higher value already stored
				// is kept.
				if (gi.storyClearFlags[1] < 2)
					gi.storyClearFlags[1] = 2;

				string rewardMsg = string.Empty;

				// Rewards are granted only when winLevel beats the stored record for this chapter.
				// For example, a stored 2 and a new 3 pays out, while a stored 3 and a new 3 shows
				// the already-rewarded text. The Reward methods run before SetStoryArchive so they
				// still see the old record.
				if (gi.GetStoryArchive(1, 1) < winLevel)
				{
					rewardMsg += RewardChapterClear(1, winLevel);
					rewardMsg += RewardEpisodeClear(1, winLevel);
					rewardMsg += RewardAllGold(1, winLevel);

					if (!gi.isOnline)
						rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);

					gi.SetStoryArchive(1, 1, winLevel);
				}
				else
					rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);

				// Saves before the result dialog, so the new record is kept whichever button is
				// pressed.
				gi.SaveStoryInfo();
				// The dialog takes a zero-based result index, hence winLevel - 1. The chosen
				// button is read from gi.dlgChoiceNum after the dialog closes.
				yield return StartCoroutine(scTel.ShowDlgResult(winLevel - 1, rewardMsg));
				int choice = gi.dlgChoiceNum;

				if (choice == story_dlg_result.NEXT)
				{
					// NEXT and EXIT both move the selection to chapter index 2. NEXT also queues
					// SCENE_02_03_01 to play directly, while EXIT clears the queued scene.
					gi.selectedEpisode = 1;
					gi.selectedChapter = 2;
					scTel.SetDirectScene("SCENE_02_03_01");
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				else if (choice == story_dlg_result.RETRY)
				{
					scTel.HideStory();
					scTel.SetBeginScene(null);
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				}
				else if (choice == story_dlg_result.EXIT)
				{
					gi.selectedEpisode = 1;
					gi.selectedChapter = 2;
					scTel.SetDirectScene(null);
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				break;
		}

		scTel.HideStory();
	}

	public virtual IEnumerator SCENE_02_03_01()
	{
		// The first bundle is loaded before the background and character portraits are shown.
		yield return StartCoroutine(scTel.LoadRes("story_2_3a.ab"));
		scTel.SetSecondScale(1);
		scTel.ShowStory();
		yield return StartCoroutine(scTel.ShowBG(story_teller.RESTAURANT));

		yield return StartCoroutine(scTel.Explain(gi.IsLangKr() ? "시내의 한 식당에서 우연히 마주친 빅터와 트웰브." :
									gi.IsLangEn() ? "Johnson and Twelve meet each other at a restaurant in town." :
									"市内のある食堂で偶然出会ったビクターとトゥエルブ"));
		yield return StartCoroutine(scTel.WaitSecondsOrTouch(5));
		yield return StartCoroutine(scTel.HideExplain());

		yield return StartCoroutine(scTel.FadeInLeft(story_teller.VICTOR, story_teller.EMOT_ANGRY, 1, gi.IsLangKr() ? "미련하고 무식하고 천박하군." :
									gi.IsLangEn() ? "Stupid, ignorant, and shallow." : "愚かで頭悪くて安っぽいな"));
		scTel.TalkRight2(gi.IsLangKr() ? "그런건 칼로리 섭취 이상의 의미는 없는거다." :
									gi.IsLangEn() ? "All you're doing is taking in the calories…" :  "そんなのカロリー摂取以外なんの意味もないさ");
		yield return StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();

		yield return StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "이봐. 음식을 차별하는 것은 사랑하는 것이 아니야." :
									gi.IsLangEn() ? "Hey, don't discriminate against food!" : "おい、食べ物を差別するのが嫌いなだけさ"));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 1, gi.IsLangKr() ? "네가 무식하게 입에 쑤셔넣어 삼킨 것들은 불에 익힌 단백질 덩어리일 뿐이다." :
									gi.IsLangEn() ? "Can you even call it food? I mean, you're just shoving slabs of meat in your mouth." :
									"お前が口の中に詰め込んだのは、火で焼いたタンパク質の固まりにすぎねーよ"));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "웃기는군. 진정한 맛의 향연을 모르는 진화가 덜 된 녀석아." :
									gi.IsLangEn() ? "Hmpf. You don't know anything about flavor." : "笑わせるな。本当の味を知らずに進化が止まった奴め。"));

		yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_ANGRY, 3, gi.IsLangKr() ? "이 원숭이가!! 누가 누구한테 진화가 덜 됐다는거야!" :
									gi.IsLangEn() ? "What? And you would know?" : "このサルめ！誰が誰に進化の話をしているんだ！"));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "먹는걸 보니 듀얼볼도 단순무식하게 힘으로만 하는 녀석이겠군." :
									gi.IsLangEn() ? "Hey, after watching you eat, I'm sure you play duel ball the same way. All brute force and no finesse!" :
									"食べるのを見てるとデュエルボールも単純無知で力で押すタイプの奴だな。"));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "나의 듀얼볼을 모독하지마! 홈런도 정교함이 뒷받침 되야 칠수 있는거야." :
									gi.IsLangEn() ? "Don't insult my skills! Hitting homeruns requires finesse!" : "オレのデュエルボールをバカにするな！ホームランも精巧さがあるからこそ打てるんだ！"));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "그럼 원하는 방향으로 마음대로 칠 수 있다는건가?" :
									gi.IsLangEn() ? "So, you're saying you can hit the ball in any direction you want?" : "じゃあ、好きな方向に打てるってことか？"));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "당연하지. 거리도 마음대로 조절할 수 있다구." :
									gi.IsLangEn() ? "Heck yeah! I can even control the distance!" : "当たり前だ。距離も好きなようにコントロールできる！"));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "홈런 안치고 파울이나 안타만 칠수도 있다는건가?" :
									gi.IsLangEn() ? "Hmm. You can even hit just fouls and hits without making any homeruns?" : "ホームランは打たずにヒットやファウルだけも打てるのか？"));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그렇다니까!" :
									gi.IsLangEn() ? "Yes!" : "打てるってば！"));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "그럼 어디 한 번 해봐." :
									gi.IsLangEn() ? "All right. Prove it." : "じゃあ、やってみて"));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "...응?" :
									gi.IsLangEn() ? "…What?" : "・・・・・うん？"));

		yield return StartCoroutine(scTel.HideBG());
		yield return StartCoroutine(scTel.FadeOutChar());
		scTel.HideStory();

		// Sets up the challenge match: the player bats as Twelve against Victor, each taken as a
		// Clone of its originChars entry, with a single-entry slot list selected at index 0.
		gi.curChar = (CharInfo)gi.originChars[story_teller.TWELVE].Clone();
		gi.pitcherInfo = (CharInfo)gi.originChars[story_teller.VICTOR].Clone();
		gi.pitcherName = gi.pitcherInfo.charName;
		gi.slots = new CharInfo[1];
		gi.slots[0] = (CharInfo)gi.curChar.Clone();
		gi.selectedSlot = 0;

		// Victor's pitching list is replaced by a single level-0 Four Seam, and his magic balls
		// are removed.
		gi.pitcherInfo.pitchings = new Pitching[1];
		gi.pitcherInfo.pitchings[0] = new Pitching();
		gi.pitcherInfo.pitchings[0].lv = 0;
		gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");
		gi.pitcherInfo.magicBalls = null;

		gi.defaultStageName = "stage_d";
		// Scene names, stage and game mode are all stored before the second bundle loads, and
		// Application.LoadLevel switches to the single level as the last step.
		scTel.SetBeginScene("SCENE_02_03_02");
		scTel.SetCurScene("SCENE_02_03_02");
		gi.gameMode = game_info.GAMEMODE_SINGLE;
		yield return StartCoroutine(scTel.LoadRes("story_2_3b.ab"));
		Application.LoadLevel("single");
	}

	public virtual IEnumerator SCENE_02_03_02()
	{
		// Waits for the tip dialog to close before showing the goal and starting the match.
		yield return StartCoroutine(scTel.ShowDlgTip("SCENE_02_03_02"));
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 파울 5개 이상" :
									gi.IsLangEn() ? "Hit more than 5 hits or fouls" : "ヒットかファウルを5本以上", 10);
		scTel.SetCurScene("SCENE_02_03_02");
		// SCENE_02_03_03 is registered as the end scene before StartGame is sent to the main
		// camera.
		scTel.SetEndScene("SCENE_02_03_03");
		Camera.main.SendMessage("StartGame");
	}
}
