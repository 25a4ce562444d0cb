using UnityEngine;
using System.Collections;

public partial class story_ep_02 : MonoBehaviour {
	[System.Serializable]
	internal sealed class Scene_02_06_04Generator : Boo.Lang.GenericGenerator<Coroutine> {
		internal int winLevel;
		internal story_ep_02 self;
		public Scene_02_06_04Generator(int winLevel, story_ep_02 self_) {
			this.winLevel = winLevel;
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() {
			return new story_ep_02.Scene_02_06_04Generator.Scene_02_06_04Enumerator(winLevel, self);
		}
		
		[System.Serializable]
		internal sealed class Scene_02_06_04Enumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator {
			internal int result;
			
			internal string rewardText;
			
			internal int choice;
			
			internal int winLevel;
			
			internal story_ep_02 self;
			
			public Scene_02_06_04Enumerator(int winLevel, story_ep_02 self_) {
				this.winLevel = winLevel;
				self = self_;
			}
			
			public override bool MoveNext() {
				switch (_state) {
					case 1:
						return false;
					case 2:
						self.gi.thisObj.SendMessage("ShowDlgChoice", self.gi.GetText(self.gi.TXT_ASK_CHALLENGE));
						return WaitForChoice();
					case 3:
						return WaitForChoice();
					case 4:
						// Choice 1 restarts the same match. The sunny setup runs and the three
						// scene markers are set before the fade, so OnVSGameOver returns to
						// SCENE_02_06_02. Any other choice leaves to the Story scene.
						if (self.gi.dlgChoiceNum == 1) {
							self.SCENE_02_06_SETUP_SUNNY();
							self.scTel.HideStory();
							self.scTel.SetBeginScene("SCENE_02_06_TRIP");
							self.scTel.SetCurScene("SCENE_02_06_02");
							self.scTel.SetEndScene("SCENE_02_06_03");
							Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
							return false;
						}
						Camera.main.SendMessage("StartFadeOut", "Story");
						return Finish();
					case 5:
						return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
					case 6:
						return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "オメガ・・・さすが伝説と呼ばれる男。昔のままだ。" : "Omega… He certainly is a legend. His skills haven't dulled at all." : "오메가... 과연 전설다운 실력이다. 기량이 전혀 녹슬지 않았군.", 0f)));
					case 7:
						return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
					case 8:
						self.scTel.HideStory();
						// The clear flag only rises to 6 and is never lowered, so replaying an
						// earlier result keeps later progress.
						if (self.gi.storyClearFlags[1] < 6) self.gi.storyClearFlags[1] = 6;
						rewardText = string.Empty;
						// Rewards are paid only when this result beats the stored one. For
						// example, stored 2 and winLevel 3 pays chapter, episode and gold rewards,
						// then stores 3. Stored 3 or 4 and winLevel 3 only shows the
						// already-rewarded text.
						if (self.gi.GetStoryArchive(1, 5) < winLevel) {
							rewardText += self.RewardChapterClear(5, winLevel);
							rewardText += self.RewardEpisodeClear(5, winLevel);
							rewardText += self.RewardAllGold(5, winLevel);
							// Offline players get an extra notice appended after the reward lines.
							// The reward calls still run and the archive is still updated.
							if (!self.gi.isOnline) rewardText += self.gi.GetText(self.gi.TXT_REWARD_AFTER_ONLINE);
							self.gi.SetStoryArchive(1, 5, winLevel);
						}
						else rewardText += self.gi.GetText(self.gi.TXT_REWARD_ALREADY);
						// The save happens on both paths, so the raised clear flag is kept even
						// when no reward is paid.
						self.gi.SaveStoryInfo();
						self.scTel.HideStory();
						// The result dialog takes a zero-based level, so winLevel 1 to 4 becomes 0
						// to 3. The player's choice is read from dlgChoiceNum in state 9.
						return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgResult(winLevel - 1, rewardText)));
					case 9:
						choice = self.gi.dlgChoiceNum;
						if (choice == story_dlg_result.NEXT) {
							self.gi.selectedEpisode = 1;
							self.gi.selectedChapter = 6;
							// NEXT jumps straight to the next chapter's first scene through the
							// Story scene.
							self.scTel.SetDirectScene("SCENE_02_07_01");
							Camera.main.SendMessage("StartFadeOut", "Story");
							return false;
						}
						// RETRY repeats exactly the setup of the state-4 retry path. Keep both
						// blocks in step.
						if (choice == story_dlg_result.RETRY) {
							self.SCENE_02_06_SETUP_SUNNY();
							self.scTel.HideStory();
							self.scTel.SetBeginScene("SCENE_02_06_TRIP");
							self.scTel.SetCurScene("SCENE_02_06_02");
							self.scTel.SetEndScene("SCENE_02_06_03");
							Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
							return false;
						}
						if (choice == story_dlg_result.EXIT) {
							self.gi.selectedEpisode = 1;
							self.gi.selectedChapter = 6;
							// EXIT clears the direct scene so the Story scene opens without
							// jumping into a chapter. A choice that is none of NEXT, RETRY or EXIT
							// only hides the story and ends.
							self.scTel.SetDirectScene(null);
							Camera.main.SendMessage("StartFadeOut", "Story");
						}
						return Finish();
				}
				// The state-0 entry point. It shows the story layer over the field, hides the
				// strike zone and goal tip, then branches on winLevel. 0 is a loss, 1 to 4 are
				// wins, and any other value finishes at once with no dialogue, rewards or save.
				self.scTel.ShowStory();
				Camera.main.SendMessage("HideStrikeZone");
				self.scTel.GetTrip().HideGoalTip();
				result = winLevel;
				if (result == 0) {
					// On a loss, Omega's line plays first. Then state 2 asks whether to challenge
					// again. Every localized line picks Korean if IsLangKr, English if IsLangEn,
					// and Japanese for anything else.
					return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_ANGRY, 3, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "うううっ！コントロールがめちゃくちゃに・・・コントロールが・・・10年の歳月は止めれないと言うのか。" : "Ugh! I can't believe my control was so poor. I guess my skills have gone stale after all these years." : "으윽! 이렇게 엉망으로 컨트롤을 하다니. 10년의 세월은 막을 수 없는 것인가.", 0f)));
				}
				if (result != 1 && result != 2 && result != 3 && result != 4) {
					return Finish();
				}
				return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "Dr.アルファも終わったな。やっとこのチームで・・・" : "Dr. Alpha is done. This team is terrible…" : "닥터알파도 다 됐군. 겨우 이런 팀으로...", 0f)));
			}
			
			/// <summary>
			/// This polls once per frame. While isInputAvail is false it re-enters state 3 with an
			/// empty yield. Once input opens, it fades the character out and moves to state 4,
			/// where dlgChoiceNum is read.
			/// </summary>
			private bool WaitForChoice() {
				if (!self.gi.isInputAvail) {
					return YieldDefault(3);
				}
				return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
			}
			
			/// <summary>
			/// This hides the story layer and parks the machine in state 1, so every later MoveNext
			/// returns false at once.
			/// </summary>
			private bool Finish() {
				self.scTel.HideStory();
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class Scene_02_07_01Generator : Boo.Lang.GenericGenerator<Coroutine> {
		internal story_ep_02 self;
		
		public Scene_02_07_01Generator(story_ep_02 self_) {
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() {
			return new story_ep_02.Scene_02_07_01Generator.Scene_02_07_01Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Scene_02_07_01Enumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator {
			internal int index;
			
			internal story_ep_02 self;
			
			public Scene_02_07_01Enumerator(story_ep_02 self_) {
				self = self_;
			}
			
			public override bool MoveNext() {
				switch (_state) {
					case 1:
						return false;
					case 2:
						// Sets the second scale and shows the story layer before the locker-room
						// background, so the backdrop appears on the scaled layer.
						self.scTel.SetSecondScale(1.25F);
						self.scTel.ShowStory();
						return Yield(3, self.scTel.StartCoroutine_Auto(self.scTel.ShowBG(story_teller.LOCKER_ROOM)));
					case 3:
						return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 1, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "このバカども！オレがいないと結局こうなるんだ！" : "You fools! You don't stand a chance without me, do you?" : "이런 바보들! 이 몸이 없으니 결국 이런 꼴이구만.", 0f)));
					case 4:
						return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.VICTOR, story_teller.EMOT_ANGRY, 3, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "うるさい！今日はお前と向き合う気分じゃない。" : "Be quiet. I'm not in the mood for idle talk." : "시끄럽다. 오늘은 맞장구 쳐줄 기분이 아니다.", 0f)));
					case 5:
						return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 1, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "オメガと言ったな？このオレが復讐してやる！" : "Did you say Omega? Let me get your revenge on him." : "오메가라고 했나? 이 몸이 복수 해주지.", 0f)));
					case 6:
						return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
					case 7:
						return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "あ、あのバカな奴が！" : "You idiot!" : "저 멍청이가!", 0f)));
					case 8:
						return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
					case 9:
						return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.HideBG()));
					case 10:
						return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.Explain(!self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "エクスルはオメガの行方を探し回った。オメガの行方が分かったエクスルはスカルスタジアムに行く。" : "after asking around to find Omega, Anderson goes to Skull Stadium." : "엑슬은 오메가의 행적을 수소문하여 스컬 스타디움으로 찾아간다.")));
					case 11:
						return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
					case 12:
						return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
					case 13:
						SetupMatch();
						return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_2_7b.ab")));
					case 14:
						Application.LoadLevel("single");
						YieldDefault(1);
						return false;
				}
				// Loads the story_2_7a bundle before any cutscene step. The match bundle
				// story_2_7b is loaded only after SetupMatch, and the single scene only after both
				// loads have finished.
				return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_2_7a.ab")));
			}
			
			/// <summary>
			/// This sets global game state for the next match. The player becomes Anderson in slot
			/// 0, and the computer opponent is Omega with a single slot. The scene markers make the
			/// match end return to SCENE_02_07_02 via SCENE_02_07_01.
			/// </summary>
			private void SetupMatch() {
				self.scTel.HideStory();
				self.gi.curUser.name = "Anderson";
				self.gi.curUser.callTitle = "Rookie";
				self.gi.curChar = self.gi.originChars[story_teller.Anderson].Clone();
				self.gi.curChar.lv = 20;
				self.gi.curChar.SetPower(25);
				self.gi.curChar.SetContact(20);
				self.gi.curChar.SetHP(20);
				self.gi.curChar.pitchings = new Pitching[1];
				// index is a field of the enumerator, not a local, and both loops in this method
				// reuse it.
				for (index = 0; index < self.gi.curChar.pitchings.Length; index++) {
					self.gi.curChar.pitchings[index] = new Pitching();
					self.gi.curChar.pitchings[index].lv = 0;
				}
				// Element 0 must exist before it is named, so the loop above fills the array
				// first.
				self.gi.DUMMY_SetPitching(self.gi.curChar.pitchings[0], "Four Seam");
				self.gi.curChar.magicBalls = new Pitching[1];
				self.gi.curChar.magicBalls[0] = new Pitching();
				self.gi.DUMMY_SetMagicBall(self.gi.curChar.magicBalls[0], "VV Fast");
				self.gi.curChar.skPredictEff = 3;
				self.gi.curChar.skPowerEff = 3;
				self.gi.curChar.skContactEff = 3;
				// The player's slot list is replaced with one copy of curChar, and slot 0 is
				// selected.
				self.gi.slots = new CharInfo[1];
				self.gi.slots[0] = self.gi.curChar.Clone();
				self.gi.selectedSlot = 0;
				self.gi.oppUser = null;
				self.gi.oppUser = new UserInfo();
				self.gi.oppUser.email = "Omega";
				self.gi.oppUser.passwd = "111111";
				self.gi.oppUser.name = "Omega";
				self.gi.oppUser.idType = 1;
				self.gi.oppUser.nation = self.gi.curUser.nation;
				self.gi.oppUser.callTitle = "Homerun GOD";
				self.gi.oppUser.SetGold(99999);
				self.gi.oppUser.dp = 9999;
				self.gi.oppUser.worldRank = 1;
				self.gi.oppUser.localRank = 1;
				self.gi.oppUser.rivalRank = 1;
				// Each old opponent slot is released before the array is dropped. A null array is
				// skipped, but a null element inside it would throw.
				if (self.gi.oppSlots != null) {
					for (index = 0; index < self.gi.oppSlots.Length; index++) {
						self.gi.oppSlots[index].Release();
						self.gi.oppSlots[index] = null;
					}
					self.gi.oppSlots = null;
				}
				self.gi.oppSlots = new CharInfo[1];
				self.gi.oppSlots[0] = self.gi.originChars[story_teller.OMEGA].Clone();
				self.gi.oppSlots[0].lv = 45;
				self.gi.oppSlots[0].SetPower(140);
				self.gi.oppSlots[0].SetContact(55);
				self.gi.oppSlots[0].SetHP(120);
				// The array holds nine entries, and the named calls below fill indexes 0 to 8.
				// Changing the length means changing those calls too.
				self.gi.oppSlots[0].pitchings = new Pitching[9];
				for (index = 0; index < self.gi.oppSlots[0].pitchings.Length; index++) {
					self.gi.oppSlots[0].pitchings[index] = new Pitching();
					self.gi.oppSlots[0].pitchings[index].lv = 0;
				}
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[0], "Four Seam");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[1], "Change Up");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[2], "Curve");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[3], "Two Seam");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[4], "Fork");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[5], "Knuckle");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[6], "Sinker");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[7], "Slider");
				self.gi.DUMMY_SetPitching(self.gi.oppSlots[0].pitchings[8], "Screw");
				self.gi.oppSlots[0].magicBalls = new Pitching[2];
				self.gi.oppSlots[0].magicBalls[0] = new Pitching();
				self.gi.oppSlots[0].magicBalls[1] = new Pitching();
				self.gi.DUMMY_SetMagicBall(self.gi.oppSlots[0].magicBalls[0], "Hurricane");
				self.gi.DUMMY_SetMagicBall(self.gi.oppSlots[0].magicBalls[1], "Ghost");
				// The previous pitcher is released before it is replaced.
				if (self.gi.pitcherInfo != null) {
					self.gi.pitcherInfo.Release();
					self.gi.pitcherInfo = null;
				}
				// oppSelSlot must be set before the lookup below, since pitcherInfo is taken from
				// that slot.
				self.gi.oppSelSlot = 0;
				self.gi.pitcherInfo = self.gi.oppSlots[0].Clone();
				self.gi.pitcherInfo = self.gi.oppSlots[self.gi.oppSelSlot].Clone();
				self.gi.pitcherName = self.gi.pitcherInfo.charName;
				self.gi.defaultStageName = "stage_b";
				self.gi.gameMode = game_info.GAMEMODE_VS_COM;
				// The match runs in versus-computer mode with pipAI on, on stage_b.
				self.gi.pipAI = true;
				self.scTel.SetCurScene("SCENE_02_07_01");
				self.scTel.SetBeginScene("SCENE_02_07_02");
			}
		}
	}
	
	[System.Serializable]
	internal sealed class Scene_02_07_02Generator : Boo.Lang.GenericGenerator<YieldInstruction> {
		internal story_ep_02 self;
		
		public Scene_02_07_02Generator(story_ep_02 self_) {
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator() {
			return new story_ep_02.Scene_02_07_02Generator.Scene_02_07_02Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Scene_02_07_02Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator {
			internal int pitcherY;
			
			internal Vector3 pitcherPos;
			
			internal int batterY;
			
			internal Vector3 batterPos;
			
			internal story_ep_02 self;
			
			public Scene_02_07_02Enumerator(story_ep_02 self_) {
				self = self_;
			}
			
			public override bool MoveNext() {
				switch (_state) {
					case 1:
						return false;
					case 2:
						return Yield(3, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
					case 3:
						return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.HideExplain()));
					case 4:
						return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "ハハハ。ここにいたのか！" : "Ha ha, I found you!" : "하하. 여기 있었군!", 0f)));
					case 5:
						return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "Dr.アルファが言ってた例の奴みたいだな" : "So, you must be the kid Dr. Alpha told me about." : "닥터알파가 말한 그 녀석인가 보군.", 0f)));
					case 6:
						return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.OverlapCharAngryRight(story_teller.WINDY)));
					case 7:
						// A 0.8 second pause lets Windy's angry overlap play before Anderson
						// speaks.
						return Yield(8, new WaitForSeconds(0.8F));
					case 8:
						return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "あっ！あなたはあのドーナツ？！" : "Wait. You're that donut girl!" : "엇! 너는 그 도너츠?", 0f)));
					case 9:
						return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "紹介が遅れました。カオスチームのウィンディーです。" : "Let me introduce myself. I'm Windy from Team Chaos." : "소개가 늦었군요. 카오스팀의 윈디입니다.", 0f)));
					case 10:
						return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "なに！？君見たいにドーナツが好きでかわいい子がカオスチームなんて！そんな事が！" : "What? I can't believe a cute, donut-loving girl like you belongs to Team Chaos. No way." : "뭐!? 너처럼 도너츠를 좋아하는 귀여운 아이가 카오스팀이라니. 이럴수가.", 0f)));
					case 11:
						// This talk line is shown without its own coroutine. It stays until the
						// touch wait ends, then state 12 clears it.
						self.scTel.TalkRight2(!self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "まぁ、とにかく、おい、じいさん！モルトチームのNo.1はオレだぜ。こうなった以上オレと戦える栄光を与えよう。" : "Well, anyway… Hey! I'm Team Malt's Number 1 player. I'll give you the honor of competing against me." : "뭐 아무튼.. 이봐 할아범! 몰트팀의 No.1은 나라구. 기왕 이렇게 된거 나와 싸울 영광을 주지.");
						return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
					case 12:
						self.scTel.ClearTalk();
						return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "君と遊んでやる暇はない" : "I don't have time to play with you." : "너와 놀아줄 시간이 없구나.", 0f)));
					case 13:
						return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "じいさん、怖いのか？心配しなくてもいい！9球中3球打てばじいさんの勝ちにしてやるから。" : "Oh, scared, are ya? Don't worry. If you hit 3 of my 9 pitches, I'll let you win." : "할아범. 겁먹었군.. 걱정마. 9개 중에 3개만 치면 이긴걸로 해줄게.", 0f)));
					case 14:
						return Yield(15, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, !self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "ハハハ、おもしろい奴じゃ。考えが変わった。" : "Ha ha. You're a funny kid. I've changed my mind." : "껄껄껄. 재밌는 아이로구나. 생각이 바뀌었다.", 0f)));
					case 15:
						// Same pattern as state 11. The line is cleared in state 16 after the
						// touch.
						self.scTel.TalkLeft2(!self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "ワシはHPの1/3だけを使う。正式に戦おう" : "I'll use only 1/3 of my HP. Let's do this." : "내 HP의 1/3만 쓸테니 정식으로 대결해 보자꾸나.");
						return Yield(16, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
					case 16:
						self.scTel.ClearTalk();
						return Yield(17, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, "...", 0f)));
					case 17:
						return Yield(18, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
					case 18:
						self.scTel.HideStory();
						// The next step is called by method name through SendMessage. Renaming
						// SCENE_02_07_03 breaks the chain with no compile error.
						self.SendMessage("SCENE_02_07_03");
						YieldDefault(1);
						return false;
				}
				// Both characters are moved to y = -50000 so the field stays out of sight during
				// the dialogue. Their x and z are kept. The next coroutine puts y back to 0 when
				// the game starts.
				pitcherY = -50000;
				pitcherPos = self.gi.pitcherInfo.obj.transform.position;
				pitcherPos.y = pitcherY;
				self.gi.pitcherInfo.obj.transform.position = pitcherPos;
				batterY = -50000;
				batterPos = self.gi.curChar.obj.transform.position;
				batterPos.y = batterY;
				self.gi.curChar.obj.transform.position = batterPos;
				self.scTel.ShowStory();
				return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.Explain(!self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "スカルスタジアムにはオメガとウィンディーが一緒にいた。" : "At the Stadium, he sees Omega and Windy." : "스컬 스타디움엔 오메가와 윈디가 함께 있었다.")));
			}
		}
	}
	
	[System.Serializable]
	internal sealed class Scene_02_07_03Generator : Boo.Lang.GenericGenerator<Coroutine> {
		internal story_ep_02 self;
		
		public Scene_02_07_03Generator(story_ep_02 self_) {
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() {
			return new story_ep_02.Scene_02_07_03Generator.Scene_02_07_03Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Scene_02_07_03Enumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator {
			internal int pitcherY;
			
			internal Vector3 pitcherPos;
			
			internal int batterY;
			
			internal Vector3 batterPos;
			
			internal story_ep_02 self;
			
			public Scene_02_07_03Enumerator(story_ep_02 self_) {
				self = self_;
			}
			
			public override bool MoveNext() {
				switch (_state) {
					case 1:
						return false;
					case 2:
						self.scTel.GetTrip().ShowGoalTip(!self.gi.IsLangKr() ? !self.gi.IsLangEn() ? "HP1/3のオメガを倒せ！" : "Defeat Omega with 1/3 HP!" : "HP 1/3 오메가를 쓰러트려라!", 0);
						// StartGame is sent before the characters return to y = 0, so the restore
						// happens in the same frame as the start. Only y is restored. The x and z
						// values set during the dialogue are kept.
						Camera.main.SendMessage("StartGame");
						pitcherY = 0;
						pitcherPos = self.gi.pitcherInfo.obj.transform.position;
						pitcherPos.y = pitcherY;
						self.gi.pitcherInfo.obj.transform.position = pitcherPos;
						batterY = 0;
						batterPos = self.gi.curChar.obj.transform.position;
						batterPos.y = batterY;
						self.gi.curChar.obj.transform.position = batterPos;
						// The begin scene is cleared and the current and end scenes are set, so
						// the end of this match goes to SCENE_02_07_04.
						self.scTel.SetBeginScene(null);
						self.scTel.SetCurScene("SCENE_02_07_03");
						self.scTel.SetEndScene("SCENE_02_07_04");
						YieldDefault(1);
						return false;
				}
				// The tip dialog for this scene is shown first. Only after it closes does the
				// match start.
				return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgTip("SCENE_02_07_03")));
			}
		}
	}

#if GENERATOR_BODY_MISSING // a compiled generator head whose MoveNext stands nowhere: left out of the build (README)
	[System.Serializable]
	internal sealed partial class Scene_02_07_04Generator : Boo.Lang.GenericGenerator<YieldInstruction> {
		internal int winLevel;
		internal story_ep_02 self;

		public Scene_02_07_04Generator(int winLevel, story_ep_02 self_) {
			this.winLevel = winLevel;
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator() {
			return new story_ep_02.Scene_02_07_04Generator.Scene_02_07_04Enumerator(winLevel, self);
		}

		[System.Serializable]
		internal sealed partial class Scene_02_07_04Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator {
			internal int num;

			internal int epIndex;

			internal int chIndex;

			internal string text;

			internal int choice;

			internal int winLevel;

			internal story_ep_02 self;

			public Scene_02_07_04Enumerator(int winLevel, story_ep_02 self_) {
				// winLevel is kept, and the owning component in self.
				this.winLevel = winLevel;
				self = self_;
			}
		}
	}
#endif
}
