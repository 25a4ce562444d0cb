/*
 * Shows a world ranking as an immediate-mode GUI panel. The first entry is drawn large at the top,
 * and the rest go into a vertically draggable scroll view with rank, flag, honor icons, title,
 * name and DP. LoadRes loads textures and lays out rects, ShowListWorld builds the text styles,
 * and ExtractRanking copies gi.listRanking into string arrays while revealing one row every 0.1 s.
 * Update runs the drag, release glide and snap-to-row only after every row is revealed, and
 * DrawGUI draws the panel from the shared scrollPosition, so it must run in a GUI pass. The user's
 * own row is found by name while drawing, and its index steers how far the reveal keeps scrolling.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Random=UnityEngine.Random;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Extensions = UnityScript.Lang.Extensions;


/// <summary>
/// Call order matters. SetTopMenu must run before LoadRes because rcContenc reads topMenuHeight.
/// LoadRes must run before ShowListWorld because the styles read gi. ShowListWorld must run before
/// DrawGUI draws rows, because the GUIStyle fields stay null until then.
/// </summary>
[System.Serializable]
	public class rank_list_world : MonoBehaviour {
	private game_info gi  = null;
	private font_list fl  = null;
	private play_sound sfx = null;
	//Texture
	private Texture2D[] btSideNation;
	private Texture2D btContenc;
	private Texture2D[] btRival;
	private Texture2D btScrollLine;	
	private Texture2D btHonorBg;
	private Texture2D[] btHonor;
	private Texture2D btEvent;
	private Texture2D btEventMy;	
	private Texture2D btTenten;
	//Rect
	private Rect rcBG;
	private Rect rcBackSlot;
	private Rect rcSideNation;
	private Rect rcContenc;	
	private Rect rcRival;
	private Rect rcScrollLine;
	private Rect rcEvent;
	private Rect rcHonor;
	private Rect rcTenten;
	private float effectStartTime = 0;
	private float cursorStartTime = 0;
	private float scrollStartTime = 0;
	private float scrollStartTime_1 = 0;
	private float halfStartTime = 0;
	private float autoStartTime = 0;

	private float scale = 0;
	private float startTime = 0;

	private bool isShow = false;
	private bool isSlideIn = false;
	private bool isSlideOut = false;

	private int slideX = 0;

	private bool isKeyBlock = false;

	/// <summary>
	/// Flattened honor data built by SetupWorldHonorIconList. num3 holds each nonzero honor value,
	/// listNum holds the slot (0 to 5) it came from, and subNum[i] up to subNum[i+1] bounds entry
	/// i's run.
	/// </summary>
	public int[] num3 ;
	public int listAdd = 0;
	public int[] listNum ;
	public int[]subNum;

	private GUIStyle nameSSt;
	private GUIStyle numSt;
	private GUIStyle numLSt;
	private GUIStyle nameSt;
	private GUIStyle nameSt_title_16;
	private GUIStyle nameSt_title_19;
	private GUIStyle nameLSt;
	private GUIStyle nameLSt_16;
	private GUIStyle nameLSt_24;
	private GUIStyle homerunSt;
	
	private Texture2D nationFlag;

	private string callTitle="";
	private int win = 0;
	private int lose = 0;
	private int exp = 0;
	private int gold = 0;

	private Color color = new Color( 0.286f, 0.286f, 0.286f);
	private float rivalNum = 0;

	private Vector2 scrollPosition = Vector2.zero;	
	Rect cursorPosition;
	bool faceClick = false;
	Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// Despite the X in their names, these drag fields hold vertical values: mouse Y at press,
	/// scrollPosition.y at drag start, and the dragged y.
	/// </summary>
	private float DownPosX;
	private float DownScrollPosX ;
	private float moveRangeX ;
	private float moveTime ;
	private float MoveScrollX ;	
	bool isScrollDragFlag = false;
	bool isScrollClickButton = false;				
	bool isScrollMoveSlide = false;
	bool isScrollhalfSlide = false;
	bool isScrollSelectCharSlide = false;	
	float myCharNum = 10;
	/// <summary>
	/// Number of rows ExtractRanking has revealed so far; scrolling limits and drawing use this
	/// rather than the full list length.
	/// </summary>
	int scrollTotal_Length =0;
	/// <summary>
	/// Rows visible at once; the scroll limits are multiples of rcBackSlot.height times this.
	/// </summary>
	int scrollView_Length =7;
	/// <summary>
	/// Set true when a drag lands between 0 and
	/// rcBackSlot.height*(scrollTotal_Length-scrollView_Length), and false when it ran past either
	/// end; the release glide picks its formula from it.
	/// </summary>
	bool isScrollOutLine = false;
	public static int ACTIVE_NONE=-1;
	public static int ACTIVE_RIVAL=0;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float loopStartTime=0;
	private bool isLoading = false;
	private float eventTime = 0;
	private float randTime = 0;
	private float sp = 0;
	private float ap = 0;	
	/// <summary>
	/// Length of the DrawEventCursor step cycle; Event_y counts up to this value and wraps to 0.
	/// </summary>
	private int delay=100;
	/// <summary>
	/// Index of the current user's entry, set by DrawRankView when a drawn row's name matches
	/// gi.curUser.name; -1 until then.
	/// </summary>
	private int userRank = -1; 	
	/// <summary>
	/// Row that ExtractRanking keeps at the bottom of the view while revealing.
	/// </summary>
	private int scrollList;
	private float topMenuHeight;

	private string[] rankDP;
	private string[] rankName;
	private string[] rankRanking;
	private string[] rankTitle;
	private int Event_y = 0;
	private bool isEvent = false;

	/// <summary>
	/// Finds the objects named SFX and GameInfo, so both must exist. Rects are sized by
	/// gi.GetScale(), except rcTenten, which scales by gi.height/800 and is centred across
	/// rcBackSlot; with gi.height 1600 it draws at twice its pixel size.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab){
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
					
		btSideNation = new Texture2D[2];
		btSideNation[0] = (Texture2D) ab.Load("Rank_Btn_WorldRank_no", typeof(Texture2D));
		btSideNation[1] = (Texture2D) ab.Load("Rank_Btn_WorldRank_pr", typeof(Texture2D));

		btContenc = (Texture2D) ab.Load("Rank_TotalRank_Contenc", typeof(Texture2D));
		
		btRival = new Texture2D[2];
		btRival[0] = (Texture2D) ab.Load("Rank_Btn_Rival_no", typeof(Texture2D));
		btRival[1] = (Texture2D) ab.Load("Rank_Btn_Rival_pr", typeof(Texture2D));
		
		btScrollLine = (Texture2D) ab.Load("Rank_Bg_Line1", typeof(Texture2D));
		btHonorBg = (Texture2D) ab.Load("honor_bg", typeof(Texture2D));

		btEvent = (Texture2D) Resources.Load("gui/white", typeof(Texture2D));
		btEventMy = (Texture2D) ab.Load("Rank_TotalRank_Top_r", typeof(Texture2D));					
		
		btTenten= (Texture2D) Resources.Load("gui/Rank_tenten", typeof(Texture2D));

		scale = gi.GetScale();		

		float scaleH = (float)gi.height/800;
		
		print("scale ==  "+scale);
	
		rcBG = new Rect(0,0,gi.width,gi.height);

		rcContenc = new Rect(rcBG.x+rcBG.width*0.01f,rcBG.y+topMenuHeight+rcBG.height*0.015f,btContenc.width*scale*0.9f,btContenc.height*scale);
		rcBackSlot = new Rect(rcBG.x+rcBG.width*0.01f,rcBG.y+rcBG.height*0.45f ,gi.width*0.78f,rcBG.height*0.078f);		
		rcRival = new Rect(rcBG.x+rcBG.width*0.717f,rcBackSlot.y,btRival[0].width*scale,btRival[0].height*scale);
		rcScrollLine = new Rect(rcBG.x+rcBG.width*0.03f,rcBG.y+rcBG.height*0.5f ,btScrollLine.width*scale,(int)(btScrollLine.height*scale));
		rcSideNation = new Rect(gi.width*0.8f,rcBG.y+gi.height*0.67f,btSideNation[0].width*scale,btSideNation[0].height*scale);	
		rcHonor = new Rect(0,0,btHonorBg.width*scale,btHonorBg.height*scale);	
		rcEvent = new Rect(0,0,rcBackSlot.width, rcBackSlot.height);
		rcTenten = new Rect(rcBackSlot.x+(rcBackSlot.width-btTenten.width*scaleH)*0.5f,rcBackSlot.y*0.03f,btTenten.width*scaleH,btTenten.height*scaleH);	


		callTitle=" Special One";
		win= Random.Range(0,1000);
		lose= Random.Range(0,1000);		
		exp = Random.Range(0,1000000);
		gold = Random.Range(0,1000000);
	}
		
	
	public virtual void SetTopMenu( float idx){
		topMenuHeight = idx;
	}

	public virtual void LoadTexture2D( Texture2D[] ab){
		this.btHonor  = ab;
	}
	
	/// <summary>
	/// Coroutine that rebuilds every text style, choosing the larger font when gi.height exceeds
	/// 320. It sets isLoading so DrawGUI holds back until its timer from loopStartTime completes,
	/// but loopStartTime is only refreshed after the 0.2 s pause.
	/// </summary>
	public virtual IEnumerator ShowListWorld(){
		fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		nameSSt = new GUIStyle(); nameSSt.alignment = TextAnchor.LowerCenter;   nameSSt.normal.textColor = new Color( 0.286f,0.286f,0.286f); 	nameSSt.font = (gi.height>320? fl.font16:fl.font10);
		numSt = new GUIStyle();  numSt.alignment =TextAnchor.LowerCenter;       numSt.normal.textColor = new Color( 0.286f,0.286f,0.286f); 		numSt.font = (gi.height>320? fl.font24:fl.font12);
		numLSt = new GUIStyle(); numLSt.alignment = TextAnchor.LowerCenter;     numLSt.normal.textColor = new Color( 0.921f,0.172f,0.196f);		numLSt.font = (gi.height>320?   fl.font48:fl.font16);
		nameSt = new GUIStyle(); nameSt.alignment = TextAnchor.LowerLeft;      nameSt.normal.textColor = new Color( 0.85f,0.85f,0.85f); 		nameSt.font = (gi.height>320?fl.font24:fl.font16);
		nameSt_title_16 = new GUIStyle(); nameSt_title_16.alignment = TextAnchor.LowerCenter;     nameSt_title_16.normal.textColor = new Color( 0.85f,0.85f,0.85f); nameSt_title_16.font = (gi.height>320?fl.font16:fl.font10);
		nameSt_title_19 = new GUIStyle(); nameSt_title_19.alignment = TextAnchor.LowerCenter;     nameSt_title_19.normal.textColor = new Color( 0.85f,0.85f,0.85f); nameSt_title_19.font = (gi.height>320?fl.han19:fl.han12);
		nameLSt = new GUIStyle(); nameLSt.alignment = TextAnchor.LowerLeft;    nameLSt.normal.textColor = new Color( 1f,0.73f,0f);   			nameLSt.font = (gi.height>320?fl.font24:fl.font16);
		nameLSt_16 = new GUIStyle(); nameLSt_16.alignment = TextAnchor.LowerLeft;    nameLSt_16.normal.textColor = new Color( 1f,0.73f,0f);   	nameLSt_16.font = (gi.height>320?fl.font16:fl.font10);
		nameLSt_24 = new GUIStyle(); nameLSt_24.alignment = TextAnchor.LowerLeft;    nameLSt_24.normal.textColor = new Color( 1f,0.73f,0f);   	nameLSt_24.font = (gi.height>320?fl.font24:fl.font16);		
		homerunSt = new GUIStyle(); homerunSt.alignment = TextAnchor.LowerLeft;   homerunSt.normal.textColor = new Color( 0.05f,0.443f,0.529f); homerunSt.font = (gi.height>320?fl.font16:fl.font10);


		isLoading= true;
		isEvent = true;
		scrollTotal_Length = 0;
		delay = 100;
		yield return new WaitForSeconds(0.2f);
		loopStartTime = Time.time;
	}

	/// <summary>
	/// Example: if entry 0 has honors {0,3,0,5,0,0}, then num3 starts {3,5}, listNum starts {1,3},
	/// subNum[0] is 0 and subNum[1] is 2. The arrays are sized idx*6 so every slot of every entry
	/// can fit, and subNum has idx+1 items so the last entry's end offset exists.
	/// </summary>
	public virtual void  SetupWorldHonorIconList(int idx ){
		num3 = new int[idx*6];
		listNum = new int[idx*6];
		subNum = new int[idx + 1 ];
		listAdd = 0;
		
		for (int i = 0; i < idx; i++){	
			subNum [i] = listAdd;
			for (int j = 0; j < 6; j++){
				if (gi.listRanking[i].honor[j] > 0) {
					num3[listAdd] = gi.listRanking[i].honor[j];
					listNum[listAdd] = j;
					listAdd ++;
				} 
			} 
			subNum [i + 1] = listAdd;
		}
	}

	/// <summary>
	/// Coroutine that fills the display strings for all entries, then raises scrollTotal_Length by
	/// one every 0.1 s. The drawing code only shows revealed rows, so this produces a row-by-row
	/// reveal.
	/// </summary>
	public virtual IEnumerator ExtractRanking(){
		if(gi.listRanking != null){
			SetupWorldHonorIconList ( gi.listRanking.Length);			
			rankDP = null;
			rankName = null;
			rankRanking = null;
			rankTitle = null;
			rankDP = new string[gi.listRanking.Length];
			rankName =  new string[gi.listRanking.Length];
			rankRanking =  new string[gi.listRanking.Length];
			rankTitle =  new string[gi.listRanking.Length];			

			isShow = false;
			scrollList = 0;
			userRank = -1;
			scrollTotal_Length =0;
			
			// The loop re-checks gi.listRanking for null each step because the list can change
			// during the yields.
			while((gi.listRanking != null) && (scrollTotal_Length < gi.listRanking.Length)){				
				scrollTotal_Length ++;	
				rankDP[scrollTotal_Length-1] = "DP " + game_info.Num2Comma3(gi.listRanking[scrollTotal_Length-1].dp);
				rankName[scrollTotal_Length-1] = gi.listRanking[scrollTotal_Length-1].name;
				rankRanking[scrollTotal_Length-1] = ""+gi.listRanking[scrollTotal_Length-1].ranking;
				rankTitle[scrollTotal_Length-1] = gi.listRanking[scrollTotal_Length-1].homerun;
				
				// Until the user's row is found, scrollList follows every new row. Afterwards it
				// advances only while the new row is under 5 rows past userRank. Example: with
				// userRank 4, scrollList stops at 8, because 9-4 is not below 5.
				if(userRank != -1){
					if(scrollTotal_Length - userRank < scrollView_Length-2)
						scrollList = scrollTotal_Length;
				}
				else
					scrollList = scrollTotal_Length;
				
				// Once rows exceed the view, the view is scrolled so scrollList sits in the last
				// slot. This happens unless the user's row is within the first 3, since 7/2 is
				// integer 3; with scrollList 8 the view scrolls by one row height.
				if(scrollTotal_Length > scrollView_Length){
					if(userRank == -1 || userRank > scrollView_Length/2)
						scrollPosition.y = rcBackSlot.height*(scrollList - scrollView_Length);
				}
				
				// isShow lets Update start handling drags only after the final row.
				if(scrollTotal_Length >= gi.listRanking.Length){				
					isShow = true;
				}
				
				// Restarts the DrawCursor flash for the newly revealed row.
				eventTime = Time.time;
				
				yield return new WaitForSeconds(0.1f);
			}
		} else {
			Debug.Log("ExtractRanking null");			
		}
	}
	
	public virtual void  Update () {		
		if( !isShow) return;
		
		UpdateSlide();
	}
	

	/// <summary>
	/// Three stages run in sequence: press and drag move scrollPosition directly, release starts a
	/// decaying glide, and the glide hands off to a snap onto a row boundary.
	/// </summary>
	public virtual void UpdateSlide(){	
		if(Input.GetMouseButtonDown(0)){
			DownPosX = Input.mousePosition.y;		
			isScrollClickButton = true;
		}else if(Input.GetMouseButton(0)){	
			// A drag starts only after the pointer moves more than 10 px vertically from the press
			// point. It must be inside the scroll view rect from the last DrawScrollView,
			// excluding its right 50 px, and the revealed rows must exceed the view.
			if(!isScrollDragFlag && !(DownPosX - 10  <= Input.mousePosition.y && DownPosX + 10  >=  Input.mousePosition.y)){
				if(gi.GetMousePos().x >= cursorPosition.x && 
				gi.GetMousePos().x < cursorPosition.x + cursorPosition.width-50 && 
				gi.GetMousePos().y > cursorPosition.y &&
				gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height){					
					if(scrollTotal_Length <= scrollView_Length)return;					
					isScrollDragFlag = true;	
					DownPosX = Input.mousePosition.y;
					DownScrollPosX = scrollPosition.y;
					scrollStartTime = Time.time;
				}
			}
		}else if((Input.GetMouseButtonUp(0))){
			if(isScrollDragFlag){
				isScrollDragFlag = false;	
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime = Time.time;
				halfStartTime = Time.time;		
			}
		}
		
		if(isScrollDragFlag){
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// Screen mouse Y grows upward, so dragging up raises scrollPosition.y and reveals
			// later rows.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);			
			float height = scrollView_Length-1;
			float val1 = 0;
			// With row height 60 and 20 rows, the drag clamps to -360 through 1140. Positions from
			// 0 to 780 count as in range, while 780 to 1140 and anything below 0 are overscroll.
			if(MoveScrollX < -(rcBackSlot.height*height)){
				MoveScrollX = -(rcBackSlot.height*height);				
				isScrollOutLine = false;
			}else if(MoveScrollX >= -(rcBackSlot.height*height) && MoveScrollX < 0){
				MoveScrollX = MoveScrollX;				
				isScrollOutLine = false;
			}else if(MoveScrollX > rcBackSlot.height*(scrollTotal_Length -1)){
				MoveScrollX = rcBackSlot.height*(scrollTotal_Length-1);				
				isScrollOutLine = false;
			}else if(!(MoveScrollX > rcBackSlot.height*(scrollTotal_Length -1)||
			MoveScrollX <= ((scrollTotal_Length - scrollView_Length) * rcBackSlot.height)) ){				
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else{
				isScrollOutLine = true;
			}			
			scrollPosition = new Vector2(scrollPosition.x,MoveScrollX);
			scrollStartTime_1 = Time.time;
			
			moveTime = scrollStartTime_1 - scrollStartTime; 
			
		}
		
		if(isScrollMoveSlide){
			// A release with no net movement exits the whole method here, so the snap below is not
			// reached either.
			if(MoveScrollX == DownScrollPosX)return;
						
			if(isScrollOutLine){
				moveRangeX = MoveScrollX - DownScrollPosX;
			}else{
				moveRangeX = MoveScrollX;
			}
			
			if(moveTime > 1){
				moveTime = 0.9f;
			}
			
			// In range, the glide step is distance divided by time times 100; dragging 90 px in
			// 0.3 s gives 3 px per frame. When overscrolled, result is the raw dragged position.
			float result =  moveRangeX/((!isScrollOutLine?1f:moveTime) * (!isScrollOutLine?1f:100));			
			// Past the bottom limit, the position is pinned at the limit each frame. When
			// overscrolled, result becomes the overshoot beyond that limit.
			if(scrollPosition.y > rcBackSlot.height*(scrollTotal_Length - scrollView_Length)){
				scrollPosition.y = rcBackSlot.height*(scrollTotal_Length - scrollView_Length);
				if(!isScrollOutLine)			
					result -= scrollPosition.y;
				
				// The Lerp factor reaches 1 after 0.5 s, at which point val is exactly 0 and
				// control passes to the snap.
				float val = Mathf.Lerp(result,0,(Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + (val);	
				if(val == 0){
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}else{	
				float val = Mathf.Lerp(result,0,(Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + (val);	
				if(val == 0){
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if(isScrollhalfSlide){
			// Example with row height 60: at y=130 the remainder 10 is under 30, so y eases down
			// to 120. At y=-20, C# gives a remainder of -20, so y eases up to 0. The snap ends
			// when the Lerp factor reaches 1, about 3.3 s after release.
			float rest = scrollPosition.y % rcBackSlot.height;
			if(rest >= (rcBackSlot.height/2)){
				float val = Mathf.Lerp(0,(rcBackSlot.height-rest) ,(Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y + (val);	
				if(val == (rcBackSlot.height-rest)){
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
				
			}else if (rest < (rcBackSlot.height/2)){
				float val = Mathf.Lerp(0,rest,(Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y - (val);
				if(val == rest){
					halfStartTime = -1;				
					isScrollhalfSlide = false;
				}	
			} 
		}	
		
	}
	
	/// <summary>
	/// Resets timers and scroll, places slideX at the right screen edge, and re-arms the reveal
	/// flash through isEvent.
	/// </summary>
	public virtual void  ShowRankListWorld () {
		effectStartTime = 0;
		cursorStartTime = 0;
		scrollStartTime = 0;

		slideX = gi.width;
		
		scrollPosition.y = 0;

		isEvent = true;
	}

	/// <summary>
	/// Starts the slide-out from the resting x using the current time.
	/// </summary>
	public virtual void  HideRankListWorld () {
		startTime = Time.time;
		isSlideOut = true;
		
		slideX = (int)rcBG.x;
	}
	
	
	/// <summary>
	/// Each slide lerps from the current slideX, so motion eases. The slide-out finishes 1/3 s
	/// after HideRankListWorld. slideX only offsets the scroll view; the top entry view stays put.
	/// </summary>
	public virtual void  DrawGUI(){
		if(isSlideIn){
			slideX = (int) Mathf.Lerp(slideX,rcBG.x,(Time.time - startTime) * 2);
			if(slideX == (int) rcBG.x)	isSlideIn = false;
		}else if (isSlideOut){
			slideX = (int) Mathf.Lerp(slideX,gi.width,(Time.time - startTime) * 3);
			if(slideX == gi.width)		isSlideOut = false;
		} else {
			slideX = (int) rcBG.x;
		}
		
		// The interpolated alpha here acts only as a timer. Nothing below draws until it reaches
		// 0.5, two seconds after loopStartTime.
		if(isLoading){
			float alpha = Mathf.Lerp(0,0.5f,(Time.time - loopStartTime) * 0.5f);
			if(alpha == 0.5f){
				loopStartTime =Time.time;
				isLoading = false;
			}else return;	
		}
		
		// With no data, the empty-ranking text fades from alpha 0.5 to 0 over 2 s. alpha_1 reaches
		// 1.5 at the same moment, restarting loopStartTime so the pulse repeats.
		if(gi.listRanking == null || gi.listRanking[0] == null){
			float alpha_1 = Mathf.Lerp(0,1.5f,(Time.time - loopStartTime) * 0.5f);
			float alpha = Mathf.Lerp(0.5f,0,(Time.time - loopStartTime) * 0.5f);	
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.Label(new Rect(rcBG.x + gi.width*0.3f,gi.height*0.5f, gi.width *0.8f, gi.height*0.2f),gi.GetText(gi.TXT_EMPTY_RANKING),nameLSt);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			if(alpha_1 == 1.5f)
				loopStartTime =Time.time;
		}
		else {
			// If the first entry's dp is null, nothing else draws this frame. Any exception from
			// the check is swallowed and drawing continues.
			try {
				if(gi.listRanking[0].dp == null){
					return;	
				}
			} catch (Exception e) {				
			}
			// DrawEventCursor runs only after DrawCursor has cleared isEvent at the end of the
			// reveal.
			DrawContencView();
			DrawScrollView(slideX+rcBackSlot.x,rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			
			
			if(!isEvent)
			DrawEventCursor();
			DrawRivalEffect();
		}
	}	
	
	/// <summary>
	/// Draws entry 0 large: rank, flag, up to three honor icons, title, name and DP. It needs at
	/// least one revealed row so the string arrays hold index 0.
	/// </summary>
	public virtual void  DrawContencView(){
		if(gi.listRanking == null)			return;
		if(scrollTotal_Length < 1)			return;
		
		GUI.Label(new Rect(rcBG.x + gi.width*0.02f,gi.height*0.31f, gi.width *0.1f, gi.height*0.1f),"#"+rankRanking[0],numLSt);		
		GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.13f ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetNationFlagIcon(gi.listRanking[0].nation));		
		int activeNum = 0;
		// Only the first three honors of the run are shown; missing slots are filled with
		// btHonorBg.
		if (subNum [activeNum + 1] - subNum[activeNum] > 2) {
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*0 ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[activeNum]+0],num3[subNum[activeNum]+0]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*1 ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[activeNum]+1],num3[subNum[activeNum]+1]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*2 ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[activeNum]+2],num3[subNum[activeNum]+2]));
		} else if(subNum [activeNum + 1] - subNum[activeNum] == 2) {
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*0 ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[activeNum]],num3[subNum[activeNum]]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*1 ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[activeNum]+1],num3[subNum[activeNum]+1]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*2 ,gi.height*0.34f,rcHonor.width,rcHonor.height),btHonorBg);		
		} else if(subNum [activeNum + 1] - subNum[activeNum] == 1) {
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*0 ,gi.height*0.34f,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[activeNum]],num3[subNum[activeNum]]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*1 ,gi.height*0.34f,rcHonor.width,rcHonor.height),btHonorBg);
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*2 ,gi.height*0.34f,rcHonor.width,rcHonor.height),btHonorBg);		
		} else {		
			for(int i = 0; i < 3; i++ ) GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.18f +(rcHonor.width+gi.width*0.001f)*i ,gi.height*0.34f,rcHonor.width,rcHonor.height),btHonorBg);		
		}
		
		GUI.Label(new Rect(rcBG.x + gi.width*0.33f,gi.height*0.31f,gi.width *0.5f,gi.height*0.05f),rankTitle[0],nameSt);
		// numLSt is shared with the rank label, so it is turned gold for the name and set back to
		// red afterwards. If the name measures wider than 40% of the screen, nameSt is used
		// instead.
		GUIContent content = new GUIContent(rankName[0]);
		Vector2 size = numLSt.CalcSize(content);
		numLSt.normal.textColor = new Color( 1f, 0.73f, 0f);
		GUI.Label(new Rect(rcBG.x + gi.width*0.41f,gi.height*0.31f,gi.width *0.4f,gi.height*0.1f),rankName[0],size.x<= gi.width*0.4f?numLSt:nameSt);
		numLSt.normal.textColor = new Color( 0.921f, 0.172f, 0.196f);

		GUI.Label(new Rect(rcBG.x + gi.width*0.33f,gi.height*0.32f,gi.width *0.5f,gi.height*0.1f),rankDP[0],nameLSt);
	}
	
	/// <summary>
	/// Draws entry idx at vertical offset height inside the scroll view. It returns if idx is past
	/// the list or the entry is null.
	/// </summary>
	public virtual void DrawRankView(float height ,float idx){
		if(idx >= gi.listRanking.Length)	return;
		if(gi.listRanking[(int)idx]== null){
			return;	
		}
		// In DrawScrollView's long-list layout, entries 1 to 9 sit one slot above their index
		// because it passes i+1, while later entries sit at their own index. The highlight uses
		// the same slot, e.g. idx 5 at slot 4.
		float tenIDX =  idx<=9?idx-1:idx;		
		// A name match records userRank, which ExtractRanking reads, and draws a 40% alpha
		// highlight behind the row.
		if(gi.curUser.name == gi.listRanking[(int)idx].name){
			userRank = (int)idx;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.4f);
			GUI.DrawTexture(new Rect(rcEvent.x,rcEvent.y+rcBackSlot.height*tenIDX ,rcEvent.width,rcEvent.height),btEventMy);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		}
		int number = gi.listRanking[(int)idx].ranking;
		// This font change stays on nameSSt for later rows until ShowListWorld rebuilds the
		// styles.
		if(number > 10000)
			nameSSt.font = (gi.height>320? fl.font12:fl.han9);
		GUI.Label(new Rect(rcBG.x -(number <=10000? 0:gi.width*0.005f),gi.height*0.01f + height, gi.width *0.07f, gi.height*0.05f),rankRanking[(int)idx],number<=1000?numSt:nameSSt);
		GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.06f ,gi.height*0.008f + height,rcHonor.width,rcHonor.height),gi.GetNationFlagIcon(gi.listRanking[(int)idx].nation));		
		
		DrawHonor(height,(int)idx);
		
		// Title, name and DP each use the larger style only if its measured width fits the
		// column's share of the slot width; otherwise they use the 16 px style.
		GUIContent content = new GUIContent(rankTitle[(int)idx]);
		if(nameSt_title_19.CalcSize(content).x <= rcBackSlot.width*0.23f)
			GUI.Label(new Rect(rcBG.x + gi.width*0.105f + (rcHonor.width + gi.width*0.001f)*3,gi.height*0.015f + height,rcBackSlot.width*0.23f,gi.height*0.04f),rankTitle[(int)idx],nameSt_title_19);		
		else GUI.Label(new Rect(rcBG.x + gi.width*0.105f + (rcHonor.width + gi.width*0.001f)*3,gi.height*0.015f + height,rcBackSlot.width*0.23f,gi.height*0.04f),rankTitle[(int)idx],nameSt_title_16);		

		GUIContent content2 = new GUIContent(rankName[(int)idx]);
		if(nameLSt_24.CalcSize(content2).x <= rcBackSlot.width*0.28f)
			GUI.Label(new Rect(rcBG.x + gi.width*0.4f,gi.height*0.015f + height, rcBackSlot.width*0.28f, gi.height*0.05f),rankName[(int)idx],nameLSt_24);		
		else GUI.Label(new Rect(rcBG.x + gi.width*0.4f,gi.height*0.015f + height, rcBackSlot.width*0.28f, gi.height*0.05f),rankName[(int)idx],nameLSt_16);		

		string result = rankDP[(int)idx];
		GUIContent content3 = new GUIContent(result);
		if(nameLSt_24.CalcSize(content3).x <= rcBackSlot.width*0.21f)
			GUI.Label(new Rect(rcBG.x + gi.width*0.61f,gi.height*0.015f + height, rcBackSlot.width*0.21f, gi.height*0.05f),result,nameLSt_24);
		else GUI.Label(new Rect(rcBG.x + gi.width*0.61f,gi.height*0.015f + height, rcBackSlot.width*0.21f, gi.height*0.05f),result,nameLSt_16);
		
		GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.01f,gi.height*0.076f + height,rcBackSlot.width ,rcScrollLine.height),btScrollLine);
	}
	
	public virtual void  DrawHonor(float height , int idx){		
		// Same three-slot honor layout as the top view, reading entry idx's run from subNum[idx]
		// to subNum[idx+1].
		if (subNum [idx + 1] - subNum[idx] > 2) {
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*0 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[idx]+0],num3[subNum[idx]+0]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*1 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[idx]+1],num3[subNum[idx]+1]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*2 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[idx]+2],num3[subNum[idx]+2]));
		} else if(subNum [idx + 1] - subNum[idx] == 2) {
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*0 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[idx]+0],num3[subNum[idx]+0]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*1 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[idx]+1],num3[subNum[idx]+1]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*2 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),btHonorBg);		
		} else if(subNum [idx + 1] - subNum[idx] == 1) {
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*0 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),gi.GetHonorIcon(listNum[subNum[idx]+0],num3[subNum[idx]+0]));
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*1 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),btHonorBg);
			GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*2 ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),btHonorBg);		
		} else {		
			for(int i = 0; i < 3; i++ ) GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*i ,gi.height*0.006f + height,rcHonor.width,rcHonor.height),btHonorBg);		
		}		
	}
	
	/// <summary>
	/// Both blank variants draw the btTenten marker in a row slot; this one also draws the
	/// separator line.
	/// </summary>
	public virtual void  DrawRankBlank(float height ,float idx){	
		GUI.DrawTexture(new Rect(rcTenten.x,rcTenten.y+ height,rcTenten.width,rcTenten.height),btTenten);
		GUI.DrawTexture(new Rect(rcBG.x + gi.width*0.01f,gi.height*0.077f + height,rcBackSlot.width,rcScrollLine.height),btScrollLine);	
	}
	
	public virtual void  DrawRankBlank_1(float height ,float idx){
		GUI.DrawTexture(new Rect(rcTenten.x,rcTenten.y+height,rcTenten.width,rcTenten.height),btTenten);
	}
	
	/// <summary>
	/// Entry 0 is shown in the top view, so the loop draws scrollTotal_Length-1 slots.
	/// </summary>
	public virtual void  DrawScrollView(float x,float y,float w,float h  ){
		if(gi.listRanking == null)return;
		
		// Stored for UpdateSlide's hit test, so dragging works only after at least one draw.
		cursorPosition = new Rect(x, y, w, h);
		float downScroll ;
		float upScroll ;
		// The content rect grows to hold overscroll. With row height 60, 20 rows and y=800, the
		// limit is 780, so the content height becomes 20+1200=1220. A negative y moves the content
		// top up to y.
		downScroll = scrollPosition.y>=0? 0:scrollPosition.y ;
		upScroll = scrollPosition.y<=rcBackSlot.height*(scrollTotal_Length - scrollView_Length)?rcBackSlot.height*scrollTotal_Length:scrollPosition.y - rcBackSlot.height * (scrollTotal_Length - scrollView_Length) + rcBackSlot.height * (scrollTotal_Length) ;
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, downScroll, rcBackSlot.width, upScroll ));
		DrawCursor();
		
			
		// The first if guards everything below it. A slot is skipped when it lies more than 7
		// slots below or 2 or more slots above the scroll top.
		for(int i=0;i < scrollTotal_Length - 1 ;i++){	
			if(!(scrollPosition.y - rcBackSlot.height*i < -rcBackSlot.height*(scrollView_Length)||
			scrollPosition.y - rcBackSlot.height*i >= rcBackSlot.height*2 ))
			if(gi.listRanking.Length > scrollView_Length*2){	
				if(i>9){
					DrawRankView(rcBackSlot.height*i,i);					
					if(scrollList != scrollTotal_Length-1)
						DrawRankBlank_1(rcBackSlot.height*(scrollTotal_Length-1),scrollTotal_Length-1);
				}else if(i==9){
					DrawRankBlank(rcBackSlot.height*i,i+1);
				}else
					DrawRankView(rcBackSlot.height*i,i+1);	
			}else{		
				DrawRankView(rcBackSlot.height*i,i+1);	
				if(scrollList != scrollTotal_Length-1)
					DrawRankBlank_1(rcBackSlot.height*(scrollTotal_Length-1),scrollTotal_Length-1);
				else if (gi.listRanking.Length == scrollTotal_Length-1 && userRank == -1){
					DrawRankBlank_1(rcBackSlot.height*(scrollTotal_Length-1),scrollTotal_Length-1);
				}
			}
		}
		GUI.EndScrollView();		
	}
	
	/// <summary>
	/// Over 1/8 s, btRival[1] grows from 1x to 3x about its centre and fades out; at 2x its rect is
	/// shifted left by half a width. It is offset by rivalNum rows minus the scroll, and it resets
	/// effectBt when finished.
	/// </summary>
	public virtual void  DrawRivalEffect(){
		if(effectBt == ACTIVE_RIVAL){	
			float val1 = Mathf.Lerp(1,3,(Time.time - effectStartTime) * 8);
			
			float val2 = Mathf.Lerp(1,0,(Time.time - effectStartTime) * 8);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, val2);
			GUI.DrawTexture(new Rect(rcRival.x-(rcRival.width*val1-rcRival.width)/2,rcRival.y-(rcRival.height*val1-rcRival.height)/2 -scrollPosition.y + rcBackSlot.height * (rivalNum),rcRival.width*val1 ,rcRival.height*val1),btRival[1]);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			if(val1 == 3){
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	}
	
	
	
	/// <summary>
	/// Alpha rises then falls as val1 goes from 0.1 to 2 over 1/8 s, giving a triangular flash that
	/// restarts whenever ExtractRanking resets eventTime.
	/// </summary>
	public virtual void  DrawCursor(){
		bool bw = true;
		
		float val1 = (Mathf.Lerp(0.1f,2f,(Time.time - eventTime) * 8));
		if(val1 >= 1){
			float val2 = 2-val1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, val2);			
		}else{
			float val2 = val1;			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, val2);
		}		
		// The flash is drawn only while the reveal is in progress and the rows still fit the view.
		if(scrollTotal_Length < scrollView_Length && scrollTotal_Length != gi.listRanking.Length)
			GUI.DrawTexture(new Rect(rcEvent.x,rcEvent.y+(rcBackSlot.height*(scrollTotal_Length-1)),rcEvent.width,rcEvent.height),btEvent);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		// When the flash ends after the final row, the looping sweep in DrawEventCursor starts.
		if(val1 == 2){
			val1 = 0.1f;
			eventTime = -1;
			if(scrollTotal_Length == gi.listRanking.Length && isEvent == bw){
				randTime = Time.time;
				Event_y = 0;
				isEvent = false;
			}
		}
	}

	
	/// <summary>
	/// sp reaches 10 every 1/8 s, advancing Event_y by one step and restarting the alpha ramp.
	/// </summary>
	public virtual void DrawEventCursor(){
		sp = Mathf.Lerp(1,10,(Time.time - randTime) * 8);
		ap = Mathf.Lerp(0.1f,2f,(Time.time - randTime) * 4);
		if(ap >= 1){
			float val1 = 1-((float)ap/2) ;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, val1);			
		}else{
			float val1 = ((float)ap/2) ;			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, val1);
		}		
		// With delay 100 and 7 visible rows, the band shows only for Event_y 93 to 99, at slots 1
		// to 7. A sweep of about 0.9 s therefore follows roughly 11.6 s of idling, in screen
		// coordinates outside the scroll view.
		if(Event_y > (delay - scrollView_Length -1) && Event_y < delay)
			GUI.DrawTexture(new Rect(rcBackSlot.x,rcBackSlot.y+(rcBackSlot.height*(Event_y - (delay - scrollView_Length -1))),rcEvent.width,rcEvent.height),btEvent);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		if(sp == 10){
			randTime = Time.time;
			if(Event_y < delay)
				Event_y = Event_y +1;
			else
				Event_y = 0;
		}
		
	}
	
	public virtual void Main(){}
}
