/*
 * Covers the screen with a texture whose alpha ramps between 0 and 1 to fade in or out, and tells
 * the object tagged MainCamera when a fade ends. StartFadeIn and StartFadeOut set the state and
 * the start time. DrawGUI draws each frame and sets completed at the end of the ramp. Update then
 * sends OnFadeInComplete or OnFadeOutComplete with the fade name. After a fade-out, the state
 * stays at FADE_STATE_FADEOUT_STAY, which keeps the screen covered until a fade-in starts.
 */
using UnityEngine;

[System.Serializable]
public class fader : MonoBehaviour
{
	public Texture2D theTexture;
	public float fadeSpeed = 1.5f;
	game_info gi;
	float StartTime;
	const int FADE_STATE_FADEIN = 0;
	const int FADE_STATE_FADEOUT = 1;
	const int FADE_STATE_FADEOUT_STAY = 2;
	const int FADE_STATE_PREPARE_FADEIN = 3;
	const int FADE_STATE_NOTHING = 4;
	int FadeState = FADE_STATE_NOTHING;
	bool completed = false;
	
	
	float lastAlpha = 0;
	
	string fadeName;
	
	GameObject mainObj;
	
	public virtual void Awake()
	{
			
		
	}
	public virtual void Start()
	{
		// Caches game_info for the screen size and the camera object that receives completion
		// messages.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		mainObj = GameObject.FindWithTag("MainCamera");
	}

	public virtual void Update()
	{
		
		
		if(completed)
		{
			if(FadeState == FADE_STATE_FADEIN)
			{
				mainObj.SendMessage("OnFadeInComplete", fadeName );
				FadeState = FADE_STATE_NOTHING;
		
			}
			else if(FadeState == FADE_STATE_FADEOUT)
			{
				mainObj.SendMessage("OnFadeOutComplete", fadeName );
				FadeState = FADE_STATE_FADEOUT_STAY;
			}
		
			completed = false;
		}
		
	}
	public virtual void PreFadeIn()
	{
			FadeState = FADE_STATE_PREPARE_FADEIN;
	}


	public virtual void StartFadeIn(string fn)
	{
		// A fade-in named UpperLevel is ignored while a fade-out is still running.
		if(FadeState == FADE_STATE_FADEOUT && fn == "UpperLevel") return;
		StartTime = Time.time;
		fadeName = fn;	
		FadeState = FADE_STATE_FADEIN;
	}
	
	public virtual void StartFadeOut(string fn)
	{	
		FadeState = FADE_STATE_FADEOUT;
		
		StartTime = Time.time;
		fadeName = fn;
		completed = false;
	}
	
	public virtual void OnFadeInComplete(string fn)
	{
		
	}
	public virtual void DrawGUI()
	{
		float lerpResult;
		Color col;
		
		// Before a fade-in starts, the texture is drawn with the current GUI colour, which covers
		// the screen.
		if(FadeState == FADE_STATE_PREPARE_FADEIN)
		{	
			GUI.DrawTexture( new Rect( 0,0,gi.width,gi.height ), theTexture );
		}
		
		
		else if(FadeState == FADE_STATE_FADEIN)
		{	
			GUI.color = Color.black;
			// With fadeSpeed 1.5, alpha falls from 1 to 0 in about 0.67 seconds. Lerp clamps, so
			// it ends at exactly 0.
			lerpResult = Mathf.Lerp (1, 0, (Time.time-StartTime)*fadeSpeed);
			col = GUI.color; col.a = lerpResult;
			GUI.color = col;
			if(GUI.color.a <= 0) 
			{ 
				lastAlpha = GUI.color.a;
				
				completed = true;
			}
			
			GUI.DrawTexture( new Rect( 0,0,gi.width,gi.height ), theTexture );
			
			
			
		}
		
		 
		
		
		else if(FadeState == FADE_STATE_FADEOUT)
		{	
			GUI.color = Color.black;
			lerpResult = Mathf.Lerp (0, 1, (Time.time-StartTime)*fadeSpeed);
			col = GUI.color; col.a = lerpResult;
			GUI.color = col;
			if(GUI.color.a >= 1) 
			{ 
				lastAlpha = GUI.color.a;
				completed = true;
			}
			
			GUI.DrawTexture( new Rect( 0,0,gi.width,gi.height ), theTexture );
			
			
		}
		else if(FadeState == FADE_STATE_FADEOUT_STAY)
		{
		
			// lastAlpha holds the final fade-out alpha, 1, so the screen stays covered.
			lerpResult = lastAlpha;
		
			col = GUI.color; col.a = lerpResult;
			GUI.color = col;
		
			GUI.DrawTexture( new Rect( 0,0,gi.width,gi.height ), theTexture );
		}
	}
	
	public virtual void Main(){}
}	
