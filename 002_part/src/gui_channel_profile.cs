/*
 * Draws a player summary panel below the channel cards, showing world and rival rank, DP with the
 * win/loss record and honor icons, and fades it in and out. LoadRes works out the whole layout
 * once from the screen size and scale. ShowChannelProfile takes a snapshot of gi.curUser into
 * strings and a list of honor indices. DrawGUI only draws that snapshot, so changes to the user
 * show up only after ShowChannelProfile is called again.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class gui_channel_profile : MonoBehaviour {
	game_info gi;
	
	float sc;
	
	bool isShow = false;
	bool isFadeIn = false, isFadeOut = false;
	float 	startTime;
	
	Texture2D back;
	Rect rcBack, rcRank, rcWorldTitle, rcWorldNum, rcLocalTitle, rcLocalNum, rcRivalTitle, rcRivalNum, 
		 rcDPTitle, rcDPNum;
	
	Rect[] rcHonors = new Rect[7];
	
	GUIStyle stRankL = new GUIStyle();
	GUIStyle stRankS = new GUIStyle();
	
	GUIStyle stNumL = new GUIStyle();
	GUIStyle stNumS = new GUIStyle();
	
	String strWorld = "", strLocal = "", strRival = "", strDP = "";
	
	Array arrHonors = new Array();
	
	
	public virtual void LoadRes(AssetBundle ab) {
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		sc = gi.GetScale();
		
		back = (Texture2D)ab.Load("Sub_Channel_UserInfo_Bg", typeof(Texture2D));
		
		// Centers the background horizontally and places its top at 63% of the screen height.
		rcBack = new Rect(gi.width * 0.5f - back.width * sc * 0.5f, gi.height * 0.63f, back.width * sc, back.height * sc);
		
		rcWorldTitle = new Rect(rcBack.x + rcBack.width * 0.05f, rcBack.y + rcBack.height * 0.2f, rcBack.width * 0.2f, rcBack.height * 0.25f);
		rcLocalTitle = new Rect(rcWorldTitle.x, rcWorldTitle.y + rcBack.height * 0.32f, rcBack.width * 0.2f, rcBack.height * 0.25f);
		// Placed 0.35 of the background height below the world rank row, so this row is the one
		// drawn second.
		rcRivalTitle = new Rect(rcWorldTitle.x, rcWorldTitle.y + rcBack.height * 0.35f, rcBack.width * 0.2f, rcBack.height * 0.25f);
		
		rcWorldNum = new Rect(rcWorldTitle.x + rcBack.width * 0.18f, rcWorldTitle.y, rcBack.width * 0.3f, rcBack.height * 0.25f);
		rcLocalNum = new Rect(rcLocalTitle.x + rcBack.width * 0.18f, rcLocalTitle.y, rcBack.width * 0.3f, rcBack.height * 0.25f);
		rcRivalNum = new Rect(rcRivalTitle.x + rcBack.width * 0.18f, rcRivalTitle.y, rcBack.width * 0.3f, rcBack.height * 0.25f);
		
		rcDPTitle = new Rect(rcBack.x + rcBack.width * 0.5f, rcBack.y + rcBack.height * 0.2f, rcBack.width * 0.05f, rcBack.height * 0.25f);
		rcDPNum = new Rect(rcDPTitle.x + rcBack.width * 0.05f, rcDPTitle.y, rcBack.width * 0.4f, rcBack.height * 0.25f);
		
		Vector2 honorSize = gi.GetHonorSize();
		// Lays out a row of seven honor slots, 1.2 icon widths apart, starting at the panel's
		// horizontal middle under the DP row.
		for(var i = 0; i < rcHonors.Length; i++)
			rcHonors[i] = new Rect(rcBack.x + rcBack.width * 0.5f + i * honorSize.x * 1.2f, rcDPTitle.y + rcBack.height * 0.32f, honorSize.x, honorSize.y);
		
		stRankL.alignment = TextAnchor.UpperLeft;
		stRankL.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
		stRankL.font = (gi.height > 320 ? fl.font24 : fl.font16);
		
		stRankS.alignment = TextAnchor.UpperLeft;
		stRankS.normal.textColor = new Color(0.423f, 0.564f, 0.631f);
		stRankS.font = (gi.height > 320 ? fl.font16 : fl.font10);
		
		stNumL.alignment = TextAnchor.UpperLeft;
		stNumL.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
		stNumL.font = (gi.height > 320 ? fl.font24 : fl.font12);
		
		stNumS.alignment = TextAnchor.UpperLeft;
		stNumS.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
		stNumS.font = (gi.height > 320 ? fl.font16 : fl.font10);
	}
	
	public virtual void ShowChannelProfile() {
		isShow = true;
		isFadeIn = true;
		isFadeOut = false;
		startTime = Time.time;
		
		// A rank below 1 means the player has no rating yet, so the not-yet-rated text is shown in
		// place of a number.
		if(gi.curUser.worldRank < 1) strWorld = gi.GetText(gi.TXT_NOT_YET_RATED);
		else strWorld = game_info.Num2Comma3(gi.curUser.worldRank);
			
		if(gi.curUser.localRank < 1) strLocal = gi.GetText(gi.TXT_NOT_YET_RATED);
		else strLocal = game_info.Num2Comma3(gi.curUser.localRank);

		if(gi.curUser.rivalRank < 1) strRival = gi.GetText(gi.TXT_NOT_YET_RATED);
		else strRival = game_info.Num2Comma3(gi.curUser.rivalRank);
		
		// Builds the text "dp [win/lose]", with each number passed through Num2Comma3.
		strDP = game_info.Num2Comma3(gi.curUser.dp) + " [" + game_info.Num2Comma3(gi.curUser.win) + "/" + game_info.Num2Comma3(gi.curUser.lose) + "]";
		
		// Cleared on every show, so the list holds only the honors of the current snapshot.
		arrHonors.Clear();
		for(var i = 0; i < gi.curUser.honors.Length; i++) {
			if(gi.curUser.honors[i] < 1) continue;
			// Stores the honor's index and not its value; DrawGUI reads the value again to pick
			// the icon.
			arrHonors.Add(i);
		}
	}
	
	public virtual void HideChannelProfile() {
		startTime = Time.time;
		isFadeOut = true;
	}
	
	public virtual void DrawGUI() {
		if(!isShow) return;
		
		if(isFadeIn) {
			// A fade takes 1/3 s; Lerp clamps, so alpha reaches exactly 1 or 0 and the end checks
			// work.
			float alpha = Mathf.Lerp(0, 1, (Time.time - startTime) * 3);
			Color c1;
			c1 = GUI.color;
			c1.a = alpha;
			GUI.color = c1;
			if(alpha == 1) isFadeIn = false;
		} else if(isFadeOut) {
			float alpha2 = Mathf.Lerp(1, 0, (Time.time - startTime) * 3);
			Color c3;
			c3 = GUI.color;
			c3.a = alpha2;
			GUI.color = c3;
			// The panel is still drawn in this frame at alpha 0, and from the next frame on it is
			// skipped.
			if(alpha2 == 0) {isFadeOut = false; isShow = false;}
		}
		
		GUI.DrawTexture(rcBack, back);
		
		GUI.Label(rcWorldTitle, "World Rank", stRankL);
		GUI.Label(rcWorldNum, strWorld, stNumL);
		
		GUI.Label(rcRivalTitle, "Rival Rank", stRankL);
		GUI.Label(rcRivalNum, strRival, stNumL);
		
		GUI.Label(rcDPTitle, "DP", stRankL);
		GUI.Label(rcDPNum, strDP, stNumL);
		
		for(var i = 0; i < arrHonors.length; i++) {
			int idx = (int)arrHonors[i];
			// Slots are filled in order, so the icons close up with no gaps even when some honor
			// indices are skipped.
			GUI.DrawTexture(rcHonors[i], gi.GetHonorIcon(idx, gi.curUser.honors[idx]));
		}

		Color c2;
		c2 = GUI.color;
		c2.a = 1.0f;
		// Sets GUI alpha back to fully opaque so the fade does not affect GUI drawn after this
		// panel.
		GUI.color = c2;
	}
}
