/*
 * Drives the character creation scene. Start caches the scene singletons and triggers LoadAsset,
 * which waits for honor data, loads one asset bundle, attaches the menu and render components and
 * hands each of them that bundle. Until isLoaded is set, Update does nothing and OnGUI only draws
 * the fader. Panel motion is a chain of flags: when the main panel finishes sliding out, the sub
 * panel starts sliding in, and when the sub panel finishes sliding out, the main panel starts
 * sliding in, all timed from the shared startTime. Dialog-driven coroutines wait on
 * gi.isInputAvail and then branch on gi.dlgChoiceNum.
 */
using UnityEngine;
using System.Collections;

// 캐릭터 생성 화면
[System.Serializable]
public class creative_controller : MonoBehaviour 
{
	play_sound	  sfx;
	play_bgm	  bgm;
	NetAdaptor 	  net	   = null;
	game_info		gi;
	c2dm			scC2dm;
	
	CharInfo ci;

	bool			isLoaded;
	bool			isLoading;
	
	bool			isSlideIn_main;	
	bool			isSlideIn_sub;	
	bool			isSlideOut_main;
	bool			isSlideOut_sub;
	/// <summary>
	/// Horizontal offsets of the two panels; OnGUI moves them toward their resting or off-screen
	/// positions each frame.
	/// </summary>
	float			slideX_main;
	float			slideX_sub;

	/// <summary>
	/// Shared by all four slides, so starting any slide restarts the timing of whichever slide is
	/// running.
	/// </summary>
	float			startTime;
	
	Texture2D[]		bodys;
	Rect			rcCharL;

	UnityEngine.AssetBundle	abIllust		= null;
	AssetBundle				abGUI			= null;
	AssetBundle				abText			= null;

	float			scale;
	Vector2			adjustPos;

	byte			selectedSlot;

	bool			isCharacter;

	fader		scFader;          
	fader2		scFader2;          
	creative_top_menu			scTopMenu;
	creative_side_scroll_char	scSideScrollChar;
	creative_side_character		scSideCharacter;
	gui_bottom_menu				scBottomMenu;
	creative_char_render		scCharRender;
	dialog_pitch_info			scDlgPitchInfo;
	dialog_country				scDlgCountry;

	assetbundle_manager abm;
	AssetBundle         ab;

	
	
	// C2DM 관련 변수
	public bool isC2dmRecv = false;
	bool isPop = false;
	/// <summary>
	/// Counts C2DM registration retries after failures; OnC2DMResult resets it once the limit is
	/// reached.
	/// </summary>
	int c2dmLoop = 0;
	
	// 캐릭터 생성에 필요한 값 
	const int MaxCharNickname = 12;
	/// <summary>
	/// Both bounds are inclusive in CheckInputFields.
	/// </summary>
	const int MinCharNickname = 4;
	
	public virtual void Awake()		
	{
		isLoaded		= false;
	}

