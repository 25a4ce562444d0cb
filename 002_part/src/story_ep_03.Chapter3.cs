/*
 * Plays chapter 3 of a story episode as Unity coroutines that drive the story_teller in scTel,
 * with shared state held in gi. Story handles the challenge prompt (day 0) and the post-win
 * epilogue, reward and progress save (days 1 to 4). SCENE_03_03_01 plays the locker-room and
 * stadium scenes, rewrites gi to describe a scripted Sunny vs Windy match and loads the "single"
 * level. BattleStart then plays the pre-game talk and sends SCENE_03_03_03, whose Check coroutine
 * shows the tip and starts the game, and WinWindy handles the result. The scene strings passed to
 * SetCurScene, SetBeginScene, SetEndScene and SetDirectScene, and the message names, are what link
 * these steps, so renaming one side breaks the chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class story_ep_03 : MonoBehaviour
{
    /// <summary>
    /// The day value selects the branch: 0 is the pre-match challenge, 1 to 4 share the post-win
    /// ending, and any other value only hides the story at the end.
    /// </summary>
    private IEnumerator Story(int day)
    {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();

        switch (day)
        {
            case 0:
                // Every line of dialogue picks its text the same way: Korean if IsLangKr, else
                // English if IsLangEn, otherwise the Japanese string.
                yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.LUNA, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "ルナは特集体質で10000点以上のでっ～かい一発がないとルナには勝てない" : "I have a unique constitution, so you won't be able to beat me without scoring more than 10,000 points.") : "난 특수체질이라 10,000점 이상의 화끈한 한 방 없이는 어림 없다구.")));

                // The choice dialog is opened by message on gi.thisObj, and the loop yields one
                // frame at a time until isInputAvail turns true; only then is dlgChoiceNum
                // meaningful.
                gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
                while (!gi.isInputAvail)
                    yield return null;
                yield return scTel.StartCoroutine(scTel.FadeOutChar());
                // Choice 1 accepts the challenge: the story is hidden, the current and begin
                // scenes are recorded, and the camera fade is told to send OnVSGameOver; yield
                // break skips the HideStory at the end, which was already done here.
                if (gi.dlgChoiceNum == 1)
                {
                    scTel.HideStory();
                    scTel.SetCurScene("SCENE_03_02_01");
                    scTel.SetBeginScene("SCENE_03_02_03");
                    Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                    yield break;
                }
                else
                {
                    // Declining fades back to Story and then falls through to the shared HideStory
                    // below.
                    Camera.main.SendMessage("StartFadeOut", "Story");
                }
                break;
            // Days 1 to 4 share one ending, and the day is used as the result level for rewards,
            // the archive and the result dialog.
            case 1:
            case 2:
            case 3:
            case 4:
                yield return scTel.StartCoroutine(scTel.SlideInRight(story_teller.LUNA, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あら、ちっちゃいのになかなかやるじゃない！家で飼いた～い。また会おうね、かわいいおサルちゃん" : "Ah, you're pretty tough for your size. I wish I could take you home. See you later, cutie!") : "조그만게 제법 화끈한데? 우리집에서 키우고 싶다. 귀염둥이 또 보자구.")));
                yield return scTel.StartCoroutine(scTel.SlideOutChar());
                yield return scTel.StartCoroutine(scTel.FadeInLeft(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "くぅ・・・勝ったのになんか負けたような気がするな" : "Why… does it still feel like I lost?!") : "끙... 이기고도 진것 같아...")));
                yield return scTel.StartCoroutine(scTel.FadeOutChar());
                Camera.main.SendMessage("HideStrikeZone");
                scTel.HideStory();

                /* End of Chapter Process(unlock code) */
                if (gi.storyClearFlags[2] < 2)
                    gi.storyClearFlags[2] = 2;
                // rewardStr collects every reward message so that they can all be shown together
                // in the result dialog.
                string rewardStr = string.Empty;

                // Rewards are paid only when the stored archive value for (2, 1) is below day. For
                // example, if stored is 2 and day is 3, rewards are paid and the archive becomes
                // 3; if stored is 3 and day is 2 or 3, only the already-rewarded text is added.
                if (gi.GetStoryArchive(2, 1) < day)
                {
                    rewardStr += RewardChapterClear(1, day);
                    rewardStr += RewardEpisodeClear(1, day);
                    rewardStr += RewardAllGold(1, day);

                    if (!gi.isOnline)
                        rewardStr += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);

                    // Raising the archive to day stops a replay at the same or a lower level from
                    // paying again.
                    gi.SetStoryArchive(2, 1, (int)day);
                }
                else
                    rewardStr += gi.GetText(gi.TXT_REWARD_ALREADY);

                // Saving here, before the result dialog, keeps the clear flag and archive change
                // whichever button is chosen next.
                gi.SaveStoryInfo();

                // The dialog gets day - 1, so day 1 is passed as 0. After it finishes,
                // dlgChoiceNum holds the button, which is compared with the story_dlg_result
                // constants.
                yield return scTel.StartCoroutine(scTel.ShowDlgResult(day - 1, rewardStr));
                int i = gi.dlgChoiceNum;

                if (i == story_dlg_result.NEXT)
                {
                    // All three branches store episode 2 and chapter 2 as the selection and save
                    // it before leaving.
                    gi.selectedEpisode = 2;
                    gi.selectedChapter = 2;
                    gi.SaveStoryInfo();

                    // NEXT goes straight to SCENE_03_03_01, the next scene coroutine below, by way
                    // of a fade to Story.
                    scTel.SetDirectScene("SCENE_03_03_01");
                    Camera.main.SendMessage("StartFadeOut", "Story");
                    yield break;
                }
                else if (i == story_dlg_result.RETRY)
                {
                    gi.selectedEpisode = 2;
                    gi.selectedChapter = 2;
                    gi.SaveStoryInfo();

                    scTel.HideStory();
                    // RETRY uses the same scene settings and fade callback as accepting the
                    // challenge on day 0.
                    scTel.SetCurScene("SCENE_03_02_01");
                    scTel.SetBeginScene("SCENE_03_02_03");
                    Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                    yield break;
                }
                else if (i == story_dlg_result.EXIT)
                {
                    gi.selectedEpisode = 2;
                    gi.selectedChapter = 2;
                    gi.SaveStoryInfo();

                    // EXIT clears the direct scene and then falls through to HideStory; a result
                    // matching none of the three buttons only reaches HideStory.
                    scTel.SetDirectScene(null);
                    Camera.main.SendMessage("StartFadeOut", "Story");
                }
                break;
        }

        scTel.HideStory();
        yield break;
    }

    private IEnumerator SCENE_03_03_01()
    {
        // The asset bundle for this scene is awaited before any background or character is shown.
        yield return scTel.StartCoroutine(scTel.LoadRes("story_3_3a.ab"));

        scTel.SetSecondScale(1f);

        scTel.ShowStory();

        yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.LOCKER_ROOM));

        yield return scTel.StartCoroutine(scTel.FadeInLeft(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あんな事故に合ったのに、大事に至らなくて本当によかった。" : "You're lucky to make it through an accident like that.") : "그런 사고에서 이만한게 천만 다행이야.")));
        // TalkRight2 is not awaited: the line stays on screen until WaitForTouch returns, and
        // ClearTalk removes it before the next character enters.
        scTel.TalkRight2((!gi.IsLangKr() ? (!gi.IsLangEn() ? "だけど、これ以上ひどくならない内に止めたほうがいいと思う" : "You better see a doctor before your injury gets worse.") : "그래도 부상이 부상이 심해지기 전에 여기까지만 하는게 좋겠어."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.Anderson, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "ふっ、さっきの試合見ただろう！これぐらいで倒れるオレじゃねーよ" : "Come on, you saw the match. I can do this.") : "훗. 아까 시합 봤잖아. 그 정도로 쓰러질 내가 아니지.")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "でも・・・" : "But…") : "그래도...")));
        yield return scTel.StartCoroutine(scTel.FadeOutChar());

        yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.WINDY, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "失礼しまーす。" : "Excuse me.") : "실례합니다.")));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あなた、なんでここに来たのよ？" : "What are you doing here?") : "네가 여긴 왠일이지?")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 4, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "サニーさんには用がありません。" : "This has nothing to do with you, Sunny.") : "써니씨. 당신에겐 용건없어요.")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "エクスルさん、大きい事故に合ったと聞きましたが、お体は大丈夫ですか？" : "Anderson, I heard you were involved in an accident. Are you okay?") : "엑슬. 큰 사고가 있었다고 들었습니다. 몸은 괜찮으신지요?")));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.Anderson, story_teller.EMOT_NORMAL, 5, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "ハハ！これぐらい、何でもない" : "Ha ha! I'm fine!") : "하하! 이정도는 별거 아니지.")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_NORMAL, 4, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "よかったです。これ、あの時のお返しです。つまらないものですが・・・" : "That’s a relief. Look I got you something to pay you back, I…") : "다행이네요. 그때의 보답으로... 이걸...")));

        // The treasure fade is started without waiting, so the sound plays while it appears; the
        // touch wait then holds it until FadeOutTreasure.
        scTel.StartCoroutine(scTel.FadeInTreasure(story_teller.TREASURE_DONUT));
        scTel.sfx.Play(play_sound.SFX_BINGO);
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        yield return scTel.StartCoroutine(scTel.FadeOutTreasure());

        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.Anderson, story_teller.EMOT_ANGRY, 7, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "な・・・なんと！レッドドーナツ5周年記念限定版で1週間前から予約し、朝一番に並ばないと買えないあのドーナツ！！" : "No way! Are these limited edition donuts for Red Donut's 50 year anniversary? You need to book a week beforehand and line up before dawn to get this stuff. I can't believe it!") : "아니. 이것은!! 래드 도너츠 50주년 기념 한정판으로 일주일 전부터 예약해서 새벽 6시 전에 줄서야 겨우 살수 있는 바로 그 도너츠 아닌가!!")));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.Anderson, story_teller.EMOT_CRY, 4, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "感激‥‥" : "I'm so… moved…") : "(감격..)")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.WINDY, story_teller.EMOT_NORMAL, 4, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "やはり何であるのかわかられたようですね。お気に召したようで何よりです。" : "I knew you'd recognize it. I'm glad you like it.") : "역시 알아보시는 군요. 마음에 드신다니 다행이네요.")));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "なんなのよ、たかがドーナツで。フン！" : "Come on, it's just a donut!") : "뭐야 그깟 도너츠 가지고. 흥!")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 7, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "待って、サニー!「たかが」ドーナツじゃねーよ。世界的レベルを誇る、あのドーナツ評論家のジョーン・ケインさんに初めて５つ星をもらったドーナツだぞ！それに・・" : "Hold on, Sunny. It's not just a donut. It's a donut that earned 5 stars from world-class donut critic, John Cain. And also…") : "잠깐! 써니. '그깟' 도너츠가 아니야. 세계적인 도너츠 평론가 존 케인씨가 처음으로 별 다섯개를 준 그 도넛이라구. 게다가..")));
        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 1, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "はい、はい。あなた達でたくさん食べて" : "Forget it. I'm outta here.") : "됐어. 너희들이나 많이 먹으라구.")));
        yield return scTel.StartCoroutine(scTel.SlideOutChar());
        yield return scTel.StartCoroutine(scTel.HideBG());

        yield return scTel.StartCoroutine(scTel.FadeInBG(story_teller.STADIUM));
        bgm.PlayBGM("spec_ambient");
        yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.YANG, story_teller.EMOT_NORMAL, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "Top16の第7ラウンド、カオスチームのウィンディーとモルトチームのサニーとの対決です。" : "This is the 7th round for the Top 16. In this match, it's Windy from Team Chaos against Sunny from Team Malt.") : "16강 제 7라운드 카오스팀의 윈디와 몰트팀 써니의 대결이 펼쳐집니다.")));
        yield return scTel.StartCoroutine(scTel.SlideOutChar());
        yield return scTel.StartCoroutine(scTel.HideBG());

        /* Battle Start : Sunny vs Windy */
        scTel.HideStory();
        // From here the shared gi state is overwritten to describe the match: the player bats as
        // Sunny with fixed stats in a single slot.
        bgm.StopBGM();
        {
            gi.curUser.name = "Sunny";
            gi.curUser.callTitle = "King of Kings";
            // The stats are set on curChar before slot 0 is cloned from it, so the slot is built
            // from the adjusted character.
            gi.curChar = gi.originChars[story_teller.SUNNY].Clone();
            gi.curChar.SetHP(85);
            gi.curChar.SetPower(10);
            gi.curChar.SetContact(120);
            gi.curChar.skPredictEff = 3;
            gi.curChar.skPowerEff = 0;
            gi.curChar.skContactEff = 3;

            gi.slots = new CharInfo[1];
            gi.slots[0] = gi.curChar.Clone();
            gi.selectedSlot = 0;

            // The opponent profile is rebuilt from a new UserInfo with fixed values, taking only
            // the nation from the current user.
            gi.oppUser = null;
            gi.oppUser = new UserInfo();
            gi.oppUser.email = "Windy";
            gi.oppUser.name = "Windy";
            gi.oppUser.idType = 1;
            gi.oppUser.nation = gi.curUser.nation;
            gi.oppUser.callTitle = "Rookie";
            gi.oppUser.SetGold(99999);
            gi.oppUser.dp = 9999;
            gi.oppUser.worldRank = 8;
            gi.oppUser.localRank = 1;
            gi.oppUser.rivalRank = 1;

            // Any existing opponent slots are released and cleared one at a time before the array
            // is replaced; a null array is left alone.
            if (gi.oppSlots != null)
            {
                for (int i = 0; i < gi.oppSlots.Length; i++)
                {
                    gi.oppSlots[i].Release();
                    gi.oppSlots[i] = null;
                }

                gi.oppSlots = null;
            }

            gi.oppSlots = new CharInfo[1];
            gi.oppSlots[0] = gi.originChars[story_teller.WINDY].Clone();
            gi.oppSlots[0].lv = 32;
            gi.oppSlots[0].SetPower(60);
            gi.oppSlots[0].SetContact(40);
            gi.oppSlots[0].SetHP(70);

            // Windy gets exactly four pitches at level 0, named by DUMMY_SetPitching, and no magic
            // balls.
            gi.oppSlots[0].pitchings = new Pitching[4];
            for (int i = 0; i < gi.oppSlots[0].pitchings.Length; i++)
            {
                gi.oppSlots[0].pitchings[i] = new Pitching();
                gi.oppSlots[0].pitchings[i].lv = 0;
            }

            gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[0], "Change Up");
            gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[1], "Knuckle");
            gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[2], "Slider");
            gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[3], "Fork");
            gi.oppSlots[0].magicBalls = null;

            // The previous pitcher info is released before pitcherInfo is assigned from the new
            // opponent slot.
            if (gi.pitcherInfo != null)
            {
                gi.pitcherInfo.Release();
                gi.pitcherInfo = null;
            }

            // Slot 0 is the only opponent slot, so oppSelSlot 0 selects it, and pitcherInfo and
            // pitcherName are taken from it.
            gi.oppSelSlot = 0;
            gi.pitcherInfo = gi.oppSlots[0].Clone();
            gi.pitcherInfo = gi.oppSlots[gi.oppSelSlot].Clone();
            gi.pitcherName = gi.pitcherInfo.charName;
            gi.defaultStageName = "stage_a";
            // The match runs in versus-computer mode with pipAI turned on.
            gi.gameMode = game_info.GAMEMODE_VS_COM;
            gi.pipAI = true;

            // The current scene stays SCENE_03_03_01, and the begin scene names the step labelled
            // SCENE_03_03_02 (BattleStart) that plays once the match level is loaded.
            scTel.SetCurScene("SCENE_03_03_01");
            scTel.SetBeginScene("SCENE_03_03_02");

            // The second bundle is awaited before Application.LoadLevel switches to the "single"
            // scene.
            yield return scTel.StartCoroutine(scTel.LoadRes("story_3_3b.ab"));
            Application.LoadLevel("single");

            yield break;
        }
    }

    //SCENE_03_03_02
    private IEnumerator BattleStart()
    {
        scTel.SetSecondScale(1f);

        scTel.ShowStory();
        bgm.PlayBGM("spec_ambient");
        // Pre-game dialogue uses the same language choice and overlap pattern as the earlier
        // scenes.
        yield return scTel.StartCoroutine(scTel.SlideInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "おかげさまでバックは大切に使っています。" : "The bag is awesome, in case you wanted to know.") : "덕분에 가방은 잘 쓰고 있어요.")));
        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "あのね、バックなんだけど、あたしはあの時の対決を認めるわけにはいかないわ！バックを返してもらわないと" : "You know what? I can't accept my defeat. I want that back.") : "그래서 말인데 아무래도 난 승복 못하겠어. 가방을 돌려 받아야겠어.")));

        scTel.TalkRight2((!gi.IsLangKr() ? (!gi.IsLangEn() ? "その代わりに、あなたが決めたルールでゲームする。バックの持ち主とこの試合の勝敗を一度に決めましょう。" : "But this time, we'll play by your rules. We'll let the winner of this match be the owner of that bag.") : "대신 네가 정하는 룰대로 하겠어. 가방의 주인과 이 시합의 승패를 한 번에 결정하자구."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();

        yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "私が応じないといけない理由がありますか？でも、私が決めたルール通りにするなんて面白そうね。" : "Do we really need to do this? Well, I guess it'd be interesting.") : "제가 응할 이유가 있나요? 하지만 제가 정하는 룰대로 하겠다니 흥미롭네요.")));

        // As at 250, the unawaited talk line stays up until touch and ClearTalk.
        scTel.TalkLeft2((!gi.IsLangKr() ? (!gi.IsLangEn() ? "いいです。それじゃ、私が指定した方向に予告ホームランが成功した時のみ点数が入ることにしましょう。" : "All right. Then, if you hit called homeruns in the direction I specify, I'll let you win.") : "좋아요. 그럼 제가 지정한 방향대로 예고 홈런을 성공했을 때만 점수를 내는걸로 하죠."));
        yield return scTel.StartCoroutine(scTel.WaitForTouch());
        scTel.ClearTalk();

        yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, (!gi.IsLangKr() ? (!gi.IsLangEn() ? "ふん、コントロールはあたしの専門なのよ。いいわ！約束したよね！" : "Ha! Control is my specialty. Okay, you got it.") : "흥. 컨트롤은 내 전문이라구. 좋아 약속한거야!")));
        yield return scTel.StartCoroutine(scTel.FadeOutChar());

        scTel.HideStory();
        bgm.StopBGM();

        // SendMessage invokes the method named SCENE_03_03_03 on this GameObject's components;
        // that step is labelled Check below.
        SendMessage("SCENE_03_03_03");

        yield break;
    }

    //SCENE_03_03_03
    private IEnumerator Check()
    {
        // The tip for this scene is awaited first, so the scene markers, the goal tip and the game
        // start happen only after it closes.
        yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_03_03_03"));

        scTel.SetCurScene("SCENE_03_03_03");
        // The end scene SCENE_03_03_04 matches the tip key that WinWindy shows when winLevel is
        // not 0.
        scTel.SetEndScene("SCENE_03_03_04");

        scTel.GetTrip().ShowGoalTip((!gi.IsLangKr() ? (!gi.IsLangEn() ? "予告ホームランでウィンディーを倒せ！" : "Defeat Windy with called homeruns") : "예고홈런으로 윈디를 쓰러트려라!"));

        // StartGame is sent to the main camera last, after the goal tip is on screen.
        Camera.main.SendMessage("StartGame");
    }

    /// <summary>
    /// A winLevel of 0 shows the win messages and pays random gold; any other value shows the
    /// SCENE_03_03_04 tip and fades back to Story.
    /// </summary>
    private IEnumerator WinWindy(int winLevel)
    {
        if (winLevel == 0)
        {
            // Both ShowMsg calls run without waiting; only ExpandMsgOut is awaited before the gold
            // reward.
            scTel.StartCoroutine(scTel.ShowMsg(story_teller.MSG_MAIN, "", -1, 1, 1, 0, 0));
            scTel.StartCoroutine(scTel.ShowMsg(story_teller.MSG_YOU_WIN, "1", -1, 1, 0, 0, 0));
            yield return scTel.StartCoroutine(scTel.ExpandMsgOut(story_teller.MSG_YOU_WIN, "1"));

            // The integer form of Random.Range excludes its maximum, so the reward is 10 to 29
            // gold; for example, 17 shows as "+17".
            int rewardGold = UnityEngine.Random.Range(10, 30);
            scTel.StartCoroutine(scTel.FadeInMsg(story_teller.MSG_RP, ("+" + rewardGold), -1, 1, 1, 0, 0.3f));
            // The same amount is added to reloadInfo.addGold and to the current user, and SaveGold
            // then stores it.
            gi.reloadInfo.addGold += rewardGold;
            gi.curUser.AddGold(rewardGold);
            gi.SaveGold();
        }
        else
        {
            yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_03_03_04"));

            Camera.main.SendMessage("StartFadeOut", "Story");
        }

        yield break;
    }
}
