/*
 * Plays one scripted dialogue scene as a Unity coroutine, then sets up and launches a one-on-one
 * match against a computer-controlled pitcher. Scene_01_04_01Generator hands out an enumerator
 * whose MoveNext is a numbered state machine. Each case does one dialogue or portrait step through
 * owner.scTel, stores the number of the next case with Yield, and gives Unity a YieldInstruction
 * to wait on. Each line's text is picked from owner.gi's language checks. The last steps write the
 * player, opponent and pitcher setup into owner.gi before the "single" level loads.
 * Scene_01_04_02Generator has the same generator-and-enumerator shape, and both reach the shared
 * story_ep_01 instance only through an owner field set in their constructors.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class story_ep_01 : MonoBehaviour
{
    internal sealed partial class Scene_01_04_01Generator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        /// <summary>
        /// The story_ep_01 instance whose scTel and gi fields every step uses; it is passed on to
        /// each enumerator created by GetEnumerator.
        /// </summary>
        internal story_ep_01 owner;

        /// <summary>
        /// Stores the owning component so that enumerators created later can reach the story teller
        /// and game info objects.
        /// </summary>
        public Scene_01_04_01Generator(story_ep_01 self_)
        {
            owner = self_;
        }

        /// <summary>
        /// Each call returns a new enumerator built with the same owner, so every enumeration
        /// replays the scene from its first step rather than continuing an earlier run.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new Scene_01_04_01Enumerator(owner);
        }

        internal sealed partial class Scene_01_04_01Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Loop counter for the two array loops in case 52. It is a field rather than a local
            /// because all of MoveNext's work is split across separate calls.
            /// </summary>
            internal int i;

            /// <summary>
            /// Copy of the generator's owner. All scene actions go through owner.scTel, and all
            /// language checks and match settings go through owner.gi.
            /// </summary>
            internal story_ep_01 owner;

            public Scene_01_04_01Enumerator(story_ep_01 self_)
            {
                owner = self_;
            }

            /// <summary>
            /// Each call runs exactly one case, chosen by _state, and then returns. Yield(n, x)
            /// records n as the next case and hands x to Unity, which resumes this coroutine only
            /// once x finishes. Returning false ends the coroutine. Because every case hard-codes
            /// the number of the case after it, adding a step means renumbering every later case
            /// and its Yield target.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // Terminal state set by YieldDefault(1) in case 53, so any later MoveNext
                    // keeps reporting that the sequence is over.
                    case 1:
                        return false;
                    // First case of the scene, reached from the default branch after the first
                    // asset bundle has loaded. The scale is set and the story view is shown before
                    // the background coroutine starts.
                    case 2:
                        owner.scTel.SetSecondScale(1.25f);
                        owner.scTel.ShowStory();
                        // The background coroutine is started and its Coroutine is yielded, so no
                        // portrait or dialogue appears until the background step has finished.
                        return Yield(3, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.ShowBG(story_teller.LOCKER_ROOM)));
                    // The slide-in is started but not yielded. Only the fixed 0.3 second wait is
                    // yielded, so the next line of dialogue can begin while the slide animation
                    // may still be running.
                    case 3:
                        owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharLeft(story_teller.Anderson));
                        return Yield(4, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 4:
                        // The language choice used for every line: Korean when IsLangKr is true,
                        // otherwise English when IsLangEn is true, otherwise the Japanese text.
                        // IsLangKr is checked first, so it wins if both checks were ever true.
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn() ? "ハハ！今すぐ行って来てもらおうかな！" : "Ha ha! How about we go right now?")
                                : "하하! 지금 바로 갔다오는게 어때?"
                        );
                        // WaitSecondsOrTouch runs as a nested coroutine and is yielded, so the
                        // next case runs only after it completes. Most lines pass 10; a few, such
                        // as cases 24, 32 and 38, pass 5.
                        return Yield(5, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    // Steps from here on follow one two-case pattern. The even case clears the
                    // current text, starts a portrait change without waiting, and yields 0.3
                    // seconds. The odd case after it shows one line and yields WaitSecondsOrTouch.
                    case 5:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharCryRight(story_teller.VICTOR));
                        return Yield(6, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 6:
                        owner.scTel.TalkLeft1(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn() ? "約束は約束だからな" : "A promise is a promise.")
                                : "약속은 약속이니까."
                        );
                        return Yield(7, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    // SlideOutChar is started rather than an overlap, and it is followed by two
                    // waits: 0.3 seconds here and a WaitSecondsOrTouch(1) in case 8. Together they
                    // give a longer pause before a new character enters in case 9.
                    case 7:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.SlideOutChar());
                        return Yield(8, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    // This step shows no text. It only waits on WaitSecondsOrTouch with an
                    // argument of 1 before the next character slides in.
                    case 8:
                        return Yield(9, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)1)));
                    // A second SlideInCharLeft, this time with the BLACK constant. After this, the
                    // two speakers alternate through OverlapCharLeft and OverlapCharRight calls
                    // rather than new slide-ins.
                    case 9:
                        owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharLeft(story_teller.BLACK));
                        return Yield(10, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 10:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn() ? "お久しぶりです。 チームの雰囲気が、ずいぶん変わりましたね。" : "Long time, no see. The atmosphere seems to be different around here.")
                                : "오랜만입니다. 팀 분위기가 많이 바뀌었군요."
                        );
                        return Yield(11, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 11:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.SUNNY));
                        return Yield(12, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 12:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "あれ？ブラックが何でここに？ とにかく一歩遅かったね。 ビクターは、さっき出たばかりなの。"
                                    : "What is Alvarez doing here? Anyway, you came too late. Johnson just left."
                                )
                                : "블랙이 여긴 왠일? 아무튼 한 발 늦었네. 빅터는 방금 나갔어."
                        );
                        return Yield(13, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 13:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(14, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 14:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "今日はサニーさん、君に会いに来ました。 この前話した公演のチケットが手に入りましたので。"
                                    : "Actually, I'm here for you, Sunny. I got some tickets for the concert I told you about."
                                )
                                : "오늘은 써니양 때문에 왔습니다. 지난 번 이야기한 공연 티켓을 구했거든요."
                        );
                        return Yield(15, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 15:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.SUNNY));
                        return Yield(16, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    // TalkLeft4 is used here and in case 20, where most other left-side lines use
                    // TalkLeft2. The choice of Talk method changes per line, so it has to stay
                    // paired with its own text when lines are moved.
                    case 16:
                        owner.scTel.TalkLeft4(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn() ? "あーそれ？違う人と見るつもりよ" : "Oh that? I'm planning to see it with someone else.")
                                : "아 그거? 다른 사람이랑 볼 생각이야."
                        );
                        return Yield(17, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 17:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(18, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 18:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "違う人？誰ですか？"
                                    : "Someone else? Can I ask you who?"
                                )
                                : "다른 사람? 누구입니까?"
                        );
                        return Yield(19, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 19:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.SUNNY));
                        return Yield(20, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 20:
                        owner.scTel.TalkLeft4(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "あ・・・ほら、ここで紹介するわ。 今日うちに入団したエクスル。挨拶して"
                                    : "Oh, let me introduce him. This is Anderson, who joined our team today. Say hi."
                                )
                                : "아... 여기 소개할께. 오늘 입단한 엑슬이야. 인사해."
                        );
                        return Yield(21, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 21:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(22, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 22:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "ふん・・・ あなたがDr.アルファが10年ぶりに獲得したというルーキーですね？"
                                    : "Hmm… So, you're the first rookie that Dr. Alpha has recruited for over 10 years."
                                )
                                : "음.. 당신이 닥터 알파가 10년만에 영입한 신입이군요?"
                        );
                        return Yield(23, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 23:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
                        return Yield(24, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 24:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "おい、オレはただのルーキーじゃねぇよ。 もうビクターに勝ったんだぜ！"
                                    : "Hey, I'm not just a rookie. I'm the one who beat Johnson."
                                )
                                : "이봐.. 난 그냥 신입이 아니라고. 이미 빅터를 이긴 몸이란 말씀."
                        );
                        // Uses 5 instead of 10 as the WaitSecondsOrTouch argument, the same as
                        // cases 32, 38 and 46.
                        return Yield(25, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)5)));
                    case 25:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(26, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 26:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "ほーそれは少し驚きですね。 本当にビクターに勝ったのですか？"
                                    : "Hmm… That's surprising. You really beat Johnson?"
                                )
                                : "음... 그건 좀 놀라운 이야긴데요? 정말로 빅터를 이겼단 말입니까?"
                        );
                        return Yield(27, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 27:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
                        return Yield(28, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 28:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "あれあるじゃないか。 9球中3本を打てばどーだこーだっていうあれ"
                                    : "You know that thing he does… 'Hit 3 balls out of 9'…"
                                )
                                : "그거 있잖아. 9개중 3개를 치면 어쩌구 하는거..."
                        );
                        return Yield(29, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 29:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(30, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 30:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "ビクターのボールを3球も打ったのですね？ ルーキーなのに"
                                    : "You really hit 3 of his throws? And you're a rookie?"
                                )
                                : "빅터의 공을 3개나 쳤단 말이지요? 신입이면서."
                        );
                        return Yield(31, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 31:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharRight(story_teller.Anderson));
                        return Yield(32, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 32:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "言っただろう。 オレはただのルーキーじゃないってば！"
                                    : "I told you. I'm not a rookie."
                                )
                                : "거참 그냥 신입이 아니라니깐."
                        );
                        return Yield(33, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)5)));
                    case 33:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(34, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 34:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "まさか、手加減したのかな？ ビクターもずいぶん丸くなりましたね。 "
                                    : "Is he trying to motivate the new guy or something? Johnson must be getting soft."
                                )
                                : "신입의 기 살려주기인가? 빅터도 많이 물러졌군."
                        );
                        return Yield(35, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 35:
                        owner.scTel.ClearTalk();
                        // The Angry variant of the overlap call is used for the Anderson constant
                        // here and in cases 39 and 43. Other portrait changes in this scene use
                        // the plain variants.
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharAngryRight(story_teller.Anderson));
                        return Yield(36, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 36:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "お前、何をいってるんだ？ 手加減だと?！"
                                    : "What are you saying? You think he tried me cut me a slack?"
                                )
                                : "뭐라는거야? 녀석이 날 봐주기라도 했다는거야?"
                        );
                        return Yield(37, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 37:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(38, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 38:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "はい。昔のビクターなら想像もできませんよ。"
                                    : "Yeah. But that's something Johnson would never have done in the past."
                                )
                                : "네. 예전의 빅터라면 상상할 수도 없죠."
                        );
                        return Yield(39, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)5)));
                    case 39:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharAngryRight(story_teller.Anderson));
                        return Yield(40, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 40:
                        // TalkLeft5 appears only in this case. Its line is followed by the one
                        // SlideInCharAngryLeft in the scene, for the SUNNY constant, in case 41.
                        owner.scTel.TalkLeft5(
                                !owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "おい、メガネ！ どうやらオレの実力を見せなきゃいけないみてぇだな。 かかって来い！"
                                    : "Hey, four eyes! I'm gonna prove you wrong. Let's go!"
                                )
                                : "이봐 안경! 아무래도 직접 증명해줘야겠군. 덤벼보라구."
                        );
                        return Yield(41, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 41:
                        owner.scTel.ClearTalk();
                        // A slide-in is used here instead of an overlap, with the SUNNY constant
                        // and the Angry variant. The 0.3 second wait that follows is the same as
                        // in the overlap steps.
                        owner.scTel.StartCoroutine_Auto(owner.scTel.SlideInCharAngryLeft(story_teller.SUNNY));
                        return Yield(42, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 42:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "エクスル！ブラックはデュアルボールランキングN0.1なのよ。 あなたが戦える相手じゃないの！"
                                    : "Anderson!! Alvarez is the number 1 player in duel ball. He's too good for you!"
                                )
                                : "엑슬!! 블랙은 듀얼볼 랭킹 No.1 이란말야. 네 상대가 아니라구!"
                        );
                        return Yield(43, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 43:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharAngryRight(story_teller.Anderson));
                        return Yield(44, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 44:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "知るかそんなこと。 どーせNo.1は、オレのものさ。"
                                    : "I don't really care. The Number 1 spot is going to be mine, anyway."
                                )
                                : "알게뭐야. 어차피 No.1도 내 차지야."
                        );
                        return Yield(45, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 45:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(46, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 46:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn() ? "面白いですね。 それじゃ、お相手させていただきます。" : "Interesting. Okay, let's do it.")
                                : "재밌군요. 상대해 드리겠습니다."
                        );
                        return Yield(47, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)5)));
                    case 47:
                        owner.scTel.ClearTalk();
                        // Same angry overlap pattern as case 35, but with the SUNNY constant. The
                        // following line uses TalkLeft2.
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharAngryRight(story_teller.SUNNY));
                        return Yield(48, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 48:
                        owner.scTel.TalkLeft2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn() ? "ブラック！本気なの？！" : "Alvarez! Are you serious?")
                                : "블랙!! 진심이야?"
                        );
                        return Yield(49, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 49:
                        owner.scTel.ClearTalk();
                        owner.scTel.StartCoroutine_Auto(owner.scTel.OverlapCharLeft(story_teller.BLACK));
                        return Yield(50, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 50:
                        owner.scTel.TalkRight2(!owner.gi.IsLangKr()
                                ? (!owner.gi.IsLangEn()
                                    ? "はい、心配しないで下さい。 ほどほどにしておきますので。"
                                    : "Don't worry. I'm not gonna go too harsh on him."
                                )
                                : "걱정마세요. 심하게 하지는 않을테니까."
                        );
                        return Yield(51, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.WaitSecondsOrTouch((float)10)));
                    case 51:
                        owner.scTel.ClearTalk();
                        // Last portrait step. FadeOutChar is started without waiting, and only 0.3
                        // seconds are yielded before case 52 hides the story view.
                        owner.scTel.StartCoroutine_Auto(owner.scTel.FadeOutChar());
                        return Yield(52, (UnityEngine.YieldInstruction)new UnityEngine.WaitForSeconds(0.3f));
                    case 52:
                        // Runs in one call with no yield until the end: it hides the story, then
                        // rewrites the player, opponent and pitcher fields in owner.gi that the
                        // match scene loaded in case 53 will use.
                        owner.scTel.HideStory();
                        // The player's character is built by cloning the Anderson entry of
                        // originChars, and its HP is then set to 10.
                        owner.gi.curChar = owner.gi.originChars[story_teller.Anderson].Clone();
                        owner.gi.curChar.SetHP((byte)10);
                        owner.gi.curUser.name = "Anderson";
                        owner.gi.curUser.callTitle = "Rookie";
                        // The player gets a single-element slot array holding another clone of
                        // curChar, and selectedSlot 0 points at that only element.
                        owner.gi.slots = new CharInfo[1];
                        owner.gi.slots[0] = owner.gi.curChar.Clone();
                        owner.gi.selectedSlot = 0;
                        owner.gi.oppUser = null;
                        // A new UserInfo is built for the opponent. Its nation is copied from the
                        // current user, and its gold, dp, ranks and plus-stat values are all set
                        // explicitly here.
                        owner.gi.oppUser = new UserInfo();
                        owner.gi.oppUser.email = "Alvarez";
                        owner.gi.oppUser.passwd = "111111";
                        owner.gi.oppUser.name = "Alvarez";
                        owner.gi.oppUser.idType = 1;
                        owner.gi.oppUser.nation = owner.gi.curUser.nation;
                        owner.gi.oppUser.callTitle = "Homerun GOD";
                        owner.gi.oppUser.SetGold(99999);
                        owner.gi.oppUser.dp = 9999;
                        owner.gi.oppUser.worldRank = 1;
                        owner.gi.oppUser.localRank = 1;
                        owner.gi.oppUser.rivalRank = 1;
                        owner.gi.oppUser.SetPlusHP(0);
                        owner.gi.oppUser.SetPlusPow(0);
                        owner.gi.oppUser.SetPlusCon(0);
                        // Any earlier opponent slots are released one by one and their entries set
                        // to null before the array is dropped. The loop indexes every element up
                        // to the array length and calls Release on each one.
                        if (owner.gi.oppSlots != null)
                        {
                            i = 0;
                            // get_length returns the array's length. With one earlier slot, for
                            // example, the loop runs once with i = 0 and exits when i becomes 1.
                            while (i < UnityScript.Lang.Extensions.get_length((System.Array)owner.gi.oppSlots))
                            {
                                owner.gi.oppSlots[i].Release();
                                owner.gi.oppSlots[i] = null;
                                i = checked(i + 1);
                            }

                            owner.gi.oppSlots = null;
                        }

                        // The opponent always gets exactly one slot: a clone of the BLACK entry of
                        // originChars, given level 40 and power, contact and HP of 60 each.
                        owner.gi.oppSlots = new CharInfo[1];
                        owner.gi.oppSlots[0] = owner.gi.originChars[story_teller.BLACK].Clone();
                        owner.gi.oppSlots[0].lv = 40;
                        owner.gi.oppSlots[0].SetPower((byte)60);
                        owner.gi.oppSlots[0].SetContact((byte)60);
                        owner.gi.oppSlots[0].SetHP((byte)60);
                        // Six Pitching objects are created with lv 0 before DUMMY_SetPitching is
                        // called. Each of those calls receives an existing array element, so the
                        // elements have to exist first.
                        owner.gi.oppSlots[0].pitchings = new Pitching[6];
                        i = 0;
                        // The same loop shape as above; with a length of 6, i runs from 0 through
                        // 5, once for each element.
                        while (i < UnityScript.Lang.Extensions.get_length((System.Array)owner.gi.oppSlots[0].pitchings))
                        {
                            owner.gi.oppSlots[0].pitchings[i] = new Pitching();
                            owner.gi.oppSlots[0].pitchings[i].lv = 0;
                            i = checked(i + 1);
                        }

                        // Indices 0 to 5 each receive one named pitch, matching the six elements
                        // created above. Changing the array size means changing this list as well.
                        owner.gi.DUMMY_SetPitching(owner.gi.oppSlots[0].pitchings[0], "Four Seam");
                        owner.gi.DUMMY_SetPitching(owner.gi.oppSlots[0].pitchings[1], "Change Up");
                        owner.gi.DUMMY_SetPitching(owner.gi.oppSlots[0].pitchings[2], "Curve");
                        owner.gi.DUMMY_SetPitching(owner.gi.oppSlots[0].pitchings[3], "Two Seam");
                        owner.gi.DUMMY_SetPitching(owner.gi.oppSlots[0].pitchings[4], "Fork");
                        owner.gi.DUMMY_SetPitching(owner.gi.oppSlots[0].pitchings[5], "Knuckle");
                        // magicBalls is set to null for this opponent, so the opponent's slot has
                        // only the six pitches above.
                        owner.gi.oppSlots[0].magicBalls = null;
                        // A pitcherInfo left over from an earlier match is released and cleared
                        // before a new one is assigned below.
                        if (owner.gi.pitcherInfo != null)
                        {
                            owner.gi.pitcherInfo.Release();
                            owner.gi.pitcherInfo = null;
                        }

                        // oppSelSlot is set to 0, the only valid index of the one-element oppSlots
                        // array. pitcherInfo is then a clone of that slot, and pitcherName is read
                        // from it.
                        owner.gi.oppSelSlot = 0;
                        owner.gi.pitcherInfo = owner.gi.oppSlots[0].Clone();
                        owner.gi.pitcherInfo = owner.gi.oppSlots[owner.gi.oppSelSlot].Clone();
                        owner.gi.pitcherName = owner.gi.pitcherInfo.charName;
                        // Match settings for the next scene: stage name, versus-computer game
                        // mode, and pipAI set to true.
                        owner.gi.defaultStageName = "stage_z";
                        owner.gi.gameMode = game_info.GAMEMODE_VS_COM;
                        owner.gi.pipAI = true;
                        // Both scene names are stored on the story teller before the level
                        // changes: 01_04_01 as the current scene and 01_04_02 as the begin scene.
                        owner.scTel.SetCurScene("SCENE_01_04_01");
                        owner.scTel.SetBeginScene("SCENE_01_04_02");
                        // The second asset bundle is loaded as a yielded nested coroutine, so the
                        // level switch in case 53 happens only after that load step finishes.
                        return Yield(53, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_1_4b.ab")));
                    case 53:
                        // Switches Unity to the "single" level using the gi settings written in
                        // case 52. YieldDefault(1) then moves the state to 1, and returning false
                        // ends this coroutine immediately.
                        Application.LoadLevel("single");
                        YieldDefault(1);
                        return false;
                    default:
                        // Handles any state without its own case, including the state the
                        // enumerator starts in. Outside the "story" level it records this scene
                        // and sends StartFadeOut with the argument "Story" to components on the
                        // main camera's GameObject. It then ends without showing any dialogue.
                        if (UnityEngine.Application.loadedLevelName != "story")
                        {
                            owner.scTel.SetCurScene("SCENE_01_04_01");
                            Camera.main.SendMessage("StartFadeOut", (object)"Story");
                            return false;
                        }

                        // Inside the "story" level, the first asset bundle is loaded as a yielded
                        // coroutine, and the scene itself begins at case 2 once that load
                        // finishes.
                        return Yield(2, (UnityEngine.YieldInstruction)owner.scTel.StartCoroutine_Auto(owner.scTel.LoadRes("story_1_4a.ab")));
                }
            }
        }
    }

    [System.Serializable]
    internal sealed partial class Scene_01_04_02Generator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        /// <summary>
        /// The story_ep_01 instance that each enumerator from this generator receives in its
        /// constructor.
        /// </summary>
        internal story_ep_01 owner;

        /// <summary>
        /// Stores the owning component for the enumerators that GetEnumerator creates later.
        /// </summary>
        public Scene_01_04_02Generator(story_ep_01 self_)
        {
            owner = self_;
        }

        /// <summary>
        /// Each call builds a new Scene_01_04_02Enumerator with the same owner, so enumerations do
        /// not share state.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new Scene_01_04_02Enumerator(owner);
        }

        [System.Serializable]
        internal sealed partial class Scene_01_04_02Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Set only by the constructor below; it is the sole link from this enumerator back to
            /// the owning story_ep_01.
            /// </summary>
            internal story_ep_01 owner;

            /// <summary>
            /// Stores the owner passed in by Scene_01_04_02Generator.GetEnumerator.
            /// </summary>
            public Scene_01_04_02Enumerator(story_ep_01 self_)
            {
                owner = self_;
            }
        }
    }
}
