public partial class story_ep_01 : UnityEngine.MonoBehaviour {
    internal sealed partial class Scene_01_06_05Generator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
        internal sealed partial class Scene_01_06_05Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    // Yielding the Coroutine returned by StartCoroutine_Auto makes Unity resume
                    // this enumerator only after LoadRes has finished, so the bundle is ready
                    // before ShowStory and ShowBG run. Yield records the next state, here 2, and
                    // hands the value out as the current yield instruction.
                    return Yield(2, owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_1_6b.ab")));
                case 2:
                    owner.scTel.ShowStory();
                    // ShowBG is yielded rather than just started, so no character enters until the
                    // STADIUM background has fully appeared.
                    return Yield(3, owner.scTel.StartCoroutine_Auto(owner.scTel.ShowBG(story_teller.STADIUM)));
                case 3:
                    // The slide-in is started but not yielded, so it animates during the 0.3
                    // second wait, and the first line of talk appears once that wait ends.
                    owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharLeft(story_teller.VICTOR));
                    return Yield(4, new UnityEngine.WaitForSeconds(0.3f));
                case 4:
                    // Each line of talk picks its text the same way: the Korean string when
                    // IsLangKr is true, otherwise the English string when IsLangEn is true,
                    // otherwise the remaining string. Adding a language means changing every one
                    // of these nested conditionals.
                    owner.scTel.TalkRight2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "何ヵ月後にはここでWDCが開かれるな" : "In a few months, WDC will be held at this place.") : "몇 달 뒤면 여기서 WDC가 열리겠군.");
                    // Yielding WaitForTouch holds the scene on this line until the player touches,
                    // so the pace of the dialogue is set by the player rather than by a timer.
                    return Yield(5, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 5:
                    // Every later exchange repeats the same four steps. ClearTalk removes the
                    // previous line, an Overlap call swaps the shown character, a 0.3 second wait
                    // lets that animation play, and the next state shows the new line. Dropping
                    // ClearTalk would leave the old text on screen under the new portrait.
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.BLACK));
                    return Yield(6, new UnityEngine.WaitForSeconds(0.3f));
                case 6:
                    owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "ビクターさん、来られましたか？ お久しぶりです。" : "Hello, Johnson. Good to see you.") : "빅터씨 오셨습니까? 오랜만이군요.");
                    return Yield(7, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 7:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.VICTOR));
                    return Yield(8, new UnityEngine.WaitForSeconds(0.3f));
                case 8:
                    owner.scTel.TalkRight2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "お前が大事な話があるって言うから来ただけだぞ。 さっさと本題に。" : "I came here because I heard you have something important to talk about. I don't have much time.") : "자네가 중요한 말이 있다고 해서 왔을 뿐이네. 본론만 말하게.");
                    return Yield(9, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 9:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.BLACK));
                    return Yield(10, new UnityEngine.WaitForSeconds(0.3f));
                case 10:
                    owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "相変わらずせっかちですね。 サニーちゃんは一緒じゃないんですか？" : "You're still impetuous, huh? Did Sunny come with you?") : "여전히 성격이 급하시군요. 써니양은 같이 오지 않았나요?");
                    return Yield(11, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 11:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.VICTOR));
                    return Yield(12, new UnityEngine.WaitForSeconds(0.3f));
                case 12:
                    owner.scTel.TalkRight2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "その話なら帰る" : "If that's what you wanted to say, I have to leave.") : "그런 얘기 할 거라면 돌아가야겠군.");
                    return Yield(13, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 13:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.BLACK));
                    return Yield(14, new UnityEngine.WaitForSeconds(0.3f));
                case 14:
                    owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "ハハ。 分かりました。 実はですね。" : "Ha ha, all right. Actually…") : "하하. 알겠습니다. 실은 말입니다..");
                    return Yield(15, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 15:
                    owner.scTel.ClearTalk();
                    // This step brings in story_teller.Anderson with the angry slide-in rather
                    // than an overlap, and the following line is shown with TalkRight3 instead of
                    // TalkRight2.
                    owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharAngryLeft(story_teller.Anderson));
                    return Yield(16, new UnityEngine.WaitForSeconds(0.3f));
                case 16:
                    owner.scTel.TalkRight3(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "ビクター勝負だ！ ボール9個投げるから、そのうち3本打てばお前の勝ちにしてやる" : "Johnson! I'm going to challenge you!! If you hit 3 of my 9 pitches, I'll accept my defeat.") : "빅터!! 승부다!! 공 9개를 던질테니 3개만 치면 네가 이긴 것으로 해주마!");
                    return Yield(17, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 17:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.VICTOR));
                    return Yield(18, new UnityEngine.WaitForSeconds(0.3f));
                case 18:
                    owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "はぁ、ここまでついて来たの？！" : "Oh, God… I can't believe you came all the way here.") : "거참.. 여기까지 따라오다니.");
                    return Yield(19, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 19:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharAngryLeft(story_teller.Anderson));
                    return Yield(20, new UnityEngine.WaitForSeconds(0.3f));
                case 20:
                    owner.scTel.TalkRight3(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "やるの、やらないの？" : "Are you in or not?") : "할거야 말거야?");
                    return Yield(21, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 21:
                    owner.scTel.ClearTalk();
                    owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.VICTOR));
                    return Yield(22, new UnityEngine.WaitForSeconds(0.3f));
                case 22:
                    owner.scTel.TalkLeft2(!owner.gi.IsLangKr() ? (!owner.gi.IsLangEn() ? "しかたねぇなー勝手にしろ" : "All right. Let's do it.") : "별 수 없군. 맘대로 해라.");
                    return Yield(23, owner.scTel.StartCoroutine_Auto(owner.scTel.WaitForTouch()));
                case 23:
                    owner.scTel.ClearTalk();
                    // FadeOutChar is only started; the 0.3 second wait gives it time to play
                    // before HideStory closes the story view in the next state.
                    owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
                    return Yield(24, new UnityEngine.WaitForSeconds(0.3f));
                case 24:
                    // The story view is hidden first, and then the shared game info in gi is
                    // filled in with the match setup: player, pitcher, slots, stage, pitches and
                    // mode.
                    owner.scTel.HideStory();
                    // Both characters come from originChars through Clone and an `as` cast. If
                    // Clone returns something that is not a CharInfo, the field becomes null and
                    // the pitcherInfo lines below would throw.
                    owner.gi.curChar = owner.gi.originChars[story_teller.VICTOR].Clone() as CharInfo;
                    owner.gi.pitcherInfo = owner.gi.originChars[story_teller.Anderson].Clone() as CharInfo;
                    owner.gi.pitcherName = owner.gi.pitcherInfo.charName;
                    // The slot list is replaced with a one-element array holding a further clone
                    // of curChar, and selectedSlot 0 points at that single entry.
                    owner.gi.slots = new CharInfo[1];
                    owner.gi.slots[0] = owner.gi.curChar.Clone() as CharInfo;
                    owner.gi.selectedSlot = 0;
                    owner.gi.defaultStageName = "stage_a";
                    // A fresh array of four Pitching objects replaces any pitches the pitcher
                    // already had. The loop runs i from 0 to 3 over the array length and sets each
                    // lv to 0 before each slot is named in turn.
                    owner.gi.pitcherInfo.pitchings = new Pitching[4];
                    for (i = 0; i < UnityScript.Lang.Extensions.get_length(owner.gi.pitcherInfo.pitchings); ++i) {
                        owner.gi.pitcherInfo.pitchings[i] = new Pitching();
                        owner.gi.pitcherInfo.pitchings[i].lv = 0;
                    }
                    // The four DUMMY_SetPitching calls fill slots 0 to 3 in order, so each slot
                    // must already have been created by the loop above.
                    owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[0], "Four Seam");
                    owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[1], "Change Up");
                    owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[2], "Curve");
                    owner.gi.DUMMY_SetPitching(owner.gi.pitcherInfo.pitchings[3], "Two Seam");
                    // The pitcher gets exactly one magic ball, created and then named by
                    // DUMMY_SetMagicBall.
                    owner.gi.pitcherInfo.magicBalls = new Pitching[1];
                    owner.gi.pitcherInfo.magicBalls[0] = new Pitching();
                    owner.gi.DUMMY_SetMagicBall(owner.gi.pitcherInfo.magicBalls[0], "VV Fast");
                    owner.gi.gameMode = game_info.GAMEMODE_SINGLE;
                    // The begin and current scene are both set to SCENE_01_06_06 before the level
                    // changes. StartGame later clears the begin scene and adds SCENE_01_06_07 as
                    // the end scene.
                    owner.scTel.SetBeginScene("SCENE_01_06_06");
                    owner.scTel.SetCurScene("SCENE_01_06_06");
                    // The next bundle is loaded, and the enumerator waits for it, before the level
                    // switch in the next state.
                    return Yield(25, owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_1_6c.ab")));
                case 25:
                    // LoadLevel switches Unity to the "single" scene. YieldDefault(1) moves the
                    // state to 1, whose return value is discarded; the explicit false ends the
                    // enumeration. State 1 matches no case, so any later MoveNext falls to default
                    // and returns false.
                    UnityEngine.Application.LoadLevel("single");
                    YieldDefault(1);
                    return false;
                default:
                    return false;
                }
            }
        }
    }
    /// <summary>
    /// Holds the story_ep_01 it belongs to. Each GetEnumerator call builds a new
    /// StartGameEnumerator, so every run of the sequence starts from its first step.
    /// </summary>
    [System.Serializable]
    internal sealed class StartGameGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal story_ep_01 self;
        public StartGameGenerator(story_ep_01 self_) {
            self = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            return new StartGameEnumerator(self);
        }
        [System.Serializable]
        internal sealed class StartGameEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator {
            internal story_ep_01 self;
            public StartGameEnumerator(story_ep_01 self_) {
                self = self_;
            }
            /// <summary>
            /// Runs two steps. It waits for the tip dialog of SCENE_01_06_06 to finish, then shows
            /// the goal, sets the scene IDs and tells the main camera to start the game.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    return Yield(2, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgTip("SCENE_01_06_06")));
                case 2:
                    // The goal tip gets the same localized text and the value 9 as the two
                    // ShowGoalTip calls in the result handling, so changing the goal means
                    // changing all three.
                    self.scTel.GetTrip().ShowGoalTip(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "ホームラン3本以上" : "Hit more than 3 homeruns") : "홈런 3개 이상", 9);
                    // The begin scene is cleared and the end scene set to SCENE_01_06_07 before
                    // StartGame is sent, so these values are in place when the game starts.
                    self.scTel.SetBeginScene(null);
                    self.scTel.SetCurScene("SCENE_01_06_06");
                    self.scTel.SetEndScene("SCENE_01_06_07");
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("StartGame");
                    // SendMessage calls StartGame on the components of the object tagged as the
                    // main camera; Camera.main is null when no such camera exists. Then the state
                    // moves to 1 and the enumeration ends.
                    YieldDefault(1);
                    return false;
                default:
                    return false;
                }
            }
        }
    }
    /// <summary>
    /// Keeps the winLevel passed in and hands it, with self, to each new GameResultEnumerator, so
    /// every enumeration branches on the same result.
    /// </summary>
    [System.Serializable]
    internal sealed class GameResultGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
        internal int winLevel;
        internal story_ep_01 self;
        public GameResultGenerator(int winLevel, story_ep_01 self_) {
            this.winLevel = winLevel;
            self = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator() {
            return new GameResultEnumerator(winLevel, self);
        }
        [System.Serializable]
        internal sealed class GameResultEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
            /// <summary>
            /// level is a working copy of winLevel used for the first branch. rewardText collects
            /// the reward messages for the result dialog, and choice holds the button read from the
            /// result dialog.
            /// </summary>
            internal int level;
            internal string rewardText;
            internal int choice;
            internal int winLevel;
            internal story_ep_01 self;
            public GameResultEnumerator(int winLevel, story_ep_01 self_) {
                this.winLevel = winLevel;
                self = self_;
            }
            /// <summary>
            /// The first step branches on winLevel. A value of 0 takes the short path through
            /// states 2 to 4 and ends with a rematch question. Values 1 to 4 take the long path
            /// through states 5 to 28, which ends in rewards and the result dialog. Any other
            /// value, for example 5 or -1, goes straight to Finish.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    self.scTel.ShowStory();
                    self.scTel.GetTrip().HideGoalTip();
                    level = winLevel;
                    // With winLevel 0, story_teller.VICTOR fades in crying on the left and the
                    // line at state 2 follows.
                    if (level == 0) {
                        self.scTel.StartCoroutine_Auto(self.scTel.FadeInCharCryLeft(story_teller.VICTOR));
                        return Yield(2, new UnityEngine.WaitForSeconds(0.3f));
                    }
                    // With winLevel 1 to 4, story_teller.Anderson slides in crying from the right
                    // instead.
                    if (level == 1 || level == 2 || level == 3 || level == 4) {
                        self.scTel.StartCoroutine_Auto(self.scTel.SlideInCharCryRight(story_teller.Anderson));
                        return Yield(5, new UnityEngine.WaitForSeconds(0.3f));
                    }
                    return Finish();
                case 2:
                    self.scTel.TalkRight5(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "あっ！しまった！このガキからホームラン3本も打てないなんて・・・" : "Ugh! No! I can't believe I couldn't even hit 3 homeruns.") : "으악! 안돼! 이 애송이 녀석에게 홈런 3개도 못치다니.");
                    return Yield(3, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 3:
                    self.scTel.ClearTalk();
                    // The choice dialog is opened by sending ShowDlgChoice to gi.thisObj with the
                    // challenge question text; ApplyChoice then waits for the answer.
                    self.gi.thisObj.SendMessage("ShowDlgChoice", self.gi.GetText(self.gi.TXT_ASK_CHALLENGE));
                    // States 3 and 4 both go through ApplyChoice, so the wait for input is entered
                    // once from here and then repeated from state 4.
                    return ApplyChoice();
                case 4:
                    // Reached every frame while the choice dialog is still waiting for input.
                    return ApplyChoice();
                case 5:
                    self.scTel.TalkLeft6(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "まだまだって事か・・・" : "I guess I still have a long way to go.") : "아직 멀었단 말인가.");
                    return Yield(6, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 6:
                    self.scTel.ClearTalk();
                    self.scTel.StartCoroutine_Auto(self.scTel.SlideOutChar());
                    return Yield(7, new UnityEngine.WaitForSeconds(0.5f));
                case 7:
                    // The story_1_6b bundle is loaded again, and the enumerator waits for it,
                    // before the STADIUM background is faded back in.
                    return Yield(8, self.scTel.StartCoroutine_Auto(self.scTel.LoadRes("story_1_6b.ab")));
                // The camera fade-out gets an empty string, unlike the "Story" argument used when
                // leaving. The background fade-in runs alongside it during a one second wait.
                case 8:
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("StartFadeOut", string.Empty);
                    self.scTel.StartCoroutine_Auto(self.scTel.FadeInBG(story_teller.STADIUM));
                    return Yield(9, new UnityEngine.WaitForSeconds(1));
                case 9:
                    self.scTel.StartCoroutine_Auto(self.scTel.FadeInCharRight(story_teller.BLACK));
                    return Yield(10, new UnityEngine.WaitForSeconds(0.3f));
                case 10:
                    self.scTel.TalkLeft2(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "おもしろい人ですね。" : "He's a funny guy.") : "재밌는 녀석이군요.");
                    return Yield(11, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 11:
                    self.scTel.ClearTalk();
                    self.scTel.StartCoroutine_Auto(self.scTel.OverlapCharLeft(story_teller.VICTOR));
                    return Yield(12, new UnityEngine.WaitForSeconds(0.3f));
                case 12:
                    self.scTel.TalkRight2(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "その「おもしろい人」が化け物になるかも知れないぞ" : "That funny guy may become a monster.") : "저 재밌는 녀석이 어쩌면 괴물이 될지도 몰라.");
                    return Yield(13, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 13:
                    self.scTel.ClearTalk();
                    self.scTel.StartCoroutine_Auto(self.scTel.OverlapCharRight(story_teller.BLACK));
                    return Yield(14, new UnityEngine.WaitForSeconds(0.3f));
                case 14:
                    self.scTel.TalkLeft2(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "そうなるといいですね。 とにかく、本題に戻りましょう。" : "I hope he does. Anyway, let me get to the point.") : "그렇게 되길 바라겠습니다. 아무튼 이제 본론을 말씀드리죠.");
                    return Yield(15, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 15:
                    self.scTel.ClearTalk();
                    self.scTel.StartCoroutine_Auto(self.scTel.OverlapCharAngryRight(story_teller.BLACK));
                    return Yield(16, new UnityEngine.WaitForSeconds(0.3f));
                case 16:
                    self.scTel.TalkLeft2(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "やっと、彼が帰って来ました。" : "He's finally back.") : "드디어 그가 돌아왔습니다.");
                    return Yield(17, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 17:
                    self.scTel.ClearTalk();
                    self.scTel.StartCoroutine_Auto(self.scTel.OverlapCharLeft(story_teller.VICTOR));
                    return Yield(18, new UnityEngine.WaitForSeconds(0.3f));
                case 18:
                    self.scTel.TalkRight2(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "「彼」とは・・・ まさか、オメガ！？" : "You mean… Omega!?") : "'그'라면.. 설마... 오메가!!?");
                    return Yield(19, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 19:
                    self.scTel.ClearTalk();
                    self.scTel.StartCoroutine_Auto(self.scTel.FadeOutChar());
                    return Yield(20, new UnityEngine.WaitForSeconds(0.3f));
                case 20:
                    self.scTel.StartCoroutine_Auto(self.scTel.HideBG());
                    return Yield(21, new UnityEngine.WaitForSeconds(0.5f));
                case 21:
                    // FadeInBGSlow is yielded, so the touch wait in state 22 starts only after the
                    // OMEGA_RETURN background has fully faded in.
                    return Yield(22, self.scTel.StartCoroutine_Auto(self.scTel.FadeInBGSlow(story_teller.OMEGA_RETURN)));
                case 22:
                    return Yield(23, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 23:
                    self.scTel.StartCoroutine_Auto(self.scTel.HideBG());
                    // The background hides while the text "To be continued..." is shown. After the
                    // next touch, HideExplain removes that text.
                    self.scTel.StartCoroutine_Auto(self.scTel.Explain("To be continued..."));
                    return Yield(24, new UnityEngine.WaitForSeconds(0.5f));
                case 24:
                    return Yield(25, self.scTel.StartCoroutine_Auto(self.scTel.WaitForTouch()));
                case 25:
                    self.scTel.StartCoroutine_Auto(self.scTel.HideExplain());
                    return Yield(26, new UnityEngine.WaitForSeconds(0.3f));
                case 26:
                    // After the closing text the story view is hidden, then story progress and
                    // rewards are recorded.
                    self.scTel.HideStory();
                    // Only a negative flag is raised, to 0, so existing progress is kept. For
                    // example, -1 becomes 0 while 2 stays 2.
                    if (self.gi.storyClearFlags[1] < 0) { self.gi.storyClearFlags[1] = 0; }
                    rewardText = string.Empty;
                    // Rewards are given only when winLevel beats the value stored for archive (0,
                    // 5). With 2 stored and winLevel 3, the chapter, episode and all-gold reward
                    // texts are added in that order, plus the offline note when not online, and 3
                    // is stored. With 3 stored and winLevel 3, only the already-rewarded text is
                    // added and the archive is unchanged.
                    if (self.gi.GetStoryArchive(0, 5) < winLevel) {
                        rewardText += self.RewardChapterClear(5, winLevel);
                        rewardText += self.RewardEpisodeClear(5, winLevel);
                        rewardText += self.RewardAllGold(5, winLevel);
                        if (!self.gi.isOnline) { rewardText += self.gi.GetText(self.gi.TXT_REWARD_AFTER_ONLINE); }
                        self.gi.SetStoryArchive(0, 5, winLevel);
                    } else {
                        rewardText += self.gi.GetText(self.gi.TXT_REWARD_ALREADY);
                    }
                    // SaveStoryInfo runs on both branches, so the raised storyClearFlags entry is
                    // saved even when no new reward was given.
                    self.gi.SaveStoryInfo();
                    self.scTel.HideStory();
                    // The result dialog gets winLevel - 1, so winLevels 1 to 4 become 0 to 3. The
                    // enumerator waits for the dialog coroutine before reading the player's
                    // choice.
                    return Yield(27, self.scTel.StartCoroutine_Auto(self.scTel.ShowDlgResult(winLevel - 1, rewardText)));
                case 27:
                    // HandleResult reads dlgChoiceNum only after ShowDlgResult has finished, so
                    // the value is the button the player just pressed.
                    return HandleResult();
                case 28:
                    // State 28 is reached only from RETRY, after the 0.5 second fade-in wait. The
                    // goal tip is shown again and GoRematch is sent. HideStory is not called here
                    // because the story view was already hidden at state 26.
                    self.scTel.GetTrip().ShowGoalTip(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "ホームラン3本以上" : "Hit more than 3 homeruns") : "홈런 3개 이상", 9);
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("GoRematch");
                    return false;
                default:
                    return false;
                }
            }
            /// <summary>
            /// Polls the choice dialog. While isInputAvail is false it yields null through
            /// YieldDefault with state 4, so Unity resumes it on the next frame. Once input is
            /// available, choice 1 shows the goal tip again and sends GoRematch to the main camera.
            /// Any other choice fades out with "Story". Both answers then end through Finish.
            /// </summary>
            private bool ApplyChoice() {
                if (!self.gi.isInputAvail) {
                    return YieldDefault(4);
                }
                if (self.gi.dlgChoiceNum == 1) {
                    self.scTel.GetTrip().ShowGoalTip(!self.gi.IsLangKr() ? (!self.gi.IsLangEn() ? "ホームラン3本以上" : "Hit more than 3 homeruns") : "홈런 3개 이상", 9);
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("GoRematch");
                } else {
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("StartFadeOut", "Story");
                }
                return Finish();
            }
            /// <summary>
            /// Acts on the result dialog button. NEXT sets episode 1, chapter 0, saves, sets the
            /// direct scene to SCENE_02_01_01 and fades out to "Story". RETRY starts a fade-in and
            /// waits 0.5 seconds before state 28. EXIT saves the same episode and chapter, clears
            /// the direct scene and fades out. EXIT and any unmatched value end through Finish.
            /// </summary>
            private bool HandleResult() {
                choice = self.gi.dlgChoiceNum;
                if (choice == story_dlg_result.NEXT) {
                    self.gi.selectedEpisode = 1;
                    self.gi.selectedChapter = 0;
                    self.gi.SaveStoryInfo();
                    self.scTel.SetDirectScene("SCENE_02_01_01");
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("StartFadeOut", "Story");
                    // NEXT returns false directly instead of going through Finish, so HideStory is
                    // not called again and the state stays at 27.
                    return false;
                }
                if (choice == story_dlg_result.RETRY) {
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("StartFadeIn", string.Empty);
                    return Yield(28, new UnityEngine.WaitForSeconds(0.5f));
                }
                if (choice == story_dlg_result.EXIT) {
                    self.gi.selectedEpisode = 1;
                    self.gi.selectedChapter = 0;
                    self.gi.SaveStoryInfo();
                    self.scTel.SetDirectScene(null);
                    (UnityEngine.Camera.main as UnityEngine.Component).SendMessage("StartFadeOut", "Story");
                }
                return Finish();
            }
            /// <summary>
            /// Shared exit for the result enumerator. It hides the story view, then sets the state
            /// to 1, which matches no case, so any later MoveNext returns false.
            /// </summary>
            private bool Finish() {
                self.scTel.HideStory();
                YieldDefault(1);
                return false;
            }
        }
    }
    [System.Serializable]
    internal sealed partial class Scene_01_05_01Generator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
        /// <summary>
        /// Holds the story_ep_01 that each new Scene_01_05_01Enumerator is built with.
        /// </summary>
        internal story_ep_01 owner;
        public Scene_01_05_01Generator(story_ep_01 self_) {
            owner = self_;
        }
        /// <summary>
        /// Each call returns a new enumerator bound to the same owner, so the scene can be run
        /// again from its start.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator() {
            return new Scene_01_05_01Enumerator(owner);
        }
        [System.Serializable]
        internal sealed partial class Scene_01_05_01Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
            /// <summary>
            /// The owner gives the enumerator access to the scTel and gi members used elsewhere in
            /// this class to drive story scenes.
            /// </summary>
            internal story_ep_01 owner;
            public Scene_01_05_01Enumerator(story_ep_01 self_) {
                owner = self_;
            }
        }
    }
}
