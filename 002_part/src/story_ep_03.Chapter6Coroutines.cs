/*
 * Runs the scripted sequence for one story chapter as a set of generator classes nested in the
 * story component, each yielding coroutines that the owner's story teller starts. The first
 * generator fills the shared game info with the player's and the opponent's characters and a
 * pitcher, sets the stage and mode, loads the chapter's asset bundle, and then loads the match
 * scene. The dialogue generator plays the pre-match talk line by line and hands control on by
 * sending a scene-named message. The match generator starts play. The result generator shows the
 * outcome, records progress and rewards, and routes to the next chapter, a retry or an exit. Each
 * enumerator is a switch on _state: it starts in the default case, and every Yield names the state
 * to resume in on the next MoveNext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class story_ep_03 : MonoBehaviour
{
	internal sealed partial class Scene_03_06_01Generator : GenericGenerator<Coroutine>
	{
		/// <summary>
		/// Owning story component; its gi, scTel and bgm members carry all state shared between
		/// these generators.
		/// </summary>
		internal story_ep_03 self;

		public Scene_03_06_01Generator(story_ep_03 self_)
		{
			self = self_;
		}

		/// <summary>
		/// A new enumerator per call, so each enumeration restarts at state 0 with its own fields.
		/// </summary>
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new Scene_03_06_01Enumerator(self);
		}

		internal sealed partial class Scene_03_06_01Enumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Loop index for releasing the old opponent slots; kept as a field like the rest of
			/// the enumerator's locals.
			/// </summary>
			internal int i;

			internal story_ep_03 self;

			public Scene_03_06_01Enumerator(story_ep_03 self_)
			{
				self = self_;
			}

			/// <summary>
			/// Two steps: the default case configures the match and waits for the bundle load, then
			/// case 2 loads the level.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				// State 1 is the finished state that YieldDefault(1) sets, so any later MoveNext
				// ends at once.
				case 1:
					return false;
				case 2:
					// Runs only after the bundle coroutine yielded at the end of the default case,
					// so the level loads once the resources are in.
					Application.LoadLevel("single");
					YieldDefault(1);
					return false;
				}
				self.gi.curUser.name = "Alvarez";
				self.gi.curUser.callTitle = "Homerun GOD";
				// Works on a clone of the origin character, so the stat and skill changes below
				// leave the origin table as it was.
				self.gi.curChar = self.gi.originChars[story_teller.BLACK].Clone();
				self.gi.curChar.SetHP(130);
				self.gi.curChar.SetPower(80);
				self.gi.curChar.SetContact(80);
				self.gi.curChar.magicBalls = null;
				self.gi.curChar.skPredictEff = 0;
				self.gi.curChar.skPowerEff = 3;
				self.gi.curChar.skContactEff = 0;
				self.gi.slots = new CharInfo[1];
				// The single player slot is another clone, taken after all the stat changes so
				// that it holds them.
				self.gi.slots[0] = self.gi.curChar.Clone();
				self.gi.selectedSlot = 0;
				self.gi.oppUser = null;
				self.gi.oppUser = new UserInfo();
				self.gi.oppUser.email = "Johnson";
				self.gi.oppUser.name = "Johnson";
				self.gi.oppUser.idType = 1;
				self.gi.oppUser.nation = self.gi.curUser.nation;
				self.gi.oppUser.callTitle = "King of Kings";
				self.gi.oppUser.SetGold(99999);
				self.gi.oppUser.dp = 9999;
				self.gi.oppUser.worldRank = 8;
				self.gi.oppUser.localRank = 1;
				self.gi.oppUser.rivalRank = 1;
				// Each old opponent character is released before the array is dropped, so that
				// nothing from an earlier match stays held.
				if (self.gi.oppSlots != null)
				{
					i = 0;
					while (i < self.gi.oppSlots.Length)
					{
						self.gi.oppSlots[i].Release();
						self.gi.oppSlots[i] = null;
						i++;
					}
					self.gi.oppSlots = null;
				}
				// Exactly one opponent slot, matching oppSelSlot = 0 below.
				self.gi.oppSlots = new CharInfo[1];
				self.gi.oppSlots[0] = self.gi.originChars[story_teller.VICTOR].Clone();
				self.gi.oppSlots[0].lv = 40;
				self.gi.oppSlots[0].SetPower(60);
				self.gi.oppSlots[0].SetContact(60);
				self.gi.oppSlots[0].SetHP(125);
				self.gi.oppSlots[0].magicBalls = new Pitching[1];
				self.gi.oppSlots[0].magicBalls[0] = new Pitching();
				self.gi.DUMMY_SetMagicBall(self.gi.oppSlots[0].magicBalls[0], "Wild & Fast");
				// Any earlier pitcher is released before it is replaced by a clone of the chosen
				// opponent slot.
				if (self.gi.pitcherInfo != null)
				{
					self.gi.pitcherInfo.Release();
					self.gi.pitcherInfo = null;
				}
				self.gi.oppSelSlot = 0;
				self.gi.pitcherInfo = self.gi.oppSlots[0].Clone();
				self.gi.pitcherInfo = self.gi.oppSlots[self.gi.oppSelSlot].Clone();
				self.gi.pitcherName = self.gi.pitcherInfo.charName;
				self.gi.defaultStageName = "stage_e";
				self.gi.gameMode = game_info.GAMEMODE_VS_COM;
				self.gi.pipAI = true;
				// The current scene and the begin scene are set before the resource load, so they
				// are already in place when the level changes.
				self.scTel.SetCurScene("SCENE_03_06_01");
				self.scTel.SetBeginScene("SCENE_03_06_02");
				// Resumes in case 2 once the bundle coroutine finishes.
				return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_3_6.ab")));
			}
		}
	}

	[Serializable]
	internal sealed class IntroDialogueGenerator : GenericGenerator<Coroutine>
	{
		internal story_ep_03 self;

		public IntroDialogueGenerator(story_ep_03 self_)
		{
			self = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new Enumerator(self);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal story_ep_03 self;

			public Enumerator(story_ep_03 self_)
			{
				self = self_;
			}

			/// <summary>
			/// Each case shows one line of talk and resumes in the next state. Lines shown with
			/// TalkLeft2 or TalkRight2 wait on WaitForTouch, and the next case clears them. Lines
			/// passed to the slide, fade or overlap coroutines finish inside those calls. Every
			/// text picks Korean, then English, else the third language.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// A plain talk line does not block, so the yielded touch wait is what holds it
					// on screen until the player taps.
					self.scTel.TalkRight2(self.gi.IsLangKr() ? "7년째 부동의 1위 'Homerun GOD'의 명예를 지켜온 디펜딩 챔피언 블랙." : (self.gi.IsLangEn() ? "It's Alvarez, the defending champion who has preserved the honor of 'Homerun God' and remained Number 1 in the last 7 years." : "7年間不動の1位  'ホームランゴッド'の名誉を守ってきたディベンディングチャンピオンのブラック！"));
					return Yield(3, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 3:
					self.scTel.ClearTalk();
					self.scTel.TalkRight2(self.gi.IsLangKr() ? "그에 맞설 상대는 무관의 제왕이자 파괴자 빅터!" : (self.gi.IsLangEn() ? "His opponent is Johnson the Destroyer, who is known as an uncrowned king." : "その相手とは無冠の帝王である破壊者ビクター"));
					return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 4:
					self.scTel.ClearTalk();
					self.scTel.TalkRight2(self.gi.IsLangKr() ? "양 선수 모두 오로지 실력으로만 승부하겠다는 각오인데요. 정말 화끈한 경기가 예상됩니다." : (self.gi.IsLangEn() ? "Both players have decided to test each other's skills. This is going to be great." : "両選手、実力のみで勝負する覚悟です。熱い戦いが予想されますね。"));
					return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 5:
					self.scTel.ClearTalk();
					return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
				case 6:
					return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "빅터. 무관의 제왕이란 말이 지겹지 않으신가요? 제가 없었다면 당신은 최고였을텐데 말이죠." : (self.gi.IsLangEn() ? "Johnson! Aren't you tired of being an 'uncrowned king'? You know, if I weren't around, you'd be the best player." : "ビクター、無冠の帝王っていう話、もう飽き飽きしませんか？僕がいなかったらあなたは最高のはずなのに・・・"), 0f)));
				case 7:
					return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "자만하지 마라 블랙. 이번엔 다르다." : (self.gi.IsLangEn() ? "Don't flatter yourself, Alvarez. It's gonna be different this time." : "調子に乗るなブラック！今回は違うぞ！"), 0f)));
				case 8:
					return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "오호 비밀병기라도 있는건가요?" : (self.gi.IsLangEn() ? "Oh, so you have a secret weapon?" : "おー、秘密兵器でも持っているのでしょうか？"), 0f)));
				case 9:
					return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "물론이다. 엑슬의 VVF를 연구한 보람이 있었지." : (self.gi.IsLangEn() ? "Of course. I've been studying Anderson's VVF." : "もちろんだ。エクスルのVVFを研究した甲斐があってさ"), 0f)));
				case 10:
					return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "하하. 기대되는군요. 신참에게 배운 구질이라..." : (self.gi.IsLangEn() ? "Ha ha… I'm certainly looking forward to it. A skill learned from a rookie…" : "ハハ、楽しみですね。ルーキーから学んだ技なんて・・・"), 0f)));
				case 11:
					return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "비웃는건가? 두고 보면 알테지." : (self.gi.IsLangEn() ? "You're laughing, huh? We'll see..." : "バカにしてるのか？ふん、ちゃんとみろよ！"), 0f)));
				case 12:
					self.scTel.TalkRight2(self.gi.IsLangKr() ? "... 그보다 얼마전 엑슬에게 큰 사고가 있었다. 운이 좋아 겨우 살아났지." : (self.gi.IsLangEn() ? "…By the way, Anderson got hurt in a big accident. He's lucky he's still alive." : "・・・それより、数日前にエクスルに大事故があった。運がよくて、ようやく命拾いはしたけどな。"));
					return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 13:
					self.scTel.ClearTalk();
					return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "다행이군요. 닥터 알파의 기대가 크던데 말이죠." : (self.gi.IsLangEn() ? "That's a relief. Dr. Alpha had great expectations." : "それは、よかったですね。Dr.アルファが彼に寄せる期待が大きいようですので・・・"), 0f)));
				case 14:
					return Yield(15, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "재밌는건 엑슬의 사고와 10년 전 오메가의 사고가 굉장히 비슷하다는 거지." : (self.gi.IsLangEn() ? "You know… What's interesting is that Anderson's accident is very similar to what happened to Omega 10 years ago." : "おもしろいのは、エクスルの事故と10年前のオメガの事故がよく似てるってことだ。"), 0f)));
				case 15:
					return Yield(16, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "그런 사고는 흔한일 아닌가요?" : (self.gi.IsLangEn() ? "But isn't that common?" : "そんな事故はよくあるものではありませんか？"), 0f)));
				case 16:
					return Yield(17, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "사고 현장에서 특이한 원숭이를 봤다는 사람들이 있네." : (self.gi.IsLangEn() ? "Well, witnesses are saying they saw some strange monkey at the site." : "事故現場で変なサルを見たっていう目撃者がいるんだ。"), 0f)));
				case 17:
					return Yield(18, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "그럼 그 원숭이를 찾아야겠군요." : (self.gi.IsLangEn() ? "Hm. You should find that monkey then." : "じゃ、そのサルを探すべきですよね。"), 0f)));
				case 18:
					return Yield(19, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "공교롭게도 말이지 최근에 트웰브가 자네 사무실을 자주 드나든다더군." : (self.gi.IsLangEn() ? "Yeah, but you know what? I heard Twelve is visiting your office regularly these days." : "それがさ、最近トゥエルブがお前の事務所をよく出入りするらしいぜ"), 0f)));
				case 19:
					return Yield(20, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "듀얼볼 선수가 협회에 드나드는 것이 이상한가요?" : (self.gi.IsLangEn() ? "Is it wrong for a duelball player to visit the association?" : "デュエルボール選手が協会に出入りするのはおかしいですか？"), 0f)));
				case 20:
					return Yield(21, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "당신도 늙었군요. 쓸데없는 망상이라니." : (self.gi.IsLangEn() ? "You must be getting old. What you're thinking is ridiculous." : "あなたも年をとりましたね。くだらない妄想をするなんて。"), 0f)));
				case 21:
					self.scTel.TalkLeft2(self.gi.IsLangKr() ? "호기심이 고양이를 죽이는 거랍니다. 빅터." : (self.gi.IsLangEn() ? "Curiosity killed the cat, Johnson." : "好奇心がネコを殺しますよ。ビクター"));
					return Yield(22, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
				case 22:
					self.scTel.ClearTalk();
					// The character fade-out is started but not yielded, so hiding the story and
					// stopping the music go ahead without waiting for it.
					self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar());
					self.scTel.HideStory();
					self.bgm.StopBGM();
					// Unity's SendMessage calls the method of that name on self's GameObject,
					// which starts the next step of the chapter.
					self.SendMessage("SCENE_03_06_03");
					YieldDefault(1);
					return false;
				default:
					// The default case runs first: it opens the story layer and the ambient music
					// before the first character slides in, then resumes in case 2.
					self.scTel.SetSecondScale(1.25f);
					self.scTel.ShowStory();
					self.bgm.PlayBGM("spec_ambient");
					return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "드디어 준결승전! 빅매치가 성사되었습니다." : (self.gi.IsLangEn() ? "Finally, the semi-finals! We have ourselves a big match." : "いよいよ、準決勝！ビッグマッチです！"), 0f)));
				}
			}
		}
	}

	[Serializable]
	internal sealed class StartMatchGenerator : GenericGenerator<Coroutine>
	{
		internal story_ep_03 self;

		public StartMatchGenerator(story_ep_03 self_)
		{
			self = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new Enumerator(self);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal story_ep_03 self;

			public Enumerator(story_ep_03 self_)
			{
				self = self_;
			}

			/// <summary>
			/// The goal tip dialog is shown first; once the player leaves it, case 2 sets the scene
			/// range and starts the game.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.scTel.SetCurScene("SCENE_03_06_03");
					self.scTel.SetEndScene("SCENE_03_06_04");
					self.scTel.GetTrip().ShowGoalTip(self.gi.IsLangKr() ? "빅터를 쓰러트려라!" : (self.gi.IsLangEn() ? "Beat Johnson" : "ビクターを倒せ！"), 0);
					// The match itself begins through this message to the main camera.
					Camera.main.SendMessage("StartGame");
					YieldDefault(1);
					return false;
				default:
					return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgTip("SCENE_03_06_03")));
				}
			}
		}
	}

	[Serializable]
	internal sealed class MatchResultGenerator : GenericGenerator<Coroutine>
	{
		/// <summary>
		/// Result grade of the match; 0 is the losing branch and 1 to 4 the winning ones, and any
		/// other value just hides the story.
		/// </summary>
		internal int winLevel;

		internal story_ep_03 self;

		public MatchResultGenerator(int winLevel, story_ep_03 self_)
		{
			this.winLevel = winLevel;
			self = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new Enumerator(winLevel, self);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int levelCase;

			/// <summary>
			/// Reward lines built up in case 6 and shown in the result dialog.
			/// </summary>
			internal string rewardText;

			internal int choice;

			internal int winLevel;

			internal story_ep_03 self;

			public Enumerator(int winLevel, story_ep_03 self_)
			{
				this.winLevel = winLevel;
				self = self_;
			}

			/// <summary>
			/// Polls gi.isInputAvail: while no choice is ready it yields nothing and resumes in
			/// state 3, which calls this again, so the check repeats on each step until input
			/// arrives. It then fades the character out and resumes in state 4.
			/// </summary>
			private bool WaitForInput()
			{
				if (!self.gi.isInputAvail)
				{
					return YieldDefault(3);
				}
				return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
			}

			/// <summary>
			/// Shared end: hides the story, moves to the finished state 1 and stops the
			/// enumeration.
			/// </summary>
			private bool Finish()
			{
				self.scTel.HideStory();
				YieldDefault(1);
				return false;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Loss path: asks whether to challenge again, then waits for the answer.
					self.gi.thisObj.SendMessage("ShowDlgChoice", self.gi.GetText(self.gi.TXT_ASK_CHALLENGE));
					return WaitForInput();
				case 3:
					return WaitForInput();
				case 4:
					// Choice 1 re-enters this chapter from SCENE_03_06_03, so a retry skips the
					// setup and intro scenes; any other choice fades back to the story screen.
					if (self.gi.dlgChoiceNum == 1)
					{
						self.scTel.HideStory();
						self.scTel.SetCurScene("SCENE_03_06_01");
						self.scTel.SetBeginScene("SCENE_03_06_03");
						Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
						return false;
					}
					Camera.main.SendMessage("StartFadeOut", "Story");
					return Finish();
				case 5:
					return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
				case 6:
					Camera.main.SendMessage("HideStrikeZone");
					self.scTel.HideStory();
					// The clear flag for index 2 only goes up: a value of 4 becomes 6, while a
					// value of 7 stays 7.
					if (self.gi.storyClearFlags[2] < 6)
					{
						self.gi.storyClearFlags[2] = 6;
					}
					rewardText = string.Empty;
					// Rewards are given only when this grade beats the archived one. With 2 stored
					// and winLevel 3, the three reward texts are added and 3 is stored; with
					// winLevel 2 or less, only the "already rewarded" text is shown.
					if (self.gi.GetStoryArchive(2, 5) < winLevel)
					{
						rewardText = rewardText + self.RewardChapterClear(5, winLevel);
						rewardText = rewardText + self.RewardEpisodeClear(5, winLevel);
						rewardText = rewardText + self.RewardAllGold(5, winLevel);
						// While offline, a further notice is added to the reward text after the
						// rewards.
						if (!self.gi.isOnline)
						{
							rewardText = rewardText + self.gi.GetText(self.gi.TXT_REWARD_AFTER_ONLINE);
						}
						self.gi.SetStoryArchive(2, 5, winLevel);
					}
					else
					{
						rewardText = rewardText + self.gi.GetText(self.gi.TXT_REWARD_ALREADY);
					}
					// Progress is saved whether or not a new reward was given.
					self.gi.SaveStoryInfo();
					// The dialog takes a zero-based grade, so winLevel 1 to 4 becomes 0 to 3.
					return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgResult(winLevel - 1, rewardText)));
				case 7:
					// Every branch below stores the same episode and chapter selection and saves
					// before it leaves.
					choice = self.gi.dlgChoiceNum;
					if (choice == story_dlg_result.NEXT)
					{
						self.gi.selectedEpisode = 2;
						self.gi.selectedChapter = 6;
						self.gi.SaveStoryInfo();
						// Next jumps straight to the first scene of the following chapter.
						self.scTel.SetDirectScene("SCENE_03_07_01");
						Camera.main.SendMessage("StartFadeOut", "Story");
						return false;
					}
					if (choice == story_dlg_result.RETRY)
					{
						self.gi.selectedEpisode = 2;
						self.gi.selectedChapter = 6;
						self.gi.SaveStoryInfo();
						self.scTel.HideStory();
						// Retry resets the scene range as the loss path does and restarts the
						// match through OnVSGameOver.
						self.scTel.SetCurScene("SCENE_03_06_01");
						self.scTel.SetBeginScene("SCENE_03_06_03");
						Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
						return false;
					}
					if (choice == story_dlg_result.EXIT)
					{
						self.gi.selectedEpisode = 2;
						self.gi.selectedChapter = 6;
						self.gi.SaveStoryInfo();
						// Exit clears the direct scene, so the story screen opens with no scene
						// queued.
						self.scTel.SetDirectScene(null);
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					return Finish();
				default:
					self.scTel.ShowStory();
					self.scTel.GetTrip().HideGoalTip();
					// A loss (0) and a win (1 to 4) show different lines and resume in state 2 and
					// state 5; any other value ends at once.
					levelCase = winLevel;
					if (levelCase == 0)
					{
						return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_NORMAL, 6, self.gi.IsLangKr() ? "자네답지 않은 실력이군. 흔들리고 있는 것인가?" : (self.gi.IsLangEn() ? "What happened to your skills? Maybe you're losing it." : "お前らしくない実力だな。動揺してるのか？"), 0f)));
					}
					// All four winning grades share the same line; the grade only matters later
					// for rewards and the result dialog.
					if (levelCase == 1 || levelCase == 2 || levelCase == 3 || levelCase == 4)
					{
						return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.BLACK, story_teller.EMOT_ANGRY, 6, self.gi.IsLangKr() ? "쓸데없는 일에 신경쓰느라 연습을 게을리 하셨나보군요." : (self.gi.IsLangEn() ? "I assume you didn't have time to practice, am I right?" : "くだらない事に気を取られ過ぎて練習が足りなかったみたいですね。"), 0f)));
					}
					return Finish();
				}
			}
		}
	}

	[Serializable]
	internal sealed partial class Scene_03_07_01Generator : GenericGenerator<Coroutine>
	{
		/// <summary>
		/// Owning story component, passed to every enumerator created by GetEnumerator.
		/// </summary>
		internal story_ep_03 self;

		public Scene_03_07_01Generator(story_ep_03 self_)
		{
			self = self_;
		}

		/// <summary>
		/// A fresh enumerator per enumeration, so scene state never carries over between runs.
		/// </summary>
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new Scene_03_07_01Enumerator(self);
		}

		[Serializable]
		internal sealed partial class Scene_03_07_01Enumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Enumerator-level counter, kept as a field so that its value survives between
			/// MoveNext calls.
			/// </summary>
			internal int i;

			internal story_ep_03 self;

			public Scene_03_07_01Enumerator(story_ep_03 self_)
			{
				self = self_;
			}
		}
	}
}
