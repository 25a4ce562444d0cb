/*
 * Shows the versus-mode chat overlay: buttons, a free-text field or a list of ready-made messages,
 * speech bubbles and tap effects. LoadRes must run first; it fetches shared game objects, fonts
 * and textures and lays out every rectangle from screen size and scale. ShowChat arms the overlay.
 * Each frame Update handles taps, and in the list mode also drag-scrolling through UpdateSlide and
 * slide, while DrawGUI draws according to rivalState. Sent text goes out through SendMessage, and
 * the effect and bubble timers are fields shared by the input and drawing methods.
 */
using UnityEngine;
using System;

[Serializable]
public class gui_vs_chat : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	
	/// <summary>
	/// Layout scale applied to the chat textures; scale1 is used only for the rival button.
	/// </summary>
	private	float scale;
	private	float scale1;

	private CharInfo ci;	
	
	/// <summary>
	/// Button ids stored in activeBt, which selects the pressed texture, and in effectBt, which
	/// selects the pop effect.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_RIVAL = 1;
	public static int ACTIVE_SEND = 2;
	public static int ACTIVE_MACRO = 3;
	/// <summary>
	/// Has no initializer, so its value is 0.
	/// </summary>
	public static int ACTIVE_CHAT;
	private int activeBt;
	private int effectBt;
	/// <summary>
	/// Selects the layout in DrawGUI: 2 shows the text field and send button, 1 shows the rival
	/// button and message list, 0 shows a disabled chat button.
	/// </summary>
	private int rivalState;
	
	private bool isShow		= false;
	private bool isSlideIn	= false;
	private bool isSlideOut	= false;
	private bool isActive	= false;
	private bool isChat;
	
	private bool isOppMessage;
	private bool isYouMessage;
	
	private float startTime;
	private float effectStartTime;
	/// <summary>
	/// Start of the one-second bubble display. The sent and received bubbles share it, so a new
	/// message restarts both.
	/// </summary>
	private float messageStartTime;
	
	private Texture2D[] btChat;
	private Texture2D 	btTalk;
	private Texture2D 	btChatField;
	private Texture2D[] btSend;
	private Texture2D 	btMacroBack;
	private Texture2D[] btRival;

	private Rect 		rcChat;
	private Rect 		rcChatField;
	private Rect		rcSend;
	private Rect		rcTalkL;
	private Rect		rcTalkR;	
	private Rect		rcMacroBack;	
	private Rect		rcRival;
	private Rect 		rcBackSlot;
	private Rect		effectRc;

	private GUIStyle	stTextField;
	private GUIStyle	nameSt;
	private GUIStyle	nameSSt;
	
	private iPhoneKeyboard keyboard;
	private string chatSendMessage;
	private string chatOppMessage;
	
	private int chatOppMecroIndex;
	
	private GUISkin scrollSkin;
	private Vector2 scrollPosition;
	/// <summary>
	/// Screen rect of the message list as last drawn by DrawScrollView; UpdateSlide uses it to
	/// decide whether a drag starts on the list.
	/// </summary>
	private Rect cursorPosition;
	private Vector2 ScrollPos;
	/// <summary>
	/// Holds a vertical screen position (Input.mousePosition.y), not a horizontal one.
	/// </summary>
	private float DownPosX;
	private float DownScrollPosX;
	private float moveRangeX;
	private float moveTime;
	/// <summary>
	/// Index of the list row under the press, or -1. It is captured on press and used on release.
	/// </summary>
	private int effItemIdx;
	private float MoveScrollX;
	private bool isScrollDragFlag;
	private bool isScrollClickButton;
	private bool isScrollMoveSlide;
	private bool isScrollhalfSlide;
	/// <summary>
	/// True only when the dragged position lies inside the normal range 0 to (ScrollTotal_Length -
	/// scrollView_Length) rows.
	/// </summary>
	private bool isScrollOutLine;
	/// <summary>
	/// Number of visible list rows; ScrollTotal_Length is the number of messages in the list.
	/// </summary>
	private int scrollView_Length;
	private int ScrollTotal_Length;
	private float cursorStartTime;
	private float scrollStartTime;
	private float scrollStartTime_1;
	private float halfStartTime;
	private int charSn;
	
	
	/// <summary>
	/// Sets defaults before LoadRes and ShowChat: no button active, empty texts, scroll at the top,
	/// and six visible rows.
	/// </summary>
	public gui_vs_chat ()
	{
		activeBt		= ACTIVE_NONE;
		effectBt		= ACTIVE_NONE;
		
		chatSendMessage = string.Empty;
		chatOppMessage = string.Empty;
		
		scrollPosition = Vector2.zero;
		ScrollPos = Vector2.zero;
		effItemIdx = -1;
		scrollView_Length = 6;
	}

	/// <summary>
	/// Needs the "GameInfo" and "SFX" objects in the scene. Fonts are chosen by language and by
	/// whether the screen is taller than 320 pixels.
	/// </summary>
	public virtual void LoadRes( AssetBundle ab )
	{
		gi	= (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		ci	= gi.GetSelectedChar();
		sfx		= (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		
		scale		= gi.GetScale();
		scale1		= gi.GetResourcesScale();
		
		
		scrollSkin = (GUISkin)Resources.Load ("skin_rank",typeof(GUISkin));

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.MiddleLeft;
		nameSt.normal.textColor = new Color(0.5f, 0.5f, 1.5f);
		
		if (gi.IsLangEn())
		{
			nameSt.font = (gi.height > 320 ? fl.font16 : fl.font10);
		}
		else if (gi.IsLangKr())
		{
			nameSt.font = (gi.height > 320 ? fl.han19 : fl.han12);
		}
		else
		{
			nameSt.font = (gi.height > 320 ? fl.japan19 : fl.japan12);
		}
		nameSt.wordWrap = true;	
		
		nameSSt = new GUIStyle();
		nameSSt.alignment = TextAnchor.MiddleCenter;
		nameSSt.normal.textColor = new Color(0.5f, 0.5f, 1.5f);
		if (gi.IsLangEn())
		{
			nameSSt.font = (gi.height > 320 ? fl.font12 : fl.font10);
		}
		else if (gi.IsLangKr())
		{
			nameSSt.font = (gi.height > 320 ? fl.han12 : fl.han9);
		}
		else
		{
			nameSSt.font = (gi.height > 320 ? fl.japan12 : fl.japan9);
		}
		nameSSt.wordWrap = true;			
		
		btChat = new Texture2D[3];
		btChat[0] = (Texture2D)ab.Load("Btn_chat_no", typeof(Texture2D));
		btChat[1] = (Texture2D)ab.Load("Btn_chat_pr", typeof(Texture2D));
		btChat[2] = (Texture2D)ab.Load("Btn_chat_di", typeof(Texture2D));
		btTalk 	= (Texture2D)ab.Load("talk_1", typeof(Texture2D));
		btMacroBack = (Texture2D)ab.Load("Sub_Stadium_Slot", typeof(Texture2D));
		btChatField = (Texture2D)ab.Load("chat_field", typeof(Texture2D)); 				
		btSend = new Texture2D[2];
		btSend[0] = (Texture2D)ab.Load("Btn_input_no", typeof(Texture2D));		
		btSend[1] = (Texture2D)ab.Load("Btn_input_pr", typeof(Texture2D));
		
		btRival = new Texture2D[2];
		btRival[0] = (Texture2D)Resources.Load("gui/Rank_Btn_rival_no", typeof(Texture2D));
		btRival[1] = (Texture2D)Resources.Load("gui/Rank_Btn_rival_pr", typeof(Texture2D));

		// The chat button is centred horizontally, 5% down the screen.
		rcChat 	= new Rect(gi.width*0.5f-btChat[0].width*scale*0.5f, gi.height*0.05f, btChat[0].width*scale, btChat[0].height*scale);
		rcChatField 	= new Rect(gi.width*0.1f, gi.height*0.15f, btChatField.width*scale, btChatField.height*scale);		
		// Puts the send button right after the chat field, centred vertically on it.
		rcSend = new Rect(rcChatField.x+rcChatField.width, rcChatField.y+btChatField.height*scale*0.5f-btSend[0].height*scale*0.5f, btSend[0].width*scale, btSend[0].height*scale);
		rcTalkL = new Rect(gi.width*0.3f, gi.height*0.21f, btTalk.width*scale, btTalk.height*scale);		
		rcTalkR = new Rect(gi.width*0.5f, gi.height*0.15f, btTalk.width*scale, btTalk.height*scale);
		rcRival	= new Rect(gi.width * 0.9f, gi.height * 0.4f, btRival[0].width * scale1, btRival[0].height * scale1);
		rcMacroBack = new Rect(gi.width*0.05f, gi.height*0.13f, btMacroBack.width*scale, btMacroBack.height*scale*3);
		// One list row: starts 1.3 times lower than the list background, with 0.4 of the slot
		// texture's height.
		rcBackSlot = new Rect(rcMacroBack.x, rcMacroBack.y*1.3f, btMacroBack.width*scale, btMacroBack.height*scale*0.4f);		


		// Online games also ask other components on this GameObject to load the rival list.
		if (gi.isOnline)
			SendMessage("LoadRivalList");
	}


	public virtual void ShowChat()
	{
		isShow	= true;
		isActive	= false;
		startTime	= Time.time;
		effectStartTime = -1;
		messageStartTime = -1;
		
		// Ten messages are listed, which is more than the six visible rows, so the list can
		// scroll.
		ScrollTotal_Length = 10;	
		cursorStartTime = 0;
		scrollStartTime = 0;
	}

	public virtual void HideChat()
	{
		isShow = false;
	}
	
	
	public virtual void IsVsChat(bool boo)
	{
		isChat = boo;
	}
	
	
	public virtual void RivalState(int index)
	{
		Debug.Log( " rivalState == " + index );
		
		rivalState = index;
	}
	
	/// <summary>
	/// Reached through SendMessage from the send button. It shows the text in the player's own
	/// bubble and forwards it as "SendChatMessage".
	/// </summary>
	public virtual void OppChatMessage(string msg)
	{
		messageStartTime = Time.time;
		
		isYouMessage = true;
		
		chatSendMessage = msg;
		SendMessage("SendChatMessage",msg);
	}
	
	/// <summary>
	/// The index is an offset from the first message text id, so index 3 sends the text at
	/// TXT_CHAT_MECRO_MESSAGE_0 + 3.
	/// </summary>
	public virtual void OppMecroMessage(int index)
	{
		string tex = gi.GetText(gi.TXT_CHAT_MECRO_MESSAGE_0 + index);
				
		messageStartTime = Time.time;
		
		isYouMessage = true;
		
		chatSendMessage = tex;
		SendMessage("SendChatMessage",tex);
	}
	
	
	/// <summary>
	/// Shows a received message in the right-hand bubble for one second.
	/// </summary>
	public virtual void OnOppMessage(string msg)
	{
		messageStartTime = Time.time;
		isOppMessage = true;
		
		chatOppMessage = msg;
		
	}
	
	
	public virtual void Update()
	{
		// No input is handled while hidden or while either slide flag is set.
		if ( !isShow || isSlideIn || isSlideOut ) return;
		
		UpdateButton();
		
		// Scrolling runs only in the list layout with the chat open, the same case in which
		// DrawGUI draws the list.
		if ( rivalState == 1 && isChat == true) 
		{
			UpdateSlide();
		}
	}
	
	/// <summary>
	/// Hit-tests the press position returned by gi.GetMousePos against the button rects. Release
	/// clears only the pressed texture, so an effect already started keeps playing.
	/// </summary>
	public virtual void UpdateButton()
	{
		Vector3 ms	= (Vector3)gi.GetMousePos();

 		if (Input.GetMouseButtonDown(0))
		{
			if (rcChat.Contains(ms))
			{
				// OnBuyItemClick is sent on any tap of the chat button, before the rivalState
				// check.
				SendMessage("OnBuyItemClick");
				
				if ( rivalState <= 0 ) return;	
				
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_CHAT;
				effectBt = ACTIVE_CHAT;
				effectStartTime = Time.time;
				
				// Toggles whether the chat field or message list is open.
				isChat = isChat == true ? false : true;
			}
			else if (rcRival.Contains(ms))
			{
				if ( rivalState != 1) return;				
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_RIVAL;
				effectBt = ACTIVE_RIVAL;
				effectStartTime = Time.time;
				
				SendMessage("OnClickedRivalAdd", gi.oppUser.name);
			}
			else if (rcSend.Contains(ms))
			{
				// An empty field is not sent and shows no effect.
				if (chatSendMessage == string.Empty) return;
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_SEND;
				effectBt = ACTIVE_SEND;
				effectStartTime = Time.time;	
				
				SendMessage("OppChatMessage",chatSendMessage);
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			activeBt = ACTIVE_NONE;
		}
	}
	
	/// <summary>
	/// Tells a tap from a drag. A press records the start position and the row under it. A move of
	/// more than 10 pixels inside the list starts a drag. Release either starts the coasting phase
	/// or, if there was no drag, sends the pressed row's message. slide then runs every frame.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if ( Input.GetMouseButtonDown(0) ) 
		{
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
			effItemIdx = GetMecroByMousePos();
		}
		else if ( Input.GetMouseButton(0) )
		{
			
			if ( !isScrollDragFlag )
			{
				if ( DownPosX - 10 > Input.mousePosition.y || DownPosX + 10 < Input.mousePosition.y )
				{
					if ( gi.GetMousePos().x >= cursorPosition.x &&
						 gi.GetMousePos().x < cursorPosition.x + cursorPosition.width &&
						 gi.GetMousePos().y > cursorPosition.y &&
						 gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height )
					{
						// A list that fits in the visible rows never drags.
						if ( ScrollTotal_Length <= scrollView_Length ) return;
						
						
						isScrollDragFlag = true;
						// Re-anchors at the current pointer and scroll position so the list does
						// not jump by the 10-pixel threshold.
						DownPosX = Input.mousePosition.y;
						DownScrollPosX = scrollPosition.y;
						scrollStartTime = Time.time;
					}				
				}			
				
			}
		}
		else if ( Input.GetMouseButtonUp(0) )
		{
			if ( isScrollDragFlag )
			{
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				
				cursorStartTime = Time.time;
				halfStartTime = Time.time;				
			}		
			else 
			{
				if ( effItemIdx >= 0 )
				{
					sfx.Play(play_sound.SFX_TICK_02);
					activeBt = ACTIVE_MACRO;
					effectBt = ACTIVE_MACRO;
					effectStartTime = Time.time;
					
					OppMecroMessage(effItemIdx);							
				}
			}
			
			// Clearing the row after any release means a later release without a new press sends
			// nothing.
			effItemIdx = -1;
		
		}
		
		slide();
	}
	
	/// <summary>
	/// Runs three phases in turn. While dragging, the scroll follows the pointer within limits.
	/// After release it coasts to a stop over half a second. Then it eases to the nearest row
	/// boundary.
	/// </summary>
	public virtual void slide()
	{
		if ( isScrollDragFlag )
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			MoveScrollX = DownScrollPosX + ( Input.mousePosition.y - DownPosX );
			
			// With row height h = 40, 6 visible and 10 total rows, the drag is limited to -200 to
			// 360, and the normal range is 0 to 160.
			float scrollViewLength = ( scrollView_Length - 1 );
			float scrollPosMaxLength = 0;
			
			if ( MoveScrollX < -( rcBackSlot.height * scrollViewLength ) )	
			{
				MoveScrollX = -( rcBackSlot.height * scrollViewLength );
				isScrollOutLine = false;
			}
			else if ( MoveScrollX >= -( rcBackSlot.height * scrollViewLength ) &&
					  MoveScrollX < 0 )
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if ( MoveScrollX > rcBackSlot.height * ( ScrollTotal_Length - 1  ) )
			{
				MoveScrollX = rcBackSlot.height * ( ScrollTotal_Length - 1 );
				isScrollOutLine = false;
			}
			else if ( MoveScrollX <= rcBackSlot.height * ( ScrollTotal_Length - 1 ) &&
					  MoveScrollX > ( ScrollTotal_Length - scrollView_Length ) * rcBackSlot.height )
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
			{
				isScrollOutLine = true;
			}
	
			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);
			
			scrollStartTime_1 = Time.time;
			// Time since the drag began; it sets the coasting speed.
			moveTime =  ( scrollStartTime_1 - scrollStartTime );
		}
			
		if ( isScrollMoveSlide )
		{
			// If the drag ended where it began, this phase never ends and the snap phase never
			// starts.
			if ( MoveScrollX == DownScrollPosX ) return;
			
			// Inside the normal range the step comes from drag distance over time. Outside it, the
			// step is based on the clamped position itself.
			if ( isScrollOutLine ) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;
	
			if ( moveTime > 1 ) moveTime = 0.9f;
			
			// Example: a 120-pixel drag over 0.4 s gives 120 / (0.4 * 100) = 3 pixels per frame,
			// and the Lerp takes that down to 0 over 0.5 s.
			float moveValue = (  moveRangeX / ( ( isScrollOutLine == false ? 1 : moveTime ) * ( isScrollOutLine == false ? 1 : 100 ) ) );
			
			
			// Past the bottom limit the position is pinned to the maximum and the overshoot is
			// added back, fading out. With a maximum of 160 and MoveScrollX of 260, it goes 160 +
			// 100, down to 160 at 0.5 s.
			if ( scrollPosition.y > rcBackSlot.height * ( ScrollTotal_Length - scrollView_Length ) )
			{
				scrollPosition.y = rcBackSlot.height * ( ScrollTotal_Length - scrollView_Length );	
				
				if ( isScrollOutLine == false ) moveValue = moveValue - scrollPosition.y;
				
				float y = Mathf.Lerp(moveValue, 0, (Time.time-cursorStartTime) * 2 );
				scrollPosition.y = scrollPosition.y + y;
				
				// The Lerp returns exactly 0 once half a second has passed, which ends coasting.
				if ( y == 0 )
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				float y = Mathf.Lerp(moveValue, 0, (Time.time-cursorStartTime) * 2 );
				scrollPosition.y = scrollPosition.y + y;
				
				if ( y == 0 )
				{
	
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}		
			}
		}
		
		if ( isScrollhalfSlide )
		{
			// Example with h = 40: a position of 130 leaves a remainder of 10, which is under half
			// a row, so the list moves back toward 120.
			float remainder = scrollPosition.y % rcBackSlot.height;
			
			if ( remainder >= rcBackSlot.height / 2 )
			{
				// Each frame adds a growing fraction of the remaining distance. halfStartTime is
				// set at release, so this phase ends 1/0.3 s after release.
				float y = Mathf.Lerp(0, rcBackSlot.height - remainder, (Time.time-halfStartTime) * 0.3f );
				scrollPosition.y = scrollPosition.y + y;
				
				if ( y == ( rcBackSlot.height - remainder ) )
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;				
				}
			}
			else if ( remainder < rcBackSlot.height / 2 )
			{
				float y = Mathf.Lerp(0, remainder, (Time.time-halfStartTime) * 0.3f );
				scrollPosition.y = scrollPosition.y - y;
				
				if ( y == ( remainder ) )
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;				
				}			
			}
		}
		
		
		
	}
	
	//============================================================================
	// 렌더링
	//============================================================================
	
	public virtual void DrawGUI( Vector2 ad )
	{		
		if ( !isShow ) return;
		
		// The layout follows rivalState; any other value draws only bubbles and effects.
		if ( rivalState == 2 )
		{
			int a = activeBt == ACTIVE_CHAT ? 1 : 0;
			
			GUI.DrawTexture(new Rect(rcChat.x, rcChat.y, rcChat.width, rcChat.height), btChat[a]);
			// This changes the shared skin's text field font and alignment for later GUI calls
			// too.
			GUI.skin = scrollSkin;
			GUI.skin.textField.font = nameSt.font;
			GUI.skin.textField.alignment = TextAnchor.MiddleLeft;			
			if ( isChat )
			{
				// While gi.isInputAvail is false, the field and send button are drawn disabled;
				// GUI.enabled is set back afterwards.
				if (!gi.isInputAvail)
                    GUI.enabled = false;
				
				GUI.DrawTexture(new Rect(rcChatField.x, rcChatField.y, rcChatField.width, rcChatField.height), btChatField);				
				
				a = activeBt == ACTIVE_SEND ? 1 : 0;				
				GUI.DrawTexture(new Rect(rcSend.x, rcSend.y, rcSend.width, rcSend.height), btSend[a]);
				chatSendMessage = GUI.TextField(rcChatField, chatSendMessage);
				if (!gi.isInputAvail)
                    GUI.enabled = true;
			}
		}
		else if ( rivalState == 1 )
		{
			int a = activeBt == ACTIVE_CHAT ? 1 : 0;
			
			GUI.DrawTexture(new Rect(rcChat.x, rcChat.y, rcChat.width, rcChat.height), btChat[a]);
			
			a = activeBt == ACTIVE_RIVAL ? 1 : 0;
			
			GUI.DrawTexture(new Rect(rcRival.x, rcRival.y, rcRival.width, rcRival.height), btRival[a]);
			
			if ( isChat )
			{
				// The list background and rows are drawn at 70% opacity, and full opacity is set
				// back afterwards.
				float bcAlpha = 0.7f;
				Color backColor = GUI.color;			
				backColor.a = bcAlpha;
				GUI.color = backColor;
				
				GUI.DrawTexture(rcMacroBack, btMacroBack);


				DrawScrollView( rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollView_Length);
				
				float scAlpha = 1f;
				Color serverColor = GUI.color;			
				serverColor.a = scAlpha;
				GUI.color = serverColor;
			}
		
		
		}
		else if ( rivalState == 0 )
		{
			// The third chat texture is the disabled look.
			GUI.DrawTexture(new Rect(rcChat.x, rcChat.y, rcChat.width, rcChat.height), btChat[2]);
		}
		
		
		// Bubbles are drawn in every layout.
		DrawViewYouMessage();
		DrawViewOppMessage();
		
		
		
		if ( effectBt == ACTIVE_CHAT )
		{
			
			// The pop grows from 1 to 2 times the button's size while fading out, over 1/8 s.
			float s = Mathf.Lerp(1, 2, (Time.time-effectStartTime) * 8  );
			float e = Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 8 );
			
			float bcAlpha = e;
			Color backColor = GUI.color;			
			backColor.a = bcAlpha;
			GUI.color = backColor;
			// Grows the rect around its centre: a 100-wide button at s = 1.5 is drawn 150 wide and
			// 25 pixels further left.
			GUI.DrawTexture(new Rect(rcChat.x-((rcChat.width*s)-rcChat.width)/2, rcChat.y-((rcChat.height*s)-rcChat.height)/2, rcChat.width*s, rcChat.height*s ), btChat[1]);
			
			float scAlpha = 1f;
			Color serverColor = GUI.color;			
			serverColor.a = scAlpha;
			GUI.color = serverColor;
			
			// Setting effectStartTime to -1 keeps the Lerp saturated, so until the next tap the
			// effect is drawn fully transparent.
			if ( s == 2 ) 
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
			}
			
		}
		else if ( effectBt == ACTIVE_RIVAL )
		{
			
			float s = Mathf.Lerp(1, 2, (Time.time-effectStartTime) * 8  );
			float e = Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 8 );
			
			float bcAlpha = e;
			Color backColor = GUI.color;			
			backColor.a = bcAlpha;
			GUI.color = backColor;
			GUI.DrawTexture(new Rect(rcRival.x-((rcRival.width*s)-rcRival.width)/2, rcRival.y-((rcRival.height*s)-rcRival.height)/2, rcRival.width*s, rcRival.height*s ), btRival[1]);
			
			float scAlpha = 1f;
			Color serverColor = GUI.color;			
			serverColor.a = scAlpha;
			GUI.color = serverColor;
			
			if ( s == 2 ) 
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
			}
			
		}
		else if( effectBt == ACTIVE_SEND )
		{
			float s = Mathf.Lerp(1, 2, (Time.time-effectStartTime) * 8  );
			float e = Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 8 );
			
			float bcAlpha = e;
			Color backColor = GUI.color;			
			backColor.a = bcAlpha;
			GUI.color = backColor;
			GUI.DrawTexture(new Rect(rcSend.x-((rcSend.width*s)-rcSend.width)/2, rcSend.y-((rcSend.height*s)-rcSend.height)/2, rcSend.width*s, rcSend.height*s ), btSend[1]);
			
			float scAlpha = 1f;
			Color serverColor = GUI.color;			
			serverColor.a = scAlpha;
			GUI.color = serverColor;
			
			if ( s == 2 ) 
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
			}		
		}
	}
	
	
	
	
	
	/// <summary>
	/// The bubble shows for one second after messageStartTime. After that the flag and the sent
	/// text are cleared, which also empties the text field.
	/// </summary>
	public virtual void DrawViewYouMessage()
	{
		if ( isYouMessage )
		{
			// A negative width with x at the right edge draws the bubble texture mirrored.
			GUI.DrawTexture( new Rect( rcTalkL.x+rcTalkL.width, rcTalkL.y, -rcTalkL.width, rcTalkL.height), btTalk);
			float s = Mathf.Lerp(1, 10, (Time.time-messageStartTime) * 1  );
			float e = Mathf.Lerp(1, 0, (Time.time-messageStartTime) * 1 );
			// The font style is centred only for this label and then set back to left alignment.
			nameSt.alignment = TextAnchor.MiddleCenter;
			GUI.Label( new Rect( rcTalkL.x*1.1f, rcTalkL.y*1.05f, rcTalkL.width*0.8f, rcTalkL.height*1f ), chatSendMessage, nameSt);
			nameSt.alignment = TextAnchor.MiddleLeft;
			if ( s == 10 ) 
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				isYouMessage = false;
				chatSendMessage = string.Empty;
			}
		}
	}
	
	public virtual void DrawViewOppMessage()
	{
		if ( isOppMessage )
		{
			GUI.DrawTexture( new Rect( rcTalkR.x, rcTalkR.y, rcTalkR.width, rcTalkR.height), btTalk);
			float s = Mathf.Lerp(1, 10, (Time.time-messageStartTime) * 1  );
			float e = Mathf.Lerp(1, 0, (Time.time-messageStartTime) * 1 );
			nameSt.alignment = TextAnchor.MiddleCenter;
			GUI.Label( new Rect( rcTalkR.x*1f, rcTalkR.y*1.05f, rcTalkR.width*0.8f, rcTalkR.height*1f ), chatOppMessage, nameSt);
			nameSt.alignment = TextAnchor.MiddleLeft;
			if ( s == 10 ) 
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				isOppMessage = false;
			}
		}	
	}
		
	
	/// <summary>
	/// Draws the list rows inside a GUI scroll view. It saves the view rect for UpdateSlide and
	/// sizes the content so overscrolled positions stay visible.
	/// </summary>
	public virtual void DrawScrollView( float x, float y, float w, float h )
	{
		cursorPosition = new Rect( x, y, w, h);
		
	    // Above the top, the content starts at the negative scroll position, so the view shows the
	    // gap instead of clamping it.
	    float toggleScrollStart = scrollPosition.y >= 0 ? 0 : scrollPosition.y;
	    // Past the bottom, the content is made longer by the overshoot. With h = 40, at 200 it is
	    // 200 - 160 + 400 = 440.
	    float toggleScrollEnd = scrollPosition.y <= rcBackSlot.height * ( ScrollTotal_Length - scrollView_Length ) ? rcBackSlot.height * ScrollTotal_Length : scrollPosition.y - rcBackSlot.height * ( ScrollTotal_Length - scrollView_Length ) + rcBackSlot.height * ScrollTotal_Length;
		
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, toggleScrollStart, rcBackSlot.width, toggleScrollEnd ), false, false);
		for ( int i = 0 ; i < ScrollTotal_Length ; i++ )
		{
			GUI.Label( new Rect( rcBackSlot.width * 0, rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height), string.Empty + gi.GetText(gi.TXT_CHAT_MECRO_MESSAGE_0+i), nameSSt);			
			// The invisible button's result is not used; taps are resolved by GetMecroByMousePos.
			GUI.Button( new Rect( rcBackSlot.width * 0, rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none);
			
			// The alpha is set back to 1 before anything is drawn. What this block does in effect
			// is clear both button ids 1/8 s after a row is tapped.
			if ( effectBt == ACTIVE_MACRO )
			{
				
				float s = Mathf.Lerp(1, 3, (Time.time-effectStartTime) * 8  );
				float e = Mathf.Lerp(1, 0, (Time.time-effectStartTime) * 8 );
				
				float bcAlpha = e;
				Color backColor = GUI.color;			
				backColor.a = bcAlpha;
				GUI.color = backColor;
			
				float scAlpha = 1f;
				Color serverColor = GUI.color;			
				serverColor.a = scAlpha;
				GUI.color = serverColor;
				
				if ( s == 3 ) 
				{
					effectStartTime = -1;
					activeBt = ACTIVE_NONE;
					effectBt = ACTIVE_NONE;
				}	
				
			}
			
			
			
		}
		
		GUI.EndScrollView();
	}	
	
	/// <summary>
	/// Returns the index of the row under the pointer, or -1 if there is none.
	/// </summary>
	public virtual int GetMecroByMousePos()
	{
		Vector2 ms	= (Vector3)gi.GetMousePos();
		
		int returnValue = -1;
		Rect tempCursor = new Rect(rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
		for ( int i = 0; i < ScrollTotal_Length  ; i ++ )
		{
			// Moves each row up by the scroll offset. With slot y 100, h 40 and scroll 50, row 3
			// spans 170 to 210, so a pointer at 175 selects 3.
			Rect tempMecro = new Rect(rcBackSlot.x, rcBackSlot.y+rcBackSlot.height*i - scrollPosition.y
										, rcBackSlot.width, rcBackSlot.height );			
			// A row must also lie inside the visible window, so rows scrolled out of view cannot
			// be picked.
			if ( tempMecro.Contains( ms ) && tempCursor.Contains( ms ) ) 
			{
				returnValue = i;
				break;
			}	
			else
			{
				returnValue = -1;
			}
		}
		
		return returnValue;
	}
}
