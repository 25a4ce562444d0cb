/*
 * Drives a mouse-and-keyboard batting panel. LoadRes finds the shared game components, loads
 * button textures and a digit font, and lays out a column of swing-mode buttons and an auto-target
 * button at the right edge, in a logical widthJog by heightJog space. Update runs each frame: it
 * maps the mouse into that space, moves the bat inside an enlarged strike-zone rectangle, sends a
 * swing message on clicks outside the panel, and switches modes on clicks or on the A, Z, X and C
 * keys. DrawGUI reads the same selection, hover, count and timer fields to draw the buttons with
 * fade and slide animations. Update and DrawGUI do nothing until LoadRes has set isLoaded.
 */
using UnityEngine;

[System.Serializable]
public class gui_web_input : MonoBehaviour
{
	/// <summary>
	/// Swing-mode ids, which also serve as overedButton values together with AUTO_TARGET; -1 means
	/// no button is hovered.
	/// </summary>
	public static int SWING_NORMAL = 0;
	public static int SWING_POWER = 1;
	public static int SWING_CONTACT = 2;
	public static int AUTO_TARGET = 3;

	/// <summary>
	/// States for fading the panel in and out, set by Update and advanced by DrawGUI.
	/// </summary>
	public static int FADE_NONE = 0;
	public static int FADE_IN = 1;
	public static int FADE_OUT = 2;
	public static int FADE_SHOW = 3;
	
	private game_info gi;
	private play_sound sfx;
	
	private NetAdaptor net;
	
	private gui_strikezone scStrike;
	private bool isLoaded = false;
	private bool isShow = false;
	
	/// <summary>
	/// rcRange is the strike-zone rectangle grown by 40%, and the mouse steers the bat only inside
	/// it.
	/// </summary>
	private Rect rcBat;
	private Rect rcRange;
	
	/// <summary>
	/// Logical layout size that every rectangle and the mouse position are expressed in.
	/// </summary>
	public int widthJog = 0;
	public int heightJog = 0;
	
	private Texture2D black;
	private Texture2D[] fontW;
	
	/// <summary>
	/// Each array is indexed by BT_NORMAL, BT_ACTIVE, BT_DISABLE and BT_OVER.
	/// </summary>
	private Texture2D[] btNormal = new Texture2D[4];
	private Texture2D[] btPower = new Texture2D[4];
	private Texture2D[] btContact = new Texture2D[4];
	private Texture2D[] btAuto = new Texture2D[4];
	
	private GUIStyle stMode;
	
	private float sc = 0.0f;
	
	private bool isAutoEnabled = false;
	
	private int autoCount = 0;
	private string autoCountStr = "0";
	
	private string normalStr;
	
	private int powCount = 0;
	private string powCountStr = "0";
	
	private int conCount = 0;
	private string conCountStr = "0";
	
	private Rect rcAuto;
	
	private Rect rcNormal;
	private Rect rcPower;
	private Rect rcContact;
	/// <summary>
	/// Covers the whole button column; clicks inside it pick buttons instead of swinging.
	/// </summary>
	private Rect rcBG;
	
	private int selectedSwing = SWING_NORMAL;
	/// <summary>
	/// changeTime and autoTime double as flags: a value above zero means an animation is running,
	/// and DrawGUI resets them to 0 when it ends.
	/// </summary>
	private float changeTime = 0.0f;
	
	private int oldSelected = SWING_NORMAL;
	
	private int overedButton = -1;
	
	private float autoTime = 0.0f;
	
	private int fadeState = FADE_NONE;
	private float fadeTime = 0.0f;
	
	private int BT_NORMAL = 0;
	private int BT_ACTIVE = 1;
	private int BT_DISABLE = 2;
	private int BT_OVER = 3;
	
	/// <summary>
	/// Scratch fields shared between methods; DrawWhite overwrites w and h on every call.
	/// </summary>
	private string str;
	private int w;
	private int h;
	private int n;
	private int scW;
	private int scH;
	private int i;
	private int ft;
	private Vector3 mp;
	
