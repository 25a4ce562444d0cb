/*
 * Sends player, character, item and purchase requests through netCore and copies the server's
 * replies into the shared GameInfo. Each public coroutine sends one request and waits for the
 * reply with WaitRecv, or with WaitRecvIAP and then WaitRecv for the purchase variants. If the
 * resulting errCode is 0, it copies data from netCore.server.Me into gi. Slot indices are
 * zero-based here and are sent to the server one-based. Awake must have found gi, and netCore must
 * be assigned, before any of these coroutines run.
 */
using UnityEngine;
using System.Collections;

using TrashRound;

using BrateBex.Game.Drariria;
using BrateBex.Game.Drariria.Item;
using BrateBex.Game.Drariria.CommGame2Drariria;
using CommGame2Drariria = BrateBex.Game.Drariria.CommGame2Drariria;

public partial class NetAdaptor : MonoBehaviour {
	/// <summary>
	/// Sends requests and holds the replies: recved, errCode, exception and server.Me are read from
	/// it after each call.
	/// </summary>
	public NetInterface netCore;
	/// <summary>
	/// The GameInfo on the same GameObject. Every result is written into it, so it is shared by all
	/// the coroutines here.
	/// </summary>
	GameInfo gi;

	void Awake () {
		// The "as" cast leaves gi null if there is no GameInfo component, and then every coroutine
		// that touches gi throws.
		gi = GetComponent(typeof(GameInfo)) as GameInfo;
	}

	/// <summary>
	/// Polls once per frame until netCore.recved is true, then copies netCore.errCode into errCode.
	/// There is no time limit, and while netCore is null it keeps yielding without checking
	/// anything.
	/// </summary>
	IEnumerator WaitRecv () {
		while (true) {
			if (netCore != null) {
				if (netCore.recved) {
					errCode = netCore.errCode;
					yield break;
				}
			}
			
			// Yielding 0 resumes on the next frame.
			yield return 0;
		}
	}

