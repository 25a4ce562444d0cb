/*
 * Draws four side buttons on the dugout screen. They slide in from the right edge, show a pressed
 * image and a growing, fading copy when clicked, and then switch the dugout controller to the
 * chosen sub-screen. LoadRes must run first to load the textures and fix the resting rectangles.
 * ShowDugoutSideMoveMenu resets the offsets and starts the entry slide, and DrawGUI, called each
 * GUI pass, advances every animation and draws. UpdateSub reads clicks, and HideDugoutSideMoveMenu
 * starts an exit slide that ends by hiding the menu.
 */
using UnityEngine;

[System.Serializable]
public class dugout_side_move_menu : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	private dugout_controller con;
	
	private Texture2D bg;
	
	/// <summary>
	/// Each array holds three images: index 0 is drawn normally, index 1 while that button is held,
	/// and index 2 as the expanding click effect.
	/// </summary>
	private Texture2D[] btCostume, btItem, btStadium, btShop;
	
	private Rect rcBG;
	private Rect rcCostume, rcItem, rcStadium, rcShop;
	
	private float scaleH, scaleW;
	
	/// <summary>
	/// startTime_0 times the costume slide, then the stadium slide, and also the exit slide;
	/// startTime_1 times the item slide, then the shop slide.
	/// </summary>
	private float startTime_0, startTime_1;
	
	private bool isShow, isKeyBlock;
	
	/// <summary>
	/// Entry runs as two chains, costume then stadium (0, 2) and item then shop (1, 3); slide 4 is
	/// the exit. The slideX fields hold the drawn x of each button, except slideX_4, which is the
	/// exit offset.
	/// </summary>
	private bool isSlide_0, isSlide_1, isSlide_2, isSlide_3, isSlide_4;
	private int slideX_0, slideX_1, slideX_2, slideX_3, slideX_4;
	
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_COSTUME = 0, ACTIVE_ITEM = 1, ACTIVE_STADIUM = 2, ACTIVE_SHOP = 3, ACTIVE_DELETE = 4;
	
	/// <summary>
	/// activeBt picks the held image; effectBt picks which button's click effect DrawGUI runs until
	/// it finishes.
	/// </summary>
	private int activeBt = ACTIVE_NONE, effectBt = ACTIVE_NONE;
	
	private float effectStartTime;
	
	public virtual void LoadRes( AssetBundle ab )
	{
		sfx = (play_sound)GameObject.Find( "SFX" ).GetComponent( typeof(play_sound) );
		bgm = (play_bgm)GameObject.Find( "BGM" ).GetComponent( typeof(play_bgm) );
		gi = (game_info)GameObject.Find( "GameInfo" ).GetComponent( typeof(game_info) );
		
		btCostume = new Texture2D[3];
		btCostume[0] = ab.Load( "Dogout_Btn_Costume_no", typeof(Texture2D) ) as Texture2D;
		btCostume[1] = ab.Load( "Dogout_Btn_Costume_di", typeof(Texture2D) ) as Texture2D;
		btCostume[2] = ab.Load( "Dogout_Btn_Costume_pr", typeof(Texture2D) ) as Texture2D;
		
		btItem = new Texture2D[3];
		btItem[0] = ab.Load( "Dogout_Btn_Item_no", typeof(Texture2D) ) as Texture2D;
		btItem[1] = ab.Load( "Dogout_Btn_Item_di", typeof(Texture2D) ) as Texture2D;
		btItem[2] = ab.Load( "Dogout_Btn_Item_pr", typeof(Texture2D) ) as Texture2D;
		
		btStadium = new Texture2D[3];
		btStadium[0] = ab.Load( "Dogout_Btn_Stadium_no", typeof(Texture2D) ) as Texture2D;
		btStadium[1] = ab.Load( "Dogout_Btn_Stadium_di", typeof(Texture2D) ) as Texture2D;
		btStadium[2] = ab.Load( "Dogout_Btn_Stadium_pr", typeof(Texture2D) ) as Texture2D;
		
		btShop = new Texture2D[3];
		btShop[0] = ab.Load( "Dogout_Btn_Shop_no", typeof(Texture2D) ) as Texture2D;
		btShop[1] = ab.Load( "Dogout_Btn_Shop_di", typeof(Texture2D) ) as Texture2D;
		btShop[2] = ab.Load( "Dogout_Btn_Shop_pr", typeof(Texture2D) ) as Texture2D;
		
		scaleH = gi.GetScale();
		scaleW = scaleH;
		
		// Buttons sit left of the right edge by multiples of one step, the shop width minus a
		// ninth of it (integer division). With width 100 and scale 1, 100/9 is 11, so the step is
		// 89; shop x is gi.width minus 97.01 and costume x is gi.width minus 364.01. All four
		// share y at 15% of the screen height.
		rcCostume = new Rect( gi.width - (btShop[0].width - btShop[0].width/9) * scaleW * 4.09f, gi.height * 0.15f, btCostume[0].width * scaleW, btCostume[0].height * scaleH );
		rcItem = new Rect( gi.width - (btShop[0].width - btShop[0].width/9) * scaleW * 3.09f, gi.height * 0.15f, btItem[0].width * scaleW, btItem[0].height * scaleH );
		rcStadium = new Rect( gi.width - (btShop[0].width - btShop[0].width/9) * scaleW * 2.09f, gi.height * 0.15f, btStadium[0].width * scaleW, btStadium[0].height * scaleH );
		rcShop = new Rect( gi.width - (btShop[0].width - btShop[0].width/9) * scaleW * 1.09f, gi.height * 0.15f, btShop[0].width * scaleW, btShop[0].height * scaleH );
	}
	
	public virtual void UnloadResources()
	{
		// Only hides the menu; the loaded textures stay referenced.
		isShow = false;
	}
	
	public virtual void ShowDugoutSideMoveMenu()
	{
		// The controller comes from this same GameObject and is needed when a click effect
		// completes.
		con = (dugout_controller)GetComponent( typeof(dugout_controller) );
		
		startTime_0 = Time.time;
		
		// Only the costume slide starts here; DrawGUI starts the item, stadium and shop slides as
		// the chains progress.
		isSlide_0 = true;
		isSlide_1 = false;
		isSlide_4 = false;
		
		// All buttons begin at gi.width, just off the right edge, with no exit offset.
		slideX_0 = gi.width;
		slideX_1 = gi.width;
		slideX_2 = gi.width;
		slideX_3 = gi.width;
		slideX_4 = 0;
		
		isShow = true;
		
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		
		effectStartTime = 0;
	}
	
	
	public virtual void HideDugoutSideMoveMenu()
	{
		// The exit shares startTime_0 with the costume and stadium slides.
		startTime_0 = Time.time;
		
		isSlide_4 = true;
		slideX_4 = 0;
	}
	
	public virtual void OnFadeOutComplete( string fn )
	{
	}
	
	public virtual void UpdateSub()
	{
		// Clicks are ignored while hidden, while the costume slide runs, or while isKeyBlock is
		// set.
		if( !isShow || isSlide_0 || isKeyBlock ) return;
		
		// Hit tests use the resting rectangles, not the sliding draw positions.
		Vector3 mp = (Vector3) gi.GetMousePos();
		
		if( Input.GetMouseButtonDown( 0 ) )
		{
			// Tests run in order and the first match wins. Only the shop button also sends
			// StartFadeOut with "Shop" to this GameObject's components.
			if( rcCostume.Contains( mp ) )
			{
				activeBt = ACTIVE_COSTUME;
				
				effectBt = ACTIVE_COSTUME;
				effectStartTime = Time.time;
			
				sfx.Play( play_sound.SFX_BUTTON_03 );
			}
			else if( rcItem.Contains( mp ) )
			{
				activeBt = ACTIVE_ITEM;
				
				effectBt = ACTIVE_ITEM;
				effectStartTime = Time.time;
				
				sfx.Play( play_sound.SFX_BUTTON_03 );
			}
			else if( rcStadium.Contains( mp ) )
			{
				activeBt = ACTIVE_STADIUM;
				
				effectBt = ACTIVE_STADIUM;
				effectStartTime = Time.time;
				
				sfx.Play( play_sound.SFX_BUTTON_03 );
			}
			else if( rcShop.Contains( mp ) )
			{
				activeBt = ACTIVE_SHOP;
				
				effectBt = ACTIVE_SHOP;
				effectStartTime = Time.time;
				
				sfx.Play( play_sound.SFX_BUTTON_03 );
				
				SendMessage( "StartFadeOut", "Shop" );
			}
		}
		else if( Input.GetMouseButtonUp( 0 ) )
			activeBt = ACTIVE_NONE;
	}
	
	public virtual void DrawGUI( float ad )
	{
		if( !isShow ) return;
		
		if( isSlide_0 )
		{
			// Lerp clamps t to 1, so each slide lasts 0.2 s. The int cast lets the equality test
			// below detect the end.
			slideX_0 = (int)Mathf.Lerp( gi.width, rcCostume.x, (Time.time - startTime_0) * 5 );
			
			// The item slide starts once the costume button is halfway in. With width 1280 and
			// rest x 952.8, that is when x drops below 1116.4.
			if( slideX_0 < gi.width - (gi.width - rcCostume.x)/2 && !isSlide_1 )
			{
				isSlide_1 = true;
				startTime_1 = Time.time;
			}
			
			// When the costume button lands, the stadium slide starts on a fresh clock.
			if( slideX_0 == (int)rcCostume.x )
			{
				isSlide_0 = false;
				isSlide_2 = true;
				startTime_0 = Time.time;
			}
		}
		else if( isSlide_2 )
		{
			slideX_2 = (int)Mathf.Lerp( gi.width, rcStadium.x, (Time.time - startTime_0) * 5 );
			
			if( slideX_2 == (int)rcStadium.x )
				isSlide_2 = false;
		}
		else
		{
			isSlide_0 = false;
			isSlide_2 = false;
		}
		
		if( isSlide_1 )
		{
			slideX_1 = (int)Mathf.Lerp( gi.width, rcItem.x, (Time.time - startTime_1) * 5 );
			
			if( slideX_1 == (int)rcItem.x )
			{
				isSlide_1 = false;
				isSlide_3 = true;
				startTime_1 = Time.time;
			}
		}
		else if( isSlide_3 )
		{
			slideX_3 = (int)Mathf.Lerp( gi.width, rcShop.x, (Time.time - startTime_1) * 5 );
			
			if( slideX_3 == (int)rcShop.x )
				isSlide_3 = false;
		}
		else
		{
			isSlide_1 = false;
			isSlide_3 = false;
		}
		
		if( isSlide_4 )
		{
			// The exit offset grows from 0 to 110% of the screen width over 0.5 s.
			float goToX = gi.width * 1.1f;
			
			slideX_4 = (int)Mathf.Lerp( 0, goToX, (Time.time - startTime_0) * 2 );
			
			// The offset is added each frame on top of the positions, so they accelerate. The shop
			// moves first, and each button to its left starts only after its right neighbour
			// passes goToX.
			slideX_3 += slideX_4;
			if( slideX_3 > goToX ) slideX_2 += slideX_4;
			if( slideX_2 > goToX ) slideX_1 += slideX_4;
			if( slideX_1 > goToX ) slideX_0 += slideX_4;
			
			// The menu hides once the offset reaches goToX.
			if( slideX_4 >= (int)goToX )
			{
				isSlide_4 = false;
				isShow = false;
			}
		}
		
		// ad shifts all four buttons horizontally; they keep their resting y and size.
		GUI.DrawTexture( new Rect( ad + slideX_0, rcCostume.y, rcCostume.width, rcCostume.height ), 
				btCostume[ (activeBt == ACTIVE_COSTUME) ? 1 : 0 ] );
				
		GUI.DrawTexture( new Rect( ad + slideX_1, rcItem.y, rcItem.width, rcItem.height ), 
				btItem[ (activeBt == ACTIVE_ITEM) ? 1 : 0 ] );
				
		GUI.DrawTexture( new Rect( ad + slideX_2, rcStadium.y, rcStadium.width, rcStadium.height ), 
				btStadium[ (activeBt == ACTIVE_STADIUM) ? 1 : 0 ] );
				
		GUI.DrawTexture( new Rect( ad + slideX_3, rcShop.y, rcShop.width, rcShop.height ), 
				btShop[ (activeBt == ACTIVE_SHOP) ? 1 : 0 ] );
		
		if( effectBt == ACTIVE_COSTUME )
		{
			// Over 1/8 s the copy scales from 1 to 3 and fades from 1 to 0, staying centred on the
			// resting rect. At f1 = 2 with width 100, it is 200 wide and starts 50 further left.
			// It is drawn without ad.
			float f1 = Mathf.Lerp( 1, 3, (Time.time - effectStartTime) * 8 );
			float f = Mathf.Lerp( 1, 0, (Time.time - effectStartTime) * 8 );
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			GUI.DrawTexture( new Rect( rcCostume.x - (rcCostume.width * f1 - rcCostume.width)/2, 
									   rcCostume.y - (rcCostume.height * f1 - rcCostume.height)/2, 
									   rcCostume.width * f1,
									   rcCostume.height * f1 ), btCostume[2] );
									   
			// Alpha goes back to 1 so later GUI drawing is opaque.
			f = 1;
			c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			// f1 equals 3 exactly once Lerp clamps. The state is then cleared, the controller's
			// static ACTIVE_STATE is set, and the controller is told to slide out.
			if( f1 == 3 )
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				effectBt = ACTIVE_NONE;
				
				dugout_controller.ACTIVE_STATE = dugout_controller.ACTIVE_DUGOUT_COSTUME;
				
				con.OnDugoutIsSlideOut_main();
			}
		}
		else if( effectBt == ACTIVE_ITEM )
		{
			// Same effect as the costume branch, switching the controller to the item state.
			float f1 =  Mathf.Lerp( 1, 3, (Time.time - effectStartTime) * 8 );
			float f = Mathf.Lerp( 1, 0, (Time.time - effectStartTime) * 8 );
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			GUI.DrawTexture( new Rect( rcItem.x - (rcItem.width * f1 - rcItem.width)/2, 
									   rcItem.y - (rcItem.height * f1 - rcItem.height)/2, 
									   rcItem.width * f1,
									   rcItem.height * f1 ), btItem[2] );

			f = 1;
			c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			if( f1 == 3 )
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				effectBt = ACTIVE_NONE;
				
				dugout_controller.ACTIVE_STATE = dugout_controller.ACTIVE_DUGOUT_ITEM;
				
				con.OnDugoutIsSlideOut_main();
			}
		}
		else if( effectBt == ACTIVE_STADIUM )
		{
			// Same effect, switching the controller to the stadium state.
			float f1 =  Mathf.Lerp( 1, 3, (Time.time - effectStartTime) * 8 );
			float f = Mathf.Lerp( 1, 0, (Time.time - effectStartTime) * 8 );
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			GUI.DrawTexture( new Rect( rcStadium.x - (rcStadium.width * f1 - rcStadium.width)/2, 
									   rcStadium.y - (rcStadium.height * f1 - rcStadium.height)/2, 
									   rcStadium.width * f1,
									   rcStadium.height * f1 ), btStadium[2] );

			f = 1;
			c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			if( f1 == 3 )
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				effectBt = ACTIVE_NONE;
				
				dugout_controller.ACTIVE_STATE = dugout_controller.ACTIVE_DUGOUT_STADIUM;
				
				con.OnDugoutIsSlideOut_main();
			}
		}
		else if( effectBt == ACTIVE_SHOP )
		{
			// The shop branch changes no controller state; the shop is reached through the
			// StartFadeOut message sent in UpdateSub. With effectStartTime at -1 and effectBt
			// still on the shop, t stays large, so f1 stays 3 and alpha 0.
			float f1 =  Mathf.Lerp( 1, 3, (Time.time - effectStartTime) * 8 );
			float f = Mathf.Lerp( 1, 0, (Time.time - effectStartTime) * 8 );
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			GUI.DrawTexture( new Rect( rcShop.x - (rcShop.width * f1 - rcShop.width)/2, 
									   rcShop.y - (rcShop.height * f1 - rcShop.height)/2, 
									   rcShop.width * f1,
									   rcShop.height * f1 ), btShop[2] );

			f = 1;
			c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			if( f1 == 3 )
			{
				effectStartTime = -1;
			}
		}
	}
}
