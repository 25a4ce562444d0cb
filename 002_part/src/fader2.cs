/*
 * Fades a full-screen texture in or out by ramping its alpha over time, and reports the end to the
 * main camera. StartFadeIn2 or StartFadeOut2 sets the state and the start time. DrawGUI draws the
 * texture and sets completed when alpha reaches 0 or 1. Update then sends OnFadeInComplete or
 * OnFadeOutComplete with the fade name. A finished fade-out stays drawn until a fade-in begins.
 */
using UnityEngine;

[System.Serializable]
public class fader2 : MonoBehaviour
{
	public Texture2D theTexture;
	public float fadeSpeed = 1.5f;
	game_info gi;
	float StartTime;		
	const int FADE_STATE_FADEIN = 0;
	const int FADE_STATE_FADEOUT = 1;
	const int FADE_STATE_FADEOUT_STAY = 2;
	const int FADE_STATE_NOTHING = 3;
	int FadeState = FADE_STATE_NOTHING;
	bool completed = false;
	
	
	float lastAlpha = 0;
	
	string fadeName;
	
	public virtual void Start()
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));	
	}

	public virtual void Update()
	{
		
		
		if(completed)
		{
			if(FadeState == FADE_STATE_FADEIN)
			{
				// Camera.main is looked up each time a message is sent.
				Camera.main.SendMessage("OnFadeInComplete", fadeName );
				FadeState = FADE_STATE_NOTHING;
		
			}
			else if(FadeState == FADE_STATE_FADEOUT)
			{
				Camera.main.SendMessage("OnFadeOutComplete", fadeName );
				FadeState = FADE_STATE_FADEOUT_STAY;
			}
		
			completed = false;
		}
		
	}

	public virtual void StartFadeIn2(string fn)
	{
		StartTime = Time.time;
		fadeName = fn;	
		FadeState = FADE_STATE_FADEIN;
		print("StartFadeIn2");
	}
	
	public virtual void StartFadeOut2(string fn)
	{	
	
		FadeState = FADE_STATE_FADEOUT;
		
		StartTime = Time.time;
		fadeName = fn;
		completed = false;
	}
	
	
	public virtual void DrawGUI()
	{
		float lerpResult;
		Color col;
		
		if(FadeState == FADE_STATE_FADEIN)
		{	
			GUI.color = Color.black;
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
			// Alpha rises by fadeSpeed per second: at 1.5 it is 0.75 after 0.5 seconds and reaches
			// 1 after about 0.67 seconds.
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
		
			// The last fade-out alpha, 1, keeps the screen covered.
			lerpResult = lastAlpha;
		
			col = GUI.color; col.a = lerpResult;
			GUI.color = col;
		
			GUI.DrawTexture( new Rect( 0,0,gi.width,gi.height ), theTexture );
		}
	}
	
	public virtual void Main(){}
}	
