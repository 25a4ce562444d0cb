using System;
using System.Collections;
using System.Collections.Generic;

using Boo.Lang;
using Boo.Lang.Runtime;

using UnityEngine;

[Serializable]
public partial class story_ep_03 : MonoBehaviour
{
	private story_teller scTel;

	private game_info gi;

	private NetAdaptor net;

	private play_sound sfx;

	private play_bgm bgm;

	private int omegaHpBackup;

	/// <summary>
	/// Looks up the shared objects by name. If any of GameInfo, Network, SFX or BGM is missing, the
	/// cast after Find dereferences null and Start throws.
	/// </summary>
	public virtual void Start()
	{
		scTel = (story_teller) gameObject.GetComponent(typeof(story_teller));
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm) GameObject.Find("BGM").GetComponent(typeof(play_bgm));
	}

	// 진행 중인 장면 설정을 끝낸다; 다음 장면이 자기 설정을 새로 한다.
	public virtual void CTX_TERMINATE()
	{
		scTel.SetBeginScene(null);
		scTel.SetCurScene(null);
		scTel.SetEndScene(null);
	}

	/// <summary>
	/// Builds the localized chapter-clear reward line. When online, it also reports the result for
	/// episode 3. The caller decides when this runs, and it only runs when the win beats the
	/// archived level.
	/// </summary>
	public virtual string RewardChapterClear(int ch, int winLv)
	{
		// Callers pass a zero-based chapter index. This converts it to one-based, so both the gold
		// formula and the online record use 1 to 7.
		ch++;
		// Rewards grow with the chapter number and the win level. For example, chapter index 1
		// with winLv 3 gives ch 2 and 2 * 30 = 60 gold. Any winLv other than 1, 2 or 3 falls to
		// the * 60 rate.
		uint rewardGold = (uint) (winLv == 1 ? ch * 15 : winLv == 2 ? ch * 20 : winLv == 3 ? ch * 30 : ch * 60);
		string txtReward = string.Empty;
		if (gi.IsLangKr())
		{
			txtReward += (string) RuntimeServices.op_Addition(RuntimeServices.op_Addition("챕터 클리어 보너스 +", rewardGold), " Gold\n");
		}
		else if (gi.IsLangEn())
		{
			txtReward += (string) RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bonus for clearing the chapter +", rewardGold), " Tokens\n");
		}
		else
		{
			txtReward += (string) RuntimeServices.op_Addition(RuntimeServices.op_Addition("チャプタークリアボーナス +", rewardGold), " ゴールド\n");
		}
		if (gi.isOnline)
		{
			// The record is sent as a coroutine on the network object, so this method returns
			// without waiting for the send. The episode is passed as 3, while archive calls in
			// this file use index 2.
			net.StartCoroutine(net.SendStoryRecord(3, ch, winLv));
		}
		return txtReward;
	}

	/// <summary>
	/// Returns the all-clear bonus text only when every other chapter of this episode has reached
	/// the same tier. Diamond wins check against CHAPTER_CLEAR_DIAMOND. Win levels 3 and up check
	/// against 3. Anything below 3 returns empty.
	/// </summary>
	public virtual string RewardAllGold(int ch, int winLv)
	{
		bool isClear;
		string txtMsg;
		if (winLv == game_info.CHAPTER_CLEAR_DIAMOND)
		{
			isClear = true;
			// Episode three is taken to have exactly 7 chapters, indices 0 to 6. The same bound
			// appears in all three reward methods.
			for (int i = 0; i < 7; i++)
			{
				// The current chapter is skipped because its archive entry has not been written
				// yet. Callers call SetStoryArchive only after the reward methods. If that order
				// were reversed, the check would still pass but would read the new value.
				if (gi.GetStoryArchive(2, i) < game_info.CHAPTER_CLEAR_DIAMOND && i != ch)
				{
					isClear = false;
					break;
				}
			}
			txtMsg = !isClear ? string.Empty : (!gi.IsLangKr() ? (!gi.IsLangEn() ? "エピソード３　ダイヤモンドでオールクリア＋30000ゴールド" : "Episode-3: Clear All with Diamond! +30000 Tokens\n") : "에피소드-3 다이아몬드 클리어! +30000 Gold\n");
		}
		else if (winLv < 3)
		{
			txtMsg = string.Empty;
		}
		else
		{
			isClear = true;
			for (int i = 0; i < 7; i++)
			{
				if (gi.GetStoryArchive(2, i) < 3 && i != ch)
				{
					isClear = false;
					break;
				}
			}
			txtMsg = !isClear ? string.Empty : (!gi.IsLangKr() ? (!gi.IsLangEn() ? "エピソード3　ゴールデンボールでオールクリア! +3000 ゴールド\n" : "Episode-3: Clear All with Gold Ball! +3000 Tokens\n") : "에피소드-3 전체 금공 클리어! +3000 Gold\n");
		}
		return txtMsg;
	}

	/// <summary>
	/// Unlock text is shown only on the first clear of this chapter, when its archive is still 0,
	/// and only if every other chapter has been cleared at least once. Later clears return empty,
	/// so the unlock message appears once.
	/// </summary>
	public virtual string RewardEpisodeClear(int ch, int winLv)
	{
		string txtReward;
		// Story archive index 2 is this episode. Episodes are zero-based here, and selectedEpisode
		// below is also set to 2.
		if (gi.GetStoryArchive(2, ch) >= 1)
		{
			txtReward = string.Empty;
		}
		else
		{
			bool isClear = true;
			for (int i = 0; i < 7; i++)
			{
				if (gi.GetStoryArchive(2, i) < 1 && i != ch)
				{
					isClear = false;
					break;
				}
			}
			txtReward = !isClear ? string.Empty : (!gi.IsLangKr() ? (!gi.IsLangEn() ? "チャプタークリアボーナス\nブラックのロックが解除されました。" : "Alvarez is now unlocked and available for sale.\n") : "에피소드-3 클리어 보너스\n\"블랙(Alvarez)\" 구매제한이 풀렸습니다!\n");
		}
		return txtReward;
	}

