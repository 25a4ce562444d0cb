/*
 * Scripts episode one's first chapter as Unity coroutines that alternate between story cutscenes
 * and the single-player batting game. SCENE_01_01_01 plays the opening dialogue and fills
 * game_info with the batter, pitcher, slot and mode. It passes SCENE_01_01_02 and SCENE_01_01_03
 * to scTel by name as the begin and end scenes, then loads the "single" level. The two result
 * scenes take a winLevel: 0 offers a retry through a choice dialog, 1 to 4 advance, and any other
 * value only hides the story. SCENE_01_01_03 moves the end scene on to SCENE_01_01_04, which
 * records the clear, pays rewards once per improved winLevel, saves, and then continues, retries
 * or leaves.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_01 : MonoBehaviour
{
    /// <summary>
    /// Each yield return of a child coroutine suspends this one until the child finishes. Calls
    /// that only start a child, without yield, let the script move straight on while the child runs
    /// alongside.
    /// </summary>
    IEnumerator SCENE_01_01_01()
    {
        // The bundle load is awaited, so ShowStory and everything after it begin only once LoadRes
        // has finished.
        yield return StartCoroutine(scTel.LoadRes("story_1_1a.ab"));
        scTel.SetSecondScale(1.0f);

        scTel.ShowStory();
        
        bgm.StopBGM();

        // Explain is started without yield, so the caption runs while the crash sound plays and
        // the 3-second wait elapses. The awaited HideExplain on the following lines is what ends
        // it.
        scTel.StartCoroutine_Auto(
            scTel.Explain(gi.IsLangKr() ? "10년 전..." : (gi.IsLangEn() ? "10 years ago..." : "10年前・・・")));
        sfx.Play(play_sound.SFX_CAR_CRASH);

        yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(3f));
        yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
        yield return scTel.StartCoroutine_Auto(scTel.FadeInBGSlow(story_teller.ACCIDENT_OMEGA));
        yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(3f));
        yield return scTel.StartCoroutine_Auto(scTel.HideBGSlow());

        yield return scTel.StartCoroutine_Auto(scTel.ShowBG(story_teller.LOCKER_ROOM));

        yield return scTel.StartCoroutine_Auto(scTel.FadeInLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2,  // 빅터
             gi.IsLangKr() ? "늦는군..." : (gi.IsLangEn() ? "He's late…" : "遅いな・・・"), 0f));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2,  // 써니
            gi.IsLangKr() ? "그 쯤은 봐주자구. 대스타잖아. 아~ 실제로 봐도 멋질 것 같지 않아?" : 
                (gi.IsLangEn() ? "Let's give him a chance. After all, he's a big star. Ah, I can't wait to meet him face to face." : "それぐらいは大目に見ようよー。 だって大スターじゃん。 あ～実際に見てもかっこよさそうじゃない？")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 1,  // 빅터
            gi.IsLangKr() ? "너무 기대 말아. 메이저리그 MVP가 대단한 것도 아니고." : 
                (gi.IsLangEn() ? "Don't hold your breath. A Major League MVP isn't a big deal." : "あんまり期待しないほうがいいぞ。メジャーリーグのMVPがすごいわけでもないし。")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 5,  // 써니
            gi.IsLangKr() ? "쳇. 실력 얘기가 아니라고!!!" : (gi.IsLangEn() ? "Come on. I wasn't talking about his skills!" : "もう、実力の話じゃないって！")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 1,  // 빅터
            gi.IsLangKr() ? "뭐가 됐든 직접 보면 알게 되겠지." : (gi.IsLangEn() ? "Doesn't matter. Let's wait and see." : "まぁ、実際会ってみりゃ分かるさ")));
        yield return scTel.StartCoroutine_Auto(scTel.HideBG());


        // The "ticktok" BGM started here plays through the three hour captions and is stopped only
        // after the last wait.
        bgm.PlayBGM("ticktok");
        scTel.StartCoroutine_Auto(
            scTel.Explain(gi.IsLangKr() ? "2시간..." : (gi.IsLangEn() ? "2 hours..." : "2時間…")));
        yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(3f));
        // These captions are started without yield and are not hidden between steps. Only the
        // HideExplain after the locker room fades back in clears them.
        scTel.StartCoroutine_Auto(
            scTel.Explain(gi.IsLangKr() ? "3시간..." : (gi.IsLangEn() ? "3 hours..." : "3時間…")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapCharRight(story_teller.VICTOR));
        yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(3f));
        scTel.StartCoroutine_Auto(
            scTel.Explain(gi.IsLangKr() ? "4시간..." : (gi.IsLangEn() ? "4 hours..." : "4時間…")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapCharLeft(story_teller.VICTOR));
        yield return scTel.StartCoroutine_Auto(scTel.WaitSecondsOrTouch(3f));
        bgm.StopBGM();

        // The background was removed by HideBG earlier, so it has to be faded in again before the
        // confrontation dialogue.
        yield return scTel.StartCoroutine_Auto(scTel.FadeInBG(story_teller.LOCKER_ROOM));

        yield return scTel.StartCoroutine_Auto(scTel.HideExplain());

        yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_ANGRY, 0,  // 빅터
            gi.IsLangKr() ? "대체 지금이 몇시야!! 필요없다. 난 먼저 가겠어." : 
                (gi.IsLangEn() ? "What time is it? I can't stand it anymore. I'm leaving." : "一体今何時だ？これ以上待ってられない。 オレは先に行くぞ。")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2,  // 써니
            gi.IsLangKr() ? "조금만 더 기다려보자. 분명 무슨 사정이 있을..." : 
                (gi.IsLangEn() ? "Let's wait a little longer. He probably has a good reason…" : "ねぇ、もうちょっと待ってみよー。 何か事情があるかも・・・")));
        yield return scTel.StartCoroutine_Auto(scTel.SlideInLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 1,  // 앤더슨
            gi.IsLangKr() ? "여어~ 날 기다리고 있었나봐? 이런 약간 늦었군." : 
                (gi.IsLangEn() ? "Hey, you've been waiting for me? Sorry, I'm a bit late, huh?" : "よ～オレを待ってたみたいだな。 少し遅れたな。")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.VICTOR, story_teller.EMOT_ANGRY, 3,  // 빅터
            gi.IsLangKr() ? "약간? 약간 이라고? 뭐 이런 녀석이..." : 
                (gi.IsLangEn() ? "A little late? That's supposed to be a joke?" : "少し？少しだと？何だこいつは！")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2,  // 써니 
            gi.IsLangKr() ? "빅터 잠깐!\n무슨 사정이 있었겠지. 그렇지?" :
                (gi.IsLangEn() ? "Johnson, wait! I'm sure he had a good reason. Right?" : "ビクター待って！彼なりに何か事情があったのよ。 そうでしょ？")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_NORMAL, 1,  // 앤더슨
            gi.IsLangKr() ? "물론이지. 오늘은 래드 도너츠 한정 판매잖아. 5시간이나 줄섰다고." :
                (gi.IsLangEn() ? "Of course! Today, they had a special limited sale on Red Donuts! I waited in line for 5 hours!" : "もちろん。 今日はレッドドーナツの限定販売日さ。 それで5時間も並んだんだ！")));
        // The treasure fade and the bingo sound start together. The scene then blocks on a touch
        // and waits for FadeOutTreasure to finish before the next line.
        scTel.StartCoroutine_Auto(scTel.FadeInTreasure(story_teller.TREASURE_DONUT));
        scTel.sfx.Play(play_sound.SFX_BINGO);
        yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
        yield return scTel.StartCoroutine_Auto(scTel.FadeOutTreasure());

        // TalkRight1 and TalkLeft2 are called directly, not started as coroutines. The
        // WaitForTouch and ClearTalk pair after each one holds the line on screen until a touch
        // and then removes it.
        scTel.TalkRight1(gi.IsLangKr() ? "정말 아깝지만 너도 하나 줄까?" : (gi.IsLangEn() ? "I don't have that many, but do you want one?" : "本当は、勿体ないんだけど一つやろうか？"));
        yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
        scTel.ClearTalk();

        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.VICTOR, story_teller.EMOT_ANGRY, 3,  // 빅터
            gi.IsLangKr() ? "도너츠? 도너츠라고? 뭐 이런 녀석이..." : 
                (gi.IsLangEn() ? "Donuts? You've gotta be kidding…" : "ドーナツ？ドーナツって？何だこいつ・・・")));
        yield return scTel.StartCoroutine_Auto(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_NORMAL, 2,  // 써니
            gi.IsLangKr() ? "자, 자.. 해지기 전에 입단 테스트 부터 시작하자." : 
                (gi.IsLangEn() ? "Hey, calm down. Let's begin the tryout before the sun goes down." : "さぁ、さぁ、暗くなる前に入団テストから始めましょ。")));
        scTel.TalkLeft2(gi.IsLangKr() ? "먼저 공을 치는 방법부터 익숙해질 필요가 있겠어. 10개의 연습구를 치도록 해봐." : 
            (gi.IsLangEn() ? "First, you need to get used to hitting the ball. Now, try and hit 10 balls for practice." : "まず、ボールを打つ方法に慣れなきゃね。 10球、試しに打ってみて"));
        yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
        scTel.ClearTalk();
        yield return scTel.StartCoroutine_Auto(scTel.HideBG());

        // move to ingame
        scTel.HideStory();

        // SCENE_01_01_02 is named to run before play and SCENE_01_01_03 after it. SCENE_01_01_03
        // later replaces the end scene with SCENE_01_01_04 for the real test.
        scTel.SetBeginScene("SCENE_01_01_02");
        scTel.SetEndScene("SCENE_01_01_03");

        // The Anderson entry becomes the batter and the VICTOR entry the pitcher, both taken
        // through Clone. The single slot holds another Clone of the batter, and selectedSlot 0
        // points at it.
        gi.curChar = gi.originChars[story_teller.Anderson].Clone();
        gi.pitcherInfo = gi.originChars[story_teller.VICTOR].Clone();
        gi.pitcherName = gi.pitcherInfo.charName;
        gi.slots = new CharInfo[1];
        gi.slots[0] = gi.curChar.Clone();
        gi.selectedSlot = 0;
        gi.defaultStageName = "stage_z";

        // The pitcher's pitchings are replaced with one level-0 entry set to "Four Seam", and
        // magicBalls is set to null. This tutorial pitcher therefore has exactly one pitching
        // entry.
        gi.pitcherInfo.pitchings = new Pitching[1];
        gi.pitcherInfo.pitchings[0] = new Pitching();
        gi.pitcherInfo.pitchings[0].lv = 0;
        gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");
        gi.pitcherInfo.magicBalls = null;
        
        gi.gameMode = game_info.GAMEMODE_SINGLE;
        
        // The second bundle is awaited before Application.LoadLevel switches to the "single"
        // scene.
        yield return scTel.StartCoroutine(scTel.LoadRes("story_1_1b.ab"));
        Application.LoadLevel("single");
    }
    IEnumerator SCENE_01_01_02()
    {
        scTel.ShowStory();
        scTel.StartCoroutine_Auto(scTel.FadeInChar(story_teller.SUNNY));
        // FadeInChar was started without yield, so this 0.3-second pause gives it time before the
        // talk text appears. The same pause follows FadeOutChar below.
        yield return new WaitForSeconds(0.3f);

        scTel.TalkLeft6(gi.IsLangKr() ? "잠시 후 나오는 [TIP]을 잘 읽고 조작하는 법을 익히도록 해." : (gi.IsLangEn() ? "Read the [Tips] carefully and learn how to control." : "後から出てくる[TIP]をよーく読んで、操作方法を覚えてね。"));

        yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
        scTel.ClearTalk();
        scTel.StartCoroutine_Auto(scTel.FadeOutChar());
        yield return new WaitForSeconds(0.3f);

        yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_01_01_02"));
        // The current scene is set only after the tip dialog closes. It is set before the story
        // layer hides and before the goal tip appears.
        scTel.SetCurScene("SCENE_01_01_02");
        scTel.HideStory();

        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 홈런 3개" : (gi.IsLangEn() ? "3 hits or homeruns" : "ヒットかホームラン3本"), 10);
        // SendMessage calls StartGame on every component of the main camera's GameObject. Unity's
        // default option logs an error if no component has that method.
        Camera.main.SendMessage("StartGame");
    }
    IEnumerator SCENE_01_01_03(int winLevel)
    {
        // Unlike SCENE_01_01_04, this handler also sends ShowHUDSlideOut before hiding the goal
        // tip.
        Camera.main.SendMessage("ShowHUDSlideOut");
        scTel.GetTrip().HideGoalTip();
        scTel.ShowStory();
        switch(winLevel)
        {
            case 0:
                scTel.StartCoroutine_Auto(scTel.FadeInChar(story_teller.SUNNY));
                yield return new WaitForSeconds(0.3f);

                scTel.TalkLeft6(gi.IsLangKr() ? "아직 몸이 덜 풀린 모양이야. 좀 더 분발해서 다시 해 봐. 홈런이나 히트 3개만 치면 돼." : 
                    (gi.IsLangEn() ? "Maybe you're not warmed up yet. Now, try again. You just need to hit 3 homeruns or hits." : "まだ、体が温まってないみたいだぞ。 もうちょっと頑張ってやってみな。 ホームランかヒット3本でいいからさ。"));
                yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
                scTel.ClearTalk();

                // The choice dialog is opened by message, and the loop below polls gi.isInputAvail
                // once per frame. If that flag is already true, dlgChoiceNum is read at once.
                // Choice 1 restarts the practice with the same goal; any other value fades out to
                // "Story".
                gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
                while (!gi.isInputAvail) yield return null;

                if (gi.dlgChoiceNum == 1)
                {
                    scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 홈런 3개" : (gi.IsLangEn() ? "3 hits or homeruns" : "ヒットかホームラン3本"), 10);
                    Camera.main.SendMessage("GoRematch");
                }
                else
                    Camera.main.SendMessage("StartFadeOut", "Story");
                break;
            // Any winLevel from 1 to 4 passes the practice. The current scene becomes
            // SCENE_01_01_03 and the end scene SCENE_01_01_04, so the round GoRematch starts
            // reports to SCENE_01_01_04.
            case 1:
            case 2:
            case 3:
            case 4:
                scTel.StartCoroutine_Auto(scTel.FadeInChar(story_teller.SUNNY));
                yield return new WaitForSeconds(0.3f);

                scTel.TalkLeft6(gi.IsLangKr() ? "제법인데? 이번엔 진짜 테스트니까 10개의 공 중에 홈런을 최대한 많이 쳐보도록 해." : (gi.IsLangEn() ? "Not bad! Now, this is the real test. Try to hit as many homeruns as you can. You'll have 10 balls thrown to you." : "なかなかやるな？今回が本番テストだから、10球中できるだけホームランをたくさん打ってみてくれ！"));
                yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
                scTel.ClearTalk();
                scTel.StartCoroutine_Auto(scTel.FadeOutChar());

                yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("SCENE_01_01_03"));
                scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 10);
                scTel.SetCurScene("SCENE_01_01_03");
                scTel.SetEndScene("SCENE_01_01_04");
                Camera.main.SendMessage("GoRematch");
                break;
            // Values outside 0 to 4 skip all dialogue and fall through to HideStory.
            default:
                break;
        }
        scTel.HideStory();
    }

    IEnumerator SCENE_01_01_04(int winLevel)
    {
        scTel.GetTrip().HideGoalTip();
        scTel.ShowStory();
        switch (winLevel)
        {
            case 0:
                scTel.StartCoroutine_Auto(scTel.FadeInChar(story_teller.SUNNY));
                yield return new WaitForSeconds(0.3f);

                scTel.TalkLeft6(gi.IsLangKr() ? "설마 이 정도 실력이 다는 아니겠지? 크래쉬존을 맞춰야만 통과할 수 있다구." : 
                    (gi.IsLangEn() ? "Is this the best you can do? You need to hit the crash zone to pass the test." : "まさか、これがお前の実力ではないよな？クラッシュゾーンを打たないと通過できないぞ。"));
                yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
                scTel.ClearTalk();

                gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
                while (!gi.isInputAvail) yield return null;

                if (gi.dlgChoiceNum == 1)
                {
                    scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 10);
                    Camera.main.SendMessage("GoRematch");
                }
                else
                    Camera.main.SendMessage("StartFadeOut", "Story");
                break;
            case 1:
            case 2:
            case 3:
            case 4:
                scTel.StartCoroutine_Auto(scTel.FadeInChar(story_teller.SUNNY));
                yield return new WaitForSeconds(0.3f);

                scTel.TalkLeft6(gi.IsLangKr() ? "잘했어. 하지만 우쭐하지 말라구. 아마추어들도 다 하는거잖아." : 
                    (gi.IsLangEn() ? "You did well, but don't let it get to your head. This is easy, even for amateurs." : "なかなかやるな。 しかし調子に乗るな。 これくらいは、アマチュアでもやってのけるからな。"));
                yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
                scTel.ClearTalk();
                scTel.StartCoroutine_Auto(scTel.FadeOutChar());

                // The clear flag is only ever raised to 1 here. A value already at 1 or above is
                // left unchanged.
                if (gi.storyClearFlags[0] < 1) gi.storyClearFlags[0] = 1;
                string YouGotMoney = string.Empty;

                // Rewards are paid only when winLevel beats the stored archive for episode 0,
                // chapter 0. With 2 stored and winLevel 3, all three reward texts are concatenated
                // and 3 is stored. A later run at 3 or below gets TXT_REWARD_ALREADY instead. When
                // offline, TXT_REWARD_AFTER_ONLINE is appended to the paid text.
                if (gi.GetStoryArchive(0, 0) < winLevel)
                {
                    YouGotMoney += RewardChapterClear(0, winLevel);
                    YouGotMoney += RewardEpisodeClear(0, winLevel);
                    YouGotMoney += RewardAllGold(0, winLevel);
                    if (!gi.isOnline) YouGotMoney = YouGotMoney + gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
                    gi.SetStoryArchive(0, 0, winLevel);
                }
                else YouGotMoney += gi.GetText(gi.TXT_REWARD_ALREADY);

                // Story info is saved on both the paid and the already-rewarded path, before the
                // result dialog opens.
                gi.SaveStoryInfo();

                // winLevel minus 1 is passed, so the passing range 1 to 4 reaches the dialog as 0
                // to 3.
                yield return scTel.StartCoroutine_Auto(scTel.ShowDlgResult(winLevel - 1, YouGotMoney));
                // NEXT stores episode 0, chapter 1 and saves, then invokes SCENE_01_02_01 by name
                // on this GameObject. The yield break skips the final HideStory on this path.
                if (gi.dlgChoiceNum == story_dlg_result.NEXT)
                {
                    gi.selectedEpisode = 0;
                    gi.selectedChapter = 1;
                    gi.SaveStoryInfo();
                    SendMessage("SCENE_01_02_01");
                    yield break;
                }
                else if (gi.dlgChoiceNum == story_dlg_result.RETRY)
                {
                    scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "홈런 3개 이상" : (gi.IsLangEn() ? "More than 3 homeruns" : "ホームラン3本以上"), 10);
                    Camera.main.SendMessage("GoRematch");
                }
                else
                {
                    gi.selectedEpisode = 0;
                    gi.selectedChapter = 1;
                    gi.SaveStoryInfo();
                    Camera.main.SendMessage("StartFadeOut", "Story");
                }
                break;
            default:
                break;
        }
        scTel.HideStory();
    }
}
