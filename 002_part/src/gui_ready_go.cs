/*
 * Plays a ready-then-go intro: ReadyGo starts it, and DrawGUI, called on each GUI pass, advances
 * it from startTime. The ready image unfolds vertically and holds for goDelay seconds, then the go
 * image grows and fades out, and the go sound plays when it finishes. LoadRes must run before
 * DrawGUI, since it finds game_info and sizes both images; Start finds the sound player.
 */
using UnityEngine;

[System.Serializable]
public class gui_ready_go : MonoBehaviour {
	public float readySpeed = 4;
	public float goSpeed = 4;
	public float goDelay = 1;
	public float goMaxScale = 3;
	
	private game_info gi;
	private float sc = 1.0f;
	private float startTime;
	private bool isReady;
	private bool isGo;
	
	private Texture2D ready;
	private Texture2D go;
	
	private Rect readyRc;
	private Rect goRc;
	public virtual void LoadRes (AssetBundle ab){
		this.ready = ab.Load("ready",typeof(Texture2D)) as Texture2D;
		this.go = ab.Load("go",typeof(Texture2D)) as Texture2D;

		if(!gi){
			this.gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
			this.sc = gi.GetScale();
			this.readyRc = new Rect(
				(this.gi.width-this.ready.width*this.sc)*0.5f,
				(this.gi.height-this.ready.height*this.sc)*0.5f,
				this.ready.width*this.sc,
				this.ready.height*this.sc
			);
			
			this.goRc = new Rect(
				(this.gi.width-this.go.width*this.sc)*0.5f,
				(this.gi.height-this.go.height*this.sc)*0.5f,
				this.go.width*this.sc,
				this.go.height*this.sc
			);
		}
	}
	
	
	private play_sound sfx;
	public virtual void Start(){
		this.sfx = GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
	}
	
	public virtual void ReadyGo(){
		this.isReady = true;
		this.startTime = Time.time;
	}
	
	
	
	public virtual void DrawGUI(){
		if(this.isReady){
			// Height grows from 1 pixel to full over 1/readySpeed seconds, 0.25 at the default,
			// and stays centered vertically.
			float h = Mathf.Lerp(1, this.readyRc.height, (Time.time-this.startTime)*this.readySpeed);
			
			if(h >= this.readyRc.height){
				this.isReady = false;
				this.isGo = true;
				this.startTime = Time.time;
			}else{
				GUI.DrawTexture(new Rect((this.gi.width-this.readyRc.width)*0.5f, (this.gi.height-h)*0.5f, this.readyRc.width, h), this.ready);
			}
			
		}else if(this.isGo){

			// The full-size ready image stays for goDelay seconds before the go image replaces it.
			if((Time.time-this.startTime) < this.goDelay){
				GUI.DrawTexture(new Rect(
					(this.gi.width-this.readyRc.width)*0.5f, 
					(this.gi.height-this.readyRc.height)*0.5f, 
					this.readyRc.width, 
					this.readyRc.height
				),this.ready);
			}else{
				float alpha = Mathf.Lerp(1, 0, (Time.time-this.startTime-this.goDelay)*this.goSpeed);
				// At the defaults, halfway through the 0.25 second phase the go image is at scale
				// 1.7 and alpha 0.5.
				float scale = Mathf.Lerp(0.4f, this.goMaxScale, (Time.time-this.startTime-this.goDelay)*this.goSpeed);
				if(scale >= this.goMaxScale){
					this.isGo = false;
					// The sound plays once, in the frame the animation ends, and nothing is drawn
					// in that frame.
					this.sfx.Play(play_sound.SFX_GO);
				}else{
					Color c = GUI.color;
					c.a = alpha;
					GUI.color = c;
					GUI.DrawTexture(new Rect(
						(this.gi.width-this.goRc.width*scale)*0.5f, 
						(this.gi.height-this.goRc.height*scale)*0.5f, 
						this.goRc.width*scale, 
						this.goRc.height*scale
					),this.go);
					c = GUI.color;
					c.a = 1;
					GUI.color = c;
				}
			}
		}
	}
}
