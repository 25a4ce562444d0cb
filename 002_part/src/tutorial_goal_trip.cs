/*
 * Draws a goal banner with Unity's immediate-mode GUI: a three-piece background holding a
 * description label, followed by a row of per-ball indicator icons, fading in and out. LoadRes
 * must run before anything else; until then ShowGoalTip and DrawGUI return at once. ShowGoalTip
 * sets the text, restarts the fade and computes every rectangle. SetGoalIndicate, FillGoalIndicate
 * and FlipIndicate change the indicator state that DrawGUI reads on each GUI pass, where fadeDir
 * and startTime drive the alpha.
 */
using UnityEngine;
using System.Xml.Schema;


[System.Serializable]

public class tutorial_goal_trip : MonoBehaviour
{
	
	/// <summary>
	/// Only the first call caches game_info, the font list and the scale and builds the arrays;
	/// later calls just reload the six textures from the given bundle.
	/// </summary>
	public      virtual void LoadRes( AssetBundle tip)
	{
		font_list fl = null;
		if( !gi )
		{
			gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

			sc = gi.GetScale();
			
			bg = new Texture2D[3];
			indicate = new Texture2D[3];
		}
		
		bg[0] = (Texture2D)tip.Load("story_ingame_gauge_left", typeof(Texture2D));
		bg[1] = (Texture2D)tip.Load("story_ingame_gauge_center", typeof(Texture2D));
		bg[2] = (Texture2D)tip.Load("story_ingame_gauge_right", typeof(Texture2D));
		
		indicate[0] = (Texture2D)tip.Load("Ingame_Top_Win_Bg02a", typeof(Texture2D));
		indicate[1] = (Texture2D)tip.Load("Ingame_Top_Win_Bg03b", typeof(Texture2D));
		indicate[2] = (Texture2D)tip.Load("Ingame_Top_Win_Bg03b_red", typeof(Texture2D));

		if( stDesc == null )
		{
			stDesc = new GUIStyle();
			stDesc.alignment = TextAnchor.MiddleCenter;
			stDesc.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
			stDesc.wordWrap = true;
			stDesc.font = gi.height > 320 ? fl.font24 : fl.font16;
		}
		
		isLoaded = true;
	}
		
	public virtual void ShowGoalTip(string txt, int cnt)
	{		
		if( !isLoaded ) return;
		
		// A hidden banner, or one fading out, restarts its fade-in; one already showing keeps its
		// alpha and only gets new text and layout.
		if( !isShow || fadeDir == 2 )
		{
			isShow = true;
			startTime = Time.time;
			fadeDir = 1;
		}
		
		desc = txt;
		ballCount = cnt;
		
		Vector2 size = stDesc.CalcSize( new GUIContent(desc) );
			
		float ty = gi.gameMode != game_info.GAMEMODE_VS_COM? gi.height * 0.08f : gi.height * 0.11f;
		rcBg = new Rect(gi.width * 0.05f, ty, size.x * 1.2f, size.y * 1.5f);
		// Width adds 1.1 scaled icon widths per ball, e.g. 3 balls, a 20px icon and sc 1 add 66px,
		// plus 5% of screen height.
		rcBgFull = new Rect( rcBg.x, rcBg.y, rcBg.width + gi.height *0.05f +(cnt * indicate[0].width)*sc*1.1f, rcBg.height);
		
		// Right-aligns the banner with a 5% screen-width margin.
		rcBg.x = rcBgFull.x = gi.width - ( gi.width *0.05f ) - rcBgFull.width;
		
		rcIndicates = new Rect[cnt];
		for( int k=0; k<cnt; k++)
		{
			// Y sits at the bottom edge of an icon centred in the banner height, and the height is
			// negative, so the rect extends upward from there.
			rcIndicates[k] = new Rect(rcBg.x + rcBg.width + gi.height *0.01f + (k*indicate[0].width) *sc *1.1f, rcBg.y + (rcBg.height - indicate[0].height *sc)*0.5f+ indicate[0].height *sc, indicate[0].width *sc, -indicate[0].height *sc	);
			indiType[k] = COUNT_EMPTY;
		}
		
		Debug.Log("ShowGoalTip");
		
	}
	