#if GENERATOR_BODY_MISSING // its generator Scene_03_01_01Generator stands nowhere: left out of the build (README)
	public virtual IEnumerator SCENE_03_01_01() => new Scene_03_01_01Generator(this).GetEnumerator();
#endif

	/// <summary>
	/// Chapter 2 result. The flow matches chapter 1 but with chapter index 1 and clear flag 2.
	/// </summary>
	public virtual IEnumerator SCENE_03_02_04(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		switch (winLevel)
		{
			case 0:
				yield return scTel.StartCoroutine_Auto(scTel.FadeInRight(story_teller.LUNA, story_teller.EMOT_NORMAL, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "ルナは特集体質で10000点以上のでっ～かい一発がないとルナには勝てない" : "I have a unique constitution, so you won't be able to beat me without scoring more than 10,000 points.") : "난 특수체질이라 10,000점 이상의 화끈한 한 방 없이는 어림 없다구."), 0f));
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				while (!gi.isInputAvail)
				{
					yield return null;
				}
				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
				if (gi.dlgChoiceNum == 1)
				{
					scTel.HideStory();
					scTel.SetCurScene("SCENE_03_02_01");
					scTel.SetBeginScene("SCENE_03_02_03");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					yield break;
				}
				Camera.main.SendMessage("StartFadeOut", "Story");
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				yield return scTel.StartCoroutine_Auto(scTel.SlideInRight(story_teller.LUNA, story_teller.EMOT_NORMAL, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あら、ちっちゃいのになかなかやるじゃない！家で飼いた～い。また会おうね、かわいいおサルちゃん" : "Ah, you're pretty tough for your size. I wish I could take you home. See you later, cutie!") : "조그만게 제법 화끈한데? 우리집에서 키우고 싶다. 귀염둥이 또 보자구."), 0f));
				yield return scTel.StartCoroutine_Auto(scTel.SlideOutChar());
				yield return scTel.StartCoroutine_Auto(scTel.FadeInLeft(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "くぅ・・・勝ったのになんか負けたような気がするな" : "Why… does it still feel like I lost?!") : "끙... 이기고도 진것 같아..."), 0f));
				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
				Camera.main.SendMessage("HideStrikeZone");
				scTel.HideStory();
				// Raises the furthest-reached flag to chapter 2 only if it is lower.
				if (gi.storyClearFlags[2] < 2)
				{
					gi.storyClearFlags[2] = 2;
				}
				string rewardMsg = string.Empty;
				if (gi.GetStoryArchive(2, 1) < winLevel)
				{
					// Reward calls run before the archive write, as in chapter 1.
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, RewardChapterClear(1, winLevel));
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, RewardEpisodeClear(1, winLevel));
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, RewardAllGold(1, winLevel));
					if (!gi.isOnline)
					{
						rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, gi.GetText(gi.TXT_REWARD_AFTER_ONLINE));
					}
					gi.SetStoryArchive(2, 1, winLevel);
				}
				else
				{
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, gi.GetText(gi.TXT_REWARD_ALREADY));
				}
				gi.SaveStoryInfo();
				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, rewardMsg));
				if (gi.dlgChoiceNum == story_dlg_result.NEXT)
				{
					gi.selectedEpisode = 2;
					gi.selectedChapter = 2;
					gi.SaveStoryInfo();
					scTel.SetDirectScene("SCENE_03_03_01");
					Camera.main.SendMessage("StartFadeOut", "Story");
					yield break;
				}
				else if (gi.dlgChoiceNum == story_dlg_result.RETRY)
				{
					gi.selectedEpisode = 2;
					gi.selectedChapter = 2;
					gi.SaveStoryInfo();
					scTel.HideStory();
					scTel.SetCurScene("SCENE_03_02_01");
					scTel.SetBeginScene("SCENE_03_02_03");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					yield break;
				}
				else if (gi.dlgChoiceNum == story_dlg_result.EXIT)
				{
					gi.selectedEpisode = 2;
					gi.selectedChapter = 2;
					gi.SaveStoryInfo();
					scTel.SetDirectScene(null);
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				break;
		}
		scTel.HideStory();
	}

	/// <summary>
	/// Chapter 3 dialogue. The lines shown with TalkLeft2 and TalkRight2 need an explicit
	/// WaitForTouch and ClearTalk, unlike the slide and overlap calls.
	/// </summary>
	public virtual IEnumerator SCENE_03_03_02()
	{
		scTel.SetSecondScale(1f);
		scTel.ShowStory();
		bgm.PlayBGM("spec_ambient");
		yield return scTel.StartCoroutine_Auto(scTel.SlideInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "おかげさまでバックは大切に使っています。" : "The bag is awesome, in case you wanted to know.") : "덕분에 가방은 잘 쓰고 있어요."), 0f));
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あのね、バックなんだけど、あたしはあの時の対決を認めるわけにはいかないわ！バックを返してもらわないと" : "You know what? I can't accept my defeat. I want that back.") : "그래서 말인데 아무래도 난 승복 못하겠어. 가방을 돌려 받아야겠어."), 0f));
		scTel.TalkRight2((string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "その代わりに、あなたが決めたルールでゲームする。バックの持ち主とこの試合の勝敗を一度に決めましょう。" : "But this time, we'll play by your rules. We'll let the winner of this match be the owner of that bag.") : "대신 네가 정하는 룰대로 하겠어. 가방의 주인과 이 시합의 승패를 한 번에 결정하자구."));
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "私が応じないといけない理由がありますか？でも、私が決めたルール通りにするなんて面白そうね。" : "Do we really need to do this? Well, I guess it'd be interesting.") : "제가 응할 이유가 있나요? 하지만 제가 정하는 룰대로 하겠다니 흥미롭네요."), 0f));
		scTel.TalkLeft2((string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "いいです。それじゃ、私が指定した方向に予告ホームランが成功した時のみ点数が入ることにしましょう。" : "All right. Then, if you hit called homeruns in the direction I specify, I'll let you win.") : "좋아요. 그럼 제가 지정한 방향대로 예고 홈런을 성공했을 때만 점수를 내는걸로 하죠."));
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		scTel.ClearTalk();
		yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "ふん、コントロールはあたしの専門なのよ。いいわ！約束したよね！" : "Ha! Control is my specialty. Okay, you got it.") : "흥. 컨트롤은 내 전문이라구. 좋아 약속한거야!"), 0f));
		yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
		scTel.HideStory();
		bgm.StopBGM();
		SendMessage("SCENE_03_03_03");
	}

	public virtual IEnumerator SCENE_03_03_03()
	{
		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_03_03_03"));
		scTel.SetCurScene("SCENE_03_03_03");
		scTel.SetEndScene("SCENE_03_03_04");
		scTel.GetTrip().ShowGoalTip((string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "予告ホームランでウィンディーを倒せ！" : "Defeat Windy with called homeruns") : "예고홈런으로 윈디를 쓰러트려라!"), 0);
		Camera.main.SendMessage("StartGame");
	}

	/// <summary>
	/// Chapter 3 result. It uses chapter index 2 and clear flag 3, and NEXT leads to the chapter 4
	/// opening.
	/// </summary>
	public virtual IEnumerator SCENE_03_03_04(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		switch (winLevel)
		{
			case 0:
				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.SUNNY, story_teller.EMOT_CRY, 6, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あぁ・・・悔しい" : "Oh… I can't believe this!") : "아아.. 분하다 분해!"), 0f));
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				while (!gi.isInputAvail)
				{
					yield return null;
				}
				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
				if (gi.dlgChoiceNum == 1)
				{
					scTel.HideStory();
					scTel.SetCurScene("SCENE_03_03_01");
					scTel.SetBeginScene("SCENE_03_03_03");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					yield break;
				}
				Camera.main.SendMessage("StartFadeOut", "Story");
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				// The strike zone is hidden before the dialogue here, while the other chapters
				// hide it after the dialogue.
				Camera.main.SendMessage("HideStrikeZone");
				yield return scTel.StartCoroutine_Auto(scTel.SlideInLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "やったー！早くバックちょうだい！" : "All right! Give me that bag!") : "좋았어! 당장 가방 내놔!"), 0f));
				yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "私の負けを認めます。バックは大会が終わったらお送りいたします。" : "Fine, I accept my defeat. I'll send you the bag after the competition.") : "패배를 인정하겠어요. 가방은 대회가 끝나고 보내드리죠."), 0f));
				scTel.TalkLeft2((string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あ、なぜか今日、化粧が分厚くありませんか？髪の毛も何か洗ってないみたいだし・・・腰の辺りもぱんぱんにみえますよ。それじゃ、また。" : "Ah, forgot to mention. Your makeup looks off today. Your hair's greasy… and your pants look too tight. See ya…") : "그런데 오늘따라 유난히 화장이 떴네요. 머리도 안감으신거 같고... 허리도 꽉 끼어 보이네요. 그럼 이만."));
				yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
				scTel.ClearTalk();
				yield return scTel.StartCoroutine_Auto(scTel.SlideOutChar());
				yield return scTel.StartCoroutine_Auto(scTel.FadeIn(story_teller.SUNNY, story_teller.EMOT_CRY, 1, (string) (!gi.IsLangKr() ? (!gi.IsLangEn() ? "な・・・何、本当！！" : "What? What did you say?") : "우이씨. 이게 진짜!"), 0f));
				yield return scTel.StartCoroutine_Auto(scTel.FadeOutChar());
				scTel.HideStory();
				if (gi.storyClearFlags[2] < 3)
				{
					gi.storyClearFlags[2] = 3;
				}
				string rewardMsg = string.Empty;
				// The same grade gate applies: rewards only when this win beats the archived
				// grade.
				if (gi.GetStoryArchive(2, 2) < winLevel)
				{
					// Reward calls run before the archive write, as in the earlier chapters.
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, RewardChapterClear(2, winLevel));
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, RewardEpisodeClear(2, winLevel));
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, RewardAllGold(2, winLevel));
					if (!gi.isOnline)
					{
						rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, gi.GetText(gi.TXT_REWARD_AFTER_ONLINE));
					}
					gi.SetStoryArchive(2, 2, winLevel);
				}
				else
				{
					rewardMsg = (string) RuntimeServices.op_Addition(rewardMsg, gi.GetText(gi.TXT_REWARD_ALREADY));
				}
				gi.SaveStoryInfo();
				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, rewardMsg));
				if (gi.dlgChoiceNum == story_dlg_result.NEXT)
				{
					gi.selectedEpisode = 2;
					gi.selectedChapter = 3;
					gi.SaveStoryInfo();
					scTel.SetDirectScene("SCENE_03_04_01");
					Camera.main.SendMessage("StartFadeOut", "Story");
					yield break;
				}
				else if (gi.dlgChoiceNum == story_dlg_result.RETRY)
				{
					gi.selectedEpisode = 2;
					gi.selectedChapter = 3;
					gi.SaveStoryInfo();
					scTel.HideStory();
					scTel.SetCurScene("SCENE_03_03_01");
					scTel.SetBeginScene("SCENE_03_03_03");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					yield break;
				}
				else if (gi.dlgChoiceNum == story_dlg_result.EXIT)
				{
					gi.selectedEpisode = 2;
					gi.selectedChapter = 3;
					gi.SaveStoryInfo();
					scTel.SetDirectScene(null);
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				break;
		}
		scTel.HideStory();
	}
}
