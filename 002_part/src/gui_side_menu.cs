/*
 * Draws three stacked side-menu buttons that slide in from the right, shows a pressed texture, a
 * burst effect and a tooltip, and turns clicks into scene loads. ShowSideMenu and HideSideMenu are
 * coroutines that start each button's motion 0.1 s apart, and DrawGUI, run on every GUI pass,
 * advances each button's state and position through slideX. UpdateInput sets activeBt and effectBt
 * and sends a message. ClickedSideMenu then hides the menus and fades out, and OnFadeOutComplete
 * picks the scene from the same string. LoadRes must run before drawing, since sizes and slide
 * distances come from the VS texture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_side_menu : MonoBehaviour {
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	
	/// <summary>
	/// Each array holds the normal texture [0], the pressed texture [1] and the burst effect [2].
	/// </summary>
	private Texture2D[] btVS;
	private Texture2D[] btArcade;
	private Texture2D[] btStory;
	
	private float scale;
	private bool isShow = false;
	/// <summary>
	/// Set when a click is accepted so later presses are ignored; only ClearKeyHold resets it.
	/// </summary>
	private bool isKeyBlock = false;
	
	
	/// <summary>
	/// Indexed by button: 0 VS, 1 Arcade, 2 Story.
	/// </summary>
	private int[] state = new int[3];
	// 0 == idle
	// 1 == 나오는모션 대기
	// 2 == 나오는모션
	// 3 == 들어가는모션 대기
	// 4 == 들어가는모션
	
	private float[] startTime = new float[3];
	private int[] slideX = new int[3];
	private int slideGap;
	/// <summary>
	/// x is one scaled button width plus two gaps; y is one scaled button height, used as vertical
	/// spacing.
	/// </summary>
	private Vector2 slideDist;
	
	/// <summary>
	/// Button whose pressed texture blinks and whose tooltip shows; -1 means none.
	/// </summary>
	private int forteIdx = -1;
	private GUIStyle stForteDesc;
	private float forteTime; // idx값과 함께 0이면 정지상태

	
	/// <summary>
	/// These values equal the button indices, so DrawGUI compares activeBt directly with its loop
	/// index.
	/// </summary>
	public static int ACTIVE_VS = 0;
	private int activeBt = ACTIVE_NONE;
	public static int ACTIVE_NONE = 	-1,ACTIVE_ARCADE = 	1,	ACTIVE_STORY = 2;
	
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime;
	
	
	// Use this for initialization
	public void Start () {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		scale = gi.GetScale();
	}
	
	public void LoadRes(AssetBundle ab) {
		btVS = new Texture2D[3];
		btVS[0] = (Texture2D)ab.Load("Btn_VSuser_no", typeof(Texture2D));
		btVS[1] = (Texture2D)ab.Load("Btn_VSuser_pr", typeof(Texture2D));
		btVS[2] = (Texture2D)ab.Load("Btn_Effect01", typeof(Texture2D));

		btArcade = new Texture2D[3];
		btArcade[0] = (Texture2D)ab.Load("Btn_Arcade_no", typeof(Texture2D));
		btArcade[1] = (Texture2D)ab.Load("Btn_Arcade_pr", typeof(Texture2D));
		btArcade[2] = (Texture2D)ab.Load("Btn_Effect01", typeof(Texture2D));
		
		btStory = new Texture2D[3];
		btStory[0] = (Texture2D)ab.Load("Btn_Story_no", typeof(Texture2D));
		btStory[1] = (Texture2D)ab.Load("Btn_Story_pr", typeof(Texture2D));
		btStory[2] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
		
		
		// About 10% of the scaled width; width 200 at scale 1 gives 20.
		slideGap = (int)(btVS[0].width*scale*0.1027f);
		
		slideDist = new Vector2(btVS[0].width*scale+slideGap*(state.Length-1), btVS[0].height*scale);
		
		
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		stForteDesc = new GUIStyle();
		// Height over 320 and width over 1024 gives font16, height over 320 otherwise gives
		// font12, anything else font10.
		stForteDesc.font = gi.height>320 ? gi.width>1024 ? fl.font16 : fl.font12 : fl.font10;
		stForteDesc.alignment = TextAnchor.MiddleCenter;
		stForteDesc.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		stForteDesc.wordWrap = true;
	}
	
	/// <summary>
	/// Stops drawing and input only; the textures stay loaded.
	/// </summary>
	public void UnloadResources() {
		isShow = false;
	}
	
	/// <summary>
	/// Index 2 gets -10000, keeping Story off-screen; any other index is reset to 0, so both give
	/// screen width plus two gaps, e.g. 960 + 40 = 1000.
	/// </summary>
	public int GetSlideInX(int idx) {
		int ret;
		if(idx == 2) ret = -10000;
		else {
			idx = 0;
			ret = gi.width+slideGap*(startTime.Length-1-idx); // +18
		
		}
		return ret;
	}
	/// <summary>
	/// Intermediate stop 15% of screen width left of the resting x; Story again -10000.
	/// </summary>
	public int GetLocatingX(int idx) {
		int ret;
		
		if(idx == 2) ret = -10000;
		else {
			idx = 0;
			ret = (int)(GetTargetX(idx)-gi.width*0.15f);
			
			
		}
		
		return ret;
		
	}
	
	/// <summary>
	/// With the numbers above and width 200: 1000 - 240 = 760.
	/// </summary>
	public int GetTargetX(int idx) {
		return (int)(GetSlideInX(idx) - slideDist.x);
	}
	
	/// <summary>
	/// Buttons stack down from 25% of screen height, one scaled height apart.
	/// </summary>
	public Rect GetButtonRect(int idx) {
		return new Rect(slideX[idx], gi.height*0.25f+slideDist.y*idx, btVS[0].width*scale, btVS[0].height*scale);
	}
	
	
	/// <summary>
	/// isShow is set first so DrawGUI animates; all buttons reset to off-screen idle before each is
	/// started.
	/// </summary>
	public IEnumerator ShowSideMenu() {
		isShow = true;
		activeBt = -1;
		effectBt = -1;
		effectStartTime = 0;
		for(int i=0;i<startTime.Length;i++) {
			state[i] = 0;
			startTime[i] = -1;
			slideX[i] = GetSlideInX(i);
		}
		
		for(int i=0;i<startTime.Length;i++) {
			state[i] = 1;
			startTime[i] = Time.time;
			sfx.Play(play_sound.SFX_SLIDE_01);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public IEnumerator HideSideMenu() {
		
		// With start times at -1, DrawGUI leaves every button still until the loop below reaches
		// it.
		for(int i=0;i<startTime.Length;i++) {
			startTime[i] = -1;
		}
		
		
		for(int i=0;i<startTime.Length;i++) {
			state[i] = 3;
			startTime[i] = Time.time;
			sfx.Play(play_sound.SFX_SLIDE_01);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void UpdateInput() {
		if(!isShow) return;
		
		// A release anywhere clears the pressed texture.
		if(Input.GetMouseButtonUp(0)) {
			activeBt = ACTIVE_NONE;
		}
			
		if(Input.GetMouseButtonDown(0) && !isKeyBlock && gi.isInputAvail) {
			
			
			Vector3 v = (Vector3)gi.GetMousePos();
			
			if(GetButtonRect(0).Contains(v)) {
				activeBt = ACTIVE_VS;
				effectBt = ACTIVE_VS;
				effectStartTime = Time.time;
				// Offline VS goes to OnTryLogin and leaves input unblocked; offline Arcade also
				// goes to OnTryLogin but is already blocked above.
				if(!gi.isOnline)
					SendMessage("OnTryLogin", "VS");
				else {
					isKeyBlock = true;
					SendMessage("ClickedSideMenu", "VS");
				}


				
			} else if(GetButtonRect(1).Contains(v)) {
				isKeyBlock = true;
				activeBt = ACTIVE_ARCADE;
				effectBt = ACTIVE_ARCADE;
				effectStartTime = Time.time;
				if(!gi.isOnline)
					SendMessage("OnTryLogin", "Arcade");
				else {
					isKeyBlock = true;
					SendMessage("ClickedSideMenu", "Arcade");
				}

			} else if(GetButtonRect(2).Contains(v)) {
				isKeyBlock = true;
				activeBt = ACTIVE_STORY;
				effectBt = ACTIVE_STORY;
				effectStartTime = Time.time;
				// Story skips the online check.
				SendMessage("ClickedSideMenu", "Story");
			}
		}
	}
	
	public void SetButtonForte(int idx) {
		forteIdx = idx;
		forteTime = Time.time;
	}
	
	public void ClearKeyHold() {
		isKeyBlock = false;
	}
	
	
	/// <summary>
	/// Picks one of two fixed computer profiles at random. Both branches fill the same stats,
	/// release any previous opponent slots and pitcher, clone seven characters from gi.originChars,
	/// and choose a random slot as pitcher. The method then loads "single" in VS_COM mode with AI
	/// on.
	/// </summary>
	public void MatchVSCom() {
		int r = Random.Range(0,2);
		int i;
		if(r == 0) {
			gi.oppUser = null;
			gi.oppUser = new UserInfo();
			gi.oppUser.email = "MarioEZ";
			gi.oppUser.passwd = "111111";
			gi.oppUser.name = "MarioEZ";
			gi.oppUser.idType = 1;
			gi.oppUser.nation = 0;
			gi.oppUser.callTitle = "King of Kings";
			gi.oppUser.SetGold( 99999 );
			gi.oppUser.dp = 9999;
			gi.oppUser.worldRank = 1;
			gi.oppUser.localRank = 1;
			gi.oppUser.rivalRank = 1;
			gi.oppUser.plusSkPow = 0;
			gi.oppUser.plusSkCon = 0;
			gi.oppUser.plusSkPre = 0;
			gi.oppUser.SetPlusPow( 0 );
			gi.oppUser.SetPlusCon( 0 );
			gi.oppUser.SetPlusHP( 0 );
			if ( gi.oppSlots != null ) {
				for ( i = 0; i < gi.oppSlots.Length; ++i ) {
					gi.oppSlots[i].Release();
					gi.oppSlots[i] = null;
				}
				gi.oppSlots = null;
			}
			gi.oppSlots = new CharInfo[7];
			for ( i = 0; i < gi.oppSlots.Length; ++i ) {
				gi.oppSlots[i] = (CharInfo)gi.originChars[i].Clone();
			}
			if ( gi.pitcherInfo != null ) {
				gi.pitcherInfo.Release();
				gi.pitcherInfo = null;
			}
			// The int overload excludes the upper bound, giving 0 to 6.
			gi.oppSelSlot = Random.Range(0,gi.oppSlots.Length);
			gi.pitcherInfo = (CharInfo)gi.oppSlots[gi.oppSelSlot].Clone();
			gi.pitcherName = gi.pitcherInfo.charName;
			
			
		} else if(r == 1) {
			gi.oppUser = null;
			gi.oppUser = new UserInfo();
			gi.oppUser.email = "NikePink";
			gi.oppUser.passwd = "111111";
			gi.oppUser.name = "NikePink";
			gi.oppUser.idType = 1;
			gi.oppUser.nation = 0;
			gi.oppUser.callTitle = "Legend";
			gi.oppUser.SetGold( 99999 );
			gi.oppUser.dp = 9999;
			gi.oppUser.worldRank = 1;
			gi.oppUser.localRank = 1;
			gi.oppUser.rivalRank = 1;
			gi.oppUser.plusSkPow = 0;
			gi.oppUser.plusSkCon = 0;
			gi.oppUser.plusSkPre = 0;
			gi.oppUser.SetPlusPow( 0 );
			gi.oppUser.SetPlusCon( 0 );
			gi.oppUser.SetPlusHP( 0 );
			if ( gi.oppSlots != null ) {
				for ( i = 0; i < gi.oppSlots.Length; ++i ) {
					gi.oppSlots[i].Release();
					gi.oppSlots[i] = null;
				}
				gi.oppSlots = null;
			}
			gi.oppSlots = new CharInfo[7];
			for ( i = 0; i < gi.oppSlots.Length; ++i ) {
				gi.oppSlots[i] = (CharInfo)gi.originChars[i].Clone();
			}
			if ( gi.pitcherInfo != null ) {
				gi.pitcherInfo.Release();
				gi.pitcherInfo = null;
			}
			gi.oppSelSlot = Random.Range(0,gi.oppSlots.Length);
			gi.pitcherInfo = (CharInfo)gi.oppSlots[gi.oppSelSlot].Clone();
			gi.pitcherName = gi.pitcherInfo.charName;
		}
		
		
		gi.gameMode = game_info.GAMEMODE_VS_COM;
		gi.pipAI = true;
		Application.LoadLevel("single");
		
	}
	
	/// <summary>
	/// Steps are 0.2 s apart: button sound, hide all three menus, zoom out, then fade out, passing
	/// fn on to OnFadeOutComplete.
	/// </summary>
	public IEnumerator ClickedSideMenu(string fn) {
		
		sfx.Play(play_sound.SFX_BUTTON_02);
		yield return new WaitForSeconds(0.2f);
		SendMessage("HideTopMenu");
		SendMessage("HideBottomMenu");
		SendMessage("HideSideMenu");
		yield return new WaitForSeconds(0.2f);
		SendMessage("CharZoomOut");
		yield return new WaitForSeconds(0.2f);
		SendMessage("StartFadeOut", fn);
	}
	
	
	/// <summary>
	/// A string other than the three names still unloads but loads no scene.
	/// </summary>
	public void OnFadeOutComplete(string fn) {
		gi.HideCurStage();
		gi.HideCurCharObj();
		SendMessage("UnloadResources");
		if(fn == "VS") {
			Application.LoadLevel("lobby");
		} else if(fn == "Arcade") {
			gi.gameMode = game_info.GAMEMODE_SINGLE;
			Application.LoadLevel("single");
		} else if(fn == "Story") {
			Application.LoadLevel("tutorial");
		}
	}
	
	
	public void DrawGUI() {
		if(!isShow) return;
		
		Texture2D[] tex = null;
		
		int tx;
		
		float s = 0;
		Rect rectEffect = new Rect();
		
		for(int i=0;i<state.Length;i++) {
			
			if(i==0) tex = btVS;
			else if(i==1) tex = btArcade;
			else  tex = btStory;
			
			tx = 0;
			// tx stays 0 while sliding; only an idle button shows the pressed texture.
			switch(state[i]) {
			case 0:
				if(activeBt == i) tx = 1;
				else tx = 0;
				
				break;
			case 1:
				if(startTime[i] >= 0) {
					// Lerping from the current x with t = elapsed seconds eases out; t reaches 1
					// within one second, so the equality check is met by then.
					slideX[i] = (int)Mathf.Lerp(slideX[i],GetLocatingX(i),Time.time-startTime[i]);;
					if(slideX[i] == GetLocatingX(i)) {
						startTime[i] = Time.time;
						state[i] = 2;
					}
				}
				break;
			case 2:
				if(startTime[i] >= 0) {
					// Linear from the stop point to the resting x in 0.2 s (t × 5).
					slideX[i] = (int)Mathf.Lerp(GetLocatingX(i),GetTargetX(i),(Time.time-startTime[i])*5);;
					if(slideX[i] == GetTargetX(i)) {
						startTime[i] = -1;
						state[i] = 0;
					}
				}
				break;
			case 3:
				if(startTime[i] >= 0) {
					// Back to the stop point within 0.5 s (t × 2).
					slideX[i] = (int)Mathf.Lerp(slideX[i],GetLocatingX(i),(Time.time-startTime[i])*2);
					if(slideX[i] == GetLocatingX(i)) {
						startTime[i] = Time.time;
						state[i] = 4;
					}
				}
				
				break;
			case 4:
				if(startTime[i] >= 0) {
					slideX[i] = (int)Mathf.Lerp(slideX[i],GetSlideInX(i),Time.time-startTime[i]);;
					if(slideX[i] == GetSlideInX(i)) {
						startTime[i] = -1;
						state[i] = 0;
						
						// Story starts hiding last, so its return to idle ends the menu.
						if(i == state.Length-1) {
							print ("slide out isShow false");
							isShow = false;
						}
					}
				}
				break;
			}
			
			
			
			
			
			
			Rect rect = GetButtonRect(i);
			
			// PingPong(t, 0.4) has a 0.8 s cycle and is above 0.2 for half of it, so the pressed
			// texture blinks for 0.4 s in each 0.8 s.
			if(forteIdx == i && !(Mathf.PingPong(Time.time,0.4f) <= 0.2f)) GUI.DrawTexture(rect, tex[1]);
			else GUI.DrawTexture(rect, tex[tx]);
			
			if(effectBt == i) {
				
				// s goes from 1 to 2 over 0.125 s and the rect grows about its centre; width 200
				// at s 1.5 becomes 300, shifted 50 left.
				s = Mathf.Lerp(1, 2,(Time.time-effectStartTime)*8);
				rectEffect = new Rect(rect.x-(rect.width*s-rect.width)/2,rect.y-(rect.height*s-rect.height)/2,rect.width*s, rect.height*s);
			}
			
			
			
			
			
		}
		
		// Timeline from SetButtonForte: hidden for 2 s, fades in by 2.5 s, full until 12 s, fades
		// out by 12.5 s, and at 14 s clears forteIdx and forteTime, which also stops the blink.
		if(forteTime > 0 && Time.time-forteTime > 2) {

			float a;
			if(Time.time-forteTime < 12) {
				a = Mathf.Lerp(0f,1f,(Time.time-forteTime-2)*2);
			} else if(Time.time-forteTime < 14) {
				a = Mathf.Lerp(1f,0f,(Time.time-forteTime-12)*2);
			} else {
				a = 0;
				forteTime = 0;
				forteIdx = -1;
			}
		
		
			Rect rect2 = new Rect(gi.width*0.45f,gi.height*0.72f,gi.width*0.5f,gi.height*0.1f);
			Color c = GUI.color;
			c.a = a;
			GUI.color = c;
			
			switch(forteIdx) {
			case 0:
				GUI.Label(rect2, 	gi.GetText(gi.TXT_TOOLTIP_VS_USER),stForteDesc);
				break;
			case 1:
				GUI.Label(rect2, 	gi.GetText(gi.TXT_TOOLTIP_ARCADE),stForteDesc);
				break;
			case 2:
				GUI.Label(rect2, 	gi.GetText(gi.TXT_TOOLTIP_STORY),stForteDesc);
				break;
			}
			
			
			// Alpha is restored so later GUI drawing is opaque.
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
		}
		
		// tex still holds the Story array from the loop's last pass, so btStory[2] is drawn.
		// ShowSideMenu's reset to 0 keeps this block off.
		if(effectStartTime > 0) {
			Color c = GUI.color;
			c.a = Mathf.Lerp(1, 0,(Time.time-effectStartTime)*8);
			GUI.color = c;
			GUI.DrawTexture(rectEffect, tex[2]);
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			// Lerp clamps s at exactly 2 after 0.125 s, which ends the effect and clears the
			// highlight.
			if(s == 2) {
				effectStartTime = -1;
				effectBt = -1;
				activeBt = -1;
			}
		}
		
	}
	
	public void Main () {
		
	}
}