	public virtual void HideGoalTip()
	{
		fadeDir = 2;
		startTime = Time.time;
		
		Debug.Log("HideGoalTip");
	}
	
	public virtual bool IsShow() { return isShow; }
	
	
	public virtual bool IsShow( bool boo )
	{
		isShow = boo;
		Debug.Log("IsShow : " + isShow);
		return isShow;
	}
	
	public virtual void SetGoalIndicate(int idx, int t)
	{
		indiType[idx] = t;
	}
	
	public virtual void FillGoalIndicate( int count, int t )
	{
		for( int i =0; i< count; i ++)
			indiType[i] = t;
	}
	
	public virtual void FlipIndicate( int idx )
	{
		flipTime = Time.time;
		flipIdx = idx;
	}
	
	public virtual void DrawGUI()
	{
		if( !isLoaded || !isShow ) return;
		
		if( fadeDir == 1 )
		{
			// Lerp clamps its factor, so alpha reaches exactly 1 after about a third of a second
			// and the fade-in ends.
			float t0 = Mathf.Lerp( 0, 1.0f, (Time.time -startTime) *3);
			Color c0 = GUI.color;
			GUI.color = new Color(c0.r, c0.g, c0.b, t0);
			
			if( GUI.color.a == 1 ) fadeDir = 0 ;
					
		}
		else if( fadeDir == 2 )
		{	
			// Fade-out takes a quarter second, and on reaching 0 the banner hides.
			float t0 = Mathf.Lerp( 1.0f, 0, (Time.time -startTime) *4);
			Color c0 = GUI.color;
			GUI.color = new Color(c0.r, c0.g, c0.b, t0);
			
			if( GUI.color.a == 0 )
			{
				fadeDir = 0;
				isShow = false;
			}
			
		}
		
		//1. 백그라운드
		GUI.DrawTexture(new Rect(rcBg.x -bg[0].width*sc, rcBg.y, bg[0].width*sc, rcBg.height), bg[0] );
		GUI.DrawTexture( rcBgFull, bg[1] );
		GUI.Label(rcBg, desc, stDesc);
		GUI.DrawTexture(new Rect(rcBg.x + rcBgFull.width, rcBg.y, bg[2].width *sc, rcBg.height), bg[2] );
		
		//2. indicate
		for ( int k=0; k<ballCount; k++ )
		{
			if( flipTime > 0 &&  indiType[k] == COUNT_SUCCESS )
			{
				// PingPong over 0.4 swings between 0 and 0.4, so each success icon alternates with
				// the empty icon. The blink stops once 1.5 seconds have passed.
				float fFlip = Mathf.PingPong(Time.time - flipTime, 0.4f);
				
				if( fFlip > 0.2f )
				{
					GUI.DrawTexture(rcIndicates[k], indicate[0]);	
					if( Time.time - flipTime > 1.5f )
						flipTime = -1;
					continue;
				}
			}
			
			// The state value indexes the texture array directly, matching COUNT_EMPTY,
			// COUNT_SUCCESS and COUNT_FAILED to indices 0 to 2.
			GUI.DrawTexture(rcIndicates[k], indicate[indiType[k]]);
		
		}
		
		// Restores full alpha so GUI drawn afterwards is not faded.
		float t1 =1.0f;
		Color c1 = GUI.color;
		GUI.color = new Color(c1.r, c1.g, c1.b, t1);
		
	}
	
	public static int COUNT_EMPTY = 0;
	public static int COUNT_SUCCESS =1;
	public static int COUNT_FAILED =2;

		
	private	Texture2D[]	indicate;	
	private	Texture2D[]	bg;	
	
	private Rect	rcBg;
	private Rect	rcBgFull;
	private Rect[]	rcIndicates;
		
	private GUIStyle	stDesc;
	
	private bool	isLoaded = false;
	private bool	isShow = false;
	
	private float	startTime;
	
	private float	flipTime = -1;
	private int	flipIdx = 0;
	
	private int	fadeDir = 0;
	
	private float		sc;

	private game_info gi;

	private	string	scene;
			
	/// <summary>
	/// Holds one state per ball, with room for ten.
	/// </summary>
	private int[]	indiType = new int[10];
	
	private int ballCount;
	
	private string	desc;
	
}
