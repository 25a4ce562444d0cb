/*
 * Draws an on-screen jog pad that steers the bat through gui_strikezone, plus an auto-target
 * toggle button that shows how many uses remain. LoadRes must run first. It lays out every rect in
 * a 1024x768 space when the game is letterboxed on a screen wider than 1024 pixels, and in the raw
 * screen size otherwise, and then sets isLoaded. FixedUpdate reads touch or mouse input in that
 * space, moves the knob and passes the offset to the strike zone, while DrawGUI renders with its
 * own GUI matrix. Other components drive its state through ShowStrikeZone, HideStrikeZone, the
 * hold calls, SetAutoCount and CountSkillButton.
 */
using UnityEngine;

[System.Serializable]
public class gui_jog_abs : MonoBehaviour {
	private Texture2D jogImg;
	private Texture2D jogPressImg;
	private Texture2D jogBackImg;
	/// <summary>
	/// Offset of the latest press from jogPosCenter, not clamped; ShowStrikeZone and ResetJogCenter
	/// set it back to the center point itself.
	/// </summary>
	private Vector2 jogPos;
	private Vector2 jogPosCenter;
	/// <summary>
	/// jogPos clamped to plus or minus jogRange on each axis, used only to shift the drawn knob.
	/// </summary>
	private Vector2 jogAdjustPos;
	private Rect jogBackRect;
	private Rect jogRect;
	private Rect rc; // jog button becomes active rect
	private Rect rcJog;
	public bool isShow;
	private bool isLoaded;
	private bool isActive;
	/// <summary>
	/// While true, FixedUpdate still moves the knob but stops sending positions to the strike zone.
	/// </summary>
	private bool isHold;
	
	private int jogRange;
	private float sc;
	private gui_strikezone scStrikezone;
	private game_info gi;
	private NetAdaptor net;
    private Texture2D btAutoOff;
    private Texture2D btAutoOn;
    private Rect rcAuto;
    private int autoCount = 0;
    private string autoCountStr = "0";
	
	private float autoTime;
	private bool isAutoEnabled = false;
	/// <summary>
	/// True during the blink after a toggle; ClickAutoTargetButton ignores calls while it is set.
	/// </summary>
	private bool isBlingAuto = false;
    
	private Texture2D[] fontW;
	public int widthJog;
	public int heightJog;

	private Vector3 vec3Pos = Vector3.zero;
	private Quaternion q = Quaternion.identity;
	private Vector3 vec3Screen;
	
