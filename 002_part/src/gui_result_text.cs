/*
 * Draws the hit, foul, strike and homerun result banners over the game view with Unity's
 * immediate-mode GUI. LoadRes must run first, because it caches the game_info component, the
 * screen scale and the textures that every draw uses. ShowResultText or the ShowResultHomerunText
 * coroutine picks a banner in txtSel and resets the shared timers. DrawGUI, called on each GUI
 * pass, then animates that banner and sets txtSel back to -1 when its animation ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_result_text: MonoBehaviour{


	private Texture2D[] txtHomeruns;
	private Texture2D txtFoul;
	private Texture2D txtHit;
	private Texture2D txtStrike;

	private float resultStartTime;
	private int posY;
	private float resultAlpha;

	private game_info gi;
	private Rect rc;
	private float sc;

	private float toPingPongTime;
	private int toStep;

	/// <summary>
	/// Active banner as dispatched in DrawGUI: -1 none, 0 homerun, 1 hit, 2 foul, 3 strike.
	/// </summary>
	private int txtSel = -1;

	private int homerunIdx;

	private float pingpongSpeed = 0.8f;
	private float addScale = 0.7f;

	private float stretchSpeed = 3.0f;

    public virtual void LoadRes(AssetBundle ab){

		gi = 
			(game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		
		sc = gi.GetScale();

		// Four homerun variants are loaded as homerun_0 to homerun_3, so homerunIdx must stay
		// within 0 to 3.
		txtHomeruns = new Texture2D[4];
		for(int i=0; i<txtHomeruns.Length; i++)
			txtHomeruns[i] = (Texture2D)ab.Load("homerun_"+i,typeof(Texture2D));

		txtFoul = (Texture2D)ab.Load("foul",typeof(Texture2D));
		txtHit = (Texture2D)ab.Load("hit",typeof(Texture2D));
		txtStrike = (Texture2D)ab.Load("strike",typeof(Texture2D));
	}

	public virtual void ShowResultText(int sel){

		txtSel = sel;

		resultStartTime = Time.time;
		toPingPongTime = Time.time;

		resultAlpha = 1;
		posY = (int)(gi.height*0.3f);
		
		toStep = 0;
	}

	public virtual IEnumerator ShowResultHomerunText(int idx){

		// The banner state is set only after this short delay, so a draw before then keeps the
		// previous banner.
		yield return new WaitForSeconds(0.15f);
		
		txtSel = 0;
		homerunIdx = idx;

		resultStartTime = Time.time;
		toPingPongTime = Time.time;

		resultAlpha = 1;
		toStep = 0;
	}

	public virtual void DrawHomerun(){

		Texture2D img = txtHomeruns[homerunIdx];
		int imgW = (int)((float)img.width*sc);
		int imgH = (int)((float)img.height*sc);

		if(toStep == 0){

			// Lerp clamps its factor, so the scale grows from 0.3 to 1.5 in 1/15 s. It passes 1.0
			// at factor 0.58, about 39 ms in; on that frame the step switches and nothing is
			// drawn.
			float scale = Mathf.Lerp(0.3f,1.5f,(Time.time-resultStartTime)*15);
			rc = new Rect((gi.width-imgW*scale)/2,
				(gi.height-imgH*scale)/2,
				imgW*scale,
				imgH*scale);

			if(scale >= 1.0f){
				resultStartTime = Time.time;
				toPingPongTime = Time.time;
				toStep = 1;

			}else
				GUI.DrawTexture(rc,img);


		}else if(toStep == 1){

			// Pulses between 1.0 and 1.7 times the size; at speed 0.8 one rise takes 0.875 s, so
			// the 0.2 s spent in step 1 shows only part of it.
			float scale = 1.0f+ Mathf.PingPong((Time.time-toPingPongTime)*pingpongSpeed,addScale);
			rc = new Rect((gi.width-imgW*scale)/2,
				(gi.height-imgH*scale)/2,
				imgW*scale,
				imgH*scale);

			GUI.DrawTexture(rc,img);

			if(resultStartTime+0.2f < Time.time){
				toStep = 2;
				resultStartTime = Time.time;
			}


		}else if(toStep == 2){

			// Fades over one second while the pulse continues from the same toPingPongTime;
			// reaching 0 ends the banner.
			float a = Mathf.Lerp(1,0,Time.time-resultStartTime);
			if(a<=0){

				toStep = 0;
				txtSel = -1;

			}else{

				// Alpha is changed only around this draw and put back to 1, so later GUI drawing
				// is not faded.
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);

				float scale = 1.0f+ Mathf.PingPong((Time.time-toPingPongTime)*pingpongSpeed,addScale);
				rc = new Rect((gi.width-imgW*scale)/2,
								(gi.height-imgH*scale)/2,
								imgW*scale,
								imgH*scale);

				GUI.DrawTexture(rc,img);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			}

		}
	}

	public virtual void DrawGUI(){

		if(txtSel < 0)
			return;

		if(txtSel == 0){

			DrawHomerun();
		
		}else if(txtSel == 1){

			// Lerping from the current posY each frame gives an easing move toward 15% of the
			// height (20% for strike), truncated to whole pixels.
			posY = (int)Mathf.Lerp(posY,gi.height*0.15f,(Time.time-resultStartTime)*0.2f);

			// Starting at 1.5 keeps alpha at or above 1 for the first 0.22 s. Because Lerp clamps,
			// alpha reaches exactly 0 at 0.67 s, which lets the equality check below end the
			// banner.
			resultAlpha = Mathf.Lerp(1.5f,0,(Time.time-resultStartTime)*1.5f);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, resultAlpha);
			
			GUI.DrawTexture(new Rect((gi.width*0.375f), posY, (gi.width * 0.25f),(gi.height * 0.2f)), txtHit);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);

			if(resultAlpha == 0)
				txtSel = -1;


		}else if(txtSel == 2){

			posY = (int)Mathf.Lerp(posY,gi.height*0.15f,(Time.time-resultStartTime)*0.2f);

			resultAlpha = Mathf.Lerp(1.5f,0,(Time.time-resultStartTime)*1.5f);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, resultAlpha);

			GUI.DrawTexture(new Rect((gi.width*0.35f), posY, (gi.width * 0.3f),(gi.height * 0.18f)), txtFoul);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);

			if(resultAlpha == 0)
				txtSel = -1;

		}else if(txtSel == 3){

			posY = (int)Mathf.Lerp(posY,gi.height*0.2f,(Time.time-resultStartTime)*0.2f);

			resultAlpha = Mathf.Lerp(1.5f,0,(Time.time-resultStartTime)*1.5f);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, resultAlpha);

			GUI.DrawTexture(new Rect((gi.width*0.38f), posY, (gi.width * 0.24f),(gi.height * 0.1f)), txtStrike);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);

			if(resultAlpha == 0)
				txtSel = -1;

		}
	}

	

	public virtual void Main(){

	}


}
