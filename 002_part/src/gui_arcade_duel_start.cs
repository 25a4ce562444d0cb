/*
 * Draws the arcade duel-start panel: a player info strip on the left and a central start button.
 * Update turns a press on the button into messages to sibling components. DrawGUI runs a fade-in,
 * a looping glow on the button, a fade-out and a growing press effect, all timed from startTime
 * and effStartTime. ShowDuelStart and HideDuelStart reset these timers. LoadRes must run before
 * any of them, because gi, the textures and the layout rectangles come from it.
 */
using UnityEngine;

[System.Serializable]
public class gui_arcade_duel_start : MonoBehaviour {
    
    private Texture2D infoL;
    private Texture2D[] btDual;
    
    private Texture2D flag;

    private Rect rcBtDual;
    private Rect rcInfoL;
    
    private game_info gi;
    private play_sound sfx;
    private float sc;
    
    private bool isShow = false;
    private bool isFadeIn = false;
    private bool isFadeOut = false;
    private bool isActive = false;
    private float startTime;
    
    private int lightStep = 0;
    private bool isLight = false;
    
    private bool isLoaded = false;
    
    private GUIStyle nameSt;
    private GUIStyle sbSt;
    private GUIStyle lvSt;
    
    private float effStartTime = -1.0f;
    private Rect effectRc;

	public void LoadRes( AssetBundle ab ) {
		
		// Styles, helper lookups and the texture array are built only on the first load. Larger
		// fonts are chosen when the screen is taller than 320.
		if( !isLoaded) {
			sfx = GameObject.Find( "SFX" ).GetComponent<play_sound>();
			gi = GameObject.Find( "GameInfo" ).GetComponent<game_info>();
			font_list fl = GameObject.Find( "GameInfo" ).GetComponent<font_list>();
			sc = gi.GetScale();
			
			nameSt = new GUIStyle();
			nameSt.alignment = TextAnchor.UpperLeft;
			nameSt.normal.textColor = new Color(1,1,1);
			nameSt.font = gi.height>320?fl.han19:fl.han12;
			
			sbSt = new GUIStyle();
			sbSt.alignment = TextAnchor.UpperLeft;
			sbSt.normal.textColor = new Color(0.8f,0.66f,0.275f);
			sbSt.font = gi.height>320?fl.font16:fl.font10;
			
			lvSt = new GUIStyle();
			lvSt.alignment = TextAnchor.UpperLeft;
			lvSt.normal.textColor = new Color(0.8f,0.8f,0.8f);
			lvSt.font = gi.height>320?fl.font16:fl.font12;
			
			btDual = new Texture2D[4];
		}
        
        btDual[0] = ab.Load("Btn_DuelStart_no", typeof(Texture2D)) as Texture2D;
        btDual[1] = ab.Load("Btn_DuelStart_pr", typeof(Texture2D)) as Texture2D;
        btDual[2] = ab.Load("Btn_DuelStart_Light", typeof(Texture2D)) as Texture2D;
        btDual[3] = ab.Load("Btn_DuelStart_eff", typeof(Texture2D)) as Texture2D;
        infoL = ab.Load("Sub_Arcade_Info_Left", typeof(Texture2D)) as Texture2D;
        
		// Layout rectangles come from the first loaded textures only. Later loads swap the images
		// but keep the first sizes.
		if( !isLoaded ) {
			rcBtDual = new Rect( gi.width*0.5f-btDual[0].width*sc*0.5f, gi.height*0.99f-btDual[0].height*sc, btDual[0].width*sc, btDual[0].height*sc );
			rcInfoL = new Rect(gi.width*0.01f, gi.height*0.99f-infoL.height*sc, gi.width*0.47f, infoL.height*sc  );
		}
		
		isLoaded = true;
	}
	
	public void Update() {
		// isActive blocks any further press until ShowDuelStart or HideDuelStart clears it.
		if( !isShow || isActive || !gi.isInputAvail ) return;
		
		if( Input.GetMouseButtonDown( 0 ) ) {
			Vector2 pos = gi.GetMousePos();
			
			if( rcBtDual.Contains(pos) ) {
				// SendMessage reaches every component on this GameObject. SelectedStadium is sent
				// before ClickedDualStart.
				SendMessage( "SelectedStadium" );
				effectRc = rcBtDual;
				effStartTime = Time.time;
				isActive = true;
				SendMessage( "ClickedDualStart" );
			}
		}
	}
	
	public void ShowDuelStart() {
        isShow = true;
        isFadeIn = true;
        isFadeOut = false;
        isActive = false;
        startTime = Time.time;
        // A negative effStartTime switches the press effect off, because DrawGUI only draws it
        // when the value is greater than 0.
        effStartTime = -1;
        flag = gi.GetNationFlagIcon( gi.curUser.nation );
	}
	
	public void HideDuelStart() {
        isFadeOut = true;
        isActive = false;
        startTime = Time.time;
        effStartTime = -1;
	}
	