	public virtual void LoadRes (AssetBundle ab){
		jogBackImg = ab.Load("jog_back", typeof(Texture2D)) as Texture2D;
		jogImg = ab.Load("jog", typeof(Texture2D)) as Texture2D;
		jogPressImg = ab.Load("jog_press", typeof(Texture2D)) as Texture2D;
        btAutoOn = ab.Load("autotarget_on", typeof(Texture2D)) as Texture2D;
        btAutoOff = ab.Load("autotarget_off", typeof(Texture2D)) as Texture2D;

		// Layout and component lookups run only on the first call while gi is unset; the font
		// split below runs on every call.
		if(!gi){
			
			this.scStrikezone = this.GetComponent(typeof(gui_strikezone)) as gui_strikezone;
			this.gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
            this.net = GameObject.Find("Network").GetComponent(typeof(NetAdaptor)) as NetAdaptor;
			this.sc = gi.GetScale();
			// Example: letterboxed on a 2048x1536 screen, the layout uses 1024x768 and
			// SetGUIMatrix later scales it up by 2.
			if ( gi.IsLetterBox() && Screen.width > 1024 )
			{
				widthJog = 1024;
				heightJog = 768;
			}
			else
			{
				widthJog = gi.widthRaw;
				heightJog = gi.heightRaw;
			}
			int tWidth;
			int tHeight;
			tWidth = (int) (this.jogBackImg.width*this.sc);
			tHeight = (int) (this.jogBackImg.height*this.sc);
			// Both x and y come from heightJog, so the pad sits a fixed fraction from the
			// bottom-left corner whatever the width.
			this.jogBackRect = new Rect(this.heightJog*0.055f, this.heightJog - this.heightJog*0.3075f, tWidth, tHeight);

			tWidth = (int) (this.jogImg.width*this.sc);
			tHeight = (int) (this.jogImg.height*this.sc);
            this.jogRect = new Rect (this.jogBackRect.x + (this.jogBackRect.width - tWidth)*0.5f, this.jogBackRect.y + (this.jogBackRect.height - tHeight)*0.5f, tWidth, tHeight);

			float tPlus;
				
			tPlus = this.jogBackRect.width * 0.2f;
			// The touch area reaches 20 percent of the pad width past each edge; a 200 pixel pad
			// gives tPlus 40 and a 280 pixel square.
			this.rc = new Rect(this.jogBackRect.x - tPlus, this.jogBackRect.y - tPlus, this.jogBackRect.width + tPlus + tPlus, this.jogBackRect.height + tPlus + tPlus );
	
			this.jogPosCenter = new Vector2(this.rc.x + this.rc.width*0.5f, this.rc.y + this.rc.height*0.5f);
			this.jogPos = this.jogPosCenter;
			// Knob travel is 10 percent of the touch area width, 28 pixels in that example.
			this.jogRange = (int) (this.rc.width * 0.1f);
			this.rcJog = new Rect (this.jogRect.x, this.jogRect.y, this.jogRect.width, this.jogRect.height);

			this.isShow = false;
			this.isLoaded = true;

            // Centered over the pad with its top 1.3 button heights above the pad top, which
            // leaves a gap of 0.3 heights.
            this.rcAuto = new Rect(
                this.jogBackRect.x + (this.jogBackRect.width - this.btAutoOn.width * this.sc) * 0.5f,
                this.jogBackRect.y - this.btAutoOn.height * this.sc * 1.3f,
                this.btAutoOn.width * this.sc,
                this.btAutoOn.height * this.sc);
		}
		
		Texture2D fontTex;
		int rw; // width of each letter
		int rh; // height of each letter
		Color[] colors; // color information extracted from original texture image

		// assign variables
		fontTex = ab.Load("font_white", typeof(Texture2D)) as Texture2D;

		// The strip holds 12 equal-width glyphs side by side; each is copied into its own texture
		// so DrawWhite can draw one per digit.
		rw = fontTex.width/12;
		rh = fontTex.height;

		this.fontW = new Texture2D[12];
		// split pixels then assign to a Texture2D array
		for(int i=0; i<12; i++){
			colors = fontTex.GetPixels(i*rw, 0, rw, rh);
			this.fontW[i] = new Texture2D(rw, rh, TextureFormat.RGBA32, false);
			this.fontW[i].SetPixels(0, 0, rw, rh, colors);
			this.fontW[i].Apply();
		}
	}
	
	
	public virtual void FixedUpdate (){
		if(!this.isShow || !this.isLoaded || !this.gi.isInputAvail){
			return;
		}

		// Cleared on each step so a released press shows the unpressed knob; rcJog itself keeps
		// its last position.
		this.jogAdjustPos.x = 0;
		this.jogAdjustPos.y = 0;

		this.isActive = false;

		if (!Input.GetMouseButton(0) && Input.touchCount < 1){
			return;
		}
		
		
		Vector2 pos = default(Vector2);

		if ( Input.touchCount > 0 )
		{
			// The first touch that lands on the auto button or the pad ends the loop, and its pos
			// is the one used below.
			foreach ( Touch toucha in Input.touches )
			{
				pos = toucha.position;
				// Input origin is bottom-left, so flip to the top-left GUI origin, then scale from
				// raw pixels into the jog layout space.
				pos.y = this.gi.heightRaw - pos.y;
				
				pos.x = pos.x * (this.widthJog / (float)this.gi.widthRaw);
				pos.y = pos.y * (this.heightJog / (float)this.gi.heightRaw);
				
		
				// cannot use while a ball is shooted
				if(this.autoCount > 0 && this.rcAuto.Contains(pos) && !GameObject.FindWithTag("Ball")){
					this.ClickAutoTargetButton();
					break;
				}
				
				if(this.rc.Contains(pos)){
					this.isActive = true;
					break;
				}
			}
		}
		else
		{
			pos = Input.mousePosition;
			pos.y = this.gi.heightRaw - pos.y;
			
			pos.x = pos.x * (this.widthJog / (float)this.gi.widthRaw);
			pos.y = pos.y * (this.heightJog / (float)this.gi.heightRaw);

			// cannot use while a ball is shooted
			if(this.autoCount > 0 && this.rcAuto.Contains(pos) && !GameObject.FindWithTag("Ball")){
				this.ClickAutoTargetButton();
			}else if(this.rc.Contains(pos)){
				this.isActive = true;
			}
		}

		
		if(!this.isActive){
			return;
		}

		this.jogPos.x = pos.x - this.jogPosCenter.x;
		this.jogPos.y = pos.y - this.jogPosCenter.y;

		// Example with jogRange 28: an offset of (40, -10) draws the knob at (28, -10), while the
		// full (40, -10) goes to the strike zone.
		this.jogAdjustPos.x = this.jogPos.x <= this.jogRange ? this.jogPos.x : this.jogRange;
		this.jogAdjustPos.x = this.jogAdjustPos.x >= -this.jogRange ? this.jogAdjustPos.x : -this.jogRange;
		
		this.jogAdjustPos.y = this.jogPos.y <= this.jogRange ? this.jogPos.y : this.jogRange;
		this.jogAdjustPos.y = this.jogAdjustPos.y >= -this.jogRange ? this.jogAdjustPos.y : -this.jogRange;
		
		this.rcJog = new Rect(this.jogRect.x+this.jogAdjustPos.x, this.jogRect.y+this.jogAdjustPos.y, this.jogRect.width, this.jogRect.height);

		if(!this.isHold){
			this.scStrikezone.SetBatPos(this.jogPos);
		}
	}
	
	
	
