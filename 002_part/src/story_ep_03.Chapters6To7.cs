/*
 * Plays the scripted scenes that close chapter 6 and run chapter 7 of story episode 03, as
 * coroutines driven through the story teller `scTel` and the shared game info `gi`. Each result
 * scene takes `winLevel`, where 0 is a loss that offers a retry and 1 to 4 are wins; values
 * outside that range only hide the story, except in SCENE_03_07_04, whose default branch takes
 * every non-zero value. Scenes hand off by setting the current, begin and end scene names on
 * `scTel`, then fading the main camera out with "Story" or "OnVSGameOver", or starting a match.
 * The chapter 7 chain runs 01, 02, 03, 04, 05, 06 and 07, with `omegaHpBackup` carrying a value
 * from 04 into 05. Choices come back through `gi.dlgChoiceNum`, which is read only once
 * `gi.isInputAvail` turns true.
 */
using System.Collections;
using UnityEngine;

public partial class story_ep_03 : MonoBehaviour
{
	/// <summary>
	/// Shows the chapter 6 result dialogue, grants first-time or improved rewards on a win, and
	/// routes to the next chapter, a retry, or the story menu.
	/// </summary>
	public virtual IEnumerator SCENE_03_06_04(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		switch (winLevel)
		{
		case 0:
			yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_NORMAL, 6, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "お前らしくない実力だな。動揺してるのか？" : "What happened to your skills? Maybe you're losing it.") : "자네답지 않은 실력이군. 흔들리고 있는 것인가?", 0f));
			gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
			// Polls once per frame, so the choice is not read before input is available again.
			while (!gi.isInputAvail)
			{
				yield return null;
			}
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			// Choice 1 retries: current scene 03_06_01 with begin scene 03_06_03, and the fade
			// callback "OnVSGameOver". This path ends with `yield break`, so the final `HideStory`
			// is skipped.
			if (gi.dlgChoiceNum == 1)
			{
				scTel.HideStory();
				scTel.SetCurScene("SCENE_03_06_01");
				scTel.SetBeginScene("SCENE_03_06_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			Camera.main.SendMessage("StartFadeOut", "Story");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		{
			yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.BLACK, story_teller.EMOT_ANGRY, 6, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "くだらない事に気を取られ過ぎて練習が足りなかったみたいですね。" : "I assume you didn't have time to practice, am I right?") : "쓸데없는 일에 신경쓰느라 연습을 게을리 하셨나보군요.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			Camera.main.SendMessage("HideStrikeZone");
			scTel.HideStory();
			// Raises the clear flag to 6 but never lowers it, so replaying an earlier chapter
			// keeps later progress.
			if (gi.storyClearFlags[2] < 6)
			{
				gi.storyClearFlags[2] = 6;
			}
			string rewardMsg = string.Empty;
			// Rewards are given only when this win beats the stored best. For example, a stored 2
			// with `winLevel` 3 grants all three rewards and stores 3. A later win at level 2 only
			// shows the already-rewarded text.
			if (gi.GetStoryArchive(2, 5) < winLevel)
			{
				rewardMsg += RewardChapterClear(5, winLevel);
				rewardMsg += RewardEpisodeClear(5, winLevel);
				rewardMsg += RewardAllGold(5, winLevel);
				// When offline, a note is appended to the reward text, but the archive is still
				// updated below.
				if (!gi.isOnline)
				{
					rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				}
				gi.SetStoryArchive(2, 5, winLevel);
			}
			else
			{
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			}
			// Saves before the result dialog, so the clear flag and archive persist whichever
			// button is chosen.
			gi.SaveStoryInfo();
			// The dialog takes a zero-based grade, so win levels 1 to 4 become 0 to 3.
			yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, rewardMsg));
			// Each of the three buttons first stores episode 2 and chapter 6 as the selection and
			// saves. They differ only in the next scene and the fade callback.
			if (gi.dlgChoiceNum == story_dlg_result.NEXT)
			{
				gi.selectedEpisode = 2;
				gi.selectedChapter = 6;
				gi.SaveStoryInfo();
				scTel.SetDirectScene("SCENE_03_07_01");
				Camera.main.SendMessage("StartFadeOut", "Story");
				yield break;
			}
			if (gi.dlgChoiceNum == story_dlg_result.RETRY)
			{
				gi.selectedEpisode = 2;
				gi.selectedChapter = 6;
				gi.SaveStoryInfo();
				scTel.HideStory();
				scTel.SetCurScene("SCENE_03_06_01");
				scTel.SetBeginScene("SCENE_03_06_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			if (gi.dlgChoiceNum == story_dlg_result.EXIT)
			{
				gi.selectedEpisode = 2;
				gi.selectedChapter = 6;
				gi.SaveStoryInfo();
				// A null direct scene with the "Story" callback sends the player back without
				// auto-playing a scene.
				scTel.SetDirectScene(null);
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			break;
		}
		}
		// Reached after a loss without a retry, after EXIT, or after an unmatched choice or
		// `winLevel`.
		scTel.HideStory();
	}

	/// <summary>
	/// Chapter 7 intro. It leaves the current scene at 03_07_02 and the end and begin scenes at
	/// 03_07_03, then waits in the versus menu.
	/// </summary>
	public virtual IEnumerator SCENE_03_07_01()
	{
		yield return scTel.StartCoroutine_Auto(scTel.FadeInBG("battle_title"));
		gi.StopAllBGM();
		gi.PlayBGM("story_bgm_anderson");
		yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 1, "......", 0f));
		scTel.TalkRight2(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "もう来たのか。さすが…ここに私を目覚めさせた男だ。" : "Here already…? That's impressive. For someone who woke me up, you're quick.") : "벌써 온건가... 제법... 나를 깨우워둔 소년이군.");
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		// A very long shake time keeps the camera shaking through the laugh and the centred fade.
		// Setting it back to 0 afterwards stops it.
		Camera.main.SendMessage("SetShakeTime", 10000000f);
		gi.PlaySE("story05_omegasmile");
		yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "ハハハハハ。" : "Ha ha ha ha ha ha.") : "으하하하하하", 0f));
		yield return scTel.StartCoroutine_Auto(scTel.ShakeAndFadeOutCenter());
		Camera.main.SendMessage("SetShakeTime", 0f);
		scTel.HideStory();
		scTel.SetCurScene("SCENE_03_07_02");
		scTel.SetEndScene("SCENE_03_07_03");
		scTel.SetBeginScene("SCENE_03_07_03");
		Camera.main.SendMessage("StartFadeOut", "Story");
		yield return scTel.StartCoroutine_Auto(scTel.WaitVSMenu());
	}

	/// <summary>
	/// Forwards by name to SCENE_03_07_03 on this GameObject.
	/// </summary>
	public virtual void SCENE_03_07_02()
	{
		SendMessage("SCENE_03_07_03");
	}

	/// <summary>
	/// Shows the tip for this scene, then starts the first chapter 7 match. Its result goes to
	/// SCENE_03_07_04.
	/// </summary>
	public virtual IEnumerator SCENE_03_07_03()
	{
		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_03_07_03"));
		scTel.SetCurScene("SCENE_03_07_03");
		scTel.SetEndScene("SCENE_03_07_04");
		scTel.GetTrip().ShowGoalTip(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "オメガを倒せ" : "Beat Omega") : "오메가를 쓰러트려라!", 0);
		Camera.main.SendMessage("StartGame");
	}

	public virtual IEnumerator SCENE_03_07_04(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		switch (winLevel)
		{
		case 0:
			yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "さすが、伝説の男。やっぱりダメなのか？" : "So this is a legend… Maybe I'm not as ready as I thought.") : "과연 전설의 사나이. 역시 안되는 건가?", 0f));
			gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
			while (!gi.isInputAvail)
			{
				yield return null;
			}
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			// Retry returns to the chapter 7 intro scene with begin scene 03_07_03, the same as
			// the chapter 6 pattern.
			if (gi.dlgChoiceNum == 1)
			{
				scTel.HideStory();
				scTel.SetCurScene("SCENE_03_07_01");
				scTel.SetBeginScene("SCENE_03_07_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			Camera.main.SendMessage("StartFadeOut", "Story");
			break;
		// Any non-zero `winLevel` plays the mid-match cutscene and then resumes play at
		// SCENE_03_07_05 instead of ending the chapter.
		default:
		{
			yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "お疲れ様。そろそろ終わらせることにするか。" : "Well done. Now, it's time to finish you off.") : "수고했다. 이제 슬슬 끝을 내야겠군.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "笑わせるなじいさん。これからだ！" : "That's not gonna happen, old man. This is just the beginning.") : "웃기지마라 할아범. 지금부터 시작이다.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "根性だけは認めてやろう。お前には無限の可能性がある。VVFを操るだけでも明らかだ。" : "I respect your perseverance. You've got a great future ahead of you. I can tell by the way you handle VVF.") : "끈기 하나는 인정해주마. 넌 무한한 자질이 있어. VVF를 다루는 것만 봐도 알수 있지.", 0f));
			scTel.TalkLeft2(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "しかし今はスピードがあるだけだ。万が一お前がすべての能力を出し切ったなら窮地に立たされるのはワシの方だっただろう。" : "But right now, you just have speed. If you actually tapped your full potential, I'd be the one in danger.") : "하지만 아직은 단지 빠르기만 할 뿐이다. 만약 호흡마저 빼앗을 수 있었다면 궁지에 몰린 것은 나였겠지.");
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
			yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "じぃさん、話が長い！今からだってば！" : "You talk too much! The game's just starting!") : "할아범.. 말이 너무 많아! 이제 부터 시작이라구.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			Camera.main.SendMessage("HideStrikeZone");
			// Looks up the `scene_manager` on the object tagged MainCamera and waits for its
			// awakening sequence to finish before the dialogue continues.
			scene_manager sm = (scene_manager)GameObject.FindWithTag("MainCamera").GetComponent("scene_manager");
			yield return sm.StartCoroutine_Auto(sm.AwakeningAndersonGoldenHawk());
			yield return scTel.StartCoroutine_Auto(scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 4, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "ハハハハハ。やったぞ！見たか、じぃさん！" : "Ha ha ha, I did it! You see that, old man?") : "으하하하 해냈다! 봤나 할아범?", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, ".....", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "驚いて言葉も出ないか？" : "Too shocked to say a word, huh?") : "놀라서 말도 못하겠지?", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "正直、驚いた。" : "I'll admit it. That was a surprise.") : "솔직히 놀랐다.", 0f));
			scTel.TalkLeft2(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "こんなに早く吸収するなんて。なぜか気分がいいな。" : "I'm glad you learned so quickly.") : "이렇게 빨리 받아들이다니 왠지 기분이 정말 좋구나.");
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.TalkLeft2(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "愉快だ。お前みたいな奴は初めてだ。まるで、自分のデビュー当時を見ているようだ。" : "You're an interesting kid. I've never met anyone like you. Maybe… You remind me of myself way back when.") : "유쾌하구나. 너 같은 녀석은 처음이다. 마치 내 데뷔 시절을 보는 것 같구나.");
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.TalkLeft2(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "あの時に戻ったようで、ワクワクする。残り時間、楽しもうじゃないか！" : "Yes, this is getting exciting. Alright, let's do this.") : "그 때로 돌아간 것 같아 가슴이 뛴다. 남은 시간 동안 신나게 놀아보자.");
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			scTel.ClearTalk();
			yield return scTel.StartCoroutine_Auto(scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "ハハハ。いい！やってみよう。" : "Ha ha ha! All right, let's do it.") : "하하하하. 좋아 해보자구.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			scTel.HideStory();
			// Stores `winLevel` for SCENE_03_07_05, which writes it into side 1's HP once the next
			// match has started.
			omegaHpBackup = winLevel;
			Debug.Log("omegaHpBackup = winLevel=" + winLevel);
			scTel.SetCurScene("SCENE_03_07_04");
			scTel.SetBeginScene("SCENE_03_07_05");
			Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
			// Waits half a second after the fade starts, then sets the main camera's viewport
			// width to 0, so that camera draws nothing.
			yield return new WaitForSeconds(0.5f);
			Rect rect = Camera.main.rect;
			rect.width = 0f;
			Camera.main.rect = rect;
			// Resets the current character to its default costume and takes the pitcher glove off
			// before the next match loads.
			gi.EquipDefaultCostume(gi.curChar);
			gi.curChar.costume.PitcherGloveOff();
			break;
		}
		}
		scTel.HideStory();
	}

	/// <summary>
	/// Resumes the Omega match with its end scene at SCENE_03_07_06. It then overwrites both HP
	/// values set up by StartGame.
	/// </summary>
	public virtual IEnumerator SCENE_03_07_05()
	{
		scTel.SetCurScene("SCENE_03_07_05");
		scTel.SetEndScene("SCENE_03_07_06");
		scTel.GetTrip().ShowGoalTip(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "オメガを倒せ" : "Beat Omega") : "오메가를 쓰러트려라!", 0);
		Camera.main.SendMessage("StartGame");
		gui_vs_top vsTop = (gui_vs_top)Camera.main.GetComponent(typeof(gui_vs_top));
		// Waits until side 0 reports positive HP, which means the new match has initialised its
		// HP. Setting HP earlier would be overwritten.
		while (vsTop.GetCurHP(0) <= 0)
		{
			yield return null;
		}
		Debug.Log("vsTop.SetCurHP(1, omegaHpBackup)=" + omegaHpBackup);
		// Side 0 is set to 40000 and side 1 to the stored value. With `omegaHpBackup` at 3, side 1
		// starts at 3. Both bars are then redrawn to match.
		vsTop.SetCurHP(0, 40000);
		vsTop.SetCurHP(1, omegaHpBackup);
		vsTop.UpdateLeftBarRect();
		vsTop.UpdateRightBarRect();
	}

	/// <summary>
	/// Final chapter 7 result. A loss offers the same retry as before, and a win plays the dialogue
	/// that leads into the three-pitch challenge.
	/// </summary>
	public virtual IEnumerator SCENE_03_07_06(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		switch (winLevel)
		{
		case 0:
			yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "こんな傷だらけの体じゃ勝てないだろうか？" : "Maybe it's impossible to beat him with all these injuries.") : "이런 몸 상태로는 도저히 이길 수 없는 것인가?", 0f));
			gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
			while (!gi.isInputAvail)
			{
				yield return null;
			}
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			if (gi.dlgChoiceNum == 1)
			{
				scTel.HideStory();
				scTel.SetCurScene("SCENE_03_07_01");
				scTel.SetBeginScene("SCENE_03_07_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			Camera.main.SendMessage("StartFadeOut", "Story");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			yield return scTel.StartCoroutine_Auto(scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "くそ。痛みがどんどん酷くなる。これ以上は体が持たねーな" : "(Ugh. The pain is getting worse. I can't take it anymore.)") : "(크흑. 통증이 점점 심해지는군. 더 이상은 몸이 버티질 못해.)", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "うん？立てないのか？" : "Hmm…? You can't get up?") : "음...? 왜 못일어서는 건가?", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 1, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "うるせぇ！くそっ！" : "Shut up! Ugh…") : "시끄러워! 크윽.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "最初から無理してたようだな。" : "So your body wasn't ready from the beginning…") : "처음부터 무리해서 올라왔던 거군.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "天才にこれぐらいのハンデは普通だ！" : "An injury is nothing to a prodigy like me!") : "천재에게 이 정도 핸디캡은 기본이라구.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "1つ提案をしよう。ワシの全力投球の3球中、1球でも打てたらお前の勝ちにしてやろう。" : "Let me make you an offer. If you hit at least 1 of my 3 best throws, I'll let you win.") : "제안을 하나 하마. 내 전력 투구 3구 중 1구라도 쳐낸다면 네가 이긴 것으로 하겠다.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "なに言ってるんだ、じぃさん。オレをバカにしてるのか？" : "What? Are you making fun of me?") : "뭐라는거야 할아범. 날 놀리는거야?", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "いや、その反対だ。今はこの方法が我々にとってフェアなルールだ。" : "No, actually quite the opposite. Right now, that rule is what's keeping things fair between us.") : "아니 그 반대다. 지금은 이 방법이 우리에게 공평한 규칙이다.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, !gi.IsLangKr() ? ((!gi.IsLangEn()) ? "打球1つで終わらせるゲームに、賭けを楽しむというのか？ふん！後悔するぞ、じぃさん！" : "So you want to take a risk and let me finish the game with a single hit? Ha! All right! You'll regret it, old man.") : "타구 하나면 끝장낼 수 있는 게임을 두고 도박을 즐기겠다는 건가? 흥! 좋아 후회할 거야 할아범.", 0f));
			yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
			scTel.HideStory();
			// Replaces the pitcher's magic ball list with exactly one entry, configured as
			// "Tornado", for the single-mode challenge.
			gi.pitcherInfo.magicBalls = new Pitching[1];
			gi.pitcherInfo.magicBalls[0] = new Pitching();
			gi.DUMMY_SetMagicBall(gi.pitcherInfo.magicBalls[0], "Tornado");
			// Stores begin scene 03_07_07 before loading the "single" level, so that scene has a
			// name to start from.
			scTel.SetCurScene("SCENE_03_07_06");
			scTel.SetBeginScene("SCENE_03_07_07");
			// Switches to single game mode and loads the "single" level directly, instead of using
			// a camera fade like the other scenes.
			gi.gameMode = game_info.GAMEMODE_SINGLE;
			Application.LoadLevel("single");
			break;
		}
		scTel.HideStory();
	}

	/// <summary>
	/// Sets up the challenge in the loaded single level, with end scene 03_07_08, a goal tip that
	/// takes 3 as its second argument, and the start of play.
	/// </summary>
	public virtual void SCENE_03_07_07()
	{
		scTel.SetCurScene("SCENE_03_07_07");
		scTel.SetEndScene("SCENE_03_07_08");
		scTel.GetTrip().ShowGoalTip(!gi.IsLangKr() ? ((!gi.IsLangEn()) ? "オメガの魔球3種を攻略しろ！" : "More than 3 homeruns out of 3 pitches") : "오메가의 마구 3구를 공략하라!", 3);
		Camera.main.SendMessage("StartGame");
	}
}
