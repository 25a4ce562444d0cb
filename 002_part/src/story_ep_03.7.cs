using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class story_ep_03 : MonoBehaviour{

    /// <summary>
    /// Post-match scene for this chapter. winLevel 0 is a loss; 1 to 4 are win grades. Any other
    /// value skips both branches and only hides the story.
    /// </summary>
    IEnumerator SCENE_03_03_04(int winLevel) {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();

        switch(winLevel) {
          case 0:
            yield return scTel.StartCoroutine( scTel.FadeIn( story_teller.SUNNY,
                story_teller.EMOT_CRY,
                6,
                (gi.IsLangKr() == true ? "아아.. 분하다 분해!" : (gi.IsLangEn() == true ? "Oh… I can't believe this!" : "あぁ・・・悔しい")),
                0.0f
            ));

            gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));

            // Blocks the coroutine one frame at a time until the choice dialog reports input, so
            // dlgChoiceNum is read only after the player answers.
            while(gi.isInputAvail == false) {
                yield return null;
            }

            yield return scTel.StartCoroutine( scTel.FadeOutChar() );

            // Choice 1 replays the match: current and begin scenes are set before the fade so the
            // game-over handler restarts from the pre-match scene rather than the post-match one.
            if(gi.dlgChoiceNum == 1) {
                scTel.HideStory();
                scTel.SetCurScene( "SCENE_03_03_01" );
                scTel.SetBeginScene("SCENE_03_03_03");

                Camera.main.SendMessage( "StartFadeOut", "OnVSGameOver" );
                yield break;
            }

            Camera.main.SendMessage( "StartFadeOut", "Story" );
            break;
          case 1:
          case 2:
          case 3:
          case 4:
            // The strike zone overlay is hidden before dialogue so it does not show over the story
            // characters.
            Camera.main.SendMessage( "HideStrikeZone" );

            yield return scTel.StartCoroutine( scTel.SlideInLeft( story_teller.SUNNY,
                story_teller.EMOT_ANGRY,
                2,
                (gi.IsLangKr() == true ? "좋았어! 당장 가방 내놔!" : (gi.IsLangEn() == true ? "All right! Give me that bag!" : "やったー！早くバックちょうだい！")),
                0.0f
            ));

            yield return scTel.StartCoroutine( scTel.OverlapRight( story_teller.WINDY,
                story_teller.EMOT_ANGRY,
                2,
                (gi.IsLangKr() == true ? "패배를 인정하겠어요. 가방은 대회가 끝나고 보내드리죠." : (gi.IsLangEn() == true ? "Fine, I accept my defeat. I'll send you the bag after the competition." : "私の負けを認めます。バックは大会が終わったらお送りいたします。")),
                0.0f
            ));

            // TalkLeft2 is not a coroutine, so WaitForTouch holds the line on screen until the
            // player taps, and ClearTalk removes it before the character slides out.
            scTel.TalkLeft2(gi.IsLangKr() == true ? "그런데 오늘따라 유난히 화장이 떴네요. 머리도 안감으신거 같고... 허리도 꽉 끼어 보이네요. 그럼 이만." : (gi.IsLangEn() == true ? "Ah, forgot to mention. Your makeup looks off today. Your hair's greasy… and your pants look too tight. See ya…" : "あ、なぜか今日、化粧が分厚くありませんか？髪の毛も何か洗ってないみたいだし・・・腰の辺りもぱんぱんにみえますよ。それじゃ、また。"));

            yield return scTel.StartCoroutine( scTel.WaitForTouch() );
            scTel.ClearTalk();

            yield return scTel.StartCoroutine( scTel.SlideOutChar() );

            yield return scTel.StartCoroutine( scTel.FadeIn( story_teller.SUNNY,
                story_teller.EMOT_CRY,
                1,
                (gi.IsLangKr() == true ? "우이씨. 이게 진짜!" : (gi.IsLangEn() == true ? "What? What did you say?" : "な・・・何、本当！！")),
                0.0f
            ));

            yield return scTel.StartCoroutine( scTel.FadeOutChar() );

            scTel.HideStory();

            //the clear has done early.
            if(gi.storyClearFlags[ 2 ] < 3 ) gi.storyClearFlags[ 2 ] = 3;

            string resultText = string.Empty;
            //reward
            if(gi.GetStoryArchive(2, 2) < winLevel) {
                resultText += RewardChapterClear( 2, winLevel );
                resultText += RewardEpisodeClear( 2, winLevel );
                resultText += RewardAllGold( 2, winLevel );
                // Offline players get an extra note appended to the reward text.
                if(gi.isOnline == false) {
                    resultText += gi.GetText( gi.TXT_REWARD_AFTER_ONLINE );
                }

                // The best grade is stored after the rewards so the same grade cannot be paid
                // twice.
                gi.SetStoryArchive(2, 2, winLevel);
            }
            else {
                resultText += gi.GetText(gi.TXT_REWARD_ALREADY);
            }

            // Saved before the result dialog so the progress and archive survive if the player
            // quits at the dialog.
            gi.SaveStoryInfo();

            // The dialog is given winLevel - 1, so win grades 1 to 4 arrive as 0 to 3.
            yield return scTel.StartCoroutine( scTel.ShowDlgResult(winLevel - 1, resultText) );

            if(gi.dlgChoiceNum == story_dlg_result.NEXT) {
                // Every result choice points the selection at chapter 3 of episode 2 and saves
                // before changing scene.
                gi.selectedEpisode = 2;
                gi.selectedChapter = 3;
                gi.SaveStoryInfo();

                scTel.SetDirectScene( "SCENE_03_04_01" );
                Camera.main.SendMessage( "StartFadeOut", "Story" );
                yield break;
            }
            else if(gi.dlgChoiceNum == story_dlg_result.RETRY) {
                gi.selectedEpisode = 2;
                gi.selectedChapter = 3;
                gi.SaveStoryInfo();

                scTel.HideStory();
                scTel.SetCurScene( "SCENE_03_03_01" );
                scTel.SetBeginScene("SCENE_03_03_03");

                Camera.main.SendMessage( "StartFadeOut", "OnVSGameOver" );
                yield break;
            }
            else if(gi.dlgChoiceNum == story_dlg_result.EXIT) {
                gi.selectedEpisode = 2;
                gi.selectedChapter = 3;
                gi.SaveStoryInfo();

                // A null direct scene makes the story scene open without jumping into a chapter.
                scTel.SetDirectScene( null );
                Camera.main.SendMessage( "StartFadeOut", "Story" );
            }
            break;
        }

        // Reached after a plain loss or EXIT; the early branches use yield break and skip it.
        scTel.HideStory();
    }



    IEnumerator SCENE_03_04_01() {
        // The first bundle must be loaded before the locker room background and portraits are
        // shown.
        yield return scTel.StartCoroutine( scTel.LoadRes( "story_3_4a.ab" ) );

        scTel.SetSecondScale(1.0f);
        scTel.ShowStory();

        yield return scTel.StartCoroutine( scTel.ShowBG( story_teller.LOCKER_ROOM ) );

        yield return scTel.StartCoroutine( scTel.SlideInLeft( story_teller.Anderson,
            story_teller.EMOT_ANGRY,
            3,
            (gi.IsLangKr() == true ? "8강에서 우리가 맞붙게 되다니." : (gi.IsLangEn() == true ? "So we meet each other in the quarter finals, huh?" : "準々決勝でオレたちが戦うなんて")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.OverlapRight( story_teller.SUNNY,
            story_teller.EMOT_ANGRY,
            2,
            (gi.IsLangKr() == true ? "나랑 싸우는게 겁나?" : (gi.IsLangEn() == true ? "Are you scared?" : "わたしと戦うのが怖いの？")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.OverlapLeft( story_teller.Anderson,
            story_teller.EMOT_NORMAL,
            2,
            (gi.IsLangKr() == true ? "겁나다니. 좋은 경기를 펼쳐 보자는거지." : (gi.IsLangEn() == true ? "Nope. I just want us to play a good game." : "怖くなんかねぇ！いい勝負をしてみようってことさ")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.OverlapRight( story_teller.SUNNY,
            story_teller.EMOT_ANGRY,
            2,
            (gi.IsLangKr() == true ? "아.. 그래? 도너츠 덕분에 힘이 나나봐?" : (gi.IsLangEn() == true ? "Oh…really? Did that donut make you strong?" : "あ・・・そう？ドーナツのおかげて元気が出たみたいね？")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.OverlapLeft( story_teller.Anderson,
            story_teller.EMOT_ANGRY,
            4,
            (gi.IsLangKr() == true ? "뭐? 신성한 도너츠가 무슨 상관이야?" : (gi.IsLangEn() == true ? "What? What does that have to do with this?" : "なに？聖なるドーナツと何の関係が！")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.OverlapRight( story_teller.SUNNY,
            story_teller.EMOT_ANGRY,
            2,
            (gi.IsLangKr() == true ? "됐어. 윈디랑 도너츠나 많이 드셔." : (gi.IsLangEn() == true ? "Nothing. Hope you enjoyed those donuts with Windy." : "もう、いいよ。ウィンディーと一緒にドーナツたくさん食べたらいいわ。")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.OverlapLeft( story_teller.Anderson,
            story_teller.EMOT_NORMAL,
            2,
            (gi.IsLangKr() == true ? "아. 그 도너츠 정말 맛있었지." : (gi.IsLangEn() == true ? "Oh, that donut was scrumptious." : "あ・・・あのドーナツは本当にうまかった。")),
            0.0f
        ));

        scTel.TalkRight2(gi.IsLangKr() == true ? "근데 더 이상은 팔지 않아. 또 먹고 싶은데.." : (gi.IsLangEn() == true ? "But, they don't sell it anymore. I wish I could buy more of it…" : "でも、もう売っていないんだ。また食べたいのに・・・"));

        yield return scTel.StartCoroutine( scTel.WaitForTouch() );
        scTel.ClearTalk();

        yield return scTel.StartCoroutine( scTel.OverlapRight( story_teller.SUNNY,
            story_teller.EMOT_ANGRY,
            3,
            (gi.IsLangKr() == true ? "꺼지라구. 가서 도너츠나 먹어." : (gi.IsLangEn() == true ? "Ugh, get lost. Just stuff your face with donuts!" : "うるさい。早く行って、ドーナツ食べてれば？")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.SlideOutChar() );

        yield return scTel.StartCoroutine( scTel.FadeIn( story_teller.Anderson,
            story_teller.EMOT_NORMAL,
            6,
            (gi.IsLangKr() == true ? "글쎄 안판다니까!" : (gi.IsLangEn() == true ? "I told you, they don't sell them anymore!" : "だから、もう売ってないってば！")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.FadeOutChar() );

        yield return scTel.StartCoroutine( scTel.HideBG() );
        scTel.HideStory();

        // From here the next match is set up: the player takes Anderson's character, with fixed
        // stats and a single magic ball, as the only slot.
        gi.curUser.name = "Anderson";
        gi.curUser.callTitle = "Rookie";
        // Clones are used so changing stats does not touch the shared originChars entries.
        gi.curChar = gi.originChars[ story_teller.Anderson ].Clone();
        gi.curChar.SetHP( 40 );
        gi.curChar.SetPower( 20 );
        gi.curChar.SetContact( 30 );
        gi.curChar.skPredictEff = 2.0f;
        gi.curChar.skPowerEff = 2.0f;
        gi.curChar.skContactEff = 2.0f;

        gi.curChar.magicBalls = new Pitching[ 1 ];
        gi.curChar.magicBalls[ 0 ] = new Pitching();
        gi.DUMMY_SetMagicBall( gi.curChar.magicBalls[ 0 ], "VV Fast" );

        // A single slot holding a copy of curChar; selectedSlot must stay 0, as it is the only
        // valid index.
        gi.slots = new CharInfo[ 1 ];
        gi.slots[ 0 ] = gi.curChar.Clone();
        gi.selectedSlot = 0;

        //oppUser
        gi.oppUser = null;
        gi.oppUser = new UserInfo();
        gi.oppUser.email = "Sunny";
        gi.oppUser.name = "Sunny";
        gi.oppUser.idType = 1;
        gi.oppUser.nation = gi.curUser.nation;
        gi.oppUser.callTitle = "King of Kings";
        gi.oppUser.SetGold( 99999 );
        gi.oppUser.dp = 9999;
        gi.oppUser.worldRank = 8;
        gi.oppUser.localRank = 1;
        gi.oppUser.rivalRank = 1;

        //oppSlots
        if(gi.oppSlots != null) {
            for(int ii = 0; ii < gi.oppSlots.Length; ii++) {
                gi.oppSlots[ ii ].Release();
                gi.oppSlots[ ii ] = null;
            }

            gi.oppSlots = null;
        }

        // The computer opponent is Sunny, with boosted level and stats, and one magic ball.
        gi.oppSlots = new CharInfo[ 1 ];
        gi.oppSlots[ 0 ] = gi.originChars[ story_teller.SUNNY ].Clone();
        gi.oppSlots[ 0 ].lv = 40;
        gi.oppSlots[ 0 ].SetPower( 40 );
        gi.oppSlots[ 0 ].SetContact( 50 );
        gi.oppSlots[ 0 ].SetHP( 50 );

        gi.oppSlots[ 0 ].magicBalls= new Pitching[ 1 ];
        gi.oppSlots[ 0 ].magicBalls[ 0 ] = new Pitching();
        gi.DUMMY_SetMagicBall( gi.oppSlots[ 0 ].magicBalls[ 0 ], "Snake" );

        //pitcherInfo
        if(gi.pitcherInfo != null) {
            gi.pitcherInfo.Release();
            gi.pitcherInfo = null;
        }

        gi.oppSelSlot = 0;
        // This first clone is overwritten straight away by the next line, which picks the same
        // slot through oppSelSlot.
        gi.pitcherInfo = gi.oppSlots[ 0 ].Clone();
        gi.pitcherInfo = gi.oppSlots[ gi.oppSelSlot ].Clone();
        gi.pitcherName = gi.pitcherInfo.charName;

        gi.defaultStageName = "stage_b";

        // VS computer mode, with the AI flag on, so the match is played against the computer
        // instead of another user.
        gi.gameMode = game_info.GAMEMODE_VS_COM;
        gi.pipAI = true;

        // After the match the game returns to this scene, and play begins at the commentary scene
        // SCENE_03_04_02.
        scTel.SetCurScene("SCENE_03_04_01");
        scTel.SetBeginScene("SCENE_03_04_02");

        // The second bundle is loaded before the level change, and the match level is loaded only
        // after that.
        yield return scTel.StartCoroutine( scTel.LoadRes( "story_3_4b.ab" ) );
        Application.LoadLevel( "single" );
    }

    IEnumerator SCENE_03_04_02() {
        scTel.SetSecondScale(1.0f);
        scTel.ShowStory();

        bgm.PlayBGM( "spec_ambient" );

        yield return scTel.StartCoroutine( scTel.SlideInLeft( story_teller.YANG,
            story_teller.EMOT_NORMAL,
            2,
            (gi.IsLangKr() == true ? "경기가 거듭될수록 선수들의 컨디션은 절정으로 치닫고 있습니다." : (gi.IsLangEn() == true ? "As the game continues, the players are in top form." : "試合が度重なるごとに、選手たちのコンディションは最高潮に上がっています。")),
            0.0f
        ));

        scTel.TalkRight2(gi.IsLangKr() == true ? "이번에도 박진감 넘치는 명승부를 보여줄 수 있을지 기대되는 시합입니다." : (gi.IsLangEn() == true ? "I'm looking forward to another exciting match." : "今回も迫力ある名勝負を見せてくれることでしょう。楽しみです。"));

        yield return scTel.StartCoroutine( scTel.WaitForTouch() );
        scTel.ClearTalk();

        scTel.TalkRight2(gi.IsLangKr() == true ? "8강 1경기. 몰트 구단의 두 선수가 맞붙게 되었는데요." : (gi.IsLangEn() == true ? "The first quarter-final match! Two players from Team Malt will be facing each other." : "準々決勝第1回目の試合。モルト球団両選手の戦いです。"));

        yield return scTel.StartCoroutine( scTel.WaitForTouch() );
        scTel.ClearTalk();

        scTel.TalkRight2(gi.IsLangKr() == true ? "무서운 기세로 올라온 신예 엑슬선수와 듀얼볼 아이돌 써니양의 대결입니다." : (gi.IsLangEn() == true ? "It's Anderson, a rookie who's displayed surprisingly great performance, versus Sunny, duelball's idol star." : "ここまで驚きのスピードで上がってきたルーキーエクスル選手とデュエルボールのアイドル、サニーちゃんの対決です。"));

        yield return scTel.StartCoroutine( scTel.WaitForTouch() );
        scTel.ClearTalk();

        yield return scTel.StartCoroutine( scTel.SlideOutChar() );

        yield return scTel.StartCoroutine( scTel.FadeIn( story_teller.Anderson,
            story_teller.EMOT_CRY,
            2,
            (gi.IsLangKr() == true ? "왜..왠지 써니가 불타오르고 있는거 같아." : (gi.IsLangEn() == true ? "Oh… I think… Sunny is burning up." : "な・・・なにかサニーが燃えているようだな")),
            0.0f
        ));

        yield return scTel.StartCoroutine( scTel.FadeOutChar() );
        scTel.HideStory();

        bgm.StopBGM();

        // Chains straight into the tip scene by message instead of yielding on it, so this
        // coroutine ends here.
        SendMessage( "SCENE_03_04_03" );
    }

    IEnumerator SCENE_03_04_03() {
        yield return scTel.StartCoroutine( scTel.ShowDlgTip( "SCENE_03_04_03" ) );

        scTel.SetCurScene( "SCENE_03_04_03" );
        // The end scene is the post-match handler, which receives the win level after the match.
        scTel.SetEndScene( "SCENE_03_04_04" );

        // The trailing 0 is passed through to ShowGoalTip as it stands.
        scTel.GetTrip().ShowGoalTip(gi.IsLangKr() == true ? "써니를 쓰러트려라!" : (gi.IsLangEn() == true ? "Beat Sunny" : "サニーを倒せ！"),
          0
        );

        // The match starts only after the tip dialog is closed and the scene bookkeeping is set.
        Camera.main.SendMessage("StartGame");
    }
}
