/*
 * Shows the ball's flight distance as bitmap digits followed by a unit image that follows the ball
 * on screen. ShowBallFT binds to the object tagged Ball and resets the count. Update recomputes
 * the distance while the ball has not crashed and steps a grow-then-shrink pop, and DrawGUI
 * triggers a pop every 500 units. When letterboxed on screens wider than 1024, positions are built
 * in 1024x768 space, so SetGUIMatrix must run before DrawGUI and SetGUIMatrixRestore after it.
 */
using UnityEngine;
using System;

[Serializable]
public partial class gui_ball_ft : MonoBehaviour
{
	private	float FONT_ADJUST_X	=	0.630f;

	public	int	ft;

	private	Texture2D	ftImg;
	private	Texture2D[]	fontB;

	private	float	numWidth;
	private	float	numWidthOrigin;

	private	game_info gi;

	private	GameObject	ballObj;
	private	Camera		curCamera;
	private	hit_movement	bhm;

	private	bool		isShow;
	private	float		sc;

	private	int			ftLastPop;
	private	string		ftStr	= "0";
	private	Vector3		pos;
	private	Rect		rc;
	private	float		popScale;
	private	float		startTime;
	private	float		targetSc;
	private	float		beginSc;

	public	int			widthStrike;
	public	int			heightStrike;

	private	int			popState;

	private	Vector3		vec3Pos	=	Vector3.zero;
	private	Quaternion	q		=	Quaternion.identity;
	private	Vector3		vec3Screen;

