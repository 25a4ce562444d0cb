/*
 * Shows the top bar of the character screen: a background that slides down from above the screen
 * on show and back up on hide, plus a title image. LoadRes must run first, since it finds the
 * shared objects and sizes every rectangle from the loaded textures. ClickedShopTopMenu hides the
 * menus through SendMessage, waits, and starts a fade named by its argument; OnFadeOutComplete
 * then loads the scene for that name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class creative_top_menu : MonoBehaviour 
{
	private game_info gi;
	private creative_controller con;
	private play_sound sfx;
  
	//Asset	
	private Texture2D bg;
	private Texture2D[] btBack;
	private Texture2D btTitle;
	
	private Rect rcBG;
	private Rect rcBack;
	private Rect rcSubTitle;
		
	private float scale;
	private float sc2;
	private float startTime;
	private bool isShow;	
	private bool isSlideIn;
	private bool isSlideOut;
	
	private int slideY;
	
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE; 
	private float effectStartTime;
	
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;

	
	/// <summary>
	/// Bar height is the back button height scaled by sc2 plus a tenth of its unscaled height: 80
	/// and 1.5 give 120 + 8 = 128. Here scale comes from GetScale and sc2 from GetResourcesScale.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab)	
  	{
	 	sfx = (play_sound)	GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)		GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		con = (creative_controller) GetComponent(typeof(creative_controller));

    bg = ab.Load("Sub_Dogout_Top", typeof(Texture2D)) as Texture2D;
		btTitle = ab.Load("Sub_Title_Character", typeof(Texture2D)) as Texture2D;

		btBack = new Texture2D[3];
		btBack[0] = (Texture2D) Resources.Load("gui/Btn_Quit_no", typeof(Texture2D));
		btBack[1] = (Texture2D) Resources.Load("gui/Btn_Quit_pr", typeof(Texture2D));
		btBack[2] = (Texture2D) Resources.Load("gui/button_effect", typeof(Texture2D));
		
		scale = gi.GetScale();
		sc2 = gi.GetResourcesScale();
		rcBG = new Rect(0, 0, gi.width, btBack[0].height*sc2 + btBack[0].height*0.1f);
		
		rcSubTitle = new Rect(rcBG.x + rcBG.width*0.01f, rcBG.y + rcBG.height*0.2f, btTitle.width*scale, btTitle.height*scale);
		rcBack = new Rect(gi.width*0.9f , 0 , btBack[0].width*sc2 , btBack[0].height*sc2);
		
	}
	
	
	/// <summary>
	/// Starts the slide-in from a full bar height above the screen.
	/// </summary>
	public virtual void ShowShopTopMenu()
	{
		startTime = Time.time;

		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		
		effectStartTime = 0;
		
		slideY =(int)( - rcBG.height);
	}
	
	
	public virtual void HideShopTopMenu()
	{
		startTime = Time.time;

		isSlideOut= true;
		slideY = 0;
	}
	
	
	public virtual void UpdateSub()
	{
		if(!isShow || isSlideIn || isSlideOut || !gi.isInputAvail)
			return;
	}
	
	
	/// <summary>
	/// Coroutine: waits 0.2 s, sends every hide call to this GameObject, then gives the slide-outs
	/// 0.6 s before the fade starts.
	/// </summary>
	public virtual System.Collections.IEnumerator ClickedShopTopMenu(string fn)
    {
        yield return new WaitForSeconds(0.2f);

        SendMessage("HideShopTopMenu");
        SendMessage("HideBottomMenu");
        SendMessage("HideShopSideInfoMenu");
        SendMessage("HideShopSideCharMenu");
        SendMessage("HideShopSideMoveMenu");

        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.4f);

        SendMessage("StartFadeOut", fn);

    }

	/// <summary>
	/// Only "Help" and "Back" load a scene; any other name does nothing.
	/// </summary>
	public virtual void OnFadeOutComplete(string fn)
	{
		if(fn == "Help")
			Application.LoadLevel("help");
		else if(fn == "Back")
			Application.LoadLevel("main");
	}
	
	
	public virtual void DrawGUI()
	{
		if(!isShow)
			return;
			
		if(isSlideIn)
		{
			// Eases from the current slideY to 0; the Lerp factor reaches 1 half a second after
			// showing, and on the hide path a third of a second after hiding.
			slideY = (int)Mathf.Lerp(slideY, 0, (Time.time - startTime) * 2);
			if(slideY == 0)
				isSlideIn = false;
		}
		else if(isSlideOut)
		{
			// The int slideY is compared with -rcBG.height cast to int, so it also matches when the
			// height is not a whole number.
			slideY = (int)Mathf.Lerp(slideY, -rcBG.height, (Time.time - startTime) * 3);
			if(slideY == (int)(-rcBG.height))
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		else
		{
			slideY = (int)rcBG.y;
		}
		
		int locY = slideY;
		GUI.DrawTexture(new Rect(0,	locY,	rcBG.width,	rcBG.height), bg);
		locY = (int)(locY+rcBG.height*0.05f);
		
		// The title stays at rcSubTitle, so only the background follows slideY.
		GUI.DrawTexture(new Rect(rcSubTitle.x,	rcSubTitle.y,	rcSubTitle.width,	rcSubTitle.height), btTitle);
	}
	
	
	public virtual void Main(){}
}