	public virtual void ClickAutoTargetButton ( )
	{
		if(!this.isLoaded){
			return;
		}
		// Stops a press held across several fixed steps from toggling again until DrawGUI ends the
		// blink.
		if(this.isBlingAuto){
			return;
		}
		
		this.autoTime = Time.time;
		this.isBlingAuto = true;
        this.isAutoEnabled = !this.isAutoEnabled;

        // Calls SetAutoTarget with the new state on the components of this GameObject.
        this.SendMessage("SetAutoTarget", this.isAutoEnabled);
	}
	
	
	public virtual void SetAutoCount(int n){
		this.autoCount = n;
		this.autoCountStr = string.Empty+n;
	}
	
	public virtual int GetAutoCount() { return this.autoCount; }
	
	
	public virtual void CountSkillButton ( )
	{
		if(!this.isLoaded){
			return;
		}

		
		if(this.isAutoEnabled){
			this.autoCount--;
			this.autoCountStr = string.Empty+this.autoCount;
			if(this.gi.isOnline && this.gi.gameMode == game_info.GAMEMODE_VS_USER){
				this.net.StartCoroutine(this.net.SendUseSkillAutoTarget(1));
			}
			// Clearing the blink flag first lets the toggle through, which switches auto-target
			// off once no uses remain.
			if(this.autoCount < 1){
				this.isBlingAuto = false;
				this.ClickAutoTargetButton();
			}
		}
	}
	

	public virtual void ShowStrikeZone (){
		if(!this.isLoaded){
			return;
		}
		this.isShow = true;
		this.isHold = false;
		// Only jogPos is centered here; the knob rect and the bat keep their positions until
		// ResetJogCenter or the next press.
		this.jogPos = this.jogPosCenter;
	}

	public virtual void HideStrikeZone (){
		if(!this.isLoaded){
			return;
		}
		this.isShow = false;
		this.ResetJogCenter();
	}

	public virtual void HoldJogButton (){
		if(!this.isLoaded){
			return;
		}
		this.isHold = true;
	}