	/// <summary>
	/// Needs the strike zone's rectangles to be ready, because it copies them once here and never
	/// refreshes them.
	/// </summary>
	public virtual void LoadRes (AssetBundle ab, gui_strikezone strike)
	{
		gi = (game_info)GameObject.Find ("GameInfo").GetComponent (typeof(game_info));
		font_list font = (font_list)GameObject.Find ("GameInfo").GetComponent (typeof(font_list));
		
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
				
		sc = gi.GetScale();
		
		scStrike = strike;
		
		// Letterboxed screens wider than 1024 lay the panel out in a fixed 1024x768 space;
		// otherwise the raw screen size is used.
		if(gi.IsLetterBox() && Screen.width > 1024){
			widthJog = 1024;
			heightJog = 768;
		} else {
			widthJog = gi.widthRaw;
			heightJog = gi.heightRaw;
		}		
		
		black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		
		btNormal[BT_NORMAL] = (Texture2D)Resources.Load("gui/game_web/btn_nor_no", typeof(Texture2D));
		btNormal[BT_ACTIVE] = (Texture2D)Resources.Load("gui/game_web/btn_nor_act", typeof(Texture2D));
		btNormal[BT_DISABLE] = (Texture2D)Resources.Load("gui/game_web/btn_nor_dis", typeof(Texture2D));
		btNormal[BT_OVER] = (Texture2D)Resources.Load("gui/game_web/btn_nor_ov", typeof(Texture2D));
		
		btPower[BT_NORMAL] = (Texture2D)Resources.Load("gui/game_web/btn_pow_no", typeof(Texture2D));
		btPower[BT_ACTIVE] = (Texture2D)Resources.Load("gui/game_web/btn_pow_act", typeof(Texture2D));
		btPower[BT_DISABLE] = (Texture2D)Resources.Load("gui/game_web/btn_pow_dis", typeof(Texture2D));
		btPower[BT_OVER] = (Texture2D)Resources.Load("gui/game_web/btn_pow_ov", typeof(Texture2D));
		
		btContact[BT_NORMAL] = (Texture2D)Resources.Load("gui/game_web/btn_con_no", typeof(Texture2D));
		btContact[BT_ACTIVE] = (Texture2D)Resources.Load("gui/game_web/btn_con_act", typeof(Texture2D));
		btContact[BT_DISABLE] = (Texture2D)Resources.Load("gui/game_web/btn_con_dis", typeof(Texture2D));
		btContact[BT_OVER] = (Texture2D)Resources.Load("gui/game_web/btn_con_ov", typeof(Texture2D));
		
		btAuto[BT_NORMAL] = (Texture2D)Resources.Load("gui/game_web/btn_auto_no", typeof(Texture2D));
		btAuto[BT_ACTIVE] = (Texture2D)Resources.Load("gui/game_web/btn_auto_act", typeof(Texture2D));
		btAuto[BT_DISABLE] = (Texture2D)Resources.Load("gui/game_web/btn_auto_dis", typeof(Texture2D));
		btAuto[BT_OVER] = (Texture2D)Resources.Load("gui/game_web/btn_auto_ov", typeof(Texture2D));
		
		Texture2D whiteFont = (Texture2D)ab.Load("font_white", typeof(Texture2D));
		
		// The font texture is cut into 12 equal glyph columns, so a 480-pixel-wide texture gives
		// 40-pixel glyphs that DrawWhite picks by index.
		w = whiteFont.width/12;
		h = whiteFont.height;
		
		fontW = new Texture2D[12];
		for(int i = 0 ; i < 12 ; i++){
			Color[] pixels = whiteFont.GetPixels(i*w,0,w,h);
			
			fontW[i] = new Texture2D(w,h,TextureFormat.RGBA32,false);
			fontW[i].SetPixels(0,0,w,h,pixels);
			fontW[i].Apply();
		}
		
		rcBat = scStrike.GetBatRect();
		rcRange = scStrike.GetRect();
		// Grows the rectangle to 1.4 times its size around the same center: a 100-wide zone at
		// x=50 becomes 140 wide at x=30.
		rcRange.x -= rcRange.width*0.2f;
		rcRange.y -= rcRange.height*0.2f;
		rcRange.width += rcRange.width*0.4f;
		rcRange.height += rcRange.height*0.4f;
		
		// Buttons sit right-aligned with a margin of a tenth of their width, starting 30% down the
		// screen and stacked flush; the auto button leaves half a button height of gap below
		// contact.
		rcNormal = new Rect(widthJog-btNormal[0].width*sc*1.1f, heightJog*0.3f, btNormal[0].width*sc, btNormal[0].height*sc);
		rcPower = new Rect(widthJog-btPower[0].width*sc*1.1f, rcNormal.y+rcNormal.height, btPower[0].width*sc, btPower[0].height*sc);
		rcContact = new Rect(widthJog-btContact[0].width*sc*1.1f, rcPower.y+rcPower.height, btContact[0].width*sc, btContact[0].height*sc);
		rcAuto = new Rect(widthJog-btAuto[0].width*sc*1.1f, rcContact.y+rcContact.height*1.5f, btAuto[0].width*sc, btAuto[0].height*sc);
		
		rcBG = new Rect(rcNormal.x, rcNormal.y, rcNormal.width, (rcAuto.y+rcAuto.height)-rcNormal.y);
		
		stMode = new GUIStyle();
		// Picks a font by layout height: above 480 uses font16, 321 to 480 uses font12, and 320 or
		// less uses font10.
		stMode.font = heightJog > 320 ? heightJog > 480 ? font.font16 : font.font12 : font.font10;
		stMode.alignment = TextAnchor.MiddleLeft;
		
		oldSelected = SWING_NORMAL;
		isLoaded = true;
	}
	
