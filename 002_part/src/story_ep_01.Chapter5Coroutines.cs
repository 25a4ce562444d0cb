using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class story_ep_01 : MonoBehaviour
{
	internal sealed partial class Scene_01_05_01Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		internal sealed partial class Scene_01_05_01Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// Resumes the scene at the step stored in _state; each Yield(n, …) saves n as the step
			/// to run after the yielded instruction finishes, and returning false ends the
			/// coroutine.
			/// </summary>
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
					// When started from any level other than "story", the scene only records
					// itself as the direct scene and reloads "story"; the rest of this scene runs
					// there after the load.
					if (Application.loadedLevelName != "story")
					{
						this.owner.gi.selectedEpisode = 0;
						this.owner.scTel.SetDirectScene("SCENE_01_05_01");
						Application.LoadLevel("story");
						return false;
					}
					// The asset bundle has to finish loading before ShowBG and the character
					// fades, which draw from it.
					return this.Yield(2, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.LoadRes("story_1_5a.ab")));
				case 2:
					// Dialogue timing is set to scale 1 before any line is shown, so the
					// WaitSecondsOrTouch(10f) waits below run at that scale.
					this.owner.scTel.SetSecondScale(1f);
					this.owner.scTel.ShowStory();
					return this.Yield(3, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.ShowBG(story_teller.LOCKER_ROOM)));
				case 3:
					// The fade runs on its own while this coroutine waits a fixed 0.3 s, so a
					// longer fade overlaps with the first line of dialogue.
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInChar(story_teller.Anderson));
					return this.Yield(4, new WaitForSeconds(0.3f));
				case 4:
					this.owner.scTel.TalkLeft6(this.owner.gi.IsLangKr() ? "마구란게 이정도일 줄이야..." : (!this.owner.gi.IsLangEn() ? "魔球がこれ程だとは・・・" : "So, that was a special pitch…"));
					// Each line stays until a touch or 10 seconds pass, so the scene moves on even
					// without player input.
					return this.Yield(5, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitSecondsOrTouch(10f)));
				case 5:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.SlideInCharLeft(story_teller.SUNNY));
					return this.Yield(6, new WaitForSeconds(0.3f));
				case 6:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "엑슬. 괜찮아?" : (!this.owner.gi.IsLangEn() ? "エクスル、大丈夫？" : "Anderson! Are you okay?"));
					return this.Yield(7, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitSecondsOrTouch(10f)));
				case 7:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.OverlapCharRight(story_teller.Anderson));
					return this.Yield(8, new WaitForSeconds(0.3f));
				case 8:
					this.owner.scTel.TalkLeft2(this.owner.gi.IsLangKr() ? "아..저..음.. 듀얼볼이란거 생각보다 어렵군." : (!this.owner.gi.IsLangEn() ? "あ・・・おう・・・ デュエルボールって思ったより難しいな" : "Ah, um… Duel ball is actually harder than I thought."));
					return this.Yield(9, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitSecondsOrTouch(10f)));
				case 9:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.OverlapCharLeft(story_teller.SUNNY));
					return this.Yield(10, new WaitForSeconds(0.3f));
				case 10:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "기운내! 블랙은 지난 5년간 한 번도 패하지 않았어. 처음부터 이기는건 무리야." : (!this.owner.gi.IsLangEn() ? "頑張って！ ブラックはここ5年間1回も負けたことがないの。 最初からブラックに勝つのは無理よ。" : "Cheer up! Alvarez has never been defeated in the last 5 years. It's impossible to beat him right now."));
					return this.Yield(11, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitSecondsOrTouch(10f)));
				case 11:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.OverlapCharRight(story_teller.Anderson));
					return this.Yield(12, new WaitForSeconds(0.3f));
				case 12:
					this.owner.scTel.TalkLeft2(this.owner.gi.IsLangKr() ? "안경녀석이 쎄긴 했지만 나 역시 듀얼볼을 너무 모른다는걸 깨달았어." : (!this.owner.gi.IsLangEn() ? "メガネ野郎、確かに強かったぁ。 けど、オレもデュエルボールをあまりにも知らなさすぎた。" : "That guy had some really good skills, but I probably underestimated duel ball."));
					return this.Yield(13, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitSecondsOrTouch(10f)));
				case 13:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.OverlapCharLeft(story_teller.SUNNY));
					return this.Yield(14, new WaitForSeconds(0.3f));
				case 14:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "음.. 좋아! 따라와. 내가 도움이 될 수 있을거야." : (!this.owner.gi.IsLangEn() ? "うん、いいよ！ついてきて。 あたしが役に立つかも！" : "Hmm… All right! Follow me. I'll give you some help."));
					return this.Yield(15, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitSecondsOrTouch(10f)));
				case 15:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(16, new WaitForSeconds(0.3f));
				case 16:
					this.owner.scTel.HideStory();
					// The practice match uses a single-slot roster holding a copy of SUNNY, so
					// changes to the slot never reach originChars.
					this.owner.gi.slots = new CharInfo[1];
					this.owner.gi.selectedSlot = 0;
					this.owner.gi.slots[0] = this.owner.gi.originChars[story_teller.SUNNY].Clone();
					this.owner.gi.slots[0].skPredictEff = 0;
					// Only the power swing effect is on (3) for the first lesson; the later scenes
					// switch this to contact and then predict.
					this.owner.gi.slots[0].skPowerEff = 3;
					this.owner.gi.slots[0].skContactEff = 0;
					// curChar is a second copy of the slot, and the later lessons change their
					// skill effects on curChar, not on slots[0].
					this.owner.gi.curChar = this.owner.gi.slots[0].Clone();
					this.owner.gi.pitcherInfo = this.owner.gi.originChars[story_teller.Anderson].Clone();
					this.owner.gi.pitcherName = this.owner.gi.pitcherInfo.charName;
					this.owner.gi.defaultStageName = "stage_z";
					// The pitcher is limited to one level-0 Four Seam pitch with no magic balls,
					// so the lesson has no special pitches.
					this.owner.gi.pitcherInfo.pitchings = new Pitching[1];
					this.owner.gi.pitcherInfo.pitchings[0] = new Pitching();
					this.owner.gi.pitcherInfo.pitchings[0].lv = 0;
					this.owner.gi.DUMMY_SetPitching(this.owner.gi.pitcherInfo.pitchings[0], "Four Seam");
					this.owner.gi.pitcherInfo.magicBalls = null;
					// SetBeginScene names the scene to run once the "single" level has loaded,
					// which is where the first lesson continues.
					this.owner.scTel.SetCurScene("SCENE_01_05_01");
					this.owner.scTel.SetBeginScene("SCENE_01_05_02");
					this.owner.gi.gameMode = game_info.GAMEMODE_SINGLE;
					Application.LoadLevel("single");
					// The state moves to 1, which no case handles, so any later MoveNext returns
					// false and the scene cannot run twice.
					this.YieldDefault(1);
					return false;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Generator for the first lesson inside the match: it gives the power-swing intro, then starts
	/// play with the goal shown.
	/// </summary>
	[Serializable]
	internal sealed class Scene_01_05_02Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		internal story_ep_01 owner;

		public Scene_01_05_02Generator(story_ep_01 self_)
		{
			this.owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new story_ep_01.Scene_01_05_02Generator.Scene_01_05_02Enumerator(this.owner);
		}

		[Serializable]
		internal sealed class Scene_01_05_02Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal story_ep_01 owner;

			public Scene_01_05_02Enumerator(story_ep_01 self_)
			{
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
					this.owner.scTel.ShowStory();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
					return this.Yield(2, new WaitForSeconds(0.3f));
				case 2:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "지금부터 중요한 듀얼볼 규칙 몇 가지를 알려줄께." : (!this.owner.gi.IsLangEn() ? "今から大事なデュエルボールのルールをいくつか教えるね" : "Now, let me teach you some important rules of duel ball."));
					// These lines wait only for a touch, with no timeout, unlike the locker-room
					// dialogue.
					return this.Yield(3, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 3:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "듀얼볼엔 3가지 스킬이 있는데 첫 번째로 파워스윙을 보여줄께. 공을 더욱 멀리 날릴 수 있는 스킬이야." : (!this.owner.gi.IsLangEn() ? "デュエルボールには3つのスキルがあるの。 まずは、パワースウィングを見せるね。 ボールをより遠くまで飛ばせるスキルなの。" : "There are 3 skills in duel ball. Let me show you the power swing first. It's a skill that allows you to hit the ball much further."));
					return this.Yield(4, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 4:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "이제 내가 직접 시범을 보여줄테니 공을 던져 봐." : (!this.owner.gi.IsLangEn() ? "あたしがお手本を見せるから、ボール投げてみて" : "Now, I'm going to show you how to do it. Throw me a ball."));
					return this.Yield(5, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 5:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(6, new WaitForSeconds(0.3f));
				case 6:
					this.owner.scTel.HideStory();
					return this.Yield(7, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.ShowDlgTip("SCENE_01_05_02")));
				case 7:
					this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "파워스윙으로 홈런 치기" : (!this.owner.gi.IsLangEn() ? "パワースウィングでホームランを打つ" : "Hit a homerun with power swing."), 3);
					// The begin scene is cleared so this intro runs once; on a rematch only the
					// end scene is used.
					this.owner.scTel.SetBeginScene(null);
					this.owner.scTel.SetCurScene("SCENE_01_05_02");
					// The end scene set here is the scene that receives the match result as
					// winLevel.
					this.owner.scTel.SetEndScene("SCENE_01_05_03");
					// The match starts only after the tip dialog closes and the goal tip has been
					// set.
					Camera.main.SendMessage("StartGame");
					this.YieldDefault(1);
					return false;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Result handler for the power-swing lesson: a win sets up the contact lesson, other results
	/// offer a retry or a way out.
	/// </summary>
	[Serializable]
	internal sealed class Scene_01_05_03Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		internal int winLevel;

		internal story_ep_01 owner;

		public Scene_01_05_03Generator(int winLevel, story_ep_01 self_)
		{
			this.winLevel = winLevel;
			this.owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new story_ep_01.Scene_01_05_03Generator.Scene_01_05_03Enumerator(this.winLevel, this.owner);
		}

		[Serializable]
		internal sealed class Scene_01_05_03Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal int winLevel;

			internal story_ep_01 owner;

			public Scene_01_05_03Enumerator(int winLevel, story_ep_01 self_)
			{
				this.winLevel = winLevel;
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
					this.owner.scTel.ShowStory();
					this.owner.scTel.GetTrip().HideGoalTip();
					// Each outcome leads to its own dialogue branch: NONE goes to step 2, WHITE
					// goes to step 6, and any other value counts as a pass and goes to step 10.
					if (this.winLevel == game_info.CHAPTER_CLEAR_NONE)
					{
						this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
						return this.Yield(2, new WaitForSeconds(0.3f));
					}
					if (this.winLevel == game_info.CHAPTER_CLEAR_WHITE)
					{
						this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
						return this.Yield(6, new WaitForSeconds(0.3f));
					}
					// The HUD slide-out is sent only on a pass, before the next lesson is
					// explained.
					Camera.main.SendMessage("ShowHUDSlideOut");
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
					return this.Yield(10, new WaitForSeconds(0.3f));
				case 2:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "파워스윙 버튼을 눌러서 쳐야하는데 깜빡 했네. 다시 해볼께." : (!this.owner.gi.IsLangEn() ? "パワースウィングのボタンを押して打たなきゃいけないのに、うっかりしてた。 もう1回やってみるね。" : "I have to press Power Swing button to hit the ball, but I forgot. Let me try again."));
					return this.Yield(3, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 3:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(4, new WaitForSeconds(0.3f));
				case 4:
				// Steps 4 and 5 share this body. Step 4 opens the choice dialog once, and step 5
				// polls every frame until input becomes available, so the dialog is never shown
				// twice.
				case 5:
					if (this._state == 4)
					{
						this.owner.scTel.HideStory();
						this.owner.gi.thisObj.SendMessage("ShowDlgChoice", this.owner.gi.GetText(this.owner.gi.TXT_ASK_CHALLENGE));
					}
					if (!this.owner.gi.isInputAvail)
					{
						return this.YieldDefault(5);
					}
					// Choice 1 replays the same lesson with its goal tip shown again; any other
					// choice fades back to the story.
					if (this.owner.gi.dlgChoiceNum == 1)
					{
						this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "파워스윙으로 홈런 치기" : (!this.owner.gi.IsLangEn() ? "パワースウィングでホームランを打つ" : "Hit a homerun with power swing."), 3);
						Camera.main.SendMessage("GoRematch");
					}
					else
					{
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					// Returning false here, rather than yielding state 1, still ends the
					// coroutine, because the state is left on a case that returns.
					return false;
				case 6:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "아이참~ 원래 잘하는데 긴장했나봐. 다시 해볼께." : (!this.owner.gi.IsLangEn() ? "あら～あたし本当は上手なのに、緊張したみたい。 も、もう一回！" : "Ah… I usually do better, but I'm kind of nervous. I'll try again."));
					return this.Yield(7, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 7:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(8, new WaitForSeconds(0.3f));
				case 8:
				// Steps 8 and 9 work like steps 4 and 5, shared by the second retry path.
				case 9:
					if (this._state == 8)
					{
						this.owner.scTel.HideStory();
						this.owner.gi.thisObj.SendMessage("ShowDlgChoice", this.owner.gi.GetText(this.owner.gi.TXT_ASK_CHALLENGE));
					}
					if (!this.owner.gi.isInputAvail)
					{
						return this.YieldDefault(9);
					}
					if (this.owner.gi.dlgChoiceNum == 1)
					{
						this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "파워스윙으로 홈런 치기" : (!this.owner.gi.IsLangEn() ? "パワースウィングでホームランを打つ" : "Hit a homerun with power swing."), 3);
						Camera.main.SendMessage("GoRematch");
					}
					else
					{
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					return false;
				case 10:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "잘봤지? 두번째로는 컨택트스윙을 해볼께. 공을 맞출 확률이 더욱 높아지는 스킬이지." : (!this.owner.gi.IsLangEn() ? "見た？ 見た？次は、コンタクトスウィング！ ボールを当てる確立がぐーんと上がるスキルなのよ。" : "Did you see that? Now, let me try the contact swing. It's a skill that increases the chance of hitting the ball."));
					return this.Yield(11, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 11:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(12, new WaitForSeconds(0.3f));
				case 12:
					this.owner.scTel.HideStory();
					return this.Yield(13, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.ShowDlgTip("SCENE_01_05_03")));
				case 13:
					this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "컨택트스윙으로 홈런 치기" : (!this.owner.gi.IsLangEn() ? "コンタクトスウィングでホームランを打つ" : "Hit a homerun with contact swing."), 3);
					this.owner.scTel.SetCurScene("SCENE_01_05_03");
					this.owner.scTel.SetEndScene("SCENE_01_05_04");
					// curChar's effects are overwritten, not added to, so only the contact swing
					// is active in the next match; the power swing effect from the previous lesson
					// is turned off.
					this.owner.gi.curChar.skPredictEff = 0;
					this.owner.gi.curChar.skPowerEff = 0;
					this.owner.gi.curChar.skContactEff = 3;
					// GoRematch replays the match in the same level, so the new scene names and
					// skill effects must be set before it is sent.
					Camera.main.SendMessage("GoRematch");
					this.YieldDefault(1);
					return false;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Result handler for the contact-swing lesson: it has the same branches as
	/// Scene_01_05_03Generator, and a pass leads to the auto-target lesson.
	/// </summary>
	[Serializable]
	internal sealed class Scene_01_05_04Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		internal int winLevel;

		internal story_ep_01 owner;

		public Scene_01_05_04Generator(int winLevel, story_ep_01 self_)
		{
			this.winLevel = winLevel;
			this.owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new story_ep_01.Scene_01_05_04Generator.Scene_01_05_04Enumerator(this.winLevel, this.owner);
		}

		[Serializable]
		internal sealed class Scene_01_05_04Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal int winLevel;

			internal story_ep_01 owner;

			public Scene_01_05_04Enumerator(int winLevel, story_ep_01 self_)
			{
				this.winLevel = winLevel;
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
					this.owner.scTel.ShowStory();
					this.owner.scTel.GetTrip().HideGoalTip();
					if (this.winLevel == game_info.CHAPTER_CLEAR_NONE)
					{
						this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
						return this.Yield(2, new WaitForSeconds(0.3f));
					}
					if (this.winLevel == game_info.CHAPTER_CLEAR_WHITE)
					{
						this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
						return this.Yield(6, new WaitForSeconds(0.3f));
					}
					Camera.main.SendMessage("ShowHUDSlideOut");
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeInCharLeft(story_teller.SUNNY));
					return this.Yield(10, new WaitForSeconds(0.3f));
				case 2:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "컨택트스윙 버튼을 눌러서 쳐야하는데 깜빡 했네. 다시 해볼께." : (!this.owner.gi.IsLangEn() ? "コンタクトスウィングのボタンを押して打たなきゃいけないのに、うっかりしてた。 もう1回やってみるね。" : "I have to press Contact Swing button to hit the ball, but I forgot. Let me try again."));
					return this.Yield(3, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 3:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(4, new WaitForSeconds(0.3f));
				case 4:
				case 5:
					if (this._state == 4)
					{
						this.owner.scTel.HideStory();
						this.owner.gi.thisObj.SendMessage("ShowDlgChoice", this.owner.gi.GetText(this.owner.gi.TXT_ASK_CHALLENGE));
					}
					if (!this.owner.gi.isInputAvail)
					{
						return this.YieldDefault(5);
					}
					if (this.owner.gi.dlgChoiceNum == 1)
					{
						this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "컨택트스윙으로 홈런 치기" : (!this.owner.gi.IsLangEn() ? "コンタクトスウィングでホームランを打つ" : "Hit a homerun with contact swing."), 3);
						Camera.main.SendMessage("GoRematch");
					}
					else
					{
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					return false;
				case 6:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "아이참~ 원래 잘하는데 긴장했나봐. 다시 해볼께." : (!this.owner.gi.IsLangEn() ? "あら～あたし本当は上手なのに、緊張したみたい。 も、もう一回！" : "Ah… I usually do better, but I'm kind of nervous. I'll try again."));
					return this.Yield(7, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 7:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(8, new WaitForSeconds(0.3f));
				case 8:
				case 9:
					if (this._state == 8)
					{
						this.owner.scTel.HideStory();
						this.owner.gi.thisObj.SendMessage("ShowDlgChoice", this.owner.gi.GetText(this.owner.gi.TXT_ASK_CHALLENGE));
					}
					if (!this.owner.gi.isInputAvail)
					{
						return this.YieldDefault(9);
					}
					if (this.owner.gi.dlgChoiceNum == 1)
					{
						this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "컨택트스윙으로 홈런 치기" : (!this.owner.gi.IsLangEn() ? "コンタクトスウィングでホームランを打つ" : "Hit a homerun with contact swing."), 3);
						Camera.main.SendMessage("GoRematch");
					}
					else
					{
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					return false;
				case 10:
					this.owner.scTel.TalkRight2(this.owner.gi.IsLangKr() ? "마지막으로 오토타겟 스킬을 알려줄께. 공이 어디로 날아올지 알려주는 아주 유용한 스킬이지." : (!this.owner.gi.IsLangEn() ? "最後に、オートターゲットスキルを教えるね。 ボールがどこに飛んでくるのか教えてくれるとってもいいスキルよ。" : "Lastly, let me teach you the auto target skill. It's a very useful skill that shows you where the ball is coming."));
					return this.Yield(11, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.WaitForTouch()));
				case 11:
					this.owner.scTel.ClearTalk();
					this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.FadeOutChar());
					return this.Yield(12, new WaitForSeconds(0.3f));
				case 12:
					this.owner.scTel.HideStory();
					// The second asset bundle loads only when this last lesson is reached, and it
					// must finish before ShowDlgTip runs for scene 04.
					return this.Yield(13, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.LoadRes("story_1_5b.ab")));
				case 13:
					return this.Yield(14, this.owner.scTel.StartCoroutine_Auto(this.owner.scTel.ShowDlgTip("SCENE_01_05_04")));
				case 14:
					// The goal for this lesson asks for two home runs instead of one.
					this.owner.scTel.GetTrip().ShowGoalTip(this.owner.gi.IsLangKr() ? "오토타겟으로 2회 홈런" : (!this.owner.gi.IsLangEn() ? "オートターゲットで2回ホームラン" : "Hit 2 homeruns with auto target"), 3);
					this.owner.scTel.SetCurScene("SCENE_01_05_04");
					this.owner.scTel.SetEndScene("SCENE_01_05_05");
					// Only predict (auto target) is active for the last lesson; power and contact
					// are set back to 0.
					this.owner.gi.curChar.skPredictEff = 3;
					this.owner.gi.curChar.skPowerEff = 0;
					this.owner.gi.curChar.skContactEff = 0;
					Camera.main.SendMessage("GoRematch");
					this.YieldDefault(1);
					return false;
				}
				return false;
			}
		}
	}

#if GENERATOR_BODY_MISSING // a compiled generator head whose MoveNext stands nowhere: left out of the build (README)
	[Serializable]
	internal sealed partial class Scene_01_05_05Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// winLevel holds the value passed to the constructor, and owner holds the owning story_ep_01.
		/// </summary>
		internal int winLevel;

		internal story_ep_01 owner;

		public Scene_01_05_05Generator(int winLevel, story_ep_01 self_)
		{
			this.winLevel = winLevel;
			this.owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new story_ep_01.Scene_01_05_05Generator.Scene_01_05_05Enumerator(this.winLevel, this.owner);
		}

		[Serializable]
		internal sealed partial class Scene_01_05_05Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// winLevel and owner are copies made for each enumerator, so two enumerations from one
			/// Scene_01_05_05Generator do not share state.
			/// </summary>
			internal int winLevel;

			internal story_ep_01 owner;

			public Scene_01_05_05Enumerator(int winLevel, story_ep_01 self_)
			{
				this.winLevel = winLevel;
				this.owner = self_;
			}
		}
	}
#endif
}
