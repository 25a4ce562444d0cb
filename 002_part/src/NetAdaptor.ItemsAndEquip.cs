/*
 * Turns the server's shop catalogue and the user's inventory into local item, character-template
 * and friend-list data, and sends the equip, use-item, skill and delete-character requests. Each
 * request coroutine calls a netCore method, yields on WaitRecv, then reads the shared errCode
 * (and, for the hash, uparam) before refreshing local copies. LoadItemList drives the load order:
 * it checks the item-list hash, downloads and saves the list if needed, then runs
 * SetupCharTemplate, then SetupItemInfo, which calls ConvInvenItemInfo for every inventory entry.
 * Local slot indexes are zero-based while server slot IDs are one-based, so every request adds 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using BrateBex.Game.Drariria;

public partial class NetAdaptor : MonoBehaviour{
    /// <summary>
    /// Builds the display record for one item code as seen by character type CTCode: the per-type
    /// variant supplies name, mesh, texture and level limit. Only the first positive effect in the
    /// order health, power, contact, power-up, contact-up, predict is kept. For example, with
    /// EffectHealth 0 and EffectPower 5 the result is the power effect ID, effValue 5 and desc
    /// "Power +5", or "UNIQUE, Power +5" for a special costume.
    /// </summary>
    public virtual InvenItemInfo ConvInvenItemInfo(byte CTCode, ushort ItemCode){
        InvenItemInfo item = new InvenItemInfo();
        item.itemCode = ItemCode;
        item.isUnique = false;
        item.desc = String.Empty;

        // The item lookup runs before the CTCode check, so the code must exist in Shop.Items even
        // when CTCode is 0.
        BrateBex.Game.Drariria.CommGame2Drariria.Item d = netCore.server.Shop.Items[ItemCode];

        if (CTCode == 0) {
            // With no character type only the code is shown as the name, e.g. ItemCode 42 gives
            // "42", and no per-type data is read.
            item.name = String.Empty + ItemCode;
            item.desc = String.Empty;
            return item;
        }

        BrateBex.Game.Drariria.CommGame2Drariria.ItemCT d2 =  d.ItemCTs[CTCode];

        item.name = d2.DisplayedName;
        item.meshName = d2.Param1;
        item.texName = d2.Param2;
        item.availLevel = d2.LevelLimit;

        // A special costume type of 0 or more marks the item unique; its desc already holds
        // "UNIQUE", which is why each effect branch first appends ", ".
        if (gi.GetSpecialCostumeType(ItemCode) >= 0){
            item.desc = "UNIQUE";
            item.isUnique = true;
        }

        // An item with both health and power only records health, since the branches are
        // exclusive.
        if (d2.EffectHealth > 0)    {
            if (item.isUnique ) item.desc += ", ";
            item.effID = (byte)InvenItemInfo.EFF_ID_HP;
            item.effValue = d2.EffectHealth;
            // The Korean and English branches produce the same text for stat effects; any other
            // language gets the Japanese text.
            item.desc += (gi.IsLangKr()) ? "Health +" + d2.EffectHealth
                      : (gi.IsLangEn()) ? "Health +" + d2.EffectHealth
                      : "体力  +" + d2.EffectHealth;
        }
        else if (d2.EffectPower > 0)    {
            if (item.isUnique) item.desc += ", ";
            item.effID = (byte)InvenItemInfo.EFF_ID_POWER;
            item.effValue = d2.EffectPower;
            item.desc += (gi.IsLangKr()) ? "Power +" + d2.EffectPower
                      : (gi.IsLangEn()) ? "Power +" + d2.EffectPower
                      : "パワー  +" + d2.EffectPower;
        }
        else if (d2.EffectContact > 0)  {
            if (item.isUnique) item.desc += ", ";
            item.effID = (byte)InvenItemInfo.EFF_ID_CONTACT;
            item.effValue = d2.EffectContact;
            item.desc += (gi.IsLangKr()) ? "Contact +" + d2.EffectContact
                      : (gi.IsLangEn()) ? "Contact +" + d2.EffectContact
                      : "コンタクト  +" + d2.EffectContact;
        }
        else if (d2.EffectPowerUp > 0)  {
            if (item.isUnique) item.desc += ", ";
            item.effID = (byte)InvenItemInfo.EFF_ID_SK_POWER;
            item.effValue = d2.EffectPowerUp;
            // Skill effects show a skill name instead of the number, though effValue still carries
            // the amount.
            item.desc += (gi.IsLangKr()) ? "파워 스윙 스킬" : (gi.IsLangEn()) ? "Power Up Skill" : "パワーアップスキル";
        }
        else if (d2.EffectContactUp > 0)    {
            if (item.isUnique) item.desc += ", ";
            item.effID = (byte)InvenItemInfo.EFF_ID_SK_CONTACT;
            item.effValue = d2.EffectContactUp;
            item.desc += (gi.IsLangKr()) ? "정밀 스윙 스킬" : (gi.IsLangEn()) ? "Accuracy Up Skill" : "精密度アップスキル";
        }
        else if (d2.EffectPredict > 0)  {
            if (item.isUnique) item.desc += ", ";
            item.effID = (byte)InvenItemInfo.EFF_ID_SK_PREDICT;
            item.effValue = d2.EffectPredict;
            item.desc += (gi.IsLangKr()) ? "투구궤적 추적 스킬" : (gi.IsLangEn()) ? "Arc Tracking Skill" : "コース追跡スキル";
        }
        else if (gi.GetSpecialCostumeType(ItemCode) == -1) {
            //no effects
            item.effID = (byte)InvenItemInfo.EFF_ID_NONE;
            item.effValue = 0;
            // Effect-free, non-special items with codes 29 to 32 take their description from
            // GetItemDesc; all others get an empty one.
            if (ItemCode >= 29 && ItemCode <= 32)
                item.desc = GetItemDesc(ItemCode);
            else
                item.desc = String.Empty;
        }
        else {
            //unique item
            item.effID = (byte)InvenItemInfo.EFF_ID_NONE;
            // A special item with no effect keeps the "UNIQUE" desc set above.
            item.effValue = 0;
        }
        

        return item;
    }
    
    //서버 초기설정 아이템 리스트를 로컬에 적용....
    public virtual void SetupCharTemplate(){
        // Applies the server's character templates to each original character, then pushes the
        // template attributes into any matching slot and into curChar.
        for (int ix = 0; ix < gi.originChars.Length; ix++) {
            CharInfo oc = gi.originChars[ix];
            // Server template keys are one-based, so originCharIdx 0 reads template 1.
            int ix2 = oc.originCharIdx + 1;
            BrateBex.Game.Drariria.CommGame2Drariria.CharacterTemplate ct = netCore.server.Shop.CharacterTemplates[(byte)ix2];

            oc.SetHP(ct.Health);
            oc.SetPower(ct.Power);
            oc.SetContact(ct.Contact);
            oc.magicLv1 = ct.MBS1LimitLevel;
            oc.magicLv2 = ct.MBS2LimitLevel;
            oc.spPerPower = ct.SpPerPower;
            oc.spPerContact = ct.SpPerContact;
            oc.spPerHealth = ct.SpPerHealth;
            // The goods code is derived from the same one-based type code used for the template.
            oc.goodsInfo.goodsCode = gi.CTCode2GoodsCode((byte)ix2);
            BrateBex.Game.Drariria.CommGame2Drariria.Goods g = netCore.server.Shop.Goods[oc.goodsInfo.goodsCode];

            oc.goodsInfo.goodsName = g.GoodsName;
            oc.goodsInfo.isCash = g.IsCash;
            oc.goodsInfo.isUserGoods = g.IsUserGoods;
            oc.goodsInfo.price = g.Value;
            oc.goodsInfo.price2 = g.Value2;
            // Rebuilds the price text after both prices are set, using the Korean-language flag.
            oc.goodsInfo.UpdatePriceStr(gi.IsLangKr());
            // GetContentsIDType picks one of five contents IDs; a value outside 0 to 4 leaves
            // contentsID as it was.
            if (gi.GetContentsIDType() == 0) { oc.goodsInfo.contentsID = g.ContentsID1; }
            else if (gi.GetContentsIDType() == 1) { oc.goodsInfo.contentsID = g.ContentsID2; }
            else if (gi.GetContentsIDType() == 2) { oc.goodsInfo.contentsID = g.ContentsID3; }
            else if (gi.GetContentsIDType() == 3) { oc.goodsInfo.contentsID = g.ContentsID4; }
            else if (gi.GetContentsIDType() == 4) { oc.goodsInfo.contentsID = g.ContentsID5; }
            // Buying starts allowed and is cleared by any limit mission not yet done; missionDesc
            // concatenates every mission's text.
            oc.goodsInfo.isBuyPossible = true;
            // With no limit missions, missionDesc is left as it was rather than cleared.
            if (g.GLMs.Count > 0){
                // The mission list is fetched through netCore by goods code rather than read from
                // g.GLMs.
                ArrayList listGLM = netCore.GetGoodsGLMs(g.GoodsCode);
                oc.goodsInfo.missionDesc = String.Empty;
                foreach (BrateBex.Game.Drariria.CommGame2Drariria.GoodsLimitMission glm in listGLM) {
                    oc.goodsInfo.missionDesc += GetMissionDesc(glm.MissionCode, glm.Grade);
                    if(!gi.IsDoneMission(glm.MissionCode, glm.Grade))   oc.goodsInfo.isBuyPossible= false;
                }
            } 

            //출시 이전의 캐릭터 데이터(스킬 레벨 포함)도 보정을 해줘야한다. 
            if (gi.slots != null){
                // Matching is by charName, and invalid slots are skipped.
                for( int six = 0; six < gi.slots.Length; six++){
                    CharInfo curInfo = gi.slots[six];    
                    if (!gi.IsValidSlot(curInfo)) continue;
                        
                    if (curInfo.charName == oc.charName)
                        oc.CopyTemplateAttrTo(curInfo);
                }       
            }       
        // curChar is a separate CharInfo, so it gets its own copy; this runs once per template
        // inside the outer loop.
        if (gi.IsValidSlot(gi.curChar) && gi.curChar.charName == oc.charName)
            oc.CopyTemplateAttrTo(gi.curChar);
            
        }
    }

    /// <summary>
    /// Sends stat-point changes for a slot: the server slot is slot+1, and each delta is narrowed
    /// to a byte, so only 0 to 255 arrive unchanged (e.g. 300 wraps to 44). A nonzero errCode shows
    /// the error text in a notify dialog.
    /// </summary>
    public virtual IEnumerator ChangeSkillValue(byte slot, int dHp, int dPow, int dCon) {
        netCore.ChangeSkillValue((byte)(slot+1), (byte)dHp, (byte)dPow, (byte)dCon);
        yield return StartCoroutine(WaitRecv());
        if (errCode != 0) gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
    }

    /// <summary>
    /// The three skill senders differ only in SKILL_TYPE; each uses the selected slot and sends n
    /// as the count.
    /// </summary>
    public virtual IEnumerator SendUseSkillPowerSwing(int n){
        netCore.UseSkill((byte)(gi.selectedSlot + 1)
                        , BrateBex.Game.Drariria.CommGame2Drariria.SKILL_TYPE.POWER_UP
                        , (uint)n);
        yield return StartCoroutine(WaitRecv());
    }
    public virtual IEnumerator SendUseSkillContactSwing(int n){
        netCore.UseSkill((byte)(gi.selectedSlot + 1)
                        , BrateBex.Game.Drariria.CommGame2Drariria.SKILL_TYPE.CONTACT_UP
                        , (uint)n);
        yield return StartCoroutine(WaitRecv());
    }
    public virtual IEnumerator SendUseSkillAutoTarget(int n){
        netCore.UseSkill((byte)(gi.selectedSlot + 1)
                        , BrateBex.Game.Drariria.CommGame2Drariria.SKILL_TYPE.PREDICT
                        , (uint)n);
        yield return StartCoroutine(WaitRecv());
    }

    /// <summary>
    /// Rebuilds the parallel friend lists in info so index ix refers to the same friend in every
    /// list, then builds gi.listRanking with one honors array per friend and asks the side menu to
    /// redraw.
    /// </summary>
    public virtual void SetupFriendInfo(BrateBex.Game.Drariria.CommGame2Drariria.User srcUser, RivalsInfo info){
        info.sn.Clear();
        info.name.Clear();
        info.win.Clear();
        info.lose.Clear();
        info.friendState.Clear();
        info.friendVs.Clear();
        info.nation.Clear();
        info.homerun.Clear();
        info.honor.Clear();
        // listRanking is nulled before the list fetch and rebuilt below.
        gi.listRanking = null;
        ArrayList listF = netCore.GetMyFriendsList();
        foreach(BrateBex.Game.Drariria.CommGame2Drariria.FriendInfo f in listF){
            BrateBex.Game.Drariria.CommGame2Drariria.User u = f.FriendUserInfo;            
            info.sn.Add(u.UserSN);
            info.name.Add(u.Nickname);
            info.nation.Add(u.CountryCode);
            // The title value is used as an index into callTitles.
            info.homerun.Add(gi.callTitles[(int)u.Title]);
            info.friendState.Add(u.StateCode);
            info.honor.Add(u.Honors);
            info.win.Add(f.Win); //~idx : [.wins]
            info.lose.Add(f.Lose); //~idx : [.loses]
            info.friendVs.Add(f.FriendStateCode); //~idx:[.friendVs]
        }
        // One RankInfo per friend, sized from the name list just filled.
        gi.listRanking = new RankInfo[info.name.Count];
        for(int ix = 0; ix < info.name.Count; ix++){
            // Honors are read from gi.listRivals rather than info; LoadFriendList passes
            // gi.listRivals, so there they are the same lists.
            byte[] honors = (byte[])gi.listRivals.honor[ix];
            gi.listRanking[ix] = new RankInfo();
            gi.listRanking[ix].honor = new int[7];
            // Copies the first seven honor bytes as ints, so each honors array needs at least
            // seven entries.
            for(int ix2 = 0; ix2 < gi.listRanking[ix].honor.Length;ix2++ ) gi.listRanking[ix].honor[ix2] = honors[ix2];
        }
        // The menu component is found on the object tagged MainCamera, and the coroutine is
        // started on that component so it runs on the menu's object.
        rivals_side_menu sideMenu = (rivals_side_menu)GameObject.FindWithTag("MainCamera").GetComponent(typeof(rivals_side_menu));
        sideMenu.StartCoroutine(sideMenu.SetFriendsList());

    }

    /// <summary>
    /// Rebuilds every character's item lists from the server user: server slot i maps to
    /// dstSlots[i-1] and empty slots are skipped. Equipment lists record the index of the equipped
    /// item by matching item codes, or -1 if none matches.
    /// </summary>
    public virtual void SetupItemInfo(BrateBex.Game.Drariria.CommGame2Drariria.User srcUser, CharInfo[] dstSlots){
        // Nothing is done when the user has no slots or there is nowhere to write.
        if (srcUser.CharacterSlots.Count <= 0) return;
        if (dstSlots == null || dstSlots.Length <= 0) return;
        
        // dstSlots must have at least as many entries as the server has character slots.
        for(int i = 1; i <= srcUser.CharacterSlots.Count; i++){
            BrateBex.Game.Drariria.CommGame2Drariria.Character srcChar = srcUser.CharacterSlots[(byte)i].Character;
            if (srcChar == null){
                continue;
            }
            CharInfo dstChar = dstSlots[i-1];
            InvenItemInfo tmpInfo = null;

            // User items and character-use items both go into dstChar.item.
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven7_7 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_USER_ITEM);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven7_11 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_CHAR_USE_ITEM);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven1 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_HELMET);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven2 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_GLOVE);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven3 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_UNIFORM);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven4 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_BAT);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven5 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_SHOES);
            List<BrateBex.Game.Drariria.CommGame2Drariria.Inventory> listInven10 = srcChar.GetItemsInInventory((BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_MAGIC_BALL);
            List<ushort> listIvenStad = srcUser.Stadiums;
            ushort selItemHelmet = srcChar.ItemSlots[BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.HELMET].ItemCode;
            ushort selItemGlove = srcChar.ItemSlots[BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.GLOVE].ItemCode;
            ushort selItemUniform = srcChar.ItemSlots[BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.UNIFORM].ItemCode;
            ushort selItemBat = srcChar.ItemSlots[BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.BAT].ItemCode;
            ushort selItemShoes = srcChar.ItemSlots[BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.SHOES].ItemCode;
            ushort selItemStadium = srcChar.ItemSlots[BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.STADIUM].ItemCode;
            Debug.Log("SetupItemInfo["+i+"] : selUniformCode="+selItemUniform+", selStadiumCode="+selItemStadium);
            // Lists are cleared and selections reset first, so reloading does not duplicate
            // entries or keep stale indexes.
            dstChar.helmet.Clear();
            dstChar.glove.Clear();
            dstChar.uniform.Clear();
            dstChar.bat.Clear();
            dstChar.shoes.Clear();
            dstChar.stadium.Clear();
            dstChar.magic.Clear();
            dstChar.item.Clear();
            
            dstChar.selectedHelmet = -1;
            dstChar.selectedGlove = -1;
            dstChar.selectedUniform = -1;
            dstChar.selectedBat = -1;
            dstChar.selectedShoes = -1;
            dstChar.selectedStadium = -1;
            
            for ( int ix = 0; ix < listInven7_7.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory invF7_7 = listInven7_7[ix];
                // One entry per inventory detail, e.g. two details with quantities 3 and 1 give
                // two entries.
                foreach(BrateBex.Game.Drariria.CommGame2Drariria.InventoryDetail d in invF7_7.Items){
                    tmpInfo = ConvInvenItemInfo(srcChar.CTCode, invF7_7.ItemCode);
                    tmpInfo.qty = (int)d.Quantity;
                    tmpInfo.timeAmount = (int)d.TimeAmount;
                    dstChar.item.Add(tmpInfo);
                }
            }

            for ( int ix = 0; ix < listInven7_11.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv7_11 = listInven7_11[ix];
                foreach(BrateBex.Game.Drariria.CommGame2Drariria.InventoryDetail d in inv7_11.Items){
                    tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv7_11.ItemCode);
                    tmpInfo.qty = (int)d.Quantity;
                    tmpInfo.timeAmount = (int)d.TimeAmount;
                    dstChar.item.Add(tmpInfo);
                }
            }        
            
            for ( int ix = 0; ix < listInven1.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv1 = listInven1[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv1.ItemCode);
                dstChar.helmet.Add(tmpInfo);
                // If the same code appears twice, the later index wins.
                if (tmpInfo.itemCode == selItemHelmet) dstChar.selectedHelmet = ix;
            }

            for (int ix = 0; ix < listInven2.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv2 = listInven2[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv2.ItemCode);
                dstChar.glove.Add(tmpInfo);
                if (tmpInfo.itemCode == selItemGlove) dstChar.selectedGlove = ix;
            }

            for (int ix = 0; ix < listInven3.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv3 = listInven3[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv3.ItemCode);
                dstChar.uniform.Add(tmpInfo);
                if (tmpInfo.itemCode == selItemUniform) dstChar.selectedUniform = ix;
            }

            for (int ix = 0; ix < listInven4.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv4 = listInven4[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv4.ItemCode);
                dstChar.bat.Add(tmpInfo);
                if (tmpInfo.itemCode == selItemBat) dstChar.selectedBat = ix;
            }
            
            for (int ix = 0; ix < listInven5.Count; ix++){
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv5 = listInven5[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv5.ItemCode);
                dstChar.shoes.Add(tmpInfo);
                if (tmpInfo.itemCode == selItemShoes) dstChar.selectedShoes = ix;
            }

            // Magic balls have no selected index; SetupMagicBall runs once the whole list is
            // built.
            for( int ix = 0; ix < listInven10.Count; ix++) {
                BrateBex.Game.Drariria.CommGame2Drariria.Inventory inv10 = listInven10[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, inv10.ItemCode);
                dstChar.magic.Add(tmpInfo);
            }
            gi.SetupMagicBall(dstChar);
            
            // Stadiums come from the user-level list, so every character gets the same codes,
            // converted with its own CTCode.
            for (int ix = 0; ix < listIvenStad.Count; ix++){
                ushort invStadItemCode = listIvenStad[ix];
                tmpInfo = ConvInvenItemInfo(srcChar.CTCode, invStadItemCode);
                dstChar.stadium.Add(tmpInfo);
                if (tmpInfo.itemCode == selItemStadium) dstChar.selectedStadium = ix;
            }
            // If the equipped stadium is not in the list, index 0 is chosen locally and
            // SelectStadium is sent without waiting; this needs at least one stadium.
            if (dstChar.selectedStadium < 0) {
                dstChar.selectedStadium = 0;
                InvenItemInfo item = (InvenItemInfo)dstChar.stadium[0];
                netCore.SelectStadium(item.itemCode);
                if (Debug.isDebugBuild) gi.AddConsoleMsg("forced select stadium : CTCode=" + srcChar.CTCode + ", itemCode=" +item.itemCode);
            }
        }
	}

    
    //아이템 리스트를 로딩하며, 초기 템플릿이 없다면 템플릿 값을 설정.
    public virtual IEnumerator LoadItemList() {
        // Loads shop data, re-downloading only when the server hash differs from local data, then
        // applies templates and inventories.
        netCore.GetItemListHashFromServer();
        yield return StartCoroutine(WaitRecv());

        // On failure resources are unloaded, the main scene loaded and the error shown, then the
        // coroutine waits until input is available before ending.
        if (errCode != 0) { //에러 난 경우....
            SendToMain("UnloadResources");
            Application.LoadLevel("main");
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
            while(!gi.isInputAvail) yield return null;
            yield break;
        }
        // uparam holds the hash stored by RetGetItemListHashFromServer.
        uint serverHash = uparam;
        // The full list is fetched only when out of sync, then saved to file so a later check can
        // match.
        if (!netCore.IsItemShopDataSynchronized(serverHash)){
            gi.SendMessage("AddConsoleMsg", "netCore.IsItemShopDataSynchronized( serverHash ) == false");
            netCore.GetItemListFromServer();
            yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_LOADING_ITEM_INFO)));
            if (errCode != 0) {  //에러 난 경우....
                SendToMain("UnloadResources");
                Application.LoadLevel("main");
                gi.thisObj.SendMessage("ShowDlgNotify"
                                    , "["+errCode+"]\n" + gi.GetText(gi.TXT_NOT_FOUND_ITEM_INFO));
                while(!gi.isInputAvail) yield return null;
                yield break;
            }
            SaveItemShopToFile();
        }
        if (Debug.isDebugBuild) gi.SendMessage("AddConsoleMsg", "Loaded item list : "+netCore.server.Shop.Items.Count);
        // Templates are applied before inventories so slot attributes are corrected first.
        SetupCharTemplate();
        SetupItemInfo(netCore.server.Me, gi.slots);
        // The selected slot's dynamic attributes reach curChar only when both are valid.
        if (gi.slots != null && gi.IsValidSlot(gi.slots[gi.selectedSlot]) && gi.IsValidSlot(gi.curChar))
        gi.slots[gi.selectedSlot].CopyDynamicAttrTo(gi.curChar);
            
        
    }

    /// <summary>
    /// Fetches the friend list and rebuilds gi.listRivals; on error it shows a notify dialog
    /// without changing scene.
    /// </summary>
    public virtual IEnumerator LoadFriendList(){
        netCore.GetFriendList();
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_LOADING_ITEM_INFO)));
        if (errCode != 0) {  //에러 난 경우....
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
            yield break;
        }
        if (Debug.isDebugBuild) gi.SendMessage("AddConsoleMsg", "Loaded FriendGroup list : "+netCore.server.Me.FriendGroup.Friends.Count);
        SetupFriendInfo(netCore.server.Me, gi.listRivals);
    }

    /// <summary>
    /// Reply handler: sets the received flag and stores the hash in uparam for LoadItemList to
    /// read.
    /// </summary>
    public virtual void RetGetItemListHashFromServer(uint serverHash) {
        isRecved = true;
        uparam = serverHash;        
    }
    /// <summary>
    /// Equips an item on the server, then refreshes curChar if it is the selected slot, or else
    /// that slot's CharInfo from the server's character.
    /// </summary>
    public virtual IEnumerator SendEquipItem(byte charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID itemSlotID, ushort itemCode){
        netCore.EquipItem((byte)(charSlotID + 1), itemSlotID, itemCode);
        yield return StartCoroutine(WaitRecv());
        if (charSlotID == gi.selectedSlot)
            CopyCurCharDynamicAttr();
        else 
            CopyCharDynamicAttrTo(netCore.server.Me.CharacterSlots[(byte)(charSlotID + 1)].Character, gi.slots[charSlotID]);
    }
    /// <summary>
    /// Each wrapper fixes the slot ID and starts SendEquipItem with yield return, so the caller
    /// waits for it to finish.
    /// </summary>
    public virtual IEnumerator SendEquipItemHelmet(byte charSlotID, ushort itemCode) {
        yield return StartCoroutine(SendEquipItem(charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.HELMET, itemCode));
    }

    public virtual IEnumerator SendEquipItemUniform(byte charSlotID, ushort itemCode) {
        yield return StartCoroutine(SendEquipItem(charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.UNIFORM, itemCode));
    }

    public virtual IEnumerator SendEquipItemBat(byte charSlotID, ushort itemCode) {
        yield return StartCoroutine(SendEquipItem(charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.BAT, itemCode));
    }

    public virtual IEnumerator SendEquipItemShoes(byte charSlotID, ushort itemCode) {
        yield return StartCoroutine(SendEquipItem(charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.SHOES, itemCode));
    }
    public virtual IEnumerator SendEquipItemGlove(byte charSlotID, ushort itemCode) {
        yield return StartCoroutine(SendEquipItem(charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.GLOVE, itemCode));
    }

    public virtual IEnumerator SendEquipItemStadium(byte charSlotID, ushort itemCode) {
        yield return StartCoroutine(SendEquipItem(charSlotID, BrateBex.Game.Drariria.CommGame2Drariria.ITEM_SLOT_ID.STADIUM, itemCode));
    }

    /// <summary>
    /// Same refresh pattern as SendEquipItem, for using a quantity of an item.
    /// </summary>
    public virtual IEnumerator SendUseItem(byte charSlotID, ushort itemCode, uint qty) {
        netCore.UseItem((byte)(charSlotID + 1), itemCode, qty);
        yield return StartCoroutine(WaitRecv());
        if (charSlotID == gi.selectedSlot)
            CopyCurCharDynamicAttr();
        else 
            CopyCharDynamicAttrTo(netCore.server.Me.CharacterSlots[(byte)(charSlotID + 1)].Character, gi.slots[charSlotID]);
    }

    /// <summary>
    /// Deletes a character behind a loading dialog; on success it rebuilds slots, user info and
    /// items from the server and reloads the current character.
    /// </summary>
    public virtual IEnumerator SendDeleteChar(byte slot){
        gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_CHAR_DELETING));
        byte slotID = (byte)(slot + 1);
        netCore.DeleteCharacter(slotID);
        yield return StartCoroutine(WaitRecv());
        if (errCode != 0) {
            gi.thisObj.SendMessage("HideDlgLoading");
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CHAR_DELETING_FAILED));
            while(!gi.isInputAvail) yield return null;
            yield break;
        }
        gi.slots = CreateCharacterSlots(netCore.server.Me);
        CopyUserToUserInfo(netCore.server.Me, gi.curUser);
        SetupItemInfo(netCore.server.Me, gi.slots);
        // LastPlayedSlotID is one-based; a value of 0 gives -1, which is clamped to slot 0.
        gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
        if (gi.selectedSlot <0) gi.selectedSlot = 0;
        // Loading is hidden only after LoadCurChar finishes.
        yield return gi.StartCoroutine(gi.LoadCurChar());
        gi.thisObj.SendMessage("HideDlgLoading");
    }
}
