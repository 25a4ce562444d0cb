/*
 * Shows five channel cards that slide in from the right edge, one after another, and lets the
 * player click one that is available. LoadRes must run first: it sets up the shared objects, the
 * textures and the card layout that every other method reads. ShowChannelList starts the slide-in
 * and marks every card unavailable, so SetAvailChannel has to come after it. Update turns a click
 * into activeIdx and the OnClickedChannel message. DrawGUI draws the slide-in, the slide-out, the
 * resting row and the expanding highlight on the chosen card.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class gui_channel_list : MonoBehaviour {
	// 入口券等級
	static public int CHANNEL_A;	//	 0 初心者
	static public int CHANNEL_AA = 1;	//	 1 中級者
	static public int CHANNEL_AAA  =2;	//	 2 上級者
	static public int CHANNEL_MAJOR  =3;	//	 3 黒いボール
	static public int CHANNEL_FREE  =4;	//	 4 自由通行券
	static public int CHANNEL_MAX  =5;	//	 5 チャネルの最大値

	bool isShow = false;
	bool isSlideIn = false, isSlideOut = false;
	int activeIdx = -1;	// 選択されているチェネル
	
	game_info gi;
	play_sound sfx;
	float sc;
	float[] startTime = new float[5];
	int[] posX = new int[5];
	Rect[] cardRect = new Rect[5];
	
	float 	effStartTime = -1;
	
	/// <summary>
	/// Frame textures indexed by state: 0 normal, 1 pressed, 2 disabled, 3 the highlight drawn over
	/// the chosen card.
	/// </summary>
	Texture2D[] card = new Texture2D[4];
	
	/// <summary>
	/// Three arrays of five label textures, using the same state index as card (0 normal, 1
	/// pressed, 2 disabled) and then the channel index.
	/// </summary>
	Array txt = new Array(new object[] {new Array(5), new Array(5), new Array(5)});
	
	GUIStyle stDP = new GUIStyle();
	GUIStyle stTitle = new GUIStyle();
	
	string[] titles = new string[] {"Rising Star\n\nRookie", 
			"Key Batter\nMainPlayer\nRising Star", 
			"All Star\nCleanUp man\nKey Batter",
			"GOD\nKing of Kings\nHomerun King\nMVP\nAll Star",
			"All"};
	string[] dps = new string[] {"DP 10", "DP 20", "DP 30", "DP 40", "DP 15"};

	
	byte[] availSlot;

	
	public virtual void LoadRes(AssetBundle ab) {
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		
		sc = gi.GetScale();
		

		card[0] = (Texture2D)ab.Load("Sub_Channel_btn_no", typeof(Texture2D));
		card[1] = (Texture2D)ab.Load("Sub_Channel_btn_pr", typeof(Texture2D));
		card[2] = (Texture2D)ab.Load("Sub_Channel_btn_di", typeof(Texture2D));
		card[3] = (Texture2D)ab.Load("Sub_Channel_btn_eff", typeof(Texture2D));
		
		Array ar;
		ar = (Array)txt[0];
		ar[0] = (Texture2D)ab.Load("Sub_Channel_btn_a_no", typeof(Texture2D));
		ar[1] = (Texture2D)ab.Load("Sub_Channel_btn_aa_no", typeof(Texture2D));
		ar[2] = (Texture2D)ab.Load("Sub_Channel_btn_aaa_no", typeof(Texture2D));
		ar[3] = (Texture2D)ab.Load("Sub_Channel_btn_Major_no", typeof(Texture2D));
		ar[4] = (Texture2D)ab.Load("Sub_Channel_btn_Free_no", typeof(Texture2D));
		
		ar = (Array)txt[1];
		ar[0] = (Texture2D)ab.Load("Sub_Channel_btn_a_ov", typeof(Texture2D));
		ar[1] = (Texture2D)ab.Load("Sub_Channel_btn_aa_ov", typeof(Texture2D));
		ar[2] = (Texture2D)ab.Load("Sub_Channel_btn_aaa_ov", typeof(Texture2D));
		ar[3] = (Texture2D)ab.Load("Sub_Channel_btn_Major_ov", typeof(Texture2D));
		ar[4] = (Texture2D)ab.Load("Sub_Channel_btn_Free_ov", typeof(Texture2D));

		ar = (Array)txt[2];
		ar[0] = (Texture2D)ab.Load("Sub_Channel_btn_a_di", typeof(Texture2D));
		ar[1] = (Texture2D)ab.Load("Sub_Channel_btn_aa_di", typeof(Texture2D));
		ar[2] = (Texture2D)ab.Load("Sub_Channel_btn_aaa_di", typeof(Texture2D));
		ar[3] = (Texture2D)ab.Load("Sub_Channel_btn_Major_di", typeof(Texture2D));
		ar[4] = (Texture2D)ab.Load("Sub_Channel_btn_Free_di", typeof(Texture2D));
		
		Texture2D t = card[0];
	
		float cw = t.width * sc, ch = t.height * sc;
		int spacing = 0;
		
		// Screens narrower than 16:10 get cards 10% narrower so the row still fits; 480x320 gives
		// 1.5, so it shrinks.
		if(UnityScript.Lang.UnityBuiltins.parseFloat(gi.width) / UnityScript.Lang.UnityBuiltins.parseFloat(gi.height) < 1.6f) cw *= 0.9f;
		
		// Centers a row of five cards; with width 960 and cw 180 this gives 480 - 450 = 30.
		float startX = gi.width * 0.5f - cw * 5 * 0.5f - (spacing * 4) * 0.5f;
		
		for(int i = 0; i < cardRect.Length; i++) {
			cardRect[i] = new Rect(startX + i * cw + (i <= 0 ? 0 : spacing * i), gi.height * 0.165f, cw, ch);
			// Moves every card right by the same amount, so card 0 starts exactly at the right
			// screen edge; with startX 30 and width 960, card 0 starts at 960 and card 1 at 1140.
			posX[i] = (int)(cardRect[i].x + (gi.width - cardRect[0].x));
		}
		
		stDP.alignment = TextAnchor.MiddleCenter;
		stDP.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		stDP.font = (gi.height > 320 ? fl.font16 : fl.font10);
		
		stTitle.alignment = TextAnchor.MiddleCenter;
		stTitle.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		stTitle.font = (gi.height > 320 ? fl.font16 : fl.font10);
	}
	
	public virtual void IsShowChannel(bool boo) { isShow = boo; }
	
	public virtual void ShowChannelList() {
		isShow = true;
		isSlideIn = true;
		isSlideOut = false;
		activeIdx = -1;
		effStartTime = -1;

		for(var i = 0; i < posX.Length; i++)
			startTime[i] = Time.time + i * 0.1f;
		sfx.Play(play_sound.SFX_SLIDE_01);				
		
		// Resets every slot to 0, which draws all cards disabled and blocks clicks until
		// SetAvailChannel supplies real values.
		availSlot = new byte[CHANNEL_MAX];
		for(int i = 0; i < CHANNEL_MAX; i++)
			availSlot[i] = 0;
	}
	
	// チェネルの中身から利用可能なチャネルを選択
	public virtual void SetAvailChannel(byte[] channels) { availSlot = channels; }
	
	// チェネルの名称設定
	public virtual void SetChannelDescInfo(ChannelDescInfo[] infos) {
		for(int i = 0; i < CHANNEL_MAX; i++) {
			ChannelDescInfo info = infos[i];
			// A range that covers every entry of callTitles collapses to "All" instead of listing
			// each title.
			if(info.titleMin == 0 && info.titleMax == gi.callTitles.Length - 1)
				titles[i] = "All";
			else {
				if(i == 0 && (info.titleMin < 0 || info.titleMin >= gi.callTitles.Length)) {
					titles[i] = "Lv. 1 ~ 5";
				} else {
					titles[i] = "";
					// Joins the titles from titleMin to titleMax, one per line, with no newline
					// after the last one.
					for(byte j = info.titleMin; j <= info.titleMax; j++) {
						titles[i] += gi.callTitles[j];
						if(j != info.titleMax) titles[i] += "\n"; 
					}
				}
			}
			dps[i] = "DP " + info.dpWin;
		}
	}
	
	public virtual void HideChannelList() {
		isSlideOut = true;
		isSlideIn = false;
		for(var i = 0; i < posX.Length; i++)
			startTime[i] = Time.time + (posX.Length * 0.05f - i * 0.05f);
	}
	
	public virtual void Update() {
		// Clicks are ignored while either slide runs and once a card is chosen; activeIdx stays
		// set until ShowChannelList resets it.
		if(!isShow || !gi.isInputAvail || activeIdx >= 0 || isSlideIn || isSlideOut) return;
		if(!Input.GetMouseButtonDown(0)) return;
		
		Vector2 p = gi.GetMousePos();
		
		for(var i = 0; i < CHANNEL_MAX; i++) {
			if(availSlot[i] == 1 && cardRect[i].Contains(p)) {
				activeIdx = i;
				effStartTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_03);
				// SendMessage reaches every component on this GameObject that has an
				// OnClickedChannel method, passing the channel index.
				SendMessage("OnClickedChannel", activeIdx);
			}
		}
	}
	
	public virtual void DrawCard(int x, int y, int idx) {
		int a = 0;
		
		if(availSlot[idx] == 0) a = 2;		// チャネル（無視）
		// Checked after the disabled test, so the pressed look wins over the disabled one.
		if(activeIdx == idx) a = 1;			// チャネル（押す）

		Array zz = (Array)txt[a];
		Texture2D t2 = (Texture2D)zz[idx];
		
		GUI.DrawTexture(new Rect(x, y, cardRect[idx].width, cardRect[idx].height), card[a]);

		// チャネル追加（チャネルの名称）
		GUI.DrawTexture(new Rect(x, y + cardRect[idx].height * 0.17f, cardRect[idx].width, t2.height * sc), t2);
		GUI.Label(new Rect(x, y + cardRect[idx].height * 0.35f, cardRect[idx].width, cardRect[idx].height * 0.15f), dps[idx], stDP);
		GUI.Label(new Rect(x, y + cardRect[idx].height * 0.5f, cardRect[idx].width, cardRect[idx].height * 0.5f), titles[idx], stTitle);
	}
	
	public virtual void DrawGUI() {
		if(!isShow) return;
		
		if(isSlideIn) {
			for(var i = 0; i < 5; i++) {
				if(startTime[i] > Time.time) continue;
				
				// Mathf.Lerp clamps its factor to 0..1, so each card takes 0.25 s and then stays
				// at exactly cardRect.x, which makes the equality check below hold.
				float x = Mathf.Lerp(posX[i], cardRect[i].x, (Time.time - startTime[i]) * 4);
				DrawCard((int)x, (int)cardRect[i].y, i);
				
				// Card 4 starts last, so the slide-in is over once it has landed.
				if(x == cardRect[i].x && i == 4) isSlideIn = false;
			}
		} else if(isSlideOut) {
			for(int i = 0; i < 5; i++) {
				// Cards whose start time has not come yet stay drawn where they rest.
				if(startTime[i] > Time.time) DrawCard((int)cardRect[i].x, (int)cardRect[i].y, i);
				else {
					float x = Mathf.Lerp(cardRect[i].x, posX[i], (Time.time - startTime[i]) * 8);
					DrawCard((int)x, (int)cardRect[i].y, i);
					if(i == 0 && x == posX[i]) {isSlideOut = false; isShow = false;}
				}
			}
		} else {
			for(int i = 0; i < 5; i++)
				DrawCard((int)cardRect[i].x, (int)cardRect[i].y, i);
		}
		
		if(activeIdx >= 0 && effStartTime > 0) {
			// This local sc hides the scale field; over 0.125 s the highlight grows from 1x to 2x
			// around the card's center while its alpha goes from 1 to 0.
			float sc = Mathf.Lerp(1, 2, (Time.time - effStartTime) * 8);
			float a = Mathf.Lerp(1f, 0, (Time.time - effStartTime) * 8);
			float alpha = GUI.color.a;
			Color c;
			c = GUI.color;
			c.a = a;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(cardRect[activeIdx].x - (cardRect[activeIdx].width * sc - cardRect[activeIdx].width) / 2, cardRect[activeIdx].y - (cardRect[activeIdx].height * sc - cardRect[activeIdx].height) / 2, 
				cardRect[activeIdx].width * sc, cardRect[activeIdx].height * sc), card[3]);

			Color c2;
			c2 = GUI.color;
			c2.a = alpha;
			// Puts back the alpha saved earlier so the transparency does not carry over to GUI
			// drawn later.
			GUI.color = c2;
			
			// Lerp reaches exactly 2 once it is clamped, and setting -1 then fails the
			// effStartTime > 0 test, so the highlight stops.
			if(sc == 2) {
				effStartTime = -1;
			}
		}
	}
}
