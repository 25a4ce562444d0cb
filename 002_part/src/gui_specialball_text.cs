/*
 * Shows a special-ball banner, centered horizontally at 37% of the screen height, that fades in,
 * blinks three times and fades out. LoadRes must run before ShowSpecialBall, which needs the
 * loaded texture size and the cached scale. DrawGUI then advances step on each GUI pass until sel
 * returns to SPECIAL_NONE.
 */
using UnityEngine;

[System.Serializable]
public class gui_specialball_text: MonoBehaviour{
	
	/// <summary>
	/// Indices 0 to 5 select special_txt_0 to special_txt_5; SPECIAL_NONE means nothing is shown
	/// and SPECIAL_MAX sizes the array.
	/// </summary>
	public static int SPECIAL_POWERUP = 0;
	public static int SPECIAL_NONE = -1;
	public static int SPECIAL_PLUS500 = 1;
	public static int SPECIAL_PLUS1000 = 2;
	public static int SPECIAL_X2 = 3;
	public static int SPECIAL_X3 = 4;
	public static int SPECIAL_X4 = 5;
	public static int SPECIAL_MAX = 6;
	
	
    public virtual void LoadRes(AssetBundle ab){
		
		for(int i=0; i<txtSpecial.Length; i++)
			txtSpecial[i] = (Texture2D)ab.Load("special_txt_"+i,typeof(Texture2D));
		
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sc = gi.GetScale();
	}
	
	private Texture2D[] txtSpecial = new Texture2D[SPECIAL_MAX];
	
	private float sc;
	
	private float startTime;
	private int sel = SPECIAL_NONE;
	private int step;
	private Rect rc;
	
	private game_info gi;
	
	public virtual void ShowSpecialBall(int idx){
		
		sel = idx;
		startTime = Time.time;
		step = 0;
		
		rc = new Rect((((float)gi.width-txtSpecial[idx].width*sc)/2),
						gi.height*0.37f,
						txtSpecial[idx].width*sc,
						txtSpecial[idx].height*sc);
	}
	
	public virtual void DrawGUI(){
		
		if(sel == SPECIAL_NONE)
			return;
		
		int s = step;
		
		if(s == 0){
			
			// Fades in over 0.25 s; the clamped Lerp yields exactly 1, so the equality check can
			// move to the blink step.
			float a = Mathf.Lerp(0,1,(Time.time-startTime)*4);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);

			if(GUI.color.a == 1){
				step = 1;
				startTime = Time.time;
			}
			
		}
		else if(s == 1){
			
			// Returning inside the three 0.1 s windows below skips the draw, so the banner blinks
			// before moving to the fade-out after 0.8 s.
			float tt = Time.time-startTime;
			
			//0.1~0.2, 0.3~0.4, 0.5~0.6
			if(tt > 0.1f && tt < 0.2f){
				return;
			}
			else if(tt > 0.3f && tt < 0.4f){
				return;
			}
			else if(tt > 0.5f && tt < 0.6f){
				return;
			}
			else if(tt > 0.8f){
				step = 2;
				startTime = Time.time;
			}
			
			
		}
		else if(s == 2){
			
			// Fades out over 1/6 s; at 0 the banner is cleared and alpha is restored before
			// returning.
			float a = Mathf.Lerp(1,0,(Time.time-startTime)*6);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
			
			if(GUI.color.a == 0){
				sel = SPECIAL_NONE;

				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				return;
			}
		}

		GUI.DrawTexture(rc,txtSpecial[sel]);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);	//빼먹지 않도록 조심
		
	}
	
	
	public virtual void Main(){

	}


}