	public void DrawInfoLeft() {
		GUI.DrawTexture( rcInfoL, infoL );
		
		float xx = rcInfoL.x + gi.width*0.01f;
		// The flag is 70% of the panel height, and its width keeps the flag's aspect ratio. For
		// example, a 50-high panel and a 64x48 flag give a 35-high, about 46.7-wide icon.
		float yy = rcInfoL.height*0.7f;
		float ww = flag.width*(yy/flag.height);
		
		GUI.DrawTexture( new Rect( xx, rcInfoL.y+gi.height*0.01f, ww, yy ), flag );
		xx += ww + gi.width*0.01f;
		
		// The title, the level and the name follow left to right with gaps of 1% of the width. The
		// name gets whatever panel width is left.
		GUIContent con = new GUIContent(gi.curUser.callTitle);
		Vector2 sz = sbSt.CalcSize( con );
		GUI.Label(new Rect( xx, rcInfoL.y+gi.height*0.015f, sz.x, rcInfoL.height-gi.height*0.03f ), con, sbSt);
		xx += sz.x+gi.width*0.01f;
		
		con = new GUIContent("lv."+gi.curChar.lv);
		sz = lvSt.CalcSize( con );
		GUI.Label(new Rect( xx, rcInfoL.y, sz.x, rcInfoL.height), con, lvSt);
		xx += sz.x+gi.width*0.01f;
		
		GUI.Label(new Rect( xx, rcInfoL.y, rcInfoL.width-(xx-rcInfoL.x), rcInfoL.height), gi.curUser.name, nameSt);
	}
	
	public void DrawGUI( Vector2 ap ) {
        if( !isShow ) return;
        float a;
        Color c;
        
        if( isFadeOut ) {
        	// The fade-out takes 0.2 s. The alpha it sets also applies to the info strip and the
        	// button drawn below.
        	a = Mathf.Lerp( 1, 0, (Time.time-startTime)*5 );
        	c = GUI.color; c.a = a; GUI.color = c;
        	if( a == 0 ) {
    	        isFadeOut = false;
    	        isLight = false;
    	        isShow = false;
        	}
        }
        else if( isFadeIn ) {
			// The fade-in takes 1/3 s. When the alpha reaches exactly 1, the glow loop starts and
			// its timer restarts.
			a = Mathf.Lerp( 0, 1, (Time.time-startTime)*3 );
			c = GUI.color; c.a = a; GUI.color = c;
			if( a == 1.0f ) {
				isFadeIn = false;
				isLight = true;
				lightStep = 0;
				startTime = Time.time;
			}
        }
        
        DrawInfoLeft();
        
        // The animation offset is added only for drawing and removed again below, so rcBtDual
        // stays the hit area that Update tests.
        rcBtDual.x += ap.x;
        rcBtDual.y += ap.y;
        if( isActive ) GUI.DrawTexture( rcBtDual, btDual[1] );
        else GUI.DrawTexture( rcBtDual, btDual[0] );
        
        if( isLight ) {
        	if( lightStep == 0 ) {
	        	// The glow fades in over 2 s and then out over 0.5 s (lightStep 1), and this
	        	// repeats while isLight is set.
	        	a = Mathf.Lerp( 0, 1, (Time.time-startTime)*0.5f );
	        	c = GUI.color; c.a = a; GUI.color = c;
	        	if( GUI.color.a == 1 ) {
	        		lightStep = 1;
	        		startTime = Time.time;
	        	}
        	}
        	else if( lightStep == 1 ) {
	        	a = Mathf.Lerp( 1, 0, (Time.time-startTime)*2 );
	        	c = GUI.color; c.a = a; GUI.color = c;
	        	if( GUI.color.a == 0 ) {
	        		lightStep = 0;
	        		startTime = Time.time;
	        	}
        	}
        		
    		GUI.DrawTexture( rcBtDual, btDual[2] );
        }
            
        rcBtDual.x -= ap.x;
        rcBtDual.y -= ap.y;
        
        if( effStartTime > 0 ) {
        	// Over 1/8 s, the effect grows from 1x to 3x the button around its centre while fading
        	// from 1 to 0. Then effStartTime is reset.
        	float per = Mathf.Lerp( 1, 3, (Time.time-effStartTime)*8 );
        	float alp = Mathf.Lerp( 1, 0, (Time.time-effStartTime)*8 );
        	c = GUI.color; c.a = alp; GUI.color = c;
        	GUI.DrawTexture(
        		new Rect( effectRc.x-(effectRc.width*per-effectRc.width)/2+ap.x,
        			  effectRc.y-(effectRc.height*per-effectRc.height)/2+ap.y,
        			  effectRc.width*per,
        			  effectRc.height*per ), btDual[3] );
        		
        	if( per == 3 ) effStartTime = -1;
        }
        
        // The alpha is put back to 1 so that later GUI drawing is not left faded.
        c = GUI.color; c.a = 1.0f; GUI.color = c;
	}
}
