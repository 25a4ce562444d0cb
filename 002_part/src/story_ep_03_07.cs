/*
 * Plays the closing cutscene of an episode-3 story chapter as a resumable step machine. After a
 * loss it offers a rematch; after a win it runs the dialogue, grants rewards and shows a result
 * dialog. The generator keeps winLevel and the owning story_ep_03, and each GetEnumerator call
 * builds a fresh enumerator that starts from the first step. Each step starts a story_teller
 * coroutine or a wait, then hands it to Yield along with the next step number, so the next
 * MoveNext call continues there. The steps share three objects on self: gi holds language, dialog
 * results, input flags and save data, scTel draws the story, and bgm plays music.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_03 : MonoBehaviour
{
	internal sealed partial class Scene_03_07_08Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// The match result handed to each new enumerator. The MoveNext summary gives how its
		/// values pick a path.
		/// </summary>
		internal int winLevel;

		internal story_ep_03 self;

		/// <summary>
		/// Only stores the arguments. No story work happens until an enumerator is created and
		/// advanced.
		/// </summary>
		public Scene_03_07_08Generator(int winLevel, story_ep_03 self_)
		{
			this.winLevel = winLevel;
			self = self_;
		}

		/// <summary>
		/// A new enumerator per call means two enumerations never share step state, rewardMsg or
		/// choice.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_03_07_08Enumerator(winLevel, self);
		}

		internal sealed partial class Scene_03_07_08Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
		{
			/// <summary>
			/// A copy of winLevel taken at the first step and read only by the default branch to
			/// pick the path.
			/// </summary>
			internal int switchValue;

			/// <summary>
			/// Built in step 21 and passed to the result dialog in step 54. It is a field so that
			/// it survives the many yields in between.
			/// </summary>
			internal string rewardMsg;

			internal int choice;

			internal float camWidth;

			internal Rect camRect;

			internal int winLevel;

			internal story_ep_03 self;

			/// <summary>
			/// Takes its own copy of winLevel and self, so it does not depend on the generator
			/// after construction.
			/// </summary>
			public Scene_03_07_08Enumerator(int winLevel, story_ep_03 self_)
			{
				this.winLevel = winLevel;
				self = self_;
			}

			/// <summary>
			/// Resumable step machine for the closing cutscene. The first call runs the default
			/// branch, which picks a path from winLevel: 0 means a loss with a rematch offer, 1 to 4
			/// means a win, and any other value ends at once. Each later call resumes at the state
			/// passed to Yield.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				// Terminal state set by EndStory. Any further MoveNext does nothing and reports
				// the end.
				case 1:
					return false;
				case 2:
					// Only reached when the first step saw winLevel == 0: the rematch prompt after a
					// loss. States 2 and 3 poll through WaitForInput until isInputAvail is set.
					self.gi.thisObj.SendMessage("ShowDlgChoice", self.gi.GetText(self.gi.TXT_ASK_CHALLENGE));
					// WaitForInput keeps the machine on state 3 until input is ready, then fades
					// the character out and moves to state 4.
					return WaitForInput();
				case 3:
					return WaitForInput();
				case 4:
					// A choice of 1 accepts the rematch. Any other value fades back toward "Story"
					// and ends the cutscene.
					if ( self.gi.dlgChoiceNum != 1 )
					{
						Camera.main.SendMessage("StartFadeOut", "Story");
						return EndStory();
					}
					// Resets the story to restart at SCENE_03_07_01 with begin scene
					// SCENE_03_07_03. It also clears the magic balls and sets computer-versus mode
					// before the "single" level loads in step 5.
					self.scTel.HideStory();
					self.scTel.SetCurScene("SCENE_03_07_01");
					self.scTel.SetBeginScene("SCENE_03_07_03");
					self.gi.pitcherInfo.magicBalls = null;
					self.gi.gameMode = game_info.GAMEMODE_VS_COM;
					Camera.main.SendMessage("StartFadeOut", string.Empty);
					// The half-second wait lets the fade-out started just above run before the
					// level changes.
					return Yield(5, new WaitForSeconds(0.5f));
				case 5:
					// Loading the level and returning false ends this enumeration without going
					// through EndStory.
					Application.LoadLevel("single");
					return false;
				case 6:
					// Win path, steps 6 onward. Each spoken line is followed by a WaitForTouch
					// step so the player advances it, and ClearTalk removes it before the next
					// line or slide-out.
					self.scTel.TalkLeft2((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "お前の体が回復したら、その時正式に試合を申し出る。その時は最高のデュエルボールを見せてやろう。" : "When you recover, we will officially compete again. Then, I'll show you what duelball is all about.") : "네 몸이 회복되면 정식으로 시합하겠다. 그 때 최고 수준의 듀얼볼을 보여주마.");
					return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 7:
					self.scTel.ClearTalk();
					return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
				case 8:
					return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_NORMAL, 6, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "変な性格だな。けど・・・" : "You're kind of a weird guy, but…")
								: "이상한 성격이군. 하지만..."), 0.0f)));
				case 9:
					return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
				case 10:
					// The strike zone is hidden before the commentator slides in, and nothing
					// later in this file shows it again.
					Camera.main.SendMessage("HideStrikeZone");
					return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "驚きです。今まで勝っていたオメガ選手が、突然棄権を宣言しました。" : "This is amazing. Omega had the advantage, but he suddenly decided to withdraw.")
								: "놀라운 일이 발생했네요. 유리한 고지에 있던 오메가 선수가 돌연 기권을 선언했습니다."), 0.0f)));
				case 11:
					self.scTel.TalkRight2((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "理由は分かりませんが、デュエルボールリーグを制覇すると宣言したオメガ選手の棄権・・・衝撃的です。" : "I'm not sure why, but I can't believe Omega decided to give up. What a shock.") : "이유는 모르겠지만 듀얼볼 리그 평정을 선언한 오메가 선수가 기권을 하다니요. 충격적이군요.");
					return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 12:
					self.scTel.ClearTalk();
					self.scTel.TalkRight2((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "おかげ様でエクスルとブラックが決勝で戦うようになりました。本当に予想もしなかった対戦です。" : "Now, Anderson and Alvarez will be competing in the final match. This is something we never expected to happen.") : "덕분에 엑슬과 블랙이 결승에서 맞붙게 되었습니다. 정말 예상치 못한 대진이네요.");
					return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 13:
					self.scTel.ClearTalk();
					return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
				case 14:
					// The fade-out gets a full second before step 15 collapses the camera
					// viewport.
					Camera.main.SendMessage("StartFadeOut", string.Empty);
					return Yield(15, new WaitForSeconds(1.0f));
				case 15:
					// Setting the viewport width to 0 hides the main camera's view behind the
					// narration that follows. camWidth and camRect are fields only because locals do not
					// survive across yields.
					camWidth = 0;
					camRect = Camera.main.rect;
					camRect.width = camWidth;
					Camera.main.rect = camRect;
					return Yield(16, self.scTel.StartCoroutine_Auto(self.scTel.Explain((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "待ちに待ったオレとブラックとの対決は・・・なされなかった。" : "\"The match between me and Alvarez didn't happen.\"") : "\"고대했던 나와 블랙의 대전은 이루어지지 못했다.\"")));
				case 16:
					return Yield(17, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 17:
					return Yield(18, self.scTel.StartCoroutine_Auto(self.scTel.Explain((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "怪我が酷くなったオレは結局病院に運ばれ、ブラックは不戦勝で8年連続チャンピオンになってしまった。" : "\"My injuries got worse, and I was taken to the hospital. Alvarez won the match by default and became the champion for 8 years in a row.\"") : "\"부상이 심해진 난 결국 병원으로 후송됐고\n블랙이 부전승으로 8년 연속 우승을 거머쥐었다.\"")));
				case 18:
					return Yield(19, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 19:
					return Yield(20, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
				case 20:
					// Ending music starts first; loading "story_3_7c.ab" is yielded, so step 21
					// runs only once the load finishes.
					self.bgm.PlayBGM("ending");
					return Yield(21, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_3_7c.ab")));
				case 21:
					// Raises a negative clear flag for index 3 to 0 and leaves 0 or higher
					// untouched. For example, -1 becomes 0, while 2 stays 2.
					if (self.gi.storyClearFlags[3] < 0)
					{
						self.gi.storyClearFlags[3] = 0;
					}
					rewardMsg = string.Empty;
					// Rewards are granted only when winLevel beats the stored archive value for (2, 6).
					// Example: stored 2, winLevel 3 grants rewards and stores 3; a replay with winLevel 3 or
					// less shows the already-rewarded text instead. The archive is written only
					// after the rewards, so a throw in a reward call leaves it unchanged.
					if ( self.gi.GetStoryArchive(2, 6) < winLevel )
					{
						rewardMsg += self.RewardChapterClear(6, winLevel);
						rewardMsg += self.RewardEpisodeClear(6, winLevel);
						rewardMsg += self.RewardAllGold(6, winLevel);
						// Offline players get an extra notice appended to the reward text; the
						// rewards above are still added to rewardMsg.
						if (!self.gi.isOnline)
						{
							rewardMsg += self.gi.GetText(self.gi.TXT_REWARD_AFTER_ONLINE);
						}
						self.gi.SetStoryArchive(2, 6, winLevel);
					}
					else
					{
						rewardMsg += self.gi.GetText(self.gi.TXT_REWARD_ALREADY);
					}
					// Called on both branches, so the clear-flag change above is saved even when
					// no reward is granted.
					self.gi.SaveStoryInfo();
					return Yield(22, self.scTel.StartCoroutine_Auto(self.scTel.Explain((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "だけど、それでいい。オレにはドーナツといい仲間がいるから。" : "\"Well, that's okay. I still have donuts and good friends around me.\"") : "\"하지만 실망하지 않는다.\n내겐 도너츠와 좋은 친구들이 있기 때문이다.\"")));
				case 22:
					return Yield(23, self.scTel.StartCoroutine_Auto(self.scTel.ShowBGSlow(story_teller.HOSPITAL)));
				case 23:
					return Yield(24, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 24:
					return Yield(25, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
				case 25:
					return Yield(26, self.scTel.StartCoroutine_Auto(self.scTel.Explain((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "あーでも、あのじぃさんとメガネ野郎は次の大会でぶっ潰してやるつもりさ。" : "\"In the next competition, I'll beat that old man and four-eyes too!\"") : "\"하지만 할아범과 그 안경녀석은 다음 대회에서 손봐줄 생각이다.\"")));
				case 26:
					return Yield(27, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 27:
					return Yield(28, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
				case 28:
					return Yield(29, self.scTel.StartCoroutine_Auto(self.scTel.Explain((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "天狗になってるやつらもすぐに分かる。No.1はオレだっていうことを。" : "\"Those arrogant bastards will learn that the Number 1 spot belongs to me.\"") : "\"그 오만한 녀석들도 곧 알게 될 것이다. No.1은 바로 나라는 걸.\"")));
				case 29:
					return Yield(30, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 30:
					return Yield(31, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
				case 31:
					return Yield(32, self.scTel.StartCoroutine_Auto(self.scTel.Explain((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "オレは天才だから！" : "\"After all, I'm a prodigy!\"") : "\"난 천재니까!\"")));
				case 32:
					return Yield(33, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 33:
					return Yield(34, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
				case 34:
					// After the last narration is hidden, the hospital background stays for five
					// seconds before fading.
					return Yield(35, new WaitForSeconds(5.0f));
				case 35:
					return Yield(36, self.scTel.StartCoroutine_Auto(self.scTel.HideBGSlow()));
				case 36:
					// Music stops as the scene switches to the BLACK_OFFICE background, where the
					// remaining dialogue plays.
					self.bgm.StopBGM();
					return Yield(37, self.scTel.StartCoroutine_Auto(self.scTel.ShowBG(story_teller.BLACK_OFFICE)));
				case 37:
					return Yield(38, self.scTel.StartCoroutine_Auto(self.scTel.FadeInTreasure(story_teller.TREASURE_BLACKS)));
				case 38:
					self.scTel.TalkRight6((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "ブラック、お前にはガッカリした。いつものお前とは違い、ちゃんと処理できなかったな。" : "You let me down, Alvarez. You made a mistake. This isn't like you.") : "블랙 실망이네. 평소 자네답지 않게 철저하지 못했군.");
					return Yield(39, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 39:
					self.scTel.ClearTalk();
					return Yield(40, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutTreasure()));
				case 40:
					return Yield(41, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "フフ。このままでもいいと思います。" : "Ha ha. I actually like it the way it is.")
								: "후후후. 이대로도 좋다고 생각합니다."), 0.0f)));
				case 41:
					return Yield(42, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
				case 42:
					return Yield(43, self.scTel.StartCoroutine_Auto(self.scTel.FadeInTreasure(story_teller.TREASURE_BLACKS)));
				case 43:
					self.scTel.TalkRight6((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "ふん！お前には失うものがないのかもしれない。しかし、これ以上の失敗は許されないぞ。" : "Ha! That's because you have nothing to lose. I can't accept any more mistakes.") : "흥! 자네는 손해볼 게 없을지도 모르지. 계속 이런 식이면 곤란해.");
					return Yield(44, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 44:
					self.scTel.ClearTalk();
					self.scTel.TalkRight6((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "我々が納得できる適切な対応がないと、ただでは済まされないさ。" : "If you don't take the appropriate action, you'll face the consequences.") : "우리가 납득할만한 조치가 없다면 절대 가만있지 않을걸세.");
					return Yield(45, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 45:
					self.scTel.ClearTalk();
					self.scTel.TalkRight6((!self.gi.IsLangKr()) ? ((!self.gi.IsLangEn()) ? "方法がないなら、お前が直接動くしかない。最後の警告を無視するな" : "We will step in if there's no other way. This is our last warning.") : "방법이 없다면 직접 나서기라도 해야할거야. 마지막 경고를 무시하지 말게.");
					return Yield(46, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 46:
					self.scTel.ClearTalk();
					return Yield(47, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutTreasure()));
				case 47:
					return Yield(48, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "(ハァ、年寄りの機嫌をとるのは難しいですね）" : "(It's hard to please old men.)")
								: "(노친네들 비위 맞추는 건 역시 힘들단 말야.)"), 0.0f)));
				case 48:
					return Yield(49, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
				case 49:
					return Yield(50, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "お呼びでしょうか？" : "Did you want to see me?")
								: "부르셨습니까?"), 0.0f)));
				case 50:
					return Yield(51, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "トゥエルブ、今すぐエースに連絡してみてください。" : "Twelve. Call Ace right away.")
								: "트웰브. 지금 즉시 에이스에게 연락해보게."), 0.0f)));
				case 51:
					return Yield(52, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "・・・結局そこまでやるんですか？直ぐ連絡いたします。" : "…So, this is the only way? I'll call him right now.")
								: "...결국 그렇게까지 해야 하는 건가요? 즉시 연락하겠습니다."), 0.0f)));
				case 52:
					return Yield(53, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
				case 53:
					return Yield(54, self.scTel.StartCoroutine_Auto(self.scTel.HideBG()));
				case 54:
					// The story view is hidden before the result dialog. Its button press comes
					// back through gi.dlgChoiceNum, which step 55 reads.
					self.scTel.HideStory();
					// The result dialog takes winLevel - 1. Only win values 1 to 4 reach this point, so
					// it gets 0 to 3; checked makes an overflow throw instead of wrapping.
					return Yield(55, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgResult(checked(winLevel - 1), rewardMsg)));
				case 55:
					// Cached in choice because the NEXT, RETRY and EXIT branches each compare against
					// it.
					choice = self.gi.dlgChoiceNum;
					// All three known choices store episode 2, chapter 6 as the selection and save
					// it. NEXT then shows a notice, clears the direct scene, fades to "Story" and
					// returns false without calling EndStory.
					if (choice == story_dlg_result.NEXT)
					{
						self.gi.selectedEpisode = 2;
						self.gi.selectedChapter = 6;
						self.gi.SaveStoryInfo();
						self.gi.dlgNotify.ShowDlgNotify((!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "次のエピソードは準備中です。" : "The next episode is being prepared.")
								: "다음 에피소드는 준비 중에 있습니다.");
						self.scTel.SetDirectScene(null);
						Camera.main.SendMessage("StartFadeOut", "Story");
						return false;
					}
					// RETRY hides the story and loads "story_3_7b.ab". Step 56 then sets up the
					// same rematch as step 4 and reloads the level.
					if ( choice == story_dlg_result.RETRY )
					{
						self.gi.selectedEpisode = 2;
						self.gi.selectedChapter = 6;
						self.gi.SaveStoryInfo();
						self.scTel.HideStory();
						return Yield(56, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_3_7b.ab")));
					}
					// EXIT fades to "Story" and then shares the final EndStory. Any choice other
					// than NEXT, RETRY or EXIT skips all three blocks and goes straight to
					// EndStory with nothing saved.
					if ( choice == story_dlg_result.EXIT )
					{
						self.gi.selectedEpisode = 2;
						self.gi.selectedChapter = 6;
						self.gi.SaveStoryInfo();
						self.scTel.SetDirectScene(null);
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					return EndStory();
				case 56:
					// Same setup as the loss-path rematch in step 4 (scene pointers, game mode,
					// cleared magic balls), here without hiding the story again because step 55
					// already did.
					self.scTel.SetCurScene("SCENE_03_07_01");
					self.scTel.SetBeginScene("SCENE_03_07_03");
					self.gi.gameMode = game_info.GAMEMODE_VS_COM;
					self.gi.pitcherInfo.magicBalls = null;
					Camera.main.SendMessage("StartFadeOut", string.Empty);
					// As in step 4, the half-second wait lets the fade-out run before the level
					// load.
					return Yield(57, new WaitForSeconds(0.5f));
				case 57:
					Application.LoadLevel("single");
					return false;
				default:
					// This first step always shows the story and hides the goal tip. That includes
					// an out-of-range winLevel, whose EndStory hides the story again at once.
					self.scTel.ShowStory();
					self.scTel.GetTrip().HideGoalTip();
					switchValue = winLevel;
					// A loss shows Omega's line and continues at step 2, the rematch prompt.
					if ( switchValue == 0 )
					{
						return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 6, (
								(!self.gi.IsLangKr())
									? ((!self.gi.IsLangEn()) ? "デビュー当時を見てるような感じは、錯覚だったのか？" : "I guess I was mistaken after all. I thought you reminded me of myself back in my debut season.")
									: "내 데뷔시절을 보는 것 같은 느낌은 역시 착각일 뿐이었나?"), 0.0f)));
					}
					// Any value outside 0 to 4, for example 5 or -1, ends the cutscene with no
					// dialogue or reward.
					if ( switchValue != 1 && switchValue != 2 && switchValue != 3 && switchValue != 4 )
					{
						return EndStory();
					}
					// A win value of 1 to 4 shows Omega's concession and continues at step 6.
					return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.SlideInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (
							(!self.gi.IsLangKr())
								? ((!self.gi.IsLangEn()) ? "やったな。お前のゴールデンフォークを3球以内に打つ自信がなかった。この勝利はフェアなものだ。" : "You did it. I wasn't sure that I could hit your Golden Hawks within 3 throws. This result is fair.")
								: "해냈군. 난 너의 골든호크를 3구 이내에 칠 자신이 없었다. 이 승리는 정당한 것이다."), 0.0f)));
				}
			}

			/// <summary>
			/// Returns true on both paths. Without input, YieldDefault(3) yields a null instruction
			/// and sets state 3, so the next MoveNext re-enters through case 3 and checks again.
			/// With input, it fades out the character and continues at state 4, where dlgChoiceNum
			/// is read.
			/// </summary>
			private bool WaitForInput()
			{
				if ( !self.gi.isInputAvail )
				{
					return YieldDefault(3);
				}
				return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
			}

			/// <summary>
			/// Hides the story and sets state 1 through YieldDefault. It discards that call's true
			/// result and returns false so the enumeration stops, and any later MoveNext lands on
			/// case 1.
			/// </summary>
			private bool EndStory()
			{
				self.scTel.HideStory();
				YieldDefault(1);
				return false;
			}
		}
	}
}