	/// <summary>
	/// Toggles auto-targeting and stamps autoTime so that DrawGUI plays the slide animation.
	/// SendMessage forwards the new state to the other components on this GameObject.
	/// </summary>
	public virtual void ClickAutoTargetButton ()
	{
		if(!isLoaded)return;
		
		isAutoEnabled = isAutoEnabled == true ? false:true;
		
		autoTime = Time.time;
		
		sfx.Play(play_sound.SFX_TOUCH);
		
		Debug.Log ("isAutoEnabled="+isAutoEnabled);
		SendMessage ("SetAutoTarget",isAutoEnabled);
	}
	
	public virtual void SetAutoCount (int n)
	{
		autoCount = n;
		autoCountStr = ""+n;
	}
	
	public virtual int GetAutoCount ()
	{
		return autoCount;
	}
	
	/// <summary>
	/// Negative values clamp to 0, so decrementing from 0 leaves the count at 0.
	/// </summary>
	public virtual void SetPowerCount (int n)
	{
		if(n < 0)n = 0;
		
		powCount = n;
		powCountStr = ""+n;
	}
	
	public virtual int GetPowerCount ()
	{
		return powCount;
	}
	
	public virtual void SetContactCount (int n)
	{
		if(n < 0)n = 0;
		
		conCount = n;
		conCountStr = ""+n;
	}
	
	public virtual int GetContactCount ()
	{
		return conCount;
	}
	
	/// <summary>
	/// Returns the selected mode's button rectangle, or an all-zero rectangle if selectedSwing
	/// holds none of the three modes.
	/// </summary>
	public virtual Rect GetCurCheckRect ()
	{
		Rect rc = Rect.MinMaxRect(0,0,0,0);
		
		if(selectedSwing == SWING_NORMAL){
			rc = rcNormal;
		} else if(selectedSwing == SWING_POWER){
			rc = rcPower;
		} else if(selectedSwing == SWING_CONTACT){
			rc = rcContact;
		}
		
		return rc;
	}
	
	/// <summary>
	/// Draws a digit string centered on x. Glyph width is 5% of heightJog and height is 1.1875
	/// times that; with heightJog 768 that gives w=38 and h=45. Each character picks glyph
	/// char-'0', and glyphs advance by half a glyph width so they overlap. A null string draws
	/// nothing.
	/// </summary>
	public virtual void DrawWhite (int x, int y, string numStr)
	{
		if(numStr == null)return;
		
		w = (int)(heightJog*0.05f);
		h = (int)(w*1.1875f);
		
		x = (int)(x - w*0.6f*numStr.Length*0.5f);
		
		for(int i = 0 ; i < numStr.Length ; i++){
			int f = numStr[i] - 48;
			GUI.DrawTexture(new Rect(x,y,w,h),fontW[f]);
			x = (int)(x + w*0.5f);
		}
	}
	
