/*
 * A Unity IMGUI popup that lets the player pick one of six gold bar packages and buy one. LoadRes
 * must run first: it loads textures from the two asset bundles and Resources, finds the SFX,
 * GameInfo and Network objects, sizes rectangles from the screen, picks fonts by language, then
 * fills the package table. ShowDlgGold opens the dialog and preselects a package, Update takes
 * clicks only while fully faded in, and DrawGUI runs the fades and the press effect, then sends
 * OnBuyGold or hides. OnBuyGold, outside debug builds, waits for AddCashItem to route a store
 * result through PurchaseComplete or PurchaseCancel before asking the server to grant the goods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class dialog_gold : MonoBehaviour
{
	private Texture2D	back;
	private Texture2D	black;
	private Texture2D	checkImg;

	private Texture2D	btEff;
	private Texture2D	btBuy;
	private Texture2D	btBuyA;
	private Texture2D	btCancel;
	private Texture2D	btCancelA;

	private Rect		rcBack;
	private Rect		rcMsg;

		private Rect	rcBuy;
		private Rect	rcCancel;

	private string		showTitle;
	private string		showTxt = null;

	private game_info		gi;
	private play_sound		sfx;
	private NetAdaptor		net;
	private float			sc;
	private byte			idx;

	private GUIStyle		stBt;
	private GUIStyle		stLabel;
	private GUIStyle		stTitle;
	private GUIStyle		stPrice;

	private bool			isShow = false;
	private bool			buyPushed = false;
	private bool			cancelPushed = false;
	private int				selectedGoldBar = 0;

	/// <summary>
	/// Time the buy or cancel button was pressed; -1 means no press effect is running, and DrawGUI
	/// animates only while it is above zero.
	/// </summary>
	private float			startTime;
	/// <summary>
	/// 0 when no fade is running, 1 while fading in, 2 while fading out; isShow tells whether the
	/// dialog is up at all.
	/// </summary>
	private int				fadeDir = 0;
	private float			fadeTime;

	/// <summary>
	/// PurchaseComplete and PurchaseCancel set isPID to true when a store result arrives, and
	/// isCancel records which one it was; OnBuyGold polls isPID.
	/// </summary>
	private string IapData;
	private bool isPID;
	private bool isCancel;


	/// <summary>
	/// Six packages drawn left to right; selectedGoldBar indexes into this array.
	/// </summary>
	private GoldInfo[] goldInfos = new GoldInfo[6];
	
	public virtual void LoadRes(AssetBundle dugout, AssetBundle shop)
	{
		back = (Texture2D) dugout.Load("Popup_Bg", typeof(Texture2D));
		black = (Texture2D) Resources.Load("gui/black", typeof(Texture2D));
		btEff = (Texture2D) Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
		checkImg = (Texture2D) Resources.Load("gui/Option_Check", typeof(Texture2D));
		
		btBuy = (Texture2D) shop.Load("Btn_Buy_no", typeof(Texture2D));
		btBuyA = (Texture2D) shop.Load("Btn_Buy_pr", typeof(Texture2D));
		btCancel = (Texture2D) shop.Load("Btn_Cancel_no", typeof(Texture2D));
		btCancelA = (Texture2D) shop.Load("Btn_Cancel_pr", typeof(Texture2D));


		
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		var lst = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		sc = gi.GetScale();

		// The panel spans 5%–95% of the width and 10%–90% of the height; at 960x640 it is (48, 64,
		// 864, 512), and rcMsg is its top 57%.
		rcBack = new Rect(gi.width*0.05f, gi.height*0.10f, gi.width*0.9f, gi.height*0.8f);
		rcMsg = new Rect(rcBack.x, rcBack.y, rcBack.width, rcBack.height*0.57f);
		
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.7f, 0.7f, 0.7f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		int lidx = gi.Language();
		
		// Heights above 480 get the largest font, 321–480 the middle one, 320 or less the
		// smallest; a language not listed here leaves the font unassigned.
		if( lidx == game_info.LANG_KR )
		{
			if( gi.height > 320 )
			   stLabel.font = (gi.height > 480 )? lst.han24 : lst.han19;
			else
			   stLabel.font = lst.han12;
		}
		else if( lidx == game_info.LANG_EN )
		{
			if( gi.height > 320 )
			   stLabel.font = (gi.height > 480 )? lst.font24 : lst.font16;
			else
			   stLabel.font = lst.font12;
		}
		else if( lidx == game_info.LANG_JP )
		{
			if( gi.height > 320 )
			   stLabel.font = (gi.height > 480 )? lst.japan24 : lst.japan19;
			else
			   stLabel.font = lst.japan12;
		}

		stPrice = new GUIStyle();
		stPrice.normal.textColor = new Color(0.3f, 0.3f, 0.3f);
		stPrice.alignment = TextAnchor.MiddleCenter;
		lidx = gi.Language();
		
		// Prices use only two sizes, split at a height of 480.
		if( lidx == game_info.LANG_KR ){
			stPrice.font = (gi.height > 480 )? lst.han19 : lst.han12;
		}
		else if( lidx == game_info.LANG_EN ){
			stPrice.font = (gi.height > 480 )? lst.font24 : lst.font16;
		}
		else if( lidx == game_info.LANG_JP ){
			stPrice.font = (gi.height > 480 )? lst.japan19 : lst.japan12;
		}

		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
		stTitle.alignment = TextAnchor.UpperCenter;
		stTitle.font = (gi.height > 320) ? lst.font24 : lst.font16;

		// Must come after gi is found above, since the layout and prices read from it.
		SetGoldInfo(dugout);
	}

	public virtual void SetGoldInfo(AssetBundle dugout)
	{

		for (int i = 0; i < goldInfos.Length; i++) 
		{
			goldInfos[i] = new GoldInfo();

			// Icons step right by 12% of the width and are squares 12% of the height on a side; at
			// 960x640 icon 0 sits at x=144 and icon 5 at x=720. Each price rect starts 5% of the
			// width further left and is 10% of the width wider, so its centre lines up with its
			// icon.
			goldInfos[i].rcIcon = new Rect(gi.width*0.15f + i*gi.width*0.12f, gi.height*0.43f, gi.height*0.12f, gi.height*0.12f);
			goldInfos[i].rcPrice = new Rect(gi.width*0.1f + i*gi.width*0.12f, gi.height*0.55f, gi.height*0.12f + gi.width*0.1f, gi.height*0.06f);
		}


		// itemCode, as a string, names the icon texture in the dugout bundle; goodsCode goes to
		// the server in OnBuyGold, productID to popPurchaseDlg, goldPoint to the preselection in
		// ShowDlgGold, and price is only a label.
		goldInfos [0].itemCode = 14;
		goldInfos [0].goodsCode = 14;
		goldInfos [0].img = (Texture2D)dugout.Load (""+goldInfos [0].itemCode);
		goldInfos[0].productID = (gi.GetContentsIDType ()== 1 ) ? "hes_t500" : "hes_t500";
		goldInfos [0].goldPoint = 1000;
		goldInfos [0].price = !gi.IsLangKr() ? "$0.99" : "1,000원";		
		
		goldInfos [1].itemCode = 15;
		goldInfos [1].goodsCode = 15;
		goldInfos [1].img = (Texture2D)dugout.Load (""+goldInfos [1].itemCode);
		goldInfos [1].productID = (gi.GetContentsIDType ()== 1 ) ? "hes_t3000" : "hes_t3000";
		goldInfos [1].goldPoint = 6000;
		goldInfos [1].price = !gi.IsLangKr() ? "$4.99" : "3,000원";	

		goldInfos [2].itemCode = 16;
		goldInfos [2].goodsCode = 16;
		goldInfos [2].img = (Texture2D)dugout.Load (""+goldInfos [2].itemCode);
		goldInfos [2].productID = (gi.GetContentsIDType ()== 1 ) ? "hes_t7000" : "hes_t7000";
		goldInfos [2].goldPoint = 14000;
		goldInfos [2].price = !gi.IsLangKr() ? "$9.99" : "5,000원";	

		goldInfos [3].itemCode = 17;
		goldInfos [3].goodsCode = 17;
		goldInfos [3].img = (Texture2D)dugout.Load (""+goldInfos [3].itemCode);
		goldInfos [3].productID = (gi.GetContentsIDType ()== 1 ) ? "hes_t20000" : "hes_t20000";
		goldInfos [3].goldPoint = 40000;
		goldInfos [3].price = !gi.IsLangKr() ? "$24.99" : "10,000원";	

		goldInfos [4].itemCode = 18;
		goldInfos [4].goodsCode = 18;
		goldInfos [4].img = (Texture2D)dugout.Load (""+goldInfos [4].itemCode);
		goldInfos [4].productID = (gi.GetContentsIDType ()== 1 ) ? "hes_t50000" : "hes_t50000";
		goldInfos [4].goldPoint = 100000;
		goldInfos [4].price = !gi.IsLangKr() ? "$49.99" : "20,000원";	

		goldInfos [5].itemCode = 19;
		goldInfos [5].goodsCode = 19;
		goldInfos [5].img = (Texture2D)dugout.Load (""+goldInfos [5].itemCode);
		goldInfos [5].productID = (gi.GetContentsIDType ()== 1 ) ? "hes_t125000" : "hes_t125000";
		goldInfos [5].goldPoint = 225000;
		goldInfos [5].price = !gi.IsLangKr() ? "$99.99" : "30,000원";	
	}
	
	public virtual void ShowDlgGold(int needGold)
	{
		// The fade clock restarts unless a fade-in is already running, so a call during a fade-out
		// turns it back into a fade-in.
		if( fadeDir != 1 )
		{
		   fadeDir = 1;
		   fadeTime = Time.time;
		}

		showTitle = "Tokens BAR EXCHANGE";
		showTxt = gi.GetText(gi.TXT_CHOOSE_GOLD_BAR);

		isShow = true;
		gi.isInputAvail = false;		//// in process
		buyPushed = false;
		cancelPushed = false;
		startTime = -1;

		sfx.Play(play_sound.SFX_BUZZER_02);
		
		// Buttons are centred at one third and two thirds of the panel width and scaled by sc.
		rcBuy = new Rect(rcBack.x + rcBack.width*0.33f - btBuy.width*sc*0.5f, gi.height * 0.685f, btBuy.width*sc, btBuy.height*sc);
		rcCancel = new Rect(rcBack.x + rcBack.width*0.66f - btCancel.width*sc*0.5f, gi.height * 0.685f, btCancel.width*sc, btCancel.height*sc);

		// Picks the first package whose gold plus the user's gold is strictly more than needGold;
		// with 500 gold and needGold 3000, 1500 fails and 6500 passes, so index 1. If none passes,
		// the previous selection stays.
		for (int i = 0; i < goldInfos.Length; i++) 
		{
			if( (gi.curUser.GetGold() + goldInfos[i].goldPoint) > needGold){
				selectedGoldBar = i;
				break;
			}
		}
	}
	
	public virtual void HideDlgGold()
	{
		// isShow is not cleared here; DrawGUI clears it when the fade-out reaches zero alpha.
		if( !isShow || fadeDir == 2 )return;
		
		if( !gi.dlgNotify.IsShow() )gi.isInputAvail = true;
		
		fadeDir = 2;
		fadeTime = Time.time;
	}
	
	public virtual void Update()
	{
		// Clicks count only when fully faded in and before any button press, so one press cannot
		// be followed by another.
		if( !isShow || fadeDir != 0 )return;
		if( buyPushed || cancelPushed )return;
		
		Vector2 mPos = gi.GetMousePos();

		if (Input.GetMouseButtonDown (0)) 
		{
			if( rcBuy.Contains(mPos) )
			{
				buyPushed = true;
				gi.dlgChoiceNum = 1;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);
				
				// Clears input for the rest of the frame so the same click is not read again.
				Input.ResetInputAxes();
				
			}
			else if( rcCancel.Contains(mPos) )
			{
				cancelPushed = true;
				gi.dlgChoiceNum = 0;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_BUZZER_02);

				Input.ResetInputAxes();
			}

			// The package hit test runs on the same click as the buttons; a hit on either the icon
			// or its price selects it.
			for (int i = 0; i < goldInfos.Length; i++) 
			{
				if( goldInfos[i].rcIcon.Contains(mPos) || goldInfos[i].rcPrice.Contains(mPos) ){
					selectedGoldBar = i;
					sfx.Play(play_sound.SFX_BUTTON_02);
				}
			}
		}
	}

	/// <summary>
	/// Expects "itemNo|x|sign": "3|abc|xyz" gives item 3 and sign "xyz", and if nothing follows a
	/// second bar the whole text after the first is passed on. Without a bar, or with a non-numeric
	/// item, Remove or int.Parse throws.
	/// </summary>
	public virtual void AddCashItem(string empty){
		// str_ItemNo | data
		string str_ItemNo = empty.Remove(empty.IndexOf("|"));
		Debug.Log ("----------str_ItemNo------- AddCashItem() str_ItemNo : ["+str_ItemNo+"]");
		var data = empty.Substring(empty.IndexOf("|")+1);
		const int PURCHASE_COUNT = 22;
		int item_no = int.Parse (str_ItemNo);
		// Item numbers outside 0–21 are treated as a cancelled purchase.
		if (item_no < 0 || PURCHASE_COUNT <= item_no) 
		{	
			this.gameObject.SendMessage("PurchaseCancel", ""+item_no);
			Debug.Log ("empty ="+item_no);
		} 
		else 
		{
			var sign = data.Substring(data.IndexOf("|")+1);
			gameObject.SendMessage("PurchaseComplete", ""+sign);
		}
	}

	public virtual void PurchaseComplete(string data){
		IapData = data;
		isPID= true;
		isCancel = false;
	}
	
	/// <summary>
	/// Shows the cancel notice and waits until gi.isInputAvail is true again before releasing
	/// OnBuyGold into its cancel branch.
	/// </summary>
	public virtual IEnumerator PurchaseCancel( string pid){
		gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANCEL_PAY));
		while( !gi.isInputAvail ){
			yield return null;
		}
		
		isPID= true;
		isCancel = true;
	}

	/// <summary>
	/// Debug builds skip the store step and go straight to the server request; dlgChoiceNum ends as
	/// 0 on cancel or error and 1 on success.
	/// </summary>
	public virtual IEnumerator OnBuyGold()
	{
		GoldInfo 	info = goldInfos[selectedGoldBar];
		Debug.Log(" o. productID = "+info.productID.ToString());
		if( !Debug.isDebugBuild )
		{
			isPID = false;
			gi.isInputAvail = false;	
			this.SendMessage("popPurchaseDlg",info.productID);			
			
			// Polled once a frame until PurchaseComplete or PurchaseCancel sets isPID.
			while( !isPID ){
				yield return null;
			}			
			if( isCancel ){
				gi.dlgChoiceNum = 0;
				HideDlgGold();				
				yield break;
			}
		
		}	

		// Runs the request as a coroutine on the network component and resumes when it finishes; a
		// nonzero errCode aborts.
		yield return net.StartCoroutine_Auto(net.SendBuyUserGoods(info.goodsCode));
		if( net.errCode != 0 ){
			
			gi.dlgChoiceNum = 0;
			HideDlgGold();
			
			// The 0.3 s wait outlasts the 0.2 s fade-out before the error notice opens.
			yield return new WaitForSeconds(0.3f);
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			yield break;
		}
		
		gi.dlgChoiceNum = 1;
		net.UpdateDynamicAttrs();
		this.SendMessage("ShowBottomMenu");
		HideDlgGold();
	}

	public virtual void DrawGUI()
	{
		if( !isShow )return;
		
		// The half-alpha black backdrop is drawn except while fading out.
		if( fadeDir != 2 ){
			float bkTI = 0.5f;
			
			Color clr = GUI.color;
			clr.a = bkTI;
			GUI.color = clr;
			
			GUI.DrawTexture (new Rect(0, 0, gi.width, gi.height), black);
			
			
			int alpha = 1;
			clr = GUI.color;
			clr.a = alpha;
			GUI.color = clr;
		}
		
		if( fadeDir == 1 )
		{
			// Alpha climbs at 5 per second, reaching 0.5 after 0.1 s; Lerp clamps it to exactly 1
			// after 0.2 s, and only then does fadeDir return to 0 and Update accept clicks.
			float ti = Mathf.Lerp(0, 1.0f, (Time.time - fadeTime) * 5);
			Color clr = GUI.color;
			clr.a = ti;
			GUI.color = clr;
			
			if( GUI.color.a == 1 )fadeDir = 0;
		}
		else if( fadeDir == 2 )
		{
			float ti = Mathf.Lerp(1, 0, (Time.time - fadeTime) * 5);
			Color clr = GUI.color;
			clr.a = ti;
			GUI.color = clr;
			
			if( GUI.color.a == 0 ){
				fadeDir = 0;
				isShow = false;
			}
		}
		
		GUI.DrawTexture(rcBack, back);
		
		if( !string.IsNullOrEmpty( showTitle) )GUI.Label(new Rect(rcMsg.x, rcMsg.y + rcMsg.height*0.25f, rcMsg.width, rcMsg.height), showTitle, stTitle);
		GUI.Label(rcMsg, showTxt, stLabel);


		for (int i = 0; i < goldInfos.Length; i++) 
		{
			GUI.DrawTexture(goldInfos[i].rcIcon, goldInfos[i].img);

			GUI.Label(goldInfos[i].rcPrice, goldInfos[i].price, stPrice);

			if(selectedGoldBar == i)
				GUI.DrawTexture(new Rect(goldInfos[i].rcIcon.x-goldInfos[i].rcIcon.width*0.15f, goldInfos[i].rcIcon.y-goldInfos[i].rcIcon.height*0.3f, 
				                         goldInfos[i].rcIcon.width*0.8f, goldInfos[i].rcIcon.height*0.8f), checkImg);
		}
		
		
		
		// Over 0.125 s the effect grows from 1x to 2x the pressed button's size, centred on it,
		// while fading from 1 to 0; at 1/16 s it is 1.5x at half alpha.
		if( startTime > 0 )
		{
			float bT = Mathf.Lerp(1, 2, (Time.time - startTime) * 8);
			float aT = Mathf.Lerp(1, 0, (Time.time - startTime) * 8);
			
			Color clr = GUI.color;
			clr.a = aT;
			GUI.color = clr;
			
			Rect rc = (!buyPushed)? rcCancel : rcBuy;
			GUI.DrawTexture(new Rect(rc.x - (rc.width*bT - rc.width)/2, rc.y - (rc.height*bT - rc.height)/2, rc.width*bT, rc.height*bT), btEff);
			
			clr = GUI.color;
			clr.a = 1;
			GUI.color = clr;
			
			// Once the scale clamps to 2 the chosen action fires, and startTime = -1 keeps it from
			// firing twice.
			if( bT == 2 )
			{
				//// buy
				if( buyPushed ) this.SendMessage("OnBuyGold");
				else HideDlgGold();

				startTime = -1;
			}
		}
		
		// The pressed art stays until ShowDlgGold clears the flags.
		if( buyPushed )GUI.DrawTexture(rcBuy, btBuyA);
		else GUI.DrawTexture(rcBuy, btBuy);
		
		if( cancelPushed )GUI.DrawTexture(rcCancel, btCancelA);
		else GUI.DrawTexture(rcCancel, btCancel);
		
		// Alpha is put back to full so GUI drawn after this dialog in the same pass is not left
		// faded.
		int alpha1 = 1;
		Color clr1 = GUI.color;
		clr1.a = alpha1;
		GUI.color = clr1;
	}
}
