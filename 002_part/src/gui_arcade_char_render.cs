/*
 * Shows the current character through the VS character camera. The character is pinned to a fixed
 * position and yaw, and a half-transparent loading image is drawn while the character object is
 * missing. The fade-in, fade-out, shown and idle steps are tracked in state, which DrawGUI
 * advances. FixedUpdate keeps the character placed and the loading flag current. LoadRes must run
 * first, because gi and the loading texture are used everywhere else.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class gui_arcade_char_render : MonoBehaviour {

	public static Vector3 YOU_POS = new Vector3( 120, -20, 49950 );
	public static float YOU_ANGLE = 330f;
	
    private Camera charCamera;
    private Texture2D loading;
    private bool isShow = false;
    private int state = 0;
    private float startTime;
    private float per = 0.0f;
    private float sc;
    private game_info gi;
    private bool isLoading = false;
	
	public void LoadRes( AssetBundle ab ) {
		gi = GameObject.Find( "GameInfo" ).GetComponent<game_info>();
		sc = gi.GetScale();
		
		loading = ab.Load("vs_loading", typeof(Texture2D)) as Texture2D;
	}
	
	public void FadeInArcadeChar() {
        isShow = true;
		state = 1;
		per = 0.2f;
		startTime = Time.time;
		
		// The camera is looked up here and not in LoadRes, so FadeOutArcadeChar can only disable
		// it after a fade-in has run.
		charCamera = GameObject.Find( "VS/VSCharCamera" ).camera;
		charCamera.enabled = true;
		UpdateCharObj();
	}
	
	/// <summary>
	/// This coroutine only ends once DrawGUI's fade-out clears isShow, so DrawGUI must keep being
	/// called. After that, the camera is switched off.
	/// </summary>
	public IEnumerator FadeOutArcadeChar() {
        state = 2;
		per = 1.0f;
		startTime = Time.time;
		while( isShow )
			yield return null;
        if( charCamera ) charCamera.enabled = false;
	}
	
	public void FixedUpdate() {
        if( !isShow ) return;
		UpdateCharObj();
		CheckLoading();
	}
	
	public void UpdateCharObj() {
        // The character is re-placed only when it is more than 1 unit from YOU_POS. Its yaw, glove
        // removal and idle animation are therefore applied once for each newly loaded or moved
        // object, not every tick.
        if( gi.curChar.obj && Vector3.Distance( gi.curChar.obj.transform.position, YOU_POS ) > 1 ) {
	        gi.curChar.obj.transform.position = YOU_POS;
	        Vector3 angles = gi.curChar.obj.transform.eulerAngles;
	        angles.y = YOU_ANGLE;
	        gi.curChar.obj.transform.eulerAngles = angles;
            gi.curChar.costume.PitcherGloveOff();
            PlayCharIdleMotion();
        }
	}
	
	public void CheckLoading() {
		// The loading image in state 3 depends on this flag, which stays true until the character
		// object exists.
		if( gi.curChar.obj == null ) isLoading = true;
		else isLoading = false;
	}
	
	public void PlayCharIdleMotion() {
        if( gi.curChar.obj ) gi.curChar.obj.animation.Play( "main01" );
	}
	
	public void DrawGUI( Vector2 ap ) {
        if( !isShow ) return;
        Color c;
        switch( state ) {
			case 0: return;
			case 1:
				// This lerps from the current per toward 1, with a t that grows at 0.7 per second.
				// t reaches 1 after about 1.43 s, per becomes exactly 1, and the state moves to 3.
				per = Mathf.Lerp( per, 1, (Time.time-startTime)*0.7f );
				
				if( per >= 1 )
					state = 3;
					
				c = GUI.color; c.a = per; GUI.color = c;
				c = GUI.color; c.a = 1.0f; GUI.color = c;
				break;
			case 2:
				// The t grows at 2 per second and Lerp clamps it, so per hits exactly 0 after 0.5
				// s, which ends the display.
				per = Mathf.Lerp( 1, 0, (Time.time-startTime)*2 );
				
				if( per == 0 ) {
					state = 0;
                    isShow = false;
				}
				c = GUI.color; c.a = per; GUI.color = c;
				c = GUI.color; c.a = 1.0f; GUI.color = c;
				break;
			case 3:
				if( !isLoading ) return;
				c = GUI.color; c.a = 0.5f; GUI.color = c;
				// The loading image is centred at a quarter of the width and half of the height,
				// with its size scaled by sc.
				GUI.DrawTexture( new Rect( gi.width*0.25f-loading.width*sc*0.5f, gi.height*0.5f-loading.height*sc*0.5f, loading.width*sc, loading.height*sc ), loading );
				c = GUI.color; c.a = 1.0f; GUI.color = c;
				break;
        }
	}
}
