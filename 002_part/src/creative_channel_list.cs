/*
 * Shows five channel cards in a row that slide in from the right one after another, lets the
 * player tap a card whose slot is open for the current user's title, and plays a growing, fading
 * highlight over the picked card. LoadRes must run first: it resolves gi and sfx, loads textures,
 * and computes each card's resting rect and off-screen start x. ShowChannelList resets the
 * selection, staggers start times and fills availSlot, which Update and DrawCard index. Update
 * reports a tap through SendMessage, and DrawGUI, called on each GUI pass, runs the slide and
 * highlight animations.
 */
using UnityEngine;

[System.Serializable]
public class creative_channel_list : MonoBehaviour {
	private bool			isShow				= false;
	private bool			isSlideIn			= false;
	private bool			isSlideOut			= false;
	
	private int				activeIdx			= -1;
	
	private game_info		gi;
	private play_sound		sfx;
	
	private float			sc;
	/// <summary>
	/// Card backgrounds by state: 0 normal, 1 selected, 2 disabled, 3 the highlight overlay, which
	/// only the tap effect draws.
	/// </summary>
	private Texture2D[]		card				= new Texture2D[4];
	
	/// <summary>
	/// One entry per channel: startTime staggers each card's slide, posX holds its off-screen x and
	/// cardRect its resting place.
	/// </summary>
	private float[]			startTime			= new float[5];
	private int[]			posX				= new int[5];
	private Rect[]			cardRect			= new Rect[5];
	
	/// <summary>
	/// Negative means no highlight is running; DrawGUI animates only while this is above zero.
	/// </summary>
	private float			effStartTime		= -1;
	
	public static int		CHANNEL_A			= 0;
	public static int		CHANNEL_AA			= 1;
	public static int		CHANNEL_AAA			= 2;
	public static int		CHANNEL_MAJOR		= 3;
	public static int		CHANNEL_FREE		= 4;
	
	private GUIStyle		stDP				= new GUIStyle();
	private GUIStyle		stTitle				= new GUIStyle();
	
	/// <summary>
	/// Label images indexed [state][channel], in the same 0/1/2 state order as card.
	/// </summary>
	private Texture2D[][]	txt					= new Texture2D[][] { new Texture2D[5],new Texture2D[5],new Texture2D[5] };
	private string[]		titles				= new string[] { "Rising Star\n\nRookie","Key Batter\nMainPlayer\nRising Star","All Star\nCleanUp man\nKey Batter","GOD\nKing of Kings\nHomerun King\nMVP\nAll Star","All"};
	private string[]		dps					= new string[] { "DP 10","DP 20","DP 30","DP 40","DP 15" };
	
	/// <summary>
	/// One flag per channel, 1 where the current title may enter; only ShowChannelList sets it.
	/// </summary>
	private int[]			availSlot;
	
