/*
 * Plays the story scenes that close one match and lead into a two-stage challenge. Each scene is a
 * hand-built state machine: a generator class hands out an enumerator, and that enumerator's
 * MoveNext switches on _state, runs one step and records the next state with Yield or YieldDefault
 * before it returns. Every step works on the owner's shared gi game info and scTel story teller.
 * Scenes are chained by setting begin, current, end or direct scene names and then sending fade or
 * game messages to the main camera. State 0 reaches the default branch, state 1 means finished,
 * and the higher states follow the order the scene plays.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_02 : MonoBehaviour
{
	internal sealed partial class Scene_02_05_03Generator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// Result of the match that led here, passed on to each enumerator so every enumeration
		/// plays the scene for the same result.
		/// </summary>
		internal int winLevel;

		internal story_ep_02 owner;

		public Scene_02_05_03Generator(int winLevel, story_ep_02 self_)
		{
			this.winLevel = winLevel;
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator()
		{
			// Each call builds a new enumerator whose _state starts at 0, so enumerating the
			// generator again restarts the scene at its default branch.
			return new story_ep_02.Scene_02_05_03Generator.Scene_02_05_03Enumerator(winLevel, owner);
		}

		internal sealed partial class Scene_02_05_03Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Copy of winLevel that only the default branch reads, to choose between the retry
			/// prompt and the clear cutscene.
			/// </summary>
			internal int switchValue;

			/// <summary>
			/// Episode index into gi.storyClearFlags. It is set with ch in state 13.
			/// </summary>
			internal int ep;

			internal int ch;

			/// <summary>
			/// Collects reward text during state 13 and is then handed to the result dialog.
			/// </summary>
			internal string rewardMsg;

			/// <summary>
			/// Result dialog button read from gi.dlgChoiceNum in state 14 and compared with the
			/// story_dlg_result constants.
			/// </summary>
			internal int choice;

			internal int winLevel;

			internal story_ep_02 owner;

			public Scene_02_05_03Enumerator(int winLevel, story_ep_02 self_)
			{
				this.winLevel = winLevel;
				owner = self_;
			}

			/// <summary>
			/// States 2 to 4 form the retry path and 5 to 14 the clear path. Yield(n, value) stores
			/// n as the next state and hands value to the caller, so each dialogue coroutine
			/// started on scTel finishes before the next step runs.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;

					case 2:
						// Opens the challenge dialog and checks for input in the same step. If
						// input is not yet available, WaitForChoice moves to state 3.
						owner.gi.thisObj.SendMessage("ShowDlgChoice", owner.gi.GetText(owner.gi.TXT_ASK_CHALLENGE));
						return WaitForChoice();

					// Re-entered once per frame until gi.isInputAvail turns true.
					case 3:
						return WaitForChoice();

					case 4:
						owner.scTel.HideStory();
						// Choice 1 takes the rematch path with the goal tip shown again. Any other
						// value fades back to the story screen.
						if (owner.gi.dlgChoiceNum == 1)
						{
							owner.scTel.SetBeginScene(null);
							owner.scTel.GetTrip().ShowGoalTip(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "合計4,500ft以上" : "More than 4,500 ft. in total.") : "합계 4,500ft 이상", 10);
							Camera.main.SendMessage("GoRematch");
						}
						else
						{
							Camera.main.SendMessage("StartFadeOut", "Story");
						}
						// Storing state 1 makes any later MoveNext end at case 1. Returning false
						// ends this run now.
						YieldDefault(1);
						return false;

					case 5:
						// States 5 to 12 chain one presentation coroutine per step. The Coroutine
						// returned by StartCoroutine_Auto is yielded, so Unity resumes this
						// enumerator only when that coroutine has finished.
						return Yield(6, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_CRY, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "ダメェ！！こんなとんでもないことが・・・" : "No! That's impossible…") : "안돼!! 이런 말도 안되는 일이..", 0f)));

					case 6:
						return Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar()));

					case 7:
						// The music starts before the background coroutine, so it is already
						// playing while the background appears.
						owner.bgm.PlayBGM("department");
						return Yield(8, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowBG(story_teller.DEPARTMENT)));

					case 8:
						// A 0.3 second pause that a touch can cut short, unlike the fixed one
						// second wait in state 10.
						return Yield(9, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(0.3f)));

					case 9:
						return Yield(10, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "一体いつ来るのよ！" : "Why is she so late?") : "도대체 언제 오는거야?", 0f)));

					case 10:
						// Yields a WaitForSeconds, which is not a Coroutine. This is why this
						// generator's element type is YieldInstruction and not Coroutine.
						return Yield(11, new WaitForSeconds(1f));

					case 11:
						return Yield(12, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar()));

					case 12:
						return Yield(13, owner.scTel.StartCoroutine_Auto(owner.scTel.HideBG()));

					case 13:
						owner.bgm.StopBGM();
						Camera.main.SendMessage("HideStrikeZone");
						owner.scTel.HideStory();
						ep = 1;
						ch = 5;
						// Keeps the highest chapter reached. A stored 3 becomes 5, and a stored 6
						// stays 6.
						if (owner.gi.storyClearFlags[ep] < ch)
						{
							owner.gi.storyClearFlags[ep] = ch;
						}
						rewardMsg = string.Empty;
						// Rewards are granted only when winLevel beats the archived result for episode
						// 1, chapter 4. Equal or lower results get the "already rewarded" text and
						// no new rewards.
						if (owner.gi.GetStoryArchive(1, 4) < winLevel)
						{
							// Appends chapter, episode and all-gold reward text in that order.
							// Each call gets chapter 4 and the same winLevel.
							rewardMsg = Boo.Lang.Runtime.RuntimeServices.op_Addition(rewardMsg, owner.RewardChapterClear(4, winLevel));
							rewardMsg = Boo.Lang.Runtime.RuntimeServices.op_Addition(rewardMsg, owner.RewardEpisodeClear(4, winLevel));
							rewardMsg = Boo.Lang.Runtime.RuntimeServices.op_Addition(rewardMsg, owner.RewardAllGold(4, winLevel));
							// When gi.isOnline is false, one more text is appended after the three
							// reward texts.
							if (!owner.gi.isOnline)
							{
								rewardMsg = Boo.Lang.Runtime.RuntimeServices.op_Addition(rewardMsg, owner.gi.GetText(owner.gi.TXT_REWARD_AFTER_ONLINE));
							}
							// The archive is raised only in this branch. Replaying with the same
							// winLevel then fails the comparison and takes the else branch.
							owner.gi.SetStoryArchive(1, 4, winLevel);
						}
						else
						{
							rewardMsg = Boo.Lang.Runtime.RuntimeServices.op_Addition(rewardMsg, owner.gi.GetText(owner.gi.TXT_REWARD_ALREADY));
						}
						// Saves on both reward branches, so the raised clear flag is stored even
						// when no reward is given.
						owner.gi.SaveStoryInfo();
						owner.scTel.HideStory();
						// The result dialog takes winLevel - 1, so winLevel 1 to 4 becomes 0 to 3. Checked
						// arithmetic throws on overflow.
						return Yield(14, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowDlgResult(checked(winLevel - 1), rewardMsg)));

					case 14:
						choice = owner.gi.dlgChoiceNum;
						// NEXT selects episode 1, chapter 5 and names SCENE_02_06_01 as the direct
						// scene before fading to the story screen.
						if (choice == story_dlg_result.NEXT)
						{
							owner.gi.selectedEpisode = 1;
							owner.gi.selectedChapter = 5;
							owner.scTel.SetDirectScene("SCENE_02_06_01");
							Camera.main.SendMessage("StartFadeOut", "Story");
							return false;
						}
						else if (choice == story_dlg_result.RETRY)
						{
							// RETRY repeats the same goal tip and rematch message as the choice 1
							// path in state 4.
							owner.scTel.GetTrip().ShowGoalTip(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "合計4,500ft以上" : "More than 4,500 ft. in total.") : "합계 4,500ft 이상", 10);
							Camera.main.SendMessage("GoRematch");
							return false;
						}
						else if (choice == story_dlg_result.EXIT)
						{
							// EXIT makes the same episode and chapter selection as NEXT but passes
							// null as the direct scene.
							owner.gi.selectedEpisode = 1;
							owner.gi.selectedChapter = 5;
							owner.scTel.SetDirectScene(null);
							Camera.main.SendMessage("StartFadeOut", "Story");
						}
						// Reached after EXIT and by any choice value that matches none of the
						// three constants.
						YieldDefault(1);
						return false;

					default:
						// The story layer is shown and the goal tip hidden before branching on the
						// result, so both paths start from the same screen.
						owner.scTel.ShowStory();
						owner.scTel.GetTrip().HideGoalTip();
						switchValue = winLevel;
						// A winLevel value of 0 runs the retry prompt (state 2). Values 1 to 4 run the
						// clear cutscene. Any other value ends without showing anything.
						if (switchValue != 0)
						{
							if (switchValue != 1 && switchValue != 2 && switchValue != 3 && switchValue != 4)
							{
								YieldDefault(1);
								return false;
							}
							return Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "やはりカバンは私の物ですね" : "Now, this bag is mine.") : "역시 가방은 제 차지로군요.", 0f)));
						}
						return Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "たったその程度で強がってたの？" : "So, that's all you got?") : "겨우 그런 실력으로 큰소리 친거였어?", 0f)));
				}
			}

			/// <summary>
			/// Polls for dialog input. While gi.isInputAvail is false it yields null with state 3,
			/// so Unity calls again next frame. Once input is available it fades out the character
			/// and goes to state 4, where gi.dlgChoiceNum is read.
			/// </summary>
			private bool WaitForChoice()
			{
				if (!owner.gi.isInputAvail)
				{
					return YieldDefault(3);
				}
				return Yield(4, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar()));
			}
		}
	}

	/// <summary>
	/// Builds a fixed player character and match settings, loads the scene's resource bundle and
	/// then switches Unity scenes. The switch happens only after LoadRes has finished.
	/// </summary>
	[System.Serializable]
	internal sealed class Scene_02_06_01Generator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal story_ep_02 owner;

		public Scene_02_06_01Generator(story_ep_02 self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new story_ep_02.Scene_02_06_01Generator.Enumerator(owner);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Loop counter for filling the nine pitch slots. It is kept as a field because it
			/// lives in the enumerator.
			/// </summary>
			internal int pitchIndex;

			internal story_ep_02 owner;

			public Enumerator(story_ep_02 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;

					case 2:
						// Runs only after the story_2_6.ab LoadRes coroutine yielded in the
						// default branch has completed.
						Application.LoadLevel("single");
						YieldDefault(1);
						return false;

					default:
						owner.scTel.SetSecondScale(1f);
						// Overwrites the current user's name and call title for this scene.
						owner.gi.curUser.name = "Omega";
						owner.gi.curUser.callTitle = "Homerun GOD";
						owner.gi.curChar = owner.gi.originChars[story_teller.OMEGA].Clone();
						owner.gi.curChar.lv = 50;
						owner.gi.curChar.SetPower(95);
						owner.gi.curChar.SetContact(95);
						owner.gi.curChar.SetHP(95);
						// Creates nine new Pitching entries at level 0. The DUMMY_SetPitching
						// calls that follow then name them in slot order 0 to 8.
						owner.gi.curChar.pitchings = new Pitching[9];
						pitchIndex = 0;
						while (pitchIndex < owner.gi.curChar.pitchings.Length)
						{
							owner.gi.curChar.pitchings[pitchIndex] = new Pitching();
							owner.gi.curChar.pitchings[pitchIndex].lv = 0;
							pitchIndex = checked(pitchIndex + 1);
						}
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[0], "Four Seam");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[1], "Change Up");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[2], "Curve");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[3], "Two Seam");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[4], "Fork");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[5], "Knuckle");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[6], "Sinker");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[7], "Slider");
						owner.gi.DUMMY_SetPitching(owner.gi.curChar.pitchings[8], "Screw");
						// Two magic ball slots, created and named the same way as the pitches.
						owner.gi.curChar.magicBalls = new Pitching[2];
						owner.gi.curChar.magicBalls[0] = new Pitching();
						owner.gi.curChar.magicBalls[1] = new Pitching();
						owner.gi.DUMMY_SetMagicBall(owner.gi.curChar.magicBalls[0], "Hurricane");
						owner.gi.DUMMY_SetMagicBall(owner.gi.curChar.magicBalls[1], "Ghost");
						owner.gi.curChar.skPredictEff = 10;
						owner.gi.curChar.skPowerEff = 10;
						owner.gi.curChar.skContactEff = 10;
						// Replaces the slot list with a single entry cloned from curChar after all
						// the edits above, so the clone carries the pitches, magic balls and skill
						// values. selectedSlot 0 then points at it.
						owner.gi.slots = new CharInfo[1];
						owner.gi.slots[0] = owner.gi.curChar.Clone();
						owner.gi.selectedSlot = 0;
						// The opponent is set up after the player and before the stage and game
						// mode.
						owner.SCENE_02_06_SETUP_SUNNY();
						owner.gi.defaultStageName = "stage_z";
						owner.gi.gameMode = game_info.GAMEMODE_VS_COM;
						owner.gi.pipAI = true;
						owner.scTel.SetCurScene("SCENE_02_06_01");
						// SCENE_02_06_02 is named as the begin scene, and its dialogue opens once
						// the new scene is running.
						owner.scTel.SetBeginScene("SCENE_02_06_02");
						return Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_2_6.ab")));
				}
			}
		}
	}

	[System.Serializable]
	internal sealed class Scene_02_06_02Generator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal story_ep_02 owner;

		public Scene_02_06_02Generator(story_ep_02 self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new story_ep_02.Scene_02_06_02Generator.Enumerator(owner);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// The hidden and shown Y values and positions are fields because each position is read
			/// from transform.position, changed and assigned back.
			/// </summary>
			internal int hiddenBatterY;

			internal Vector3 batterPosition;

			internal int hiddenPitcherY;

			internal Vector3 pitcherPosition;

			internal int shownBatterY;

			internal Vector3 shownBatterPosition;

			internal int shownPitcherY;

			internal Vector3 shownPitcherPosition;

			internal story_ep_02 owner;

			public Enumerator(story_ep_02 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;

					case 2:
						// States 2 to 18 play the dialogue, with Omega on the right and Victor or
						// Sunny on the left. Each line waits for its coroutine before the next one
						// starts.
						return Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "10年ぶりか？" : "It's been a long time. About a year or so?") : "10년 만인가?", 0f)));

					case 3:
						return Yield(4, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "今までどう過ごされていたのですか？" : "How have you been, sir?") : "그동안 어떻게 지내셨습니까?", 0f)));

					case 4:
						return Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "君とDr.アルファがもっと知ってると思うが？" : "I think you and Dr. Alpha already know the answer to that.") : "자네와 닥터알파가 더 잘 알텐데?", 0f)));

					case 5:
						return Yield(6, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "まだ誤解しておられるのですか？" : "So, there's still a misunderstanding?") : "아직도 오해하고 계신겁니까?", 0f)));

					case 6:
						return Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "両腕と愛しい妻を無くした男には、誤解なんか贅沢じゃ。" : "For a man who lost both arms and a beloved wife, a misunderstanding means nothing.") : "두 팔과 사랑하는 아내를 잃은 남자에게 오해 따위는 사치일세.", 0f)));

					case 7:
						return Yield(8, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "相変わらずですね。" : "You haven't changed at all.") : "여전하시군요.", 0f)));

					case 8:
						return Yield(9, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "あの夜、君かDr.アルファのどっちか1人でも約束を守っていれば、こんなことにはならなかったはず。" : "If you or Dr. Alpha kept the promise that night, none of this would have happened.") : "그날 밤 자네와 닥터알파 중 한 명이라도 약속을 지켰다면 이런 일은 없었을 걸세.", 0f)));

					case 9:
						return Yield(10, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "あなたは何を言っても信じてくれないとは思いますが。" : "You won't listen to anything I say.") : "당신은 어떤 말을 해도 믿지 않을 겁니다.", 0f)));

					case 10:
						return Yield(11, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "今日の試合で師弟関係を断ち切ろうじゃないか。" : "I'm here to end the teacher-pupil relationship between us.") : "오늘의 대결로 사제관계를 청산하세.", 0f)));

					case 11:
						// TalkLeft2 shows a line and WaitForTouch holds it. The next state's
						// ClearTalk removes it before the next character line.
						owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "次第にDr.アルファの本当の姿も暴かれるだろう。" : "Soon, Dr. Alpha's dirty mask will be taken off.") : "조만간 닥터알파의 더러운 가면도 벗겨지겠지.");
						return Yield(12, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));

					case 12:
						owner.scTel.ClearTalk();
						return Yield(13, owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "なんですって？！うちの父の悪口を言わないでください！" : "What did you say? Don't insult my father.") : "뭐라구요!? 우리 아버지를 모욕하지 말아요.", 0f)));

					case 13:
						return Yield(14, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "ちびっ子がこんなに大きくなったとは。けど、その態度は相変わらずだな。" : "You must be Sunny. after all these years, your manners still need some work.") : "꼬맹이가 이렇게 컸구나. 그런데 버르장머리는 그대로군.", 0f)));

					case 14:
						return Yield(15, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "時代は変わりました。あたしとビクターは去年’King of Kings'に名を残したランカーです。もぅ子供扱いしないでください。" : "Times have changed. Johnson and I were rankers in the 'King of Kings' last year. Don't treat me like a little girl anymore.") : "시대가 변했어요. 나와 빅터는 작년 'King of Kings'에 오른 랭커라구요. 더 이상 어린애 취급 마세요.", 0f)));

					case 15:
						return Yield(16, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "おぉ。それじゃその実力を見せてもらおうじゃないか" : "Okay. Let's see some of your skills.") : "그래. 어디 그 실력 좀 볼까?", 0f)));

					case 16:
						owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "面倒だからいっぺんににかかって来い、ルーキー達よ。" : "I don’t have time to deal with each of you. I'll just play against both of you.") : "귀찮으니 한꺼번에 덤비거라 루키들.");
						return Yield(17, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));

					case 17:
						owner.scTel.ClearTalk();
						return Yield(18, owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "遠慮はしません。あたしから行きます。" : "Sure. Let me try first.") : "사양하지 않겠어요. 제가 먼저 하죠.", 0f)));

					case 18:
						return Yield(19, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar()));

					case 19:
						owner.scTel.HideStory();
						// The tip dialog is keyed by this scene's name and shown after the story
						// layer is hidden.
						return Yield(20, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowDlgTip("SCENE_02_06_02")));

					case 20:
						owner.scTel.GetTrip().ShowGoalTip(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "サニーとビクターを連続で倒せ！" : "Defeat Sunny and Johnson in a row.") : "써니와 빅터를 연속으로 쓰러트려라!", 0);
						// Batter and pitcher are moved back to y 0 before StartGame, undoing the
						// hiding done in the default branch.
						shownBatterY = 0;
						shownBatterPosition = owner.gi.curChar.obj.transform.position;
						shownBatterPosition.y = shownBatterY;
						owner.gi.curChar.obj.transform.position = shownBatterPosition;
						shownPitcherY = 0;
						shownPitcherPosition = owner.gi.pitcherInfo.obj.transform.position;
						shownPitcherPosition.y = shownPitcherY;
						owner.gi.pitcherInfo.obj.transform.position = shownPitcherPosition;
						// SCENE_02_06_03 is named as the end scene, so it follows the match
						// started below.
						owner.scTel.SetCurScene("SCENE_02_06_02");
						owner.scTel.SetEndScene("SCENE_02_06_03");
						Camera.main.SendMessage("StartGame");
						YieldDefault(1);
						return false;

					default:
						// Batter and pitcher objects are moved down to y -50000 while the dialogue
						// plays. Only y changes, and x and z keep their values.
						hiddenBatterY = -50000;
						batterPosition = owner.gi.curChar.obj.transform.position;
						batterPosition.y = hiddenBatterY;
						owner.gi.curChar.obj.transform.position = batterPosition;
						hiddenPitcherY = -50000;
						pitcherPosition = owner.gi.pitcherInfo.obj.transform.position;
						pitcherPosition.y = hiddenPitcherY;
						owner.gi.pitcherInfo.obj.transform.position = pitcherPosition;
						owner.scTel.ShowStory();
						return Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "直接来られるとは思いませんでした。" : "I never thought you'd come.") : "직접 오실줄은 몰랐습니다.", 0f)));
				}
			}
		}
	}

	[System.Serializable]
	internal sealed class Scene_02_06_03Generator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal int winLevel;

		internal story_ep_02 owner;

		public Scene_02_06_03Generator(int winLevel, story_ep_02 self_)
		{
			this.winLevel = winLevel;
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new story_ep_02.Scene_02_06_03Generator.Enumerator(winLevel, owner);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Copy of winLevel that only the default branch reads. 0 leads to the retry prompt,
			/// and any other value leads to the hand-over to Victor.
			/// </summary>
			internal int result;

			internal int winLevel;

			internal story_ep_02 owner;

			public Enumerator(int winLevel, story_ep_02 self_)
			{
				this.winLevel = winLevel;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;

					case 2:
						owner.gi.thisObj.SendMessage("ShowDlgChoice", owner.gi.GetText(owner.gi.TXT_ASK_CHALLENGE));
						return WaitForChoice();

					case 3:
						return WaitForChoice();

					case 4:
						// Choice 1 names SCENE_02_06_TRIP as the begin scene and fades with
						// OnVSGameOver instead of Story. This return does not store state 1 first.
						if (owner.gi.dlgChoiceNum == 1)
						{
							owner.scTel.HideStory();
							owner.scTel.SetBeginScene("SCENE_02_06_TRIP");
							Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
							return false;
						}
						Camera.main.SendMessage("StartFadeOut", "Story");
						owner.scTel.HideStory();
						YieldDefault(1);
						return false;

					case 5:
						// States 5 to 8 slide Sunny out and bring Victor in before the second
						// match is set up.
						return Yield(6, owner.scTel.StartCoroutine_Auto(owner.scTel.SlideOutChar()));

					case 6:
						return Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInRight(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "今度はボクの番ですよ。" : "Now, it's my turn.") : "이번엔 제 차롑니다.", 0f)));

					case 7:
						return Yield(8, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar()));

					case 8:
						owner.scTel.HideStory();
						// The current opponent is released before SCENE_02_06_SETUP_VICTOR sets up
						// the next one.
						owner.gi.ReleaseOpponent();
						owner.SCENE_02_06_SETUP_VICTOR();
						// The begin scene 03a restores HP when the next match starts.
						// SCENE_02_06_04 follows that match.
						owner.scTel.SetBeginScene("SCENE_02_06_03a");
						owner.scTel.SetCurScene("SCENE_02_06_03");
						owner.scTel.SetEndScene("SCENE_02_06_04");
						// The value passed in as winLevel is kept in owner.omegaHpBackup. The 03a
						// scene later writes it into HP slot 0 of gui_vs_top.
						owner.omegaHpBackup = winLevel;
						Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
						owner.scTel.HideStory();
						YieldDefault(1);
						return false;

					default:
						owner.scTel.ShowStory();
						Camera.main.SendMessage("HideStrikeZone");
						owner.scTel.GetTrip().HideGoalTip();
						result = winLevel;
						// A nonzero result plays Sunny's line and moves to state 5. Zero plays
						// Omega's line and moves to the challenge prompt in state 2.
						if (result != 0)
						{
							return Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInLeft(story_teller.SUNNY, story_teller.EMOT_CRY, 1, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "くそ！悔しいっ！" : "Damn it!") : "분하다!", 0f)));
						}
						return Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_ANGRY, 3, !owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "ううっ！コントロールがめちゃくちゃになるなんて。ワシがこんな恥を・・・" : "Ugh! I can't believe my control was so poor. I feel so humiliated…") : "으윽! 이렇게 엉망으로 컨트롤을 하다니. 내가 이런 수모를...", 0f)));
				}
			}

			/// <summary>
			/// Same polling as in the first scene: yields null with state 3 until gi.isInputAvail
			/// is true, then fades out and goes to state 4.
			/// </summary>
			private bool WaitForChoice()
			{
				if (!owner.gi.isInputAvail)
				{
					return YieldDefault(3);
				}
				return Yield(4, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar()));
			}
		}
	}

	/// <summary>
	/// Starts the second match and then carries over the HP kept in owner.omegaHpBackup. Its
	/// element type is object because it only yields null.
	/// </summary>
	[System.Serializable]
	internal sealed class Scene_02_06_03aGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal story_ep_02 owner;

		public Scene_02_06_03aGenerator(story_ep_02 self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new story_ep_02.Scene_02_06_03aGenerator.Enumerator(owner);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// gui_vs_top component of the main camera, fetched once in the default branch and used
			/// by RestoreOpponentHp.
			/// </summary>
			internal gui_vs_top vsTop;

			internal story_ep_02 owner;

			public Enumerator(story_ep_02 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;

					case 2:
						return RestoreOpponentHp();

					default:
						// The component is looked up before StartGame is sent. RestoreOpponentHp
						// reads it in the same step.
						vsTop = (gui_vs_top)Camera.main.GetComponent(typeof(gui_vs_top));
						Camera.main.SendMessage("StartGame");
						owner.scTel.GetTrip().ShowGoalTip(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "サニーとビクターを連続で倒せ！" : "Defeat Sunny and Johnson in a row.") : "써니와 빅터를 연속으로 쓰러트려라!", 0);
						return RestoreOpponentHp();
				}
			}

			/// <summary>
			/// While HP slot 0 reads 0 or less, yields null with state 2 and checks again next
			/// frame. Once it reads above zero, it writes owner.omegaHpBackup into slot 0 and
			/// redraws the left bar, so the stored value replaces whatever positive HP is there at
			/// that point.
			/// </summary>
			private bool RestoreOpponentHp()
			{
				if (vsTop.GetCurHP(0) <= 0)
				{
					return YieldDefault(2);
				}
				vsTop.SetCurHP(0, owner.omegaHpBackup);
				vsTop.UpdateLeftBarRect();
				// State 1 makes any later MoveNext return false, because the HP has already been
				// written once.
				YieldDefault(1);
				return false;
			}
		}
	}
}
