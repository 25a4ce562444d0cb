public partial class story_ep_02 : UnityEngine.MonoBehaviour
{
   internal sealed partial class Scene_02_04_01Generator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
   {
      internal story_ep_02 self;

      public Scene_02_04_01Generator(story_ep_02 self_)
      {
         self = self_;
      }

      public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
      {
         return new story_ep_02.Scene_02_04_01Generator.Scene_02_04_01Enumerator(self);
      }

      internal sealed partial class Scene_02_04_01Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
      {
         internal int i;

         internal story_ep_02 self;

         public Scene_02_04_01Enumerator(story_ep_02 self_)
         {
            self = self_;
         }

         public override bool MoveNext()
         {
            // Boo generator state machine: each Yield(n, x) hands back a started coroutine and
            // resumes at case n once it has run. State 1 is terminal, and the default branch is
            // the first entry.
            switch (_state)
            {
               case 1:
                  return false;
               case 2:
                  self.scTel.SetSecondScale(1f);
                  self.scTel.ShowStory();
                  self.sfx.Play(play_sound.SFX_KNOCK);
                  // The background has to be up before the first character slides in. Each
                  // dialogue line below waits for the previous one through the state chain.
                  return Yield(3, self.scTel.StartCoroutine_Auto(self.scTel.ShowBG(story_teller.BLACK_OFFICE)));
               case 3:
                  // Each line chooses Korean, then English, with Japanese as the fallback when
                  // neither language check is true.
                  return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "안녕하십니까? Mr.블랙. '3i' 구단의 리더이시죠?" : (self.gi.IsLangEn() ? "Hello, Mr Alvarez. Are you the leader of '3i'?" : "はじめまして。Mr.ブラック。「3i」球団のリーダーですよね？"), 0f)));
               case 4:
                  return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "처음뵙겠습니다. 윈디양. 오메가가 직접 올 줄 알았는데 의외군요." : (self.gi.IsLangEn() ? "Nice to meet you, Ms. Windy. But, I thought Omega was coming today." : "はじめまして。ウィンディーさん。オメガが直接来ると思っていましたので、意外でした。"), 0f)));
               case 5:
                  return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "아버지께선 만나야될 사람이 있다고 하셨습니다." : (self.gi.IsLangEn() ? "My father told me he had an appointment." : "父は会うべき人がいると言っていました。"), 0f)));
               case 6:
                  return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "몰트팀으로 가셨겠군요. 조금은 무시당한 기분이네요." : (self.gi.IsLangEn() ? "So, he went to Team Malt. I feel like your father is ignoring me." : "モルトチームに行かれたようですね。少し無視されてる気分です。"), 0f)));
               case 7:
                  return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "저로도 충분할 거 같습니다만." : (self.gi.IsLangEn() ? "That's why I'm here to see you." : "私でも十分だとは思いますが・・・"), 0f)));
               case 8:
                  return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "제가 누구인지 잘 모르시는 것 같군요?" : (self.gi.IsLangEn() ? "I guess you don't know who I am." : "僕が誰か知っていますか？"), 0f)));
               case 9:
                  return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "훗.. 잘 알고 있습니다. 영광으로 생각하고 있습니다." : (self.gi.IsLangEn() ? "Actually, I know you well. It's an honor to meet you." : "もちろん、よく存じております。お会いできて栄光です。"), 0f)));
               case 10:
                  return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "풋내기.. 아니 죄송합니다. 신인에게 No.1의 아량을 베풀어 저는 HP의 절반만 사용하도록 하겠습니다." : (self.gi.IsLangEn() ? "But you just a... I'm sorry. Well, I'll show you some generosity and use only half of my HP." : "新米・・・い、いや、すみませんでした。新人さんにNo.1の寛大な心で僕はHPの半分だけ使うことにします。"), 0f)));
               case 11:
                  return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, self.gi.IsLangKr() ? "승패에는 영향이 없겠지만 빨리 끝내는 것도 좋겠군요." : (self.gi.IsLangEn() ? "It probably won't make any difference, but I guess we should get it over with." : "勝敗には影響がなさそうですが、早く終わらせるのもいいですね。"), 0f)));
               case 12:
                  return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.HideBG()));
               case 13:
                  return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
               case 14:
                  // The story layer is hidden only after the background and characters have faded
                  // out (states 12 and 13). This keeps the transition into the match from cutting
                  // visibly.
                  self.scTel.HideStory();
                  self.gi.curUser.name = "Windy";
                  self.gi.curUser.callTitle = "Rookie";
                  // The player plays this chapter as a clone of the stock character, so the stat
                  // overrides below never touch the entry in originChars.
                  self.gi.curChar = self.gi.originChars[story_teller.WINDY].Clone();
                  self.gi.curChar.SetHP((byte)40);
                  self.gi.curChar.SetPower((byte)30);
                  self.gi.curChar.SetContact((byte)40);
                  self.gi.slots = new CharInfo[1];
                  // Slot 0 gets a second clone. Changes made to curChar after this point do not
                  // reach the slot, and the slot's changes do not reach curChar.
                  self.gi.slots[0] = self.gi.curChar.Clone();
                  self.gi.selectedSlot = 0;
                  // The null assignment has no effect on its own, since a new UserInfo replaces it
                  // on the next line.
                  self.gi.oppUser = null;
                  self.gi.oppUser = new UserInfo();
                  self.gi.oppUser.email = "Alvarez";
                  self.gi.oppUser.passwd = "111111";
                  self.gi.oppUser.name = "Alvarez";
                  self.gi.oppUser.idType = 1;
                  self.gi.oppUser.nation = self.gi.curUser.nation;
                  self.gi.oppUser.callTitle = "Homerun GOD";
                  self.gi.oppUser.SetGold(99999);
                  self.gi.oppUser.dp = 9999;
                  self.gi.oppUser.worldRank = 8;
                  self.gi.oppUser.localRank = 1;
                  self.gi.oppUser.rivalRank = 1;
                  // Existing opponent slots are released one by one before the array is replaced.
                  // Every element is assumed non-null here, so a null entry would throw.
                  if (self.gi.oppSlots != null)
                  {
                     for (i = 0; i < self.gi.oppSlots.Length; i++)
                     {
                        self.gi.oppSlots[i].Release();
                        self.gi.oppSlots[i] = null;
                     }
                     self.gi.oppSlots = null;
                  }
                  // The rival gets exactly one slot, and oppSelSlot below selects index 0.
                  self.gi.oppSlots = new CharInfo[1];
                  self.gi.oppSlots[0] = self.gi.originChars[story_teller.BLACK].Clone();
                  self.gi.oppSlots[0].lv = 40;
                  self.gi.oppSlots[0].SetPower((byte)40);
                  self.gi.oppSlots[0].SetContact((byte)40);
                  self.gi.oppSlots[0].SetHP((byte)55);
                  // Nine pitch entries are created at level 0 first, so every index exists before
                  // each one is filled by name.
                  self.gi.oppSlots[0].pitchings = new Pitching[9];
                  for (i = 0; i < self.gi.oppSlots[0].pitchings.Length; i++)
                  {
                     self.gi.oppSlots[0].pitchings[i] = new Pitching();
                     self.gi.oppSlots[0].pitchings[i].lv = 0;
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
                  // The rival carries a single magic ball in addition to the nine regular pitches.
                  self.gi.oppSlots[0].magicBalls = new Pitching[1];
                  self.gi.oppSlots[0].magicBalls[0] = new Pitching();
                  self.gi.DUMMY_SetMagicBall(self.gi.oppSlots[0].magicBalls[0], "Ghost");
                  // Any earlier pitcherInfo is released before it is replaced with a clone of the
                  // rival's slot. The clone means match-time changes to the pitcher do not alter
                  // oppSlots[0].
                  if (self.gi.pitcherInfo != null)
                  {
                     self.gi.pitcherInfo.Release();
                     self.gi.pitcherInfo = null;
                  }
                  // oppSelSlot has to match the slot that was cloned into pitcherInfo.
                  self.gi.oppSelSlot = 0;
                  self.gi.pitcherInfo = self.gi.oppSlots[0].Clone();
                  self.gi.pitcherName = self.gi.pitcherInfo.charName;
                  self.gi.defaultStageName = "stage_a";
                  self.gi.gameMode = game_info.GAMEMODE_VS_COM;
                  self.gi.pipAI = true;
                  // The current scene records this chapter. The begin scene tells the loaded level
                  // which scene generator to run once it starts.
                  self.scTel.SetCurScene("SCENE_02_04_01");
                  self.scTel.SetBeginScene("SCENE_02_04_02");
                  // LoadLevel replaces the running scene, so the generator finishes right after
                  // this call.
                  UnityEngine.Application.LoadLevel("single");
                  YieldDefault(1);
                  return false;
               default:
                  // The first step loads the chapter's resource bundle before any scene element is
                  // shown. Every later state depends on it having finished.
                  return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_2_4.ab")));
            }
         }
      }
   }

   [System.Serializable]
   internal sealed class Scene_02_04_02Generator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
   {
      internal story_ep_02 self;

      public Scene_02_04_02Generator(story_ep_02 self_)
      {
         self = self_;
      }

      public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
      {
         return new story_ep_02.Scene_02_04_02Generator.Scene_02_04_02Enumerator(self);
      }

      [System.Serializable]
      internal sealed class Scene_02_04_02Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
      {
         internal story_ep_02 self;

         public Scene_02_04_02Enumerator(story_ep_02 self_)
         {
            self = self_;
         }

         public override bool MoveNext()
         {
            switch (_state)
            {
               case 1:
                  return false;
               case 2:
                  // The end scene is set here so the match result is sent back to this chapter's
                  // result handler.
                  self.scTel.SetCurScene("SCENE_02_04_02");
                  self.scTel.SetEndScene("SCENE_02_04_03");
                  self.scTel.GetTrip().ShowGoalTip(self.gi.IsLangKr() ? "HP 50%인 블랙을 쓰러트려라!" : (self.gi.IsLangEn() ? "Defeat Alvarez with 50% HP" : "HP50％のブラックを打ち負かそう！"), 0);
                  // The match starts only after the tip dialog coroutine has completed in the
                  // default branch.
                  UnityEngine.Camera.main.SendMessage("StartGame");
                  YieldDefault(1);
                  return false;
               default:
                  return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgTip("SCENE_02_04_02")));
            }
         }
      }
   }

   [System.Serializable]
   internal sealed class OnVSGameResultGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
   {
      internal int winLevel;

      internal story_ep_02 self;

      public OnVSGameResultGenerator(int winLevel, story_ep_02 self_)
      {
         this.winLevel = winLevel;
         self = self_;
      }

      public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
      {
         return new story_ep_02.OnVSGameResultGenerator.OnVSGameResultEnumerator(winLevel, self);
      }

      [System.Serializable]
      internal sealed class OnVSGameResultEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
      {
         internal int level;

         internal int episode;

         internal int clearedChapter;

         internal string resultText;

         internal int nResult;

         internal int winLevel;

         internal story_ep_02 self;

         public OnVSGameResultEnumerator(int winLevel, story_ep_02 self_)
         {
            this.winLevel = winLevel;
            self = self_;
         }

         public override bool MoveNext()
         {
            switch (_state)
            {
               case 1:
                  return false;
               case 2:
                  // On a loss the player is asked whether to challenge again. The choice dialog
                  // clears isInputAvail while it is open, and state 3 polls each frame until input
                  // is available again.
                  self.gi.thisObj.SendMessage("ShowDlgChoice", (object)self.gi.GetText(self.gi.TXT_ASK_CHALLENGE));
                  if (!self.gi.isInputAvail)
                  {
                     return YieldDefault(3);
                  }
                  return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
               case 3:
                  if (!self.gi.isInputAvail)
                  {
                     return YieldDefault(3);
                  }
                  return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
               case 4:
                  self.scTel.HideStory();
                  // Choice 1 clears the begin scene and sends the fade to OnVSGameOver. Any other
                  // choice fades back to Story.
                  if (self.gi.dlgChoiceNum == 1)
                  {
                     self.scTel.SetBeginScene(null);
                     UnityEngine.Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                  }
                  else
                  {
                     UnityEngine.Camera.main.SendMessage("StartFadeOut", "Story");
                  }
                  YieldDefault(1);
                  return false;
               case 5:
                  return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
               case 6:
                  return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.WINDY, story_teller.EMOT_ANGRY, 6, self.gi.IsLangKr() ? "핸디캡 덕분에 이겼을뿐, 역시 무서운 실력자다." : (self.gi.IsLangEn() ? "I got lucky this time. He really is a great player." : "ハンデのおかげで勝っただけ。やはり恐ろしい実力者です。"), 0f)));
               case 7:
                  self.scTel.TalkLeft6(self.gi.IsLangKr() ? "이 자를 넘지 못 한다면 아버지를 넘는 것도 무리겠지..." : (self.gi.IsLangEn() ? "If I can't beat this guy, I'll never be able to surpass my father." : "この人を越えない限り、父を越えることは無理なようですね。"));
                  return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
               case 8:
                  self.scTel.ClearTalk();
                  return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
               case 9:
                  // From here on, only a win (winLevel 1 to 4) reaches this state.
                  UnityEngine.Camera.main.SendMessage("HideStrikeZone");
                  self.scTel.HideStory();
                  episode = 1;
                  clearedChapter = 4;
                  // The clear flag only ever rises, so replaying an earlier chapter cannot lower
                  // the recorded progress.
                  if (self.gi.storyClearFlags[1] < 4)
                  {
                     self.gi.storyClearFlags[1] = 4;
                  }
                  resultText = string.Empty;
                  // Rewards are granted only when this result beats the stored archive level for
                  // episode 1, index 3. For example, with 2 stored, a win at level 3 pays out and
                  // then stores 3, while a replay at level 2 shows the already-rewarded text.
                  if (self.gi.GetStoryArchive(1, 3) < winLevel)
                  {
                     resultText = resultText + self.RewardChapterClear(3, winLevel);
                     resultText = resultText + self.RewardEpisodeClear(3, winLevel);
                     resultText = resultText + self.RewardAllGold(3, winLevel);
                     if (!self.gi.isOnline)
                     {
                        // When offline, the reward text carries a note tied to going online.
                        resultText = resultText + self.gi.GetText(self.gi.TXT_REWARD_AFTER_ONLINE);
                     }
                     self.gi.SetStoryArchive(1, 3, winLevel);
                  }
                  else
                  {
                     resultText = resultText + self.gi.GetText(self.gi.TXT_REWARD_ALREADY);
                  }
                  self.scTel.HideStory();
                  // The result dialog takes a zero-based level, so winLevel 1 through 4 becomes 0
                  // through 3.
                  return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgResult(winLevel - 1, resultText)));
               case 10:
                  // The choice is read only after ShowDlgResult has finished, so dlgChoiceNum
                  // holds the player's answer from that dialog.
                  nResult = self.gi.dlgChoiceNum;
                  if (nResult == story_dlg_result.NEXT)
                  {
                     // Next and Exit both save selectedEpisode 1 and selectedChapter 4 before
                     // fading. Next also queues the following chapter's first scene as the direct
                     // scene.
                     self.gi.selectedEpisode = 1;
                     self.gi.selectedChapter = 4;
                     self.gi.SaveStoryInfo();
                     self.scTel.SetDirectScene("SCENE_02_05_01");
                     UnityEngine.Camera.main.SendMessage("StartFadeOut", "Story");
                     return false;
                  }
                  if (nResult == story_dlg_result.RETRY)
                  {
                     self.gi.SaveStoryInfo();
                     // Retry restarts at the match scene and skips the dialogue and the character
                     // setup that were already applied.
                     self.scTel.SetBeginScene("SCENE_02_04_02");
                     UnityEngine.Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                     return false;
                  }
                  if (nResult == story_dlg_result.EXIT)
                  {
                     self.gi.selectedEpisode = 1;
                     self.gi.selectedChapter = 4;
                     self.gi.SaveStoryInfo();
                     // Clearing the direct scene makes the return to Story open without jumping
                     // into a chapter.
                     self.scTel.SetDirectScene(null);
                     UnityEngine.Camera.main.SendMessage("StartFadeOut", "Story");
                  }
                  // Any result outside Next, Retry and Exit ends the generator without fading.
                  YieldDefault(1);
                  return false;
               default:
                  self.scTel.ShowStory();
                  self.scTel.GetTrip().HideGoalTip();
                  level = winLevel;
                  // winLevel 0 counts as a loss. Values 1 to 4 count as wins, and any other value
                  // ends the generator without showing dialogue.
                  if (level == 0)
                  {
                     return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 4, self.gi.IsLangKr() ? "카오스팀의 실력이라는게 겨우 이정도였습니까?" : (self.gi.IsLangEn() ? "So that's all Team Chaos is capable of?" : "カオスチームの実力ってこの程度でしたか？"), 0f)));
                  }
                  if (level != 1 && level != 2 && level != 3 && level != 4)
                  {
                     YieldDefault(1);
                     return false;
                  }
                  return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.SlideInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "과연 오메가의 딸. 훌륭하군요. 하지만 WDC에서는 마음먹은대로 안될겁니다." : (self.gi.IsLangEn() ? "You're definitely Omega's daughter, but it won't be so easy at WDC." : "さすが、オメガの娘。すばらしいですね。しかし、WDCでは好きなようにはできませんよ。"), 0f)));
            }
         }
      }
   }

#if GENERATOR_BODY_MISSING // a compiled generator head whose MoveNext stands nowhere: left out of the build (README)
   [System.Serializable]
   internal sealed partial class Scene_02_05_01Generator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
   {
      internal story_ep_02 self;

      public Scene_02_05_01Generator(story_ep_02 self_)
      {
         self = self_;
      }

      public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
      {
         return new story_ep_02.Scene_02_05_01Generator.Scene_02_05_01Enumerator(self);
      }

      [System.Serializable]
      internal sealed partial class Scene_02_05_01Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
      {
         internal int i;

         internal story_ep_02 self;

         public Scene_02_05_01Enumerator(story_ep_02 self_)
         {
            self = self_;
         }
      }
   }
#endif
}
