/*
 * Shows the pitch type and speed as two labels on shaded backgrounds near the bottom of the
 * screen. Start looks up game_info and the fonts and builds the rects, and SetBallType and
 * SetBallSpeed supply the text. Running ShowBallInfo as a coroutine fades the labels in, waits two
 * seconds and fades them out. DrawGUI advances the fades from startTime and must be called on each
 * GUI pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_pitch_info : MonoBehaviour {
	private game_info gi;
	private Texture2D bg;
	private string ballType;
	private string ballSpeed;
	private GUIStyle ftStyle;

	private bool isFadeIn;
	private bool isFadeOut;
	private float startTime;
	
	private bool isShow;
	
	private Rect rcBgType;
	private Rect rcBgSpeed;
	private Rect rcLabelType;
	private Rect rcLabelSpeed;
	
	public virtual void LoadRes (AssetBundle ab){
		this.bg = ab.Load("pitch_info_bg", typeof(Texture2D)) as Texture2D;
	}

	public virtual void Start (){
		this.gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		font_list ft = GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list;
		
		this.ftStyle = new GUIStyle();
		this.ftStyle.alignment = TextAnchor.MiddleCenter;
		this.ftStyle.normal.textColor = Color.white;
		// Screens 320 pixels high or less use the smaller font.
		if(this.gi.height <= 320){
			this.ftStyle.font = ft.font16;
		}else{
			this.ftStyle.font = ft.font24;
		}

		this.isFadeIn = false;
		this.isFadeOut = false;
		
		this.isShow = false;
		
		float yPos = this.gi.height*0.93f;
		float labelPitchYPos = this.gi.height*0.934f;
		
		// Each background is 22 percent wide, so the type box from 30 percent and the speed box
		// from 48 percent overlap by 4 percent of the width.
		this.rcBgType = new Rect(this.gi.width*0.3f, yPos, this.gi.width*0.22f, this.gi.height*0.05f);
		this.rcBgSpeed = new Rect(this.gi.width*0.48f, yPos, this.gi.width*0.22f, this.gi.height*0.05f);
		
		this.rcLabelType = new Rect(this.gi.width*0.3f, labelPitchYPos, this.gi.width*0.215f, this.gi.height*0.05f);
		this.rcLabelSpeed = new Rect(this.gi.width*0.485f, labelPitchYPos, this.gi.width*0.215f, this.gi.height*0.05f);
		
	}
	
	
	
	public virtual IEnumerator ShowBallInfo () {
		this.startTime = Time.time;
		
		this.isFadeIn = true;
		this.isFadeOut = false;
		this.isShow = true;
		// Fade-out is started from here by HideBallInfoDelayed, two seconds after the fade-in
		// begins.
		yield return this.StartCoroutine(this.HideBallInfoDelayed());
	}
	
	public virtual IEnumerator HideBallInfoDelayed () {
		yield return new WaitForSeconds(2);
		this.HideBallInfo();
	}
	
	
	public virtual void HideBallInfo (){
		this.startTime = Time.time;
		
		this.isFadeIn = false;
		this.isFadeOut = true;
	}
	
	
	
	public virtual void SetBallSpeed (string sp){
		this.ballSpeed = sp;
	}
	
	public virtual void SetBallType (string t){
		this.ballType = t;
	}
	
	public virtual void DrawGUI (){
		if(!this.isShow){
			return;
		}
		
		float alpha;
		Color c;
		
		if(this.isFadeIn){
			// Lerp clamps its input, so each fade takes 1/7 second, about 0.14, and ends on
			// exactly 1 or 0, which lets the equality checks finish it.
			alpha = Mathf.Lerp(0, 1, (Time.time - this.startTime)*7);
			if(alpha == 1){
				this.isFadeIn = false;
			}
			c = GUI.color;
			c.a = alpha;
			GUI.color = c;
		}else if(this.isFadeOut){
			alpha = Mathf.Lerp(1, 0, (Time.time - this.startTime)*7);
			if(alpha == 0){
				this.isFadeOut = false;
				this.isShow = false;
			}
			c = GUI.color;
			c.a = alpha;
			GUI.color = c;
		}
		
		
		GUI.DrawTexture(this.rcBgType, this.bg);
		GUI.DrawTexture(this.rcBgSpeed, this.bg);
		
		GUI.Label(this.rcLabelType, this.ballType,this.ftStyle);
		GUI.Label(this.rcLabelSpeed, this.ballSpeed,this.ftStyle);
		

		// Alpha goes back to 1 so GUI drawn after this is not left faded.
		alpha = 1;
		c = GUI.color;
		c.a = alpha;
		GUI.color = c;
	}
}