	public	 virtual	void LoadRes( AssetBundle ab )
	{
		gi=(game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info)));

		sc	= gi.GetScale();

		// widthStrike and heightStrike are the space DrawGUI maps screen points into, matching the
		// scale SetGUIMatrix applies.
		if( gi.IsLetterBox() == true  &&  Screen.width > 1024 )
		{
			widthStrike=1024;
			heightStrike=768;
		}
		else
		{
			widthStrike=gi.widthRaw;
			heightStrike=gi.heightRaw;
		}

		ftImg		= (Texture2D)ab.Load("ft", typeof(Texture2D));
		Texture2D	ntex	= (Texture2D)ab.Load("Ingame_Number03", typeof(Texture2D));
		int			w		= ntex.width/10;
		int			h		= ntex.height;

		fontB		= new Texture2D[10];
		 for( int i=0; i<fontB.Length; i++ )
		{
			Color[]	col	= ntex.GetPixels(i*w,0,w,h);

			fontB[i]	= new Texture2D(w,h,TextureFormat.RGBA32,false);
			fontB[i].SetPixels(0,0,w,h,col);
			fontB[i].Apply();
		}

		// Digit spacing is 63% of a scaled glyph width, so neighbouring digits overlap.
		numWidth 	= w * FONT_ADJUST_X * sc;
	}

	public	 virtual	void ShowBallFT( Camera curCM )
	{
		ballObj = GameObject.FindWithTag("Ball");
		if( ballObj == null )	isShow=false;
		else
		{
			curCamera	= curCM;
			bhm 		= (hit_movement)(ballObj.GetComponent(typeof(hit_movement)));
			// The first pop fires once the distance passes 500.
			ftLastPop	=500;
			popScale	=1.0f;
			popState	=0;

			isShow 		= true;
			ft			= 0;
			ftStr		= "0";
		}
	}

	public	 virtual	void HideBallFT()
	{
		isShow		= false;
		ballObj		= null;
		curCamera	= null;
		popScale	=1.0f;
		popState	=0;
	}

	public	 virtual	float GetBasePopScale()
	{
		ft			= (int)(Vector3.Distance(new Vector3(0,0,0), ballObj.transform.position)/32.8084f);
		// The base pop size grows with distance: ft 600 gives 1.5, and ft 1200 gives 2.
		return 1 + ft/1200.0f;
	}

	public	 virtual	void Update()
	{
		if( !isShow || ballObj == null )
		{
			return;
		}

		if( bhm.crashed == false )
		{
			ft			= (int)(Vector3.Distance(new Vector3(0,0,0), ballObj.transform.position)/32.8084f);
			ftStr		= ft + string.Empty;
		}
	
		switch(popState)
		{
			case 1:
				float	basic	= GetBasePopScale();
				// The label grows by 1.5 over 1/12 s. Lerp clamps, so the target is met exactly,
				// and phase 2 then shrinks it back to the base over 1/5 s from a fresh start time.
				popScale	= Mathf.Lerp( basic,  basic+1.5f,   (Time.time-startTime)*12 ); 
				if( popScale == basic+1.5f )
				{
					popState	= 2;
					startTime	= Time.time;
					beginSc		= popScale;
					targetSc	= basic;
				}

				break;

			case 2:
				popScale	= Mathf.Lerp( beginSc,  targetSc,   (Time.time-startTime)*5 ); 
				if( popScale == targetSc )
				{
					popState	= 0;
				}

				break;
		}
	}

	public virtual void SetGUIMatrix()
	{
		if( gi.IsLetterBox() == false   )	return;
		if( Screen.width <= 1024 )	return;

		vec3Screen.x=(float)Screen.width/1024;
		vec3Screen.y=(float)Screen.height/768;
		vec3Screen.z=1;

		GUI.matrix = Matrix4x4.TRS( vec3Pos, q, vec3Screen);
	}

	public virtual void SetGUIMatrixRestore()
	{
		if( gi.IsLetterBox() == false   )	return;
		if( Screen.width <= 1024 )	return;

		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
	}

	public	 virtual	void DrawGUI()
	{
		if( !isShow || ballObj == null )
		{
			return;
		}

		if( ballObj  &&	bhm.crashed == false )
		{
			if( ft > ftLastPop )
			{
				startTime	= Time.time;
				popState	= 1;
				ftLastPop	+=500;
			}

			if( curCamera )
			{
				pos					= curCamera.WorldToScreenPoint(ballObj.transform.position);
				// Screen points have their origin at the bottom and GUI points at the top, so y is
				// flipped before scaling into the reference space.
				pos.y				= gi.heightRaw - pos.y;
				pos.x				= pos.x*(widthStrike/(float)gi.widthRaw);
				pos.y				= pos.y*(heightStrike/(float)gi.heightRaw);

				// x centres the digits, a half-digit gap and the unit image on the ball, and y
				// keeps the label centred as popScale enlarges it.
				rc					= new Rect(pos.x-(numWidth*popScale*(ftStr.Length)+numWidth/2 +  (ftImg.width*sc*popScale))/2 , 
													pos.y+40*sc-(40*sc*popScale)/2,   
													ftImg.width*sc * popScale, 
													ftImg.height*sc*popScale);
			}
			else
			{
				// Without a camera, the label is placed far above the visible screen.
				rc					= new Rect(	0 , 
													-1000,   
													ftImg.width*sc * popScale, 
													ftImg.height*sc*popScale);
			}

			DrawFontB( (int)rc.x,(int)rc.y, ftStr);

			GUI.DrawTexture(new Rect(rc.x + (numWidth*popScale)*(ftStr.Length)+numWidth/2,rc.y ,rc.width,rc.height), ftImg);
		}
	}

	// 비거리 숫자: 한 글자씩 numWidth 간격으로, 팝 크기만큼 키워서 그린다.
	public	 virtual	void DrawFontB( int x, int y, string str )
	{
		// Every glyph uses the size of digit 0.
		float	w	= fontB[0].width*sc*popScale;
		float	h	= fontB[0].height*sc*popScale;
		float	xx	= x;
		for( int i=0; i<str.Length; i++ )
		{
			GUI.DrawTexture(new Rect(xx, y, w, h), fontB[str[i]-48]);
			xx	+= numWidth*popScale;
		}
	}
}
