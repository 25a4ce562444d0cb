/*
 * Draws a top score bar that slides down from above the screen, showing top score, current score,
 * home runs, max distance and outs as bitmap digits. It can also pop the home-run figure and flash
 * a pause tip. LoadRes must run first to fetch game_info and cut the digit sheet, and SetHUDInfo
 * must supply a GameState before DrawGUI, which reads it every frame. The show and pop methods
 * only arm start times and a direction; DrawGUI advances every animation from Time.time.
 */
using UnityEngine;
using System;

[Serializable]
public class gui_arcade_hud : MonoBehaviour
{


	private	Texture2D		backImg;
	private	Texture2D		pauseImg;
	private	Texture2D[]	fontW;
	private	Texture2D[]	fontB;
	private	Texture2D[]	fontY;
	private	bool			isShow;
	private	float			startTime=-1;
	private	float			popStartTime=-1;
	private	float			popStartScale;
	private float			popScale;
	private	float			popWeight;

	private	int				lastY;
	private	int				slideDir;

	private	GameState 		gameState;
	private game_info		gi;

	private	float			pauseStartTime=-1;
	private	int				pauseCount;

	private	string			str;
	private	int				w;
	private	int				h;
	private	int				x;
	private	int				y;
	private	int				n;
	private	int				scW;
	private	int				scH;
	private	int				i;
	private	int				ft;
	private	float			sc;

