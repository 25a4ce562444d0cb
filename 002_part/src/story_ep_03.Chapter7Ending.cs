/*
 * Plays an ending cutscene for one story chapter as a coroutine, branching on the match result
 * passed in as winLevel. A result of 0 plays a short loss line and offers a rematch, which reloads
 * the "single" scene. Results 1 to 4 play the full ending, grant rewards only when the result
 * beats the archived one, and end with a result dialog that sets the next story scene. Every step
 * yields on a scTel coroutine, so dialogue, fades and background changes run strictly one after
 * another. Player input is read by polling gi.isInputAvail and then reading gi.dlgChoiceNum.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_03 : MonoBehaviour {
	
	/// <summary>
	/// winLevel 0 is the loss branch and 1 to 4 share the win branch. Any other value matches no
	/// case and only reaches the final HideStory.
	/// </summary>
	public virtual IEnumerator SCENE_03_07_08(int winLevel) {
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		switch (winLevel) {
		case 0 :
			// Each line picks its text by language: Korean when IsLangKr, else English when
			// IsLangEn, else Japanese.
			yield return (scTel.StartCoroutine(scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 6, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "デビュー当時を見てるような感じは、錯覚だったのか？" : "I guess I was mistaken after all. I thought you reminded me of myself back in my debut season." : "내 데뷔시절을 보는 것 같은 느낌은 역시 착각일 뿐이었나?")));
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			// Polls once per frame until input is available, so dlgChoiceNum is not read before
			// the choice dialog has been answered.
			while (!gi.isInputAvail)
				yield return null;
			yield return (scTel.StartCoroutine(scTel.FadeOutChar()));
			// Choice 1 sets up a rematch. The scene pointers are reset to SCENE_03_07_01 and
			// SCENE_03_07_03, magic balls are cleared and the mode is set to VS_COM before the
			// match scene loads.
			if (gi.dlgChoiceNum == 1) {
				scTel.HideStory();
				scTel.SetCurScene("SCENE_03_07_01");
				scTel.SetBeginScene("SCENE_03_07_03");
				gi.pitcherInfo.magicBalls = null;
				gi.gameMode = game_info.GAMEMODE_VS_COM;
				Camera.main.SendMessage("StartFadeOut", string.Empty);
				// Gives the fade started just above half a second to run before LoadLevel replaces
				// the scene.
				yield return new WaitForSeconds(0.5f);
				Application.LoadLevel("single");
				yield break;
			}
			// Any other choice fades out with the "Story" argument and leaves the switch, so
			// HideStory below still runs.
			Camera.main.SendMessage("StartFadeOut", "Story");
			break;
		
		case 1 :
		case 2 :
		case 3 :
		case 4 :
			yield return (scTel.StartCoroutine(scTel.SlideInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "やったな。お前のゴールデンフォークを3球以内に打つ自信がなかった。この勝利はフェアなものだ。" : "You did it. I wasn't sure that I could hit your Golden Hawks within 3 throws. This result is fair." : "해냈군. 난 너의 골든호크를 3구 이내에 칠 자신이 없었다. 이 승리는 정당한 것이다.")));
			scTel.TalkLeft2((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "お前の体が回復したら、その時正式に試合を申し出る。その時は最高のデュエルボールを見せてやろう。" : "When you recover, we will officially compete again. Then, I'll show you what duelball is all about." : "네 몸이 회복되면 정식으로 시합하겠다. 그 때 최고 수준의 듀얼볼을 보여주마.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			yield return (scTel.StartCoroutine(scTel.SlideOutChar()));
			yield return (scTel.StartCoroutine(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_NORMAL, 6, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "変な性格だな。けど・・・" : "You're kind of a weird guy, but…" : "이상한 성격이군. 하지만...")));
			yield return (scTel.StartCoroutine(scTel.FadeOutChar()));
			// The strike zone is hidden before the commentator scene starts.
			Camera.main.SendMessage("HideStrikeZone");
			yield return (scTel.StartCoroutine(scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "驚きです。今まで勝っていたオメガ選手が、突然棄権を宣言しました。" : "This is amazing. Omega had the advantage, but he suddenly decided to withdraw." : "놀라운 일이 발생했네요. 유리한 고지에 있던 오메가 선수가 돌연 기권을 선언했습니다.")));
			scTel.TalkRight2((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "理由は分かりませんが、デュエルボールリーグを制覇すると宣言したオメガ選手の棄権・・・衝撃的です。" : "I'm not sure why, but I can't believe Omega decided to give up. What a shock." : "이유는 모르겠지만 듀얼볼 리그 평정을 선언한 오메가 선수가 기권을 하다니요. 충격적이군요.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			scTel.TalkRight2((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "おかげ様でエクスルとブラックが決勝で戦うようになりました。本当に予想もしなかった対戦です。" : "Now, Anderson and Alvarez will be competing in the final match. This is something we never expected to happen." : "덕분에 엑슬과 블랙이 결승에서 맞붙게 되었습니다. 정말 예상치 못한 대진이네요.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			yield return (scTel.StartCoroutine(scTel.SlideOutChar()));
			Camera.main.SendMessage("StartFadeOut", string.Empty);
			yield return new WaitForSeconds(1);
			
			// After the fade, the main camera's viewport width is set to zero, so the camera draws
			// nothing while the narration text is shown.
			Rect camRect = Camera.main.rect;
			camRect.width = 0f;
			Camera.main.rect = camRect;
			
			yield return (scTel.StartCoroutine(scTel.Explain((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "待ちに待ったオレとブラックとの対決は・・・なされなかった。" : "\"The match between me and Alvarez didn't happen.\"" : "\"고대했던 나와 블랙의 대전은 이루어지지 못했다.\"")));
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			yield return (scTel.StartCoroutine(scTel.Explain((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "怪我が酷くなったオレは結局病院に運ばれ、ブラックは不戦勝で8年連続チャンピオンになってしまった。" : "\"My injuries got worse, and I was taken to the hospital. Alvarez won the match by default and became the champion for 8 years in a row.\"" : "\"부상이 심해진 난 결국 병원으로 후송됐고\n블랙이 부전승으로 8년 연속 우승을 거머쥐었다.\"")));
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			yield return (scTel.StartCoroutine(scTel.HideExplain()));
			bgm.PlayBGM("ending");
			// The ending music starts and this resource is loaded before the hospital background
			// is shown at 79.
			yield return (scTel.StartCoroutine(scTel.LoadRes("story_3_7c.ab")));
			// A negative flag is raised to 0. A flag that is already 0 or more is left unchanged.
			if (gi.storyClearFlags[3] < 0)
				gi.storyClearFlags[3] = 0;
			string rewardMsg = string.Empty;
			// Rewards are granted only when this result beats the archived one for (2, 6). For
			// example, with an archived 2 and a winLevel of 3, all three reward texts are added
			// and the archive becomes 3. Winning at 3 again shows only the already-rewarded text.
			// The reward helpers run before SetStoryArchive, so they still see the old archive
			// value.
			if (gi.GetStoryArchive(2, 6) < winLevel) {
				rewardMsg += RewardChapterClear(6, winLevel);
				rewardMsg += RewardEpisodeClear(6, winLevel);
				rewardMsg += RewardAllGold(6, winLevel);
				// When offline, a notice about getting the reward after going online is appended
				// to the reward text.
				if (!gi.isOnline)
					rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				gi.SetStoryArchive(2, 6, winLevel);
			} else
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			// Saved on both paths, so the raised clear flag is stored even when no reward is
			// given.
			gi.SaveStoryInfo();
			yield return (scTel.StartCoroutine(scTel.Explain((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "だけど、それでいい。オレにはドーナツといい仲間がいるから。" : "\"Well, that's okay. I still have donuts and good friends around me.\"" : "\"하지만 실망하지 않는다.\n내겐 도너츠와 좋은 친구들이 있기 때문이다.\"")));
			yield return (scTel.StartCoroutine(scTel.ShowBGSlow(story_teller.HOSPITAL)));
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			yield return (scTel.StartCoroutine(scTel.HideExplain()));
			yield return (scTel.StartCoroutine(scTel.Explain((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "あーでも、あのじぃさんとメガネ野郎は次の大会でぶっ潰してやるつもりさ。" : "\"In the next competition, I'll beat that old man and four-eyes too!\"" : "\"하지만 할아범과 그 안경녀석은 다음 대회에서 손봐줄 생각이다.\"")));
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			yield return (scTel.StartCoroutine(scTel.HideExplain()));
			yield return (scTel.StartCoroutine(scTel.Explain((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "天狗になってるやつらもすぐに分かる。No.1はオレだっていうことを。" : "\"Those arrogant bastards will learn that the Number 1 spot belongs to me.\"" : "\"그 오만한 녀석들도 곧 알게 될 것이다. No.1은 바로 나라는 걸.\"")));
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			yield return (scTel.StartCoroutine(scTel.HideExplain()));
			yield return (scTel.StartCoroutine(scTel.Explain((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "オレは天才だから！" : "\"After all, I'm a prodigy!\"" : "\"난 천재니까!\"")));
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			yield return (scTel.StartCoroutine(scTel.HideExplain()));
			// Holds the finished narration for five seconds before the hospital background fades
			// away.
			yield return new WaitForSeconds(5);
			yield return (scTel.StartCoroutine(scTel.HideBGSlow()));
			bgm.StopBGM();
			// The music is stopped and the scene switches to the office background for the closing
			// conversation.
			yield return (scTel.StartCoroutine(scTel.ShowBG(story_teller.BLACK_OFFICE)));
			yield return (scTel.StartCoroutine(scTel.FadeInTreasure(story_teller.TREASURE_BLACKS)));
			scTel.TalkRight6((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "ブラック、お前にはガッカリした。いつものお前とは違い、ちゃんと処理できなかったな。" : "You let me down, Alvarez. You made a mistake. This isn't like you." : "블랙 실망이네. 평소 자네답지 않게 철저하지 못했군.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			yield return (scTel.StartCoroutine(scTel.FadeOutTreasure()));
			yield return (scTel.StartCoroutine(scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "フフ。このままでもいいと思います。" : "Ha ha. I actually like it the way it is." : "후후후. 이대로도 좋다고 생각합니다.")));
			yield return (scTel.StartCoroutine(scTel.FadeOutChar()));
			yield return (scTel.StartCoroutine(scTel.FadeInTreasure(story_teller.TREASURE_BLACKS)));
			scTel.TalkRight6((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "ふん！お前には失うものがないのかもしれない。しかし、これ以上の失敗は許されないぞ。" : "Ha! That's because you have nothing to lose. I can't accept any more mistakes." : "흥! 자네는 손해볼 게 없을지도 모르지. 계속 이런 식이면 곤란해.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			scTel.TalkRight6((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "我々が納得できる適切な対応がないと、ただでは済まされないさ。" : "If you don't take the appropriate action, you'll face the consequences." : "우리가 납득할만한 조치가 없다면 절대 가만있지 않을걸세.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			scTel.TalkRight6((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "方法がないなら、お前が直接動くしかない。最後の警告を無視するな" : "We will step in if there's no other way. This is our last warning." : "방법이 없다면 직접 나서기라도 해야할거야. 마지막 경고를 무시하지 말게.");
			yield return (scTel.StartCoroutine(scTel.WaitForTouch()));
			scTel.ClearTalk();
			yield return (scTel.StartCoroutine(scTel.FadeOutTreasure()));
			yield return (scTel.StartCoroutine(scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "(ハァ、年寄りの機嫌をとるのは難しいですね）" : "(It's hard to please old men.)" : "(노친네들 비위 맞추는 건 역시 힘들단 말야.)")));
			yield return (scTel.StartCoroutine(scTel.FadeOutChar()));
			yield return (scTel.StartCoroutine(scTel.SlideInLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "お呼びでしょうか？" : "Did you want to see me?" : "부르셨습니까?")));
			yield return (scTel.StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "トゥエルブ、今すぐエースに連絡してみてください。" : "Twelve. Call Ace right away." : "트웰브. 지금 즉시 에이스에게 연락해보게.")));
			yield return (scTel.StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "・・・結局そこまでやるんですか？直ぐ連絡いたします。" : "…So, this is the only way? I'll call him right now." : "...결국 그렇게까지 해야 하는 건가요? 즉시 연락하겠습니다.")));
			yield return (scTel.StartCoroutine(scTel.SlideOutChar()));
			yield return (scTel.StartCoroutine(scTel.HideBG()));
			scTel.HideStory();
			// The dialog takes a zero-based result, so winLevel 3 is passed as 2. The reward text
			// built above is shown there.
			yield return (scTel.StartCoroutine(scTel.ShowDlgResult(winLevel - 1, rewardMsg)));
			// The dialog's answer is read from dlgChoiceNum after the dialog coroutine finishes.
			int choice = gi.dlgChoiceNum;
			// Each exit path first stores episode 2 and chapter 6 as the selection and saves it.
			// NEXT then shows a notice, clears the direct scene and fades out toward the story
			// screen.
			if (choice == story_dlg_result.NEXT) {
				gi.selectedEpisode = 2;
				gi.selectedChapter = 6;
				gi.SaveStoryInfo();
				gi.dlgNotify.ShowDlgNotify((!gi.IsLangKr()) ? (!gi.IsLangEn()) ? "次のエピソードは準備中です。" : "The next episode is being prepared." : "다음 에피소드는 준비 중에 있습니다.");
				scTel.SetDirectScene(null);
				Camera.main.SendMessage("StartFadeOut", "Story");
				// The closing HideStory is skipped here, but it already ran at 120.
				yield break;
			}
			
			// RETRY loads the pre-match resource "story_3_7b.ab" and then repeats the rematch
			// setup used in the loss branch.
			if (choice == story_dlg_result.RETRY) {
				gi.selectedEpisode = 2;
				gi.selectedChapter = 6;
				gi.SaveStoryInfo();
				scTel.HideStory();
				yield return (scTel.StartCoroutine(scTel.LoadRes("story_3_7b.ab")));
				scTel.SetCurScene("SCENE_03_07_01");
				scTel.SetBeginScene("SCENE_03_07_03");
				gi.gameMode = game_info.GAMEMODE_VS_COM;
				gi.pitcherInfo.magicBalls = null;
				Camera.main.SendMessage("StartFadeOut", string.Empty);
				yield return (new WaitForSeconds(0.5f));
				Application.LoadLevel("single");
				yield break;
			}
			
			// EXIT works like NEXT without the notice and falls through to the closing HideStory.
			// A choice that matches none of the three only leaves the switch.
			if (choice == story_dlg_result.EXIT) {
				gi.selectedEpisode = 2;
				gi.selectedChapter = 6;
				gi.SaveStoryInfo();
				scTel.SetDirectScene(null);
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
			break;
		}
		// Reached after the loss branch's return path, after EXIT or an unmatched choice, and when
		// winLevel is outside 0 to 4.
		scTel.HideStory();
	}
}
