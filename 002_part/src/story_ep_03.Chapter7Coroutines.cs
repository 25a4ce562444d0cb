using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class story_ep_03 : MonoBehaviour
{
    internal sealed partial class Scene_03_07_01Generator : GenericGenerator<Coroutine>
    {
        internal sealed partial class Scene_03_07_01Enumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            /// <summary>
            /// Each state waits on one story coroutine, then moves to the next state. State 1 is
            /// the terminal state and always returns false.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.scTel.SetSecondScale(1f);
                        self.scTel.ShowStory();
                        return Yield(3, self.scTel.StartCoroutine_Auto(self.scTel.ShowBG(story_teller.LOCKER_ROOM)));
                    case 3:
                        return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.SlideInRight(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "그 몸으론 절대 오메가를 이길 수 없다." : self.gi.IsLangEn() ? "You can't beat Omega in your condition." : "その体でオメガに勝つのは無理だぞ。", 0f)));
                    case 4:
                        return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "첫 출전에 4강이라니 그것만해도 기적이야." : self.gi.IsLangEn() ? "It's a miracle you reached the semi-finals in your first appearance." : "初出場で準決勝っていうだけでもすごいのよ！", 0f)));
                    case 5:
                        return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "훗. 처음부터 우리 구단의 희망은 나 밖에 없었어. 오메가 그 늙은이는 한 손으로도 이길 수 있으니 걱정 말라구." : self.gi.IsLangEn() ? "Ha ha! The future of this club rested on my shoulders from the very beginning. Don't worry, I can beat that old man easily." : "フッ！最初から我々球団で頼れるのはオレだけだった。オメガのじいさんくらいは片手だけでも十分に勝てる！心配しないでくれ！", 0f)));
                    case 6:
                        return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "휴 못말리겠군. 좋을대로 해라." : self.gi.IsLangEn() ? "God…You just don't listen. Do what you want." : "はぁ・・・話が通じない奴だ。勝手にしろ。", 0f)));
                    case 7:
                        return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 1, self.gi.IsLangKr() ? "빅터!!!" : self.gi.IsLangEn() ? "Johnson!" : "ビクター！！", 0f)));
                    case 8:
                        return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "말 한다고 들을 녀석이 아니다." : self.gi.IsLangEn() ? "He's not going to listen to us, anyway." : "話しても無駄だ！", 0f)));
                    case 9:
                        return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, self.gi.IsLangKr() ? "걱정마. 1분 안에 끝내줄테니까." : self.gi.IsLangEn() ? "Don't worry. I'll finish him in a minute." : "心配するな！1分以内で終わらせてみせるさ！", 0f)));
                    case 10:
                        return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 1, self.gi.IsLangKr() ? "이 멍청이! 니 맘대로 해." : self.gi.IsLangEn() ? "You idiot! Do whatever you want." : "このバカ！！勝手にしてっ！", 0f)));
                    case 11:
                        return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
                    case 12:
                        return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, ".....", 0f)));
                    case 13:
                        return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
                    case 14:
                        return Yield(15, self.scTel.StartCoroutine_Auto(self.scTel.FadeInBG(story_teller.STADIUM)));
                    case 15:
                        return Yield(16, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "10년만에 돌아온 전설의 사나이 오메가. 예상대로 압도적인 모습을 보여주고 있습니다." : self.gi.IsLangEn() ? "Omega, the legend who returned after 10 years, is showing dominant performance as we expected." : "10年ぶりに戻ってきた伝説の男オメガ。予想通り圧倒的な姿を見せています。", 0f)));
                    case 16:
                        // From here the lines are shown with TalkRight2 and waited on with
                        // WaitForTouch. Each following state clears the text before showing the
                        // next line, so lines do not pile up.
                        self.scTel.TalkRight2(self.gi.IsLangKr() ? "그에 맞서는 이번 대회의 신데렐라 엑슬 선수. 그가 여기까지 올 것이라고 아무도 예상하지 못 했을 겁니다." : self.gi.IsLangEn() ? "His opponent is Anderson, a new star of this competition. I'm sure no one expected him to get this far." : "そのオメガの対戦相手は、今大会のシンデレラ、エクスル選手。彼がここまで来るとは誰も思っていなかったはずです。");
                        return Yield(17, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 17:
                        self.scTel.ClearTalk();
                        self.scTel.TalkRight2(self.gi.IsLangKr() ? "4강 두 번째 경기. 오메가 대 엑슬. 이 경기의 승자가 블랙과 WDC 왕좌를 두고 결승에서 맞붙게 됩니다." : self.gi.IsLangEn() ? "The second semi-final match is between Omega and Anderson. The winner of this match will face Alvarez in the final for WDC crown." : "準決勝第2回目の試合、オメガ対エクスル。この試合の勝者はブラックとWDCの王者をかけて決勝で戦います。");
                        return Yield(18, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 18:
                        self.scTel.ClearTalk();
                        self.scTel.TalkRight2(self.gi.IsLangKr() ? "정말 멋진 경기가 기대됩니다. 끝까지 최선을 다해주길 바랍니다." : self.gi.IsLangEn() ? "This game will be awesome. I hope both players show their best until the very end." : "本当にいい試合が期待されます。最後まで頑張ってください！");
                        return Yield(19, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 19:
                        self.scTel.ClearTalk();
                        return Yield(20, self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar()));
                    case 20:
                        return Yield(21, self.scTel.StartCoroutine_Auto(self.scTel.HideBG()));
                    case 21:
                        self.scTel.HideStory();
                        self.gi.curUser.name = "Anderson";
                        self.gi.curUser.callTitle = "Rookie";
                        // The story fixes the hero at 40 HP, power and contact, with one "VV Fast"
                        // magic ball, whatever the player's real character is.
                        self.gi.curChar = self.gi.originChars[story_teller.Anderson].Clone();
                        self.gi.curChar.SetHP((byte)40);
                        self.gi.curChar.SetPower((byte)40);
                        self.gi.curChar.SetContact((byte)40);
                        self.gi.curChar.skPredictEff = 1;
                        self.gi.curChar.skPowerEff = 1;
                        self.gi.curChar.skContactEff = 1;
                        self.gi.curChar.magicBalls = new Pitching[1];
                        self.gi.curChar.magicBalls[0] = new Pitching();
                        self.gi.DUMMY_SetMagicBall(self.gi.curChar.magicBalls[0], "VV Fast");
                        // The player's roster becomes exactly one slot holding a copy of the
                        // configured Anderson, and that slot is selected. Later edits to curChar
                        // do not reach this copy.
                        self.gi.slots = new CharInfo[1];
                        self.gi.slots[0] = self.gi.curChar.Clone();
                        self.gi.selectedSlot = 0;
                        self.gi.oppUser = null;
                        self.gi.oppUser = new UserInfo();
                        self.gi.oppUser.email = "Omega";
                        self.gi.oppUser.name = "Omega";
                        self.gi.oppUser.idType = 1;
                        self.gi.oppUser.nation = self.gi.curUser.nation;
                        self.gi.oppUser.callTitle = "Homerun GOD";
                        self.gi.oppUser.SetGold(99999);
                        self.gi.oppUser.dp = 9999;
                        self.gi.oppUser.worldRank = 1;
                        self.gi.oppUser.localRank = 1;
                        self.gi.oppUser.rivalRank = 1;
                        // Any earlier opponent slots are released and cleared before the one-slot
                        // Omega roster is built, so characters left over from a previous match are
                        // not kept alive.
                        if (self.gi.oppSlots != null)
                        {
                            for (i = 0; i < self.gi.oppSlots.Length; i++)
                            {
                                self.gi.oppSlots[i].Release();
                                self.gi.oppSlots[i] = null;
                            }
                            self.gi.oppSlots = null;
                        }
                        self.gi.oppSlots = new CharInfo[1];
                        // Omega's preset stats: level 45, power 80, contact 100, HP 130, and no
                        // magic balls.
                        self.gi.oppSlots[0] = self.gi.originChars[story_teller.OMEGA].Clone();
                        self.gi.oppSlots[0].lv = 45;
                        self.gi.oppSlots[0].SetPower((byte)80);
                        self.gi.oppSlots[0].SetContact((byte)100);
                        self.gi.oppSlots[0].SetHP((byte)130);
                        self.gi.oppSlots[0].magicBalls = null;
                        // The previous pitcher clone is released before being replaced. Line 120
                        // then overwrites the clone made on line 119 with a clone of the same
                        // slot, because oppSelSlot is 0.
                        if (self.gi.pitcherInfo != null)
                        {
                            self.gi.pitcherInfo.Release();
                            self.gi.pitcherInfo = null;
                        }
                        self.gi.oppSelSlot = 0;
                        self.gi.pitcherInfo = self.gi.oppSlots[0].Clone();
                        self.gi.pitcherInfo = self.gi.oppSlots[self.gi.oppSelSlot].Clone();
                        self.gi.pitcherName = self.gi.pitcherInfo.charName;
                        self.gi.defaultStageName = "stage_a";
                        self.gi.gameMode = game_info.GAMEMODE_VS_COM;
                        self.gi.pipAI = true;
                        // The current and begin scene ids are set before the resource load and
                        // level switch, so the single-match scene knows which story step to
                        // continue from.
                        self.scTel.SetCurScene("SCENE_03_07_01");
                        self.scTel.SetBeginScene("SCENE_03_07_02");
                        return Yield(22, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_3_7b.ab")));
                    case 22:
                        // After the second resource bundle loads, the "single" level replaces this
                        // scene. The enumerator then parks in state 1 so it never runs again.
                        Application.LoadLevel("single");
                        YieldDefault(1);
                        return false;
                    default:
                        // The first MoveNext loads the "story_3_7a.ab" resources before any
                        // dialogue is shown. Every later step advances _state by one dialogue or
                        // transition.
                        return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_3_7a.ab")));
                }
            }
        }
    }

    [System.Serializable()]
    internal sealed class ClosingEpGenerator : GenericGenerator<Coroutine>
    {
        internal story_ep_03 self;

        public ClosingEpGenerator(story_ep_03 self_)
        {
            self = self_;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ClosingEpEnumerator(self);
        }

        [System.Serializable()]
        internal sealed class ClosingEpEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal story_ep_03 self;

            public ClosingEpEnumerator(story_ep_03 self_)
            {
                self = self_;
            }

            /// <summary>
            /// Runs when the match scene begins. It shows the dialogue tip for SCENE_03_07_03, then
            /// sets the goal tip and starts the game. State 1 is terminal.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.scTel.SetCurScene("SCENE_03_07_03");
                        self.scTel.SetEndScene("SCENE_03_07_04");
                        self.scTel.GetTrip().ShowGoalTip(self.gi.IsLangKr() ? "오메가를 쓰러트려라!" : self.gi.IsLangEn() ? "Beat Omega" : "オメガを倒せ", 0);
                        Camera.main.SendMessage("StartGame");
                        YieldDefault(1);
                        return false;
                    default:
                        return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgTip("SCENE_03_07_03")));
                }
            }
        }
    }

    [System.Serializable()]
    internal sealed class WinEventGenerator : GenericGenerator<YieldInstruction>
    {
        internal int winLevel;

        internal story_ep_03 self;

        public WinEventGenerator(int winLevel, story_ep_03 self_)
        {
            this.winLevel = winLevel;
            self = self_;
        }

        public override IEnumerator<YieldInstruction> GetEnumerator()
        {
            return new WinEventEnumerator(winLevel, self);
        }

        [System.Serializable()]
        internal sealed class WinEventEnumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
        {
            internal int switchValue;

            internal scene_manager sceneManager;

            internal int i;

            internal Rect rect;

            internal int winLevel;

            internal story_ep_03 self;

            public WinEventEnumerator(int winLevel, story_ep_03 self_)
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
                        self.gi.thisObj.SendMessage("ShowDlgChoice", self.gi.GetText(self.gi.TXT_ASK_CHALLENGE));
                        return WaitForChoice();
                    case 3:
                        return WaitForChoice();
                    case 4:
                        // Choice 1 replays the match from scene SCENE_03_07_03 through
                        // OnVSGameOver and ends the enumerator without calling Finish, so the
                        // story layer is hidden here directly. Any other choice returns to the
                        // story screen.
                        if (self.gi.dlgChoiceNum == 1)
                        {
                            self.scTel.HideStory();
                            self.scTel.SetCurScene("SCENE_03_07_01");
                            self.scTel.SetBeginScene("SCENE_03_07_03");
                            Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                            return false;
                        }
                        Camera.main.SendMessage("StartFadeOut", "Story");
                        return Finish();
                    case 5:
                        return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, self.gi.IsLangKr() ? "웃기지마라 할아범. 지금부터 시작이다." : self.gi.IsLangEn() ? "That's not gonna happen, old man. This is just the beginning." : "笑わせるなじいさん。これからだ！", 0f)));
                    case 6:
                        return Yield(7, self.scTel.StartCoroutine_Auto(self.scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "끈기 하나는 인정해주마. 넌 무한한 자질이 있어. VVF를 다루는 것만 봐도 알수 있지." : self.gi.IsLangEn() ? "I respect your perseverance. You've got a great future ahead of you. I can tell by the way you handle VVF." : "根性だけは認めてやろう。お前には無限の可能性がある。VVFを操るだけでも明らかだ。", 0f)));
                    case 7:
                        self.scTel.TalkLeft2(self.gi.IsLangKr() ? "하지만 아직은 단지 빠르기만 할 뿐이다. 만약 호흡마저 빼앗을 수 있었다면 궁지에 몰린 것은 나였겠지." : self.gi.IsLangEn() ? "But right now, you just have speed. If you actually tapped your full potential, I'd be the one in danger." : "しかし今はスピードがあるだけだ。万が一お前がすべての能力を出し切ったなら窮地に立たされるのはワシの方だっただろう。");
                        return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 8:
                        self.scTel.ClearTalk();
                        return Yield(9, self.scTel.StartCoroutine_Auto(self.scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, self.gi.IsLangKr() ? "할아범.. 말이 너무 많아! 이제 부터 시작이라구." : self.gi.IsLangEn() ? "You talk too much! The game's just starting!" : "じぃさん、話が長い！今からだってば！", 0f)));
                    case 9:
                        return Yield(10, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
                    case 10:
                        Camera.main.SendMessage("HideStrikeZone");
                        // The scene_manager is looked up on the object tagged MainCamera, and its
                        // coroutine runs on that component rather than on the story teller.
                        sceneManager = (scene_manager)GameObject.FindWithTag("MainCamera").GetComponent("scene_manager");
                        return Yield(11, sceneManager.StartCoroutine_Auto(sceneManager.AwakeningAndersonGoldenHawk()));
                    case 11:
                        return Yield(12, self.scTel.StartCoroutine_Auto(self.scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 4, self.gi.IsLangKr() ? "으하하하 해냈다! 봤나 할아범?" : self.gi.IsLangEn() ? "Ha ha ha, I did it! You see that, old man?" : "ハハハハハ。やったぞ！見たか、じぃさん！", 0f)));
                    case 12:
                        return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, ".....", 0f)));
                    case 13:
                        return Yield(14, self.scTel.StartCoroutine_Auto(self.scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "놀라서 말도 못하겠지?" : self.gi.IsLangEn() ? "Too shocked to say a word, huh?" : "驚いて言葉も出ないか？", 0f)));
                    case 14:
                        return Yield(15, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "솔직히 놀랐다." : self.gi.IsLangEn() ? "I'll admit it. That was a surprise." : "正直、驚いた。", 0f)));
                    case 15:
                        self.scTel.TalkLeft2(self.gi.IsLangKr() ? "이렇게 빨리 받아들이다니 왠지 기분이 정말 좋구나." : self.gi.IsLangEn() ? "I'm glad you learned so quickly." : "こんなに早く吸収するなんて。なぜか気分がいいな。");
                        return Yield(16, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 16:
                        self.scTel.ClearTalk();
                        self.scTel.TalkLeft2(self.gi.IsLangKr() ? "유쾌하구나. 너 같은 녀석은 처음이다. 마치 내 데뷔 시절을 보는 것 같구나." : self.gi.IsLangEn() ? "You're an interesting kid. I've never met anyone like you. Maybe… You remind me of myself way back when." : "愉快だ。お前みたいな奴は初めてだ。まるで、自分のデビュー当時を見ているようだ。");
                        return Yield(17, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 17:
                        self.scTel.ClearTalk();
                        self.scTel.TalkLeft2(self.gi.IsLangKr() ? "그 때로 돌아간 것 같아 가슴이 뛴다. 남은 시간 동안 신나게 놀아보자." : self.gi.IsLangEn() ? "Yes, this is getting exciting. Alright, let's do this." : "あの時に戻ったようで、ワクワクする。残り時間、楽しもうじゃないか！");
                        return Yield(18, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                    case 18:
                        self.scTel.ClearTalk();
                        return Yield(19, self.scTel.StartCoroutine_Auto(self.scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "하하하하. 좋아 해보자구." : self.gi.IsLangEn() ? "Ha ha ha! All right, let's do it." : "ハハハ。いい！やってみよう。", 0f)));
                    case 19:
                        return Yield(20, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
                    case 20:
                        self.scTel.HideStory();
                        // The win level passed in by the match is kept on the episode so the lose
                        // event can later restore Omega's HP from it. This must happen before the
                        // fade-out starts the next round.
                        self.omegaHpBackup = winLevel;
                        Debug.Log("omegaHpBackup = winLevel=" + winLevel);
                        self.scTel.SetCurScene("SCENE_03_07_04");
                        self.scTel.SetBeginScene("SCENE_03_07_05");
                        Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                        // The half-second wait lets the fade-out begin before state 21 collapses
                        // the main camera's viewport and changes the costume.
                        return Yield(21, new WaitForSeconds(0.5f));
                    case 21:
                        // A width of 0 makes the main camera's viewport empty, so nothing from the
                        // match is drawn while the next scene loads.
                        i = 0;
                        rect = Camera.main.rect;
                        rect.width = i;
                        Camera.main.rect = rect;
                        // The default costume is equipped first, then the pitcher glove is
                        // removed. Reversing the order would let the default costume put the glove
                        // back.
                        self.gi.EquipDefaultCostume(self.gi.curChar);
                        self.gi.curChar.costume.PitcherGloveOff();
                        return Finish();
                    default:
                        self.scTel.ShowStory();
                        self.scTel.GetTrip().HideGoalTip();
                        // A winLevel of zero takes the defeat branch, where the player is asked
                        // whether to retry. Any non-zero value plays Omega's taunt and the
                        // awakening scene from state 5 onward.
                        switchValue = winLevel;
                        if (switchValue != 0)
                        {
                            return Yield(5, self.scTel.StartCoroutine_Auto(self.scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, self.gi.IsLangKr() ? "수고했다. 이제 슬슬 끝을 내야겠군." : self.gi.IsLangEn() ? "Well done. Now, it's time to finish you off." : "お疲れ様。そろそろ終わらせることにするか。", 0f)));
                        }
                        return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, self.gi.IsLangKr() ? "과연 전설의 사나이. 역시 안되는 건가?" : self.gi.IsLangEn() ? "So this is a legend… Maybe I'm not as ready as I thought." : "さすが、伝説の男。やっぱりダメなのか？", 0f)));
                }
            }

            /// <summary>
            /// Shared by states 2 and 3. While input is unavailable the enumerator stays in state 3
            /// and polls again next frame. Once input returns, the characters fade out and state 4
            /// reads the player's choice.
            /// </summary>
            private bool WaitForChoice()
            {
                if (!self.gi.isInputAvail)
                {
                    return YieldDefault(3);
                }
                return Yield(4, self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar()));
            }

            /// <summary>
            /// Hides the story layer, then parks the enumerator in state 1 so any later MoveNext
            /// returns false.
            /// </summary>
            private bool Finish()
            {
                self.scTel.HideStory();
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable()]
    internal sealed class LoseEventGenerator : GenericGenerator<object>
    {
        internal story_ep_03 self;

        public LoseEventGenerator(story_ep_03 self_)
        {
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new LoseEventEnumerator(self);
        }

        [System.Serializable()]
        internal sealed class LoseEventEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal gui_vs_top vsTop;

            internal story_ep_03 self;

            public LoseEventEnumerator(story_ep_03 self_)
            {
                self = self_;
            }

            /// <summary>
            /// This is the rematch setup after the win event. It starts the game, then restores HP
            /// through RestoreHpWhenReady.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return RestoreHpWhenReady();
                    default:
                        self.scTel.SetCurScene("SCENE_03_07_05");
                        self.scTel.SetEndScene("SCENE_03_07_06");
                        self.scTel.GetTrip().ShowGoalTip(self.gi.IsLangKr() ? "오메가를 쓰러트려라!" : self.gi.IsLangEn() ? "Beat Omega" : "オメガを倒せ", 0);
                        Camera.main.SendMessage("StartGame");
                        // Fetched only in the default state. State 2 reuses this stored reference,
                        // so the enumerator must always enter through the default state first.
                        vsTop = (gui_vs_top)Camera.main.GetComponent(typeof(gui_vs_top));
                        return RestoreHpWhenReady();
                }
            }

            /// <summary>
            /// Polls the player's HP slot 0 each frame until the freshly started match has filled
            /// it in (value above zero), then overwrites both sides. Writing earlier would be lost
            /// when the match initialises its HP. While HP stays at or below zero the enumerator
            /// parks in state 2 and re-enters here on the next MoveNext.
            /// </summary>
            private bool RestoreHpWhenReady()
            {
                if (vsTop.GetCurHP(0) <= 0)
                {
                    return YieldDefault(2);
                }
                Debug.Log("vsTop.SetCurHP(1, omegaHpBackup)=" + self.omegaHpBackup);
                // The player is given a fixed 40000 HP and Omega gets back the value saved by the
                // win event, so the rematch resumes Omega where the first round left him instead
                // of at full health.
                vsTop.SetCurHP(0, 40000);
                vsTop.SetCurHP(1, self.omegaHpBackup);
                // The bars are redrawn only after both HP values are set, so they never show one
                // side updated and the other stale.
                vsTop.UpdateLeftBarRect();
                vsTop.UpdateRightBarRect();
                YieldDefault(1);
                return false;
            }
        }
    }

#if GENERATOR_BODY_MISSING // a compiled generator head whose MoveNext stands nowhere: left out of the build (README)
    [System.Serializable()]
    internal sealed partial class OmegaAwakeningGenerator : GenericGenerator<Coroutine>
    {
        internal int winLevel;

        internal story_ep_03 self;

        public OmegaAwakeningGenerator(int winLevel, story_ep_03 self_)
        {
            this.winLevel = winLevel;
            self = self_;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new OmegaAwakeningEnumerator(winLevel, self);
        }

        [System.Serializable()]
        internal sealed partial class OmegaAwakeningEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int tmpWinLevel;

            internal int winLevel;

            internal story_ep_03 self;

            public OmegaAwakeningEnumerator(int winLevel, story_ep_03 self_)
            {
                this.winLevel = winLevel;
                self = self_;
            }
        }
    }
#endif
}
