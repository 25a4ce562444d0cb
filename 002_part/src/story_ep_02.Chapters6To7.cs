/*
 * Runs two story chapters as Unity coroutines. Each scene plays localized dialogue through the
 * story teller scTel, then passes control on by naming scenes and sending messages to the main
 * camera. A scene that starts a match registers, through SetBeginScene, SetCurScene and
 * SetEndScene, which named methods run around that match. The end method receives winLevel: 0 is a
 * loss and 1 to 4 are wins. Opponent data lives in the shared gi object (oppUser, oppSlots,
 * pitcherInfo), so the setup methods must run before any match that uses them. Wins raise chapter
 * clear flags, grant rewards once per better result, save progress, and then offer next, retry or
 * exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class story_ep_02 : MonoBehaviour
{
	/// <summary>
	/// Ends the first match of the back-to-back challenge. winLevel 0 takes the loss path and any
	/// other value takes the win path, including values above 4; SCENE_02_06_04 only accepts 1 to
	/// 4.
	/// </summary>
	public virtual IEnumerator SCENE_02_06_03(int winLevel)
	{
		this.scTel.ShowStory();
		// The strike zone and goal tip belong to the match screen, so they are hidden before the
		// dialogue panel appears.
		Camera.main.SendMessage("HideStrikeZone");
		this.scTel.GetTrip().HideGoalTip();
		int num = winLevel;
		if (num == 0)
		{
			// Every spoken line picks its text by language: Korean when IsLangKr is true, English
			// when IsLangEn is true, and Japanese otherwise.
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_ANGRY, 3, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "ううっ！コントロールがめちゃくちゃになるなんて。ワシがこんな恥を・・・" : "Ugh! I can't believe my control was so poor. I feel so humiliated…") : "으윽! 이렇게 엉망으로 컨트롤을 하다니. 내가 이런 수모를...", 0f));
			// The choice dialog is raised by name on gi.thisObj, and the loop below polls
			// isInputAvail once per frame. dlgChoiceNum is read only after that wait, so the order
			// of these steps matters.
			this.gi.thisObj.SendMessage("ShowDlgChoice", this.gi.GetText(this.gi.TXT_ASK_CHALLENGE));
			while (!this.gi.isInputAvail)
			{
				yield return null;
			}
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			// Choice 1 sets SCENE_02_06_TRIP again as the begin scene and fades out toward the
			// match, leaving the cur and end scenes as they were. Any other choice fades back to
			// the story.
			if (this.gi.dlgChoiceNum == 1)
			{
				this.scTel.HideStory();
				this.scTel.SetBeginScene("SCENE_02_06_TRIP");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			else
			{
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		}
		else
		{
			// On a win the next opponent is brought in. ReleaseOpponent clears the current one
			// before SCENE_02_06_SETUP_VICTOR fills gi again. All three scene names are set before
			// the fade message, so the next match begins in SCENE_02_06_03a and ends in
			// SCENE_02_06_04.
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeInLeft(story_teller.SUNNY, story_teller.EMOT_CRY, 1, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "くそ！悔しいっ！" : "Damn it!") : "분하다!", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.SlideOutChar());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.SlideInRight(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "今度はボクの番ですよ。" : "Now, it's my turn.") : "이번엔 제 차롑니다.", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			this.scTel.HideStory();
			this.gi.ReleaseOpponent();
			this.SCENE_02_06_SETUP_VICTOR();
			this.scTel.SetBeginScene("SCENE_02_06_03a");
			this.scTel.SetCurScene("SCENE_02_06_03");
			this.scTel.SetEndScene("SCENE_02_06_04");
			// omegaHpBackup holds winLevel so that SCENE_02_06_03a can write it into the HP of
			// side 0. For example, winLevel 3 here leaves side 0 with 3 HP in the next match.
			this.omegaHpBackup = winLevel;
			Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
		}
		// Runs on every path that does not end with yield break, after the fade message has been
		// sent.
		this.scTel.HideStory();
	}

	/// <summary>
	/// Begin scene for a rematch. It only starts the game and shows the goal tip, and it uses
	/// whatever opponent data is already in gi.
	/// </summary>
	public virtual void SCENE_02_06_TRIP()
	{
		Camera.main.SendMessage("StartGame");
		this.scTel.GetTrip().ShowGoalTip((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "サニーとビクターを連続で倒せ！" : "Defeat Sunny and Johnson in a row.") : "써니와 빅터를 연속으로 쓰러트려라!", 0);
	}

	/// <summary>
	/// Begin scene of the second match. It takes gui_vs_top from the main camera and starts the
	/// game. It then waits frame by frame while the HP of side 0 is zero or less, so the overwrite
	/// below happens only after the new match has filled that HP.
	/// </summary>
	public virtual IEnumerator SCENE_02_06_03a()
	{
		gui_vs_top vsTop = (gui_vs_top)Camera.main.GetComponent(typeof(gui_vs_top));
		Camera.main.SendMessage("StartGame");
		this.scTel.GetTrip().ShowGoalTip((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "サニーとビクターを連続で倒せ！" : "Defeat Sunny and Johnson in a row.") : "써니와 빅터를 연속으로 쓰러트려라!", 0);
		while (vsTop.GetCurHP(0) <= 0)
		{
			yield return null;
		}
		// UpdateLeftBarRect follows SetCurHP so that the drawn bar matches the overwritten value.
		vsTop.SetCurHP(0, omegaHpBackup);
		vsTop.UpdateLeftBarRect();
	}

	/// <summary>
	/// Replaces the opponent in gi with a one-slot profile. The account fields are fixed values,
	/// and nation is copied from the current user.
	/// </summary>
	public virtual void SCENE_02_06_SETUP_SUNNY()
	{
		gi.oppUser = null;
		gi.oppUser = new UserInfo();
		gi.oppUser.email = "Sunny";
		gi.oppUser.passwd = "111111";
		gi.oppUser.name = "Sunny";
		gi.oppUser.idType = 1;
		gi.oppUser.nation = gi.curUser.nation;
		gi.oppUser.callTitle = "King of Kings";
		gi.oppUser.SetGold(99999);
		gi.oppUser.dp = 9999;
		gi.oppUser.worldRank = 3;
		gi.oppUser.localRank = 3;
		gi.oppUser.rivalRank = 3;
		// Each old slot is released and nulled before the array itself is dropped. The new single
		// slot is then cloned from originChars at the SUNNY index.
		if (gi.oppSlots != null)
		{
			for (int i = 0; i < gi.oppSlots.Length; i++)
			{
				gi.oppSlots[i].Release();
				gi.oppSlots[i] = null;
			}
			gi.oppSlots = null;
		}
		gi.oppSlots = new CharInfo[1];
		gi.oppSlots[0] = gi.originChars[story_teller.SUNNY].Clone();
		gi.oppSlots[0].lv = 28;
		gi.oppSlots[0].SetPower(40);
		gi.oppSlots[0].SetContact(40);
		gi.oppSlots[0].SetHP(26);
		// Four pitch slots are created at level 0 and then named through DUMMY_SetPitching. The
		// single magic ball slot is filled the same way.
		gi.oppSlots[0].pitchings = new Pitching[4];
		for (int j = 0; j < gi.oppSlots[0].pitchings.Length; j++)
		{
			gi.oppSlots[0].pitchings[j] = new Pitching();
			gi.oppSlots[0].pitchings[j].lv = 0;
		}
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[0], "Curve");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[1], "Two Seam");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[2], "Slider");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[3], "Screw");
		gi.oppSlots[0].magicBalls = new Pitching[1];
		gi.oppSlots[0].magicBalls[0] = new Pitching();
		gi.DUMMY_SetMagicBall(gi.oppSlots[0].magicBalls[0], "Snake");
		// The old pitcherInfo is released before it is replaced. oppSelSlot is set to 0, so
		// pitcherInfo, cloned from the selected slot, and pitcherName both describe slot 0.
		if (gi.pitcherInfo != null)
		{
			gi.pitcherInfo.Release();
			gi.pitcherInfo = null;
		}
		gi.oppSelSlot = 0;
		gi.pitcherInfo = gi.oppSlots[0].Clone();
		gi.pitcherInfo = gi.oppSlots[gi.oppSelSlot].Clone();
		gi.pitcherName = gi.pitcherInfo.charName;
	}

	/// <summary>
	/// Follows the same steps as SCENE_02_06_SETUP_SUNNY with different values: level 33, power 55,
	/// contact 20, HP 31, rank 2 and a different pitch set. Unlike that method, it does not null
	/// oppUser first.
	/// </summary>
	public virtual void SCENE_02_06_SETUP_VICTOR()
	{
		gi.oppUser = new UserInfo();
		gi.oppUser.email = "Johnson";
		gi.oppUser.passwd = "111111";
		gi.oppUser.name = "Johnson";
		gi.oppUser.idType = 1;
		gi.oppUser.nation = gi.curUser.nation;
		gi.oppUser.callTitle = "King of Kings";
		gi.oppUser.SetGold(99999);
		gi.oppUser.dp = 9999;
		gi.oppUser.worldRank = 2;
		gi.oppUser.localRank = 2;
		gi.oppUser.rivalRank = 2;
		if (gi.oppSlots != null)
		{
			for (int i = 0; i < gi.oppSlots.Length; i++)
			{
				gi.oppSlots[i].Release();
				gi.oppSlots[i] = null;
			}
			gi.oppSlots = null;
		}
		gi.oppSlots = new CharInfo[1];
		gi.oppSlots[0] = gi.originChars[story_teller.VICTOR].Clone();
		gi.oppSlots[0].lv = 33;
		gi.oppSlots[0].SetPower(55);
		gi.oppSlots[0].SetContact(20);
		gi.oppSlots[0].SetHP(31);
		gi.oppSlots[0].pitchings = new Pitching[4];
		for (int j = 0; j < gi.oppSlots[0].pitchings.Length; j++)
		{
			gi.oppSlots[0].pitchings[j] = new Pitching();
			gi.oppSlots[0].pitchings[j].lv = 0;
		}
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[0], "Two Seam");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[1], "Sinker");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[2], "Change Up");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[3], "Fork");
		gi.oppSlots[0].magicBalls = new Pitching[1];
		gi.oppSlots[0].magicBalls[0] = new Pitching();
		gi.DUMMY_SetMagicBall(gi.oppSlots[0].magicBalls[0], "Hurricane");
		if (gi.pitcherInfo != null)
		{
			gi.pitcherInfo.Release();
			gi.pitcherInfo = null;
		}
		gi.oppSelSlot = 0;
		gi.pitcherInfo = gi.oppSlots[0].Clone();
		gi.pitcherInfo = gi.oppSlots[gi.oppSelSlot].Clone();
		gi.pitcherName = gi.pitcherInfo.charName;
	}

	/// <summary>
	/// End scene of the second match, reached through the end scene set in SCENE_02_06_03. winLevel
	/// 0 offers a rematch, 1 to 4 completes the chapter, and any other value only hides the story.
	/// </summary>
	public virtual IEnumerator SCENE_02_06_04(int winLevel)
	{
		this.scTel.ShowStory();
		Camera.main.SendMessage("HideStrikeZone");
		this.scTel.GetTrip().HideGoalTip();
		int num = winLevel;
		if (num == 0)
		{
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_ANGRY, 3, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "うううっ！コントロールがめちゃくちゃに・・・コントロールが・・・10年の歳月は止めれないと言うのか。" : "Ugh! I can't believe my control was so poor. I guess my skills have gone stale after all these years.") : "으윽! 이렇게 엉망으로 컨트롤을 하다니. 10년의 세월은 막을 수 없는 것인가.", 0f));
			this.gi.thisObj.SendMessage("ShowDlgChoice", this.gi.GetText(this.gi.TXT_ASK_CHALLENGE));
			while (!this.gi.isInputAvail)
			{
				yield return null;
			}
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			// A rematch restarts the whole chain. SCENE_02_06_SETUP_SUNNY reloads the first
			// opponent, and the scenes are reset to SCENE_02_06_TRIP, SCENE_02_06_02 and
			// SCENE_02_06_03, so both opponents must be beaten again.
			if (this.gi.dlgChoiceNum == 1)
			{
				this.SCENE_02_06_SETUP_SUNNY();
				this.scTel.HideStory();
				this.scTel.SetBeginScene("SCENE_02_06_TRIP");
				this.scTel.SetCurScene("SCENE_02_06_02");
				this.scTel.SetEndScene("SCENE_02_06_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			else
			{
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		}
		else if (num >= 1 && num <= 4)
		{
			// The win path plays its lines in a fixed order, awaiting each coroutine before the
			// next character appears.
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "Dr.アルファも終わったな。やっとこのチームで・・・" : "Dr. Alpha is done. This team is terrible…") : "닥터알파도 다 됐군. 겨우 이런 팀으로...", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.SlideOutChar());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "オメガ・・・さすが伝説と呼ばれる男。昔のままだ。" : "Omega… He certainly is a legend. His skills haven't dulled at all.") : "오메가... 과연 전설다운 실력이다. 기량이 전혀 녹슬지 않았군.", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			this.scTel.HideStory();
			// Clear flags only rise. storyClearFlags[1] becomes 6 if it was lower and is otherwise
			// left alone, so replaying never lowers stored progress.
			int epIndex = 1;
			int chIndex = 6;
			if (this.gi.storyClearFlags[epIndex] < chIndex)
			{
				this.gi.storyClearFlags[epIndex] = chIndex;
			}
			string text = string.Empty;
			// Rewards are granted only when winLevel beats the result stored in the archive for
			// episode 1, chapter 5. For example, with 2 stored, a winLevel of 3 builds chapter,
			// episode and gold reward text and stores 3; a later 3 shows the already-rewarded text
			// instead. Offline play appends one more notice.
			if (this.gi.GetStoryArchive(1, 5) < winLevel)
			{
				text = string.Concat(text, this.RewardChapterClear(5, winLevel));
				text = string.Concat(text, this.RewardEpisodeClear(5, winLevel));
				text = string.Concat(text, this.RewardAllGold(5, winLevel));
				if (!this.gi.isOnline)
				{
					text = string.Concat(text, this.gi.GetText(this.gi.TXT_REWARD_AFTER_ONLINE));
				}
				this.gi.SetStoryArchive(1, 5, winLevel);
			}
			else
			{
				text = string.Concat(text, this.gi.GetText(this.gi.TXT_REWARD_ALREADY));
			}
			// Progress is saved before the result dialog, so the flag and archive changes are
			// written whichever button the player picks.
			this.gi.SaveStoryInfo();
			this.scTel.HideStory();
			// ShowDlgResult receives winLevel minus 1, so wins 1 to 4 become 0 to 3. The pressed
			// button is then read from dlgChoiceNum.
			yield return this.scTel.StartCoroutine_Auto(this.scTel.ShowDlgResult(winLevel - 1, text));
			int choice = this.gi.dlgChoiceNum;
			// NEXT selects episode 1, chapter 6 and names SCENE_02_07_01 as the direct scene.
			// RETRY repeats the rematch setup above. EXIT clears the direct scene. A value
			// matching none of these falls through to HideStory.
			if (choice == story_dlg_result.NEXT)
			{
				this.gi.selectedEpisode = 1;
				this.gi.selectedChapter = 6;
				this.scTel.SetDirectScene("SCENE_02_07_01");
				Camera.main.SendMessage("StartFadeOut", "Story");
				yield break;
			}
			if (choice == story_dlg_result.RETRY)
			{
				this.SCENE_02_06_SETUP_SUNNY();
				this.scTel.HideStory();
				this.scTel.SetBeginScene("SCENE_02_06_TRIP");
				this.scTel.SetCurScene("SCENE_02_06_02");
				this.scTel.SetEndScene("SCENE_02_06_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			if (choice == story_dlg_result.EXIT)
			{
				this.gi.selectedEpisode = 1;
				this.gi.selectedChapter = 6;
				this.scTel.SetDirectScene(null);
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		}
		this.scTel.HideStory();
	}

	/// <summary>
	/// Opens the next chapter. It plays an intro, gives opponent slot 0 a second magic ball, loads
	/// resources and plays a second exchange. It then releases the opponent and registers
	/// SCENE_02_07_02 as the cur scene and SCENE_02_06_04 as the end scene.
	/// </summary>
	public virtual IEnumerator SCENE_02_07_01()
	{
		this.scTel.ShowStory();
		Camera.main.SendMessage("HideStrikeZone");
		this.scTel.GetTrip().HideGoalTip();
		// Boat receives one asset bundle name followed by three sprite names.
		yield return this.scTel.StartCoroutine_Auto(this.scTel.Boat(new object[]
		{
			"story_2_7a.ab",
			"spr_chapter_08_l",
			"spr_chapter_08",
			"spr_chapter_08_r"
		}));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeInLeft(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "うっ！久しぶりの気持ち。" : "Ugh! This feeling brings back old memories.") : "음! 오랜만에 돌아온 느낌이야.", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 1, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "本当だよ。今日から・・・モルトチームRe-new。" : "You bet! You're back in the Malt game, starting...now.") : "그러게 말이야.. 오늘부터... 몰트팀 Re-new.", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapLeft(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "・・・・。" : "....") : "....", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.Explain((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "２週間もの訓練が終わった後、オメガは再び立ち上がった" : "After two weeks of training, Omega got back on his feet.") : "2주간의 훈련이 끝난 뒤... 오메가는 다시 일어났다."));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
		yield return this.scTel.StartCoroutine_Auto(this.scTel.HideExplain());
		// The Rising pitch is located in originBalls by index and written into magicBalls[1] of
		// slot 0. When slot 0 is the selected slot, pitcherInfo gets its own clone so the active
		// pitcher has the ball too; ReleaseMagic runs on the old magic data first.
		int num = this.gi.originBalls.IndexOf(this.gi.GetPitchingInfo("Rising"));
		this.gi.DUMMY_SetMagicBall(this.gi.oppSlots[0].magicBalls[1], this.gi.originBalls[num]);
		if (this.gi.oppSelSlot == 0)
		{
			this.gi.pitcherInfo.ReleaseMagic();
			this.gi.pitcherInfo.magicBalls[1] = this.gi.oppSlots[0].magicBalls[1].Clone();
		}
		this.scTel.HideStory();
		this.scTel.HideBG();
		// The fade is sent with an empty target. LoadRes is awaited, and the loop then waits until
		// assetbundle_manager on gi.thisObj reports isReady before the next part of the scene is
		// shown.
		Camera.main.SendMessage("StartFadeOut", string.Empty);
		yield return this.scTel.StartCoroutine_Auto(this.scTel.LoadRes("story_2_1_game.ab"));
		while (!this.gi.thisObj.GetComponent<assetbundle_manager>().isReady)
		{
			yield return null;
		}
		// SkipParser is called with a scene name before the border and background appear.
		this.scTel.SkipParser("SCENE_02_JANS_GIRL_01");
		yield return this.scTel.StartCoroutine_Auto(this.scTel.ShowBorder());
		this.scTel.ShowStory();
		Camera.main.SendMessage("HideStrikeZone");
		this.scTel.GetTrip().HideGoalTip();
		yield return this.scTel.StartCoroutine_Auto(this.scTel.ShowBG(story_teller.OMEGA_STADIUM));
		// The first FadeIn passes null text and slot 0. The next call for the same character
		// carries the spoken line.
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_NORMAL, 0, null, 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_NORMAL, 5, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "ハハハ。ここにいたのか！" : "Ha ha, I found you!") : "하하. 여기 있었군!", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.VICTORY1, story_teller.EMOT_NORMAL, 7, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "今度はあなたの番ですよ！王様。" : "Now, it's your turn!") : "이번에는 당신 차례입니다. 킹제이슨", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
		yield return this.scTel.StartCoroutine_Auto(this.scTel.HideBorder());
		yield return this.scTel.StartCoroutine_Auto(this.scTel.HideBG());
		this.scTel.HideStory();
		// After the opponent is released, the next bundle load is started without yield, so it
		// runs alongside the scene registration that follows. The begin scene is cleared.
		this.gi.ReleaseOpponent();
		this.scTel.StartCoroutine_Auto(this.scTel.LoadRes("story_2_2_game.ab"));
		this.scTel.SetBeginScene(null);
		this.scTel.SetCurScene("SCENE_02_07_02");
		this.scTel.SetEndScene("SCENE_02_06_04");
	}

	/// <summary>
	/// Moves the pitcher model and the gi.curChar model to y = -50000 while keeping x and z, so
	/// neither stands at its play position during the dialogue. SCENE_02_07_03 sets both back to y
	/// = 0.
	/// </summary>
	public virtual IEnumerator SCENE_02_07_02()
	{
		CharInfo curChar = this.gi.pitcherInfo;
		curChar.obj.transform.position = new Vector3
		{
			x = curChar.obj.transform.position.x,
			y = -50000f,
			z = curChar.obj.transform.position.z
		};
		CharInfo opponent = this.gi.curChar;
		opponent.obj.transform.position = new Vector3
		{
			x = opponent.obj.transform.position.x,
			y = -50000f,
			z = opponent.obj.transform.position.z
		};
		this.scTel.ShowStory();
		// Narration always runs as Explain, then WaitForTouch, then HideExplain: the text stays up
		// until the player touches, and is then removed.
		yield return this.scTel.StartCoroutine_Auto(this.scTel.Explain((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "スカルスタジアムにはオメガとウィンディーが一緒にいた。" : "At the Stadium, he sees Omega and Windy.") : "스컬 스타디움엔 오메가와 윈디가 함께 있었다."));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
		yield return this.scTel.StartCoroutine_Auto(this.scTel.HideExplain());
		yield return this.scTel.StartCoroutine_Auto(this.scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "ハハハ。ここにいたのか！" : "Ha ha, I found you!") : "하하. 여기 있었군!", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "Dr.アルファが言ってた例の奴みたいだな" : "So, you must be the kid Dr. Alpha told me about.") : "닥터알파가 말한 그 녀석인가 보군.", 0f));
		// The angry overlap is followed by a fixed 0.8 second pause before the next line starts.
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapCharAngryRight(story_teller.WINDY));
		yield return new WaitForSeconds(0.8f);
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "あっ！あなたはあのドーナツ？！" : "Wait. You're that donut girl!") : "엇! 너는 그 도너츠?", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "紹介が遅れました。カオスチームのウィンディーです。" : "Let me introduce myself. I'm Windy from Team Chaos.") : "소개가 늦었군요. 카오스팀의 윈디입니다.", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "なに！？君見たいにドーナツが好きでかわいい子がカオスチームなんて！そんな事が！" : "What? I can't believe a cute, donut-loving girl like you belongs to Team Chaos. No way.") : "뭐!? 너처럼 도너츠를 좋아하는 귀여운 아이가 카오스팀이라니. 이럴수가.", 0f));
		// TalkRight2 is a plain call, not a coroutine. The text stays up until WaitForTouch
		// returns, and ClearTalk removes it before the next character line.
		this.scTel.TalkRight2((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "まぁ、とにかく、おい、じいさん！モルトチームのNo.1はオレだぜ。こうなった以上オレと戦える栄光を与えよう。" : "Well, anyway… Hey! I'm Team Malt's Number 1 player. I'll give you the honor of competing against me.") : "뭐 아무튼.. 이봐 할아범! 몰트팀의 No.1은 나라구. 기왕 이렇게 된거 나와 싸울 영광을 주지.");
		yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
		this.scTel.ClearTalk();
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "君と遊んでやる暇はない" : "I don't have time to play with you.") : "너와 놀아줄 시간이 없구나.", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "じいさん、怖いのか？心配しなくてもいい！9球中3球打てばじいさんの勝ちにしてやるから。" : "Oh, scared, are ya? Don't worry. If you hit 3 of my 9 pitches, I'll let you win.") : "할아범. 겁먹었군.. 걱정마. 9개 중에 3개만 치면 이긴걸로 해줄게.", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "ハハハ、おもしろい奴じゃ。考えが変わった。" : "Ha ha. You're a funny kid. I've changed my mind.") : "껄껄껄. 재밌는 아이로구나. 생각이 바뀌었다.", 0f));
		this.scTel.TalkLeft2((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "ワシはHPの1/3だけを使う。正式に戦おう" : "I'll use only 1/3 of my HP. Let's do this.") : "내 HP의 1/3만 쓸테니 정식으로 대결해 보자꾸나.");
		yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
		this.scTel.ClearTalk();
		yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, "...", 0f));
		yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
		this.scTel.HideStory();
		// Hands control to SCENE_02_07_03 by name through Unity's SendMessage, which calls that
		// method on this GameObject's components. The yield break then ends this coroutine.
		base.SendMessage("SCENE_02_07_03");
		yield break;
	}

	/// <summary>
	/// Starts the handicap match. It shows a tip dialog and waits for it, shows the goal, starts
	/// the game and puts both models back at y = 0. This scene is registered as the cur scene and
	/// SCENE_02_07_04 as the end scene, with no begin scene.
	/// </summary>
	public virtual IEnumerator SCENE_02_07_03()
	{
		yield return this.scTel.StartCoroutine_Auto(this.scTel.ShowDlgTip("SCENE_02_07_03"));
		this.scTel.GetTrip().ShowGoalTip((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "HP1/3のオメガを倒せ！" : "Defeat Omega with 1/3 HP!") : "HP 1/3 오메가를 쓰러트려라!", 0);
		Camera.main.SendMessage("StartGame");
		CharInfo curChar = this.gi.pitcherInfo;
		curChar.obj.transform.position = new Vector3
		{
			x = curChar.obj.transform.position.x,
			y = 0f,
			z = curChar.obj.transform.position.z
		};
		CharInfo opponent = this.gi.curChar;
		opponent.obj.transform.position = new Vector3
		{
			x = opponent.obj.transform.position.x,
			y = 0f,
			z = opponent.obj.transform.position.z
		};
		this.scTel.SetBeginScene(null);
		this.scTel.SetCurScene("SCENE_02_07_03");
		this.scTel.SetEndScene("SCENE_02_07_04");
	}

	/// <summary>
	/// End scene of the handicap match. winLevel 0 offers a rematch, 1 to 4 play the ending and
	/// complete the chapter, and any other value only hides the story.
	/// </summary>
	public virtual IEnumerator SCENE_02_07_04(int winLevel)
	{
		this.scTel.ShowStory();
		Camera.main.SendMessage("HideStrikeZone");
		this.scTel.GetTrip().HideGoalTip();
		int num = winLevel;
		if (num == 0)
		{
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "口だけの奴だったな。Dr.アルファよ、君の判断は間違ったようだ。" : "You talk big, but you deliver nothing. Dr. Alpha? I guess you were wrong after all…") : "말만 많은 녀석이었군. 닥터알파. 아무래도 자네 판단이 틀린 것 같군...", 0f));
			this.gi.thisObj.SendMessage("ShowDlgChoice", this.gi.GetText(this.gi.TXT_ASK_CHALLENGE));
			while (!this.gi.isInputAvail)
			{
				yield return null;
			}
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			// Choice 1 makes SCENE_02_07_03 the begin scene and fades out toward the match. The
			// models need no moving here because that scene sets y = 0 itself.
			if (this.gi.dlgChoiceNum == 1)
			{
				this.scTel.HideStory();
				this.scTel.SetBeginScene("SCENE_02_07_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			else
			{
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		}
		else if (num >= 1 && num <= 4)
		{
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_NORMAL, 6, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "ハハ、強がってた割にはなんでもなかったな、じぃさん！今回は見逃してやるから、もう二度とうちの球団に現れてくれるな！" : "Ha ha. You're really good for an old timer. I'll let you go this time, so stay away from my team.") : "하하. 허세부리더니 꼴 좋군 할아범! 이걸로 눈 감아 줄테니 다신 우리 구단에 얼씬하지 말아줘.", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.SlideOutChar());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 6, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "この前、サニー、ビクターと対決後、オレのコンディションはマックスになっている。" : "after competing against Sunny and Johnson, my condition is in great shape.") : "지난번 써니,빅터와 대결 후 내 컨디션은 최고조에 이르렀다.", 0f));
			this.scTel.TalkLeft6((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "始めたばかりの奴がここまで成長したのもすばらしい結果。" : "That rookie has some great potential.") : "시작한지 얼마 안된 아이가 이만큼 한 것도 상당히 훌륭한 결과.");
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			this.scTel.TalkLeft6((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "Dr.アルファが当たりくじを引いたようだな。" : "Looks like Dr. Alpha struck gold with that one.") : "닥터알파가 금맥을 캤군.");
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			this.scTel.ClearTalk();
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			// The ending fades out and waits one second. It then loads story_2_7c.ab and awaits
			// that load before asking for the background.
			Camera.main.SendMessage("StartFadeOut", string.Empty);
			yield return new WaitForSeconds(1f);
			yield return this.scTel.StartCoroutine_Auto(this.scTel.LoadRes("story_2_7c.ab"));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.ShowBG(story_teller.BLACK_OFFICE));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeInLeft(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "そうだったんですね。" : "Hmm. So that's what happened?") : "그랬단 말이지.", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "はい、オメガも内心ビビッたと思います。" : "Omega was probably surprised too.") : "오메가도 내심 놀랐을 겁니다.", 0f));
			this.scTel.TalkLeft2((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "我々には変数になるかも知れません。" : "He could be a decisive factor in the game.") : "우리에게 변수가 될지도 모르겠습니다.");
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			this.scTel.ClearTalk();
			yield return this.scTel.StartCoroutine_Auto(this.scTel.OverlapLeft(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "変数は少なければ少ないほどいいですよ。" : "He could be a decisive factor in the game.") : "변수는 적을수록 좋겠지.", 0f));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.FadeOutChar());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.HideBG());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.Explain((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "9時間後" : "9 hours later…") : "9시간 후.."));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.Explain((!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? "キィー" : "Squeak-") : "끼이익-"));
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			// FadeInBGSlow is started without waiting, so the camera shake (value 8) and the 0.5
			// second pause run while the background is still fading in.
			this.scTel.StartCoroutine_Auto(this.scTel.FadeInBGSlow(story_teller.ACCIDENT_Anderson));
			this.scTel.SendMessage("ShakeCamera", 8);
			yield return new WaitForSeconds(0.5f);
			yield return this.scTel.StartCoroutine_Auto(this.scTel.HideExplain());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			// HideBG and the closing Explain are also started without waiting. The 0.5 second
			// pause comes before WaitForTouch starts listening.
			this.scTel.StartCoroutine_Auto(this.scTel.HideBG());
			this.scTel.StartCoroutine_Auto(this.scTel.Explain("To be continued..."));
			yield return new WaitForSeconds(0.5f);
			yield return this.scTel.StartCoroutine_Auto(this.scTel.WaitForTouch());
			yield return this.scTel.StartCoroutine_Auto(this.scTel.HideExplain());
			this.scTel.HideStory();
			// storyClearFlags[2] is changed only when it is below 0, so an existing value is never
			// lowered.
			int epIndex = 2;
			int chIndex = 0;
			if (this.gi.storyClearFlags[epIndex] < chIndex)
			{
				this.gi.storyClearFlags[epIndex] = chIndex;
			}
			string text = string.Empty;
			// Same reward rule as the previous chapter, keyed on episode 1, chapter 6 in the
			// archive.
			if (this.gi.GetStoryArchive(1, 6) < winLevel)
			{
				text = string.Concat(text, this.RewardChapterClear(6, winLevel));
				text = string.Concat(text, this.RewardEpisodeClear(6, winLevel));
				text = string.Concat(text, this.RewardAllGold(6, winLevel));
				if (!this.gi.isOnline)
				{
					text = string.Concat(text, this.gi.GetText(this.gi.TXT_REWARD_AFTER_ONLINE));
				}
				this.gi.SetStoryArchive(1, 6, winLevel);
			}
			else
			{
				text = string.Concat(text, this.gi.GetText(this.gi.TXT_REWARD_ALREADY));
			}
			this.gi.SaveStoryInfo();
			yield return this.scTel.StartCoroutine_Auto(this.scTel.ShowDlgResult(winLevel - 1, text));
			int choice = this.gi.dlgChoiceNum;
			// These branches send OnFadeOutComplete instead of StartFadeOut. NEXT selects episode
			// 2, chapter 0 and names SCENE_03_01_01 as the direct scene. RETRY awaits a load of
			// story_2_7b.ab before setting SCENE_02_07_03 as the begin scene. EXIT clears the
			// direct scene.
			if (choice == story_dlg_result.NEXT)
			{
				this.gi.selectedEpisode = 2;
				this.gi.selectedChapter = 0;
				this.scTel.SetDirectScene("SCENE_03_01_01");
				Camera.main.SendMessage("OnFadeOutComplete", "Story");
				yield break;
			}
			if (choice == story_dlg_result.RETRY)
			{
				yield return this.scTel.StartCoroutine_Auto(this.scTel.LoadRes("story_2_7b.ab"));
				this.scTel.SetBeginScene("SCENE_02_07_03");
				Camera.main.SendMessage("OnFadeOutComplete", "OnVSGameOver");
				yield break;
			}
			if (choice == story_dlg_result.EXIT)
			{
				this.gi.selectedEpisode = 2;
				this.gi.selectedChapter = 0;
				this.scTel.SetDirectScene(null);
				Camera.main.SendMessage("OnFadeOutComplete", "Story");
			}
		}
		this.scTel.HideStory();
	}

	public virtual void Main()
	{
	}
}
