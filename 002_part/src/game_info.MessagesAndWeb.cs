/*
 * Supplies the game's localized strings and syncs the player's options with a server. Text written
 * inline picks Korean when lang equals LANG_KR, English when it equals LANG_EN and Japanese for
 * any other value. The id-based lookups return null for ids they do not cover, while GetErrText
 * falls back to a generic message that includes the code. SaveGameInfoWeb and RefreshGameInfoWeb
 * are coroutines that act only when IsWeb() and isOnline both hold. They write and read the same
 * comma-separated option record through a NetAdaptor, report the outcome through
 * isLoadGameInfoSuccess, and pass failures to dlgNotify via GetErrText.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class game_info : MonoBehaviour
{
    /// <summary>
    /// Maps an error code to a message for the player. Some codes return inline text in three
    /// languages, and others delegate to GetText with a TXT_ constant. Several codes share one
    /// message: 130110022 and 130121040 both give TXT_ALEADY_BUY, and 100000001 and 100000004 both
    /// give TXT_CANT_USE_PASSWORD. Any code without a case returns the fallback built below.
    /// </summary>
    public virtual string GetErrText(uint errCode)
    {
        // Built before the switch but returned only when no case matches; for example errCode 42
        // yields "Unknown error [42]".
        string num = "Unknown error [" + errCode + "]";
        switch (errCode)
        {
            case 999: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ネットワークの状態が良くなかったり、サーバーメンテナンス中です。ネットワークの状態を確認してください。ご迷惑をおかけして申し訳ありません。" : "A network problem has occurred. Please check your network settings and try again.") : "네트워크 상태가 좋지 않거나 서버 점검 중입니다. 네트워크 상태를 확인해 주세요. 이용에 불편을 드려서 죄송합니다.";
            case 998: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ログインできません。 \nEメール、パスワードを確認して下さい。" : "You can't log in. Please check your e-mail or password.") : "로그인 할 수 없습니다.\nE-Mail이나 Password를 확인해 주세요.";
            // Cases that go through GetText take their wording from the TXT_ tables for the
            // current language, not from inline strings here.
            case 130110004: return GetText(TXT_EMAIL_ALREADY_USED);
            case 130110005: return GetText(TXT_INVALID_USER_ID);
            case 130110006: return GetText(TXT_VERIFY_PASSWD);
            case 130110020: return GetText(TXT_INVALID_NICKNAME);
            case 130110022: return GetText(TXT_ALEADY_BUY);
            case 130121001: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ゲームがアップデートされました。 新しいバージョンをダウンロードしてください。" : "The game has been updated. Please install the latest version.") : "게임이 업데이트 되었습니다. 새로운 버전으로 재설치 하세요.";
            case 130121011: return GetText(TXT_TOO_MANY_SLOT);
            case 130121014: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "招待できません。" : "You can't invite this player.") : "초대할 수 없습니다.";
            case 130121015: return GetText(TXT_CANT_INVITE);
            case 130121035: return GetText(TXT_BAN_WORD);
            case 130121038: return GetText(TXT_CANT_BUY_LEVEL_LIMIT);
            case 130121040: return GetText(TXT_ALEADY_BUY);
            case 130121020: return GetText(TXT_LACK_OF_GAME_MONEY);
            case 130121029: return GetText(TXT_CANT_BUY_LEVEL_LIMIT);
            case 130121030: return GetText(TXT_CANT_BUY_MISSION_LIMIT);
            // 130121049 has no body and falls through to 130121033, so both codes show the same
            // message.
            case 130121049:
            case 130121033: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "同じ種類の期間制のアイテムをすでに購入しました。" : "You already purchased this short-term Power-Up.") : "같은 종류의 기간제 아이템을 이미 구매하셨습니다.";
            case 130122001: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ネットワークステータスエラー" : "Error in  network status value") : "네트웍 상태값 오류";
            case 130151001: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "接続が切断されました。 ゲームを再開して下さい。" : "The connection has been shut down. Please restart the game.") : "커넥션이 닫혔습니다. 게임을 재시작해주세요.";
            case 100000001: return GetText(TXT_CANT_USE_PASSWORD);
            case 100000003: return GetText(TXT_CANT_USE_EMAIL);
            case 100000004: return GetText(TXT_CANT_USE_PASSWORD);
            case 100000005: return GetText(TXT_CANT_USE_NICKNAME);
            case 100000006: return GetText(TXT_CONNECTION_FAILED);
            case 100000007: return GetText(TXT_CIRCLE_SAME_IDPASSWORD);
            case 100000008: return GetText(TXT_CIRCLE_EMAIL_NOEMAIL);
            case 100000009: return GetText(TXT_CIRCLE_PW_NOEMAIL);
        }
        return num;
    }

    /// <summary>
    /// Nested conditionals map ids 0, 1 and 2 to the three episode titles. Any other id, negatives
    /// included, returns null, so callers must handle a missing title.
    /// </summary>
    public virtual string GetEpisodeText(int textID)
    {
        return (textID != 0) ?
            ((textID != 1) ?
                ((textID != 2) ?
                    null
                : ((lang != LANG_KR) ? ((lang != LANG_EN) ? "エピソード-3 ワールドデュアルボールクラシック" : "Episode-3. World Duel Ball Classic") : "에피소드-3. 월드 듀얼볼 클래식"))
            : ((lang != LANG_KR) ? ((lang != LANG_EN) ? "エピソード-2 オメガ復活" : "Episode-2. The Return of Omega") : "에피소드-2. 오메가 부활"))
        : ((lang != LANG_KR) ? ((lang != LANG_EN) ? "エピソード-１ デュアルボールの神童" : "Episode-1. Duel Ball Prodigy") : "에피소드-1. 듀얼볼 신동");
    }

    /// <summary>
    /// Chapter ids come in three runs, 0 to 5, 10 to 16 and 20 to 26, tested one after another in
    /// the chain. Ids in the gaps, such as 6 or 17, and ids outside the runs fall through to null.
    /// </summary>
    public virtual string GetChapterText(int textID)
    {
        return (textID == 0) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "ルーキー" : "The Newcomer") : "신입생")
        : (textID == 1) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "入団テスト" : "The Tryout") : "입단테스트")
        : (textID == 2) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "ドーナツスペシャル" : "The Donut Special") : "도너츠 스페셜")
        : (textID == 3) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "リアルデュアルボール" : "Real Duel Ball") : "진짜 듀얼볼")
        : (textID == 4) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "サニーのコーチ" : "Sunny's Coach") : "써니의 코치")
        : (textID == 5) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "羽のように軽く" : "Light as a Feather") : "깃털처럼 가볍게")
        : (textID == 10) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "記者会見" : "The Press Conference") : "기자회견")
        : (textID == 11) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "デュアルボールモンキー" : "The Duel Ball Monkey") : "듀얼볼 원숭이")
        : (textID == 12) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "コントロールのエキスパート" : "The Control Expert") : "컨트롤 아티스트")
        : (textID == 13) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "風の少女" : "The Girl of the Wind") : "바람의 소녀")
        : (textID == 14) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "流行りもの好き" : "Latest Power-Up Lovers") : "신상녀들")
        : (textID == 15) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "伝説のプレーヤー" : "The Legendary Player") : "전설의 사나이")
        : (textID == 16) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "復讐劇" : "The Revenge Plot") : "복수극")
        : (textID == 20) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "WDC Top 32" : "WDC Top 32") : "WDC 32강")
        : (textID == 21) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "WDC Top 16 - Match A" : "WDC Top 16 - Match A") : "WDC 16강 A경기")
        : (textID == 22) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "WDC Top 16 - Match B" : "WDC Top 16 - Match B") : "WDC 16강 B경기")
        : (textID == 23) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "WBC 準々決勝 - Match A" : "WDC Quarter Final - Match A") : "WDC 8강 A경기")
        : (textID == 24) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "WBC 準々決勝 - Match B" : "WDC Quarter Final - Match B") : "WDC 8강 B경기")
        : (textID == 25) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "WBC 準決勝 - Match A" : "WDC Semi Final - Match A") : "WDC 4강 A경기")
        : (textID == 26) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "伝説となれ！" : "Become the Legend!") : "전설이 되어라!")
        : null;
    }

    /// <summary>
    /// Each honor takes a block of ten ids: base+0 is the title, base+1 the flavor line and base+2
    /// the condition. Ids base+3 to base+8 are three tier pairs, each a threshold followed by its
    /// bonus. For example, 40 to 48 give the title, flavor and condition, then "90%" with "Health
    /// +9", "80%" with "Health +6" and "70%" with "Health +3". Ids ending in 9, and any id above
    /// 68, return null.
    /// </summary>
    public virtual string GetHonorText(int textID)
    {
        switch (textID)
        {
            case 0: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "無敗神話" : "The Undefeated") : "무패신화";
            case 1: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "敗北を知らない者に与えられる最高のタイトル！" : "The best title for players who don't know how to lose.") : "패배를 모르는 자에게 주어지는 최상의 칭호!";
            case 2: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "VSユーザーモードで5連勝すると獲得 （負けると消えます）" : "Obtained by getting 5 straight wins in VS Mode (maintain 24 hours)") : "VS USER 모드에서 5연승 하면 획득 (24 시간유지)";
            case 3: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "15連勝" : "15 straight victories") : "15연승";
            case 4: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "すべてのスキル+３" : "+3 to all skills") : "모든스킬 +3";
            case 5: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "10連勝" : "10 straight victories") : "10연승";
            case 6: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "すべてのスキル+2" : "+2 to all skills") : "모든스킬 +2";
            case 7: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "5連勝" : "5 straight victories") : "5연승";
            case 8: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "すべてのスキル+1" : "+1 to all skills") : "모든스킬 +1";
            // Some entries, like this one and the percentage and stat-bonus lines, are the same
            // string in every language and skip the lang check.
            case 10: return "MR. Perfect";
            case 11: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ホームラン、またの名は完璧！ ホームランのみで勝利しょう！" : "The other word for perfection is homerun! Beat your opponent by only scoring homeruns!") : "홈런은 완벽함의 다른말! 홈런 만으로 이겨라! ";
            case 12: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "一度もミスすることなく 全打席ホームランで1回勝利すると獲得" : "Obtained by winning the match entirely with homeruns without any mistakes.") : "한 번도 실수 하지 않고 전 타석 홈런으로 1회 승리 시 획득";
            case 13: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "24時間以内に3回" : "3 times within 24hours") : "24시간 내 3회";
            case 14: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "すべてのスキル＋９" : "+9 to all parameters") : "모든능력치+9";
            case 15: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "24時間以内に2回" : "2 times within 24hours") : "24시간 내 2회";
            case 16: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "すべてのスキル＋6" : "+6 to all parameters") : "모든능력치+6";
            case 17: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "24時間以内に1回" : "1 times within 24hours") : "24시간 내 1회";
            case 18: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "すべてのスキル＋3" : "+3 to all parameters") : "모든능력치+3";
            case 20: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "格好の餌" : "A Punching Bag") : "동네북";
            case 21: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "強い者に弱く、弱い者にも弱い…なんてかわいそう。" : " For those of you who are weak to the strong and strong to the weak…") : "강자에게 약하고, 약자에게도 약한 불쌍한 당신을 위해...";
            case 22: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "総敗北数の70％以上が自分よりも低いタイトルのユーザーに負けた場合に獲得" : "Obtained if more than 70% of your total losses come from players with lower titles.") : "총 패배 횟수의 70%이상이 자신보다 낮은 칭호의 유저에게 패한 경우 획득";
            case 23: return "90%";
            case 24: return "Contact +30";
            case 25: return "80%";
            case 26: return "Contact +20";
            case 27: return "70%";
            case 28: return "Contact +10";
            case 30: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "市民虐殺者" : "The Bully") : "양민 학살자";
            case 31: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "どうしても勝ちたかったんだ！卑怯だと言わないでほしい！" : "I was desperate to win! Don't call me a coward!") : "죽도록 이기고 싶었다! 비겁하다고 욕하지 마!";
            case 32: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "総勝利数の70％以上が自分よりも低いタイトルのユーザーに勝利した場合に獲得" : "Obtained if more than 70% of your total wins come from players with lower titles.") : "총 승리 횟수의 70%이상이 자신 보다 낮은 칭호의 유저에게 승리한 경우 획득";
            case 33: return "90%";
            case 34: return "Health -9";
            case 35: return "80%";
            case 36: return "Health -6";
            case 37: return "70%";
            case 38: return "Health -3";
            case 40: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ダビデとゴリアテ" : "David and Goliath") : "다윗과 골리앗";
            case 41: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "俺は弱い。 しかし、勝利はいつも俺のものさ！" : "Maybe I'm weak, but victory was always mine!") : "난 약하다. 하지만 승리는 언제나 나의 것 이었다!";
            case 42: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "総勝利数の70％以上が自分よりも高いタイトルのユーザーに勝利した場合に獲得" : "Obtained if more than 70% of your total wins come from the players with superior titles.") : "총 승리 횟수의 70%이상이 자신 보다 높은 칭호의 유저에게 승리한 경우 획득";
            case 43: return "90%";
            case 44: return "Health +9";
            case 45: return "80%";
            case 46: return "Health +6";
            case 47: return "70%";
            case 48: return "Health +3";
            case 50: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "重武装" : "Heavily Armed") : "중무장";
            case 51: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "開発者に生きがいをくれるあなたへ･･･" : "For those of you who generously help the developers make a living...") : "개발자가 먹고 살게 해주는 당신께...";
            case 52: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "3000ウォン以上アイテムを購入した場合に獲得 （24時間持続）" : "Obtained if you buy Power-Ups worth more than $ 2.99 (lasts 24 hours)") : "3000원 이상 아이템을 구매한 경우 획득 (24시간 지속)";
            case 53: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "$8.99" : "$8.99") : "9000원";
            case 54: return "AutoTarget+3";
            case 55: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "$5.99" : "$5.99") : "6000원";
            case 56: return "AutoTarget+2";
            case 57: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "$2.99" : "$2.99") : "3000원";
            case 58: return "AutoTarget+1";
            case 60: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ダイアモンド" : "Diamond") : "다이아몬드";
            case 61: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "変わらず輝くダイヤモンドのように～" : "Like an unchangeable brilliant diamond ~") : "변하지 않는 고고한 다이아몬드처럼~";
            case 62: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "ストーリエピソード1~3をダイヤモンドでクリアすると獲得。ゴールドの獲得量増加" : "Aquired when you reach Diamond after clearing story episodes 1, 2 and 3. The amount of acquired GOLD increases.") : "스토리 에피소드 1~3을 다이아몬드로 클리어시 획득. GOLD 획득량 증가";
            case 63: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "3回" : "Thrice") : "3회";
            case 64: return "Tokens +60";
            case 65: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "2回" : "Twice") : "2회";
            case 66: return "Tokens +40";
            case 67: return (lang != LANG_KR) ? ((lang != LANG_EN) ? "1回" : "Once") : "1회";
            case 68: return "Tokens +20";
        }
        // Reached for any id that has no case, for example 9 or 69.
        return null;
    }

    public virtual string GetRivalHelpText(int textID)
    {
        // Id 0 gives "Rival" for both Korean and English, and "--" for any other language.
        return (textID == 0) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "--" : "Rival") : "Rival")
        : (textID == 1) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "1.1人のライバルに1日に一回対戦を申し込むことができます。" : "1. You can request a match against one rival each day.") : "1. 1명의 맞수에게 하루에 한 번 대전을 신청할 수 있습니다.")
        : (textID == 2) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "2.Challengeボタンで対戦をリクエストするとゲームが始まります。" : "2. You can start the game by pressing the Challenge button to request the match.") : "2. Challenge 버튼으로 대전을 신청하면 게임이 시작됩니다.")
        : (textID == 3) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "3.ゲームが終了すると、対戦したライバルにゲーム結果が送信されます。" : "3. When the game ends, the results will be sent to the rival you selected.") : "3. 게임이 종료되면 게임의 결과가 대전 신청을 한 맞수에게 전송됩니다.")
        : (textID == 4) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "4.対戦リクエストを受けたユーザーは、リストで赤く表示されます。" : "4. The player who receives the request can start") : "4. 대전 신청을 받은 사람은 리스트에서 붉게 변한")
        : (textID == 5) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "ボタンを押してゲームを始めてください。" : "the game by pressing the red button on the list.") : "버튼을 눌러서 게임을  시작할 수 있습니다.")
        : (textID == 6) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "5.ゲーム結果がでると勝敗によってGoldを受け取ることができます。" : "5. You will receive Tokens, based on your match results.") : "5. 게임 결과가 나오면 승패에 따라 Gold를 받을 수 있습니다.")
        : (textID == 7) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "対戦リストを見る" : "See the match list.") : "대전 리스트 불러오기")
        : (textID == 8) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "対戦リクエストが可能な相手" : "Allowed to request a match.") : "대전 신청 가능 상태")
        : (textID == 9) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "対戦リクエストが来た相手（タッチするとゲーム開始）" : "Received request for a match (game starts if touched)") : "대전 신청이 온 상태 (터치시 게임 시작) ")
        : (textID == 10) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "結果を待っています。" : "Waiting for the result") : "결과 대기 상태")
        : (textID == 11) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "勝利した場合 （もう一度対戦可能な状態になるまで表示されます）" : "In case of victory (shown until you're allowed to request a match.)") : "이겼을 경우 (다시 대전 가능 상태가 될 때까지 표시된다.)")
        : (textID == 12) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "負けた場合 （もう一度対戦可能な状態になるまで表示されます。）" : "In case of defeat (shown until you're allowed to request a match.)") : "졌을 경우 (다시 대전 가능 상태가 될 때까지 표시된다.)")
        : null;
    }

    /// <summary>
    /// Popup messages for rival list actions, ids 0 to 7; any other id returns null.
    /// </summary>
    public virtual string GetRivalPopText(int textID)
    {
        return (textID == 0) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "友達リストからライバルリストを見ますか？" : "Do you want to see the list of rivals from the friends list?") : "친구 리스트로부터 라이벌 리스트를 받아 오시겠습니까?")
        : (textID == 1) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "対戦をリクエストしますか？ リクエストすると一回のアーケードゲーム結果で、勝敗を競います。" : "Do you want to request a match? If you accept this, then you'll compete through the results of one arcade game.") : "대전을 신청 하시겠습니까? 신청 시 서로 한번의 아케이드 게임결과로 승패를 겨룹니다.")
        : (textID == 2) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "友達リストからライバルを登録しました。" : "You have registered a rival from the friends list.") : "친구 리스트로부터 라이벌을 등록 하였습니다.")
        : (textID == 3) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "サーバーからリストを読み込めませんでした。" : "Failed to bring the list from the server.") : "서버로부터 리스트를 받아 오는데 실패하였습니다.")
        : (textID == 4) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "すでに登録されています。" : "Already registered.") : "이미 등록 되어있습니다.")
        : (textID == 5) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "ライバルを削除しますか？" : "Do you want to delete rival?") : "라이벌을 삭제 하시겠습니까?")
        : (textID == 6) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "ライバルリストにライバルとして登録します。" : "Rival has been added to your rival list.") : "라이벌 리스트에 라이벌로 등록합니다.")
        : (textID == 7) ? ((lang != LANG_KR) ? ((lang != LANG_EN) ? "ライバルを削除します。" : "Deleting rival.") : "라이벌을 삭제합니다.")
        : null;
    }

    public virtual string PasswordStr(string email)
    {
        string a_b64 = email.Substring(0, 5);
        byte[] a_barr = System.Text.Encoding.UTF8.GetBytes(a_b64);
        string b_b64 = System.Convert.ToBase64String(a_barr);
        byte[] b_barr = System.Text.Encoding.UTF8.GetBytes(b_b64);
        string c_b64 = System.Convert.ToBase64String(b_barr);

        return "111111";
    }

    /// <summary>
    /// Looks up a value from a five-entry table and returns it as a string. fn 0 gives "5", fn 3
    /// gives "20", fn 4 gives "7", and any fn above 4 gives "0". The table is rebuilt on each call.
    /// </summary>
    public virtual string DpsLose(int fn)
    {
        string[] DAMAGE_VALUE = { "5", "10", "15", "20", "7" };
        return (fn <= 4) ? DAMAGE_VALUE[fn] : "0";
    }

    /// <summary>
    /// Same lookup shape as DpsLose with a different table. fn 0 to 3 give "1" to "4", fn 4 gives
    /// "1", and any larger fn gives "0".
    /// </summary>
    public virtual string DpsAdd(int fn)
    {
        string[] DAMAGE_VALUE = { "1", "2", "3", "4", "1" };
        return (fn <= 4) ? DAMAGE_VALUE[fn] : "0";
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Coroutine that uploads the current options. A caller runs it with StartCoroutine, can yield
    /// on it, and then reads isLoadGameInfoSuccess. When IsWeb() or isOnline is false, it ends at
    /// once and leaves isLoadGameInfoSuccess unchanged.
    /// </summary>
    public IEnumerator SaveGameInfoWeb()
    {
        Debug.Log("SaveGameInfoWeb");

        if (IsWeb() && isOnline)
        {
            Debug.Log("SaveGameInfoWeb2");
            // Cleared first so a caller polling the flag sees false until the server accepts the
            // save; on error it stays false.
            isLoadGameInfoSuccess = false;
            // Unity's bool test is false for a missing or destroyed component, so the adaptor on
            // the "Network" object is found again only in that case. Otherwise the cached net is
            // reused, and RefreshGameInfoWeb shares the same field.
            if (!net) net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));

            // The SFX and BGM components are found by object name on every call. The volumes are
            // read from those components, not from fields of this class.
            play_sound sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
            play_bgm bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));

            // Record layout is command, gyro flag, PIP flag, SFX volume, BGM volume, separated by
            // commas. The leading 2 is a command value that RefreshGameInfoWeb accepts, since it
            // rejects anything above 2. The field order must match the order it reads them back.
            // Example: gyro on, PIP off, SFX 0.5 and BGM 1 give "2,1,0,0.5,1".
            string msg = "2," + ((isGyro) ? 1 : 0) + "," + ((isPIP) ? 1 : 0) + "," + sfx.GetSFXVolume() + "," + bgm.GetBGMVolume();
            Debug.Log("msg=" + msg);
            // Yielding the adaptor's own coroutine suspends this one until the request finishes,
            // so net.errCode below belongs to this call.
            yield return net.StartCoroutine(net.SetOptionData(msg));

            if (net.errCode == 0)
            {
                isLoadGameInfoSuccess = true;
            }
            else
            {
                // GetErrText takes a uint, and the checked cast throws OverflowException if
                // errCode is negative instead of showing a message.
                dlgNotify.ShowDlgNotify(GetErrText(checked((uint)net.errCode)));
                // Holds the coroutine, one frame at a time, until isInputAvail becomes true. A
                // caller that yields on this coroutine resumes only after that.
                while (!isInputAvail)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that downloads the option record written by SaveGameInfoWeb and applies it to
    /// isGyro, isPIP and the SFX and BGM volumes. isLoadGameInfoSuccess is reset to false and set
    /// true only after every field has been applied. Unlike the save path, an error here shows the
    /// dialog but does not wait for input.
    /// </summary>
    public IEnumerator RefreshGameInfoWeb()
    {
        if (IsWeb() && isOnline)
        {
            isLoadGameInfoSuccess = false;
            if (!net) net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
            // As in the save path, the yield waits for the request, so net.errCode and
            // net.strOption below belong to this call.
            yield return net.StartCoroutine(net.GetOptionData());
            if (net.errCode != 0)
                dlgNotify.ShowDlgNotify(GetErrText(checked((uint)net.errCode)));
            else
            {
                Debug.Log("net.strOption=" + net.strOption);
                // StringParser splits net.strOption on commas into a UnityScript array. The
                // running index i then reads the entries in the same order the save path writes
                // them.
                UnityScript.Lang.Array parser = StringParser(net.strOption, ",");
                // An empty record is only logged, so the options keep their current values and
                // isLoadGameInfoSuccess stays false.
                if (parser.length < 1) Debug.Log("Option data not found");
                else
                {
                    int i = 0;
                    string bffer = null;

                    bffer = (string)parser[i++]; //Command
                    // The command field is parsed to an int, and any value up to 2 is accepted. A
                    // record from SaveGameInfoWeb, which writes 2, passes, while 3, for example,
                    // is rejected and nothing is applied.
                    int cmd = UnityScript.Lang.UnityBuiltins.parseInt(bffer);
                    if (cmd > 2) Debug.Log("Invalid Option data");
                    else
                    {
                        // Each text field goes through StrToBool or StrToFloat. The volumes are
                        // pushed straight into the SFX and BGM components rather than stored on
                        // this class.
                        isGyro = (StrToBool((string)parser[i++]));
                        isPIP = (StrToBool((string)parser[i++]));

                        play_sound sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
                        sfx.SetSFXVolume(StrToFloat((string)parser[i++]));

                        play_bgm bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
                        bgm.SetBGMVolume(StrToFloat((string)parser[i++]));
                        isLoadGameInfoSuccess = true;
                    }
                }
            }
        }
    }
}
