using System;
using UnityEngine;

/// <summary>
/// In-app billing front. The scene sends InitIAP once and popPurchaseDlg(productId) per purchase;
/// the store's answer comes back on this object as AddCashItem("itemNo|productId|signature"),
/// where an item number out of range means the purchase was cancelled.
/// </summary>
[Serializable]
public class IAP : MonoBehaviour
{
	// 스토어 쪽 준비는 필요 없음.
	public virtual void InitIAP()
	{
	}

	public virtual void popPurchaseDlg(string productId)
	{
		BillingStore.RequestPurchase(productId, answer => SendMessage("AddCashItem", answer));
	}
}
