/*
 * Draws a "you" banner at the left and an opponent banner at the right, both sharing one vertical
 * offset that slides in from above the screen and back out. LoadRes must run first, because it
 * loads both textures and sizes their rects by the game_info scale. ShowYouOpponent and
 * HideYouOpponent only set flags, the start time and the starting offset, which DrawGUI then
 * advances on each GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class gui_you_opponent : MonoBehaviour
{
	private Texture2D you;
	private Texture2D pitcher;

	private Rect rcYou;
	private Rect rcPitcher;
	
	private float sc;
	private float startTime;
	
	private bool isSlideIn;
	private bool isSlideOut;
	private bool isShow;
	
	private int slideY;
	
	public void LoadRes(AssetBundle ab)
	{
		you = (Texture2D)ab.Load("Sub_Arcade_You", typeof(Texture2D));
		pitcher = (Texture2D)ab.Load("Sub_Room_Opponent", typeof(Texture2D));
		
		game_info gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		
		sc = gi.GetScale();
		
		rcYou.Set(gi.width*0.1f, gi.height*0.04f, you.width*sc, you.height*sc);
		// Right-aligned so its right edge sits 10% of the screen width in from the right,
		// mirroring the left banner's margin.
		rcPitcher.Set(gi.width-gi.width*0.1f-pitcher.width*sc, gi.height*0.04f, pitcher.width*sc, pitcher.height*sc);
	}
	
	public void ShowYouOpponent()
	{
		startTime = Time.time;
		isSlideIn = true;
		isShow = true;
		// Both banners start one rcYou height above the top edge, since they share slideY.
		slideY = (int)(-rcYou.height);
	}
	
	public void HideYouOpponent()
	{
		startTime = Time.time;
		isSlideOut = true;
		slideY = (int)rcYou.y;
	}
	
	public void DrawGUI(Vector2 ap)
	{
		if( !isShow ) return;
		
		if( isSlideOut ) {
			// The blend factor grows with elapsed time, so the banner reaches the top edge within
			// about a third of a second. Slide-out ends when the truncated int equals the truncated
			// -height.
			slideY = (int)Mathf.Lerp(slideY, -rcYou.height, (Time.time-startTime)*3);
			
			if( slideY == (int)(-rcYou.height) ) {
				isSlideOut = false;
				isShow = false;
			}
		} else if( isSlideIn ) {
			// The blend factor is elapsed*2, so it reaches 1 after half a second and snaps slideY
			// onto rcYou.y.
			slideY = (int)Mathf.Lerp(slideY, rcYou.y, (Time.time-startTime)*2);
			
			if( slideY == rcYou.y ) isSlideIn = false;
		} else slideY = (int)rcYou.y;
		
		// ap shifts both banners by the same offset.
		GUI.DrawTexture(new Rect(rcYou.x+ap.x, slideY+ap.y, rcYou.width, rcYou.height), you);
		GUI.DrawTexture(new Rect(rcPitcher.x+ap.x, slideY+ap.y, rcPitcher.width, rcPitcher.height), pitcher);
	}
}
