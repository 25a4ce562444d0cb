/*
 * Shows a modal sale popup with a dimmed backdrop, message, sale badge and one BUY button. LoadRes
 * must run first to load textures, find the sound and game_info objects, and lay out the
 * rectangles. ShowDlgBuy opens the dialog and blocks input through gi.isInputAvail. fadeDir drives
 * the states: 1 is fading in, 0 is idle, and 2 is fading out. Update accepts one BUY press while
 * idle and sets gi.dlgChoiceNum to 1, then DrawGUI plays a press effect before calling
 * HideDlgChoice.
 */
using UnityEngine;
using System;

[Serializable]
public class gui_buy_item : MonoBehaviour
{
	private	Texture2D	back;
	private	Texture2D	black;
	private	Texture2D	btEff;
	private	Texture2D	btBuy;
	private	Texture2D	btBuyA;
	private	Texture2D[]	btSale;
	private	Texture2D	btIcon;
	private	Texture2D	btLine;

	private float   sc;
	private	byte		idx;
	
	private	bool		isShow;
	private	string		showTitle, showTxt;

	private	Rect		rcBack, rcMsg,rcSale,rcIcon,rcLine, rcBuy;

	private	GUIStyle	stBt;

	private	game_info	gi;
	private	play_sound	sfx;

	private	GUIStyle	stLabel;
	private	GUIStyle	stTitle;

	private	bool		buyPushed;

	private	float		startTime;

	private	int			fadeDir;
	private	float		fadeTime;

