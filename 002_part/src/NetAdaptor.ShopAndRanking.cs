/*
 * Handles the player's record, character creation, shop catalogue, purchases and ranking requests
 * for the game's network adaptor. Most request methods are coroutines that follow one pattern:
 * call a `netCore` request, wait in `WaitRecv` (and `WaitRecvIAP` first for in-app purchases),
 * check the shared `errCode`, and on success copy `netCore.server.Me` into the game-info object
 * `gi`. `RetConfirmedIAP` and `RetGetArcadeRanking` are callbacks that set the flags and `errCode`
 * these waits and checks read. The description helpers turn server item and mission codes into
 * Korean, English or Japanese text, chosen by `gi.IsLangKr`/`IsLangEn`. `GetGoodsInfo` uses those
 * helpers to build shop entries.
 */
using UnityEngine;
using System.Collections;

using BrateBex.Game.Drariria.CommGame2Drariria;


public partial class NetAdaptor : MonoBehaviour 
{
	/// <summary>
	/// Fetches the player's record and copies each server field into `gi.curUser.record`, casting
	/// counters to int; on a nonzero `errCode` it leaves the cached record untouched.
	/// </summary>
	public IEnumerator SendGetRecord()
	{
        netCore.GetRecord();
        yield return StartCoroutine(WaitRecv());
        if( errCode != 0 ) yield break;
        
        // Reads `netCore.server.Me` only after the wait, so the record is the one the server just
        // sent.
        UserRecord ur = netCore.server.Me.Record;
		// Total is derived as Win plus Lose, summed before the cast, e.g. 12 wins and 8 losses
		// give 20.
		gi.curUser.record.total = (int)(ur.Win + ur.Lose);
        gi.curUser.record.win = (int)ur.Win;
        gi.curUser.record.lose = (int)ur.Lose;
        gi.curUser.record.winStreak = (int)ur.WinStreakMax;
        gi.curUser.record.winSuperior = (int)ur.WinSuperior;
        gi.curUser.record.winInferior = (int)ur.WinInferior;
        gi.curUser.record.loseinferior = (int)ur.LoseInferior;
        gi.curUser.record.average = ur.BA;
        gi.curUser.record.specialaverage = ur.MagicBA;
        gi.curUser.record.hrTotalSum = (int)ur.HrTotalSum;
        gi.curUser.record.hrTotalMax = ur.HrTotalMax;
        gi.curUser.record.hrNoticedSum = (int)ur.HrNoticedSum;
        gi.curUser.record.hrNoticedMax = ur.HrNoticedMax;
        gi.curUser.record.hrCyclingSum = (int)ur.HrCyclingSum;
        gi.curUser.record.hrCyclingMax = ur.HrCyclingMax;
        gi.curUser.record.hrCrashSum = (int)ur.HrCrashSum;
        gi.curUser.record.hrCrashMax = ur.HrCrashMax;
        gi.curUser.record.hrComboMax = ur.HrComboMax;
        gi.curUser.record.foulSum = (int)ur.FoulSum;
        gi.curUser.record.bestDistance = ur.BestDistance;
        gi.curUser.record.bestScoreArcade = (int)ur.BestScoreArcade;
        gi.curUser.record.bestScoreMatchup = (int)ur.BestScoreMatchup;
        gi.curUser.record.progressArcade = (int)ur.ProgressArcade;
        // The arcade best score is also mirrored into `gi.topScore`, so code reading only
        // `topScore` sees the same value as the record.
        gi.topScore = (int)ur.BestScoreArcade;
    }
    
	/// <summary>
	/// Creates a character in a slot while a loading dialog is shown; the dialog is hidden on both
	/// success and failure, but the cached user and slots are refreshed only on success.
	/// </summary>
	public IEnumerator SendCreateChar(int slotIdx, int originCharIdx)
	{
        gi.thisObj.SendMessage( "ShowDlgLoading", gi.GetText(gi.TXT_CHAR_GENERATING) );
        // Indexes here are zero-based while the server codes are one-based: character index 0
        // becomes code 1 and slot index 2 becomes slot ID 3.
        byte CTCode = (byte)(originCharIdx+1);
        
        byte slotID = (byte)(slotIdx+1);
        
        netCore.CreateCharacter(slotID, CTCode);		
        yield return StartCoroutine(WaitRecv());
        
        if( errCode != 0 )
        {
        }
        else
        {
            // The order matters: the slots are rebuilt from the server user before `SetupItemInfo`
            // fills their items, and the selection is set last.
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
            gi.slots = CreateCharacterSlots( netCore.server.Me );
            SetupItemInfo( netCore.server.Me, gi.slots );
            // The server's last played slot ID is one-based; ID 0 gives -1, which the next line
            // clamps to slot 0.
            gi.selectedSlot = netCore.server.Me.LastPlayedSlotID-1;
            if( gi.selectedSlot < 0 ) gi.selectedSlot = 0;
        }        
        gi.thisObj.SendMessage( "HideDlgLoading" );
    }
    
