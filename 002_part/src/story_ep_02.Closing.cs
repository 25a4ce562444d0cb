/*
 * Plays the closing story sequence for one chapter as a Unity coroutine, choosing the branch from
 * the chapter number. Each dialogue or effect step is started on the shared story_teller object
 * and awaited, so steps run strictly in order. Player choices come back through the shared gi
 * state (isInputAvail, dlgChoiceNum), and each choice then picks the next scene.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class story_ep_02 : MonoBehaviour
{
	/// <summary>
	/// Must be run with StartCoroutine. Every yield on scTel.StartCoroutine waits until that step
	/// finishes before the next line runs.
	/// </summary>
	public IEnumerator ep_02_seq(int chap_no) 
	{

		// The story layer is shown and the strike zone and goal tip are hidden before any dialogue
		// appears.
		scTel.ShowStory();
		Camera.main.SendMessage("HideStrikeZone");
		scTel.GetTrip().HideGoalTip();

		switch(chap_no)
		{
		case 0:
			// Text is chosen by language: Korean if IsLangKr, else English if IsLangEn, else
			// Japanese.
			yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? 
				"말만 많은 녀석이었군. 닥터알파. 아무래도 자네 판단이 틀린 것 같군..." : (gi.IsLangEn()) ? 
				"You talk big, but you deliver nothing. Dr. Alpha? I guess you were wrong after all…" : "口だけの奴だったな。Dr.アルファよ、君の判断は間違ったようだ。", 0f));

			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			// This polls once per frame until the choice dialog reports input, and only then is
			// dlgChoiceNum read.
			while(gi.isInputAvail == false)
			{
				yield return null;
			}
			
			yield return scTel.StartCoroutine(scTel.FadeOutChar());
			
			// Choice 1 restarts at SCENE_02_07_03 through the OnVSGameOver fade. The yield break
			// skips the HideStory at the end, since the story is already hidden here.
			if(gi.dlgChoiceNum == 1)
			{
				scTel.HideStory();
				scTel.SetBeginScene("SCENE_02_07_03");
				Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
				yield break;
			}
			else
			{
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			break;

		// Chapters 1 through 4 all share the same closing, and chap_no is only used later for
		// rewards and the result dialog.
		case 1:
		case 2: 
		case 3:
		case 4:
			yield return scTel.StartCoroutine(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_NORMAL, 6, gi.IsLangKr() ? 
				"하하. 허세부리더니 꼴 좋군 할아범! 이걸로 눈 감아 줄테니 다신 우리 구단에 얼씬하지 말아줘." : (gi.IsLangEn()) ? 
				"Ha ha. You're really good for an old timer. I'll let you go this time, so stay away from my team." : "ハハ、強がってた割にはなんでもなかったな、じぃさん！今回は見逃してやるから、もう二度とうちの球団に現れてくれるな！", 0f));

			yield return scTel.StartCoroutine(scTel.SlideOutChar());

			yield return scTel.StartCoroutine(scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 6, gi.IsLangKr() ? 
				"지난번 써니,빅터와 대결 후 내 컨디션은 최고조에 이르렀다." : (gi.IsLangEn()) ? 
				"after competing against Sunny and Johnson, my condition is in great shape." : "この前、サニー、ビクターと対決後、オレのコンディションはマックスになっている。", 0f));
			
			scTel.TalkLeft6(gi.IsLangKr() ? 
				"시작한지 얼마 안된 아이가 이만큼 한 것도 상당히 훌륭한 결과." : (gi.IsLangEn()) ? 
				"That rookie has some great potential." : "始めたばかりの奴がここまで成長したのもすばらしい結果。");

			yield return scTel.StartCoroutine(scTel.WaitForTouch());

			scTel.TalkLeft6(gi.IsLangKr() ? 
				"닥터알파가 금맥을 캤군." : (gi.IsLangEn()) ? 
				"Looks like Dr. Alpha struck gold with that one." : "Dr.アルファが当たりくじを引いたようだな。");

			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.ClearTalk();
			
			yield return scTel.StartCoroutine(scTel.FadeOutChar());
			Camera.main.SendMessage("StartFadeOut", string.Empty);
			yield return new WaitForSeconds(1);

			// The asset bundle must be loaded before ShowBG can use BLACK_OFFICE.
			yield return scTel.StartCoroutine(scTel.LoadRes("story_2_7c.ab"));

			yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.BLACK_OFFICE));

			yield return scTel.StartCoroutine(scTel.FadeInLeft(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? 
				"그랬단 말이지." : (gi.IsLangEn()) ? 
				"Hmm. So that's what happened?" : "そうだったんですね。", 0f));

			yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? 
				"오메가도 내심 놀랐을 겁니다." : (gi.IsLangEn()) ? 
				"Omega was probably surprised too." : "はい、オメガも内心ビビッたと思います。", 0f));

			scTel.TalkLeft2(gi.IsLangKr() ? 
				"우리에게 변수가 될지도 모르겠습니다." : (gi.IsLangEn()) ? 
				"He could be a decisive factor in the game." : "我々には変数になるかも知れません。");

			yield return scTel.StartCoroutine(scTel.WaitForTouch());

			scTel.ClearTalk();

			yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? 
				"변수는 적을수록 좋겠지." : (gi.IsLangEn()) ? 
				"He could be a decisive factor in the game." : "変数は少なければ少ないほどいいですよ。", 0f));

			yield return scTel.StartCoroutine(scTel.FadeOutChar());
			
			yield return scTel.StartCoroutine(scTel.HideBG());

			yield return scTel.StartCoroutine(scTel.Explain(gi.IsLangKr() ? 
				"9시간 후.." : (gi.IsLangEn()) ? 
				"9 hours later…" : "9時間後"));

			yield return scTel.StartCoroutine(scTel.WaitForTouch());

			yield return scTel.StartCoroutine(scTel.Explain(gi.IsLangKr() ? 
				"끼이익-" : (gi.IsLangEn()) ? 
				"Squeak-" : "キィー"));

			yield return scTel.StartCoroutine(scTel.WaitForTouch());

			// This is started without yield, so the background fade and the camera shake run
			// during the half-second wait below.
			scTel.StartCoroutine(scTel.FadeInBGSlow(story_teller.ACCIDENT_Anderson));
			scTel.SendMessage("ShakeCamera", 8);

			yield return new WaitForSeconds(0.5f);

			yield return scTel.StartCoroutine(scTel.HideExplain());

			yield return scTel.StartCoroutine(scTel.WaitForTouch());

			// HideBG and the "To be continued" text are started together and not awaited, and the
			// 0.5 s wait lets them play out before touch is accepted.
			scTel.StartCoroutine(scTel.HideBG());
			scTel.StartCoroutine(scTel.Explain("To be continued..."));
			yield return new WaitForSeconds(0.5f);

			yield return scTel.StartCoroutine(scTel.WaitForTouch());

			yield return scTel.StartCoroutine(scTel.HideExplain());

			scTel.HideStory();

			int base_ch = 2;
			int base_ep = 0;
			// A negative clear flag at index 2 is raised to 0.
			if(gi.storyClearFlags[base_ch] < 0) gi.storyClearFlags[base_ch] = 0;

			string sReward = string.Empty;

			// Rewards are given only when the stored archive value is below chap_no. For example,
			// stored 2 and chap_no 3 grants them and stores 3, while replaying chapter 2
			// afterwards shows TXT_REWARD_ALREADY.
			if(gi.GetStoryArchive(1, 6) < chap_no) // 최초
			{
				sReward += RewardChapterClear(6, chap_no);
				sReward += RewardEpisodeClear(6, chap_no);
				sReward += RewardAllGold(6, chap_no);
				if(gi.isOnline == false) sReward += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);

				gi.SetStoryArchive(1, 6, chap_no);
			}
			else
			{
				sReward += gi.GetText(gi.TXT_REWARD_ALREADY);
			}

			// The save comes after the archive update, so the stored value that the check above
			// compares against is kept.
			gi.SaveStoryInfo();

			// The result dialog is given a 0-based index, so chapter 1 becomes 0.
			yield return scTel.StartCoroutine(scTel.ShowDlgResult(chap_no - 1, sReward));
			
			int choice_no = gi.dlgChoiceNum;
			
			// NEXT jumps straight to episode index 2, chapter 0, by calling OnFadeOutComplete
			// directly instead of fading.
			if(choice_no == story_dlg_result.NEXT)
			{
				gi.selectedEpisode = 2; // 0부터 시작
				gi.selectedChapter = 0; // 0부터 시작
				scTel.SetDirectScene("SCENE_03_01_01");
				Camera.main.SendMessage("OnFadeOutComplete", "Story");
				yield break;
			}
			else if(choice_no == story_dlg_result.RETRY)
			{
				// RETRY reloads the bundle and restarts at the same scene as choice 1 in the
				// chapter 0 branch.
				yield return scTel.StartCoroutine(scTel.LoadRes("story_2_7b.ab"));
				
				scTel.SetBeginScene("SCENE_02_07_03");
				Camera.main.SendMessage("OnFadeOutComplete", "OnVSGameOver");
				yield break;
			}
			else if(choice_no == story_dlg_result.EXIT)
			{
				gi.selectedEpisode = 2; // 0부터 시작
				gi.selectedChapter = 0; // 0부터 시작

				// EXIT clears the direct scene and has no yield break, so it falls through to the
				// final HideStory.
				scTel.SetDirectScene(null);
				Camera.main.SendMessage("OnFadeOutComplete", "Story");
			}

			break;
		}

		// Reached by the chapter 0 fallback, by EXIT, by any unmatched choice, and by any chap_no
		// outside 0–4.
		scTel.HideStory();
	}
}