	public virtual void Update ()
	{
		// Without a visible strike zone or with input unavailable, the cursor is restored and a
		// fade-out starts once; the timestamp is not reset on later frames.
		if(!scStrike || !scStrike.isShow || !isLoaded || !gi.isInputAvail){
			Screen.showCursor = true;
			if(fadeState != FADE_OUT){
				fadeState = FADE_OUT;
				fadeTime = Time.time;
			}
			return;
		}
		
		// Starts a fade-in unless one is already running or finished.
		if(fadeState != FADE_SHOW && fadeState != FADE_IN){
			fadeState = FADE_IN;
			fadeTime = Time.time;
		}
		
		mp = Input.mousePosition;
		// Mouse coordinates start at the bottom left, so y is flipped first and then both axes are
		// scaled to layout space: with widthRaw 2048 and widthJog 1024, a mouse x of 1000 becomes
		// 500.
		mp.y = gi.heightRaw - mp.y;
		mp.x = mp.x*(widthJog/float.Parse(gi.widthRaw+""));
		mp.y = mp.y*(heightJog/float.Parse(gi.heightRaw+""));
		
		if(rcRange.Contains(mp)){
			Screen.showCursor = false;
			// The bat position is sent as an offset from the range's center, not in screen
			// coordinates.
			mp.x -= rcRange.x+rcRange.width*0.5f;
			mp.y -= rcRange.y+rcRange.height*0.5f;
			scStrike.SetBatPos(new Vector2(mp.x,mp.y));
		} else {
			Screen.showCursor = true;
		}
		
		if(Input.GetMouseButtonDown(0)){
			// A click anywhere outside the panel swings in the selected mode, even outside
			// rcRange.
			if((!rcBG.Contains(mp))){
				if(selectedSwing == SWING_NORMAL){
					SendMessage("OnSwingNormal");
				} else if(selectedSwing == SWING_POWER){
					SendMessage("OnSwingPower");
				} else if(selectedSwing == SWING_CONTACT){
					SendMessage("OnSwingContact");
				}
			} else {
				// Power, contact and auto need a count above zero; with none left, the buzzer
				// plays and the selection stays unchanged. Normal is always selectable.
				if(rcAuto.Contains(mp)){
					if(autoCount > 0){
						ClickAutoTargetButton();
					} else {
						sfx.Play(play_sound.SFX_BUZZER_02);
					}
				} else if(rcNormal.Contains(mp)){
					oldSelected = selectedSwing;
					changeTime = Time.time;
					selectedSwing = SWING_NORMAL;
					sfx.Play(play_sound.SFX_TOUCH);
				} else if(rcPower.Contains(mp)){
					if(powCount > 0){
						oldSelected = selectedSwing;
						changeTime = Time.time;
						selectedSwing = SWING_POWER;
						sfx.Play(play_sound.SFX_TOUCH);
					} else {
						sfx.Play(play_sound.SFX_BUZZER_02);
					}
				} else if(rcContact.Contains(mp)){
					if(conCount > 0){
						oldSelected = selectedSwing;
						changeTime = Time.time;
						selectedSwing = SWING_CONTACT;
						sfx.Play(play_sound.SFX_TOUCH);
					} else {
						sfx.Play(play_sound.SFX_BUZZER_02);
					}
				}
			}
		} else {
			// Hover updates only on frames without a click. Inside rcBG but between buttons,
			// overedButton keeps its previous value.
			if(rcBG.Contains(mp)){
				if(rcAuto.Contains(mp)){
					overedButton = AUTO_TARGET;
				} else if(rcNormal.Contains(mp)){
					overedButton = SWING_NORMAL;
				} else if(rcPower.Contains(mp)){
					overedButton = SWING_POWER;
				} else if(rcContact.Contains(mp)){
					overedButton = SWING_CONTACT;
				}
			} else {
				overedButton = -1;
			}
		}
		
		// Keyboard shortcuts that mirror the button clicks, checked every frame whether or not the
		// mouse was clicked.
		if(Input.GetKeyDown (KeyCode.A)){
			if(autoCount > 0){
				ClickAutoTargetButton();
			} else {
				sfx.Play(play_sound.SFX_BUZZER_02);
			}
		} else if(Input.GetKeyDown (KeyCode.Z)){
			oldSelected = selectedSwing;
			changeTime = Time.time;
			selectedSwing = SWING_NORMAL;
			sfx.Play(play_sound.SFX_TOUCH);
		} else if(Input.GetKeyDown (KeyCode.X)){
			if(powCount > 0){
				oldSelected = selectedSwing;
				changeTime = Time.time;
				selectedSwing = SWING_POWER;
				sfx.Play(play_sound.SFX_TOUCH);
			} else {
				sfx.Play(play_sound.SFX_BUZZER_02);
			}
		} else if(Input.GetKeyDown (KeyCode.C)){
			if(conCount > 0){
				oldSelected = selectedSwing;
				changeTime = Time.time;
				selectedSwing = SWING_CONTACT;
				sfx.Play(play_sound.SFX_TOUCH);
			} else {
				sfx.Play(play_sound.SFX_BUZZER_02);
			}
		}
	}
	
