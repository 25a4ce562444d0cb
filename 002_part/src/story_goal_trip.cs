/*
 * Draws a goal banner with a text description and a row of state icons through immediate-mode GUI
 * calls, fading it in and out. LoadRes must run first: it looks up screen and font data, loads the
 * textures from the bundle and sets isLoaded. ShowGoalTip then sizes the banner around the text
 * and lays out one icon rect per count. Icon states are set with SetGoalIndicate or
 * FillGoalIndicate, and FlipIndicate starts a blink. DrawGUI reads all of this shared state on
 * each call, and HideGoalTip only starts the fade-out, because isShow is cleared once alpha
 * reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class story_goal_trip : MonoBehaviour{
	/// <summary>
	/// These state values also serve as indices into indicate in DrawGUI: 0 draws the empty icon, 1
	/// the success icon and 2 the red icon.
	/// </summary>
	public static int COUNT_SUCCESS = 1;
	public static int COUNT_FAILED = 2;
	public static int COUNT_EMPTY = 0;	// not success, not failed
		
	Texture2D[] indicate;
	Texture2D[] bg;
	Rect rcBg;
	Rect rcBgFull;
	Rect[] rcIndicates;
	GUIStyle stDesc;
	
	private bool isLoaded = false;
    private bool isShow = false;
    private float startTime = 0;
	
    private float flipTime = -1;
	private int flipIdx = 0;
	
	private int fadeDir = 0; // 0 - stay, 1 - fade in, 2 - fade out
	
	private float sc;
	
	private game_info gi;
	private string scene;
	
	int[] indiType = new int[10];
	
	int ballCount;
	string desc;	
	
    public virtual void LoadRes(AssetBundle tip)
    {
		font_list fl = null;
		// The lookup and array allocation happen only on the first call, so later calls reuse the
		// arrays and just reload the textures.
		if(!gi){
			gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
			
		    sc = (float)gi.GetScale();
			bg = new Texture2D[3];
			indicate = new Texture2D[3];
		}
		 
		bg[0] = (Texture2D)tip.Load("story_ingame_gauge_left", typeof(Texture2D));
        bg[1] = (Texture2D)tip.Load("story_ingame_gauge_center", typeof(Texture2D));
        bg[2] = (Texture2D)tip.Load("story_ingame_gauge_right", typeof(Texture2D));

        indicate[0] = (Texture2D)tip.Load("Ingame_Top_Win_Bg02a", typeof(Texture2D));
        indicate[1] = (Texture2D)tip.Load("Ingame_Top_Win_Bg03b", typeof(Texture2D));
		indicate[2] = (Texture2D)tip.Load("Ingame_Top_Win_Bg03b_red", typeof(Texture2D));
		
	    if(null == stDesc){
	        stDesc = new GUIStyle();
	        stDesc.alignment = TextAnchor.MiddleCenter;
	        stDesc.normal.textColor = new Color(.8f, .8f, .8f);
	        stDesc.wordWrap = true;
	        // Screens taller than 320 pixels get the larger font.
	        stDesc.font = gi.height > 320 ? fl.font24 : fl.font16;
	    }

       isLoaded = true;
    }
    
    public virtual void ShowGoalTip(string txt, int cnt = 0)
    {
        // A fade restarts only when the tip is hidden or fading out; if it is already shown or
        // fading in, only the text and count change.
        if(!isShow || fadeDir == 2){
            isShow = true;
            startTime = Time.time;

            fadeDir = 1;
        }
		
		desc = txt;
		ballCount = cnt;
		
		Vector2 size = stDesc.CalcSize(new GUIContent(desc));
		
		float y = (gi.gameMode == game_info.GAMEMODE_VS_COM) ? (gi.height * .11f) : (gi.height * .08f);
		rcBg = new Rect(gi.width * .05f, y, size.x*1.2f, size.y*1.5f);
		// Example: text 200x20, icon width 20, sc 1, height 320, cnt 3 gives rcBg 240x30 and a
		// full width of 240+16+3*22=322.
		rcBgFull = new Rect(rcBg.x, rcBg.y, rcBg.width + gi.height*.05f + cnt*((Texture)indicate[0]).width * sc*1.1f, rcBg.height);
		// Both rects get the same x, so the banner ends 5% of the screen width from the right
		// edge.
		rcBg.x = rcBgFull.x = gi.width - gi.width*.05f - rcBgFull.width;
		
		rcIndicates = new Rect[cnt];
		
		for(int i=0; i<cnt; ++i){
			// The top edge moves down by the icon height and the height is negative, so each icon
			// is drawn mirrored vertically, centred in the banner and spaced 1.1 icon widths
			// apart.
			rcIndicates[i] = new Rect(rcBg.x + rcBg.width + gi.height * .01f + i*((Texture)indicate[0]).width * sc*1.1f, rcBg.y + (rcBg.height - ((Texture)indicate[0]).height*sc)*.5f + ((Texture)indicate[0]).height*sc, ((Texture)indicate[0]).width*sc, -((Texture)indicate[0]).height*sc);
			indiType[i] = COUNT_EMPTY;
		}		
    }
    
    public virtual void HideGoalTip()
    {
		fadeDir = 2;
		startTime = Time.time;

    	// dont make a show false status here since its nice to show our tips some extra time within fadeout ...
    }
    
    public virtual bool IsShow()
    {
    	return isShow;
    }
    
    public virtual void SetGoalIndicate(int idx, int t)
    {
    	indiType[idx] = t;
    }
    
    public virtual void FillGoalIndicate(int count, int t)
    {
    	for(int i=0; i<count; ++i){
			indiType[i] = t;
		}
    }
    
    public virtual void FlipIndicate(int idx)
    {
    	flipTime = Time.time;
    	flipIdx = idx;
    }
    
	public virtual void DrawGUI(){
		if(!isLoaded)return;	
		if(!isShow)return;

		if(fadeDir == 1){
			// Lerp clamps t to 1, so alpha reaches exactly 1 after 1/3 second and the equality
			// check below can succeed; the fade-out takes 1/4 second.
			float alpha = Mathf.Lerp(0, 1f, (Time.time - startTime)*3);
			Color innerColor = GUI.color;
			innerColor.a = alpha;
			GUI.color = innerColor;
			
			if(GUI.color.a == 1)fadeDir = 0;  // done
		}else if(fadeDir == 2){
			float alpha = Mathf.Lerp(1, 0, (Time.time - startTime)*4);
			Color innerColor = GUI.color;
			innerColor.a = alpha;
			GUI.color = innerColor;
		
			if(GUI.color.a == 0){fadeDir = 0; isShow = false;} // done
		}
		
		// The left cap sits just left of rcBg and the right cap starts where rcBgFull ends.
		GUI.DrawTexture(new Rect(rcBg.x - ((Texture)bg[0]).width*sc, rcBg.y, ((Texture)bg[0]).width*sc, rcBg.height), bg[0]);
		GUI.DrawTexture(rcBgFull, bg[1]);
        GUI.Label(rcBg, desc, stDesc);
		GUI.DrawTexture(new Rect(rcBg.x + rcBgFull.width, rcBg.y, ((Texture)bg[2]).width*sc, rcBg.height), bg[2]);

		int i;
		for(i=0; i<ballCount; ++i){
			// PingPong over 0.4 repeats every 0.8 seconds, so success icons show the empty texture
			// for half of each cycle until 1.5 seconds pass and flipTime resets to -1.
			if(flipTime > 0 && indiType[i] == COUNT_SUCCESS && Mathf.PingPong(Time.time - flipTime, 0.4f)>.2f){
				GUI.DrawTexture(rcIndicates[i], indicate[0]);

				if(Time.time - flipTime > 1.5f)flipTime = -1;
			}
			else{
				GUI.DrawTexture(rcIndicates[i], indicate[indiType[i]]);
			}
		}
		
	    // Alpha goes back to 1 so that later GUI drawing is not faded.
	    float finalAlpha = 1f;
	    Color finalColor = GUI.color;
	    finalColor.a = finalAlpha;
	    GUI.color = finalColor;
	}
	
	public virtual void Main(){		
			
	}
}