    /// <summary>
    /// Same as `SendCreateChar`, but for a paid character: the IAP confirmation is awaited first,
    /// then the normal reply.
    /// </summary>
    public IEnumerator SendCreateCharIAP(int slotIdx, int originCharIdx, string iapData)
    {
        gi.thisObj.SendMessage( "ShowDlgLoading", gi.GetText(gi.TXT_CHAR_GENERATING) );
        byte CTCode = (byte)(originCharIdx+1);
        
        byte slotID = (byte)(slotIdx+1);
        
        netCore.CreateCharacterIap(slotID, CTCode, iapData);
        yield return StartCoroutine(WaitRecvIAP());
        // If the IAP confirmation fails, the coroutine returns here before `HideDlgLoading` is
        // sent, so the loading dialog is not hidden by this method.
        if( errCode != 0 ) yield break;
        
        yield return StartCoroutine(WaitRecv());
        
        if( errCode != 0 )
        {
        }
        else
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
            gi.slots = CreateCharacterSlots( netCore.server.Me );
            SetupItemInfo( netCore.server.Me, gi.slots );
            gi.selectedSlot = netCore.server.Me.LastPlayedSlotID-1;
            if( gi.selectedSlot < 0 ) gi.selectedSlot = 0;
        }        
        gi.thisObj.SendMessage( "HideDlgLoading" );
    }
    
    
    

    /// <summary>
    /// Builds a mission line for the shop: a localized mission name chosen by code and grade,
    /// followed by a completion tag from `gi.IsDoneMission` and a newline.
    /// </summary>
    public string GetMissionDesc( byte missionCode, byte grade )
    {
        // Any code or grade not matched below keeps this English text, and the completion tag is
        // still appended.
        string desc = "Unknown Mission.";
        switch( missionCode )
        {
        // For codes 1 to 7 a language other than Korean or English gets "--" as the name.
        case 1:
            switch( grade )
            {
            case 1: desc = (gi.IsLangKr()) ? "명예 [무패신화 White]" : ((gi.IsLangEn()) ? "FEATS [No loss white]" : "--"); break;
            case 2: desc = (gi.IsLangKr()) ? "명예 [무패신화 Silver]" : ((gi.IsLangEn()) ? "FEATS [No loss silver]" : "--"); break;
            case 3: desc = (gi.IsLangKr()) ? "명예 [무패신화 Gold]" : ((gi.IsLangEn()) ? "FEATS [No loss gold]" : "--"); break;
            }
            break;
        case 2:
            switch( grade )
            {
            case 1: desc = (gi.IsLangKr()) ? "명예 [미스터 퍼펙트 White]" : ((gi.IsLangEn()) ? "FEATS [Mr.Perfect white]" : "--"); break;
            case 2: desc = (gi.IsLangKr()) ? "명예 [미스터 퍼펙트 Silver]" : ((gi.IsLangEn()) ? "FEATS [Mr.Perfect silver]" : "--"); break;
            case 3: desc = (gi.IsLangKr()) ? "명예 [미스터 퍼펙트 Gold]" : ((gi.IsLangEn()) ? "FEATS [Mr.Perfect gold]" : "--"); break;
            }
            break;
        case 3:
            switch( grade )
            {
            case 1: desc = (gi.IsLangKr()) ? "명예 [동네북 White]" : ((gi.IsLangEn()) ? "FEATS [Village Drum white]" : "--"); break;
            case 2: desc = (gi.IsLangKr()) ? "명예 [동네북 Silver]" : ((gi.IsLangEn()) ? "FEATS [Village Drum silver]" : "--"); break;
            case 3: desc = (gi.IsLangKr()) ? "명예 [동네북 Gold]" : ((gi.IsLangEn()) ? "FEATS [Village Drum gold]" : "--"); break;
            }
            break;
        case 5:
            switch( grade )
            {
            case 1: desc = (gi.IsLangKr()) ? "명예 [양민학살자 White]" : ((gi.IsLangEn()) ? "FEATS [People slayer white]" : "--"); break;
            case 2: desc = (gi.IsLangKr()) ? "명예 [양민학살자 Silver]" : ((gi.IsLangEn()) ? "FEATS [People slayer silver]" : "--"); break;
            case 3: desc = (gi.IsLangKr()) ? "명예 [양민학살자 Gold]" : ((gi.IsLangEn()) ? "FEATS [People slayer gold]" : "--"); break;
            }
            break;
        case 6:
            switch( grade )
            {
            case 1: desc = (gi.IsLangKr()) ? "명예 [다윗과 골리앗 White]" : ((gi.IsLangEn()) ? "FEATS [David & Goliath white]" : "--"); break;
            case 2: desc = (gi.IsLangKr()) ? "명예 [다윗과 골리앗 Silver]" : ((gi.IsLangEn()) ? "FEATS [David & Goliath silver]" : "--"); break;
            case 3: desc = (gi.IsLangKr()) ? "명예 [다윗과 골리앗 Gold]" : ((gi.IsLangEn()) ? "FEATS [David & Goliath gold]" : "--"); break;
            }
            break;
        case 7:
            switch( grade )
            {
            case 1: desc = (gi.IsLangKr()) ? "명예 [중무장 White]" : ((gi.IsLangEn()) ? "FEATS [Heavily armed white]" : "--"); break;
            case 2: desc = (gi.IsLangKr()) ? "명예 [중무장 Silver]" : ((gi.IsLangEn()) ? "FEATS [Heavily armed silver]" : "--"); break;
            case 3: desc = (gi.IsLangKr()) ? "명예 [중무장 Gold]" : ((gi.IsLangEn()) ? "FEATS [Heavily armed gold]" : "--"); break;
            }
            break;
        case 101:
            switch( grade )
            {
            // Unlike the honour missions above, these arcade entries have a Japanese text as the
            // third choice.
            case 1: desc = (gi.IsLangKr()) ? "아케이드 50회 플레이" : ((gi.IsLangEn()) ? "50 plays in Arcade" : "アーケード50回プレイ"); break;
            case 2: desc = (gi.IsLangKr()) ? "아케이드 100회 플레이" : ((gi.IsLangEn()) ? "100 plays in Arcade" : "アーケード100回プレイ"); break;
            }
            break;   
        case 102:
            switch( grade )
            {
            // For codes 102 to 108, every non-Korean language gets the English text.
            case 1: desc = (gi.IsLangKr()) ? "칭호 [Main Player]" : "Title [Main Player]"; break;
            case 2: desc = (gi.IsLangKr()) ? "칭호 [Key Batter]" : "Title [Key Batter]"; break;
            case 3: desc = (gi.IsLangKr()) ? "칭호 [Clean Up man]" : "Title [Clean Up man]"; break;
            }
            break;
        case 104:
            desc = (gi.IsLangKr()) ? "VS USER 100회" : "100 plays in VS User";
            break;
        case 105:
            desc = (gi.IsLangKr()) ? "스토리 전체 금공 클리어" : "Entire story cleared with golden balls";
            break;
        case 106:
            desc = (gi.IsLangKr()) ? "스토리 Ep-1 클리어" : "Story Ep-1 Cleared";
            break;
        case 107:
            desc = (gi.IsLangKr()) ? "스토리 Ep-2 클리어" : "Story Ep-2 Cleared";
            break;
        case 108:
            desc = (gi.IsLangKr()) ? "스토리 Ep-3 클리어" : "Story Ep-3 Cleared";
            break;
        }
        // Example: code 1, grade 2, Korean, mission done gives "명예 [무패신화 Silver] [달성]" plus a
        // newline; code 99 in English, not done, gives "Unknown Mission. [Incomplete]" plus a
        // newline.
        bool bDoneMission = gi.IsDoneMission(missionCode, grade);
        if( gi.IsLangKr() )
            desc += (bDoneMission == false) ? " [미완료]\n" : " [달성]\n";
        else
            desc += (bDoneMission == false) ? " [Incomplete]\n" : " [Completed]\n";
        
        return desc;
    }
    
    /// <summary>
    /// Returns the stadium description for a stadium item code; Korean gets the full story and the
    /// home-ground bonus, English only the name, and other languages "--".
    /// </summary>
    public string GetStadiumDesc( ushort itemCode )
    {
        // Codes outside 201 to 206 return this text unchanged.
        string desc = "Unknown Stadium.";
        switch( itemCode )
        {
        case 201:
            desc = (gi.IsLangKr()) ? "MALT Stadium.\n\nMALT팀 전용 연습 구장. 원래 도심에 위치해 있던 것을 주민들의 탄원으로 인해 외곽으로 옮기게 되었다. 펜스까지의 길이가 짧아 초보자도 홈런이 유리한 구장.\n\n홈구장 효과 : 없음." 
                     : ((gi.IsLangEn()) ? "MALT Stadium." : "--"); 
            break;
        case 202:
            desc = (gi.IsLangKr()) ? "Heroes Stadium.\n\nMALT 팀 소유의 전용 경기장. 미국의 유명 구단 경기장을 마음에 들어한 닥터 알파가 그 형태를 그대로 옮겨왔다. 규모나 형태에서 가장 기본적인 구장이라고 할 수 있다.\n\n홈구장 효과 : Power up +1" 
                     : ((gi.IsLangEn()) ? "Heroes Stadium." : "--"); 
            break;
        case 203:
            desc = (gi.IsLangKr()) ? "Ruins Stadium.\n\n고대인들에 의해 지어진 듀얼 구장으로 그들은 듀얼볼이 신에게 바쳐지는 성스러운 대결이라고 믿었다. 발굴된 뒤 국가에서 유적으로 관리 중이다. 펜스까지의 길이가 일정하지 않고 가운데 담장으로만 장외홈런이 가능하다는 특징이 있다.\n\n홈구장 효과 : Contact up +1"
                 : ((gi.IsLangEn()) ? "Ruins Stadium." : "--"); 
            break;
        case 204:
            desc = (gi.IsLangKr()) ? "Homerun-King Stadium.\n\n비너스강변에 위치한 고급 호텔을 인수하여 지어진 듀얼 전용 구장. 기존의 호텔은 VIP를 위한 특별 관람시설로 변경되었다. 오른쪽 높은 담장때문에 정교한 타격이 가능한 타자에게 유리하다.\n\n홈구장 효과 : Predict +1"
                     : ((gi.IsLangEn()) ? "Homerun-King Stadium." : "--"); 
            break;
        case 205:
            desc = (gi.IsLangKr()) ? "Skull Stadium.\n\n세계 최대 규모의 듀얼 전용 구장. 지나치게 큰 규모 탓에 버려져 슬럼화 되어 버렸던 구장이었으나 오메가가 복귀하면서 재 정비를 하게 되었다. 단지 크다는 것 만으로 충분한 설명이 되는 구장.\n\n홈구장 효과 : Power Up +1, Contact up +1"
                     : ((gi.IsLangEn()) ? "Skull Stadium." : "--"); 
            break;
        case 206:
            desc = (gi.IsLangKr()) ? "Hell Stadium.\n\n홈런에 대한 듀얼리스트들의 강렬한 열망이 만들어낸 환상의 구장. 어디에 있는지 누가 만들었는지 아무도 모른다. 홈런외에는 아무것도 허용하지 않는 특성 탓에 지옥의 구장으로 악명이 높다.\n\n홈구장 효과 : Predict +2"
                   : ((gi.IsLangEn()) ? "Hell Stadium." : "--"); 
            break;
        }
        return desc;
    }
    
    /// <summary>
    /// Returns an English description for user and character power-up item codes, whatever the
    /// language; unmatched codes keep the default text.
    /// </summary>
    public string GetItemDesc( ushort itemCode )
    {
        string desc = "Unknown Power-Ups.";
        switch( itemCode )
        {
        case 11:
            desc = "Add more character slots (max. 9)"; break;
        case 14:        // 1000
            desc = "Adds 1,000 tokens."; break;
        case 15:        // 6000
            desc = "Adds 6,000 tokens."; break;
        case 16:        // 14000
            desc = "Adds 14,000 tokens."; break;
        case 17:        // 40000
            desc = "Adds 40,000 tokens."; break;
        case 18:        // 100000
            desc = "Adds 100,000 tokens."; break;
        case 19:        // 250000
            desc = "Adds 250,000 tokens."; break;
        case 20:
            desc = "Adds 250,000 tokens."; break;
        case 21:
            desc = "Use Power Swing"; break;
        case 22:
            desc = "Use Contact Swing"; break;
        case 23:
            desc = "Use Auto Target"; break;
        case 26:
            desc = "Reset all parameters."; break;
        case 33:
            desc = "Increase health for 6 hours"; break;
        case 35:
            desc = "Increase power for 6 hours"; break;
        case 37:
            desc = "Increase contact for 6 hours"; break;
        case 50:
            desc = "Boost EXP by X200%"; break;
        case 51:
            desc = "Boost Tokens by X200%"; break;
        }
        
        return desc;
    }
    
    /// <summary>
    /// Returns a localized description of a magic-ball pitch item, falling back to Japanese when
    /// neither Korean nor English is active.
    /// </summary>
    public string GetMagicBallDesc( ushort itemCode )
    {
        string desc = "Unknown Item.";
        switch( itemCode )
        {
        case 401:       // 전광석화
            desc = (gi.IsLangKr()) ? "가공할 스피드를 내는 직구" 
                 : ((gi.IsLangEn()) ? "A fastball with tremendous speed" : "恐るべきスピードを出すストレート"); 
            break;
        case 402:       // 대회전
            desc = (gi.IsLangKr()) ? "소용돌이 치며 회전하는 변화구" 
                 : ((gi.IsLangEn()) ? "A breaking ball that spins like a whirlwind" : "旋風を巻き起こす変化球"); 
            break;
        case 403:       // 팬텀커브
            desc = (gi.IsLangKr()) ? "뱀처럼 좌우로 꿈틀대는 커브볼" 
                 : ((gi.IsLangEn()) ? "A curve ball that wiggles like a snake" : "ヘビのようにうねるカーブボール"); 
            break;
        case 404:       // 폴링볼
            desc = (gi.IsLangKr()) ? "여러개의 가짜공이 시선을 현혹" 
                 : ((gi.IsLangEn()) ? "Dazzles the eyes with several fake balls" : "フェイクボールで視線を惑わせる"); 
            break;
        case 405:       // 나비볼
            desc = (gi.IsLangKr()) ? "나비처럼 날아서 벌처럼 쏜다" 
                 : ((gi.IsLangEn()) ? "Fly like a butterfly, sting like a bee." : "蝶のように舞い、ハチのように刺す"); 
            break;
        case 406:       // 글러브 미사일
            desc = (gi.IsLangKr()) ? "구석구석 꽂히는 최강의 강속구" 
                 : ((gi.IsLangEn()) ? "The most powerful fastball that strikes the zone." : "ストライクゾーンに向かう最強の剛速球"); 
            break;
        case 407:       // 너클토네이도
            desc = (gi.IsLangKr()) ? "빠르게 휩쓸고 지나가는 회전구" 
                 : ((gi.IsLangEn()) ? "A breaking ball that spins like a tornado." : "一瞬ですり抜ける回転変化球"); 
            break;
        }
        return desc;
    }
    
    
    /// <summary>
    /// Builds the shop list for one character and item type: each goods template from `netCore`
    /// becomes an `InvenItemInfo` with price, description and mission requirements.
    /// </summary>
    public UnityScript.Lang.Array GetGoodsInfo( int originCharIdx, ITEM_TYPE itemType )
    {
        // The zero-based character index becomes the one-based character code that both the goods
        // query and the item conversion use.
        byte CTCode = (byte)(originCharIdx+1);
        UnityScript.Lang.Array list_itemInfo = new UnityScript.Lang.Array();
        
        ArrayList list_goodsTempInfo = netCore.GetGoodsInfo( CTCode, itemType );        
        for( int i = 0; i < list_goodsTempInfo.Count; i++ )
        {
            GoodsTempInfo gti = (GoodsTempInfo)list_goodsTempInfo[i];

            // `ConvInvenItemInfo` supplies the base item for the goods' item code; the goods
            // fields are then filled in on top of it.
            InvenItemInfo ii = ConvInvenItemInfo( CTCode, gti.ItemCode );                
            ii.goodsInfo.goodsCode = gti.GoodsCode;
            ii.goodsInfo.goodsName = gti.GoodsName;
            ii.goodsInfo.isCash = gti.IsCash;
            ii.goodsInfo.isUserGoods = gti.IsUserGoods;
            ii.goodsInfo.price = gti.Value;
            ii.goodsInfo.price2 = gti.Value2;
            ii.goodsInfo.contentsID = gti.ContentsID;
            // Price text is formatted only after both price values are set, in the language chosen
            // by `gi.IsLangKr`.
            ii.goodsInfo.UpdatePriceStr(gi.IsLangKr());
            // The description helper is chosen by item type; a type that matches none of these
            // four branches leaves `desc` as `ConvInvenItemInfo` set it.
            if( (int)itemType == game_info.ITEM_TYPE_STADIUM )
                ii.desc = GetStadiumDesc( ii.itemCode );
            else if( (int)itemType == game_info.ITEM_TYPE_USER_ITEM || (int)itemType == game_info.ITEM_TYPE_CHAR_USE_ITEM )
                ii.desc = GetItemDesc( ii.itemCode );
            else if( (int)itemType == game_info.ITEM_TYPE_MAGIC_BALL )
                ii.desc = GetMagicBallDesc( ii.itemCode );
            // An item starts buyable and becomes unbuyable if any required mission is not done.
            ii.goodsInfo.isBuyPossible = true;
            
            // Each mission line already ends in a newline, and a further newline is added between
            // entries, so two missions read "A [..]", a blank line, then "B [..]".
            if( gti.missions.Count > 0 )
            {
                for( int j = 0; j < gti.missions.Count; j++ )
                {
                    GoodsLimitMission glm = (GoodsLimitMission)gti.missions[j];
                    
                    ii.goodsInfo.missionDesc += GetMissionDesc( glm.MissionCode, glm.Grade );
                    if( j != gti.missions.Count-1 ) ii.goodsInfo.missionDesc += "\n";
                    
                    // A single incomplete mission is enough to block the purchase; the flag is
                    // never set back to true inside the loop.
                    if( gi.IsDoneMission( glm.MissionCode, glm.Grade ) == false )
                        ii.goodsInfo.isBuyPossible = false;
                }
            }
            
            list_itemInfo.Add( ii );
        }
        
        return list_itemInfo;
    }

    /// <summary>
    /// Buys goods for a character slot; the zero-based slot index is sent as a one-based slot ID,
    /// e.g. 0 becomes 1.
    /// </summary>
    public IEnumerator SendBuyGoods(byte slotIdx, ushort goodsCode)
	{
	    int slotID = slotIdx+1;
        netCore.BuyGoods((byte)slotID, goodsCode);
        yield return StartCoroutine(WaitRecv());
        
        // On success both the user info and the current character's dynamic attributes are
        // refreshed, because a character purchase can change either.
        if( errCode == 0 )
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
            CopyCurCharDynamicAttr();
        }
    }
    
    /// <summary>
    /// In-app purchase version of `SendBuyGoods`: the IAP confirmation is awaited first, and the
    /// normal reply only if it succeeded.
    /// </summary>
    public IEnumerator SendBuyGoodsIAP(byte slotIdx, ushort goodsCode, string iapData)
    {
        int slotID = slotIdx+1;
        netCore.BuyGoodsIap((byte)slotID, goodsCode, iapData);

        yield return StartCoroutine(WaitRecvIAP());
        if( errCode != 0 ) yield break;
        
        yield return StartCoroutine(WaitRecv());
        
        if( errCode == 0 )
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
            CopyCurCharDynamicAttr();
        }
    }
    
    /// <summary>
    /// Rebuilds item info for every slot from the server user, then copies the selected slot's
    /// dynamic attributes into the current character.
    /// </summary>
    public void SetupMyItemInfo()
	{
        SetupItemInfo( netCore.server.Me, gi.slots );
        // The copy runs only when `gi.IsValidSlot` accepts the current character.
        if( gi.IsValidSlot(gi.curChar) )
        {
            gi.slots[gi.selectedSlot].CopyDynamicAttrTo( gi.curChar );
        }
    }
    
    /// <summary>
    /// Buys goods bound to the user rather than to a character, so only the user info is refreshed.
    /// </summary>
    public IEnumerator SendBuyUserGoods(ushort goodsCode)
	{
        netCore.BuyUserGoods(goodsCode);
        yield return StartCoroutine(WaitRecv());
        
        if( errCode == 0 )
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
        }
    }
    
    /// <summary>
    /// IAP version of `SendBuyUserGoods`, with the same two-stage wait as the other IAP methods.
    /// </summary>
    public IEnumerator SendBuyUserGoodsIAP(ushort goodsCode, string iapData)
    {
        netCore.BuyUserGoodsIap(goodsCode, iapData);

        yield return StartCoroutine(WaitRecvIAP());
        if( errCode != 0 ) yield break;
        
        yield return StartCoroutine(WaitRecv());
        
        if( errCode == 0 )
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
        }
    }
    
    /// <summary>
    /// Buys a magic ball for a character slot: `slot` 0 selects the first magic-ball slot and any
    /// other value the second; the character slot is sent one-based.
    /// </summary>
    public IEnumerator SendBuyMagicBall(byte charSlotID, int slot, ushort goodsCode)
	{
        netCore.BuySlotItem((byte)(charSlotID+1), (slot==0) ? ITEM_SLOT_ID.MAGIC_BALL_1 : ITEM_SLOT_ID.MAGIC_BALL_2, goodsCode);
        yield return StartCoroutine(WaitRecv());
        
        if( errCode == 0 )
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
            CopyCurCharDynamicAttr();
        }
    }
    
    /// <summary>
    /// IAP version of `SendBuyMagicBall`; it refreshes the user and character only after both the
    /// IAP confirmation and the normal reply report success.
    /// </summary>
    public IEnumerator SendBuyMagicBallIAP(byte charSlotID, int slot, ushort goodsCode, string iapData)
	{
        netCore.BuySlotItemIap((byte)(charSlotID+1), (slot==0) ? ITEM_SLOT_ID.MAGIC_BALL_1 : ITEM_SLOT_ID.MAGIC_BALL_2, goodsCode, iapData);
        
        yield return StartCoroutine(WaitRecvIAP());
        if( errCode != 0 ) yield break;
        
        yield return StartCoroutine(WaitRecv());
        
        if( errCode == 0 )
        {
            CopyUserToUserInfo( netCore.server.Me, gi.curUser );
            CopyCurCharDynamicAttr();
        }
    }
        
    /// <summary>
    /// Callback for an IAP confirmation: stores the server result as `errCode` and raises
    /// `isRecvedIAP`, which the IAP coroutines test through `errCode` right after `WaitRecvIAP`.
    /// </summary>
    public void RetConfirmedIAP(uint ret)
    {
        this.errCode = (int)ret;
        this.isRecvedIAP = true;
    }
    
    /// <summary>
    /// Refreshes the cached user info and asks the main object to resend user info.
    /// </summary>
    public void RefUserPoint(uint ret)
	{
        CopyCurUserInfo();
        SendToMain("SendUsersInfo"); //OnRecvCurUserInfo
    }

    /// <summary>
    /// Uploads an arcade game result. It first logs in until online, asking the player whether to
    /// retry after each failed login, then sends the character's stats and the game totals.
    /// </summary>
    public IEnumerator SendArcadeResult(GameState gs)
	{
        while( netCore.isOnline == false )
        {
            yield return StartCoroutine(Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
            if( netCore.isOnline == false )
            {
                gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED)+"\n"+gi.GetText(gi.TXT_ASK_RETRY));
                while( gi.isInputAvail == false ) yield return null;
                // Choice 0 abandons the upload; any other choice loops back and tries to log in
                // again.
                if( gi.dlgChoiceNum == 0 ) yield break;
            }
        }
        
        // The raw and effect stats come from the selected slot, and the user-wide bonuses are
        // narrowed to sbyte, so they can be negative.
        byte hp = gi.slots[gi.selectedSlot].GetRawHP();
        byte pow = gi.slots[gi.selectedSlot].GetRawPower();
        byte con = gi.slots[gi.selectedSlot].GetRawContact();
        byte hpEff = gi.slots[gi.selectedSlot].GetRawHPEff();
        byte powEff = gi.slots[gi.selectedSlot].GetRawPowerEff();
        byte conEff = gi.slots[gi.selectedSlot].GetRawContactEff();
        sbyte hpUserEff = (sbyte)gi.curUser.GetPlusHP();
        sbyte powUserEff = (sbyte)gi.curUser.GetPlusPow();
        sbyte conUserEff = (sbyte)gi.curUser.GetPlusCon();
        
        ushort hrTotalSum = gs.homeruns;
        ushort hrNoticedSum = gs.calledCount;
        ushort hrCyclingSum = gs.cyclingCount;
        ushort hrCrashSum = gs.GetCrash();
        ushort hrComboMax = gs.maxCombo;
        ushort foulSum = gs.fouls;
        ushort bestDist = (ushort)gs.maxDist;
        uint bestScore = (uint)gs.GetScore();
        uint usedSkPow = gs.usedSkPow;
        uint usedSkCon = gs.usedSkCon;
        uint usedSkAuto = gs.usedSkAuto;
        // The stadium is sent as the item code of the default stage, converted by
        // `gi.StageName2ItemCode`.
        ushort stageItemCode = gi.StageName2ItemCode(gi.defaultStageName);
        
		netCore.SetRecord( hp, pow, 
						   con, hpEff, powEff, 
						   conEff, hpUserEff, powUserEff, 
						   conUserEff, (byte)(gi.selectedSlot+1),  hrTotalSum, 
						   hrNoticedSum, hrCyclingSum, hrCrashSum, 
						   hrComboMax, foulSum, bestDist, 
						   bestScore, usedSkPow, usedSkCon, 
						   usedSkAuto, stageItemCode  );
        
        yield return StartCoroutine(WaitRecv( gi.GetText(gi.TXT_SAVING_TO_SERVER) ));
        // If the connection drops during the wait, the method sends its own name as a message with
        // the same game state, so the upload starts again from the login loop.
        if( netCore.isOnline == false ) 
            this.SendMessage("SendArcadeResult", gs);
    }
    
	/// <summary>
	/// Uses the same login-and-retry loop as `SendArcadeResult`, then waits for a server reply
	/// under the saving text; if the connection is lost, it sends itself again.
	/// </summary>
	public IEnumerator SendDailyResult(GameState gs)
	{
        while( netCore.isOnline == false )
        {
            yield return StartCoroutine(Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
            if( netCore.isOnline == false )
            {
                gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED)+"\n"+gi.GetText(gi.TXT_ASK_RETRY));
                while( gi.isInputAvail == false ) yield return null;
                if( gi.dlgChoiceNum == 0 ) yield break;
            }
        }
        
        yield return StartCoroutine(WaitRecv( gi.GetText(gi.TXT_SAVING_TO_SERVER) ));
        if( netCore.isOnline == false ) 
            this.SendMessage("SendDailyResult", gs);
    }
    
	/// <summary>
	/// Requests the arcade ranking (`GetRanking(true)`), logging in once first if offline. On an
	/// error it offers a retry, and choice 1 starts the request again.
	/// </summary>
	public IEnumerator SendGetRankingArcade()
	{
        if( netCore.isOnline == false )
            yield return StartCoroutine(Login(gi.curUser.idType, gi.curUser.name, gi.curUser.passwd));
        netCore.GetRanking( true );
        yield return StartCoroutine(WaitRecv( gi.GetText(gi.TXT_LOAD_RANKING) ));
        if( errCode != 0 ) 
        {
            gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED)+"\n"+gi.GetText(gi.TXT_ASK_RETRY));
            while( gi.isInputAvail == false ) yield return null;
            if( gi.dlgChoiceNum == 1 ) this.SendMessage( "SendGetRankingArcade" );
        }
    }
    
	/// <summary>
	/// Same flow as `SendGetRankingArcade`, but `GetRanking(false)` requests the world ranking.
	/// </summary>
	public IEnumerator SendGetRankingWorld()
	{
        if( netCore.isOnline == false )
            yield return StartCoroutine(Login(gi.curUser.idType, gi.curUser.name, gi.curUser.passwd));
        netCore.GetRanking( false );
        yield return StartCoroutine(WaitRecv( gi.GetText(gi.TXT_LOAD_RANKING) ));
        if( errCode != 0 ) 
        {
            gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED)+"\n"+gi.GetText(gi.TXT_ASK_RETRY));
            while( gi.isInputAvail == false ) yield return null;
            if( gi.dlgChoiceNum == 1 ) this.SendMessage( "SendGetRankingWorld" );
        }
    }

	/// <summary>
	/// Requests the contest list for the fame ranking, with the same single login attempt and retry
	/// dialog as the other ranking requests.
	/// </summary>
	public IEnumerator SendGetRankingFameContest()
	{
        if( netCore.isOnline == false )
            yield return StartCoroutine(Login(gi.curUser.idType, gi.curUser.name, gi.curUser.passwd));
        netCore.GetContestList();
        yield return StartCoroutine(WaitRecv( gi.GetText(gi.TXT_LOAD_RANKING) ));
        if( errCode != 0 ) 
        {
            gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED)+"\n"+gi.GetText(gi.TXT_ASK_RETRY));
            while( gi.isInputAvail == false ) yield return null;
            if( gi.dlgChoiceNum == 1 ) this.SendMessage( "SendGetRankingFameContest" );
        }        
    }

	/// <summary>
	/// Requests the hall-of-fame list for one contest, with the contest number narrowed to ushort;
	/// a retry passes the same contest number again.
	/// </summary>
	public IEnumerator SendGetRankingFameHof(int contest)
	{
        if( netCore.isOnline == false )
            yield return StartCoroutine(Login(gi.curUser.idType, gi.curUser.name, gi.curUser.passwd));
        Debug.Log("SendGetRankingFameHof\tcontest ="+contest );
        netCore.GetHOFList((ushort)contest);
        yield return StartCoroutine(WaitRecv( gi.GetText(gi.TXT_LOAD_RANKING) ));
        if( errCode != 0 ) 
        {
            gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED)+"\n"+gi.GetText(gi.TXT_ASK_RETRY));
            while( gi.isInputAvail == false ) yield return null;
            if( gi.dlgChoiceNum == 1 ) this.SendMessage( "SendGetRankingFameHof", contest );
        }
    }

    /// <summary>
    /// Callback for arcade ranking data. It marks the reply as received with no error, which ends
    /// the wait in `SendGetRankingArcade`, rebuilds `gi.listRanking` and notifies the main object.
    /// </summary>
    public void RetGetArcadeRanking(BrateBex.Game.Drariria.CommGame2Lhotse.UserArcadeRankingInfo[] ri)
	{
        isRecved = true;
        errCode = 0;
        
        // The old list is dropped first, so an empty reply leaves `listRanking` null rather than
        // stale, and `OnRecvRanking` is still sent.
        gi.listRanking = null;
        if( ri.Length < 1 ) 
        {
            SendToMain("OnRecvRanking");
            return;
        }
        
        gi.listRanking = new RankInfo[ri.Length];
        for( int i = 0; i < ri.Length; i++ )
        {
            gi.listRanking[i] = new RankInfo();
            gi.listRanking[i].ranking = (int)ri[i].m_ranking;
            // The country code is one-based on the server and stored zero-based, e.g. 1 becomes 0.
            gi.listRanking[i].nation = ri[i].m_countryCode-1;
            // The title number indexes `gi.callTitles`, so it must be within that array.
            gi.listRanking[i].homerun = gi.callTitles[(int)ri[i].m_title];
            gi.listRanking[i].name = ri[i].m_nickname;
            gi.listRanking[i].dp = (int)ri[i].m_score;
            gi.listRanking[i].charcode = ri[i].m_CTCode;
            gi.listRanking[i].stadium = ri[i].m_stadiumCode;

            // Only the first 7 honour values are copied, so the converted array must have at least
            // 7 entries.
            byte[] honorArray = DraririaProxyServer.ConvertHonorToArray( ri[i].m_honor );
            gi.listRanking[i].honor = new int[7];
            for( int j = 0; j < gi.listRanking[i].honor.Length; j++ )
                gi.listRanking[i].honor[j] = honorArray[j];
            gi.listRanking[i].win = 55;
            gi.listRanking[i].lose = 100;
            gi.listRanking[i].place = "Korea Willissan";
        }
        SendToMain("OnRecvRanking");
    }
    
}
