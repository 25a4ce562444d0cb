/*
 * Plays a locker-room dialogue between Anderson and Sunny as a coroutine, then sets up a single
 * match against her and switches scenes. Each dialogue step is started on scTel and awaited with
 * yield return, so the steps run strictly in order. After the background is hidden, the code
 * overwrites shared state on gi: the current user and character, the player slots, the opponent
 * user, the opponent slots and the pitcher. It then records this scene and the next one on scTel,
 * awaits a second bundle and loads the "single" level, so every field must be set before that last
 * call.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_03 : MonoBehaviour{

    IEnumerator SCENE_03_04_01() {
        // The first bundle is awaited before ShowStory or any background or character call runs.
        yield return scTel.StartCoroutine( scTel.LoadRes( "story_3_4a.ab" ) );

        scTel.SetSecondScale(1.0f);
        scTel.ShowStory();

        yield return scTel.StartCoroutine( scTel.ShowBG( story_teller.LOCKER_ROOM ) );

        // Every line of text picks Korean when IsLangKr is true, else English when IsLangEn is
        // true, else Japanese, so Japanese is the fallback for any other language.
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

        // TalkRight2 is called without yield, so the touch wait and ClearTalk after it are what
        // hold this line on screen and then remove it before Sunny speaks again.
        scTel.TalkRight2(gi.IsLangKr() == true ? "근데 더 이상은 팔지 않아. 또 먹고 싶은데.." : (gi.IsLangEn() == true ? "But, they don't sell it anymore. I wish I could buy more of it…" : "でも、もう売っていないんだ。また食べたいのに・・・"));

        yield return scTel.StartCoroutine( scTel.WaitForTouch() );
        scTel.ClearTalk();

        yield return scTel.StartCoroutine( scTel.OverlapRight( story_teller.SUNNY,
            story_teller.EMOT_ANGRY,
            3,
            (gi.IsLangKr() == true ? "꺼지라구. 가서 도너츠나 먹어." : (gi.IsLangEn() == true ? "Ugh, get lost. Just stuff your face with donuts!" : "うるさい。早く行って、ドーナツ食べてれば？")),
            0.0f
        ));

        // Both characters slide out before Anderson's final line fades in with him alone.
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

        // The player always becomes Anderson, and his stats and skill values are set on a clone of
        // his originChars entry rather than on the entry itself.
        gi.curUser.name = "Anderson";
        gi.curUser.callTitle = "Rookie";
        gi.curChar = gi.originChars[ story_teller.Anderson ].Clone();
        gi.curChar.SetHP( 40 );
        gi.curChar.SetPower( 20 );
        gi.curChar.SetContact( 30 );
        gi.curChar.skPredictEff = 2;
        gi.curChar.skPowerEff = 2;
        gi.curChar.skContactEff = 2;

        gi.curChar.magicBalls = new Pitching[ 1 ];
        gi.curChar.magicBalls[ 0 ] = new Pitching();
        gi.DUMMY_SetMagicBall( gi.curChar.magicBalls[ 0 ], "VV Fast" );

        gi.slots = new CharInfo[ 1 ];
        // The one player slot is cloned only after the stats and magic ball are set on curChar,
        // and selectedSlot 0 points at it.
        gi.slots[ 0 ] = gi.curChar.Clone();
        gi.selectedSlot = 0;

        //oppUser
        gi.oppUser = null;
        // The opponent is a new UserInfo filled with fixed values; only nation is taken from the
        // current user.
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
            // Each earlier opponent slot is released and set to null before a new one-element
            // array replaces the old array.
            for(int ii = 0; ii < gi.oppSlots.Length; ii++) {
                gi.oppSlots[ ii ].Release();
                gi.oppSlots[ ii ] = null;
            }

            gi.oppSlots = null;
        }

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
            // Any earlier pitcher is released before it is replaced.
            gi.pitcherInfo.Release();
            gi.pitcherInfo = null;
        }

        gi.oppSelSlot = 0;
        gi.pitcherInfo = gi.oppSlots[ 0 ].Clone();
        // pitcherInfo ends as a clone of the slot at oppSelSlot, which is 0, the only opponent
        // slot, and pitcherName is then read from that clone.
        gi.pitcherInfo = gi.oppSlots[ gi.oppSelSlot ].Clone();
        gi.pitcherName = gi.pitcherInfo.charName;

        gi.defaultStageName = "stage_b";

        gi.gameMode = game_info.GAMEMODE_VS_COM;
        gi.pipAI = true;

        scTel.SetCurScene("SCENE_03_04_01");
        // Both scene names are stored before the level change, because LoadLevel is the last call
        // this coroutine makes.
        scTel.SetBeginScene("SCENE_03_04_02");

        yield return scTel.StartCoroutine( scTel.LoadRes( "story_3_4b.ab" ) );
        Application.LoadLevel( "single" );
    }

}