	public virtual void LoadRes () {
		gi		= (game_info)				GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		var fl	= (font_list)				GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		sfx		= (play_sound)				GameObject.Find("SFX").GetComponent(typeof(play_sound));
		sc	= gi.GetResourcesScale();

		card[0]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_no", typeof(Texture2D));
		card[1]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_pr", typeof(Texture2D));
		card[2]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_di", typeof(Texture2D));
		card[3]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_eff", typeof(Texture2D));
		
		txt[0][0]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_a_no", typeof(Texture2D));
		txt[0][1]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_aa_no", typeof(Texture2D));
		txt[0][2]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_aaa_no", typeof(Texture2D));
		txt[0][3]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_Major_no", typeof(Texture2D));
		txt[0][4]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_Free_no", typeof(Texture2D));
		txt[1][0]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_a_ov", typeof(Texture2D));
		txt[1][1]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_aa_ov", typeof(Texture2D));
		txt[1][2]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_aaa_ov", typeof(Texture2D));
		txt[1][3]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_Major_ov", typeof(Texture2D));
		txt[1][4]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_Free_ov", typeof(Texture2D));
		txt[2][0]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_a_di", typeof(Texture2D));
		txt[2][1]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_aa_di", typeof(Texture2D));
		txt[2][2]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_aaa_di", typeof(Texture2D));
		txt[2][3]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_Major_di", typeof(Texture2D));
		txt[2][4]	= (Texture2D)Resources.Load("gui/lobby/Sub_Channel_btn_Free_di", typeof(Texture2D));
		
		////////////////////////
		
		var ri	= 0;
		var bt	= card[0];
		var w	= bt.width*sc;
		var h	= bt.height*sc;
		// ri is the gap between cards; at 0 the five cards touch and m centres the row. For a
		// 1280-wide screen and cards 200 wide, m is 640 - 500 = 140, so the cards rest at x 140,
		// 340, 540, 740 and 940.
		var m	= gi.width*0.5f - w*5*0.5f - ri*4*0.5f;
		
		for (var i=0;i<cardRect.Length;i++) {
			cardRect[i]	= new Rect(m+i*w+(i <= 0 ? 0 : ri*i),gi.height*0.165f,w,h);
			// Every card is shifted by the same amount, so card 0 starts at the right screen edge
			// and the row keeps its spacing off screen: with the numbers above the shift is 1280 -
			// 140 = 1140, giving start x 1280, 1480 and so on.
			posX[i]		= (int)(cardRect[i].x+(gi.width-cardRect[0].x));
		}

		stDP.alignment			= TextAnchor.MiddleCenter;
		stDP.normal.textColor	= new Color(1,0.4235f,0.4235f);
		stDP.font				= gi.height > 320 ? fl.font16 : fl.font12;

		stTitle.alignment		= TextAnchor.MiddleCenter;
		stTitle.normal.textColor= new Color(0.45f,0.45f,0.45f);
		stTitle.font			= gi.height > 320 ? fl.font16 : fl.font12;

	}

	public virtual void IsShowChannel (bool boo) {
		isShow	= boo;
	}

	public virtual void ShowChannelList () {
		isShow			= true;
		isSlideIn		= true;
		isSlideOut		= false;
		activeIdx		= -1;
		effStartTime	= -1;
		
		// Card i starts 0.1 s after card i-1, so the row arrives left to right.
		for (var i=0;i<posX.Length;i++) startTime[i] = Time.time+i*0.1f;
		
		sfx.Play(play_sound.SFX_SLIDE_01);
		
		var callTitle	= gi.curUser.callTitle;

		// A title matching none of these leaves availSlot as it was after the previous call; the
		// last channel is open to every listed title.
		if (callTitle == "Rookie")					availSlot = new int[] {1,0,0,0,1};
		else if (callTitle == "Rising Star")		availSlot = new int[] {1,1,0,0,1};
		else if (callTitle == "Main Player")		availSlot = new int[] {0,1,0,0,1};
		else if (callTitle == "Key Batter")			availSlot = new int[] {0,1,1,0,1};
		else if (callTitle == "CleanUp man")		availSlot = new int[] {0,0,1,0,1};
		else if (callTitle == "All Star")			availSlot = new int[] {0,0,1,1,1};
		else if (callTitle == "MVP")				availSlot = new int[] {0,0,0,1,1};
		else if (callTitle == "Homerun King")		availSlot = new int[] {0,0,0,1,1};
		else if (callTitle == "King of Kings")		availSlot = new int[] {1,1,1,1,1};
		else if (callTitle == "GOD")				availSlot = new int[] {1,1,1,1,1};
	}
	
	public virtual void HideChannelList () {
		isSlideOut	= true;
		isSlideIn	= false;
		// Delays are reversed for the slide-out: card 4 starts 0.05 s from now and card 0 starts
		// last, at 0.25 s, so the row leaves right to left.
		for (var i=0;i<posX.Length;i++) startTime[i] = Time.time+posX.Length*0.05f-i*0.05f;
	}
	
	public virtual void Update() {
		// Taps are ignored once a card is picked, so only one channel is chosen per
		// ShowChannelList, the only place activeIdx is cleared.
		if (!isShow || !gi.isInputAvail || activeIdx >= 0 || isSlideIn || isSlideOut)	return;
		
		if (Input.GetMouseButtonDown(0)) {
			var panP	= gi.GetMousePos();
			
			for (var i=0;i<5;i++) {
				if (availSlot[i] != 1)	continue;

				if (cardRect[i].Contains(panP)) {
					activeIdx		= i;
					effStartTime	= Time.time;
					
					sfx.Play(play_sound.SFX_BUTTON_03);
					
					// SendMessage calls OnClickedChannel with the chosen index on the components
					// of this GameObject.
					SendMessage("OnClickedChannel",activeIdx);
				}
			}
		}
	}

