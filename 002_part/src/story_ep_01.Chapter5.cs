/*
 * Runs the fifth chapter of story episode 1 as a chain of Unity coroutines that alternate
 * dialogue, shown through scTel, with batting matches started by messages to Camera.main.
 * SCENE_01_05_01 sets up a one-slot batter and a pitcher in gi, records SCENE_01_05_02 as the
 * begin scene and loads the "single" level. Each later method records its own name with
 * SetCurScene and the next method's name with SetEndScene before play starts again. Methods taking
 * winLevel either offer a retry through a choice dialog or advance. gi.curChar's three skill
 * fields are rewritten before each rematch.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_01 : MonoBehaviour
{
    /// <summary>
    /// Opening scene: plays a locker-room conversation, then configures match state in gi and
    /// leaves the story level by loading "single", where later scenes end by messaging the camera
    /// instead.
    /// </summary>
    public virtual IEnumerator SCENE_01_05_01()
    {
        // When entered outside the story level, the scene name is recorded with SetDirectScene and
        // gi.selectedEpisode set to 0 before loading "story", and yield break ends this run, so
        // none of the dialogue or setup below happens on that call.
        if (Application.loadedLevelName != "story")
        {
            gi.selectedEpisode = 0;
            scTel.SetDirectScene("SCENE_01_05_01");
            Application.LoadLevel("story");
            yield break;
        }
        // Waiting on the nested coroutine means the background and characters below are requested
        // only after LoadRes has finished with the "story_1_5a.ab" bundle.
        yield return scTel.StartCoroutine(scTel.LoadRes("story_1_5a.ab"));
        scTel.SetSecondScale(1);
        scTel.ShowStory();
        yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.LOCKER_ROOM));
        // Started without yield, so the fade-in runs alongside the 0.3 second wait and the first
        // line can appear while it is still animating.
        scTel.StartCoroutine(scTel.FadeInChar(story_teller.Anderson));
        yield return new WaitForSeconds(0.3f);
        // Each line is picked by a nested conditional: Korean when IsLangKr, else English when
        // IsLangEn, else the Japanese text, so any language that is neither Korean nor English
        // gets Japanese.
        scTel.TalkLeft6(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "魔球がこれ程だとは・・・" : "So, that was a special pitch…") : "마구란게 이정도일 줄이야..."));
        // Dialogue turns in this scene wait with WaitSecondsOrTouch and an argument of 10, while
        // every later scene in this class waits with WaitForTouch instead.
        yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
        scTel.ClearTalk();
        // Each speaker change keeps the same order: ClearTalk, start the character transition
        // without waiting, pause 0.3 seconds, then show the next line, so the transition gets a
        // head start before any text appears.
        scTel.StartCoroutine(scTel.FadeOutChar());
        scTel.StartCoroutine(scTel.SlideInCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "エクスル、大丈夫？" : "Anderson! Are you okay?") : "엑슬. 괜찮아?"));
        yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
        scTel.ClearTalk();
        // From here the two speakers alternate: Anderson's lines go through TalkLeft2 after
        // OverlapCharRight, SUNNY's through TalkRight2 after OverlapCharLeft.
        scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.Anderson));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkLeft2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あ・・・おう・・・ デュエルボールって思ったより難しいな" : "Ah, um… Duel ball is actually harder than I thought.") : "아..저..음.. 듀얼볼이란거 생각보다 어렵군."));
        yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "頑張って！ ブラックはここ5年間1回も負けたことがないの。 最初からブラックに勝つのは無理よ。" : "Cheer up! Alvarez has never been defeated in the last 5 years. It's impossible to beat him right now.") : "기운내! 블랙은 지난 5년간 한 번도 패하지 않았어. 처음부터 이기는건 무리야."));
        yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.Anderson));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkLeft2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "メガネ野郎、確かに強かったぁ。 けど、オレもデュエルボールをあまりにも知らなさすぎた。" : "That guy had some really good skills, but I probably underestimated duel ball.") : "안경녀석이 쎄긴 했지만 나 역시 듀얼볼을 너무 모른다는걸 깨달았어."));
        yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "うん、いいよ！ついてきて。 あたしが役に立つかも！" : "Hmm… All right! Follow me. I'll give you some help.") : "음.. 좋아! 따라와. 내가 도움이 될 수 있을거야."));
        yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);
        // Story UI is hidden before gi is rewritten for the match below.
        scTel.HideStory();
        // The batter roster is replaced by a single slot, so selectedSlot 0 is its only valid
        // index. The slot is built from the SUNNY entry of gi.originChars with power effect 3 and
        // predict and contact effects 0, which makes the first match a power swing demonstration.
        gi.slots = new CharInfo[1];
        gi.selectedSlot = 0;
        gi.slots[0] = gi.originChars[story_teller.SUNNY].Clone();
        gi.slots[0].skPredictEff = 0;
        gi.slots[0].skPowerEff = 3;
        gi.slots[0].skContactEff = 0;
        // curChar is taken from the slot after its skill fields are set, so it starts with the
        // same 0/3/0 values; later scenes change gi.curChar directly and leave gi.slots[0] as set
        // here.
        gi.curChar = gi.slots[0].Clone();
        // The pitcher comes from the Anderson entry of originChars, and pitcherName is read from
        // it after that assignment. Its pitch list is cut to one Pitching at lv 0 set through
        // DUMMY_SetPitching with "Four Seam", and magicBalls is set to null, so that one pitch is
        // all this setup configures.
        gi.pitcherInfo = gi.originChars[story_teller.Anderson].Clone();
        gi.pitcherName = gi.pitcherInfo.charName;
        gi.defaultStageName = "stage_z";
        gi.pitcherInfo.pitchings = new Pitching[1];
        gi.pitcherInfo.pitchings[0] = new Pitching();
        gi.pitcherInfo.pitchings[0].lv = 0;
        gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");
        gi.pitcherInfo.magicBalls = null;
        // Current scene is this one and the begin scene is SCENE_01_05_02, the next method in this
        // class; both are recorded before LoadLevel so they are already set when "single" starts.
        scTel.SetCurScene("SCENE_01_05_01");
        scTel.SetBeginScene("SCENE_01_05_02");
        gi.gameMode = game_info.GAMEMODE_SINGLE;
        // LoadLevel is the last statement, so nothing in this coroutine runs after the level
        // change is requested.
        Application.LoadLevel("single");
    }

    /// <summary>
    /// Follows the first match setup: three taught lines, a tip dialog, the power swing goal, then
    /// a message that starts play.
    /// </summary>
    public virtual IEnumerator SCENE_01_05_02()
    {
        scTel.ShowStory();
        scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "今から大事なデュエルボールのルールをいくつか教えるね" : "Now, let me teach you some important rules of duel ball.") : "지금부터 중요한 듀얼볼 규칙 몇 가지를 알려줄께."));
        // Consecutive TalkRight2 calls here are separated only by waits, with ClearTalk called
        // once after the last line.
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "デュエルボールには3つのスキルがあるの。 まずは、パワースウィングを見せるね。 ボールをより遠くまで飛ばせるスキルなの。" : "There are 3 skills in duel ball. Let me show you the power swing first. It's a skill that allows you to hit the ball much further.") : "듀얼볼엔 3가지 스킬이 있는데 첫 번째로 파워스윙을 보여줄께. 공을 더욱 멀리 날릴 수 있는 스킬이야."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あたしがお手本を見せるから、ボール投げてみて" : "Now, I'm going to show you how to do it. Throw me a ball.") : "이제 내가 직접 시범을 보여줄테니 공을 던져 봐."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);
        scTel.HideStory();
        // The tip dialog keyed by this scene's name is awaited, so the goal tip and scene
        // bookkeeping follow only after it returns.
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_05_02"));
        scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "パワースウィングでホームランを打つ" : "Hit a homerun with power swing.") : "파워스윙으로 홈런 치기"), 3);
        // Begin scene is cleared with a null string and end scene set to SCENE_01_05_03, so the
        // begin value recorded in SCENE_01_05_01 no longer names this scene.
        scTel.SetBeginScene((string)null);
        scTel.SetCurScene("SCENE_01_05_02");
        scTel.SetEndScene("SCENE_01_05_03");
        // Unity's SendMessage calls a method named StartGame on the components of the main
        // camera's GameObject; with default options a missing receiver is logged as an error
        // rather than thrown.
        Camera.main.SendMessage("StartGame");
    }

    /// <summary>
    /// The power swing match result arrives as winLevel. CHAPTER_CLEAR_NONE and CHAPTER_CLEAR_WHITE
    /// take retry branches that differ only in SUNNY's line; any other value advances to the
    /// contact swing lesson.
    /// </summary>
    public virtual IEnumerator SCENE_01_05_03(int winLevel)
    {
        scTel.ShowStory();
        // The goal tip is hidden first in every branch; the retry branches show it again only if
        // the player accepts.
        scTel.GetTrip().HideGoalTip();
        if (winLevel == game_info.CHAPTER_CLEAR_NONE)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "パワースウィングのボタンを押して打たなきゃいけないのに、うっかりしてた。 もう1回やってみるね。" : "I have to press Power Swing button to hit the ball, but I forgot. Let me try again.") : "파워스윙 버튼을 눌러서 쳐야하는데 깜빡 했네. 다시 해볼께."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            // ShowDlgChoice gets the TXT_ASK_CHALLENGE text, and the loop below yields one frame
            // at a time until gi.isInputAvail is true, then reads gi.dlgChoiceNum. A choice of 1
            // shows the same goal and sends GoRematch; any other value sends StartFadeOut with
            // "Story". Cur and end scene are left as they were, so a retry reuses them.
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "パワースウィングでホームランを打つ" : "Hit a homerun with power swing.") : "파워스윙으로 홈런 치기"), 3);
                // The rematch runs with gi.curChar's skill fields unchanged from the failed match.
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            // yield break keeps the success path below from running after a retry or fade-out has
            // been requested.
            yield break;
        }
        if (winLevel == game_info.CHAPTER_CLEAR_WHITE)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あら～あたし本当は上手なのに、緊張したみたい。 も、もう一回！" : "Ah… I usually do better, but I'm kind of nervous. I'll try again.") : "아이참~ 원래 잘하는데 긴장했나봐. 다시 해볼께."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "パワースウィングでホームランを打つ" : "Hit a homerun with power swing.") : "파워스윙으로 홈런 치기"), 3);
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            yield break;
        }
        // Success path: the HUD slide-out message is sent before the next lesson's dialogue
        // starts.
        Camera.main.SendMessage("ShowHUDSlideOut");
        scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "見た？ 見た？次は、コンタクトスウィング！ ボールを当てる確立がぐーんと上がるスキルなのよ。" : "Did you see that? Now, let me try the contact swing. It's a skill that increases the chance of hitting the ball.") : "잘봤지? 두번째로는 컨택트스윙을 해볼께. 공을 맞출 확률이 더욱 높아지는 스킬이지."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);
        scTel.HideStory();
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_05_03"));
        scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "コンタクトスウィングでホームランを打つ" : "Hit a homerun with contact swing.") : "컨택트스윙으로 홈런 치기"), 3);
        // End scene becomes SCENE_01_05_04, so the result of the contact swing match goes to that
        // method.
        scTel.SetCurScene("SCENE_01_05_03");
        scTel.SetEndScene("SCENE_01_05_04");
        // Skills switch to contact only: predict 0, power 0, contact 3, set before GoRematch so
        // the rematch uses them.
        gi.curChar.skPredictEff = 0;
        gi.curChar.skPowerEff = 0;
        gi.curChar.skContactEff = 3;
        Camera.main.SendMessage("GoRematch");
    }

    /// <summary>
    /// Same structure as SCENE_01_05_03, applied to the contact swing result; success moves on to
    /// auto target.
    /// </summary>
    public virtual IEnumerator SCENE_01_05_04(int winLevel)
    {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();
        if (winLevel == game_info.CHAPTER_CLEAR_NONE)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "コンタクトスウィングのボタンを押して打たなきゃいけないのに、うっかりしてた。 もう1回やってみるね。" : "I have to press Contact Swing button to hit the ball, but I forgot. Let me try again.") : "컨택트스윙 버튼을 눌러서 쳐야하는데 깜빡 했네. 다시 해볼께."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "コンタクトスウィングでホームランを打つ" : "Hit a homerun with contact swing.") : "컨택트스윙으로 홈런 치기"), 3);
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            yield break;
        }
        if (winLevel == game_info.CHAPTER_CLEAR_WHITE)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あら～あたし本当は上手なのに、緊張したみたい。 も、もう一回！" : "Ah… I usually do better, but I'm kind of nervous. I'll try again.") : "아이참~ 원래 잘하는데 긴장했나봐. 다시 해볼께."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "コンタクトスウィングでホームランを打つ" : "Hit a homerun with contact swing.") : "컨택트스윙으로 홈런 치기"), 3);
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            yield break;
        }
        Camera.main.SendMessage("ShowHUDSlideOut");
        scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "最後に、オートターゲットスキルを教えるね。 ボールがどこに飛んでくるのか教えてくれるとってもいいスキルよ。" : "Lastly, let me teach you the auto target skill. It's a very useful skill that shows you where the ball is coming.") : "마지막으로 오토타겟 스킬을 알려줄께. 공이 어디로 날아올지 알려주는 아주 유용한 스킬이지."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);
        scTel.HideStory();
        // A second bundle, "story_1_5b.ab", is loaded and awaited before the tip dialog for
        // SCENE_01_05_04 is shown.
        yield return scTel.StartCoroutine(scTel.LoadRes("story_1_5b.ab"));
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_05_04"));
        scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "オートターゲットで2回ホームラン" : "Hit 2 homeruns with auto target") : "오토타겟으로 2회 홈런"), 3);
        scTel.SetCurScene("SCENE_01_05_04");
        scTel.SetEndScene("SCENE_01_05_05");
        // Predict effect 3 with power and contact 0 makes this match auto target only, against a
        // goal of 2 homeruns.
        gi.curChar.skPredictEff = 3;
        gi.curChar.skPowerEff = 0;
        gi.curChar.skContactEff = 0;
        Camera.main.SendMessage("GoRematch");
    }

    /// <summary>
    /// Handles the auto target result with the same two retry branches; success teaches cycling
    /// homeruns and turns on all three skills.
    /// </summary>
    public virtual IEnumerator SCENE_01_05_05(int winLevel)
    {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();
        if (winLevel == game_info.CHAPTER_CLEAR_NONE)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あら、オートターゲットを使って打たなきゃいけないのに、忘れてた。 もう1回やってみるね。" : "I have to use auto target to hit the ball, but I forgot. Let me try again.") : "오토타겟을 사용해서 쳐야하는데 깜빡 했네. 다시 해볼께."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "オートターゲットで2回ホームラン" : "Hit 2 homeruns with auto target") : "오토타겟으로 2회 홈런"), 3);
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            yield break;
        }
        if (winLevel == game_info.CHAPTER_CLEAR_WHITE)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あら～あたし本当は上手なのに、緊張したみたい。 も、もう一回！" : "Ah… I usually do better, but I'm kind of nervous. I'll try again.") : "아이참~ 원래 잘하는데 긴장했나봐. 다시 해볼께."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "オートターゲットで2回ホームラン" : "Hit 2 homeruns with auto target") : "오토타겟으로 2회 홈런"), 3);
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            yield break;
        }
        // Four explanation lines follow on this path, each held until WaitForTouch returns, before
        // the demonstration starts.
        Camera.main.SendMessage("ShowHUDSlideOut");
        scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "よーし！ スキルは全部教えたので、高得点になるサイクリングホームランを教えるね。" : "Good! Now, you learned all the skills. It's time to learn cycling homerun, which will allow you to score high points.") : "좋아! 이제 스킬은 다 배웠으니 고득점을 올릴 수 있는 싸이클링 홈런을 알려줄께."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "左側、中間、右側の3つの方向に全部ホームランを打つと、サイクリングボーナスが得られるの。" : "You can get a cycling bonus by hitting homeruns in three directions. - left, middle, and right.") : "좌측, 중간, 우측 세 방향으로 모두 홈런을 치면 싸이클링 보너스를 얻을 수 있어."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "スウィングのタイミングが早いとボールが左に飛ぶし、遅いと右に飛ぶの" : "If you swing with slightly early timing, you can send the ball to the left. If you swing a bit late, you can send it to the right.") : "빠른 타이밍으로 스윙하면 볼을 좌측으로 날릴 수 있고, 늦게 스윙하면 우측으로 날릴 수 있어."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "じゃあ、お手本見せるからよーく見てて！" : "Now, let me show you how to do it. Watch me carefully.") : "이제 시범을 보여줄테니 잘 보도록 해."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);
        scTel.HideStory();
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_05_05"));
        // This goal tip passes 0 as its second argument, where the single-skill goals pass 3.
        scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "サイクリン グホームランを打つ" : "Hit cycling homeruns") : "싸이클링 홈런 치기"), 0);
        scTel.SetCurScene("SCENE_01_05_05");
        scTel.SetEndScene("SCENE_01_05_06");
        // All three skill effects are 3 for the cycling match; SCENE_01_05_06 sets the same three
        // values again before its own rematch.
        gi.curChar.skPredictEff = 3;
        gi.curChar.skPowerEff = 3;
        gi.curChar.skContactEff = 3;
        Camera.main.SendMessage("GoRematch");
    }

    /// <summary>
    /// Unlike the three scenes before it, this one compares winLevel with the literal 0 and has a
    /// single retry branch; any other value continues to the called homerun lesson.
    /// </summary>
    public virtual IEnumerator SCENE_01_05_06(int winLevel)
    {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();
        if (winLevel == 0)
        {
            scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
            yield return new WaitForSeconds(0.3f);
            // The retry branch shows two lines with ClearTalk between them before the choice
            // dialog appears.
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "あら・・・ やっぱりサイクリングは難しいや。 お手本見せるのも簡単じゃないね。" : "Ah… Cycling sure is difficult. It's not easy to give you a demonstration.") : "아이참~ 역시 싸이클링은 어렵네. 시범 보여주는 것도 쉽지가 않아."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "これだけは覚えてて！ スウィングが早いと左、遅いと右に飛ばせるのよ！" : "Don't forget. If you swing early, you can send the ball to the left and if you swing late, you can send it to the right.") : "명심해. 스윙을 빨리 하면 왼쪽으로, 늦게 하면 오른쪽으로 타구를 날릴 수 있어."));
            yield return scTel.StartCoroutine(scTel.WaitForTouch());
            scTel.ClearTalk();
            scTel.StartCoroutine(scTel.FadeOutChar());
            yield return new WaitForSeconds(0.3f);
            scTel.HideStory();
            gi.thisObj.SendMessage("ShowDlgChoice", (object)gi.GetText(gi.TXT_ASK_CHALLENGE));
            while (!gi.isInputAvail)
            {
                yield return null;
            }
            if (gi.dlgChoiceNum == 1)
            {
                scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "サイクリン グホームランを打つ" : "Hit cycling homeruns") : "싸이클링 홈런 치기"), 0);
                Camera.main.SendMessage("GoRematch");
            }
            else
            {
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
            yield break;
        }
        Camera.main.SendMessage("ShowHUDSlideOut");
        scTel.StartCoroutine(scTel.FadeInCharLeft(story_teller.SUNNY));
        yield return new WaitForSeconds(0.3f);
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "最後に予告ホームランについて教えるね。 サイクリングを達成したら、3方向中の1つが指定されるの。" : "Now, let me teach you about 'called homeruns'. After finishing cycling, you can choose a direction among 3.") : "마지막으로 예고 홈런에 대해 알려줄께. 싸이클링을 달성하게 되면 3방향 중에 한 곳을 지정하게 돼."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "その方向にホームランを打つと、予告ホームランボーナス (CALLED BONUS)が得られるの。" : "If you hit a homerun in that direction, you can get a 'called bonus'.") : "그 방향으로 홈런을 날리면 예고홈런 보너스(CALLED BONUS)를 얻을 수 있어."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "予告ホームランは成功すれば何回でも打てるから、点数を稼ぐにはいいルールなの。" : "You can hit called homeruns as long as you do it successfully. It's useful for scoring big points.") : "예고홈런은 성공하는 한 계속해서 칠수 있기 때문에 큰 점수를 얻을 수 있는 정말 유용한 규칙이야."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.TalkRight2(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "じゃあ、今回もよーく見て覚えてね。 あたしも自分が予告ホームランを連続でどれだけ打てるのか気になるわ。" : "Now, let me give you a demonstration. I'm also curious how many called homeruns I can hit in a row.") : "그럼 이번에도 잘 보고 배워봐. 나도 예고 홈런을 몇 개까지 연달아 칠 수 있는 지 궁금한 걸?"));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        scTel.StartCoroutine(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);
        scTel.HideStory();
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_05_06"));
        scTel.GetTrip().ShowGoalTip(((!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "できるだけ多く連続で予告ホームランに成功する" : "Hit as many called homeruns as you can.") : "최대한 연속으로 예고홈런 성공하기"), 0);
        scTel.SetCurScene("SCENE_01_05_06");
        // End scene is set to SCENE_01_05_07 before play restarts, following the same hand-off
        // pattern as the earlier scenes.
        scTel.SetEndScene("SCENE_01_05_07");
        gi.curChar.skPredictEff = 3;
        gi.curChar.skPowerEff = 3;
        gi.curChar.skContactEff = 3;
        // game_controller is fetched and called directly rather than messaged, so the three calls
        // below run in order within this frame: GoRematch, then FlipCyclingAll on its
        // scCyclingController, then GoCalledEvent. If the main camera has no game_controller,
        // GetComponent returns null, the cast keeps it null and gc.GoRematch throws.
        game_controller gc = (game_controller)Camera.main.GetComponent(typeof(game_controller));
        gc.GoRematch();
        gc.scCyclingController.FlipCyclingAll();
        gc.GoCalledEvent();
    }
}