	/// <summary>
	/// Waits for a purchase reply. If errCode is 0, it also sends BackupServer and waits for that
	/// reply, whose errCode then replaces the first one. If netCore becomes null the loop simply
	/// ends and errCode is left unchanged.
	/// </summary>
	IEnumerator WaitRecvIAP ()
	{
		while (netCore != null) {
			if (netCore.recved) {
				errCode = netCore.errCode;

				if (errCode == 0) {
					// Uses gi.currentBackupServerNumber, so that value must be set before a
					// purchase starts.
					netCore.BackupServer(gi.currentBackupServerNumber);
					yield return StartCoroutine(WaitRecv());
				}
				yield break;
			}

			if(netCore.exception != 0)
			{
				// Marks the code by setting the top bit, for example exception 5 becomes
				// 0x80000005. errCode is left as it was, so callers checking errCode see its
				// previous value.
				gi.errnum = netCore.exception | 0x80000000;

				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Fills the TrashRound user from the server's Me record. ID and confirmID are both taken from
	/// LoginName, and nickname is decoded from CodeName with the EUC-KR helper. It then copies the
	/// record, goods and notifications into the user's existing sub-objects.
	/// </summary>
	public void CopyUserToUserInfo (ServerMe me, TrashRound.UserInfo user) {
		user.ID = Ext.BytesToString(me.LoginName);
		user.confirmID = Ext.BytesToString(me.LoginName);
		user.cash = (int)me.Cash;
		user.goodsCash = (int)me.GoodsCash;
		user.GP = (int)me.GP;
		user.RP = (int)me.RP;
		user.nickname = Ext.BytesToStringEUCKR(me.CodeName);

		CopyRecord(me.Record, user.record);
		CopyGoods(me.Goods, user.goods);
		CopyUserNotify(me.Notify, user.notify);
	}

	/// <summary>
	/// total is the sum of wins and losses, computed before the cast; for example 7 wins and 3
	/// losses give total 10. The fields without casts are assigned as they are.
	/// </summary>
	void CopyRecord (CommGame2Drariria.UserRecord record, TrashRound.UserRecord dst) {
		dst.total = (int)(record.Win + record.Lose);
		dst.win = (int)record.Win;
		dst.lose = (int)record.Lose;
		dst.winStreak = (int)record.WinStreakMax;
		dst.winSuperior = (int)record.WinSuperior;
		dst.winInferior = (int)record.WinInferior;
		dst.loseinferior = (int)record.LoseInferior;
		dst.average = record.BA;
		dst.specialaverage = record.MagicBA;
		dst.hrTotalSum = (int)record.HrTotalSum;
		dst.hrTotalMax = record.HrTotalMax;
		dst.hrNoticedSum = (int)record.HrNoticedSum;
		dst.hrNoticedMax = record.HrNoticedMax;
		dst.hrCyclingSum = (int)record.HrCyclingSum;
		dst.hrCyclingMax = record.HrCyclingMax;
		dst.hrCrashSum = (int)record.HrCrashSum;
		dst.hrCrashMax = record.HrCrashMax;
		dst.hrComboMax = record.HrComboMax;
		dst.foulSum = (int)record.FoulSum;
		dst.bestDistance = record.BestDistance;
		dst.bestScoreArcade = (int)record.BestScoreArcade;
		dst.bestScoreMatchup = (int)record.BestScoreMatchup;
		dst.progressArcade = (int)record.ProgressArcade;
	}

	/// <summary>
	/// ironBody, effectChange and charChange are always reset to false and alcohol to 0, whatever
	/// the server sent. The other counters are copied with an int cast.
	/// </summary>
	void CopyGoods (ServerGoods goods, TrashRound.GoodsInfo dst) {
		dst.ironBody = false;
		dst.effectChange = false;
		dst.charChange = false;
		dst.selectCharCnt = goods.SelectCharCnt;
		dst.skipStage = (int)goods.SkipStage;
		dst.questionSkip = (int)goods.QuestionSkip;
		dst.needleThrower = (int)goods.NeedleThrower;
		dst.plusItem = (int)goods.PlusItem;
		dst.normalItem = (int)goods.NormalItem;
		dst.extremeItem = (int)goods.ExtremeItem;
		dst.alcohol = 0;
		dst.weightDown = (int)goods.WeightDown;
		dst.weightUp = (int)goods.WeightUp;
	}

	/// <summary>
	/// Returns early when OldTidings is null, so sendEnable and the category list keep their old
	/// values. Both loops run to the destination array's length, so the source lists must have at
	/// least that many entries of the cast types.
	/// </summary>
	void CopyUserNotify (ServerNotify notify, TrashRound.UserNotify dst) {
		if (notify.OldTidings == null) return;

		for (int i = 0; i < dst.oldTidings.Length; ++i) {
			OldTidingsInfo src = (OldTidingsInfo)notify.OldTidings[i];
			TidingsInfo newTidings = new TidingsInfo();
			newTidings.categoryId = src.CategoryID;
			newTidings.asid = src.ASID;
			newTidings.tel = src.Tel;
			newTidings.seq = src.Seq;
			newTidings.userName = src.UserName;
			newTidings.content = src.Content;
			newTidings.imgFileName = src.ImgFileName;
			newTidings.wpDate = src.WpDate;
			newTidings.rcDate = src.RcDate;
			newTidings.wpState = src.WpState;
			newTidings.rcState = src.RcState;
			newTidings.ansPart  = src.AnsPart;
			newTidings.answerID = src.AnswerID;
			// Each entry is a fresh TidingsInfo, so earlier objects held elsewhere are not
			// changed.
			dst.oldTidings[i] = newTidings;
		}
		dst.sendEnable = notify.SendEnable;

		// By this point sendEnable and the tidings have already been updated, even if the category
		// list is skipped.
		if (notify.CategoryList == null) return;

		for (int i = 0; i < dst.categoryList.Length; ++i) {
			CategoryList src = (CategoryList)notify.CategoryList[i];
			TrashRound.CategoryList newList = new TrashRound.CategoryList();
			newList.categoryCode = src.CategoryCode;
			newList.categoryName = src.CategoryName;
			newList.useYN = src.use_yn;
			newList.orderNum = src.order_num;
			newList.registerDate = src.register_date;
			dst.categoryList[i] = newList;
		}
	}

	/// <summary>
	/// Builds exactly three slots. Server slots are keyed by byte IDs 1 to 3, so local index 0
	/// reads key 1 and index 2 reads key 3.
	/// </summary>
	public CharacterSlot[] CreateCharacterSlots (ServerMe me) {
		CharacterSlot[] slots = new CharacterSlot[3];
		for (int i = 0; i < 3; ++i) {
			slots[i] = new CharacterSlot();
			InitCharacter(me.CharacterSlots[(byte)(i + 1)].Character, slots[i]);
		}
		return slots;
	}

	/// <summary>
	/// Rebuilds each of the three slots' equipment lists from the server's data. All six lists are
	/// cleared first so no stale items remain. Weapon, costume, floater and accessory take only the
	/// first server entry, while upper and lower armor take every entry. slots needs at least three
	/// entries.
	/// </summary>
	public void SetupItemInfo (ServerMe me, CharacterSlot[] slots) {
		for (int i = 0; i < 3; ++i) {
			slots[i].itemList[(int)CharacterSlot.EquipmentSlot.WEAPON].Clear();
			slots[i].itemList[(int)CharacterSlot.EquipmentSlot.UPPER_ARMOR].Clear();
			slots[i].itemList[(int)CharacterSlot.EquipmentSlot.LOWER_ARMOR].Clear();
			slots[i].itemList[(int)CharacterSlot.EquipmentSlot.COSTUME].Clear();
			slots[i].itemList[(int)CharacterSlot.EquipmentSlot.FLOATER].Clear();
			slots[i].itemList[(int)CharacterSlot.EquipmentSlot.ACCESSORY].Clear();

			ItemList itemList = me.CharacterSlots[(byte)(i + 1)].Items;
			if (itemList.Weapon.Count > 0)
				slots[i].itemList[(int)CharacterSlot.EquipmentSlot.WEAPON].Add(new Item(itemList.Weapon[0].Code, itemList.Weapon[0].Quantity));
			for (int j = 0; j < itemList.UpperArmor.Count; ++j)
				slots[i].itemList[(int)CharacterSlot.EquipmentSlot.UPPER_ARMOR].Add(new Item(itemList.UpperArmor[j].Code, itemList.UpperArmor[j].Quantity));
			for (int j = 0; j < itemList.LowerArmor.Count; ++j)
				slots[i].itemList[(int)CharacterSlot.EquipmentSlot.LOWER_ARMOR].Add(new Item(itemList.LowerArmor[j].Code, itemList.LowerArmor[j].Quantity));
			if (itemList.Costume.Count > 0)
				slots[i].itemList[(int)CharacterSlot.EquipmentSlot.COSTUME].Add(new Item(itemList.Costume[0].Code, itemList.Costume[0].Quantity));
			if (itemList.Floater.Count > 0)
				slots[i].itemList[(int)CharacterSlot.EquipmentSlot.FLOATER].Add(new Item(itemList.Floater[0].Code, itemList.Floater[0].Quantity));
			if (itemList.Accessory.Count > 0)
				slots[i].itemList[(int)CharacterSlot.EquipmentSlot.ACCESSORY].Add(new Item(itemList.Accessory[0].Code, itemList.Accessory[0].Quantity));
		}
	}

	/// <summary>
	/// The slot ID is sent one-based. After the reply, attributes are refreshed even if errCode is
	/// not 0. The selected slot is refreshed through CopyCurCharDynamicAttr, and any other slot is
	/// copied from its server character into gi.slots[charSlotID].
	/// </summary>
	public IEnumerator EquipItem (byte charSlotID, CommGame2Drariria.ITEM_SLOT_ID itemSlotID, ushort itemCode) {
		netCore.EquipItem((byte)(charSlotID + 1), itemSlotID, itemCode);
		yield return StartCoroutine(WaitRecv());
		if (charSlotID == gi.selectedSlot) CopyCurCharDynamicAttr();
		else CopyCharDynamicAttrTo(netCore.server.Me.CharacterSlots[(byte)(charSlotID + 1)].Character, gi.slots[charSlotID]);
	}

	/// <summary>
	/// Each SendEquip wrapper fixes the item slot and goes through SendEquipItem into EquipItem.
	/// Because the coroutines are nested, the caller resumes only after the reply has been handled.
	/// </summary>
	public IEnumerator SendEquipWeapon (byte charSlotID, ushort itemCode) {
		yield return StartCoroutine(SendEquipItem(charSlotID, CommGame2Drariria.ITEM_SLOT_ID.WEAPON, itemCode));
	}

	public IEnumerator SendEquipUpperArmor (byte charSlotID, ushort itemCode) {
		yield return StartCoroutine(SendEquipItem(charSlotID, CommGame2Drariria.ITEM_SLOT_ID.UPPER_ARMOR, itemCode));
	}

	public IEnumerator SendEquipLowerArmor (byte charSlotID, ushort itemCode) {
		yield return StartCoroutine(SendEquipItem(charSlotID, CommGame2Drariria.ITEM_SLOT_ID.LOWER_ARMOR, itemCode));
	}

	public IEnumerator SendEquipAccessory (byte charSlotID, ushort itemCode) {
		yield return StartCoroutine(SendEquipItem(charSlotID, CommGame2Drariria.ITEM_SLOT_ID.ACCESSORY, itemCode));
	}

	public IEnumerator SendEquipCostume (byte charSlotID, ushort itemCode) {
		yield return StartCoroutine(SendEquipItem(charSlotID, CommGame2Drariria.ITEM_SLOT_ID.COSTUME, itemCode));
	}

	public IEnumerator SendEquipFloater (byte charSlotID, ushort itemCode) {
		yield return StartCoroutine(SendEquipItem(charSlotID, CommGame2Drariria.ITEM_SLOT_ID.FLOATER, itemCode));
	}

	/// <summary>
	/// Same flow as EquipItem: send, wait, then refresh the attributes of the affected slot
	/// whatever errCode is.
	/// </summary>
	public IEnumerator SendUseItem (byte charSlotID, ushort itemCode, uint qty) {
		netCore.UseItem((byte)(charSlotID + 1), itemCode, qty);
		yield return StartCoroutine(WaitRecv());
		if (charSlotID == gi.selectedSlot) CopyCurCharDynamicAttr();
		else CopyCharDynamicAttrTo(netCore.server.Me.CharacterSlots[(byte)(charSlotID + 1)].Character, gi.slots[charSlotID]);
	}

	/// <summary>
	/// Shows the loading dialog, deletes the character and waits for the reply. On failure it swaps
	/// the dialog for a notice and does not finish until gi.isInputAvail is true. On success it
	/// rebuilds the slots, user and items from the server before reselecting and loading a
	/// character.
	/// </summary>
	public IEnumerator DeleteCharacter (byte slot) {
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_CHAR_DELETING));
		byte charSlotID = (byte)(slot + 1);
		netCore.DeleteCharacter(charSlotID);
		yield return StartCoroutine(WaitRecv());
		if (errCode != 0) {
			gi.thisObj.SendMessage("HideDlgLoading");
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CHAR_DELETING_FAILED));
			while (!gi.isInputAvail) yield return 0;
			yield break;
		}
		// The slots are rebuilt before gi.LoadCurChar runs, so the load reads the updated data.
		gi.slots = CreateCharacterSlots(netCore.server.Me);
		CopyUserToUserInfo(netCore.server.Me, gi.curUser);
		SetupItemInfo(netCore.server.Me, gi.slots);
		// LastPlayedSlotID is one-based; for example 3 gives index 2. A value of 0 gives -1, which
		// the next line clamps to 0.
		gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
		if (gi.selectedSlot < 0) gi.selectedSlot = 0;
		yield return gi.StartCoroutine(gi.LoadCurChar());
		gi.thisObj.SendMessage("HideDlgLoading");
	}

	/// <summary>
	/// The character index and slot index are both sent one-based. The loading dialog is hidden
	/// whether or not the request succeeded, and failure leaves gi as it was.
	/// </summary>
	public IEnumerator CreateCharacter (int slotIdx, int originCharIdx) {
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_CHAR_GENERATING));
		byte charCodeID = (byte)(originCharIdx + 1);
		byte charSlotID = (byte)(slotIdx + 1);
		netCore.CreateCharacter(charSlotID, charCodeID);
		yield return StartCoroutine(WaitRecv());
		if (errCode == 0) {
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			gi.slots = CreateCharacterSlots(netCore.server.Me);
			SetupItemInfo(netCore.server.Me, gi.slots);
			gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
			if (gi.selectedSlot < 0) gi.selectedSlot = 0;
		}
		gi.thisObj.SendMessage("HideDlgLoading");
	}

	/// <summary>
	/// The purchase variant of CreateCharacter. It waits with WaitRecvIAP, which may also run the
	/// backup-server step, and then with WaitRecv.
	/// </summary>
	public IEnumerator CreateCharacterIap(int slotIdx, int originCharIdx, string iapData)
	{
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_CHAR_GENERATING));
		byte charCodeID = (byte)(originCharIdx + 1);
		byte charSlotID = (byte)(slotIdx + 1);
		
	
		netCore.CreateCharacterIap(charSlotID, charCodeID, iapData);
		yield return StartCoroutine(WaitRecvIAP());
		// If errCode is not 0 it returns here, before the dialog-hiding line is reached. After the
		// exception path, errCode still holds its earlier value.
		if (errCode != 0) yield break;
		yield return StartCoroutine(WaitRecv());
		if (errCode == 0) {
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			gi.slots = CreateCharacterSlots(netCore.server.Me);
			SetupItemInfo(netCore.server.Me, gi.slots);
			gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
			if (gi.selectedSlot < 0) gi.selectedSlot = 0;
		}
		gi.thisObj.SendMessage("HideDlgLoading");
	}
	
	/// <summary>
	/// slotIdx is sent one-based. On success it refreshes the user and the currently selected
	/// character, which is gi.selectedSlot and not necessarily slotIdx.
	/// </summary>
	public IEnumerator BuyGoods (byte slotIdx, ushort goodsCode) {
		int charCodeID = slotIdx + 1;
		netCore.BuyGoods((byte)charCodeID, goodsCode);
		yield return StartCoroutine(WaitRecv());
		if (errCode == 0) {
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			CopyCurCharDynamicAttr();
		}
	}

	
	/// <summary>
	/// The same as BuyGoods, but the purchase wait and its errCode check come before the final
	/// WaitRecv.
	/// </summary>
	public IEnumerator BuyGoodsIap(byte slotIdx, ushort goodsCode, string iapData) {
		int charCodeID = slotIdx + 1;
		netCore.BuyGoodsIap((byte)charCodeID, goodsCode, iapData);
		yield return StartCoroutine(WaitRecvIAP());
		if (errCode != 0) yield break;
		yield return StartCoroutine(WaitRecv());
		
		if (errCode == 0) {
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			CopyCurCharDynamicAttr();
		}
	}
	
	/// <summary>
	/// Buys goods for the account, not a character, so only the user info is refreshed.
	/// </summary>
	public IEnumerator BuyUserGoods (ushort goodsCode) {
		netCore.BuyUserGoods(goodsCode);
		yield return StartCoroutine(WaitRecv());
		if (errCode == 0) CopyUserToUserInfo(netCore.server.Me, gi.curUser);
	}
	
	/// <summary>
	/// After a successful purchase wait, the user info is copied after the second wait without
	/// checking errCode again.
	/// </summary>
	public IEnumerator BuyUserGoodsIap (ushort goodsCode, string iapData) {
		netCore.BuyUserGoodsIap(goodsCode, iapData);
		yield return StartCoroutine(WaitRecvIAP());
		if (errCode == 0) {
			yield return StartCoroutine(WaitRecv());
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
		}
	}
	
	/// <summary>
	/// slotIdx is sent one-based. On success the user and the selected character are refreshed.
	/// </summary>
	public IEnumerator BuyLuckyBox (byte slotIdx, ushort itemCode) {
		byte charCodeID = (byte)(slotIdx + 1);
		netCore.BuyLuckyBox(charCodeID, itemCode);
		yield return StartCoroutine(WaitRecv());
		if (errCode == 0) {
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			CopyCurCharDynamicAttr();
		}
	}

	/// <summary>
	/// As in BuyUserGoodsIap, the copies after the second wait do not check errCode again.
	/// </summary>
	public IEnumerator BuyLuckyBoxIap(byte slotIdx, ushort itemCode, string iapData) {
		byte charCodeID = (byte)(slotIdx + 1);
		netCore.BuyLuckyBoxIap(charCodeID, itemCode, iapData);
		yield return StartCoroutine(WaitRecvIAP());
		
		if (errCode == 0) {
			yield return StartCoroutine(WaitRecv());
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			CopyCurCharDynamicAttr();
		}
	}

	/// <summary>
	/// On success it copies stamina, sportsman and score from the server character. It also zeroes
	/// residualRounds and resetTime and sets useType to USE_NONE. On failure the slot is left
	/// unchanged.
	/// </summary>
	public IEnumerator GetCharDynamicAttr (byte slotIdx) {
		netCore.GetCharDynamicAttr((byte)(slotIdx + 1));
		yield return StartCoroutine(WaitRecv());
		if (errCode != 0) {
		} else {
			gi.slots[slotIdx].attr.basicAttr.stamina = netCore.server.Me.CharacterSlots[(byte)(slotIdx + 1)].Character.DynamicAttrib.Stamina;
			gi.slots[slotIdx].attr.basicAttr.sportsman = netCore.server.Me.CharacterSlots[(byte)(slotIdx + 1)].Character.DynamicAttrib.Sportsman;
			gi.slots[slotIdx].attr.score = netCore.server.Me.CharacterSlots[(byte)(slotIdx + 1)].Character.DynamicAttrib.Score;
			gi.slots[slotIdx].attr.residualRounds = 0;
			gi.slots[slotIdx].resetTime = 0;
			gi.slots[slotIdx].useType = TrashRound.CharacterSlot.USE_NONE;
		}
	}

	/// <summary>
	/// Uses the transparent loading dialog and hides it on both outcomes. gi.cashDynAttr is a
	/// single object, so the last slot requested overwrites it.
	/// </summary>
	public IEnumerator GetCashDynamicAttrA (byte slotIdx) {
		gi.thisObj.SendMessage("ShowDlgLoadingTrans", gi.GetText(gi.TXT_GETTING_WARDROBE));
		netCore.GetCashDynamicAttr((byte)(slotIdx + 1));
		yield return StartCoroutine(WaitRecv());
		if (errCode == 0) {
			gi.cashDynAttr.head = netCore.server.Me.CharacterSlots[(byte)(slotIdx + 1)].CashAttr.Head;
			gi.cashDynAttr.hair = netCore.server.Me.CharacterSlots[(byte)(slotIdx + 1)].CashAttr.Hair;
			gi.cashDynAttr.armor = netCore.server.Me.CharacterSlots[(byte)(slotIdx + 1)].CashAttr.Armor;
		}
		gi.thisObj.SendMessage("HideDlgLoading");
	}

	public IEnumerator GetRP () {
		netCore.GetRP();
		yield return StartCoroutine(WaitRecv());
		// Only the relationship value is updated; gi.curUser.RP is not touched here.
		if (errCode == 0) this.gi.relationShip = netCore.server.Me.RP;
	}

	/// <summary>
	/// Applies the same mapping as CopyRecord to gi.curUser.record. It also sets gi.topScore from
	/// the arcade best score.
	/// </summary>
	public IEnumerator GetRecord () {
		netCore.GetRecord();
		yield return StartCoroutine(WaitRecv());
		if (errCode != 0) {
		} else {
			CommGame2Drariria.UserRecord record = netCore.server.Me.Record;
			
			gi.curUser.record.total = (int)(record.Win + record.Lose);
			gi.curUser.record.win = (int)record.Win;
			gi.curUser.record.lose = (int)record.Lose;
			gi.curUser.record.winStreak = (int)record.WinStreakMax;
			gi.curUser.record.winSuperior = (int)record.WinSuperior;
			gi.curUser.record.winInferior = (int)record.WinInferior;
			gi.curUser.record.loseinferior = (int)record.LoseInferior;
			gi.curUser.record.average = record.BA;
			gi.curUser.record.specialaverage = record.MagicBA;
			gi.curUser.record.hrTotalSum = (int)record.HrTotalSum;
			gi.curUser.record.hrTotalMax = record.HrTotalMax;
			gi.curUser.record.hrNoticedSum = (int)record.HrNoticedSum;
			gi.curUser.record.hrNoticedMax = record.HrNoticedMax;
			gi.curUser.record.hrCyclingSum = (int)record.HrCyclingSum;
			gi.curUser.record.hrCyclingMax = record.HrCyclingMax;
			gi.curUser.record.hrCrashSum = (int)record.HrCrashSum;
			gi.curUser.record.hrCrashMax = record.HrCrashMax;
			gi.curUser.record.hrComboMax = record.HrComboMax;
			gi.curUser.record.foulSum = (int)record.FoulSum;
			gi.curUser.record.bestDistance = record.BestDistance;
			gi.curUser.record.bestScoreArcade = (int)record.BestScoreArcade;
			gi.curUser.record.bestScoreMatchup = (int)record.BestScoreMatchup;
			gi.curUser.record.progressArcade = (int)record.ProgressArcade;
			
			gi.topScore = (int)record.BestScoreArcade;
		}
	}

	public IEnumerator SaveStorage (byte slotIdx) {
		// Sends the six storage item codes of the local slot, each cast to ushort. Nothing is
		// copied back afterwards; only errCode reflects the result.
		netCore.SaveStorage((byte)(slotIdx + 1), 
		                    (ushort)gi.slots[slotIdx].storage[(int)CharacterSlot.EquipmentSlot.WEAPON].code, 
		                    (ushort)gi.slots[slotIdx].storage[(int)CharacterSlot.EquipmentSlot.UPPER_ARMOR].code, 
		                    (ushort)gi.slots[slotIdx].storage[(int)CharacterSlot.EquipmentSlot.LOWER_ARMOR].code, 
		                    (ushort)gi.slots[slotIdx].storage[(int)CharacterSlot.EquipmentSlot.COSTUME].code, 
		                    (ushort)gi.slots[slotIdx].storage[(int)CharacterSlot.EquipmentSlot.FLOATER].code, 
		                    (ushort)gi.slots[slotIdx].storage[(int)CharacterSlot.EquipmentSlot.ACCESSORY].code);
		yield return StartCoroutine(WaitRecv());
	}

	public IEnumerator GetHCharacter (byte slotIdx) {
		// Only sends the request and waits. Any returned data stays in netCore and is not copied
		// into gi.
		netCore.GetHCharacter((byte)(slotIdx + 1));
		yield return StartCoroutine(WaitRecv());
	}

	/// <summary>
	/// The wrapper that every SendEquip method goes through.
	/// </summary>
	public IEnumerator SendEquipItem (byte slotIdx, CommGame2Drariria.ITEM_SLOT_ID itemSlotID, ushort code) {
		yield return StartCoroutine(EquipItem(slotIdx, itemSlotID, code));
	}

	/// <summary>
	/// All five Use methods send quantity 1; the item used is chosen only by code.
	/// </summary>
	public IEnumerator UsePlusItem (byte charSlotID, ushort code) {
		yield return StartCoroutine(SendUseItem(charSlotID, code, 1));
	}

	public IEnumerator UseNormalItem (byte charSlotID, ushort code) {
		yield return StartCoroutine(SendUseItem(charSlotID, code, 1));
	}

	public IEnumerator UseExtremeItem (byte charSlotID, ushort code) {
		yield return StartCoroutine(SendUseItem(charSlotID, code, 1));
	}

	public IEnumerator UseWeightDown (byte charSlotID, ushort code) {
		yield return StartCoroutine(SendUseItem(charSlotID, code, 1));
	}

	public IEnumerator UseWeightUp (byte charSlotID, ushort code) {
		yield return StartCoroutine(SendUseItem(charSlotID, code, 1));
	}
}
