/*
 * Two story-scene coroutines for episode 3 that share the game state in gi and the story
 * controller scTel. SCENE_03_04_02 settles a finished match by winLevel: a loss offers a retry,
 * and a win shows closing lines, records progress and rewards, saves, and routes by the result
 * dialog. SCENE_03_05_01 plays a restaurant dialogue, then fills gi with the player's character,
 * the opponent profile and the opponent pitcher, and loads the "single" level. Each route sets
 * scTel's current, begin or direct scene before it sends StartFadeOut to the main camera.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_03 : MonoBehaviour {

	/// <summary>
	/// A winLevel of 0 is the loss path and 1 to 4 are win grades; any other value skips the switch
	/// and only hides the story.
	/// </summary>
	IEnumerator SCENE_03_04_02 (int winLevel) {

		scTel.ShowStory();

		scTel.GetTrip().HideGoalTip();

		switch(winLevel) {
			case 0 :
				yield return scTel.StartCoroutine(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 1,
				 gi.IsLangKr() ? "정녕 도너츠는 다시 살 수 없는가!" : gi.IsLangEn() ? "Will I ever see another donut again?" : "あぁ、もうドーナツは二度と買えないか？・・・", 0));
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				// Polls once per frame until gi.isInputAvail turns true, then reads the player's
				// answer from gi.dlgChoiceNum.
				while (true) {
					if (gi.isInputAvail == false) {
						yield return null;
						continue;
					}
					yield return scTel.StartCoroutine(scTel.FadeOutChar());
					// Choice 1 retries: the scene pointers go back to SCENE_03_04_01 with begin
					// SCENE_03_04_03, and the fade ends in OnVSGameOver; any other choice fades
					// back to the story.
					if (gi.dlgChoiceNum == 1) {
						scTel.HideStory();
						scTel.SetCurScene ("SCENE_03_04_01");
						scTel.SetBeginScene("SCENE_03_04_03");
						Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
						yield break;
					} else {
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					break;
				}
				break;
			case 1 :
			case 2 :
			case 3 :
			case 4 :
				yield return scTel.StartCoroutine(scTel.FadeIn (story_teller.YANG, story_teller.EMOT_NORMAL, 6,
				 gi.IsLangKr() ? "의외의 결과네요. 신예 엑슬 선수의 승리입니다. 부상에도 불구하고 투혼을 보여주는군요." : gi.IsLangEn() ? "What an upset! The winner is Anderson. He has shown great spirit despite his injuries." : "意外な結果です。ルーキーのエクスル選手の勝ちです。怪我を負っているにも関わらず、すごい精神力です！", 0));
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				yield return scTel.StartCoroutine(scTel.FadeIn (story_teller.Anderson, story_teller.EMOT_ANGRY, 6,
				 gi.IsLangKr() ? "크윽. 부상이 심해지고 있어. 얼마나 버틸 수 있을지.." : gi.IsLangEn() ? "Ugh… My wounds are getting worse. How long can I hold up…?" : "くそ・・・傷がひどくなっている。あとどれだけ持つか・・・", 0));
				yield return scTel.StartCoroutine(scTel.FadeOutChar());

				Camera.main.SendMessage("HideStrikeZone");

				scTel.HideStory();

				// Raises the episode's clear flag to at least 4 and never lowers it.
				if ( gi.storyClearFlags[2] < 4 )
					gi.storyClearFlags[2] = 4;

				string strRewardAll = string.Empty;
				// Rewards are granted only when winLevel beats the stored archive value: with 2
				// stored, a winLevel of 3 grants rewards and stores 3, while another 2 only adds
				// the already-rewarded text.
				if ( gi.GetStoryArchive(2, 3) < winLevel ){
					strRewardAll += RewardChapterClear(3, winLevel);
					strRewardAll += RewardEpisodeClear(3, winLevel);
					strRewardAll += RewardAllGold(3, winLevel);
					if ( gi.isOnline == false ){
						strRewardAll += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
					}
					gi.SetStoryArchive(2, 3, winLevel);
				} else {
					strRewardAll += gi.GetText(gi.TXT_REWARD_ALREADY);
				}

				// Progress is saved before the result dialog, so it is kept whichever button is
				// pressed.
				gi.SaveStoryInfo();

				// Subtracting one maps win grades 1 to 4 onto 0 to 3.
				yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, strRewardAll));

				// Every button sets the same selection and saves again; NEXT jumps straight to
				// SCENE_03_05_01, RETRY replays from SCENE_03_04_03, and EXIT clears the direct
				// scene.
				if (gi.dlgChoiceNum == story_dlg_result.NEXT) {
					gi.selectedEpisode = 2;
					gi.selectedChapter = 4;
					gi.SaveStoryInfo();
					scTel.SetDirectScene("SCENE_03_05_01");
					Camera.main.SendMessage("StartFadeOut", "Story");
					yield break;
				} else if (gi.dlgChoiceNum == story_dlg_result.RETRY) {
					gi.selectedEpisode = 2;
					gi.selectedChapter = 4;
					gi.SaveStoryInfo();
					scTel.HideStory();
					scTel.SetCurScene("SCENE_03_04_01");
					scTel.SetBeginScene("SCENE_03_04_03");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					yield break;
				} else if (gi.dlgChoiceNum == story_dlg_result.EXIT) {
					gi.selectedEpisode = 2;
					gi.selectedChapter = 4;
					gi.SaveStoryInfo();
					scTel.SetDirectScene(null);
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				break;
		} // end of switch

		// Reached after a declined retry, after EXIT, after any unmatched dialog result, and for
		// out-of-range winLevel values.
		scTel.HideStory();
	}

	IEnumerator SCENE_03_05_01 () {
		// The first bundle is loaded before any dialogue is shown.
		yield return scTel.StartCoroutine(scTel.LoadRes("story_3_5a.ab"));

		scTel.SetSecondScale(1.0f);
		scTel.ShowStory();
		yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.RESTAURANT));
		yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2,
		 gi.IsLangKr() ? "덩치에 맞지 않게 여전히 깨작거리면서 소심하게 먹는구만." : gi.IsLangEn() ? "You still eat like a kid, big boy." : "相変わらず米粒を数えるような食い方してるな。", 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2,
		 gi.IsLangKr() ? "저번엔 내가 너무 흥분했다. 사과하지. 그런 의미에서 내가 계산할테니 실컷먹어." : gi.IsLangEn() ? "I overreacted last time. Look, by way of apology, I'll pay for everything you want to eat." : "この前はオレが興奮しすぎた。謝る。そういう意味でオレがおごるから好きな分だけ食ってもいいぜ", 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2,
		 gi.IsLangKr() ? "내가 얼마나 먹는지 잊었나보군?" : gi.IsLangEn() ? "You still remember how much I eat, don't you?" : "オレがどれだけ食うか忘れたようだな？", 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2,
		 gi.IsLangKr() ? "신경쓰지 말아라. 각자의 만찬을 즐기고 승부를 가리는거다." : gi.IsLangEn() ? "Don't worry. We'll have a feast before the match." : "気にしなくていい。それぞれの食事を楽しんで、勝負に挑むのだ！", 0));
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		yield return scTel.StartCoroutine(scTel.HideBG());

		scTel.HideStory();
		// The player's character is a clone of VICTOR with fixed stats, and gi.slots is rebuilt to
		// hold one clone of it.
		gi.curUser.name = "Johnson";
		gi.curUser.callTitle = "King of Kings";
		gi.curChar = gi.originChars[story_teller.VICTOR].Clone();
		gi.curChar.SetHP((byte)80);
		gi.curChar.SetPower((byte)140);
		gi.curChar.SetContact((byte)10);

		gi.curChar.skPredictEff = 0;
		gi.curChar.skPowerEff = 3;
		gi.curChar.skContactEff = 0;

		gi.slots = new CharInfo[1];
		gi.slots[0] = gi.curChar.Clone();
		gi.selectedSlot = 0;

		gi.oppUser = null;
		// A fresh UserInfo replaces the opponent profile and gets fixed display values.
		gi.oppUser = new UserInfo();

		gi.oppUser.email = "Twelve";
		gi.oppUser.name = "Twelve";
		gi.oppUser.idType = 1;
		gi.oppUser.nation = gi.curUser.nation;
		gi.oppUser.callTitle = "Rookie";
		gi.oppUser.SetGold(99999);
		gi.oppUser.dp = 9999;
		gi.oppUser.worldRank = 8;
		gi.oppUser.localRank = 1;
		gi.oppUser.rivalRank = 1;
		
		// Old opponent slots are released and nulled before the one-slot array is made.
		if ( gi.oppSlots != null ){
			for (int i = 0; i < gi.oppSlots.Length; ++i){
				gi.oppSlots[i].Release();
				gi.oppSlots[i] = null;
			}
			gi.oppSlots = null;
		}
		gi.oppSlots = new CharInfo[1];

		gi.oppSlots[0] = gi.originChars[story_teller.TWELVE].Clone();
		gi.oppSlots[0].lv = 35;
		gi.oppSlots[0].SetPower((byte)50);
		gi.oppSlots[0].SetContact((byte)50);
		gi.oppSlots[0].SetHP((byte)75);
		// Two level-0 pitches are created and then named through DUMMY_SetPitching.
		gi.oppSlots[0].pitchings = new Pitching[2];
		
		for (int i = 0; i < gi.oppSlots[0].pitchings.Length; ++i){
			gi.oppSlots[0].pitchings[i] = new Pitching();
			gi.oppSlots[0].pitchings[i].lv = 0;  
		}

		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[0], "Four Seam");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[1], "Two Seam");

		gi.oppSlots[0].magicBalls = null ;

		// The previous pitcher is released before it is replaced.
		if ( gi.pitcherInfo != null ){
			gi.pitcherInfo.Release();
			gi.pitcherInfo = null;
		}

		// The pitcher comes from opponent slot 0, and its character name becomes pitcherName.
		gi.oppSelSlot = 0;
		gi.pitcherInfo = gi.oppSlots[ 0 ].Clone();
		gi.pitcherInfo = gi.oppSlots[ gi.oppSelSlot ].Clone();
		gi.pitcherName = gi.pitcherInfo.charName;
		gi.defaultStageName = "stage_c" ;
		// The match runs as player versus computer, with pipAI switched on.
		gi.gameMode		 	= game_info.GAMEMODE_VS_COM;
		gi.pipAI = true;

		// The scene pointers are set before the second bundle and the "single" level load.
		scTel.SetCurScene("SCENE_03_05_01");
		scTel.SetBeginScene("SCENE_03_05_02");

		yield return scTel.StartCoroutine(scTel.LoadRes("story_3_5b.ab"));
		Application.LoadLevel ( "single" );
	}

}