	public virtual void Start () 
	{
		gi		= (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx		= (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm		= (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		abm     = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		net		= (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		scC2dm	= (c2dm)this.gameObject.AddComponent(typeof(c2dm));

		gi.lastLevelName= Application.loadedLevelName;
		gi.curUser.SetGold(0);				// 게스트일 경우 LoadItemList를 호출하지 않기에 골드가 이전 유저 정보가 남아 있지 않도록 초기화 해둔다
		scFader			= (fader)GetComponent(typeof(fader));
		scFader2		= (fader2)GetComponent(typeof(fader2));

		SendMessage("LoadAsset");
	}

	public virtual System.Collections.IEnumerator  LoadAsset()
	{
		while(!gi.isHonorLoaded)
			yield return null;

		// The loading dialog stays up only while the bundle loads; the components below are
		// attached after it is hidden.
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_LOADING_CHAR_SCENE));

		string path = gi.GetAssetBundlePath() + "ui_create_char.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		ab = abm.GetAssetObj(path);

		gi.thisObj.SendMessage("HideDlgLoading");

		scTopMenu		    = (creative_top_menu)this.gameObject.AddComponent(typeof(creative_top_menu));
		scSideScrollChar    = (creative_side_scroll_char)this.gameObject.AddComponent(typeof(creative_side_scroll_char));
		scSideCharacter	    = (creative_side_character)this.gameObject.AddComponent(typeof(creative_side_character));
		scBottomMenu	    = (gui_bottom_menu)this.gameObject.AddComponent(typeof(gui_bottom_menu));
		scCharRender	    = (creative_char_render)this.gameObject.AddComponent(typeof(creative_char_render));
		scDlgPitchInfo	    = (dialog_pitch_info)this.gameObject.AddComponent(typeof(dialog_pitch_info));

		scTopMenu.LoadRes(ab);
		// This is the only resource load that is awaited as a coroutine; the others are plain
		// calls.
		yield return scSideScrollChar.StartCoroutine(	scSideScrollChar.LoadRes(ab));
		scSideCharacter.LoadRes(ab, ab);
		scBottomMenu.LoadRes(ab);	
		scCharRender.LoadRes(ab);
		scDlgPitchInfo.LoadRes(ab);

		scale           = gi.GetScale();
		adjustPos       = new Vector2(0, 0);
		isLoaded        = true;

		// Started without waiting, so the fade-in begins while the first character may still be
		// loading.
		StartCoroutine(OnShopIsSlideOut_main());
		SendMessage("StartFadeIn", "Start");
	}
		
	public virtual void Update () 
	{
		if(!isLoaded)
			return;

		// While the side character panel reports a popup, the scrolling face list is neither
		// updated here nor drawn in OnGUI.
		bool isPop = scSideCharacter.setPop(); // popup 들어가 있다면 isPop을 true를 돌려준다.
		
		scTopMenu.UpdateSub();
		scSideCharacter.UpdateSub();
		if(!isPop) scSideScrollChar.UpdateSub();
		
		
		if(Input.GetKeyDown(KeyCode.Escape) && gi.isInputAvail)
		{
			SendMessage("OnClickedBack");
		}
  
	}

	public virtual System.Collections.IEnumerator OnClickedBack()
	{
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_EXIT));
		// Resumes when the choice dialog closes. Choice 1 quits, and when online it first starts a
		// logout that is not awaited before Application.Quit.
		while(!gi.isInputAvail)
			yield return null;
		if(gi.dlgChoiceNum == 1)
		{
			if(gi.isOnline) net.StartCoroutine(net.LogoutUser());
			
			Application.Quit();
		}
	}
	
	public virtual System.Collections.IEnumerator OnFaceSelected(object obj)
	{
		// Only selections coming from the scrolling face list replace the current character.
		if(obj == scSideScrollChar)
		{
			// -- 선택된 캐릭터로 바꿔준다 
			gi.curChar.Release();
			int idx = scSideScrollChar.GetSelectedSlot();
			// Release runs first because the old character reference is lost once curChar is
			// reassigned.
			gi.curChar = gi.originChars[idx].Clone();

			yield return gi.StartCoroutine(gi.LoadChar(gi.curChar));
			gi.EquipDefaultCostume(gi.curChar);
		}
	}

	public virtual System.Collections.IEnumerator OnBuyCharClicked( System.Object evtObj )
	{
		if(!gi.isOnline)
		{
			// Offline users must log in before a character can be created; a login error shows a
			// notice and ends the coroutine.
			yield return net.StartCoroutine(net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
			if(net.errCode != 0) {
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(unchecked((uint)net.errCode)));
				yield break;
			}
		}
		Debug.Log(" gi.curUser.GetGold() 0000= " +gi.curUser.GetGold());
		yield return	net.StartCoroutine(net.LoadItemList());
		yield return	net.StartCoroutine(net.SendCreateChar(0, (int)gi.curChar.originCharIdx));

		// 캐릭터의 원본 인덱스와 캐릭터의 미션 인덱스 확인하는 부분
		Debug.Log("gi.curChar.originCharIdx="+gi.curChar.originCharIdx+", net.errCode="+net.errCode+", curChar="+gi.curChar.charName + ", mission="+ gi.curChar.goodsInfo.missionDesc);
		
		
		Debug.Log(" gi.curUser.GetGold() 1111= " +gi.curUser.GetGold());
		if(net.errCode != 0)
		{
			// This specific server code is handled as a character that already exists. The client
			// rebuilds its slots and user info, selects slot 0 and enters the main scene anyway.
			if(net.errCode == 130121020)
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CHAR_CREATED_ALREADY));
				while(!gi.isInputAvail)
					yield return null;