	public virtual void ClearJogHold (){
		if(!this.isLoaded){
			return;
		}
		this.isHold = false;
	}

	public virtual void ResetJogCenter (){
		if(!this.isLoaded){
			return;
		}
		this.jogPos = this.jogPosCenter;
		this.rcJog = new Rect (this.jogRect.x, this.jogRect.y, this.jogRect.width, this.jogRect.height);
		this.scStrikezone.ResetBatPos();
	}

	
	
	public virtual void DrawWhite(int x, int y){
		int i;
		int n;
		int tw;
		int th;

        // Glyph size follows heightJog: at 768, tw is 38 and th is 45.
        tw = (int)(this.heightJog * 0.05f);
        th = (int) (tw * 1.1875f);

		
		// Shifts left to roughly center the string on x; for "12" at tw 38 the start moves about
		// 23 pixels left, and glyphs then step 19 pixels apart.
		x = (int) (x - tw*0.6f*this.autoCountStr.Length*0.5f);
		for(i=0; i<this.autoCountStr.Length; i++){
			// Subtracting the code of '0' maps the characters '0' to '9' onto glyphs 0 to 9.
			n = (int)this.autoCountStr[i]-48;
			GUI.DrawTexture (new Rect(x, y, tw, th), this.fontW[n]);
			
			x = (int) (x + tw*0.5f);
		}
	}
	
	public virtual void SetGUIMatrix()
	{
		if ( !this.gi.IsLetterBox() ) return;
		if ( Screen.width <= 1024 ) return;
		
		// A 2048x1536 screen gives a scale of 2 on both axes.
		this.vec3Screen.x = (float)Screen.width /1024.0f;
		this.vec3Screen.y = (float)Screen.height/768.0f;
		this.vec3Screen.z = 1;
		GUI.matrix = Matrix4x4.TRS(this.vec3Pos,this.q,this.vec3Screen);
	}
	
	
	public virtual void SetGUIMatrixRestore()
	{
		if ( !this.gi.IsLetterBox() ) return;
		if ( Screen.width <= 1024 ) return;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3(1, 1, 1));
	}
	
	public virtual void DrawGUI (){
		if(!this.isShow || !this.isLoaded){
			return;
		}
		
		
		// Replaces game_info's matrix with this one for the draws below; the end of the method
		// reverses the swap.
		this.gi.SetGUIMatrixRestore();
		this.SetGUIMatrix();
		


		GUI.DrawTexture (this.jogBackRect, this.jogBackImg);
		if(this.isActive){
			GUI.DrawTexture (this.rcJog, this.jogPressImg);
		}else{
			GUI.DrawTexture (this.rcJog, this.jogImg);
		}
		
		
		if(this.autoCount > 0){
		    // PingPong gives a triangle wave from 0 to 0.06 and back every 0.12 seconds; skipping
		    // values up to 0.015 hides the button for 0.03 seconds of each cycle.
		    float blink = Mathf.PingPong(Time.time-this.autoTime, 0.06f);
		    if (!this.isBlingAuto || (blink > 0.015f)) {
    	        if(this.isAutoEnabled){
    			    GUI.DrawTexture(this.rcAuto, this.btAutoOn);
    			    // The count sits 78 percent across the on image and 16 percent across the off
    			    // image.
    			    this.DrawWhite((int)(this.rcAuto.x+this.rcAuto.width*0.78f), (int)(this.rcAuto.y+this.rcAuto.height*0.13f));
    		    }else{
        			GUI.DrawTexture(this.rcAuto, this.btAutoOff);
    			    this.DrawWhite((int)(this.rcAuto.x+this.rcAuto.width*0.16f), (int)(this.rcAuto.y+this.rcAuto.height*0.13f));
    		    }
    		    // Checked only in frames where the button is drawn, so the blink lasts just over
    		    // 0.3 seconds.
    		    if (this.isBlingAuto && (Time.time - this.autoTime > 0.3f)) {
    		        this.isBlingAuto = false;
    		    }
    		}
		}

		
		this.SetGUIMatrixRestore();
		this.gi.SetGUIMatrix();
	}
}
