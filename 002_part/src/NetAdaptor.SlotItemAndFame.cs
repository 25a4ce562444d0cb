/*
 * Buys magic-ball slot items for a character, either directly or through an in-app purchase, and
 * builds the fame-contest and hall-of-fame ranking lists from server replies. Each request goes
 * out through netCore, then a coroutine waits on WaitRecv, and changes are applied only while
 * errCode is zero. Both ranking handlers set isRecved before checking errCode. The contest handler
 * fills listFameTime, then requests the hall-of-fame list, whose reply RetGetFameRanking turns
 * into listRanking before notifying the main object with OnRecvRanking.
 */
using UnityEngine;
using System.Collections;
using System.Text;	// Encoding
using System;	// BitConverter
using BrateBex.Game.Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Lhotse;

public partial class NetAdaptor : MonoBehaviour {
	#region セーブスロットのゴールド部分
	public IEnumerator BuySlotItem(byte charSlotID, int slot, ushort goodsCode) {
		// Server slot IDs are 1-based, so the local index is shifted by one; checked() throws
		// OverflowException for charSlotID 255 instead of wrapping to 0. Any nonzero slot maps to
		// MAGIC_BALL_2.
		netCore.BuySlotItem(checked((byte)(charSlotID+1)), slot != 0 ? ITEM_SLOT_ID.MAGIC_BALL_2 : ITEM_SLOT_ID.MAGIC_BALL_1, goodsCode);
		yield return StartCoroutine(WaitRecv());
		if (errCode==0) {
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);	// curUser に 変化分をコピー
			CopyCurCharDynamicAttr();
		}
	}
	/// <summary>
	/// Uses the same 1-based ID shift and slot mapping as BuySlotItem, but user data is copied only
	/// if neither the IAP wait nor the following server wait leaves errCode nonzero.
	/// </summary>
	public IEnumerator BuySlotItemIap(byte charSlotID, int slot, ushort goodsCode, string iapData) {
		netCore.BuySlotItemIap(checked((byte)(charSlotID+1)), slot != 0 ? ITEM_SLOT_ID.MAGIC_BALL_2 : ITEM_SLOT_ID.MAGIC_BALL_1, goodsCode, iapData);
		yield return StartCoroutine(WaitRecvIAP());		// IAP時
		if (errCode==0) {
			yield return StartCoroutine(WaitRecv());		// IAPエラーでなければあとはいつものように再生
			if (errCode==0) {
				CopyUserToUserInfo(netCore.server.Me, gi.curUser);	// curUser に 変化分をコピー
				CopyCurCharDynamicAttr();
			}
		}
	}

	#endregion

	#region ランキング
	
	// =========================================
	private IEnumerator RetGetFameContest(ArrayList contest) {	// SendGetRankingFameContest の返答
		isRecved = true;
		if (errCode!=0) yield break;	// エラー落ちの場合はスキップ
		
		gi.listFameTime = null;
		// One entry per contest, each holding start and end dates as unpadded month/day/year text
		// built from the date fields.
		gi.listFameTime = new RankFameTime[contest.Count];
		Debug.Log(" ============================ gi.listFameTime =" + gi.listFameTime.Length);
		if (gi.listFameTime.Length==0) {	// ランキングなし
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_EMPTY_RANKING));
			while(!gi.isInputAvail) yield return null;
		} else {	// ランキングあり
			for(int i=0; i<contest.Count; i++) {
				BrateBex.Game.Drariria.CommGame2Lhotse.ContestInfo c = (BrateBex.Game.Drariria.CommGame2Lhotse.ContestInfo)contest[i];
				gi.listFameTime[i] = new RankFameTime();
				gi.listFameTime[i].startDate	= c.m_startDate.Month + "/" + c.m_startDate.Day + "/" + c.m_startDate.Year;
				gi.listFameTime[i].endDate		= c.m_endDate.Month + "/" + c.m_endDate.Day + "/" + c.m_endDate.Year;
			}
			
			// 最新のindexを取得
			netCore.GetHOFList(checked((ushort)contest.Count));
			yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_LOAD_RANKING)));
			if (errCode!=0) {	// エラー時
				gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_CONNECTION_FAILED) + "\n" + gi.GetText(gi.TXT_ASK_RETRY));
				while(!gi.isInputAvail)	yield return null;
				if(gi.dlgChoiceNum==1)	SendMessage("RetGetFameContest", contest);	// 「はい」の場合はリトライ
			}
		}
	}
	
	// =========================================
	private IEnumerator RetGetFameRanking(ArrayList ho) {	// SendGetRankingFameHof の返答
		isRecved = true;
		if (errCode!=0) yield break;	// エラー落ちの場合はスキップ
		
		Debug.Log(" ========================ho.Count =" + ho.Count);
		gi.listRanking = null;
		// With no entries, listRanking stays null but OnRecvRanking is still sent, so the receiver
		// must accept a null list.
		if (ho.Count<1) {
			SendToMain("OnRecvRanking");
		} else {
			gi.listRanking = new RankInfo[ho.Count];
			for(int i=0; i<ho.Count; i++) {
				BrateBex.Game.Drariria.CommGame2Lhotse.HOFInfo h = (BrateBex.Game.Drariria.CommGame2Lhotse.HOFInfo)ho[i];
				gi.listRanking[i] = new RankInfo();
				gi.listRanking[i].ranking	= h.m_rank;
				// Server country codes are 1-based; code 1 becomes nation 0.
				gi.listRanking[i].nation	= checked(h.m_countryCode-1);
				// m_title indexes callTitles directly, so a title outside the array throws.
				gi.listRanking[i].homerun	= gi.callTitles[(int)h.m_title];
				gi.listRanking[i].name		= h.m_nickname;
				gi.listRanking[i].dp		= (int)h.m_score;
				
				// Only the first seven bytes are copied into honor; a shorter converted array
				// throws IndexOutOfRangeException.
				byte[] d = DraririaProxyServer.ConvertHonorToArray(h.m_honor);
				gi.listRanking[i].honor = new int[7];
				for (int j=0; j<gi.listRanking[i].honor.Length; j++)
					gi.listRanking[i].honor[j] = d[j];
			}
			SendToMain("OnRecvRanking");
		}
	}
	#endregion

}	// End of class NetAdaptor
