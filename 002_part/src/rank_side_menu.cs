/*
 * Draws and drives the ranking screen's right-hand side menu with Unity's immediate-mode GUI.
 * LoadRes fetches the shared game_info, sound player and rank_controller, loads textures from an
 * asset bundle and lays them out, and ShowRankSideMenu starts a staggered slide-in. DrawGUI is not
 * an OnGUI callback, so it must be called from elsewhere; it animates and paints the buttons and
 * rebuilds the click rectangles that Update tests mouse presses against. The two share state
 * through activeBt, the page whose buttons are drawn expanded, and effectBt, the press animation
 * now running. Update ignores input while a slide or press animation runs, and DrawGUI clears
 * effectBt when the animation ends. Button actions go out by SendMessage on the same GameObject
 * and through rank_controller.ChangePage, and leaving ends in OnFadeOutComplete, which loads a
 * scene.
 */
using UnityEngine;
using System.Collections;

public class rank_side_menu : MonoBehaviour
{

	game_info gi;
	rank_controller rc;
	play_sound sfx;

	Texture2D bg;
	/// <summary>
	/// Each button array holds three textures: index 0 is the normal look, index 1 the selected or
	/// pressed look, and index 2 the rank strip drawn under a selected page button or the image
	/// used by the press animation.
	/// </summary>
	Texture2D[] btWorld;
	Texture2D[] btLocal;
	Texture2D[] btRival;
	Texture2D[] btArcade;
	Texture2D[] btFame;
	Texture2D[] btHelp;
	Texture2D[] btBack;
	Texture2D btBackIcon;
	Texture2D[] btBackArcade;

	/// <summary>
	/// The _no rectangles place a page button in its collapsed form and the _se rectangles in its
	/// selected form; rcRank is the rank strip that a selected page shows beside its button.
	/// </summary>
	Rect rcBG, rcWorld_no, rcWorld_se, rcLocal_no, rcLocal_se, rcRival_no, rcRival_se, rcArcade_no, rcArcade_se, rcBackArcade, rcBackIcon;
	Rect rcRank, rcFame, rcHelp, rcBack;
	/// <summary>
	/// These click areas are rebuilt on every DrawGUI call to match the current layout, so Update
	/// only hits the right spot once DrawGUI has run at least once.
	/// </summary>
	Rect rcWorld_Click, rcLocal_Click, rcRival_Click, rcArcade_Click;
	float scale_w, scale;
	float startTime_0, startTime_1;
	bool isShow;

	/// <summary>
	/// isSlide_0 and isSlide_2 form one slide chain and isSlide_1 and isSlide_3 a second one. The
	/// matching slideX values hold the current x of the sliding button.
	/// </summary>
	bool isSlide_0, isSlide_1, isSlide_2, isSlide_3;
	int slideX_0, slideX_1, slideX_2, slideX_3;

	/// <summary>
	/// The ordering of these ids matters: DrawGUI checks activeBt &gt;= ACTIVE_FAME (and similar)
	/// to decide whether a row is pushed down below an expanded page button.
	/// </summary>
	public static int ACTIVE_NONE = -1, ACTIVE_WORLD = 0, ACTIVE_LOCAL = 1, ACTIVE_RIVAL = 2, ACTIVE_ARCADE = 3, ACTIVE_FAME = 4, ACTIVE_HELP = 5, ACTIVE_BACK = 6;
	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;
	float effectStartTime;
	float loopStartTime;
	/// <summary>
	/// firstTime and lastTime time the 4-second repeat of the pulse effect in Update; firstTime is
	/// first set at the end of LoadRes.
	/// </summary>
	float mLoop;


	draw_fps scDrawfps;
	fader scFader;

	public float firstTime;
	public float lastTime;

