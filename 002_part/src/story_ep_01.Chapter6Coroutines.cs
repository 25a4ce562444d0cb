/*
 * Plays a chapter's story scenes as hand-written state machines that Unity runs as coroutines.
 * Each generator holds the owning story_ep_01 and gives it to a fresh enumerator. Each MoveNext
 * call runs one step of staging or dialogue, then yields either a timed wait or another coroutine,
 * passing the case number the next call resumes at. All scenes share the owner's gi game info and
 * scTel story teller. Scene 01_06_01 first makes sure the single-play level and stage are set up,
 * then runs dialogue and starts the game. Scenes 02 and 03 name a following end scene and ask for
 * a rematch, while 04 clears the scene chain and fades out toward 05.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

public partial class story_ep_01 : MonoBehaviour
{
	internal sealed partial class Scene_01_06_01Generator : GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// Owning component, passed unchanged to every enumerator this generator creates, so each
		/// run reads and writes the same gi and scTel objects.
		/// </summary>
		internal story_ep_01 owner;

		public Scene_01_06_01Generator(story_ep_01 self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Builds a new enumerator on every call, so each start of the scene begins at the default
		/// case with fresh fields rather than resuming an earlier run.
		/// </summary>
		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_06_01Enumerator(owner);
		}
		internal sealed partial class Scene_01_06_01Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// These fields act as locals that outlive a single step: MoveNext returns after each
			/// step and is called again for the next one, so a value that a later case needs (sm in
			/// particular) has to be stored on the enumerator.
			/// </summary>
			internal scene_manager sm;

			internal float posY;

			/// <summary>
			/// transform.position returns a Vector3 struct, so the code copies it here, changes y,
			/// and assigns the whole vector back; setting y on the property directly would not
			/// compile.
			/// </summary>
			internal Vector3 charPos;

			/// <summary>
			/// Computed in step 12 from the position at that moment, not from posY, so the +5000
			/// there undoes the -5000 of step 2 only if nothing else moved the object in between.
			/// </summary>
			internal float posY2;

			internal Vector3 charPos2;

			internal story_ep_01 owner;

			public Scene_01_06_01Enumerator(story_ep_01 self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Runs exactly one step per call: the switch picks the case from _state, and each
			/// Yield names the case to run next, so steps follow each other as 2, 3, 4 and so on up
			/// to 12.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// The setup branch runs unless both the loaded level is "single" and the stage
					// is already "stage_zn". Once it has run and the level has loaded, both tests
					// can pass, and the default case goes straight to resource loading.
					if (Application.loadedLevelName != "single" || owner.gi.defaultStageName != "stage_zn")
					{
						// Current character and pitcher are taken as Clone() results of the
						// originChars entries, so the setup below edits those results and not the
						// entries in originChars itself.
						owner.gi.curChar = owner.gi.originChars[story_teller.SUNNY].Clone();
						owner.gi.pitcherInfo = owner.gi.originChars[story_teller.Anderson].Clone();
						owner.gi.pitcherName = owner.gi.pitcherInfo.charName;
						// Exactly one slot is created, holding a further clone of the current
						// character, and selectedSlot 0 points at it.
						owner.gi.slots = new CharInfo[1];
						owner.gi.slots[0] = owner.gi.curChar.Clone();
						owner.gi.selectedSlot = 0;
						owner.gi.defaultStageName = "stage_zn";
						// The pitcher is left with exactly one pitching at level 0 and exactly one
						// magic ball, whose prelude scene name is set after DUMMY_SetMagicBall.
						owner.gi.pitcherInfo.pitchings = new Pitching[1];
						owner.gi.pitcherInfo.pitchings[0] = new Pitching();
						owner.gi.pitcherInfo.pitchings[0].lv = 0;
						owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[0], "Four Seam");
						owner.gi.pitcherInfo.magicBalls = new Pitching[1];
						owner.gi.pitcherInfo.magicBalls[0] = new Pitching();
						owner.gi.DUMMY_SetMagicBall(owner.gi.pitcherInfo.magicBalls[0], "VV Fast");
						owner.gi.pitcherInfo.magicBalls[0].preludeSceneName = "AwakeningAndersonVVF";
						owner.gi.gameMode = game_info.GAMEMODE_SINGLE;
						// The begin and current scene markers are set before LoadLevel, so scTel
						// already carries this scene's name when the level change starts.
						owner.scTel.SetBeginScene("SCENE_01_06_01");
						owner.scTel.SetCurScene("SCENE_01_06_01");
						Application.LoadLevel("single");
						// Returning false right after LoadLevel ends this run of the enumerator;
						// none of the later cases execute in this pass.
						return false;
					}
					// Yields the LoadRes coroutine for the asset bundle, so step 2 runs only after
					// that coroutine completes. State 1 is skipped here because it is kept as the
					// finished state.
					return Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_1_6a.ab")));
				// Reached only after YieldDefault(1) in the last step, so any further MoveNext
				// reports the sequence as finished.
				case 1:
					return false;
				case 2:
					owner.scTel.SetSecondScale(1f);
					owner.scTel.ShowStory();
					// Moves the current character 5000 units down on y; for example, y = 3 becomes
					// -4997. Step 12 adds 5000 back.
					posY = owner.gi.curChar.obj.transform.position.y - 5000f;
					charPos = owner.gi.curChar.obj.transform.position;
					charPos.y = posY;
					owner.gi.curChar.obj.transform.position = charPos;
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInChar(story_teller.SUNNY));
					// Picks Korean text when IsLangKr is true, otherwise English when IsLangEn is
					// true, otherwise Japanese; every dialogue line in these scenes uses the same
					// nesting.
					owner.scTel.TalkLeft6((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "あれ？誰がこんな遅くまで練習場にいるの？" : "Oh. Who's that practicing at this hour?") : "응? 누가 밤 늦은 시간까지 연습장에 있는거지?");
					// Yields the started coroutine itself, so step 3 runs only once
					// WaitSecondsOrTouch has finished.
					return Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10f)));
				case 3:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					owner.scTel.SetCurScene("SCENE_01_06_01");
					// The scene_manager is looked up once here and kept in sm, because step 7 has
					// to end the same training sequence that this step begins.
					sm = Camera.main.GetComponent("scene_manager") as scene_manager;
					sm.StartCoroutine_Auto(sm.StorySceneTranningAndersonBegin());
					// The training sequence started just above keeps running on sm while this
					// enumerator waits 6 seconds before the next dialogue step.
					return Yield(4, new WaitForSeconds(6f));
				case 4:
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInCharRight(story_teller.SUNNY));
					return Yield(5, new WaitForSeconds(0.3f));
				case 5:
					owner.scTel.TalkLeft4((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "(かなり熱心ね。 なんか似合わないけど。フフッ)" : "(He's working hard. I didn't expect that. Ha ha~)") : "(꽤 열심인데? 왠지 안어울려. 훗~)");
					return Yield(6, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10f)));
				case 6:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					return Yield(7, new WaitForSeconds(0.3f));
				case 7:
					// Relies on sm from step 3; if step 3 had not run, sm would still be null
					// here.
					sm.StorySceneTranningAndersonEnd();
					owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharLeft(story_teller.SUNNY));
					return Yield(8, new WaitForSeconds(0.3f));
				case 8:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "この時間まで練習？ 相手になろうか？" : "Practicing hard, huh? Do you need any help?") : "이시간까지 연습이야? 도와줄까?");
					return Yield(9, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10f)));
				case 9:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
					return Yield(10, new WaitForSeconds(0.3f));
				case 10:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "サニー？おぉ、サンキュー。 投球練習してるから、適当に相手してくれよ。" : "Sunny…? Yeah, thank you. I'm working on my pitches, and I need a hand.") : "써니?.. 그래 고마워. 투구 연습 중이니까 적당히 상대해줘.");
					return Yield(11, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10f)));
				case 11:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					return Yield(12, new WaitForSeconds(0.3f));
				case 12:
					owner.scTel.HideStory();
					owner.scTel.SetCurScene("SCENE_01_06_01");
					owner.scTel.SetEndScene("SCENE_01_06_02");
					// Restores the height changed in step 2; continuing the example, -4997 becomes
					// 3 again.
					posY2 = owner.gi.curChar.obj.transform.position.y + 5000f;
					charPos2 = owner.gi.curChar.obj.transform.position;
					charPos2.y = posY2;
					owner.gi.curChar.obj.transform.position = charPos2;
					// SendMessage calls StartGame on components of the main camera's object, after
					// the story UI is hidden and the character is back in place.
					Camera.main.SendMessage("StartGame");
					// Parks the state at 1 with a default current value, so the next MoveNext hits
					// case 1 and returns false.
					YieldDefault(1);
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class Scene_01_06_02Generator : GenericGenerator<YieldInstruction>
	{
		internal story_ep_01 owner;

		public Scene_01_06_02Generator(story_ep_01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_06_02Enumerator(owner);
		}
		[Serializable]
		internal sealed class Scene_01_06_02Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal story_ep_01 owner;

			public Scene_01_06_02Enumerator(story_ep_01 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				// Unlike scene 01, every dialogue step here waits on WaitForTouch, and each pause
				// between a character change and the next line is a fixed 0.3 seconds.
				default:
					owner.scTel.ShowStory();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInCharRight(story_teller.Anderson));
					return Yield(2, new WaitForSeconds(0.3f));
				case 1:
					return false;
				case 2:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "いくら投げても上手くならねぇな。 どうすりゃ奴みたいに投げれるんだろうか？" : "I'm not getting much better at it, even if I put all my effort into it. What should I do to throw like that four-eyes?") : "아무리 해도 늘지가 않아. 어떻게 해야 녀석처럼 던질 수 있는거지?");
					return Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 3:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.SUNNY));
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "魔球が投げたいの？" : "You want to throw a special pitch?") : "마구를 던지고 싶은거야?");
					return Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 5:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
					return Yield(6, new WaitForSeconds(0.3f));
				case 6:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "そう、魔球ってやつ！オレにもできるかな？" : "Yeah. A special pitch… Do you think I can do it?") : "그래. 마구라는 거.. 내가 할 수 있을까?");
					return Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 7:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.SUNNY));
					return Yield(8, new WaitForSeconds(0.3f));
				case 8:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "魔球は人によって形が違うの。 あなたはいい肩を持ってるから、強速球が投げれるはずよ！" : "Everyone has a different special pitch. You have good shoulders, so you can probably throw a fastball.") : "마구는 사람마다 그 형태가 달라. 넌 좋은 어깨를 가졌으니까 강속구를 던질 수 있을 거야.");
					return Yield(9, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 9:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
					return Yield(10, new WaitForSeconds(0.3f));
				case 10:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "あと、何回かやってみよう" : "Let's try a few more times.") : "몇 번만 더 해보자.");
					return Yield(11, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 11:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					return Yield(12, new WaitForSeconds(0.3f));
				case 12:
					owner.scTel.HideStory();
					// Clears the begin scene but keeps the current scene as SCENE_01_06_01 and
					// sets SCENE_01_06_03 as the end scene before the rematch is requested.
					owner.scTel.SetBeginScene(null);
					owner.scTel.SetCurScene("SCENE_01_06_01");
					owner.scTel.SetEndScene("SCENE_01_06_03");
					// GoRematch is sent to the main camera only after the scene markers are
					// updated, so the rematch starts with 03 set as the end scene.
					Camera.main.SendMessage("GoRematch");
					YieldDefault(1);
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class Scene_01_06_03Generator : GenericGenerator<YieldInstruction>
	{
		internal story_ep_01 owner;

		public Scene_01_06_03Generator(story_ep_01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_06_03Enumerator(owner);
		}
		[Serializable]
		internal sealed class Scene_01_06_03Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal story_ep_01 owner;

			public Scene_01_06_03Enumerator(story_ep_01 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					owner.scTel.ShowStory();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInCharAngryRight(story_teller.Anderson));
					return Yield(2, new WaitForSeconds(0.3f));
				case 1:
					return false;
				case 2:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "メガネ野郎のリリースは羽のように軽かった！ いったい、どうやってるんだ？" : "Four-eyes's release was light as a feather! I wonder how he does it.") : "안경 녀석의 릴리즈는 깃털처럼 가벼웠어! 대체 어떻게 한거지?");
					return Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 3:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.SUNNY));
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "オメガが似たようなことを言ってたわ。 「投げるんじゃなくて放すんだ」って" : "That reminds me. Omega once said something similar. 'It's all about letting it go, not throwing it…") : "오메가가 비슷한 말을 했었지. '던지는 것이 아니라 놓아주는 것이다' 라고...");
					return Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 5:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
					return Yield(6, new WaitForSeconds(0.3f));
				case 6:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "放す？ 放す・・・ なんか分かるような" : "Letting it go? Letting it go… Oh, wait, I think maybe I got it.") : "놓아준다? 놓아준다... 왠지 알 것 같기도.");
					return Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 7:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					return Yield(8, new WaitForSeconds(0.3f));
				case 8:
					owner.scTel.HideStory();
					owner.scTel.SetBeginScene(null);
					// Here the current scene becomes SCENE_01_06_03 itself, and the end scene
					// moves on to SCENE_01_06_04.
					owner.scTel.SetCurScene("SCENE_01_06_03");
					owner.scTel.SetEndScene("SCENE_01_06_04");
					Camera.main.SendMessage("GoRematch");
					YieldDefault(1);
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class Scene_01_06_04Generator : GenericGenerator<YieldInstruction>
	{
		internal story_ep_01 owner;

		public Scene_01_06_04Generator(story_ep_01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_06_04Enumerator(owner);
		}
		[Serializable]
		internal sealed class Scene_01_06_04Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal story_ep_01 owner;

			public Scene_01_06_04Enumerator(story_ep_01 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					owner.scTel.ShowStory();
					owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharLeft(story_teller.SUNNY));
					return Yield(2, new WaitForSeconds(0.3f));
				case 1:
					return false;
				case 2:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "うわーびっくりしたー" : "Wow! I can't believe it!") : "우와... 깜짝이야!!");
					return Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 3:
					owner.scTel.ClearTalk();
					// The second line reuses the same speaker and position, so it is shown right
					// after ClearTalk without a new character animation or a 0.3 second pause.
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "やったね！ こんなに早く身に着けた人は初めて見たよ！" : "Yes, you did it! I've never seen anyone learn it so fast.") : "해냈어!! 이렇게 빨리 터득한 사람은 정말 처음봤어.");
					return Yield(4, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 4:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharCryRight(story_teller.Anderson));
					return Yield(5, new WaitForSeconds(0.3f));
				case 5:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "ついに成功か？" : "So I finally did it?") : "드디어 성공인가?");
					return Yield(6, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
				case 6:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					return Yield(7, new WaitForSeconds(0.3f));
				case 7:
					owner.scTel.HideStory();
					// All three scene markers are cleared here, unlike scenes 02 and 03, so the
					// next scene is reached through SetDirectScene instead of the begin, current
					// and end chain.
					owner.scTel.SetBeginScene(null);
					owner.scTel.SetCurScene(null);
					owner.scTel.SetEndScene(null);
					// selectedEpisode is reset to 0 before the fade-out message is sent.
					owner.gi.selectedEpisode = 0;
					owner.scTel.SetDirectScene("SCENE_01_06_05");
					// Sends StartFadeOut with the argument "Story" to the main camera's
					// components; this enumerator then parks at state 1 and finishes.
					Camera.main.SendMessage("StartFadeOut", "Story");
					YieldDefault(1);
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed partial class Scene_01_06_05Generator : GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// owner is the owning component, handed on to each new enumerator.
		/// </summary>
		internal story_ep_01 owner;

		/// <summary>
		/// Stores the component so GetEnumerator can give it to each new Scene_01_06_05Enumerator.
		/// </summary>
		public Scene_01_06_05Generator(story_ep_01 self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Returns a new enumerator on each call, so i starts at its default of 0 for every run.
		/// </summary>
		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_06_05Enumerator(owner);
		}
		[Serializable]
		internal sealed partial class Scene_01_06_05Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// The loop counter i is kept per enumerator, so each run of this routine has its own value.
			/// </summary>
			internal int i;

			internal story_ep_01 owner;

			/// <summary>
			/// Only owner is set here; i keeps its default value of 0 until the enumerator's own
			/// code changes it.
			/// </summary>
			public Scene_01_06_05Enumerator(story_ep_01 self_)
			{
				owner = self_;
			}
		}
	}
}