	public virtual void LoadRes()
	{
		back	= (Texture2D)Resources.Load("gui/sale_popup", typeof(Texture2D));
		black	= (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		btEff   = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
		btSale	= new Texture2D[3];
		btSale[0]= (Texture2D)Resources.Load("gui/sale_50off");
		btSale[1]= (Texture2D)Resources.Load("gui/sale_50off");
		btSale[2]= (Texture2D)Resources.Load("gui/sale_50off");
		btLine	= (Texture2D)Resources.Load("gui/sale_desc");
		btBuy	= (Texture2D)Resources.Load("gui/Btn_blank_no", typeof(Texture2D));
		btBuyA	= (Texture2D)Resources.Load("gui/Btn_blank_pr", typeof(Texture2D));

		sfx	=(play_sound)(GameObject.Find("SFX").GetComponent(typeof(play_sound)));

		gi=(game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
		font_list	 font	= (font_list)(GameObject.Find("GameInfo").GetComponent(typeof(font_list)));

		sc=gi.GetScale();

		// The background is 1.5 times its scaled size, centred horizontally and starting a quarter
		// of the way down; the other rectangles are placed relative to it.
		rcBack	= new Rect( (gi.width/2-back.width*sc/2*1.5f), gi.height*0.25f, back.width*sc*1.5f, back.height*sc*1.5f );
		rcMsg	= new Rect( rcBack.x, rcBack.y, rcBack.width, rcBack.height*0.8f );
		rcSale	= new Rect( rcBack.x, rcBack.y, btSale[0].width*sc, btSale[0].height*sc );
		rcBuy	= new Rect( rcBack.x+rcBack.width-btBuy.width*sc*2, (rcBack.y+rcBack.height*0.7f),  btBuy.width*sc*1.5f, btBuy.height*sc*1.5f );
		rcLine	= new Rect( rcBack.x+rcBack.width*0.2f, rcBuy.y, btLine.width*sc*1.5f, btLine.height*sc*1.5f );

		stLabel				= new GUIStyle();
		stLabel.normal.textColor	= new Color(0.9f,0.9f,0.9f);
		stLabel.alignment		= TextAnchor.MiddleCenter;

		// For any language other than these three, stLabel keeps its default font.
		int	lang	= gi.Language();
		if( lang == game_info.LANG_KR )
		stLabel.font			= gi.height > 320 ? gi.height>480 ?font.han24 :font.han19 :font.han12;
		else
		if( lang == game_info.LANG_EN )
		stLabel.font			= gi.height > 320 ? gi.height>480 ?font.font24 :font.font16 :font.font12;
		else
		if( lang == game_info.LANG_JP )
		stLabel.font			= gi.height > 320 ? gi.height>480 ?font.japan24 :font.japan19 :font.japan12;

		stTitle				= new GUIStyle();
		stTitle.normal.textColor	= new Color(1,1,1);
		stTitle.alignment		= TextAnchor.MiddleCenter;
		stTitle.font			= gi.height > 320 ? font.font24 :font.font16;
	}

	public virtual void ShowDlgBuy( string title, string txt )
	{
		// The leading newline pushes the body text below the centred title.
		ShowDlgBuyBase( title, "\n"+txt );
	}

	public virtual void ShowDlgBuy( object txt )
	{
		ShowDlgBuyBase( null,(string)txt );
	}

	public virtual void ShowDlgBuyBase( string title, string txt )
	{
		// A fade-in already in progress is left running, so a repeat call does not restart it.
		if( fadeDir != 1 )
		{
			fadeDir		= 1;
			fadeTime	= Time.time;
		}

		showTitle	= title;
		showTxt		= txt;
		isShow		= true;
		gi.isInputAvail=false;
		buyPushed	=false;

		// -1 means no press effect is playing, because DrawGUI checks startTime > 0.
		startTime	= -1;

		sfx.Play(play_sound.SFX_BUZZER_02);

		print("ShowDlgBuy : "+txt);
	}

	public virtual void HideDlgChoice()
	{
		// The call is ignored while hidden or already fading out, so input is re-enabled only once
		// per closing.
		if( !isShow || fadeDir == 2 )	return;

		gi.isInputAvail=true;

		fadeDir			= 2;
		fadeTime		= Time.time;
	}

	public		virtual	void Update()
	{
		// A press counts only after the fade-in has finished, and only once per opening.
		if( !isShow || fadeDir != 0 )	return;

		if( buyPushed )	return;

		Vector2 uPos	= gi.GetMousePos();

		if( Input.GetMouseButtonDown(0)  &&  rcBuy.Contains( uPos ) )
		{
			buyPushed	= true;

			gi.dlgChoiceNum=1;

			startTime	= Time.time;

			sfx.Play(play_sound.SFX_BUTTON_02);
			// Clears input so the same click is not also handled elsewhere this frame.
			Input.ResetInputAxes();
		}
	}

	public	 virtual	void DrawGUI()
	{
		if( !isShow )	return;

		// The dark overlay covers the screen at half alpha, except during fade-out.
		if( fadeDir != 2 )
		{
			float	alp	= 0.5f;
			Color	col	= GUI.color;
			col.a		= alp;
			GUI.color	= col;

			GUI.DrawTexture( new Rect(0,0,gi.width,gi.height) ,black);

			int	alp2	= 1;
			Color	col2	= GUI.color;
			col2.a			= alp2;
			GUI.color		= col2;
		}

		if( fadeDir == 1 )
		{
			// Lerp clamps, so alpha reaches exactly 1 after 0.2 s and the dialog becomes idle.
			float	al	= Mathf.Lerp(    0, 1,  (Time.time -fadeTime)*5 ); 
			Color	col	=  GUI.color;
			col.a		= al;
			GUI.color	= col;

			if( GUI.color.a == 1 )
			{
				fadeDir=0;
			}
		}
		else
		if( fadeDir == 2 )
		{
			float	al	= Mathf.Lerp(    1, 0,  (Time.time -fadeTime)*5 ); 
			Color	col	= GUI.color;
			col.a		= al;
			GUI.color	= col;

			// Fade-out also sets fadeDir back to 0, so only isShow tells the closed state apart
			// from idle.
			if( GUI.color.a == 0 )
			{
				fadeDir=0;
				isShow		= false;
			}
		}

		GUI.DrawTexture( rcBack ,back);

		GUI.DrawTexture( rcSale ,btSale[0]);

		if( !string.IsNullOrEmpty(showTitle) )
		GUI.Label( new Rect(rcMsg.x, rcMsg.y+rcMsg.height*0.2f, rcMsg.width, rcMsg.height), showTitle, stTitle );
		GUI.Label( rcMsg, showTxt, stLabel );

		GUI.DrawTexture( rcLine , btLine );

		if( startTime > 0 )
		{
			// The press effect grows to twice the button size and fades out within 1/8 s, centred
			// on the button; e.g. width 100 at sc 1.5 shifts x left by 25.
			float	sc	= Mathf.Lerp(         1, 2,  (Time.time -startTime)*8 ); 
			float	al	= Mathf.Lerp(    1, 0,  (Time.time -startTime)*8 ); 
			Color	col1	=  GUI.color;
			col1.a		= al;
			GUI.color	= col1;

			Rect	rc	= rcBuy;
			GUI.DrawTexture( new Rect(rc.x -(rc.width*sc-rc.width)/2,
										rc.y -(rc.height*sc-rc.height)/2,
										rc.width*sc,
										rc.height*sc) ,btEff);
			float	al2	= 1;
			Color	col2	=  GUI.color;
			col2.a			= al2;
			GUI.color		= col2;

			// Once the effect completes, the dialog starts fading out.
			if( sc ==2 )
			{
				HideDlgChoice();
				startTime	= -1;
			}
		}

		if( buyPushed )
		{
			GUI.DrawTexture( rcBuy ,btBuyA);
		}
		else
		{
			GUI.DrawTexture( rcBuy ,btBuy);
		}

		GUI.Label( rcBuy, "BUY", stLabel );


		// Alpha is reset to 1 so the next GUI drawing is not faded.
		int	alp3	= 1;
		Color	col3	= GUI.color;
		col3.a			= alp3;
		GUI.color		= col3;
	}
}
