/*
 * Animates the VS mark with a state machine stepped by DrawGUI. State 1 slides in from the right
 * edge, state 2 settles at the centre, state 4 holds, state 3 slides out, and states 5 and 6 fade
 * in and out at the centre. VSMarkSlideIn is a coroutine that yields until state 4 is reached. The
 * other entry points only set the state and restart startTime. LoadRes must run first.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class gui_arcade_mark : MonoBehaviour {

    private game_info gi;
    private Texture2D[] vs;

    private bool isShow = false;
	private int state = 0;
    private float startTime;
    private int moveX;
    
    private float sc;
    private GUIStyle nameSt;
    private Rect rcCount;
	
	public void LoadRes( AssetBundle ab ) {
		gi = GameObject.Find( "GameInfo" ).GetComponent<game_info>();
		font_list fl = GameObject.Find( "GameInfo" ).GetComponent<font_list>();
		sc = gi.GetScale();
        vs = new Texture2D[2];
        vs[0] = ab.Load("Mark_Vs", typeof(Texture2D)) as Texture2D;
        vs[1] = ab.Load("Mark_Vs", typeof(Texture2D)) as Texture2D;
        nameSt = new GUIStyle();
        nameSt.alignment = TextAnchor.MiddleCenter;
        nameSt.normal.textColor = new Color(1,1,1);
        nameSt.font = gi.height>320?fl.font16:fl.font10;
        rcCount = new Rect( gi.width*0.5f, gi.height*0.5f, vs[0].width*sc, vs[0].height*sc );
	}
	
	public IEnumerator VSMarkSlideIn() {
		isShow = true;
    	
    	state = 1;
		// The slide starts with the mark's left edge at the screen's right edge.
		moveX = gi.width;
		startTime = Time.time;
    	while( state != 4 )
    		yield return null;
	}
	
	public void VSMarkSlideOut() {
		state = 3;
		startTime = Time.time;
	}
	
	public void VSMarkFadeIn() {
		isShow = true;
		startTime = Time.time;
		state = 5;
	}
	
	public void VSMarkFadeOut() {
		state = 6;
		startTime = Time.time;
	}
	
	public void DrawGUI( Vector2 ap ) {

        if( !isShow ) return;

        float y = gi.height*0.4f;
        Color c;

        switch( state ) {
			case 0: return;
			case 1:
				// Because the lerp starts from the moving moveX, the slide eases out. For example,
				// with a width of 480 the target is 144. Casting to int lets moveX land exactly on
				// it and move to state 2.
				int moveToX = (int)(gi.width*0.3f);
				moveX = (int)(Mathf.Lerp( moveX, moveToX, (Time.time-startTime)*2 ));
				if( moveX == moveToX ) {
					state = 2;
					startTime = Time.time;
				}
				
				GUI.DrawTexture( new Rect( moveX+ap.x, y+ap.y, vs[0].width*sc, vs[0].height*sc ), vs[0] );
				break;
			case 2:
				moveToX = (int)(gi.width*0.3f);
				int moveEx = (int)(gi.width*0.5f-vs[0].width*sc*0.5f);
				// The second leg goes from 30% of the width to the centred x in 0.2 s, which
				// unblocks VSMarkSlideIn.
				moveX = (int)(Mathf.Lerp( moveToX, moveEx, (Time.time-startTime)*5 ));
				if( moveX == moveEx ) state = 4;
				
				GUI.DrawTexture( new Rect( moveX+ap.x, y+ap.y, vs[0].width*sc, vs[0].height*sc ), vs[0] );
				break;
			case 3:
				moveEx = (int)(gi.width*0.5f-vs[0].width*sc*0.5f);
				// The mark leaves from the centre to the right edge in 0.2 s, and then drawing
				// stops.
				moveX = (int)(Mathf.Lerp( moveEx, gi.width, (Time.time-startTime)*5 ));
				if( moveX == gi.width ) {
					state = 0;
					isShow = false;
				}
				
				GUI.DrawTexture( new Rect( moveX+ap.x, y+ap.y, vs[0].width*sc, vs[0].height*sc ), vs[0] );
				break;
			case 4:
				// In daily mode, a fixed label is centred under the mark, at 1.1 mark heights
				// below its top.
				if( gi.gameMode == game_info.GAMEMODE_DAILY )
				{
					GUIContent con = new GUIContent("asaaaaaaaaa");
					Vector2 sz = nameSt.CalcSize( con );
					GUI.Label(new Rect(Screen.width*0.5f-sz.x*0.5f+ap.x, y+ap.y+vs[0].height*sc*1.1f, sz.x, sz.y), "asaaaaaaaaa", nameSt );
				}
				GUI.DrawTexture( new Rect( moveX+ap.x, y+ap.y, vs[0].width*sc, vs[0].height*sc ), vs[0] );
				break;
			case 5:
				// The fade-in takes 0.5 s. moveX is then set to the centred x so that state 4
				// keeps drawing the mark in the same place.
				float a = Mathf.Lerp( 0, 1, (Time.time-startTime)*2 );
				c = GUI.color; c.a = a; GUI.color = c;
				int xx = (int)(gi.width*0.5f-vs[0].width*sc*0.5f);
				GUI.DrawTexture( new Rect( xx+ap.x, y+ap.y, vs[0].width*sc, vs[0].height*sc ), vs[0] );
				c = GUI.color; c.a = 1.0f; GUI.color = c;
				if( a >= 1 ) {
					state = 4;
					moveX = xx;
				}
				break;
			case 6:
				// The fade-out takes 0.25 s at the centre. After that, state returns to 0 and the
				// mark is hidden.
				a = Mathf.Lerp( 1, 0, (Time.time-startTime)*4 );
				c = GUI.color; c.a = a; GUI.color = c;
				xx = (int)(gi.width*0.5f-vs[0].width*sc*0.5f);
				GUI.DrawTexture( new Rect( xx+ap.x, y+ap.y, vs[0].width*sc, vs[0].height*sc ), vs[0] );
				c = GUI.color; c.a = 1.0f; GUI.color = c;
				if( a <= 0 ) {
					state = 0;
					isShow = false;
				}
				break;
        }
	}
}
