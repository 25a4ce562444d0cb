using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class story_ep_01 : MonoBehaviour
{
	internal sealed partial class Scene_01_04_02Generator : GenericGenerator<YieldInstruction>
	{
		internal sealed partial class Scene_01_04_02Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// Each case runs one step of the scene and then returns; the number passed to Yield is
			/// the case that runs on the next resume. Case 1 is the finished state and always
			/// returns false.
			/// </summary>
			public override bool MoveNext()
			{
				bool startworld;
				switch (_state)
				{
				default:
					owner.scTel.ShowStory();
					owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharRight(story_teller.SUNNY));
					// The 0.3 second wait matches the slide-in, so the first line of dialogue
					// appears only after the character is in place.
					startworld = Yield(2, new WaitForSeconds(0.3f));
					break;
				case 2:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "待って。 対戦モードは初めてじゃない？ 簡単に説明するから、よーく聞いて！" : " Wait. It's your first time in the match mode. I'm going to explain briefly, so listen carefully.") : "잠깐. 대전모드는 처음이잖아? 간단히 설명해줄테니 잘 들어야 해.");
					startworld = Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 3:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "ホームランを打つと相手にダメージを与えれるのよ。 相手のHPを先になくした方がゲームの勝利者になるの。" : "You can hurt your opponent by hitting a homerun. The first person to eliminate the opponent's HP wins.") : "홈런을 치면 상대에게 데미지를 줄 수 있어. 상대 HP를 먼저 소모시키는 쪽이 승리하는 게임이야.");
					startworld = Yield(4, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 4:
					owner.scTel.TalkLeft2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "後から出る[TIP]をよーく読んで、ゲームルールを覚えてね" : "Make sure you read the [Tips] carefully and learn the rules.") : "잠시 후 나오는 [TIP]을 잘 읽고 게임 룰을 익히도록 해.");
					startworld = Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 5:
					// The old line is cleared before the second character overlaps, so a line from
					// one speaker is never shown next to the other speaker's portrait.
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.Anderson));
					startworld = Yield(6, new WaitForSeconds(0.3f));
					break;
				case 6:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "ハハ。 心配しなくてもいいさ！あんなくそメガネぐらい・・・" : "Ha ha, don't worry. I can beat that nerdy guy...") : "하하. 걱정말라구. 저런 비호감 안경잡이 녀석쯤이야...");
					startworld = Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 7:
					owner.scTel.ClearTalk();
					// SlideInRight is yielded, not just started, because it carries its own
					// dialogue line. The scene moves on only when that coroutine ends.
					startworld = Yield(8, owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, (!owner.gi.IsLangKr()) 
						? ((!owner.gi.IsLangEn()) ? "僕のHPの1/5を減らしたら僕の負けとしましょう。 それすらあなたには大変でしょうけど。" : "Look, if my HP gets reduced by 1/5, I'll accept my defeat. It won't be easy, though.") : "제 HP의 1/5만 줄어도 제가 진걸로 하죠. 그것조차 당신한테는 힘겹겠지만.", 0f)));
					break;
				case 8:
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					startworld = Yield(9, new WaitForSeconds(0.3f));
					break;
				case 9:
					// The story layer is hidden before the message is sent, so the match set up by
					// SCENE_01_04_02_re starts without the dialogue overlay.
					owner.scTel.HideStory();
					owner.SendMessage("SCENE_01_04_02_re");
					// YieldDefault(1) parks the enumerator in state 1, so any later resume returns
					// false and the scene never replays.
					YieldDefault(1);
					startworld = false;
					break;
				case 1:
					startworld = false;
					break;
				}
				return startworld;
			}
		}
	}

	[Serializable]
	internal sealed class Scene_01_04_02_reGenerator : GenericGenerator<Coroutine>
	{
		[Serializable]
		internal sealed class Scene_01_04_02_reEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal story_ep_01 owner;

			public Scene_01_04_02_reEnumerator(story_ep_01 self_)
			{
				owner = self_;
			}

			/// <summary>
			/// This sets up the retry of the match against BLACK. It shows the tip for
			/// SCENE_01_04_02, sets the goal and starts the game.
			/// </summary>
			public override bool MoveNext()
			{
				bool autoFader;
				switch (_state)
				{
				default:
					owner.scTel.ShowStory();
					autoFader = Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowDlgTip("SCENE_01_04_02")));
					break;
				case 2:
					// The trailing 0 is passed to ShowGoalTip with the HP goal. The homerun goal
					// in Scene_01_03_01Enumerator passes 9 instead, with its nine pitches.
					owner.scTel.GetTrip().ShowGoalTip((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "ブラックのHP1/5を減らす" : "Reduce Alvarez's HP by 1/5") : "블랙의 HP 1/5 소모", 0);
					owner.scTel.HideStory();
					// The current and end scene are set before StartGame is sent, so the result of
					// the match is sent to SCENE_01_04_03.
					owner.scTel.SetCurScene("SCENE_01_04_02");
					owner.scTel.SetEndScene("SCENE_01_04_03");
					Camera.main.SendMessage("StartGame");
					YieldDefault(1);
					autoFader = false;
					break;
				case 1:
					autoFader = false;
					break;
				}
				return autoFader;
			}
		}

		internal story_ep_01 owner;

		public Scene_01_04_02_reGenerator(story_ep_01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new Scene_01_04_02_reEnumerator(owner);
		}
	}

	[Serializable]
	internal sealed class Scene_01_04_03Generator : GenericGenerator<YieldInstruction>
	{
		[Serializable]
		internal sealed class Scene_01_04_03Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal int level;

			internal pitcher_controller pitcher;

			internal int episode;

			internal int chapter;

			internal string rewardText;

			internal int choice;

			internal int winLevel;

			internal story_ep_01 owner;

			/// <summary>
			/// winLevel is the result level of the match. 0 means a loss; 1 to 4 count as a win,
			/// and the result dialog shows winLevel - 1. Any other value only hides the story and
			/// ends.
			/// </summary>
			public Scene_01_04_03Enumerator(int winLevel, story_ep_01 self_)
			{
				this.winLevel = winLevel;
				owner = self_;
			}

			/// <summary>
			/// CheckChallengeChoice polls once per frame while input is unavailable. It returns
			/// YieldDefault(5), so MoveNext comes back to case 5 and checks again.
			/// </summary>
			private bool CheckChallengeChoice()
			{
				if (!owner.gi.isInputAvail)
				{
					return YieldDefault(5);
				}
				// Choice 1 means challenge again: it sets SCENE_01_04_02_re as the scene to begin
				// with and fades out to OnVSGameOver. Any other choice fades back to Story.
				if (owner.gi.dlgChoiceNum == 1)
				{
					owner.scTel.HideStory();
					owner.scTel.SetBeginScene("SCENE_01_04_02_re");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					// It returns false without YieldDefault(1), so _state stays where it was. This
					// branch leaves the enumerator without first moving it to the finished state.
					return false;
				}
				Camera.main.SendMessage("StartFadeOut", "Story");
				owner.scTel.HideStory();
				YieldDefault(1);
				return false;
			}

			public override bool MoveNext()
			{
				bool stackpointe;
				switch (_state)
				{
				default:
					owner.scTel.ShowStory();
					owner.scTel.GetTrip().HideGoalTip();
					level = winLevel;
					// On a loss, BLACK fades in on the right and taunts, and the player is then
					// asked whether to retry. Wins go through case 6 instead.
					if (level == 0)
					{
						owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInCharRight(story_teller.BLACK));
						stackpointe = Yield(2, new WaitForSeconds(0.3f));
						break;
					}
					if (level != 1 && level != 2 && level != 3 && level != 4)
					{
						owner.scTel.HideStory();
						YieldDefault(1);
						stackpointe = false;
						break;
					}
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInChar(story_teller.BLACK));
					stackpointe = Yield(6, new WaitForSeconds(0.3f));
					break;
				case 2:
					owner.scTel.TalkLeft1((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "これはこれは、相手になりませんね。 まずは自分の実力から見直した方がいいのではありませんか？" : "Well, you're not that good after all. Why don't you learn your place first?") : "이거 뭐 상대가 되지 않는군요. 주제파악부터 하시는게 어떻습니까?");
					stackpointe = Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 3:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					stackpointe = Yield(4, new WaitForSeconds(0.3f));
					break;
				case 4:
					// The choice dialog is opened once here. Case 5 only polls, so the dialog is
					// never shown twice.
					owner.gi.thisObj.SendMessage("ShowDlgChoice", owner.gi.GetText(owner.gi.TXT_ASK_CHALLENGE));
					stackpointe = CheckChallengeChoice();
					break;
				case 5:
					stackpointe = CheckChallengeChoice();
					break;
				case 6:
					owner.scTel.TalkLeft6((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "全力を使ったわけではありませんが、ここまで追いつくとは・・・ さすがですね。 見下したことお詫びいたします。" : "I didn't give you my all, but you still proved your skills. Sorry for underestimating you.") : "전력을 다하진 않았지만 이정도까지 따라붙은 것은 제법이군요. 얕잡아 본건 사과해야겠네요.");
					stackpointe = Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 7:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInCharAngry(story_teller.BLACK));
					stackpointe = Yield(8, new WaitForSeconds(0.3f));
					break;
				case 8:
					owner.scTel.TalkLeft6((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "しかし、デュエルボールはこれからが本番です。 最後にプレゼントを1つ渡します。" : "But, from now on, you'll be really playing duel ball. Please accept my last gift...") : "하지만 듀얼볼은 이제부터가 진짜입니다. 마지막 선물을 드리죠.");
					stackpointe = Yield(9, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 9:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					stackpointe = Yield(10, new WaitForSeconds(0.3f));
					break;
				case 10:
					// The magic ball list is replaced, not appended to. After this cutscene BLACK
					// has exactly one magic ball, "Ghost".
					owner.gi.pitcherInfo.magicBalls = new Pitching[1];
					owner.gi.pitcherInfo.magicBalls[0] = new Pitching();
					owner.gi.DUMMY_SetMagicBall(owner.gi.pitcherInfo.magicBalls[0], "Ghost");
					// The pitching style is set up again after the magic ball is added, so the
					// demonstration pitch uses the new ball. FindWithTag returns null if no object
					// is tagged "Pitcher", and the cast would then fail.
					pitcher = (pitcher_controller)GameObject.FindWithTag("Pitcher").GetComponent(typeof(pitcher_controller));
					pitcher.SetupPitchingStyle(pitcher.ci.leftPitcher, pitcher.ci.pitchStyle);
					Camera.main.SendMessage("StorySceneAlvarezMagicBall");
					// The 6 second wait is for the StorySceneAlvarezMagicBall camera sequence to
					// play before the strike zone is hidden.
					stackpointe = Yield(11, new WaitForSeconds(6));
					break;
				case 11:
					Camera.main.SendMessage("HideStrikeZone");
					Camera.main.SendMessage("StartFadeOut", string.Empty);
					stackpointe = Yield(12, new WaitForSeconds(1));
					break;
				case 12:
					owner.scTel.StartCoroutine_Auto(owner.scTel.Explain((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "な・・・なんだ。 このすごいボールは" : "What was that…? That was incredible.") : "뭐지.. 이 엄청난 볼은."));
					stackpointe = Yield(13, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 13:
					stackpointe = Yield(14, owner.scTel.StartCoroutine_Auto(owner.scTel.FadeInTreasure(story_teller.TREASURE_LOSER)));
					break;
				case 14:
					owner.sfx.Play(play_sound.SFX_FRUSTRATION);
					stackpointe = Yield(15, new WaitForSeconds(0.3f));
					break;
				case 15:
					owner.scTel.StartCoroutine_Auto(owner.scTel.HideExplain());
					stackpointe = Yield(16, new WaitForSeconds(1));
					break;
				case 16:
					owner.scTel.StartCoroutine_Auto(owner.scTel.Explain((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "指1本すら動けなかったぜ" : "I couldn't even move my fingers.") : "손가락 하나 움직일 수 없었다."));
					stackpointe = Yield(17, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
					break;
				case 17:
					owner.scTel.StartCoroutine_Auto(owner.scTel.HideExplain());
					stackpointe = Yield(18, new WaitForSeconds(0.5f));
					break;
				case 18:
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutTreasure());
					stackpointe = Yield(19, new WaitForSeconds(1));
					break;
				case 19:
					owner.scTel.HideStory();
					episode = 0;
					chapter = 4;
					// storyClearFlags[0] only moves forward. It is raised to 4 but never lowered,
					// so a later replay of an earlier chapter does not undo progress.
					if (owner.gi.storyClearFlags[0] < 4)
					{
						owner.gi.storyClearFlags[0] = 4;
					}
					rewardText = string.Empty;
					// Rewards are given only when this result beats the stored archive level for
					// episode 0, chapter 3. For example, a stored 2 and a new win at 3 give
					// rewards and store 3. A replay at 2 or lower gets the already-rewarded text
					// instead.
					if (owner.gi.GetStoryArchive(0, 3) < winLevel)
					{
						rewardText = RuntimeServices.op_Addition(rewardText, owner.RewardChapterClear(3, winLevel));
						rewardText = RuntimeServices.op_Addition(rewardText, owner.RewardEpisodeClear(3, winLevel));
						rewardText = RuntimeServices.op_Addition(rewardText, owner.RewardAllGold(3, winLevel));
						// Offline players are told the rewards come later. The archive is still
						// raised, so the same result will not grant rewards again.
						if (!owner.gi.isOnline)
						{
							rewardText = RuntimeServices.op_Addition(rewardText, owner.gi.GetText(owner.gi.TXT_REWARD_AFTER_ONLINE));
						}
						owner.gi.SetStoryArchive(0, 3, winLevel);
					}
					else
					{
						rewardText = RuntimeServices.op_Addition(rewardText, owner.gi.GetText(owner.gi.TXT_REWARD_ALREADY));
					}
					// Progress is saved before the result dialog appears, so closing the game
					// while the dialog is open keeps the clear.
					owner.gi.SaveStoryInfo();
					// The dialog takes a zero-based result, so winLevel 1 shows as 0. checked
					// throws on overflow, but winLevel is at least 1 on this path.
					stackpointe = Yield(20, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowDlgResult(checked(winLevel - 1), rewardText)));
					break;
				case 20:
					choice = owner.gi.dlgChoiceNum;
					// NEXT and EXIT both save episode 0 and chapter 4 as selected. NEXT goes
					// straight to SCENE_01_05_01; EXIT passes null, which clears the direct scene.
					if (choice == story_dlg_result.NEXT)
					{
						owner.gi.selectedEpisode = 0;
						owner.gi.selectedChapter = 4;
						owner.gi.SaveStoryInfo();
						owner.scTel.SetDirectScene("SCENE_01_05_01");
						Camera.main.SendMessage("StartFadeOut", "Story");
						// These branches return false without calling HideStory or
						// YieldDefault(1). The fade-out takes over the screen from here.
						stackpointe = false;
						break;
					}
					if (choice == story_dlg_result.RETRY)
					{
						owner.scTel.HideStory();
						owner.scTel.SetBeginScene("SCENE_01_04_02_re");
						Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
						stackpointe = false;
						break;
					}
					if (choice == story_dlg_result.EXIT)
					{
						owner.gi.selectedEpisode = 0;
						owner.gi.selectedChapter = 4;
						owner.gi.SaveStoryInfo();
						owner.scTel.SetDirectScene(null);
						Camera.main.SendMessage("StartFadeOut", "Story");
					}
					owner.scTel.HideStory();
					YieldDefault(1);
					stackpointe = false;
					break;
				case 1:
					stackpointe = false;
					break;
				}
				return stackpointe;
			}
		}

		internal int winLevel;

		internal story_ep_01 owner;

		public Scene_01_04_03Generator(int winLevel, story_ep_01 self_)
		{
			this.winLevel = winLevel;
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_04_03Enumerator(winLevel, owner);
		}
	}

	[Serializable]
	internal sealed class Scene_01_03_01Generator : GenericGenerator<YieldInstruction>
	{
		[Serializable]
		internal sealed class Scene_01_03_01Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal int index;

			internal pitcher_controller pitcher;

			internal story_ep_01 owner;

			public Scene_01_03_01Enumerator(story_ep_01 self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				bool startworld;
				switch (_state)
				{
				default:
					// The first run starts from another level. It sets up Anderson against VICTOR
					// with one four-seam pitch, loads "single", and ends. The scene runs again
					// after the load, with isScene03NewLoading set.
					if (Application.loadedLevelName != "single")
					{
						owner.scTel.SetBeginScene("SCENE_01_03_01");
						owner.scTel.SetEndScene("SCENE_01_03_02");
						// Both characters are cloned from originChars, so changes made to them in
						// the story never touch the base data.
						owner.gi.curChar = owner.gi.originChars[story_teller.Anderson].Clone();
						owner.gi.pitcherInfo = owner.gi.originChars[story_teller.VICTOR].Clone();
						owner.gi.pitcherName = owner.gi.pitcherInfo.charName;
						owner.gi.slots = new CharInfo[1];
						owner.gi.slots[0] = owner.gi.curChar.Clone();
						owner.gi.selectedSlot = 0;
						owner.gi.defaultStageName = "stage_z";
						owner.gi.pitcherInfo.pitchings = new Pitching[1];
						owner.gi.pitcherInfo.pitchings[0] = new Pitching();
						owner.gi.pitcherInfo.pitchings[0].lv = 0;
						owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[0], "Four Seam");
						// magicBalls is cleared so that a ball given in a later chapter, such as
						// "Ghost", does not carry back into this match.
						owner.gi.pitcherInfo.magicBalls = null;
						owner.gi.gameMode = game_info.GAMEMODE_SINGLE;
						Application.LoadLevel("single");
						owner.isScene03NewLoading = true;
						startworld = false;
						break;
					}
					// When the "single" level is already loaded, the scene waits for the story_1_3
					// asset bundle before any character is drawn.
					startworld = Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_1_3.ab")));
					break;
				case 2:
					owner.scTel.SetSecondScale(1f);
					owner.scTel.ShowStory();
					owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharLeft(story_teller.Anderson));
					startworld = Yield(3, new WaitForSeconds(0.3f));
					break;
				case 3:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "ハハ！ メジャーリーグMVPのオレにはデュアルボールは朝飯前だぜ" : "Ha ha! Duel ball is a piece of cake for a Major League MVP like myself!") : "하하! 메이저리그 MVP인 내게 듀얼볼 정도는 식은 죽 먹기지!");
					// Each line moves on after a touch or after a timeout of 10 seconds. The last
					// line waits only 5.
					startworld = Yield(4, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10)));
					break;
				case 4:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.VICTOR));
					startworld = Yield(5, new WaitForSeconds(0.3f));
					break;
				case 5:
					owner.scTel.TalkLeft4((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "く・・・このガキっ！どこから説明すりゃいいんだ？" : "Hmm… this kid… Where should I begin?") : "으음.. 이 애송이.. 어디서부터 설명을 해줘야 되지?");
					startworld = Yield(6, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10)));
					break;
				case 6:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.SUNNY));
					startworld = Yield(7, new WaitForSeconds(0.3f));
					break;
				case 7:
					owner.scTel.TalkLeft4((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "まぁまぁ、最初だから仕方ないじゃん" : "Come on, it's his first time playing.") : "처음이라 잘 몰라서 그렇잖아.");
					startworld = Yield(8, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10)));
					break;
				case 8:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.Anderson));
					startworld = Yield(9, new WaitForSeconds(0.3f));
					break;
				case 9:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "後でも一緒だ" : "It's gonna be the same in the future.") : "나중에도 마찬가지라구.");
					startworld = Yield(10, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10)));
					break;
				case 10:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.VICTOR));
					startworld = Yield(11, new WaitForSeconds(0.3f));
					break;
				case 11:
					owner.scTel.TalkLeft4((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "おい、ガキ！ オレの球9個中3本でも打ってみな。 そしたら認めてやる。" : "Hey, kid! I dare you to hit 3 of the 9 pitches I throw. Do that, and I'll admit you got some talent.") : "이봐 애송이! 내 공 9개 중에 3개만이라도 쳐봐라. 그럼 인정해 주지.");
					startworld = Yield(12, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10)));
					break;
				case 12:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.Anderson));
					startworld = Yield(13, new WaitForSeconds(0.3f));
					break;
				case 13:
					owner.scTel.TalkRight2((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "認めなんて必要ないから、その代わりに、もしオレが勝ったらレッドドーナツスペシャルなんてどう？" : "What? That's doesn't… How about you give me some special red donuts if I win?") : "인정은 필요없고 내가 이기면 래드 도너츠 스페셜 어때?");
					startworld = Yield(14, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(10)));
					break;
				case 14:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.VICTOR));
					startworld = Yield(15, new WaitForSeconds(0.3f));
					break;
				case 15:
					owner.scTel.TalkLeft4((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "そんなことなどあり得ないさ。 ドーナツなんか" : "That's not gonna happen. Stupid donuts...") : "그럴일 없을거다. 도너츠 따위..");
					startworld = Yield(16, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch(5)));
					break;
				case 16:
					owner.scTel.ClearTalk();
					owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
					startworld = Yield(17, new WaitForSeconds(0.3f));
					break;
				case 17:
					startworld = Yield(18, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowDlgTip("SCENE_01_03_01")));
					break;
				case 18:
					owner.scTel.GetTrip().ShowGoalTip((!owner.gi.IsLangKr()) ? ((!owner.gi.IsLangEn()) ? "ホームラン3本以上" : "More than 3 homeruns") : "홈런 3개 이상", 9);
					owner.scTel.HideStory();
					owner.scTel.SetCurScene("SCENE_01_03_01");
					owner.scTel.SetEndScene("SCENE_01_03_02");
					// Nine pitches are made, one per slot, to match the goal of 3 homeruns out of
					// 9. Every slot needs its own Pitching before DUMMY_SetPitching is called on
					// it.
					owner.gi.pitcherInfo.pitchings = new Pitching[9];
					for (index = 0; index < owner.gi.pitcherInfo.pitchings.Length; index = checked(index + 1))
					{
						owner.gi.pitcherInfo.pitchings[index] = new Pitching();
						owner.gi.pitcherInfo.pitchings[index].lv = 0;
					}
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[0], "Four Seam");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[1], "Change Up");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[2], "Curve");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[3], "Two Seam");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[4], "Fork");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[5], "Knuckle");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[6], "Sinker");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[7], "Slider");
					owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[8], "Screw");
					pitcher = (pitcher_controller)GameObject.FindWithTag("Pitcher").GetComponent(typeof(pitcher_controller));
					pitcher.SetupPitchingStyle(pitcher.ci.leftPitcher, pitcher.ci.pitchStyle);
					// StartGame runs only after a fresh load. In any other case the match is
					// restarted with GoRematch.
					if (owner.isScene03NewLoading)
					{
						Camera.main.SendMessage("StartGame");
					}
					else
					{
						Camera.main.SendMessage("GoRematch");
					}
					YieldDefault(1);
					startworld = false;
					break;
				case 1:
					startworld = false;
					break;
				}
				return startworld;
			}
		}

		internal story_ep_01 owner;

		public Scene_01_03_01Generator(story_ep_01 self_)
		{
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_03_01Enumerator(owner);
		}
	}

#if GENERATOR_BODY_MISSING // a compiled generator head whose MoveNext stands nowhere: left out of the build (README)
	[Serializable]
	internal sealed partial class Scene_01_03_02Generator : GenericGenerator<YieldInstruction>
	{
		[Serializable]
		internal sealed partial class Scene_01_03_02Enumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			internal int esd;

			internal int ese;

			internal int esf;

			internal string esg;

			internal int winLevel;

			internal story_ep_01 owner;

			/// <summary>
			/// winLevel and the owner are kept in the same pair of fields the
			/// Scene_01_04_03Enumerator keeps.
			/// </summary>
			public Scene_01_03_02Enumerator(int winLevel, story_ep_01 self_)
			{
				this.winLevel = winLevel;
				owner = self_;
			}
		}

		internal int winLevel;

		internal story_ep_01 owner;

		public Scene_01_03_02Generator(int winLevel, story_ep_01 self_)
		{
			this.winLevel = winLevel;
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new Scene_01_03_02Enumerator(winLevel, owner);
		}
	}
#endif
}
