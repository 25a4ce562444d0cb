/*
 * Scripts the first two chapters of story episode 3 as Unity coroutines that drive the shared
 * story_teller (scTel) and game_info (gi) objects. Each dialogue scene shows localized lines,
 * waits for each to finish, and hands control on by scene name: SCENE_03_01_02 leads into
 * SCENE_03_01_03, which records scene markers and starts the match. SCENE_03_01_04 takes the match
 * result and handles a loss, or a win with rewards, saving and a next/retry/exit choice.
 * SCENE_03_02_01 plays a cutscene, then rebuilds the player, opponent and pitcher state in gi
 * before loading the "single" level. Scene markers are always set before the fade-out or level
 * load that follows them.
 */
using System.Collections;
using UnityEngine;

public partial class story_ep_03 : MonoBehaviour {

    /// <summary>
    /// Plain lines follow a fixed pattern: show the text, wait until WaitForTouch completes, then
    /// ClearTalk so the next line starts on an empty box.
    /// </summary>
    public IEnumerator SCENE_03_01_02() {
        scTel.SetSecondScale(1f);
        scTel.ShowStory();
        bgm.PlayBGM("spec_ambient");
        yield return scTel.StartCoroutine(scTel.FadeInChar(story_teller.CELIANA));

        // Every string picks Korean when IsLangKr is true, otherwise English when IsLangEn is
        // true, and falls back to Japanese in all other cases.
        scTel.TalkRight6(gi.IsLangKr() ? "후후후. 오랜만이군. 썩어 문드러진 관중들의 거친 숨결..." : gi.IsLangEn() ? "Ha ha, it's been a while since I heard the heavy clamor of the crowd." : "フフフ、久しぶりだわ。観衆達の荒い息遣い。");
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        yield return scTel.StartCoroutine(scTel.FadeOutChar());

        // The Slide/Overlap calls are each yielded to completion, so the exchange always plays in
        // this order, alternating between the left and right speakers.
        yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "셀리아나!? 당신은 선수 라이선스가 없다고 들었는데 어떻게...?" : gi.IsLangEn() ? "Seliana, I heard you don't even have a player's license. How did you…?" : "セリアナ、あなたは選手ライセンスがないと聞いているけど、どうやって・・・", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.CELIANA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "네가 오메가의 수양딸이구나. 얘야. 남의 일에 신경끄렴." : gi.IsLangEn() ? "So you're Omega's adopted daughter. I suggest you mind your own business." : "あら、あなたがオメガが引き取った娘なのね。大人のことに子供が口を出すんじゃないわ。", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "그러죠. 어차피 당신은 여기까지 일테니까요." : gi.IsLangEn() ? "All right. This will be your last match anyway." : "そうですよね。どうせあなたはここで終わりですもの。", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.CELIANA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "왜 사람들이 나를 마그마라 부르는지 보여줘야 겠구나." : gi.IsLangEn() ? "I'll show you why I'm called Magma." : "どうしてみんなが私をマグマって呼ぶのか見せてあげなきゃだめなようね", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "글쎄요. 머리색 때문인가요?" : gi.IsLangEn() ? "Hmm. Is that because of your hair color?" : "えーと、髪の色のせいでしょうか？", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.CELIANA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "후후후... 신선한 시궁창에서 갓 기어나온 듯한 마음씨구나." : gi.IsLangEn() ? "Ha ha ha… You're like a mouse that just crawled out of the sewer." : "フフフ、ドブから出てきたネズミのような心使いありがたくいただくわ。", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "(무슨 소린지...)" : gi.IsLangEn() ? "(What is she saying…?)" : "(何のことだか‥‥）", 0f));
        yield return scTel.StartCoroutine(scTel.FadeOutChar());

        // The story UI is hidden and the music stopped before the next scene is invoked by name
        // through SendMessage on this object.
        scTel.HideStory();
        bgm.StopBGM();
        SendMessage("SCENE_03_01_03");
    }

    /// <summary>
    /// Shows the tip for this scene, then records SCENE_03_01_03 as current and SCENE_03_01_04 as
    /// the end scene before StartGame is sent to the main camera.
    /// </summary>
    public IEnumerator SCENE_03_01_03() {
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_03_01_03"));
        scTel.SetCurScene("SCENE_03_01_03");
        scTel.SetEndScene("SCENE_03_01_04");
        // The goal text uses the same Korean/English/Japanese selection as the dialogue.
        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "셀리아나를 쓰러트려라!" : gi.IsLangEn() ? "Beat Seliana" : "セリアナを倒せ！", 0);
        Camera.main.SendMessage("StartGame");
    }

    /// <summary>
    /// winLevel 0 runs the loss branch and 1 to 4 run the win branch. Any other value matches no
    /// case and drops straight to the final HideStory.
    /// </summary>
    public IEnumerator SCENE_03_01_04(int winLevel) {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();

        switch (winLevel) {
        case 0:
            yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.CELIANA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "후후후. 내가 제대로 노려친 공격을 버틴 선수는 없지." : gi.IsLangEn() ? "Ha ha ha. No one has ever endured my precise attacks." : "フフ、私が狙い打った攻撃を返した選手はだれもいないわ", 0f));
            // Opens the challenge prompt through gi.thisObj, then polls gi.isInputAvail once per
            // frame until the player has answered.
            gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail) {
                yield return null;
            }
            yield return scTel.StartCoroutine(scTel.FadeOutChar());

            // Choice 1 sets up a replay: current scene SCENE_03_01_01 and begin scene
            // SCENE_03_01_03 are recorded before fading out with "OnVSGameOver". Any other answer
            // fades back to "Story".
            if (gi.dlgChoiceNum == 1) {
                scTel.HideStory();
                scTel.SetCurScene("SCENE_03_01_01");
                scTel.SetBeginScene("SCENE_03_01_03");
                Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                yield break;
            }
            Camera.main.SendMessage("StartFadeOut", "Story");
            break;

        case 1:
        case 2:
        case 3:
        case 4:
            yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.CELIANA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "운이 좋구나. 지옥 문턱에서 살아났어." : gi.IsLangEn() ? "Consider yourself lucky. You just escaped the gates of hell." : "運がいいのね。地獄の入り口から戻って来るなんて。", 0f));
            yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "승부를 운에 맡기는 겁니까? 덕분에 제가 승리했네요." : gi.IsLangEn() ? "Hey, are you just leaving everything to luck? Thanks to you, I won." : "勝負を運に任しているのですか？おかげさまで私が勝ちましたね。", 0f));
            yield return scTel.StartCoroutine(scTel.FadeOutChar());

            Camera.main.SendMessage("HideStrikeZone");
            scTel.HideStory();

            // Raises the clear flag at index 2 to at least 1 and never lowers a higher value.
            if (gi.storyClearFlags[2] < 1) gi.storyClearFlags[2] = 1;

            string reward = string.Empty;
            // Rewards are granted only when winLevel beats the archived best at (2, 0). For
            // example, stored 2 and winLevel 3 grants rewards and stores 3; a later winLevel 2 or
            // 3 gets only the already-rewarded text.
            if (gi.GetStoryArchive(2, 0) < winLevel) {
                reward += RewardChapterClear(0, winLevel);
                reward += RewardEpisodeClear(0, winLevel);
                reward += RewardAllGold(0, winLevel);
                // When offline, a note is appended to the reward text, but the archive is still
                // updated below.
                if (!gi.isOnline) reward += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
                gi.SetStoryArchive(2, 0, winLevel);
            } else {
                reward += gi.GetText(gi.TXT_REWARD_ALREADY);
            }
            // Story info is saved on both paths, so the clear flag is persisted even when no
            // reward is given.
            gi.SaveStoryInfo();

            // The result dialog takes a zero-based level, so winLevel 1 to 4 becomes 0 to 3.
            yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel - 1, reward));

            int choice = gi.dlgChoiceNum;
            // NEXT, RETRY and EXIT all set selectedEpisode 2 and selectedChapter 1 and save. They
            // then differ only in the scene markers and the fade-out target.
            if (choice == story_dlg_result.NEXT) {
                gi.selectedEpisode = 2;
                gi.selectedChapter = 1;
                gi.SaveStoryInfo();
                // The direct scene tells the story flow to continue with chapter 2's opening scene
                // after the fade.
                scTel.SetDirectScene("SCENE_03_02_01");
                Camera.main.SendMessage("StartFadeOut", "Story");
                yield break;
            }
            if (choice == story_dlg_result.RETRY) {
                gi.selectedEpisode = 2;
                gi.selectedChapter = 1;
                gi.SaveStoryInfo();
                scTel.HideStory();
                // Uses the same markers as the retry after a loss in case 0.
                scTel.SetCurScene("SCENE_03_01_01");
                scTel.SetBeginScene("SCENE_03_01_03");
                Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                yield break;
            }
            if (choice == story_dlg_result.EXIT) {
                gi.selectedEpisode = 2;
                gi.selectedChapter = 1;
                gi.SaveStoryInfo();
                // A null direct scene leaves no scene queued after the fade back to "Story".
                scTel.SetDirectScene(null);
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            break;
        }

        // Reached after the loss branch's "Story" fade, after EXIT or an unmatched choice, and for
        // out-of-range winLevel values. The yield break paths skip it.
        scTel.HideStory();
    }

    public IEnumerator SCENE_03_02_01() {
        // The first bundle must finish loading before the background and portraits below are
        // shown.
        yield return scTel.StartCoroutine(scTel.LoadRes("story_3_2a.ab"));

        scTel.SetSecondScale(1f);
        scTel.ShowStory();
        yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.BLACK_OFFICE));

        yield return scTel.StartCoroutine(scTel.FadeInLeft(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그 녀석은 결국 출전했더군." : gi.IsLangEn() ? "So, the kid made it to the competition." : "結局、あいつは出場しましたよね。", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "죄송합니다. 제가 일을 꼼꼼히 처리하지 못해서." : gi.IsLangEn() ? "I'm sorry. It's all my fault." : "も、申し訳ありません。僕のミスです。", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "상관없다. 어차피 우리 계획엔 차질이 없을거야." : gi.IsLangEn() ? "Doesn't matter. This doesn't change our plans anyway." : "構いませんよ。僕たちの計画にはなんの支障もありませんから。", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "오메가는 최선을 다하겠지. 체스판의 말이 된줄도 모르고." : gi.IsLangEn() ? "Omega will struggle to win, not knowing he's just a piece on the chessboard." : "オメガは自分がチェスの駒だとは知らずに、全力を尽くすでしょう。", 0f));
        yield return scTel.StartCoroutine(scTel.FadeOutChar());
        yield return scTel.StartCoroutine(scTel.HideBG());
        yield return scTel.StartCoroutine(scTel.FadeInBG(story_teller.STADIUM));

        bgm.PlayBGM("spec_ambient");
        yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "16강 3번째 경기가 펼쳐집니다." : gi.IsLangEn() ? "Now, the third match for the Top 16 will begin." : "TOP16、第3試合が今から始まります。", 0f));

        scTel.TalkRight2(gi.IsLangKr() ? "먼저 카오스 구단의 날쌘돌이 트웰브 선수입니다!" : gi.IsLangEn() ? "First, it's Twelve the Swift from Team Chaos." : "まずは、カオス球団のすばしっこいトゥエルブ選手です。");
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();

        scTel.TalkRight2(gi.IsLangKr() ? "이에 맞설 상대는 하이랜더 구단의 특급 유망주 루나 선수입니다." : gi.IsLangEn() ? "His opponent will be Luna, a rising star from Team Highlander." : "トゥエルブ選手の相手はハイランダー球団のルーキー、ルナ選手。");
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();

        scTel.TalkRight2(gi.IsLangKr() ? "두 선수 모두 신인이죠? 다음 세대를 이끌 듀얼볼 신인들을 지켜보시죠." : gi.IsLangEn() ? "These two players are both rookies. Let's enjoy the match between these two opponents who will become next generation legends of the sport." : "両選手ともルーキーですね。これからのデュエルボールを支えていくルーキーたちの対決です。");
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();

        scTel.HideStory();
        bgm.StopBGM();

        // Sets the player up as Twelve: a clone of the stock character with HP 65, power 20 and
        // contact 30. The slot list is replaced by a single clone, and slot 0 is selected.
        gi.curUser.name = "Twelve";
        gi.curChar = gi.originChars[story_teller.TWELVE].Clone();
        gi.curChar.SetHP(65);
        gi.curChar.SetPower(20);
        gi.curChar.SetContact(30);
        gi.slots = new CharInfo[1];
        gi.slots[0] = gi.curChar.Clone();
        gi.selectedSlot = 0;

        // Replaces the opponent profile with a new UserInfo with fixed values, copying only the
        // nation from the current user.
        gi.oppUser = null;
        gi.oppUser = new UserInfo();
        gi.oppUser.email = "Luna";
        gi.oppUser.passwd = "111111";
        gi.oppUser.name = "Luna";
        gi.oppUser.idType = 1;
        gi.oppUser.nation = gi.curUser.nation;
        gi.oppUser.callTitle = "Rookie";
        gi.oppUser.SetGold(99999);
        gi.oppUser.dp = 9999;
        gi.oppUser.worldRank = 8;
        gi.oppUser.localRank = 1;
        gi.oppUser.rivalRank = 1;

        // Any earlier opponent slots are released one by one and dropped before the new
        // single-slot array is built.
        if (gi.oppSlots != null) {
            for (int i = 0; i < gi.oppSlots.Length; i++) {
                gi.oppSlots[i].Release();
                gi.oppSlots[i] = null;
            }
            gi.oppSlots = null;
        }
        gi.oppSlots = new CharInfo[1];
        // The opponent character is cloned from the entry at story_teller.SUNNY and then given
        // level 30, power 20, contact 40 and HP 1.
        gi.oppSlots[0] = gi.originChars[story_teller.SUNNY].Clone();
        gi.oppSlots[0].lv = 30;
        gi.oppSlots[0].SetPower(20);
        gi.oppSlots[0].SetContact(40);
        gi.oppSlots[0].SetHP(1);
        // Four pitch entries are created at level 0 before DUMMY_SetPitching assigns each one by
        // name. magicBalls is cleared afterwards.
        gi.oppSlots[0].pitchings = new Pitching[4];
        for (int i = 0; i < gi.oppSlots[0].pitchings.Length; i++) {
            gi.oppSlots[0].pitchings[i] = new Pitching();
            gi.oppSlots[0].pitchings[i].lv = 0;
        }
        gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[0], "Two Seam");
        gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[1], "Curve");
        gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[2], "Slider");
        gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[3], "Screw");
        gi.oppSlots[0].magicBalls = null;

        // The previous pitcherInfo is released before it is replaced by a clone of the selected
        // opponent slot.
        if (gi.pitcherInfo != null) {
            gi.pitcherInfo.Release();
            gi.pitcherInfo = null;
        }
        gi.oppSelSlot = 0;
        gi.pitcherInfo = gi.oppSlots[0].Clone();
        gi.pitcherInfo = gi.oppSlots[gi.oppSelSlot].Clone();
        // The pitcher name is read from the clone, so it matches the opponent slot 0 configured
        // above.
        gi.pitcherName = gi.pitcherInfo.charName;

        // Fixes the stage, sets play against the computer and turns on pipAI for this match.
        gi.defaultStageName = "stage_d";
        gi.gameMode = game_info.GAMEMODE_VS_COM;
        gi.pipAI = true;

        // The scene markers and the second bundle are set up before LoadLevel, which is the last
        // step so that all gi state is in place when the "single" level loads.
        scTel.SetCurScene("SCENE_03_02_01");
        scTel.SetBeginScene("SCENE_03_02_02");
        yield return scTel.StartCoroutine(scTel.LoadRes("story_3_2b.ab"));

        Application.LoadLevel("single");
    }

    /// <summary>
    /// Runs the same dialogue-then-handoff sequence as SCENE_03_01_02, this time between Luna and
    /// Twelve.
    /// </summary>
    public IEnumerator SCENE_03_02_02() {
        scTel.SetSecondScale(1f);
        scTel.ShowStory();
        bgm.PlayBGM("spec_ambient");

        yield return scTel.StartCoroutine(scTel.SlideInRight(story_teller.LUNA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "후훗. 16강 상대가 귀여운 원숭이라니 ♥" : gi.IsLangEn() ? "Ha ha… My opponent is a cute monkey ♥" : "あら、Top16の相手がかわいいおサルさんなんて♥", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "끙... 애완동물 취급하지 말란 말이다!" : gi.IsLangEn() ? "Oh… Wait, I-I'm not a pet!" : "くぅ・・・ペット扱いしないでくれ", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.LUNA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "조그만게 화내는 모습이 꽤 귀여운걸?" : gi.IsLangEn() ? "How adorable! Oh, I'm sorry, it's just… You're so petite." : "ちっちゃくて怒ってる姿も超かわいい", 0f));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "끄윽... 난 귀엽고 뭐 그런게 아니라고." : gi.IsLangEn() ? "No…! P-petite?" : "くそ・・・オレはかわいくなんかねぇよ！", 0f));
        yield return scTel.StartCoroutine(scTel.FadeOutChar());

        scTel.HideStory();
        bgm.StopBGM();
        SendMessage("SCENE_03_02_03");
    }

    /// <summary>
    /// Mirrors SCENE_03_01_03 for chapter 2, recording SCENE_03_02_04 as the end scene before the
    /// match starts.
    /// </summary>
    public IEnumerator SCENE_03_02_03() {
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_03_02_03"));
        scTel.SetCurScene("SCENE_03_02_03");
        scTel.SetEndScene("SCENE_03_02_04");
        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "루나를 쓰러트려라!" : gi.IsLangEn() ? "Beat Luna" : "ルナを倒せ！", 0);
        Camera.main.SendMessage("StartGame");
    }
}
