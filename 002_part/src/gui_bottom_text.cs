/*
 * Shows one line of text near the bottom that fades in over 1/3 s, holds for 2 s, fades out over
 * 1/3 s and then hides itself. ShowBottomText restarts this cycle, and DrawGUI advances it.
 */
using UnityEngine;
using System;

[Serializable]
public class gui_bottom_text : MonoBehaviour
{
	private	game_info	gi;
	
	private	GUIStyle	stTxt;
	
	private	bool		isShow;

	private	Rect		rcTxt;

	private	int			fadeDir;
	private	float		startTime;
	private	string		showTxt;	

	public	 virtual	void	Start()
	{
		gi	=(game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info)));

		font_list	 font	= (font_list)(GameObject.Find("GameInfo").GetComponent(typeof(font_list)));

		stTxt				= new GUIStyle();
		stTxt.normal.textColor	= Color.white;
		stTxt.alignment		= TextAnchor.UpperCenter;

		// The font depends on language and screen height: 720 and above gets the 24 size, above
		// 320 gets the middle size, and anything else gets 12.
		if( gi.IsLangKr() )
		{stTxt.font				= gi.height> 320 ? gi.height>=720 ?font.han24 :font.han19 :font.han12;}
		else
		if( gi.IsLangEn() )
		{stTxt.font				= gi.height> 320 ? gi.height>=720 ?font.font24 :font.font16 :font.font12;}
		else
		{stTxt.font				= gi.height> 320 ? gi.height>=720 ?font.japan24 :font.japan19 :font.japan12;}

		rcTxt				= new Rect( 0, gi.height*0.716f, gi.width, gi.height*0.5f);
	}

	public	 virtual	void	ShowBottomText( string txt )
	{
		isShow	= true;
		fadeDir	= 1;
		showTxt	= txt;

		startTime	= Time.time;
	}

	public	 virtual	void	HideBottomText()
	{
		isShow	= false;
		fadeDir	= 0;
	}

	public	 virtual	void	DrawGUI()
	{
		if( !isShow )	return;

		if( fadeDir == 1 )
		{
			float	al	= Mathf.Lerp(    0, 1,  (Time.time -startTime)*3 ); 
			Color	col	=  GUI.color;
			col.a		= al;
			GUI.color	= col;

			// The 0.98 and 0.02 thresholds end each fade just short of its endpoint.
			if( GUI.color.a >= 0.98f )
			{
				fadeDir=2;
				startTime	= Time.time;
			}
		}
		else
		if( fadeDir == 2 )
		{
			if( Time.time -startTime >2 )
			{
				fadeDir=3;
				startTime	= Time.time;
			}
		}
		else
		if( fadeDir == 3 )
		{
			float	al	= Mathf.Lerp(    1, 0,  (Time.time -startTime)*3 ); 
			Color	col	= GUI.color;
			col.a		= al;
			GUI.color	= col;

			if( GUI.color.a <= 0.02f )
			{
				HideBottomText();
			}
		}

		// The label is still drawn on the frame that hides it, and alpha is then reset to 1 for
		// later GUI calls.
		GUI.Label( rcTxt, showTxt, stTxt );

		float	al2	= 1;
		Color	col2	=  GUI.color;
		col2.a			= al2;
		GUI.color		= col2;
	}
}
