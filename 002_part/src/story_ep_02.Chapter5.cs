/*
 * Plays chapter 2-5 of the story as three coroutines that drive the shared story teller `scTel`,
 * music player `bgm` and game state `gi`. SCENE_02_05_01 plays the department-store, donut-shop
 * and bag-shop cutscenes. It then fills `gi` with batter, pitcher, pitches, stage and mode,
 * records scene names on `scTel` and loads the "single" level. on_chapter_02_05_02 plays the
 * pre-match dialogue, collapses the camera view while the opponent's score is narrated, then shows
 * the goal and sends StartGame to the main camera. on_chapter_02_05_03 turns a win level into a
 * story id that picks the music, bundle and overlay, and records follow-up scene names only for
 * level 1.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_02 : MonoBehaviour
{
    /// <summary>
    /// Each step is wrapped in `yield return StartCoroutine(...)`, so one step finishes before the
    /// next starts and the dialogue plays strictly in the written order.
    /// </summary>
    public virtual IEnumerator SCENE_02_05_01()
    {
        // The bundle load is awaited, so the background and character calls below start only after
        // it returns.
        yield return StartCoroutine(scTel.LoadRes("story_2_5a.ab"));
        scTel.SetSecondScale(1.0f);
        scTel.ShowStory();
        bgm.PlayBGM("department");
        yield return StartCoroutine(scTel.ShowBG(story_teller.DEPARTMENT));
        // Every spoken line uses the same nested conditional: Korean if `IsLangKr()`, otherwise
        // English if `IsLangEn()`, otherwise Japanese. Any language that is neither Korean nor
        // English therefore gets the Japanese text.
        yield return StartCoroutine(scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 4, gi.IsLangKr() ? "대체 뭘 더 사려는거야? 구두 세 켤레, 옷 다섯 벌, 화장품, 악세서@#%&*..." : (gi.IsLangEn() ? "What the hell are you looking for? 3 shoes, 5 dresses, cosmetics, accessories…" : "ま、また買うの？どれだけ買うの？くつ3足に、服5着、化粧品にアクセ・・@#%&*…")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_CRY, 4, gi.IsLangKr() ? "뭘 더 사겠다는거야?" : (gi.IsLangEn() ? "What more do you want?" : "これ以上何を買うって言うんだ？！")));
        yield return StartCoroutine(scTel.FadeOutChar());
        yield return StartCoroutine(scTel.SlideInRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "아직 반도 못 샀단 말야. 엄살은.." : (gi.IsLangEn() ? "I bought half from my shopping list. Don't be such a crybaby." : "まだ半分も買ってないのに。大げさなこと言わないで")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "더 이상은 배고파서 안되겠어. 난 뭘 좀 먹고 올테니 이따 여기서 만나자구." : (gi.IsLangEn() ? "I'm too hungry. I'm going to get something to eat, so let's meet here again." : "これ以上はお腹がすいて無理。オレは何か食べて来るから、後でここで待ち合わせしようぜ。")));
        yield return StartCoroutine(scTel.SlideOutChar());
        yield return StartCoroutine(scTel.HideBG());
        bgm.StopBGM();
        yield return StartCoroutine(scTel.ShowBG(story_teller.DONUTS_SHOP));
        yield return StartCoroutine(scTel.Explain(gi.IsLangKr() ? "마지막 남은 스페셜 도너츠를 향해 두 사람이 동시에 달려들었다." : (gi.IsLangEn() ? "Two people rushed at the last special donut remaining." : "最後に残ったスペシャルドーナツに向かって2人は同時に走ってきた。")));
        // `WaitForTouch` keeps this narration up until the player taps. The later
        // `WaitSecondsOrTouch(5.0f)` also ends on its own after five seconds.
        yield return StartCoroutine(scTel.WaitForTouch());
        yield return StartCoroutine(scTel.HideExplain());
        yield return StartCoroutine(scTel.FadeInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "아." : (gi.IsLangEn() ? "Oh." : "あ、")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "아.. 이런." : (gi.IsLangEn() ? "Hmm…" : "あ・・・あら")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "(응? 귀여운 아이네..)" : (gi.IsLangEn() ? "(Oh, she's kind of cute…)" : "(うん？かわいい子ね！)")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_CRY, 2, gi.IsLangKr() ? "(무척 아깝지만 할 수 없지)" : (gi.IsLangEn() ? "(I'm dying for a donut, but I'll let the lady keep it." : "(もったいないけど、仕方ねぇーな）")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "내가 양보할께. 참고로 이 도넛에는 에스프레소 더블샷을 추천하겠어." : (gi.IsLangEn() ? "You can have it. By the way, I recommend a double espresso with this donut." : "オレが譲るよ。ちなみにこのドーナツにはエスプレッソダブルショットをオススメする。")));
        yield return StartCoroutine(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, "..."));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그럼 이만." : (gi.IsLangEn() ? "Well, I gotta go." : "それじゃ。")));
        yield return StartCoroutine(scTel.SlideOutChar());
        yield return StartCoroutine(scTel.FadeInRight(story_teller.WINDY, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "엑슬. 의외로 친절한 녀석인가?" : (gi.IsLangEn() ? "Anderson. He's more kind than I thought." : "エクスル、意外と親切な人なのかな？")));
        yield return StartCoroutine(scTel.FadeOutChar());
        // The background is hidden before the "meanwhile" narration, so that text appears with no
        // scene behind it. The next background is then brought in with `FadeInBG` rather than
        // `ShowBG`.
        yield return StartCoroutine(scTel.HideBG());
        yield return StartCoroutine(scTel.Explain(gi.IsLangKr() ? "한편 백화점의 어느 명품 매장에서 신상 가방을 한정 판매 하고 있었다." : (gi.IsLangEn() ? "Meanwhile, a limited edition bag was being sold at the department of luxury goods." : "一方、デパートのあるブランドショップでは新商品のバックの限定販売が行われていた。")));
        yield return StartCoroutine(scTel.WaitSecondsOrTouch(5.0f));
        yield return StartCoroutine(scTel.HideExplain());
        yield return StartCoroutine(scTel.FadeInBG(story_teller.BAG_SHOP));
        yield return StartCoroutine(scTel.Explain(gi.IsLangKr() ? "마지막 남은 신상 명품백을 향해 두 사람이 동시에 달려들었다." : (gi.IsLangEn() ? "Two people rushed at the last new bag remaining." : "最後の1品を巡り、2人が同時に走ってきた。")));
        yield return StartCoroutine(scTel.WaitForTouch());
        yield return StartCoroutine(scTel.HideExplain());
        yield return StartCoroutine(scTel.FadeInRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 1, gi.IsLangKr() ? "놓지 못해? 내가 먼저야!" : (gi.IsLangEn() ? "Let go! I grabbed this first!" : "はなして！あたしが先なの！")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "제가 먼저인거 같은데요? 가방이 상합니다. 놓으시지요." : (gi.IsLangEn() ? "No, I grabbed it before you did. You'll damage the bag. Please let go." : "私の方が先だと思いますが？このままだとカバンが壊れますよ。はなしてください。")));
        yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "힘으로는 내가 이길텐데? 니가 놓는게 나을걸." : (gi.IsLangEn() ? "I think I'm stronger than you are. I suggest you let go of it." : "力ではあたしが勝つわよ。あなたがはなした方がいいと思うんだけど・・・")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "정말 그럴까요? 듀얼볼로 승부하시죠." : (gi.IsLangEn() ? "You really think so? Let's try a game of duel ball." : "本当にそう思いますか？デュエルボールで勝負しましょう。")));
        yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "듀얼볼? 너도 듀얼볼 선수야?" : (gi.IsLangEn() ? "Duel ball? You play duel ball, too?" : "デュエルボール？あなたもデュエルボールの選手なの？")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "소개가 늦었군요. 카오스팀의 윈디라고 합니다." : (gi.IsLangEn() ? "Let me introduce myself. I'm Windy from Team Chaos." : "紹介が遅れましたね。私、カオスチームのウィンディーと申します。")));
        yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "그럼 얘기가 빠르군. 누구 힘이 센지! 누가 멀리치나 해보자구!" : (gi.IsLangEn() ? "Kind of late, don't you think? Okay then. Let's find out who is stronger and can send the ball further!" : "そしたら、話は早い！誰の力が強いか！誰が遠くまで飛ばせるかやってみましょう！")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "좋습니다. 좋은 곳을 알고 있으니 함께 가시죠." : (gi.IsLangEn() ? "All right. I know a good place, so follow me." : "いいですよ。私がいい所を知っていますので、一緒に行きましょう。")));
        yield return StartCoroutine(scTel.FadeOutChar());
        yield return StartCoroutine(scTel.HideBG());
        // With the story hidden, the remaining lines prepare the match: Windy bats and Sunny
        // pitches.
        scTel.HideStory();
        // Both characters are taken through `Clone()` rather than by assigning the `originChars`
        // entries directly. The `as CharInfo` cast yields null if `Clone()` returns another type.
        gi.curChar = gi.originChars[story_teller.WINDY].Clone() as CharInfo;
        gi.pitcherInfo = gi.originChars[story_teller.SUNNY].Clone() as CharInfo;
        // The pitcher name is read from the cloned pitcher info, so it follows whatever `charName`
        // the `SUNNY` entry holds.
        gi.pitcherName = gi.pitcherInfo.charName;
        // The roster is a single slot holding another clone of the current character, and
        // `selectedSlot` 0 points at it.
        gi.slots = new CharInfo[1];
        gi.slots[0] = gi.curChar.Clone() as CharInfo;
        gi.selectedSlot = 0;
        // Exactly four pitches are allocated. Each slot gets a fresh `Pitching` at `lv` 0 before
        // `DUMMY_SetPitching` assigns its name, so no element is null when it is named.
        gi.pitcherInfo.pitchings = new Pitching[4];
        for(var i = 0; i < gi.pitcherInfo.pitchings.Length; i++)
        {
            gi.pitcherInfo.pitchings[i] = new Pitching();
            gi.pitcherInfo.pitchings[i].lv = 0;
        }
        gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Change Up");
        gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[1], "Two Seam");
        gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[2], "Fork");
        gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[3], "Slider");
        // `magicBalls` is set to null, so the pitcher has no magic balls for this match.
        gi.pitcherInfo.magicBalls = null;
        gi.defaultStageName = "stage_b";
        // The next scene (SCENE_02_05_02) and the current one are recorded on `scTel` before the
        // level switch.
        scTel.SetBeginScene("SCENE_02_05_02");
        scTel.SetCurScene("SCENE_02_05_01");
        gi.gameMode = game_info.GAMEMODE_SINGLE;
        // The second bundle is awaited before the "single" level is loaded.
        yield return StartCoroutine(scTel.LoadRes("story_2_5b.ab"));
        // `Application.LoadLevel` is Unity's older scene-loading call, and it replaces the current
        // scene with "single".
        Application.LoadLevel("single");
    }
    /// <summary>
    /// Runs the dialogue before Windy's turn and passes control to the game through the main
    /// camera.
    /// </summary>
    public virtual IEnumerator on_chapter_02_05_02()
    {
        scTel.ShowStory();
        yield return StartCoroutine(scTel.FadeInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "특별 룰을 제안하겠어요." : (gi.IsLangEn() ? "I'm going to offer you a special rule." : "特別ルールを提案します。")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "뭐든 상관없어. 마음대로 정해보라구." : (gi.IsLangEn() ? "Yeah, whatever. Do as you wish." : "なんでも構わない。好きに決めて")));
        yield return StartCoroutine(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "10개의 볼을 던져서 파울,안타,홈런 상관없이 오로지 비거리만 합산해서 점수를 내는게 어때요?" : (gi.IsLangEn() ? "How about we calculate the total distance of 10 balls wihout considering fouls, hits, or homeruns?" : "10球を投げてファウル、ヒット、ホームラン関係なく、ただ飛距離だけを足して点数をつけるのはどうでしょうか？")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "어쨌건 멀리치기만 하면 된다는거지? 그런거 우습다구." : (gi.IsLangEn() ? "So, I just need to hit it far? That's easy." : "とにかく遠くに飛ばせばいいってことよね？そんなの簡単、簡単。")));
        yield return StartCoroutine(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "먼저 하시죠." : (gi.IsLangEn() ? "You go first." : "じゃあ、お先にどうぞ")));
        yield return StartCoroutine(scTel.FadeOutChar());
        // `SendMessage` calls `StartFadeOut` on components of the main camera's GameObject,
        // passing an empty string. The one-second wait that follows gives the fade time to play.
        Camera.main.SendMessage("StartFadeOut", string.Empty);
        yield return new WaitForSeconds(1);
        // `Rect` is a struct, so it is read, changed and assigned back. Width 0 collapses the
        // viewport, and the camera shows nothing while Sunny's result is narrated.
        Rect rect = Camera.main.rect;
        rect.width = 0.0f;
        Camera.main.rect = rect;
        yield return StartCoroutine(scTel.WaitSecondsOrTouch(1.0f));
        // Sunny's 4,499 ft total is only narrated here, not played out.
        yield return StartCoroutine(scTel.Explain(gi.IsLangKr() ? "써니가 먼저 10개의 공을 쳤고 합계 4,499ft를 기록했다." : (gi.IsLangEn() ? "Sunny hits 10 balls and scores 4,499 ft.." : "サニーが先に10球を打ち、合計4,499ftを記録した。")));
        yield return StartCoroutine(scTel.WaitSecondsOrTouch(5.0f));
        yield return StartCoroutine(scTel.HideExplain());
        // The fade-in is requested, and then the viewport width is restored to 1. Only the width
        // is touched; `x`, `y` and `height` stay as they were.
        Camera.main.SendMessage("StartFadeIn", string.Empty);
        rect = Camera.main.rect;
        rect.width = 1;
        Camera.main.rect = rect;
        yield return new WaitForSeconds(1);
        // The target, 4,500 ft, is one foot more than the narrated 4,499 ft. That goal is repeated
        // in the tip below.
        yield return StartCoroutine(scTel.FadeInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "제가 4,500ft를 넘기면 가방은 제 차지입니다." : (gi.IsLangEn() ? "If my score is higher than 4,500 ft., this bag is mine." : "私が4,500ftを越せば、バックは私のものになりますね。")));
        yield return StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "그런 일은 없을 거 같은데?" : (gi.IsLangEn() ? "That's not gonna happen." : "そんなことない、ない")));
        yield return StartCoroutine(scTel.FadeOutChar());
        scTel.HideStory();
        yield return StartCoroutine(scTel.ShowDlgTip("SCENE_02_05_02"));
        // The goal text is shown through `GetTrip().ShowGoalTip` with the value 10.
        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "합계 4,500ft 이상" : (gi.IsLangEn() ? "More than 4,500 ft. in total." : "合計4,500ft以上"), 10);
        // The current and end scenes are recorded before StartGame is sent, so they are set by the
        // time the game begins.
        scTel.SetCurScene("SCENE_02_05_02");
        scTel.SetEndScene("SCENE_02_05_03");
        Camera.main.SendMessage("StartGame");
    }
    /// <summary>
    /// Chooses the follow-up story from `winLevel`. The level selects the music, the bundle and the
    /// friends overlay.
    /// </summary>
    public virtual IEnumerator on_chapter_02_05_03(int winLevel)
    {
        var lv = winLevel;
        // Values of 1 or less are raised to 1. Example: `winLevel` 0 gives `lv` 1 and id
        // "story_1", while `winLevel` 3 gives "story_3".
        if(lv <= 1) lv = 1;
        var story_id = "story_" + lv;
        while(!Application.isPlaying) yield return null;
        bgm.PlayBGM(story_id);
        // Only level 1 records SCENE_02_05_04, SCENE_02_05_03 and SCENE_02_06_01. Higher levels
        // leave the scene names on `scTel` unchanged.
        if(lv == 1)
        {
            scTel.SetBeginScene("SCENE_02_05_04");
            scTel.SetCurScene("SCENE_02_05_03");
            scTel.SetEndScene("SCENE_02_06_01");
        }
        // The same story id names the bundle ("story_N.ab") and the overlay, and the bundle load
        // finishes before `OverlapFriends` runs.
        yield return StartCoroutine(scTel.LoadRes(story_id + ".ab"));
        yield return StartCoroutine(scTel.OverlapFriends(story_id));
    }
}