	/// <summary>
	/// Spends one use of the selected skill mode and drops back to normal when it runs out, with
	/// the same change animation as a manual switch. If auto-target is on, it also spends one auto
	/// use.
	/// </summary>
	public virtual void CountSkillButton ()
	{
		if(selectedSwing == SWING_POWER){
			SetPowerCount(GetPowerCount()-1);
			if(GetPowerCount() < 1){
				oldSelected = selectedSwing;
				changeTime = Time.time;
				selectedSwing = SWING_NORMAL;
				sfx.Play(play_sound.SFX_TOUCH);
			}
		} else if(selectedSwing == SWING_CONTACT){
			SetContactCount(GetContactCount()-1);
			if(GetContactCount() < 1){
				oldSelected = selectedSwing;
				changeTime = Time.time;
				selectedSwing = SWING_NORMAL;
				sfx.Play(play_sound.SFX_TOUCH);
			}
		}
		
		if(isAutoEnabled){
			SetAutoCount(GetAutoCount()-1);
			
			// In online play against a user, auto-target use is also reported over the network.
			if(gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)net.StartCoroutine(net.SendUseSkillAutoTarget(1));
			
			// ClickAutoTargetButton toggles, so here it switches auto-target off once the count
			// hits zero.
			if(autoCount < 1){
				ClickAutoTargetButton();
			}
		}
	}
	
