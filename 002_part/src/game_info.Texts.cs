/*
 * Turns a numeric message ID into the matching user-facing text in Korean, English or Japanese,
 * choosing the language from the lang member at the moment of the call. GetText compares textID
 * against one named constant after another and returns on the first hit, so if two constants ever
 * held the same value only the earlier entry could be reached. In most entries lang is tested
 * against LANG_KR, then LANG_EN, and any other value gets the Japanese text. An ID that matches
 * nothing yields the placeholder "---". Some texts are fragments or format strings that need more
 * work by the code that calls this.
 */
using UnityEngine;
using System.Security;

partial class game_info : MonoBehaviour
{
    /// <summary>
    /// Virtual, so a subclass of game_info can override the lookup, and an override that calls the
    /// base version still gets this table and its "---" fallback. The result depends only on lang
    /// at call time. Nothing is cached, so after lang changes the next call already returns the new
    /// language, while strings a caller stored earlier stay in the old one. Lookup is a linear
    /// chain of comparisons, so an ID near the end is tested against more than 180 constants before
    /// it returns.
    /// </summary>
    public virtual string GetText(int textID)
    {
        {
            // Pattern used by most entries: the outer ternary picks Korean, the nested one
            // English, and its else branch Japanese. Any lang value other than LANG_KR and
            // LANG_EN, including an unknown one, therefore falls to Japanese. Example: lang ==
            // LANG_EN with textID == TXT_ITEM_NOT_FOUND returns "You have no Power-Ups." Adding a
            // fourth language means editing every entry, not one place.
            if (textID == TXT_ITEM_NOT_FOUND) return lang == LANG_KR ? "보유하고 있는 아이템이 없습니다." : (lang == LANG_EN) ? "You have no Power-Ups." : "保有しているアイテムがありません。";
            if (textID == TXT_NOT_ENOUGH_SLOT) return lang == LANG_KR ? "슬롯이 부족합니다. 먼저 슬롯을 구입하세요." : (lang == LANG_EN) ? "You do not have enough slots. Please buy a slot first." : "スロットが足りません。 先にスロットを購入して下さい。";
            if (textID == TXT_AGREE_BUY_CHAR) return lang == LANG_KR ? "캐릭터를 구입하시겠습니까?" : (lang == LANG_EN) ? "Do you want to buy the Player?" : "キャラクターを購入しますか？";
            if (textID == TXT_CHAR_GENERATING) return lang == LANG_KR ? "캐릭터를 생성하고 있습니다." : (lang == LANG_EN) ? "Creating Player…" : "キャラクターを作っています。";
            if (textID == TXT_NOT_FOUND_ITEM_INFO) return lang == LANG_KR ? "아이템 정보를 가져올 수 없습니다." : (lang == LANG_EN) ? "Cannot load the Power-Up information." : "アイテム情報を読み込めません。";
            if (textID == TXT_LOADING_ITEM_INFO) return lang == LANG_KR ? "아이템 정보를 가져오는 중 입니다." : (lang == LANG_EN) ? "Loading the Power-Up information…" : "アイテム情報を読み込んでいます。";
            // The Korean and Japanese versions add an apology sentence that the English text
            // lacks, so the displayed length differs a lot by language and whatever shows this
            // text has to fit the longest one.
            if (textID == TXT_CONNECTION_FAILED) return lang == LANG_KR ? "네트워크 상태가 좋지 않거나 서버 점검 중입니다. 네트워크 상태를 확인해 주세요. 이용에 불편을 드려서 죄송합니다." : (lang == LANG_EN) ? "A network problem has occurred. Please check your network settings and try again." : "ネットワークの状態が良くなかったり、サーバーメンテナンス中です。ネットワークの状態を確認してください。ご迷惑をおかけして申し訳ありません。";
            if (textID == TXT_ASK_RETRY) return lang == LANG_KR ? "재시도 하시겠습니까?": (lang == LANG_EN) ? "Do you want to try again?" : "もう一度しますか？";
            if (textID == TXT_SAVING_TO_SERVER) return lang == LANG_KR ? "서버에 기록을 저장 중 입니다." : (lang == LANG_EN) ? "Saving the data to the server…" : "サーバーに記録を保存中です。";
            if (textID == TXT_WAIT_QUICK_MATCH) return lang == LANG_KR ? "퀵매치 상대를 기다리고 있습니다." : (lang == LANG_EN) ? "Waiting for a quick match…" : "クイックマッチの相手を待っています。";
            if (textID == TXT_EXITED_ROOM) return lang == LANG_KR ? "상대가 방에서 나갔습니다." : (lang == LANG_EN) ? "The opponent has left the room." : "相手が部屋から出て行きました。";
            if (textID == TXT_UNKNOWN_ERR) return lang == LANG_KR ? "알 수 없는 에러." : (lang == LANG_EN) ? "Unkown error." : "エラーの原因がわかりません。";
            if (textID == TXT_CHAR_CREATING_FAILED) return lang == LANG_KR ? "캐릭터 생성 실패!" : (lang == LANG_EN) ? "Failed to create Player." : "キャラクター作成に失敗！";
            if (textID == TXT_AGREE_DELETE_CHAR) return lang == LANG_KR ? "캐릭터를 삭제하시겠습니까?" : (lang == LANG_EN) ? "Do you want to delete Player?" : "キャラクターを削除しますか？";
            if (textID == TXT_CHAR_DELETING) return lang == LANG_KR ? "캐릭터를 삭제하고 있습니다." : (lang == LANG_EN) ? "Deleting Player…" : "キャラクターを削除しています。";
            if (textID == TXT_CHAR_DELETING_FAILED) return lang == LANG_KR ? "캐릭터 삭제 실패!" : (lang == LANG_EN) ? "Failed to delete Player." : "キャラクター削除失敗！";
            if (textID == TXT_PRICE_FREE) return lang == LANG_KR ? "무료" : (lang == LANG_EN) ? "Free" : "無料";
            if (textID == TXT_NO_EFFECT) return lang == LANG_KR ? "효과없음" : (lang == LANG_EN) ? "No effect" : "効果なし";
            if (textID == TXT_AGREE_BUY_COSTUME) return lang == LANG_KR ? "이 의상을 구입하시겠습니까?" : (lang == LANG_EN) ? "Do you want to buy this outfit?" : "このコスチュームを購入しますか？";
            // The Korean and Japanese texts name the currency Gold and contain a \n that forces a
            // line break, while the English text calls it Tokens and stays on one line.
            // TXT_ASK_BUY_GAME_MONEY below uses the same Gold/Tokens split.
            if (textID == TXT_LACK_OF_GAME_MONEY) return lang == LANG_KR ? "Gold가 부족합니다.\nSHOP > ITEM 메뉴에서 골드바를 구입 하실 수 있습니다." : (lang == LANG_EN) ? "Not enough Tokens. You can buy tokens at the SHOP >Tokens menu." : "Goldが不足です。 \nショップ＞アイテムメニューでゴールドバーを購入できます。";
            if (textID == TXT_ASK_BUY_GAME_MONEY) return lang == LANG_KR ? "Gold가 부족합니다. Gold를 구매하시겠습니까?" : (lang == LANG_EN) ? "Not enough Tokens. Would you like to buy some?" : "ゴールドが足りません。 ゴールドを購入しますか？";
            if (textID == TXT_CANT_BUY_LEVEL_LIMIT) return lang == LANG_KR ? "레벨이 낮아 구매할 수 없습니다." : (lang == LANG_EN) ? "Your level is too low to buy this Power-Up." : "レベルが低くて購入できません。";
            if (textID == TXT_AGREE_BUY_STADIUM) return lang == LANG_KR ? "이 구장을 구입하시겠습니까?" : (lang == LANG_EN) ? "Do you want to buy this stadium?" : "この球場を購入しますか？";
            if (textID == TXT_CANT_BUY_MISSION_LIMIT) return lang == LANG_KR ? "제한이 걸려 있습니다.\n먼저 미션을 수행해야 합니다." : (lang == LANG_EN) ? "You must finish the prerequisite mission to buy this stadium." : "球場を購入する前に、先にミッションをクリアしてください。";
            if (textID == TXT_AGREE_BUY_ITEM) return lang == LANG_KR ? "이 아이템을 구매하시겠습니까?" : (lang == LANG_EN) ? "Do you want to buy this Item?" : "このアイテムを購入しますか？";
            if (textID == TXT_ITEM_BUY_SUCCESS) return lang == LANG_KR ? "구매가 완료되었습니다." : (lang == LANG_EN) ? "The Item has been purchased." : "購入が完了しました。";
            // The Korean and Japanese texts are word for word those of TXT_ITEM_BUY_SUCCESS. Only
            // the English text adds a second line about status points being reset, so the two IDs
            // look different on screen only when lang is LANG_EN.
            if (textID == TXT_ITEM_STAT_BUY_SUCCESS) return lang == LANG_KR ? "구매가 완료되었습니다." : (lang == LANG_EN) ? "The Item has been purchased.\nYour character’s Status Point initialized now." : "購入が完了しました。";
            if (textID == TXT_BUY_AND_USE) return lang == LANG_KR ? "구매 및 효과 적용이 완료되었습니다." : (lang == LANG_EN) ? "The Item has been purchased and activated." : "購入及び効果設定が完了しました。";
            // The English text speaks of a network timeout and reconnecting, while the Korean and
            // Japanese texts say the player is logged out and ask about logging in. Changing the
            // wording in one language does not carry over to the others.
            if (textID == TXT_ASK_TRY_LOGIN) return lang == LANG_KR ? "현재 로그아웃 상태입니다.\n로그인 하시겠습니까?" : (lang == LANG_EN) ? "The network has timed-out.\nReconnect to the network?" : "現在ログアウト状態です。 \nログインしますか？";
            if (textID == TXT_CHAR_BUY_SUCCESS) return lang == LANG_KR ? "캐릭터 구매가 완료되었습니다." : (lang == LANG_EN) ? "The Player has been purchased." : "キャラクターの購入が完了しました。";
            if (textID == TXT_MISSION_LIMIT) return lang == LANG_KR ? "전제 조건" : (lang == LANG_EN) ? "Requirements" : "前提条件";
            if (textID == TXT_ALEADY_BUY) return lang == LANG_KR ? "이미 구매한 상품입니다." : (lang == LANG_EN) ? "This Item has already been purchased." : "すでに購入した商品です。";
            if (textID == TXT_CANT_USE_EMAIL) return lang == LANG_KR ? "유효한 형식의 e-mail 이 아닙니다." : (lang == LANG_EN) ? "The e-mail address cannot be used." : "使用できない Eメールです。";
            // Only the Korean text spells out the password rule of 4 to 18 characters.
            // TXT_PASSWD_FORMAT repeats that range, and the nickname range of 4 to 12 appears in
            // TXT_CANT_USE_NICKNAME, TXT_PLEASE_INPUT_NICKNAME and TXT_NICKNAME_FORMAT, so those
            // numbers should be kept in step across all of these entries.
            if (textID == TXT_CANT_USE_PASSWORD) return lang == LANG_KR ? "사용할 수 없는\n Password 입니다. 4~18자 영문, 숫자, 영문숫자조합으로 입력해 주세요." : (lang == LANG_EN) ? "This password cannot be used. " : "使用できない パスワードです。";
            if (textID == TXT_CANT_USE_NICKNAME) return lang == LANG_KR ? "사용할 수 없는\n nickname 입니다. 다시 입력해 주세요. (영문,숫자 포함 4~12자)" : (lang == LANG_EN) ? "This nickname cannot be used. Please enter again (4~12 alphanumeric characters)" : "使用できない ニックネームです。";
            if (textID == TXT_PLEASE_INPUT_NICKNAME) return lang == LANG_KR ? "게임에서 사용하실 닉네임을 입력 해 주세요. (영문,숫자 포함 4~12자)" : (lang == LANG_EN) ? "Please enter a nickname to start Going, Going, Gone." : "ゲームで使用するニックネームとを入力して下さい。";
            if (textID == TXT_INPUT_CIRCLEDOM_EMAIL) return lang == LANG_KR ? "서클돔 계정(e-mail)을 입력하세요." : (lang == LANG_EN) ? "Enter your CircleDom account (e-mail address)." : "サークルドームアカウント（Eメールアドレス）を入力して下さい。";
            // The leading spaces and the doubled \n\n are part of the text and put a blank line
            // between its two parts. The same layout recurs in the TXT_CAN_USE_* entries below,
            // whose Japanese versions use a single \n instead.
            if (textID == TXT_VERIFY_EMAIL_OR_PASSWD) return lang == LANG_KR ? " E-mail 이나 Password 를\n\n 다시 확인해주세요." : (lang == LANG_EN) ? " Please check\n\nthe e-mail address/password." : "Eメール、パスワードを\n\n再確認して下さい。";
            if (textID == TXT_INPUT_ACCOUNT) return lang == LANG_KR ? "게임에 접속할 계정을 선택하세요." : (lang == LANG_EN) ? "Select a game account." : "ゲームに接続するアカウントを選択して下さい。";
            if (textID == TXT_DO_YOU_PLAY_OFFLINE) return lang == LANG_KR ? "오프라인으로 플레이하시겠습니까?\n게임데이터가 저장되지 않습니다." : (lang == LANG_EN) ? "Do you want to play the game offline?\nThe game data will not be saved." : "オフラインでプレイしますか？\nゲームデータが保存されません。";
            if (textID == TXT_INVALID_USER_ID) return lang == LANG_KR ? "E-mail을 다시 확인해 주세요." : (lang == LANG_EN) ? "Please check the e-mail address." : "Eメールを再確認して下さい。";
            if (textID == TXT_CAN_USE_EMAIL) return lang == LANG_KR ? " 사용 가능한\n\n  e-mail 입니다." : (lang == LANG_EN) ? " This e-mail address is\n\n available for use." : "使用可能な\nEメールです。";
            if (textID == TXT_CAN_USE_PASSWORD) return lang == LANG_KR ? " 사용 가능한 \n\n password 입니다." : (lang == LANG_EN) ? " This password is\n\n available for use." : "使用可能な\nパスワードです。";
            if (textID == TXT_CAN_USE_NICKNAME) return lang == LANG_KR ? " 사용 가능한 \n\n nickname 입니다." : (lang == LANG_EN) ? " This nickname is\n\n available for use." : "使用可能な\nニックネームです。";
            // The English text adds a sentence about logging in with another account that the
            // Korean and Japanese texts lack; the Japanese one is split by a \n.
            if (textID == TXT_EMAIL_ALREADY_USED) return lang == LANG_KR ? "이미 사용 중인 e-mail입니다." : (lang == LANG_EN) ? "This e-mail address is already in use. Please use another Facebook account." : "すでに使用中の\nEメールです。";
            if (textID == TXT_USER_REGISTER_SUCCESS) return lang == LANG_KR ? "계정이 등록되었습니다.\n자동으로 로그인 합니다." : (lang == LANG_EN) ? "The account has been registered.\nIt is set to log in automatically from now on." : "アカウントが登録されました。 \n自動ログインします。";
            if (textID == TXT_CIRCLE_DOM_REGISTER_TITLE) return lang == LANG_KR ? "서클돔 회원가입" : (lang == LANG_EN) ? "Join CircleDom" : "サークルドーム新規登録";
            if (textID == TXT_INVALID_NICKNAME) return lang == LANG_KR  ? "이미 사용중인 nickname입니다." : (lang == LANG_EN) ? "Nickname is already taken, please try another." : "すでに使用中のニックネームです。";
            if (textID == TXT_GET_RECORD_FAILED) return lang == LANG_KR ? "서버에서 기록을 가져오지 못했습니다." : (lang == LANG_EN) ? "Failed to load the data from the server." : "サーバーから記録を読み込めませんでした。";
            if (textID == TXT_TOO_MANY_SLOT) return lang == LANG_KR ? "슬롯제한 때문에 더 이상 만들 수 없습니다." : (lang == LANG_EN) ? "You cannot create any more Players because your slots are full." : "スロット制限のため、これ以上作ることができません。";
            if (textID == TXT_NO_MORE_DELETE_CHAR) return lang == LANG_KR ? "캐릭터를 더 이상 삭제할 수 없습니다.\n최소한 하나의 캐릭터는 있어야 합니다." : (lang == LANG_EN) ? "No Players are available to delete." : "キャラクターをこれ以上削除できません。 \n最低1人のキャラクターが必要です。";
            // All three branches return the same English string, so this text is identical
            // whatever lang holds. TXT_BAD_LANGUAGE further down works the same way.
            if (textID == TXT_NOT_YET_RATED) return lang == LANG_KR ? "not yet rated" : (lang == LANG_EN) ? "not yet rated" : "not yet rated";
            // The English text says Character here, while the neighbouring character entries say
            // Player for the same Korean word.
            if (textID == TXT_CHAR_SELECT) return lang == LANG_KR ? "이 캐릭터로 진행하시겠습니까?" : (lang == LANG_EN) ? "Do you want to use this Character?" : "このキャラクターで進めますか？";
            if (textID == TXT_FIRST_CHAR_SELECT) return lang == LANG_KR ? "게임에 사용되는 최초의 캐릭터가 필요합니다. 캐릭터를 선택해주세요." : (lang == LANG_EN) ? "Select a character." : "ゲームに使用される最初のキャラクターが必要です。 キャラクターを選択して下さい。";
            if (textID == TXT_FIRST_CHAR_MAKE) return lang == LANG_KR ? "캐릭터가 생성되었습니다." : (lang == LANG_EN) ? "The Player is now ready." : "キャラクターが作られました。";
            if (textID == TXT_ASK_EXIT) return lang == LANG_KR ? "게임에서 나가시겠습니까?" : (lang == LANG_EN) ? "Are you sure you want to quit?" : "ゲームを終了しますか？";
            if (textID == TXT_ASK_QUIT) return lang == LANG_KR ? "홈런 슈퍼스타즈를 종료하시겠습니까?" : (lang == LANG_EN) ? "Do you want to exit Going, Going, Gone?" : "ホームランスーパースターズを終了しますか？";
            if (textID == TXT_REMAIN_TIME) return lang == LANG_KR ? "남은 시간" : (lang == LANG_EN) ? "Remaining Time" : "残り時間";
            if (textID == TXT_REQUEST_MATCHUP) return lang == LANG_KR ? "대전을 신청하시겠습니까?" : (lang == LANG_EN) ? "Do you want to request a match?" : "対戦をリクエストしますか？";
            if (textID == TXT_REQUEST_MATCHUP_WAIT) return lang == LANG_KR ? "수락 여부를 기다리는 중입니다." : (lang == LANG_EN) ? "Waiting for his response…" : "承諾待ちです。";
            if (textID == TXT_CANT_INVITE) return lang == LANG_KR ? "초대할 수 없습니다." : (lang == LANG_EN) ? "Cannot invite Player." : "招待できません。";
            // TXT_CANT_USE_PIP states that PIP is being switched off. TXT_ASK_USE_LIP below asks a
            // yes/no question in Korean and Japanese, but its English text is a short request with
            // no question, so a yes/no dialog built on it reads differently by language.
            if (textID == TXT_CANT_USE_PIP) return lang == LANG_KR ? "대전모드에서 PIP 화면 지원을 하지 않는 기종입니다. PIP옵션을 OFF상태로 전환합니다. " : (lang == LANG_EN) ? "Your device does not support the PIP option used in Match mode. The PIP option is now turned off." : "対戦モードでPIP画面をサポートしない機種です。 PIPオプションをOFFにします。";
            if (textID == TXT_ASK_RESPONSE_MATCHUP) return lang == LANG_KR ? "대전을 요청합니다. 수락하시겠습니까?" : (lang == LANG_EN) ? "You have received a match request. Do you want to accept?" : "対戦リクエストです。 承諾しますか？";
            if (textID == TXT_ASK_USE_LIP) return lang == LANG_KR ? "대전모드에서 PIP화면 사용시 느려질 수 있습니다. PIP옵션을 OFF하시겠습니까?" : (lang == LANG_EN) ? "PIP Off Please..." : "対戦モードでPIP画面を使うとゲームが遅くなる可能性があります。 PIPオプションをOFFにしますか？";
            if (textID == TXT_SLOT_SELECT_FIRST) return lang == LANG_KR ? "장착할 슬롯을 먼저 선택해야 합니다." : (lang == LANG_EN) ? "Please select the slot first." : "装着するスロットを先に選択して下さい。";
            if (textID == TXT_ASK_SLOT_NOT_EMPTY) return lang == LANG_KR ? "슬롯이 비어있지 않습니다. 덮어씌우시겠습니까?" : (lang == LANG_EN) ? "This slot is already full. Do you still want to continue?" : "空いてるスロットがありません。 上書きしますか？";
            // All three languages end with a question about going offline, so the text fits a
            // yes/no prompt. Korean splits it with \n, while English and Japanese keep it on one
            // line.
            if (textID == TXT_CANT_CONNECT_PATCHER) return lang == LANG_KR ? "패치 서버에 연결할 수 없습니다.\nWIFI, 3G, LTE등 접속 상태를 확인해주세요.\n오프라인으로 진행하시겠습니까?" : (lang == LANG_EN) ? "Can't connect to the patch server. Please check your WIFI, 3G, LTE connection. Do you want to stay offline?" : "パッチサーバーに接続できません。 WiFi,３G、LTEなどの接続状態を確認してください。 オフラインで続けますか？";
            if (textID == TXT_INVITE_REJECT) return lang == LANG_KR ? "상대방이 초대를 거절했습니다." : (lang == LANG_EN) ? "The other player has rejected your invitation." : "相手が招待を断りました。";
            if (textID == TXT_INVITE_TIMEOUT) return lang == LANG_KR ? "초대 허용시간이 경과되었습니다." : (lang == LANG_EN) ? "The time allowed for invitation has passed." : "招待できる時間が過ぎました。";
            if (textID == TXT_BAN_WORD) return lang == LANG_KR ? "허용되지 않는 입력입니다.\n공백,특수문자,비속어를 사용할 수 없습니다." : (lang == LANG_EN) ? "Input not allowed.\nYou can't use spaces, special characters or explicit language." : "入力が正しくありません。 空白、特殊文字は使用できません。";
            if (textID == TXT_CANCEL_REQUESTED) return lang == LANG_KR ? "상대가 요청을 취소했습니다." : (lang == LANG_EN) ? "The other player has cancelled your request." : "相手がリクエストをキャンセルしました。";
            if (textID == TXT_CANCEL_MATCHUP) return lang == LANG_KR ? "대전이 취소되었습니다." : (lang == LANG_EN) ? "The match has been cancelled." : "対戦がキャンセルされました。";
            if (textID == TXT_CIRCLE_SAME_IDPASSWORD) return lang == LANG_KR ? "동일한 e-mail, password 입니다." : (lang == LANG_EN) ? "Identical e-mail and password." : "同じEメール、パスワードです。";
            if (textID == TXT_CIRCLE_PROVISION) return lang == LANG_KR ? "약 관 동 의" : (lang == LANG_EN) ? "Agree to the Terms and Conditions" : "利用規約に同意" ;
            if (textID == TXT_CIRCLE_PROVISION_SERVICE) return lang == LANG_KR ? "서비스 이용약관" : (lang == LANG_EN) ? "Terms and Conditions for Service" : "サービス利用規約" ;
            if (textID == TXT_CIRCLE_PROVISION_PERSONAL) return lang == LANG_KR ? "개인정보 취급 방침" : (lang == LANG_EN) ? "Personal Information Policies" : "個人情報取り扱い方針" ;
            if (textID == TXT_CIRCLE_PROVISION_POSITION) return lang == LANG_KR ? "위치정보활용약관" : (lang == LANG_EN) ? "Terms and Conditions for Information on Location" : "位置情報利用規約" ;
            if (textID == TXT_CIRCLE_PROVISION_CHECK) return lang == LANG_KR ? "약관을 동의 하셔야 합니다." : (lang == LANG_EN) ? "You must agree to the terms." : "利用規約に同意して下さい。" ;
            if (textID == TXT_CIRCLE_PROVISION_AGREE) return lang == LANG_KR ? "동의 합니다." : (lang == LANG_EN) ? "I agree." : "同意します。" ;
            // TXT_CIRCLE_START_PLAY_0 and _1 form one sentence split over two IDs. The _0 text
            // ends mid-sentence, so showing it without _1 leaves it unfinished.
            if (textID == TXT_CIRCLE_START_PLAY_0) return lang == LANG_KR ? "서클돔으로 플레이 하시면" : (lang == LANG_EN) ? "If you play through CircleDom," : "サークルドームでプレイすると" ;
            if (textID == TXT_CIRCLE_START_PLAY_1) return lang == LANG_KR ? "Homerun Superstars 시작시 1,000 Gold를 드립니다." : (lang == LANG_EN) ? "Recieve 1,000 Tokens when you login with a Facebook ID." : "ホームランスーパースターズを始める時に1000Goldを差し上げます。" ;
            // TXT_CIRCLE_JOIN_RENAME_0 and _1 surround a nickname. In English _0 ends with an
            // opening parenthesis that _1 closes, and the Korean _0 ends with a space. Example in
            // English with the name Ace: _0 + "Ace" + _1 reads "Your CircleDom nickname is (Ace).
            // Do you want to use the same nickname in the game?"
            if (textID == TXT_CIRCLE_JOIN_RENAME_0) return lang == LANG_KR ? "서클돔 닉네임은 " : (lang == LANG_EN) ? "Your CircleDom nickname is (" : "サークルドームのニックネームは";
            if (textID == TXT_CIRCLE_JOIN_RENAME_1) return lang == LANG_KR ? " 입니다. 게임에서 그대로 사용 하시겠습니까?" : (lang == LANG_EN) ? "). Do you want to use the same nickname in the game?" : "です。 ゲームでそのまま使用しますか?" ;
            if (textID == TXT_CIRCLE_JOIN_LONGNAME) return lang == LANG_KR ? "HOMERUN SUPERSTARTS에 필요한 Nickname을 만들어 주세요." : (lang == LANG_EN) ? "Please enter a nickname to start Going, Going, Gone." : "ホームランスーパースターズに必要なニックネームをつけてください。" ;
            if (textID == TXT_CIRCLE_PW_SEND) return lang == LANG_KR ? "E-Mail로 Password를 발송하였습니다. 확인 후 로그인하세요." : (lang == LANG_EN) ? "The password has been sent via e-mail. Please log in after checking it." : "Eメールにパスワードを送信しました。 確認後ログインして下さい。"; 
            if (textID == TXT_CIRCLE_PW_EXPLAN) return lang == LANG_KR ? "Password는 E-Mail로 전달되며, 변경은 option 화면에서 가능합니다. E-Mail을 입력해 주세요." : (lang == LANG_EN) ? "The password is sent via e-mail and can be changed through Option. Please enter your e-mail." : "パスワードはEメールに送信され、オプション画面で変更できます。 Eメールアドレスを入力して下さい。" ;
            if (textID == TXT_CIRCLE_PW_NOEMAIL) return lang == LANG_KR ? "Password 가 일치하지않습니다." : (lang == LANG_EN) ? "Incorrect password." : "パスワードが一致していません。" ;
            // The Korean branch returns the same English text as the English branch, so only
            // Japanese differs here.
            if (textID == TXT_FACEBOOK_LOGIN) return lang == LANG_KR ? "Checking Login..." : (lang == LANG_EN) ? "Checking Login..." : "ログインしています...";
            if (textID == TXT_FACEBOOK_LOGIN_CANCEL) return lang == LANG_KR ? "Login 이 취소 되었습니다." : (lang == LANG_EN) ? "The login has been cancelled." : "ログインがキャンセルされました。";
            if (textID == TXT_CIRCLE_EMAIL_NOEMAIL) return lang == LANG_KR ? "등록되지 않은 E-Mail입니다." : (lang == LANG_EN) ? "Unregistered e-mail." : "登録されていないEメールアドレスです。";
            if (textID == TXT_CIRCLE_EMAIL_ZERO) return lang == LANG_KR ? "정확한 이메일주소를 입력해야 합니다." : (lang == LANG_EN) ? "Please enter correct e-mail address." : "正しいEメールアドレスを入力して下さい。";
            if (textID == TXT_CHOOSE_GOLD_BAR) return lang == LANG_KR ? "구입하실 골드바를 선택해주세요." : (lang == LANG_EN) ? "Please click on the Token icon for the price you want." : "希望価格のゴールドバーアイコンをクリックして選択して下さい。";
            if (textID == TXT_CANCEL_PAY) return lang == LANG_KR ? "결제가 취소 되었습니다." : (lang == LANG_EN) ? "The payment has been cancelled." : "決済がキャンセルされました。";
            if (textID == TXT_NOT_SAVE_OFFLINE) return lang == LANG_KR ? "오프라인 상태에선 기록을 저장하지 않습니다." : (lang == LANG_EN) ? "The record is not saved offline." : "オフラインの状態では記録保存できません。";
            // The English text asks for a city, the Korean one for a region and the Japanese one
            // for a country, so the question itself changes with lang under the same ID.
            if (textID == TXT_ASK_COUNTRY) return lang == LANG_KR ? "당신의 지역을 선택해 주세요." : (lang == LANG_EN) ? "Select your City." : "あなたの国を選択してください。";
            if (textID == TXT_GET_CHANNEL_INFO) return lang == LANG_KR ? "서버에서 채널 정보를 가져오고 있습니다." : (lang == LANG_EN) ? "Loading channel information from the server." : "サーバーからチャンネル情報を読み込んでいます。";
            if (textID == TXT_ENTER_CHANNEL) return lang == LANG_KR ? "채널에 입장하고 있습니다." : (lang == LANG_EN) ? "Entering the channel" : "チャンネルに入場しています。";
            if (textID == TXT_LEAVE_CHANNEL) return lang == LANG_KR ? "채널에서 나가는 중 입니다." : (lang == LANG_EN) ? "Leaving the channel" : "チャンネルから退場しています。";
            if (textID == TXT_ADD_RIVAL) return lang == LANG_KR ? "라이벌 등록 중 입니다." : (lang == LANG_EN) ? "Registering rival" : "ライバル登録をしています。";
            if (textID == TXT_DEL_RIVAL) return lang == LANG_KR ? "라이벌 삭제 중 입니다." : (lang == LANG_EN) ? "Deleting rival." : "ライバルを削除しています。";
            if (textID == TXT_ADD_FRIEND) return lang == LANG_KR ? "친구로 등록 중 입니다." : (lang == LANG_EN) ? "Registering as a friend" : "友達登録しています。";
            if (textID == TXT_WAIT_MATCH) return lang == LANG_KR ? "매치를 준비 중 입니다." : (lang == LANG_EN) ? "Preparing the match" : "マッチを準備中です。";
            if (textID == TXT_SYNC_SERVER) return lang == LANG_KR ? "서버와 동기화 하고 있습니다." : (lang == LANG_EN) ? "Synchronizing with the server." : "サーバーとの同期化を行っています。";
            if (textID == TXT_WAIT_LOGIN) return lang == LANG_KR ? "로그인 하고 있습니다." : (lang == LANG_EN) ? "Logging in." : "ログインしています。";
            if (textID == TXT_WAIT_LOGOUT) return lang == LANG_KR ? "로그아웃 하고 있습니다." : (lang == LANG_EN) ? "Logging out." : "ログアウトしています。";
            if (textID == TXT_CREATE_ACCOUNT) return lang == LANG_KR ? "계정을 등록하고 있습니다." : (lang == LANG_EN) ? "Registering the account." : "アカウントを登録しています。";
            if (textID == TXT_LOAD_RANKING) return lang == LANG_KR ? "랭킹 정보를 가져오는 중입니다." : (lang == LANG_EN) ? "Loading the ranking information." : "ランキング情報を読み込んでいます。";
            if (textID == TXT_LOADING_CHAR_SCENE) return lang == LANG_KR ? "캐릭터 생성을 준비하고 있습니다." : (lang == LANG_EN) ? "Preparing to create Player." : "キャラクターを作る準備をしています。";
            if (textID == TXT_CHAR_CREATED_ALREADY) return lang == LANG_KR ? "이미 만들어진 캐릭터가 있습니다." : (lang == LANG_EN) ? "A Player already exists." : "すでに作られたキャラクターがあります。";
            if (textID == TXT_BUY_SPECIAL_BALL_IN_SHOP) return lang == LANG_KR ? "SHOP에서 마구를 장착 할 수 있습니다." : (lang == LANG_EN) ? "You can equip a special pitch at the shop." : "ショップで魔球を装着することができます。";
            if (textID == TXT_LOADING_DUGOUT) return lang == LANG_KR ? "덕아웃 정보를 가져오는 중입니다." : (lang == LANG_EN) ? "Loading the dugout information." : "ダグアウト情報を読み込んでいます。";
            // The text ends with an open parenthesis, and in Korean and English also with a
            // trailing space, so it is incomplete on its own. Whatever follows it has to supply
            // the limit value and the closing bracket. Example in English: appending 99 and ")"
            // gives "You can't raise the parameter anymore (limited 99)". The Japanese text uses a
            // full-width bracket.
            if (textID == TXT_MAX_PARAMETER) return lang == LANG_KR ? "파라메터를 더 이상 올릴 수 없습니다. (제한 " : (lang == LANG_EN) ? "You can't raise the parameter anymore (limited " : "パラメーターをこれ以上上げることができません。 （制限";
            if (textID == TXT_RIVAL_LOG_OFF) return lang == LANG_KR ? "로그아웃 상태입니다. 대전 신청을 할 수 없습니다." : (lang == LANG_EN) ? "Rival is currently logged out and can't request a match." : "ログアウト状態です。 対戦リクエストができません。";
            // TXT_RIVAL_CHANNEL_OFF and TXT_RIVAL_MATCHED_ALREADY have different Korean and
            // Japanese texts but the same English text, so an English player cannot tell the two
            // cases apart.
            if (textID == TXT_RIVAL_CHANNEL_OFF) return lang == LANG_KR ? "채널에 입장해 있지 않습니다." : (lang == LANG_EN) ? "Rival is not available." : "チャンネルに入場していません。";
            if (textID == TXT_RIVAL_MATCHED_ALREADY) return lang == LANG_KR ? "다른 상대와 대전 중입니다." : (lang == LANG_EN) ? "Rival is not available." : "他の対戦相手と対戦中です。";
            if (textID == TXT_UNDER_CONSTRUCTION) return lang == LANG_KR ? "준비 중 입니다." : (lang == LANG_EN) ? "Preparing." : "準備中です。";
            if (textID == TXT_LOADING_TERMS) return lang == LANG_KR ? "약관을 읽고 있습니다." : (lang == LANG_EN) ? "Currently reading terms and conditions." : "利用規約を読み込んでいます。";
            if (textID == TXT_EMAIL_FORMAT) return lang == LANG_KR ? "계정으로 쓸 E-mail 주소" : (lang == LANG_EN) ? "E-mail address for the account" : "アカウントに使うEメールアドレス";
            if (textID == TXT_PASSWD_FORMAT) return lang == LANG_KR ? "4~18자 영문,숫자" : (lang == LANG_EN) ? "4~18 letters in English and numbers" : "4～18文字　英字、数字";
            if (textID == TXT_NICKNAME_FORMAT) return lang == LANG_KR ? "4~12자 영문,숫자" : (lang == LANG_EN) ? "4~12 letters in English and numbers" : "4～12文字　英字、数字";
            // This entry tests the languages in a different order from the rest: Korean first,
            // then LANG_JP for Japanese, and English for every other value. An unknown lang
            // therefore gets English here, while most entries would give Japanese.
            if (textID == TXT_TERMS_TITLE) return (lang == LANG_KR) ? "개인정보 수집 및 이용안내" : ((lang == LANG_JP) ? "個人情報の収集及びご利用案内" : "Guide for collection and usage of personal information" );
            if (textID == TXT_NOTICE_NEW_CLIENT) return lang == LANG_KR ? "게임이 업데이트 되었습니다. 지금 다운로드 하시겠습니까?" : (lang == LANG_EN) ? "The game has been updated. Do you want to download the update now?" : "ゲームがアップデートされました。 今すぐダウンロードしますか？";
            if (textID == TXT_VERIFY_PASSWD) return lang == LANG_KR ? "Password를 다시 확인해주세요." : (lang == LANG_EN) ? "Please check your password." : "パスワードをもう一度確認してください。";
            if (textID == TXT_TOOLTIP_VS_USER) return lang == LANG_KR ? "VS USER 모드에서 전세계 유저들과 네트웍 대전을 즐길 수 있습니다." : (lang == LANG_EN) ? "You can enjoy online matches against other players around the world through VS Mode." : "VSユーザーモードで全世界のユーザーとネットワーク対戦を楽しむことができます。";
            if (textID == TXT_TOOLTIP_ARCADE) return lang == LANG_KR ? "ARCADE 모드에서 다양한 투수들을 상대로 최고기록에 도전해 보세요." : (lang == LANG_EN) ? "Try to break the record against various pitchers via Arcade Mode." : "アーケードモードで様々な投手を相手に最高記録に挑戦してください。";
            if (textID == TXT_TOOLTIP_STORY) return lang == LANG_KR ? "STORY 모드에서 다양한 미션에 도전해 보세요. 실력향상과 레벨업까지!" : (lang == LANG_EN) ? "Try to complete various missions available in Story Mode. You can increase your Stats and levels." : "ストーリーモードで様々なミッションに挑戦してください。 実力とレベルを同時に上げることができます。";
            if (textID == TXT_LOGIN_N_CONTINUE) return lang == LANG_KR ? "오프라인 상태에서는 게임기록이 저장되지 않습니다. 로그인 하시겠습니까?" : (lang == LANG_EN) ? "The game record will not be saved offline. Do you want to log in?" : "オフライン状態ではゲーム記録が保存されません。 ログインしますか？";
            if (textID == TXT_ASK_GOTO_LOGIN) return lang == LANG_KR ? "로그인 화면으로 이동하시겠습니까?" : (lang == LANG_EN) ? "Do you want to see the login menu?" : "ログイン画面に移動しますか？";
            // The Korean and Japanese texts start with a space and are not full sentences, so they
            // read correctly only after a name is put in front. The English text is a complete
            // sentence on its own.
            if (textID == TXT_LOGIN_FROM) return lang == LANG_KR ? " 으로 로그인 중." : (lang == LANG_EN) ? "Logged in with Facebook" : "　でログイン中。";
            // The Korean text has a leading space and a trailing \n, so anything appended to it
            // starts on a new line. The English and Japanese texts have neither.
            if (textID == TXT_ASK_LOGOUT) return lang == LANG_KR  ? " LOG OUT 하시겠습니까?\n" : (lang == LANG_EN) ? "Do you want to log out?" : "ログアウトしますか？";
            // TXT_DATA_FILE_NOT_FOUND_1 ends with an opening bracket, full-width in Japanese, and
            // TXT_DATA_FILE_NOT_FOUND_2 starts with the matching closing one. The two are joined
            // around whatever names the files, and either one shown alone has an unbalanced
            // bracket.
            if (textID == TXT_DATA_FILE_NOT_FOUND_1) return lang == LANG_KR ? "게임 구동에 필요한 최소파일(" : (lang == LANG_EN) ? "The files required to run the game (" : "ゲーム起動に必要な最小ファイル（";
            if (textID == TXT_DATA_FILE_NOT_FOUND_2) return lang == LANG_KR ? ")이 없습니다.\n\n네트워크(3G,LTE,WIFI) 확인 후 게임을 재실행 해 주세요.\n\n게임을 종료합니다." : (lang == LANG_EN) ? ") are missing. Please check your network (3G, LTE, WIFI) and restart the game. Now ending." : "）がありません。 \nネットワーク（3G,LTE,WIFI）の接続を確認してゲームを再起動して下さい。 \nゲームを終了します。";
            if (textID == TXT_PATCH_TIMEOUT) return lang == LANG_KR ? "응답시간이 초과되었습니다.\n네트워크(3G,LTE,WIFI)를 확인 후 게임 재실행을 권장합니다." : (lang == LANG_EN) ? "The response time has passed. We suggest you check your network (3G, LTE, WIFI) and restart the game." : "応答時間が過ぎました。 \nネットワーク （3G,LTE,WIFI） の接続を確認してゲームを再起動して下さい。";
            if (textID == TXT_ASK_SKIP_PATCH) return lang == LANG_KR ? "패치를 건너 띄면 오류가 생길 수 있습니다. 오프라인 모드로 계속 진행 하시겠습니까?" : (lang == LANG_EN) ? "An error may occur if you skip downloading the patches. Do you want to continue offline?" : "バッチをスキップするとエラーが発生します。 オフラインモードで続けますか？";
            if (textID == TXT_DISK_FULL) return lang == LANG_KR ? "파일을 저장할 수 없습니다.\n디스크가 사용중이거나 남은 용량이 부족할 수 있습니다.\n확인 후 게임을 다시 실행해 주세요." : (lang == LANG_EN) ? "The file can't be saved. The disk may be occupied or currently full. Please check and restart the game." : "ファイルを保存できません。 \nディスクが使用中であるか残量が不足しています。 \n確認してからゲームを再起動してください。";
            if (textID == TXT_APP_EXPIRE) return lang == LANG_KR ? "체험판 유효 기간이 지났습니다.\n더 이상 플레이 하실 수 없습니다." : (lang == LANG_EN) ? "The trial version has expired. Please purchase the game to continue playing." : "トライアル版の有効期限が過ぎました。 \nこれ以上プレイすることができません。";
            if (textID == TXT_EMPTY_RANKING) return lang == LANG_KR ? "저장된 랭킹이 없습니다." : (lang == LANG_EN) ? "No ranking Information" : "保存されたランキングがありません。";
            if (textID == TXT_LOADING_SHOP) return lang == LANG_KR ? "상품정보를 가져오는 중입니다." : (lang == LANG_EN) ? "Accessing product information." : "商品情報を読み込んでいます。";
            if (textID == TXT_BUY_CHAR_SAME_AGAIN) return lang == LANG_KR ? "이미 보유중인 캐릭터 입니다. 구매하시겠습니까?" : (lang == LANG_EN) ? "You already have this Player. Do you still want to buy it?" : "すでに持っているキャラクターです。 購入しますか？";
            if (textID == TXT_PRICE) return lang == LANG_KR ? "가격" : (lang == LANG_EN) ? "Price" : "価格";
            // The Korean and Japanese texts explain what interrupts a game and use line breaks,
            // while the English text is a short two-sentence notice. The space needed to show it
            // varies widely with lang.
            if (textID == TXT_RESUME_GAME) return lang == LANG_KR ? "진행중인 게임이 종료되었습니다.\n\n게임 진행 중 Hold버튼(전원버튼), 콜 수신, 홈 버튼 등으로 게임에서 나갔다 돌아올 경우 게임이 종료됩니다.\n(진행중인 게임의 정보는 저장되지 않습니다)" : (lang == LANG_EN) ? "Your match has ended due to an interruption. Game result will not be saved." : "進行中のゲームが終了しました。 ゲーム中にHoldボタン （電源ボタン） 、電話受信、ホームボタンなどを押してゲームから一度出てもう一度戻ってきた場合ゲームが終了します。 （進行中のゲーム情報は保存されません。）";
            if (textID == TXT_ASK_CONTINUE_PLAY) return lang == LANG_KR ? "게임을 이어서 계속 하시겠습니까?" : (lang == LANG_EN) ? "Do you want to resume game?" : "前回のゲームを続けてプレイしますか？"; 
            if (textID == TXT_LOADING_WAIT) return lang == LANG_KR ? "로딩 중 입니다. 잠시만 기다려 주세요." : (lang == LANG_EN) ? "Loading. Please wait." : "ロードしています。 しばらくお待ち下さい。";
            if (textID == TXT_BREAK_GAME_PENALTY) return lang == LANG_KR ? "게임 중간에 나갈 경우 패전처리되며 불이익을 받습니다. 나가시겠습니까?" : (lang == LANG_EN) ? "If you quit the game now, you will lose this match and penalties may apply.  Are you sure you want to quit? " : "ゲームの途中で出ると敗戦処理となり、不利益を受けます。 ゲームを終了しますか？";
            if (textID == TXT_PITCHER_LEVEL_UP) return lang == LANG_KR ? "투수 레벨 상승!" : (lang == LANG_EN) ? "The pitcher level has gone up!" : "投手レベルアップ！";
            if (textID == TXT_NOTIFY_CHEAT) return lang == LANG_KR ? "게임 데이터가 비정상적입니다. 게임을 종료합니다." : (lang == LANG_EN) ? "The game data is abnormal. Shutting down the game." : "ゲームデータが正常ではありません。 ゲームを終了いたします。";
            if (textID == TXT_ASK_CHALLENGE) return lang == LANG_KR ? "재도전 하시겠습니까?" : (lang == LANG_EN) ? "Do you want to try again?" : "再挑戦しますか？";
            // The Korean texts of this entry and of TXT_REWARD_ALREADY end with \n, while the
            // English and Japanese ones do not. Text appended after them therefore starts on a new
            // line only in Korean.
            if (textID == TXT_REWARD_AFTER_ONLINE) return lang == LANG_KR ? "※ 온라인 접속 후 보상이 지급됩니다.\n" : (lang == LANG_EN) ? "※ The reward will be given after logging in online." : "※オンライン接続後、報酬が支給されます。";
            if (textID == TXT_REWARD_ALREADY) return lang == LANG_KR ? "챕터 클리어 보너스를 이미 받았습니다.\n" : (lang == LANG_EN) ? "You already received the bonus for clearing the chapter." : "チャプタークリアボーナスをすでに受け取りました。";
            if (textID == TXT_LOADING_EPISODE) return lang == LANG_KR ? "에피소드 데이터 로딩 중입니다." : (lang == LANG_EN) ? "Now loading the episode data." : "エピソードデータをロードしています。";
            if (textID == TXT_ASK_GOTO_CHAPTER) return lang == LANG_KR ? "챕터 선택 화면으로 나가시겠습니까?" : (lang == LANG_EN) ? "Do you want to see the chapter choice menu?" : "チャプターの選択画面に進みますか？";
            // {0:00} is a composite format item, so this text has to go through string.Format with
            // one argument. Example: string.Format(text, 7) gives "... 07 DP ..." and 123 gives
            // "123", because the 00 pattern only pads to two digits. Calling string.Format without
            // an argument throws FormatException, and showing the text unformatted leaves the
            // braces visible.
            if (textID == TXT_VSUSER_GAME_PENALTY) return lang == LANG_KR ? "최소 1회 이상 대전하셔야 합니다. 만약 임의로 퇴장하면 비매너로 간주하여 DP {0:00}점이 소멸됩니다. 지금 나가시겠습니까?" : (lang == LANG_EN) ? "By going back you are forfeiting this match and will be penalized {0:00} DP. Do you want to forfeit?" : "最低1回以上対戦する必要があります。もし、勝手に退場いたしますと、マナーが悪いと見なし、DP {0:00}点が消滅されます。今、退場いたしますか？";
            // This entry has the same {0:00} rule as TXT_VSUSER_GAME_PENALTY, so it needs one
            // format argument. Example: 15 becomes "15" and 3 becomes "03".
            if (textID == TXT_VSUSER_GAME_ADVANTAGE) return lang == LANG_KR ? "상대의 비매너 행동으로 DP {0:00}점을 획득 하였습니다." : (lang == LANG_EN) ? "Your opponent has forfeited, you have recieved {0:00} DP(Dual Points)" : "相手がマナーの悪い行動をしたので、DP {0:00}点を獲得しました。";
            // One return statement runs over two lines. The English branch talks about bonus
            // tokens and friends rather than data safety, so the three texts are not translations
            // of each other.
            if (textID == TXT_GUEST_STARTING_NOTICE) return lang == LANG_KR ? "게스트 플레이시 데이터의 안전성을 보장하지 않으므로 빠른 시간내에 정식 계정으로 전환하실 것을 권장합니다."
            : (lang == LANG_EN) ? "Receive 1,000 bonus tokens and connect with friends easily by logging in with Facebook." : "ゲストプレイ時にはデーターの安全性を保証いたしませんので、早い内に正式アカウントに切り替えますようオススメいたします。";
            if (textID == TXT_GUEST_LOGOUT) return lang == LANG_KR ? "현재 게스트 로그인 상태가 아닙니다." : (lang == LANG_EN) ? "You are not in the state of Login as Guest." : "現在ゲストログイン状態ではありません。";
            // This statement is also split over two lines. The Korean and Japanese texts ask
            // whether to transfer now, while the English one is a single invitation to log in.
            if (textID == TXT_GUEST_DAILY_NOTICE) return lang == LANG_KR ? "게스트 플레이 기록은 게임이 재설치 되거나 타 계정으로 로그인 시 초기화 될 수 있습니다.\n정식 계정으로 전환하시면 지금까지의 기록이 그대로 이전됩니다.\n지금 전환하시겠습니까?" 
                                                                : (lang == LANG_EN) ? "Log in with Facebook to recieve 1,000 tokens and easily connect with friends." : "ゲストプレイの記録は、ゲームが再設置されたり他のアカウントでログインいたしますと、初期化される場合があります。正式アカウントに切り替えますと、今までの記録がそのまま移転されます。今、切り替えますか？" ;
            if (textID == TXT_CHANGE_NOW) return lang == LANG_KR ? "지금 전환" : (lang == LANG_EN) ? "Transfer now" : "今、切り替える" ;
            if (textID == TXT_CHANGE_LATER) return lang == LANG_KR ? "나중에" : (lang == LANG_EN) ? "Later" : "後で" ;
            if (textID == TXT_CHOICE_REAL_ACCOUNT) return lang == LANG_KR ? "정식으로 전환할 계정을 선택하세요." : (lang == LANG_EN) ? "Login using a Facebook account." : "正式アカウントに切り替えるアカウントを選んでください。" ;
            if (textID == TXT_ASK_CANCEL_REAL_JOIN) return lang == LANG_KR ? "전환 가입을 중단하시겠습니까?" : (lang == LANG_EN) ? "Continue playing as Guest?" : "切り替え加入を中止いたしますか？" ;
            if (textID == TXT_CHANGE_REAL_ACCOUNT) return lang == LANG_KR ? "정식 계정으로 전환" : (lang == LANG_EN) ? "Transfer now" : "正式アカウントに切り替え" ;
            // This statement is split over two lines as well. The Korean and Japanese texts are
            // about paid items needing a full account, while the English text is about losing
            // progress on uninstall.
            if (textID == TXT_GUEST_SHOP_NOTICE) return lang == LANG_KR ? "유료 아이템은 정식 계정으로만 구매하실 수 있습니다. 정식 계정으로 전환하시면 지금까지의 기록이 그대로 이전됩니다. 지금 전환하시겠습니까?" 
                                                               : (lang == LANG_EN) ? "You are playing this game as a guest. Game progress will be lost when you uninstall game. Would you like to login with your Facebook id and transfer current game progress?" : "有料アイテムは正式アカウントでのみご購入することができます。正式アカウントに切り替えますと、今までの記録がそのまま移転されます。今、切り替えますか？";
            // This is only a two-way choice: Korean for LANG_KR and English for every other value,
            // so Japanese players see the English text here.
            if (textID == TXT_GUEST_LOGON) return lang == LANG_KR ? "게스트로 로그인 중입니다." : "Logged in as Guest";
            // The extra parentheses around the nested ternary do not change the result, which
            // follows the usual Korean, English, else-Japanese order.
            if (textID == TXT_GUEST_CANCEL_PURCHASE) return lang == LANG_KR ? "게스트는 유료 아이템을 구매할 수 없습니다." : ((lang == LANG_EN) ? "Login with Facebook to make in app purchases." : "ゲストは、有料アイテムを購買することができません。");
            if (textID == TXT_DATA_FILE_SIZE_WARNING) return lang == LANG_KR ? "3G/4G 사용 시 과금이 발생할 수 있으며, Wi-Fi 사용을 권장합니다. 진행하시겠습니까?" : ((lang == LANG_EN) ? "If you use 3G or 4G, you might take the pay of using data. We recommend using Wifi. Do you still go on?" : "3G/4Gを使用する場合課金が発生する可能性がありますので、Wi-Fiの使用を推奨します。続行しますか？");
            // Returns the same English string whatever lang holds; this ID has no Korean or
            // Japanese text.
            if (textID == TXT_GUEST_CHANGE_OVERWRITE) return "Game progress already exists on this Facbook account. Would you like to overwrite data or continue with your Facebook progress?";
 
            // Asks the same question as the second half of TXT_ASK_BUY_GAME_MONEY but without the
            // shortage sentence.
            if (textID == TXT_ASK_BUY_GAME_GOLD) return lang == LANG_KR ? "Gold를 구매하시겠습니까?" : (lang == LANG_EN) ? "Would you like to buy some?" : "ゴールドを購入しますか？";  
            if (textID == TXT_START_VS_GAME) return lang == LANG_KR ? "게임을 시작합니다." : (lang == LANG_EN) ? "Game Start." : "ゲームを開始します。";  
            // The ten chat macro entries differ only in Korean. English and Japanese return "hi"
            // for all of them, so in those languages the ten IDs show the same text.
            if (textID == TXT_CHAT_MECRO_MESSAGE_0) return lang == LANG_KR ? "aaaa요00" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_1) return lang == LANG_KR ? "bbb01" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_2) return lang == LANG_KR ? "adafda02" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_3) return lang == LANG_KR ? "safdgasdfds03" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_4) return lang == LANG_KR ? "asgdasgethdfb04" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_5) return lang == LANG_KR ? "gktiyjhjhg05" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_6) return lang == LANG_KR ? "rtutyiutyr06" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_7) return lang == LANG_KR ? "nbvcncmn07" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_8) return lang == LANG_KR ? "ykjhdsgdhfj08" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_CHAT_MECRO_MESSAGE_9) return lang == LANG_KR ? "trweruijfh09" : (lang == LANG_EN) ? "hi" : "hi";  
            if (textID == TXT_BAD_LANGUAGE) return lang == LANG_KR ? "only English" : (lang == LANG_EN) ? "only English" : "only English";
            // These are three different texts rather than translations: Korean gets a short label,
            // English a description, and Japanese just the abbreviation.
            if (textID == TXT_OPTION_PIP) return lang == LANG_KR ? "PIP View" : (lang == LANG_EN) ? "Displays opponent results" : "PIP";
            if (textID == TXT_BLOCK_WARN) return lang == LANG_KR ? "장기간 접속하지 않은 계정은 이용이 제한될 수 있습니다." : (lang == LANG_EN) ? "Accounts left unused for a long time may be blocked." : "長期間接続していないアカウントは利用が制限される場合があります。";
            if (textID == TXT_BLOCK_WARN2) return lang == LANG_KR ? "곧 계정 이용이 제한됩니다." : (lang == LANG_EN) ? "This account will soon be blocked." : "まもなくアカウントの利用が制限されます。";
            // TXT_DUE_TOMORROW and TXT_DUE_TODAY are fixed texts with no format item, so they take
            // no argument and can be shown as they are.
            if (textID == TXT_DUE_TOMORROW) return lang == LANG_KR ? "이용 기간이 내일 만료됩니다." : (lang == LANG_EN) ? "Your term of use expires tomorrow." : "利用期間が明日で終了します。";
            if (textID == TXT_DUE_TODAY) return lang == LANG_KR ? "이용 기간이 오늘 만료됩니다." : (lang == LANG_EN) ? "Your term of use expires today." : "利用期間が本日で終了します。";
            // This is the last entry in the chain. A new entry must be placed above the return
            // below, because any statement after it would never run.
            if (textID == TXT_LOOK_BLACK_PROBLEM) return lang == LANG_KR ? "블랙의 문제를 살펴보시겠습니까?" : (lang == LANG_EN) ? "Do you want to look into Black's problem?" : "ブラックの問題を見てみますか？";
            // Reached when textID equals none of the constants above. Callers get "---" rather
            // than null or an exception, so an ID with no entry shows up as that text on screen
            // instead of failing.
            return "---";
        }
    }

}