	public	 virtual	void LoadRes( AssetBundle ab )
	{
		gi = (game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info)));

		backImg 	= (Texture2D)ab.Load("board", typeof(Texture2D));
		pauseImg	= (Texture2D)ab.Load("pause_tip", typeof(Texture2D));

		Texture2D	ntex	= (Texture2D)ab.Load("hud_font", typeof(Texture2D));
		// The sheet holds ten equal columns, and column i becomes the glyph for digit i; e.g. a
		// 320-pixel-wide sheet gives 32-pixel glyphs.
		int			w		= ntex.width/10;
		int			h		= ntex.height;

		fontW		= new Texture2D[10];
		for( int i=0; i<10; i++ )
		{
			Color[]	col	= ntex.GetPixels(i*w,0,w,h);

			fontW[i]	= new Texture2D(w,h,TextureFormat.RGBA32,false);
			fontW[i].SetPixels(0,0,w,h,col);
			fontW[i].Apply();
		}
	}

	public	 virtual	void ShowHUD( bool s )
	{
		isShow	= s;
	}

	public	 virtual	void PoppingHomerun()
	{
		popStartTime	= Time.time;
		popStartScale	= 1;
		popScale		= 3;
		popWeight		= 6;
	}

	public	 virtual	void ShowHUDSlideIn()
	{
		startTime	= Time.time;

		// The pause tip replays only while gi.pauseAccount is below 4, and resetting pauseCount
		// allows six more flashes.
		if( gi.pauseAccount < 4 ) 
		{
			pauseStartTime	= Time.time;
			pauseCount		= 0;
		}

		ShowHUD( true );

		// The slide-in starts 10% of the screen height above the top; e.g. height 640 gives lastY
		// -64.
		lastY		= (int)((0-gi.height)*0.1f);
		slideDir	= 0;
	}

	public	 virtual	void ShowHUDSlideOut()
	{
		if( !isShow )	return;

		startTime	= Time.time;

		if( gi.pauseAccount < 4 ) 
		{
			pauseStartTime	= Time.time;
			pauseCount		= 0;
		}

		ShowHUD( true );

		// The slide-out starts 2% of the height above the top, and DrawGUI moves it to -10% before
		// clearing isShow.
		lastY		= (int)((0-gi.height)*0.02f);
		slideDir	= 1;
	}

	public	 virtual	void SetHUDInfo( GameState gs )
	{
		gameState	= gs;
	}

	public	 virtual	void DrawWhite( Vector2 pos, int num )
	{
		// Only digit glyphs exist, so the sign is dropped; subtracting 48 turns each digit
		// character into its glyph index.
		num	= Mathf.Abs( num );

		str		= string.Empty + num;
		w		= (int)(gi.height*0.04f);
		h		= (int)(w*1.1875f);
		x		= (int)pos.x;

		for( i=0; i<( str.Length ); i++ )
		{
			int		n	= str[i] - 48;
			GUI.DrawTexture( new Rect(x,pos.y,w,h) ,fontW[n]);
			x	= (int)(x + w*0.75f);
		}
	}

	public	 virtual	void DrawWhiteScale( Vector2 pos, int num, float sc )
	{
		num	= Mathf.Abs( num );
	
		str		= string.Empty + num;
		w		= (int)(gi.height*0.04f);
		h		= (int)(w*1.1875f);
		scW		= (int)(w*sc);
		scH		= (int)(h*sc);
		x		= (int)pos.x;
		// Shifts up by half the extra height so scaled digits stay on the same centre line; e.g. h
		// 30 at sc 2 gives scH 60 and a 15-pixel shift.
		pos.y		-= (scH-h)/2;

		for( i=0; i<( str.Length ); i++ )
		{
			n	= str[i] - 48;
			GUI.DrawTexture( new Rect(x,pos.y,scW,scH) ,fontW[n]);
			x	= (int)(x + scW*0.75f);
		}
	}

	public	 virtual	void DrawGUI()
	{
		if( !isShow || !backImg )
		{
			return;
		}

		y	= (int)(gi.height * 0.004f);
		if( startTime != -1 )
		{
			if( slideDir == 0 )
			{
				// Mathf.Lerp clamps t to 1, so after 0.5 s sc equals y exactly and the slide ends.
				// Because lastY is rewritten every frame, the start point creeps toward the
				// target.
				float	sc	= Mathf.Lerp( lastY, y,   (Time.time -startTime)*2 ); 
				if( sc == y  )
				{
					startTime=-1;
				}
				y	= lastY	= (int)sc;
			}
			else
			{
				float	sc	= Mathf.Lerp( lastY,  (0-gi.height)*0.1f,   (Time.time -startTime)*2 ); 
				if( sc == 	 (0-gi.height)*0.1f  )
				{
					startTime=-1;	isShow=false;
				}
				y	= lastY	= (int)sc;
			}
		}

		float uy	= y+gi.height*0.015f;
	    GUI.DrawTexture(new Rect(0,y,gi.width,gi.height*0.08f), backImg);

		DrawWhite( new Vector2( gi.width*0.088f,	uy), gameState.topScore );
		DrawWhite( new Vector2( gi.width*0.375f,uy), gameState.GetScore() );

		if( popStartTime == -1 )
		{
			DrawWhite( new Vector2( gi.width*0.6133f,uy), (int)gameState.homeruns );
		}
		else
		{
			// The number grows from 1 to 3 within 1/6 s, then shrinks from 3 to 1 at weight 3. The
			// shrink keeps the same popStartTime, so it begins with t of at least 0.5. Reaching 1
			// ends the pop.
			sc	= Mathf.Lerp( popStartScale,popScale, (Time.time -popStartTime)*popWeight );
			DrawWhiteScale( new Vector2( gi.width*0.6133f,uy), (int)gameState.homeruns, sc );
			if( sc == popScale )
			{
				if( sc <= 1 )
				{
					popStartTime	=-1;
				}
				else
				{
					popStartScale	= popScale;
					popScale		=1;
					popWeight		=3;
				}
			}
		}

		DrawWhite( new Vector2( gi.width*0.755f,uy),(int)gameState.maxDist );
		DrawWhite( new Vector2( gi.width*0.94f,	uy),(int)gameState.GetOuts() );


		if( gi.pauseAccount < 4 ) 
		{
			if( pauseCount < 6 && slideDir == 0 )
			{
				// Both lerps span one second. vy2 fades the tip from opaque to clear, and vy1
				// reaching 10 restarts and counts a cycle, so there are at most six flashes per
				// slide-in.
				float vy1	= Mathf.Lerp(    1, 10,  (Time.time -pauseStartTime)*1 ); 
				float vy2	= Mathf.Lerp( 0x01, 0,  (Time.time -pauseStartTime)*1 ); 
			
				float	al		= vy2;
				Color	col1	=  GUI.color;
				col1.a		= al;
				GUI.color	= col1;

				GUI.DrawTexture(new Rect(0,y,gi.width, gi.height*0.17f), pauseImg);

				float	al2		= 1;
				Color	col2	=  GUI.color;
				col2.a			= al2;
				GUI.color	= col2;

				if( vy1 == 10 )
				{
					pauseStartTime	= Time.time;
					pauseCount++;
				}
			}
		}
	}
}