	public virtual void DrawCard (int x,int y,int idx) {
		var i	= 0;
		if (availSlot[idx] == 0)	i = 2;
		// Disabled overrides normal, and selected overrides both; i picks both the background and
		// the label row.
		if (activeIdx == idx)		i = 1;
		
		var btex	= (Texture2D)txt[i][idx];
		
		GUI.DrawTexture(new Rect(x,y,cardRect[idx].width,cardRect[idx].height),	card[i]);
		// The label image keeps its own scaled height but is stretched to the card's width.
		GUI.DrawTexture(new Rect(x,y+cardRect[idx].height*0.17f,cardRect[idx].width,btex.height*sc),btex);

		GUI.Label(new Rect(x,y+cardRect[idx].height*0.35f,cardRect[idx].width,cardRect[idx].height*0.15f),dps[idx],stDP);
		GUI.Label(new Rect(x,y+cardRect[idx].height*0.5f,cardRect[idx].width,cardRect[idx].height*0.5f),titles[idx],stTitle);		
	}
	
	public virtual void DrawGUI() {
		if (!isShow)	return;
		
		if (isSlideIn) {
			for (var i=0;i<5;i++) {
				if (startTime[i] > Time.time)	continue;
				
				// Lerp from the fixed start x at four times the elapsed seconds reaches the
				// resting x after 0.25 s and is clamped there.
				var movX	= Mathf.Lerp(posX[i],cardRect[i].x,(Time.time-startTime[i])*4);
				DrawCard((int)movX,(int)cardRect[i].y,i);
				
				// Only card 4, the last to start, ends the slide-in, because every earlier card
				// has finished by then.
				if (movX == cardRect[i].x && i == 4)	isSlideIn	= false;
			}
		}
		else if (isSlideOut) {
			for (var i=0;i<5;i++) {
				// Cards whose delay has not yet passed stay drawn at rest.
				if (startTime[i] > Time.time) {
					DrawCard((int)cardRect[i].x,(int)cardRect[i].y,i);
					continue;
				}
	
				var movX	= Mathf.Lerp(cardRect[i].x,posX[i],(Time.time-startTime[i])*8);
				DrawCard((int)movX,(int)cardRect[i].y,i);
				
				// Card 0 leaves last, so its arrival off screen, 0.125 s after its start, ends the
				// slide-out and hides the list.
				if (i == 0 && movX == posX[i]) {
					isSlideOut	= false;
					isShow		= false;
				}
					
			}
		}
		else {
			for (var i=0;i<5;i++)	DrawCard((int)cardRect[i].x,(int)cardRect[i].y,i);
		}
		
		if (activeIdx >= 0 && effStartTime > 0) {
			// Over the 0.125 s after the tap, the overlay doubles in size while fading from opaque
			// to clear.
			var s	= Mathf.Lerp(1.0f,2.0f,(Time.time-effStartTime)*8);
			var a	= Mathf.Lerp(1.0f,0.0f,(Time.time-effStartTime)*8);
	
			var oldA			= GUI.color.a;
			var color			= GUI.color;
			color.a				= a;
			GUI.color			= color;
			
			// Subtracting half of the extra width and height keeps the enlarged overlay centred on
			// the card.
			GUI.DrawTexture(new Rect(cardRect[activeIdx].x-(cardRect[activeIdx].width*s-cardRect[activeIdx].width)/2,
									 cardRect[activeIdx].y-(cardRect[activeIdx].height*s-cardRect[activeIdx].height)/2,
									 cardRect[activeIdx].width*s,
									 cardRect[activeIdx].height*s),card[3]);
			
			color				= GUI.color;
			color.a				= oldA;
			GUI.color			= color;
			
			// Lerp clamps at 2, so this stops the effect once it has run its course; activeIdx
			// stays set.
			if (s == 2.0f)	effStartTime = -1;
		}
	}
}