				gi.slots	= net.CreateMyCharSlots();
				net.CopyCurUserInfo();
				net.SetupMyItemInfo();
				gi.selectedSlot	= 0;

				Application.LoadLevel("main");
				
			}else{

				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(unchecked((uint)net.errCode)));
				
			}
		}
		else
		{
			// Only a successful creation saves game info before the short pause and the switch to
			// the main scene.
			gi.SaveGameInfo();

			yield return new WaitForSeconds(0.1f);
			Application.LoadLevel("main");
		}
	}

	public virtual System.Collections.IEnumerator OnFadeInComplete(string fn)
	{
		SendMessage("ShowShopTopMenu");
		scBottomMenu.ShowBottomMenu();
		yield return new WaitForSeconds(0.1f);
		
		sfx.Play(play_sound.SFX_SLIDE_03);
		SendMessage("ShowShopSideInfoMenu");
		SendMessage("ShowShopSideCharMenu");
	}

	public virtual System.Collections.IEnumerator PlayGuestMode()
	{
		gi.dlgNotify.ShowDlgNotifyLarge("GUEST PLAY", gi.GetText(gi.TXT_GUEST_STARTING_NOTICE));
		while( !gi.isInputAvail )
			yield return null;
		
		if(!gi.isOnline)
		{
			while(true)
			{
				gi.dlgText.ShowDlgText(gi.GetText(gi.TXT_PLEASE_INPUT_NICKNAME),string.Empty);
				while(!gi.isInputAvail)
					yield return null;
				gi.curUser.name	= gi.dlgText.GetText();
				// Choice 0 from the text dialog is treated as a cancel: the user is asked whether
				// to go to login, and declining repeats the nickname prompt.
				if(gi.dlgChoiceNum == 0)
				{
					gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_ASK_GOTO_LOGIN));
					while(!gi.isInputAvail)
						yield return null;
					
					if(gi.dlgChoiceNum == 1)
					{
						SendMessage("StartFadeOut", "Login");
						yield break;
					}
				}
				else if(string.IsNullOrEmpty(gi.curUser.name) || !CheckInputFields())
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_USE_NICKNAME));
					while(!gi.isInputAvail)
						yield return null;
				}
				else
				{
					// net.param is nonzero when the nickname already exists. The loop breaks only
					// when there is no error and param is zero.
					yield return	net.StartCoroutine(net.CheckNickname(gi.curUser.name));
					int	isExistID	= net.param;
					if(net.errCode != 0)
					{
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(unchecked((uint)net.errCode)));
						while(!gi.isInputAvail)
							yield return null;
					}
					else if(isExistID != 0)
					{
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));
						while(!gi.isInputAvail)
							yield return null;
					}
					else
					{
						break;
					}
				}
			}
		
			// The country dialog is created only on this guest path, which is why OnGUI checks
			// scDlgCountry before drawing it.
			scDlgCountry= (dialog_country)this.gameObject.AddComponent(typeof(dialog_country));
			scDlgCountry.LoadRes();

			while(true)
			{
				scDlgCountry.ShowDlgCountry();
				while(!gi.isInputAvail)
					yield return null;
				if(gi.dlgChoiceNum == 0)
				{
					gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_ASK_GOTO_LOGIN));
					while(!gi.isInputAvail)
						yield return null;

					if(gi.dlgChoiceNum == 1)					
					{
						SendMessage("StartFadeOut", "Login");
						yield break;
					}
				}
				else
				{
					break;
				}
			}
			
			// RegisterUser 요청 
			gi.curUser.passwd	= "111111";
			// A failure in registration or the following login shows the server error and fades
			// back to the login scene.
			yield return		net.StartCoroutine(net.RegisterUser((byte)gi.curUser.idType, gi.curUser.nation, gi.curUser.email, gi.curUser.passwd, gi.curUser.name));
			if(net.errCode != 0)
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(unchecked((uint)net.errCode)));
				while(!gi.isInputAvail)
					yield return null;

				SendMessage("StartFadeOut", "Login");
				yield break;
			}

			yield return net.StartCoroutine(net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
			if(net.errCode != 0)
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(unchecked((uint)net.errCode)));
				while(!gi.isInputAvail)
					yield return null;
					
				SendMessage("StartFadeOut", "Login");
				yield break;
			}
	
			// Waits until the online flag is actually set before loading the item list.
			while(!gi.isOnline)
				yield return null;
		
			yield return net.StartCoroutine(net.LoadItemList());
			gi.SaveGameInfo();
		}		

		// Runs both for guests who were already online and for new registrations.
		gi.isTodayGuestNoticed = true;
		gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_FIRST_CHAR_SELECT));
	}

	public virtual void OnC2DMResult(string fn)
	{
		// 0 means success. For example, three failures in a row each resend the nickname with
		// c2dmLoop at 1, 2 and 3; a fourth failure resets the count to 0 and marks the result as
		// received anyway.
		int sender	= System.Convert.ToInt32(fn);
		if(sender == 0){
			isC2dmRecv = true;
		}
		// 실패했을 경우 다시 intent 를 request 하는 매소드를 호출해 준다.
		else {		// 실패
			if(c2dmLoop < 3) {
				c2dmLoop = c2dmLoop + 1;
				SendMessage("OnC2dmAddNick", gi.curUser.name);
			}
			else {
				c2dmLoop = 0;
				isC2dmRecv = true;
			}
		}
	}

	public virtual void OnC2dmAddNick(string nickname)
	{
		scC2dm.sendRegistC2DM(nickname);
	}

	public virtual bool CheckInputFields()
	{
        string nickname = gi.curUser.name;

		// Example: "abc" (3) fails, "abcd" (4) and a 12-character name pass, and 13 characters
		// fail. PlayGuestMode checks for null or empty before calling this.
		if(nickname.Length < MinCharNickname || nickname.Length >MaxCharNickname)
			return false;
		else
			return true;
	}

	public virtual void OnFadeOutComplete(string fn)
	{
		// Resources are released on every fade-out, but only the "Login" tag changes the level.
		scSideScrollChar.ReleaseRes();
		gi.HideCurCharObj();

		if(fn == "Login")
			Application.LoadLevel("login");
	}


	public virtual System.Collections.IEnumerator ShakeCamera(float offset)
	{
		// Tilts by -offset, then +2·offset, then -offset, so the net rotation returns to zero.
		// With offset 2 the angle goes -2, +2, 0, each step 0.03 s apart.
		this.transform.Rotate(Vector3.right*(-offset));
		yield return new WaitForSeconds(0.03f);
		this.transform.Rotate(Vector3.right*(offset*2));
		yield return new WaitForSeconds(0.03f);
		this.transform.Rotate(Vector3.right*(-offset));
	}

	
	// NetAdaptor 쪽에서 보내는 메세지
	public virtual void OnBeginLoading()
	{
		// NetAdaptor toggles this flag around its requests.
		isLoading = true;
	}

	public virtual void OnEndLoading()
	{
		isLoading = false;
	}

	public virtual void OnShopIsSlideIn_main()
	{
		isSlideIn_main	= true;
		startTime = Time.time;
	}
	
	public virtual int	SelectedSlot()
	{
		return scSideScrollChar.GetSelectedSlot();
	}
	
	public virtual System.Collections.IEnumerator OnShopIsSlideOut_main()
	{
		isSlideOut_main = true;
		slideX_main		= 0;
		startTime = Time.time;
		
		isCharacter		= true;
		// The slot is read before the slider is reset. The character shown afterwards is always
		// original index 0, not this slot.
		selectedSlot	= (byte)scSideScrollChar.GetSelectedSlot();

		// 캐릭터를 다시 보여준다 
		scSideScrollChar.ShowFaceSlider(0, (int)(gi.height*.68f),3,gi.originChars,0);
		
		// -- 선택된 캐릭터로 바꿔준다 
		gi.curChar.Release();
		gi.curChar = gi.originChars[0].Clone();
		yield return gi.StartCoroutine(gi.LoadChar(gi.curChar));
		gi.EquipDefaultCostume(gi.curChar);
		scCharRender.ShowChar();		
		
	}

	public virtual void OnShopIsSlideIn_sub()
	{
		// The sub panel starts fully off the right edge and slides toward its resting x.
		slideX_sub		= gi.width;
		isSlideIn_sub	= true;
		startTime = Time.time;
	}

	public virtual void OnShopIsSlideOut_sub()
	{
		isSlideOut_sub	= true;
		startTime = Time.time;
		
		scCharRender.HideChar();		
	}
	
	public virtual void OnGUI () 
	{
		scFader.DrawGUI();
		if(!isLoaded)
			return;

		gi.SetGUIMatrix();

		if(isSlideIn_main)
		{	
			// The interpolation factor reaches 1 after 0.5 s. At that point Lerp returns the
			// target exactly, so the equality check can clear the flag; sliding out uses ×5, so it
			// finishes after 0.2 s.
			slideX_main		= Mathf.Lerp(slideX_main, 0, (Time.time-startTime)*2);
			if(slideX_main == 0)
				isSlideIn_main		= false;
		}else if(isSlideOut_main)
		{
			slideX_main		= Mathf.Lerp(slideX_main, gi.width, (Time.time-startTime)*5);
			if(slideX_main == gi.width)
			{
				isSlideOut_main		= false;
				isSlideIn_main		= false;
				OnShopIsSlideIn_sub();
			}
		}
		
		if(isSlideIn_sub)
		{
			// The target is 48% of the width on screens taller than 320, otherwise 35%.
			// Subtracting 20 each frame pulls the panel left faster than Lerp alone.
			slideX_sub		= Mathf.Lerp(slideX_sub - 20, (gi.height> 320) ? gi.width*.48f : gi.width*0.35f, (Time.time-startTime)*2);
			if(slideX_sub == ((gi.height> 320) ? gi.width*.48f : gi.width*0.35f))
				isSlideIn_sub	= false;
		}else if(isSlideOut_sub)
		{
			slideX_sub		= Mathf.Lerp(slideX_sub, gi.width + 20, (Time.time-startTime)*3);
			if(slideX_sub == (gi.width + 20))
			{
				isSlideOut_sub	= false;
				OnShopIsSlideIn_main();
			}
		}
		
		// This is the distance of the sub panel from its resting spot, minus 20. Example: with
		// width 800 and height above 320, the target is 384. Starting at x=800 the panel is drawn
		// with offset 416, and at rest the offset is 0.
		float	sideInfoSlideX	= slideX_sub - 20 -((gi.height> 320) ? gi.width*.48f : gi.width*0.35f);

		if(!scSideCharacter.setPop()) 
			scSideScrollChar.DrawGUI(0);

		scSideCharacter.DrawGUI(sideInfoSlideX+20);
		scTopMenu.DrawGUI();
		scBottomMenu.DrawGUI();
		scDlgPitchInfo.DrawGUI();

		// The faders are drawn again after the panels so the fade covers them; the first call
		// above lets the fade show even before loading finishes.
		scFader.DrawGUI();	
		scFader2.DrawGUI();	

		if(scDlgCountry)
			scDlgCountry.DrawGUI();
		// Drawn last so the shared dialogs appear above everything in this scene.
		gi.DrawGUI();
	}



	public virtual void Main () {}
}