	/// <summary>
	/// Must run before ShowRankSideMenu and DrawGUI, because both read gi and the rectangles set
	/// here.
	/// </summary>
	public virtual void  LoadRes( AssetBundle ab)
	{
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi	= (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		rc = (rank_controller)GetComponent(typeof(rank_controller));

		// Index 2 of the Fame, Help and Back arrays loads the same pressed texture as index 1.
		btWorld	= new Texture2D[3];
		btWorld[0] = (Texture2D) ab.Load("Rank_Menu_Total_no", typeof(Texture2D));
		btWorld[1] = (Texture2D) ab.Load("Rank_Menu_Total_se", typeof(Texture2D));
		btWorld[2] = (Texture2D) ab.Load("Rank_Menu_Total_rank", typeof(Texture2D));

		btLocal		= new Texture2D[3];
		btLocal[0] = (Texture2D) ab.Load("Rank_Menu_Local_no", typeof(Texture2D));
		btLocal[1] = (Texture2D) ab.Load("Rank_Menu_Local_se", typeof(Texture2D));
		btLocal[2] = (Texture2D) ab.Load("Rank_Menu_Local_rank", typeof(Texture2D));

		btRival		= new Texture2D[3];
		btRival[0]= (Texture2D) ab.Load("Rank_Menu_Rival_no", typeof(Texture2D));
		btRival[1]= (Texture2D) ab.Load("Rank_Menu_Rival_se", typeof(Texture2D));
		btRival[2]= (Texture2D) ab.Load("Rank_Menu_Rival_rank", typeof(Texture2D));

		btArcade	= new Texture2D[3];
		btArcade[0] = (Texture2D) ab.Load("Rank_Menu_Arcade_no", typeof(Texture2D));
		btArcade[1] = (Texture2D) ab.Load("Rank_Menu_Arcade_se", typeof(Texture2D));
		btArcade[2] = (Texture2D) ab.Load("Rank_Menu_Arcade_rank", typeof(Texture2D));

		btFame		= new Texture2D[3];
		btFame[0] = (Texture2D) ab.Load("Rank_Btn_HallofFame_no", typeof(Texture2D));
		btFame[1] = (Texture2D) ab.Load("Rank_Btn_HallofFame_pr", typeof(Texture2D));
		btFame[2] = (Texture2D) ab.Load("Rank_Btn_HallofFame_pr", typeof(Texture2D));

		btHelp		= new Texture2D[3];
		btHelp[0] = (Texture2D) ab.Load("Rank_Btn_Help_no", typeof(Texture2D));
		btHelp[1] = (Texture2D) ab.Load("Rank_Btn_Help_pr", typeof(Texture2D));
		btHelp[2] = (Texture2D) ab.Load("Rank_Btn_Help_pr", typeof(Texture2D));

		btBack		= new Texture2D[3];
		btBack[0] = (Texture2D) ab.Load("Rank_Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D) ab.Load("Rank_Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D) ab.Load("Rank_Btn_Back_pr", typeof(Texture2D));

		btBackArcade = new Texture2D[3];
		btBackArcade[0] = (Texture2D)ab.Load("Rank_ArcadeRank_Top01", typeof(Texture2D));
		btBackArcade[1] = (Texture2D)ab.Load("Rank_ArcadeRank_Top02", typeof(Texture2D));
		btBackArcade[2] = (Texture2D)ab.Load("Rank_ArcadeRank_Top03", typeof(Texture2D));

		btBackIcon = (Texture2D)ab.Load("Rank_Bg_Icon", typeof(Texture2D));

		scale			= gi.GetScale();
		scale_w		= ((float)gi.height /( gi.resBaseHeight / 800f * 1280f ));

		// The menu panel covers the right fifth of the screen. With gi.width 1280, mw is 1280*4/5
		// = 1024, so rcBG spans x 1024 to 1280 at full screen height. If gi.width is an integer,
		// the division truncates.
		float mw	= gi.width * 4 / 5;
		rcBG		= new Rect( mw, 0, gi.width - mw, gi.height );
		// Button positions are fractions of the panel width and height, and their sizes are
		// texture pixels times gi.GetScale(), so the layout follows screen resolution.
		rcHelp		= new Rect(rcBG.x + rcBG.width * 0.12f, rcBG.height * 0.01f, btHelp[0].width * scale, btHelp[0].height * scale);
		rcBack		= new Rect(rcBG.x + rcBG.width * 0.52f, rcBG.height * 0.01f, btBack[0].width * scale, btBack[0].height * scale);
		rcFame		= new Rect(rcBG.x + rcBG.width * 0.01f, rcBG.height * 0.13f, btFame[0].width * scale, btFame[0].height * scale);

		// The page buttons sit below the Hall of Fame button. Arcade is placed 7% of the panel
		// height lower than World, and the _se forms are pinned near the panel's left edge.
		float mmy = rcFame.y + rcFame.height;
		rcWorld_no		= new Rect(rcBG.x + rcBG.width * 0.55f - btWorld[0].width * scale, rcBG.y + mmy +rcBG.height * 0.07f, btWorld[0].width * scale, btWorld[0].height * scale);
		rcArcade_no	= new Rect(rcBG.x + rcBG.width * 0.55f - btArcade[0].width * scale, rcBG.y + mmy +rcBG.height * 0.14f, btArcade[0].width * scale, btArcade[0].height * scale);

		rcWorld_se		= new Rect(rcBG.x+ rcBG.width * 0.02f, rcBG.y + mmy +rcBG.height * 0.07f, btWorld[1].width*scale, btWorld[1].height*scale);
		rcArcade_se	= new Rect(rcBG.x+ rcBG.width * 0.02f , +rcBG.y + mmy +rcBG.height * 0.14f, btArcade[1].width*scale, btArcade[1].height*scale);
		rcRank			= new Rect(rcBG.x+ rcBG.width * 0.58f , +rcBG.y + rcBG.height * 0.01f, btWorld[2].width*scale, btWorld[2].height*scale);
		rcBackArcade = new Rect(0, 0, btBackArcade[0].width*scale, btBackArcade[0].height*scale);
		// The back icon is pinned to the screen's bottom-right corner, one scaled texture size in
		// from each edge.
		rcBackIcon = new Rect(gi.width - btBackIcon.width*scale, gi.height - (btBackIcon.height * scale), btBackIcon.width * scale, btBackIcon.height * scale);

		this.firstTime	= Time.time;
	}

	/// <summary>
	/// Every slideX starts at the screen's right edge, so the buttons slide in from off screen.
	/// effectBt is set to ACTIVE_WORLD with effectStartTime 0, so the first DrawGUI finds the World
	/// press animation already past its end. It then clears effectBt, and until then Update takes
	/// no input.
	/// </summary>
	public virtual void ShowRankSideMenu()
	{
		// Adds a fresh draw_fps component to this GameObject on each call. DrawGUI draws it last,
		// so DrawGUI needs this method to have run first.
		scDrawfps = (draw_fps)gameObject.AddComponent(typeof(draw_fps));							
		scFader =  (fader)GetComponent(typeof(fader));
		isShow = true;

		activeBt = ACTIVE_WORLD;
		effectBt = ACTIVE_WORLD;
		effectStartTime = 0;
		loopStartTime = 0;

		startTime_0 = Time.time;
		isSlide_0	= true;
		isSlide_1	= false;
		slideX_0		= gi.width;
		slideX_1		= gi.width;
		slideX_2		= gi.width;
		slideX_3		= gi.width;
	}

	/// <summary>
	/// Stops the two leading slides and parks the World button off screen again. isShow is left as
	/// it was, so the menu keeps drawing unless IsShowSideMenu(false) is also called.
	/// </summary>
	public virtual void HideRankSideMenu()
	{
		isSlide_0 = false;
		isSlide_1 = false;
		slideX_0 = gi.width;
	}

	public virtual void IsShowSideMenu(bool boo)
	{
		isShow = boo;
	}

	public virtual void Update()
	{
		// Input is ignored while hidden, while either leading slide runs, or while a press
		// animation runs. After Back, effectBt is never reset, so input stays off while the exit
		// fade plays.
		if(!isShow || isSlide_0 || isSlide_1 || effectBt != ACTIVE_NONE ) return;

		int mSec = 4;
		lastTime = Time.time;
		// Dividing by mSec means this fires once more than 4 seconds have passed since firstTime.
		// Resetting loopStartTime restarts the 1-second pulse in DrawGUI, so the pulse repeats
		// about every 4 seconds.
		if((lastTime - firstTime)/mSec >1)
		{
			loopStartTime	= Time.time;
			firstTime	= Time.time;

		}

		if(!gi.isInputAvail) return;

		// Escape acts like the Back button: it starts the back press animation, plays the touch
		// sound and sends ClickedExit, which asks for the "Exit" fade-out after 0.2 s.
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			effectBt = ACTIVE_BACK;
			effectStartTime		= Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
			SendMessage("ClickedExit");
		}

		// The tests form one else-if chain, so a press acts on at most one button, the first whose
		// area contains the pointer.
		Vector3 mouseP	= (Vector3)gi.GetMousePos();
		if( Input.GetMouseButtonDown(0))
		{
			// A page button reacts only when its page is not the one already shown. loopStartTime
			// -1 keeps its pulse hidden while the press animation runs.
			if(rcWorld_Click.Contains(mouseP) && rank_controller.rankState != rank_controller.RANK_STATE_WORLD)
			{
				effectBt		= ACTIVE_WORLD;
				effectStartTime = Time.time;
				loopStartTime = -1;

				SendMessage("ShowRankListWorld");
				rc.ChangePage( rank_controller.RANK_STATE_WORLD );

			}
			else if( rcLocal_Click.Contains(mouseP)  && rank_controller.rankState != rank_controller.RANK_STATE_LOCAL) { }
			else if( rcRival_Click.Contains(mouseP) && rank_controller.rankState != rank_controller.RANK_STATE_RIVAL ) { }
			else if(rcArcade_Click.Contains(mouseP) && rank_controller.rankState != rank_controller.RANK_STATE_ARCADE)
			{
				effectBt		= ACTIVE_ARCADE;
				effectStartTime = Time.time;
				loopStartTime = -1;

				SendMessage("ShowRankListArcade");
				rc.ChangePage( rank_controller.RANK_STATE_ARCADE );
			}
			else if(rcFame.Contains(mouseP) )
			{
				effectBt = ACTIVE_FAME;
				effectStartTime = Time.time;
				loopStartTime = -1;
				SendMessage("ShowRankListFame");
				rc.ChangePage(rank_controller.RANK_STATE_FAME);
			}
			else if(rcHelp.Contains(mouseP)  && rank_controller.rankState != rank_controller.RANK_STATE_HELP) SendMessage("OnClickedHelp");
			else if(rcBack.Contains(mouseP)  && rank_controller.rankState != rank_controller.RANK_STATE_HELP)
			{
				effectBt = ACTIVE_BACK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("ClickedExit");
			}

		}
	}

