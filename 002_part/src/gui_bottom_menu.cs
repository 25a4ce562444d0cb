/*
 * Draws a bottom information bar with the player's flag, title, name, gold, level and experience,
 * fading it in and out. LoadRes must run first: it finds game_info and builds three label styles
 * sized by screen height. ShowBottomMenu stores the values as strings and starts a fade-in, and
 * HideBottomMenu starts a fade-out. DrawGUI, called on each GUI pass, sets the fade alpha on
 * GUI.color and stops drawing once the fade-out ends.
 */
using UnityEngine;

[System.Serializable]
public class gui_bottom_menu : MonoBehaviour {
	game_info gi;
	Texture2D bg;
	Rect rcBG;

	float sc;
	
	float startTime;
	bool isShow;
	bool isFadeIn;
	bool isFadeOut;
	
	GUIStyle numSt;
	GUIStyle nameSt;
	GUIStyle sbSt;
	
	string gold;
	string exp;
	string lv;
	
	public virtual void LoadRes(AssetBundle ab) {
		gi=(game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fonts=(font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		sc=gi.GetScale();
		
		bg=(Texture2D)ab.Load("Main_Myinfo_Bg", typeof(Texture2D));
		// The bar starts at 89% of the screen height and is 14% tall, so it runs 3% past the
		// bottom edge.
		rcBG=new Rect(0, gi.height*0.89f, gi.width, gi.height*0.14f);
		
		numSt=new GUIStyle();
		numSt.alignment=TextAnchor.LowerRight;
		numSt.normal.textColor=new Color(0.8f, 0.66f, 0.275f);
		// Screens taller than 320 pixels get the larger fonts.
		numSt.font=gi.height>320? fonts.font24: fonts.font16;
		
		nameSt=new GUIStyle();
		nameSt.alignment=TextAnchor.MiddleLeft;
		nameSt.normal.textColor=new Color(0.85f, 0.85f, 0.85f);
		nameSt.font=gi.height>320? fonts.font30: fonts.font16;
		
		sbSt=new GUIStyle();
		sbSt.alignment=TextAnchor.LowerLeft;
		sbSt.normal.textColor=new Color(0.423f, 0.564f, 0.631f);
		sbSt.font=gi.height>320? fonts.font24: fonts.font10;
	}

	public virtual void UnloadResources() {
		// Only hides the bar, with no fade-out.
		isShow=false;
	}
	
	public virtual void ShowBottomMenu() {
		// With no character on any slot, or no slot selected yet, the bar shows zeros rather than reading a slot.
		if(gi.slots==null || !gi.IsExistCharOnSlots() || gi.selectedSlot < 0) {
			gold="0";
			exp="0";
			lv="0";
		}
		else {
			gold=game_info.Num2Comma3(gi.curUser.GetGold());
			exp=game_info.Num2Comma3((int)gi.slots[gi.selectedSlot].exp);
			lv=""+gi.slots[gi.selectedSlot].lv;
		}
		
		isFadeOut=false;
		// Values are refreshed even when the bar is already shown, but the fade-in does not
		// restart.
		if(isShow) return;
		
		startTime=Time.time;
		isFadeIn=true;
		isShow=true;
	}
	
	public virtual void HideBottomMenu() {
		startTime=Time.time;
		isFadeOut=true;
	}
	
	public virtual void DrawGUI() {
		if(!isShow) return;
		
		Vector2 v2;
		float elapse;
		
		if(isFadeIn) {
			// The factor of 2 makes the fade last half a second. Lerp clamps its input, so alpha
			// reaches exactly 1 and the flag clears.
			elapse=Mathf.Lerp(0, 1, (Time.time-startTime)*2);
			Color myColor=GUI.color;
			GUI.color=myColor=new Color(myColor.r, myColor.g, myColor.b, elapse);
			
			if(GUI.color.a==1) isFadeIn=false;
		}
		else if(isFadeOut) {
			elapse=Mathf.Lerp(1, 0, (Time.time-startTime)*2);
			Color myColor=GUI.color;
			GUI.color=myColor=new Color(myColor.r, myColor.g, myColor.b, elapse);
			
			// This frame still draws at alpha 0, and later frames return early.
			if(GUI.color.a==0) {
				isFadeOut=false;
				isShow=false;
			}
		}
		
		GUI.DrawTexture(new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), bg);
		GUI.DrawTexture(new Rect(rcBG.x+gi.width*0.01f, rcBG.y+rcBG.height*0.065f, gi.height*0.09f, gi.height*0.09f), gi.GetNationFlagIcon(gi.curUser.nation));
		
		GUI.Label(new Rect(rcBG.x+gi.width*0.09f, rcBG.y+rcBG.height*0.23f, gi.width*0.28f, gi.height*0.05f), gi.curUser.callTitle, sbSt);
		v2=sbSt.CalcSize(new GUIContent(gi.curUser.callTitle));
		
		// The name starts after the title's measured width, so a longer title pushes the name
		// right.
		GUI.Label(new Rect(rcBG.x+gi.width*0.11f+v2.x, rcBG.y+rcBG.height*0.15f, gi.width*0.28f, gi.height*0.07f), gi.curUser.name, nameSt);
		
		// numSt is shared by all three numbers, so its color is set before each use.
		numSt.normal.textColor=new Color(0.8f, 0.66f, 0.275f);
		GUI.Label(new Rect(rcBG.x+gi.width*0.435f, rcBG.y+rcBG.height*0.33f, gi.width*0.16f, gi.height*0.05f), gold, numSt);
		
		numSt.normal.textColor=new Color(0.8f, 0.8f, 0.8f);
		GUI.Label(new Rect(rcBG.x+gi.width*0.665f, rcBG.y+rcBG.height*0.33f, gi.width*0.05f, gi.height*0.05f), lv, numSt);
		GUI.Label(new Rect(rcBG.x+gi.width*0.795f, rcBG.y+rcBG.height*0.33f, gi.width*0.16f, gi.height*0.05f), exp, numSt);
		
        // Resets GUI.color to opaque white so the fade alpha does not affect GUI drawn afterward.
        GUI.color=new Color(1f, 1f, 1f);
	}
    public virtual void Main() {
    }
}
