using UnityEngine;

/// <summary>
/// One gold bar of the gold dialog: where its icon and price are drawn and what buying it asks of
/// the store and the server.
/// </summary>
[System.Serializable]
public class GoldInfo {
	public Rect rcIcon;
	public Rect rcPrice;
	public int itemCode;
	public ushort goodsCode;		// 서버 상품 코드
	public Texture2D img;
	public string productID;		// 인앱결제 상품 ID
	public int goldPoint;
	public string price;			// 표시용 가격
}