	public virtual IEnumerator MessageView()
	{
		yield return new WaitForSeconds(0.2f);
		gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_UNDER_CONSTRUCTION)); yield break;
	}

	/// <summary>
	/// The help slide index is chosen from rankState before ChangePage switches the state to help;
	/// the other way round, the check would always read the help state and fall to slide 0. World
	/// and other pages use 0, Arcade uses 1 and Hall of Fame uses 2. activeBt is left unchanged, so
	/// the page button stays expanded under help.
	/// </summary>
	public virtual void OnClickedHelp()
	{
		effectBt		= ACTIVE_HELP;
		effectStartTime = Time.time;
		sfx.Play(play_sound.SFX_TICK_02);

		SendMessage("IsHelp", true);
		Debug.Log(" rc.rankState  = " + rank_controller.rankState);
		if(rank_controller.rankState == rank_controller.RANK_STATE_WORLD) SendMessage("HelpSlide", 0);
		else if(rank_controller.rankState == rank_controller.RANK_STATE_ARCADE) SendMessage("HelpSlide", 1);
		else if(rank_controller.rankState == rank_controller.RANK_STATE_FAME) SendMessage("HelpSlide", 2);
		else SendMessage("HelpSlide", 0);

		SendMessage("ChangePage", rank_controller.RANK_STATE_HELP);
	}

	public virtual IEnumerator ClickedExit()
	{
		// The 0.2 s wait outlasts the back press animation, which runs at 8 times speed and so
		// ends after 0.125 s, so it finishes before the fade begins.
		yield return new WaitForSeconds(0.2f);
		SendMessage("StartFadeOut", "Exit" ); yield break;
	}

	/// <summary>
	/// Names other than "Help" and "Exit" are ignored.
	/// </summary>
	public virtual void OnFadeOutComplete(string fn)
	{
		if(fn == "Help") Application.LoadLevel("help");
		else if(fn=="Exit") Application.LoadLevel("main");

	}

	public virtual void DrawGUI()
	{
		if(!isShow)	return;

		if(isSlide_0)
		{
			// Mathf.Lerp clamps its factor at 1, so with the factor 4 the World button arrives
			// after 0.25 s and then holds exactly on target, which lets the integer equality test
			// below end the slide.
			slideX_0 = (int)Mathf.Lerp(gi.width, rcWorld_se.x, (Time.time - startTime_0) * 4);
			//world의 배경이 가운데(1/2)의 위치에 있으면 local의 배경 슬라이드가 실행된다. Local -> Rival로 슬라이드
			if(slideX_0 < gi.width - (gi.width - rcWorld_se.x)/2 && isSlide_1 != true)
			{
				isSlide_1			= true;
				startTime_1		= Time.time;
			}

			// When World lands, the same timer is reused to slide the next button in the first
			// chain.
			if(slideX_0 == (int)rcWorld_se.x)
			{
				isSlide_0		= false;
				isSlide_2		= true;
				startTime_0	= Time.time;
			}
		}else if(isSlide_2)
		{
			slideX_2 = (int)Mathf.Lerp(gi.width, rcRival_no.x, (Time.time - startTime_0) * 4);
			if(slideX_2 == rcRival_no.x) isSlide_2	 = false;
		}else
		{
			isSlide_0 = false;
			isSlide_2 = false;
		}
		if(isSlide_1)
		{
			// The second chain, started halfway through the World slide, brings its first button
			// in over 0.25 s and then the Arcade button over 1/3 s (factor 3).
			slideX_1 = (int)Mathf.Lerp(gi.width, rcLocal_no.x, (Time.time - startTime_1) * 4);
			if(slideX_1 == (int)rcLocal_no.x)
			{
				isSlide_1	= false;
				isSlide_3	= true;
				startTime_1 = Time.time;
			}
		}else if(isSlide_3)
		{
			slideX_3 = (int)Mathf.Lerp(gi.width, rcArcade_no.x, (Time.time - startTime_1) * 3);
			if(slideX_3 == rcArcade_no.x) isSlide_3 = false;
		}else
		{
			isSlide_1 = false;
			isSlide_3 = false;
		}


		// Help and Back show their pressed texture only while activeBt names them; Fame always
		// draws its normal texture.
		int bt	= activeBt == ACTIVE_HELP ? 1 : 0;
		GUI.DrawTexture( new Rect( rcHelp.x, rcHelp.y , rcHelp.width, rcHelp.height), btHelp[bt] );
		bt	= activeBt == ACTIVE_BACK ? 1 : 0;
		GUI.DrawTexture( new Rect(rcBack.x, rcBack.y, rcBack.width, rcBack.height), btBack[bt] );
		GUI.DrawTexture( new Rect(rcFame.x, rcFame.y, rcFame.width, rcFame.height), btFame[0] );

		float dis=0f;
		// dis0 is the vertical room an expanded page's rank strip takes: the selected button
		// height plus 2 pixels. Buttons below an expanded page shift down by this amount.
		float dis0=rcWorld_se.height+2;
		float mSizeW;
		float mSizeH;
		float scale_f;
		Color c;
		float alpha;

		if( activeBt == ACTIVE_WORLD )
		{
			// dis is how far the World button still has to slide. It is added to the x of the
			// selected button and its rank strip, so both move in together and sit in place once
			// dis reaches 0.
			dis	= slideX_0-rcWorld_se.x;
			// The click area of an expanded page covers the selected button and the rank strip
			// below it, so the combined height is used.
			rcWorld_Click = new Rect(rcWorld_se.x, rcWorld_se.y, rcWorld_se.width + rcRank.width, rcWorld_se.height + rcRank.height);
			GUI.DrawTexture( new Rect(rcWorld_se.x+dis, rcWorld_se.y, rcWorld_se.width, rcWorld_se.height), btWorld[1] );
			GUI.DrawTexture( new Rect(rcRank.x+dis, rcWorld_no.y + dis0, rcRank.width, rcRank.height), btWorld[2]);

			// Pulse: over one second the normal texture grows from 1 to 1.5 times its size and
			// fades from alpha 0.5 to 0. It stays centred on the button: for a 200-pixel-wide
			// button at 1.5 the rectangle is 300 wide and starts 50 pixels further left.
			mSizeW	= Mathf.Lerp(1, 1.5f, (Time.time-loopStartTime) * 1);
			mSizeH	= Mathf.Lerp(0.5f, 0, (Time.time-loopStartTime) * 1);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcWorld_se.x - ((rcWorld_se.width*mSizeW)-rcWorld_se.width)/2 +dis,
										rcWorld_se.y-( (rcWorld_se.height*mSizeW)-rcWorld_se.height)/2,
										rcWorld_se.width*mSizeW, rcWorld_se.height*mSizeW ), btWorld[0] );

			// GUI.color is global, so alpha is put back to 1 to keep later textures opaque.
			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			// Setting loopStartTime to -1 keeps Time.time - loopStartTime above 1, so the pulse
			// stays at full size with alpha 0 until Update restarts it. The same timer drives the
			// Arcade and back-icon pulses, so this hides them too.
			if( mSizeW == 1.5f ) loopStartTime	= -1;
		}
		else
		{
			rcWorld_Click		= new Rect(rcWorld_no.x, rcWorld_no.y, rcWorld_no.width + rcRank.width, rcWorld_no.height);
			GUI.DrawTexture( new Rect(rcWorld_no.x, rcWorld_no.y, rcWorld_no.width,rcWorld_no.height), btWorld[0] );
			GUI.DrawTexture( new Rect(rcRank.x, rcWorld_no.y, rcRank.width,rcRank.height), btWorld[2] );
		}


		if( activeBt == ACTIVE_ARCADE )
		{
			rcArcade_Click = new Rect(rcArcade_se.x, rcArcade_se.y, rcArcade_se.width + rcRank.width, rcArcade_se.height + rcRank.height);
			GUI.DrawTexture( new Rect(rcArcade_se.x, rcArcade_se.y, rcArcade_se.width, rcArcade_se.height), btArcade[1] );
			GUI.DrawTexture( new Rect(rcRank.x, rcArcade_no.y + dis0, rcRank.width, rcRank.height), btArcade[2]);

			mSizeW	= Mathf.Lerp(1, 1.5f, (Time.time-loopStartTime) * 1);
			mSizeH	= Mathf.Lerp(0.5f, 0, (Time.time-loopStartTime) * 1);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcArcade_se.x - ((rcArcade_se.width*mSizeW)-rcArcade_se.width)/2,
										rcArcade_se.y-( (rcArcade_se.height*mSizeW)-rcArcade_se.height)/2,
										rcArcade_se.width*mSizeW, rcArcade_se.height*mSizeW ), btArcade[0] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 1.5f ) loopStartTime	= -1;
		}
		else
		{
			// The collapsed Arcade row slides in with slideX_3. It is pushed down by dis0 while
			// World, Local or Rival is the active page (ids below ACTIVE_FAME), and sits unshifted
			// when Hall of Fame, Help or Back is active.
			dis	= slideX_3-rcArcade_no.x;
			rcArcade_Click = new Rect(rcArcade_no.x, rcArcade_no.y + (activeBt >= ACTIVE_FAME ? 0 : dis0) , rcArcade_no.width + rcRank.width, rcArcade_no.height);
			GUI.DrawTexture( new Rect(rcArcade_no.x+dis, rcArcade_no.y + (activeBt >= ACTIVE_FAME ? 0 : dis0), rcArcade_no.width, rcArcade_no.height), btArcade[0] );
			GUI.DrawTexture( new Rect(rcRank.x+dis, rcArcade_no.y + (activeBt >= ACTIVE_FAME ? 0 : dis0), rcRank.width,rcRank.height), btArcade[2] );
		}

		{
			mSizeW	= Mathf.Lerp(1, 1.5f, (Time.time-loopStartTime) * 1);
			mSizeH	= Mathf.Lerp(0.5f, 0, (Time.time-loopStartTime) * 1);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcBackIcon.x - ((rcBackIcon.width*mSizeW)-rcBackIcon.width)/2,
				rcBackIcon.y-( (rcBackIcon.height*mSizeW)-rcBackIcon.height)/2,
				rcBackIcon.width*mSizeW, rcBackIcon.height*mSizeW ), btBackIcon );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 1.5f ) loopStartTime	= -1;
		}

		// Press animation: the texture grows from 1 to 3 times its size while alpha falls from 1
		// to 0 over 0.25 s. At 0.125 s, for example, the factor is 0.5, giving size 2 and alpha
		// 0.5. Only when it ends does activeBt switch to the pressed page and effectBt clear,
		// which lets Update take input again.
		if( effectBt == ACTIVE_WORLD )
		{
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 4);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 4);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcWorld_no.x - ((rcWorld_no.width*mSizeW)-rcWorld_no.width)/2,
										rcWorld_no.y-( (rcWorld_no.height*mSizeW)-rcWorld_no.height)/2,
										rcWorld_no.width*mSizeW, rcWorld_no.height*mSizeW ), btWorld[0] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 3) { effectStartTime = -1; activeBt = ACTIVE_WORLD; effectBt = ACTIVE_NONE; }
		}
		else if( effectBt == ACTIVE_LOCAL )
		{
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 4);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 4);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcLocal_no.x - ((rcLocal_no.width*mSizeW)-rcLocal_no.width)/2,
										rcLocal_no.y-( (rcLocal_no.height*mSizeW)-rcLocal_no.height)/2 + (activeBt >= ACTIVE_RIVAL ? 0 : dis0),
										rcLocal_no.width*mSizeW, rcLocal_no.height*mSizeW ), btLocal[0] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 3) { effectStartTime = -1; activeBt = ACTIVE_LOCAL; effectBt = ACTIVE_NONE; }
		}
		else if( effectBt == ACTIVE_RIVAL )
		{
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 4);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 4);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcRival_no.x - ((rcRival_no.width*mSizeW)-rcRival_no.width)/2,
										rcRival_no.y-( (rcRival_no.height*mSizeW)-rcRival_no.height)/2 + (activeBt >= ACTIVE_ARCADE ? 0 : dis0),
										rcRival_no.width*mSizeW, rcRival_no.height*mSizeW ), btRival[0] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 3) { effectStartTime = -1; activeBt = ACTIVE_RIVAL; effectBt = ACTIVE_NONE; }
		}
		else if( effectBt == ACTIVE_ARCADE )
		{
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 4);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 4);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcArcade_no.x - ((rcArcade_no.width*mSizeW)-rcArcade_no.width)/2,
										rcArcade_no.y-( (rcArcade_no.height*mSizeW)-rcArcade_no.height)/2 + (activeBt >= ACTIVE_FAME ? 0 : dis0),
										rcArcade_no.width*mSizeW, rcArcade_no.height*mSizeW ), btArcade[0] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 3) { effectStartTime = -1; activeBt = ACTIVE_ARCADE; effectBt = ACTIVE_NONE; }
		}
		else if( effectBt == ACTIVE_HELP )
		{
			// Help runs at 8 times speed (0.125 s) and on finishing clears effectBt without
			// changing activeBt.
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 8);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 8);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcHelp.x - ((rcHelp.width*mSizeW)-rcHelp.width)/2, rcHelp.y-( (rcHelp.height*mSizeW)-rcHelp.height)/2, rcHelp.width*mSizeW, rcHelp.height*mSizeW ), btHelp[2] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 3) { effectStartTime = -1; effectBt = ACTIVE_NONE; }
		}
		else if( effectBt == ACTIVE_BACK )
		{
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 8);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 8);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcBack.x - ((rcBack.width*mSizeW)-rcBack.width)/2, rcBack.y-( (rcBack.height*mSizeW)-rcBack.height)/2, rcBack.width*mSizeW, rcBack.height*mSizeW ), btBack[2] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			// Back only stops its timer here and leaves effectBt set, so no more input is taken
			// while the exit fade runs.
			if( mSizeW == 3) { effectStartTime = -1; }
		}
		else if( effectBt == ACTIVE_FAME )
		{
			mSizeW	= Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 4);
			mSizeH	= Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 4);
			alpha	= mSizeH;

			c		= GUI.color;
			c.a	= alpha;
			GUI.color = c;
			GUI.DrawTexture( new Rect(rcFame.x - ((rcFame.width*mSizeW)-rcFame.width)/2, rcFame.y-( (rcFame.height*mSizeW)-rcFame.height)/2, rcFame.width*mSizeW, rcFame.height*mSizeW ), btFame[2] );

			scale_f = 1;
			c		= GUI.color;
			c.a	= scale_f;
			GUI.color = c;

			if( mSizeW == 3) { effectStartTime = -1; activeBt = ACTIVE_FAME; effectBt = ACTIVE_NONE; }
		}

		// The FPS overlay and the fader are drawn last so they lie over the menu. Both components
		// are fetched in ShowRankSideMenu.
		scDrawfps.DrawGUI();
		scFader.DrawGUI();
	
	}

}