	public virtual void DrawGUI ()
	{
		if(!scStrike || !scStrike.isShow || !isLoaded)return;
		
		// Mathf.Lerp clamps its factor, so alpha reaches exactly 1 after one sixth of a second and
		// the state then becomes FADE_SHOW. The alpha value is applied only where GUI.color is
		// restored after the auto animation and in the change fade.
		float alpha = 1;
		
		if(fadeState == FADE_IN){
			alpha = Mathf.Lerp(0,1,(Time.time-fadeTime)*6);
			
			if(alpha == 1)fadeState = FADE_SHOW;
		} else if(fadeState == FADE_OUT){
			alpha = Mathf.Lerp(0,1,(Time.time-fadeTime)*6);
			
			if(alpha == 1)fadeState = FADE_SHOW;
		}
		
		if(autoCount > 0){
			if(isAutoEnabled){
				
				// Switching on: over one eighth of a second the plain button fades out while the
				// active one slides in from 30% of its width to the right and fades in.
				if(autoTime > 0){
					float atime = Mathf.Lerp(1,0,(Time.time-autoTime)*8);
					
					Color temp = GUI.color;
					temp.a = atime;
					GUI.color = temp;
					
					GUI.DrawTexture(rcAuto, btAuto[BT_NORMAL]);
					DrawWhite((int)(rcAuto.x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
					
					float x = Mathf.Lerp(rcAuto.x+rcAuto.width*0.3f,rcAuto.x,(Time.time-autoTime)*8);
					
					float ctime = Mathf.Lerp(0,1,(Time.time-autoTime)*8);
					
					temp = GUI.color;
					temp.a = ctime;
					GUI.color = temp;
					
					GUI.DrawTexture(new Rect(x,rcAuto.y,rcAuto.width,rcAuto.height), btAuto[BT_ACTIVE]);
					DrawWhite((int)(x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
					
					// Lerp lands exactly on rcAuto.x once its factor reaches 1, which ends the
					// animation.
					if(x == rcAuto.x)autoTime = 0;
					
					temp = GUI.color;
					temp.a = alpha;
					GUI.color = temp;
				} else {
					GUI.DrawTexture(rcAuto, btAuto[BT_ACTIVE]);
					DrawWhite((int)(rcAuto.x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
				}
			} else {
				// Switching off plays the reverse: the active button slides right and fades out
				// over the plain one.
				if(autoTime > 0){
					GUI.DrawTexture(rcAuto, btAuto[BT_NORMAL]);
					DrawWhite((int)(rcAuto.x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
					
					int ex = (int)(rcAuto.x + rcAuto.width*0.3f);
					float x = Mathf.Lerp(rcAuto.x,ex,(Time.time-autoTime)*8);
					
					float ctime = Mathf.Lerp(1,0,(Time.time-autoTime)*8);
					
					Color temp = GUI.color;
					temp.a = ctime;
					GUI.color = temp;
					
					GUI.DrawTexture(new Rect(x,rcAuto.y,rcAuto.width,rcAuto.height), btAuto[BT_ACTIVE]);
					DrawWhite((int)(x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
					
					if(x == ex)autoTime = 0;
					
					temp = GUI.color;
					temp.a = alpha;
					GUI.color = temp;
				} else {
					if(overedButton == AUTO_TARGET)GUI.DrawTexture(rcAuto, btAuto[BT_OVER]);
					else GUI.DrawTexture(rcAuto, btAuto[BT_NORMAL]);
					DrawWhite((int)(rcAuto.x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
				}
			}
		} else {
			GUI.DrawTexture(rcAuto, btAuto[BT_DISABLE]);
			DrawWhite((int)(rcAuto.x+rcAuto.width*0.78f),(int)(rcAuto.y+rcAuto.height*0.13f),autoCountStr);
		}
		
		if(overedButton == SWING_NORMAL) GUI.DrawTexture(rcNormal, btNormal[BT_OVER]);
		else GUI.DrawTexture(rcNormal, btNormal[BT_NORMAL]);
		
		if(powCount > 0){
			if(overedButton == SWING_POWER) GUI.DrawTexture(rcPower, btPower[BT_OVER]);
			else GUI.DrawTexture(rcPower, btPower[BT_NORMAL]);
			DrawWhite((int)(rcPower.x+rcPower.width*0.78f),(int)(rcPower.y+rcPower.height*0.13f),powCountStr);
		} else {
			GUI.DrawTexture(rcPower, btPower[BT_DISABLE]);
			DrawWhite((int)(rcPower.x+rcPower.width*0.78f),(int)(rcPower.y+rcPower.height*0.13f),powCountStr);
		}
		
		if(conCount > 0){
			if(overedButton == SWING_CONTACT) GUI.DrawTexture(rcContact, btContact[BT_OVER]);
			else GUI.DrawTexture(rcContact, btContact[BT_NORMAL]);
			DrawWhite((int)(rcContact.x+rcContact.width*0.78f),(int)(rcContact.y+rcContact.height*0.13f),conCountStr);
		} else {
			GUI.DrawTexture(rcContact, btContact[BT_DISABLE]);
			DrawWhite((int)(rcContact.x+rcContact.width*0.78f),(int)(rcContact.y+rcContact.height*0.13f),conCountStr);
		}
		
		// The previously selected button's active image fades out over a third of a second, scaled
		// by the panel alpha, and changeTime clears when it is fully transparent.
		if(changeTime > 0){
			float changeAlpha = Mathf.Lerp(1,0,(Time.time-changeTime)*3)*alpha;
			Color temp = GUI.color;
			temp.a = changeAlpha;
			GUI.color = temp;
			
			if(GUI.color.a == 0)changeTime = 0;
			
			if(oldSelected == SWING_NORMAL){
				GUI.DrawTexture(rcNormal, btNormal[BT_ACTIVE]);
				DrawWhite((int)(rcNormal.x+rcNormal.width*0.78f),(int)(rcNormal.y+rcNormal.height*0.13f),normalStr);
			} else if(oldSelected == SWING_POWER){
				GUI.DrawTexture(rcPower, btPower[BT_ACTIVE]);
				DrawWhite((int)(rcPower.x+rcPower.width*0.78f),(int)(rcPower.y+rcPower.height*0.13f),powCountStr);
			} else if(oldSelected == SWING_CONTACT){
				GUI.DrawTexture(rcContact, btContact[BT_ACTIVE]);
				DrawWhite((int)(rcContact.x+rcContact.width*0.78f),(int)(rcContact.y+rcContact.height*0.13f),conCountStr);
			}
		}
		
		int bc = 1;
		Color temp1 = GUI.color;
		temp1.a = bc;
		GUI.color = temp1;
		
		// The current selection is drawn at full opacity on top of everything else.
		if(selectedSwing == SWING_NORMAL){
			GUI.DrawTexture(rcNormal, btNormal[BT_ACTIVE]);
			DrawWhite((int)(rcNormal.x+rcNormal.width*0.78f),(int)(rcNormal.y+rcNormal.height*0.13f),normalStr);
		} else if(selectedSwing == SWING_POWER){
			GUI.DrawTexture(rcPower, btPower[BT_ACTIVE]);
			DrawWhite((int)(rcPower.x+rcPower.width*0.78f),(int)(rcPower.y+rcPower.height*0.13f),powCountStr);
		} else if(selectedSwing == SWING_CONTACT){
			GUI.DrawTexture(rcContact, btContact[BT_ACTIVE]);
			DrawWhite((int)(rcContact.x+rcContact.width*0.78f),(int)(rcContact.y+rcContact.height*0.13f),conCountStr);
		}
		
		// Leaves GUI.color fully opaque so that later GUI drawing is not faded.
		bc = 1;
		temp1 = GUI.color;
		temp1.a = bc;
		GUI.color = temp1;
	}
}
