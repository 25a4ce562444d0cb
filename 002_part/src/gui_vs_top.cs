/*
 * Draws the top-of-screen versus HUD: a background strip with each side's flag, call title, name
 * and a layered HP bar, and it runs a delayed-damage model behind those bars. LoadRes must run
 * first, because it finds the shared game_info, fonts and sound, builds the styles and fixes the
 * background and bar rectangles. ShowVSTop then fills the two VSInfo slots (0 is the current user,
 * 1 the opponent), lays out the text and starts the slide-in. Damage is first held as pending
 * `waitDamage`, shown as a blinking segment; Update drains it into `curHP` over time and refreshes
 * the bar rectangles that DrawGUI draws every GUI pass.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class gui_vs_top : MonoBehaviour{

	
	/// <summary>
	/// HP held by one bar layer; HP above this stacks into further layers, each drawn with its own
	/// texture from `bar`.
	/// </summary>
	private int maxLayerHP = 48000;
		

	private Texture2D  backImg;
	private Texture2D  backBGImg;
	/// <summary>
	/// One gauge texture per HP layer, loaded as Ingame_Vs_Top_Gauge1..6; the layer index picks the
	/// texture.
	/// </summary>
	private Texture2D[]  bar = new Texture2D[6];
	
	private Rect  rcBG;
	private Rect  rcFlagL;
	private Rect  rcFlagR;
	private Rect  rcCallL;
	private Rect  rcCallR;
	private Rect  rcNameL;
	private Rect  rcNameR;
	private Rect  rcHPL;
	private Rect  rcHPR;
	
	private game_info  gi;
	private font_list  fl;
	private play_sound  sfx;
	private float  sc;
	
	private CharInfo  ci;
	
	private bool  isShow;
	private float  startTime;
	private float  flipTime;
	private int  lastY;
	/// <summary>
	/// 0 while sliding in toward rcBG.y, 1 while sliding out above the screen.
	/// </summary>
	private int  slideDir;
	private bool  isFlip;
	private bool  isGameOver;
	
	private GUIStyle  nameSt;
	private GUIStyle  sbSt;
	
	/// <summary>
	/// Ratio of the drawn background width to a 1024-pixel-wide reference, used to place the bars
	/// from reference coordinates.
	/// </summary>
	private float  barSC;
	private int  hpW;
	private int  hpH;
	private Rect  rcBarL;
	private Rect  rcBarR;
	
	public virtual void  LoadRes (AssetBundle  ab )
	{
		
		// The two slots are created once and reused by every later ShowVSTop.
		if (infos==null)
		{
			infos = new VSInfo[2];
			infos[0] = new VSInfo();
			infos[1] = new VSInfo();
		}
		
		backImg = (Texture2D )ab.Load ("Ingame_Vs_Top_Bg" ,typeof(Texture2D )); 		
		backBGImg = (Texture2D )ab.Load ("Ingame_Vs_Top_Bg_back" ,typeof(Texture2D )); 		
		var   i = 0 ;		
		while ( i < bar.Length  )
		{
			bar [i] = (Texture2D )ab.Load ("Ingame_Vs_Top_Gauge"+(i + 1) ,typeof(Texture2D )); 			
			++ i;		
		}
		
		
		// Component lookup, styles and layout happen only on the first load, so later calls just
		// reload the textures.
		if (gi==null)
		{
			gi= (game_info )GameObject.Find("GameInfo").GetComponent (typeof(game_info ));			
			fl = (font_list )GameObject.Find("GameInfo").GetComponent (typeof(font_list ));					
			sfx = (play_sound)GameObject.Find("SFX").GetComponent (typeof(play_sound )); 
			
			ci = gi.GetSelectedChar();
			
			nameSt = new GUIStyle();
			nameSt.alignment = TextAnchor.MiddleLeft;
			nameSt.normal.textColor = new Color(1,1,1);
			// Screens taller than 320 pixels get the larger fonts.
			nameSt.font = gi.height>320 ? fl.han19 : fl.han12;
			
			sbSt = new GUIStyle();
			sbSt.alignment = TextAnchor.MiddleLeft;
			sbSt.normal.textColor = new Color(0.8f,0.66f,0.275f);
			sbSt.font = gi.height>320 ? fl.font16 : fl.font10;
			
			var   targetWidth = gi.width * 0.98f;			
			sc = targetWidth / backImg.width;		
			rcBG = new Rect(gi.width * 0.01f,gi.height * 0.007f,backImg.width * sc,backImg.height * sc);
			
			// Bar offsets below (45, 430, 971, 30) are in the 1024-wide reference space; for
			// example a 980-pixel background gives barSC about 0.957 and hpW 411.
			barSC = (float)(rcBG.width) / 1024;
			hpW = (int)(430 * barSC);
			hpH = (int)(22 * barSC);
			// The left bar starts at its inner end (45 + 430 in reference units) with negative
			// width, so it extends leftward and empties from the outer edge.
			rcBarL = new Rect(rcBG.x+45*barSC+hpW,30*barSC,-hpW,hpH);
			// The right bar's inner end is 971 - 430 = 541 reference units; it extends rightward
			// with positive width.
			rcBarR = new Rect(rcBG.x + 971 * barSC-hpW, 31*barSC,hpW,hpH);
		}
	}
	
	/// <summary>
	/// Needs LoadRes to have run, since it reads gi, sbSt, nameSt and rcBG; it resets both slots
	/// and starts the slide-in from 10% of the screen height above the top.
	/// </summary>
	public virtual void  ShowVSTop (){	Debug.Log ("ShowVSTop");
		
		isShow = true;
		startTime = Time.time;
		lastY = (int)((0-gi.height)*0.1f);
		slideDir = 0;
		
		isFlip = false;
		isGameOver = false;
		

		infos[0].flag = gi.GetNationFlagIcon(gi.curUser.nation);
		infos[0].callTitle = gi.curUser.callTitle;
		infos[0].name = gi.curUser.name;
		// Starting HP is 40000 plus 800 per point of character and bonus HP; for example 10 + 5
		// points gives 40000 + 12000 = 52000.
		infos[0].curHP = infos[0].maxHP = 40000 + (gi.curChar.GetHP() + gi.curUser.GetPlusHP()) * 800;
		
		// In user-versus-user mode the stored vsHP replaces the formula.
		if( gi.gameMode == game_info.GAMEMODE_VS_USER )
			infos[0].curHP = infos[0].maxHP = gi.curChar.vsHP;
		print("infos[0].curHP : "+infos[0].curHP+"/"+infos[0].maxHP);
		infos[0].refillHP = 0;
		infos[0].waitDamage = 0;
		infos[0].convTime = 0;
		infos[0].damageTime = 0;
		infos[0].refillTime = 0;
		
		
		infos[1].flag = gi.GetNationFlagIcon(gi.oppUser.nation);
		infos[1].callTitle = gi.oppUser.callTitle;
		infos[1].name = gi.oppUser.name;
		infos[1].curHP = infos[1].maxHP = 40000 + (gi.pitcherInfo.GetHP() + gi.oppUser.GetPlusHP()) * 800;
		
		if( gi.gameMode == game_info.GAMEMODE_VS_USER )
			infos[1].curHP = infos[1].maxHP = gi.pitcherInfo.vsHP;
		print("infos[1] : "+ gi.pitcherInfo.GetHP() +","+ gi.oppUser.GetPlusHP());
		print("infos[1].curHP : "+infos[1].curHP);
		infos[1].refillHP = 0;
		infos[1].waitDamage = 0;
		infos[1].convTime = 0;
		infos[1].damageTime = 0;
		infos[1].refillTime = 0;
		
		
		// Left side runs left to right: flag (30% of background height, width keeping the flag's
		// aspect), call title, then name, with 1%-of-width gaps measured by the styles' CalcSize.
		var   x = rcBG.x + gi.width * 0.02f;		
		var   h = (float)(rcBG.height) * 0.3f;		
		var   w = infos[0].flag.width * (h / infos[0].flag.height);		
		rcFlagL = new Rect(x,rcBG.height*0.24f,w,h);				
		x += w + gi.width * 0.01f;		
		var   c = new GUIContent(infos[0].callTitle);		
		var   s = sbSt.CalcSize(c);		
		rcCallL = new Rect(x,rcBG.height*0.24f,s.x,rcFlagL.height);		
		x += s.x + gi.width * 0.01f;		
		c = new GUIContent(infos[0].name);		
		s = nameSt.CalcSize(c);		
		rcNameL = new Rect(x,rcFlagL.y,s.x,rcFlagL.height);						
		// Right side mirrors this from the background's right edge inward: flag, call title, then
		// name.
		x = rcBG.x + rcBG.width - gi.width * 0.02f;		
		w = infos[1].flag.width * (h / infos[1].flag.height);		
		rcFlagR = new Rect(x-w,rcFlagL.y,w,h);		
		x -= w + gi.width * 0.01f;		
		c = new GUIContent(infos[1].callTitle);		
		s = sbSt.CalcSize(c);		
		rcCallR = new Rect(x-s.x,rcFlagL.y,s.x,rcFlagL.height);		
		x -= s.x + gi.width * 0.01f;		
		c = new GUIContent(infos[1].name);		
		s = nameSt.CalcSize(c);		
		rcNameR = new Rect(x-s.x,rcFlagL.y,s.x,rcFlagL.height);				
		// Builds the bar rectangles once from the fresh HP so the first frame shows full bars.
		UpdateLeftBarRect();		
		UpdateRightBarRect();

	}
	
	/// <summary>
	/// Starts the slide-out toward 20% of the screen height above the top; nothing happens if the
	/// HUD was never shown.
	/// </summary>
	public virtual void  HideVSTop (){	if (!isShow) return;
	Debug.Log ("HideVSTop");	
		startTime = Time.time;
		lastY = (int)((0-gi.height)*0.2f);
		slideDir = 1;
		isFlip = false;
	}
	
	public virtual void  FlipVSTop (){	if (!isShow) 		return;
		flipTime = Time.time;
		isFlip = true;
	}
	
	public virtual IEnumerator FlipVSTopLimit (float t)
	{
		FlipVSTop ();		
		yield return new WaitForSeconds(t);		
		// After the wait the tint is cleared only while slot 0 still has HP, so a defeated slot 0
		// keeps pulsing.
		if (infos[0].curHP > 0) isFlip = false;	}
	
	public virtual int  GetCurHP (int  slot ){	
		return infos[slot].curHP;
	}
	
	public virtual void  SetCurHP (int slot ,int  hp ){	
		infos[slot].curHP = hp;
	}
	
	public virtual int  GetMaxHP (int  slot ){	
		return infos[slot].maxHP;
	}
	
	public virtual void  AddHP (int  slot, int  hp ){	infos[slot].curHP += hp;		
		if (infos[slot].curHP > infos[slot].maxHP)			
			infos[slot].curHP = infos[slot].maxHP;
	}
	
	public virtual void  SubHP (int  slot , int  hp ){	infos[slot].curHP -= hp;		
		if (infos[slot].curHP < 0) 			
			infos[slot].curHP = 0;
	}
	
	/// <summary>
	/// Queues damage as pending `waitDamage` instead of lowering curHP at once; a new hit first
	/// settles any refill or conversion still running, so the pending amount is never mixed with a
	/// half-finished animation.
	/// </summary>
	public virtual void  AddDamage (int  slot ,int  damage ){	
		
		if (damage==0 ) return;

		
		// A running refill is applied in full at once: the remaining refillHP comes off the
		// pending damage and the refill stops.
		if (infos[slot].refillTime > 0)
		{
			infos[slot].waitDamage = Mathf.Max(0, infos[slot].waitDamage - infos[slot].refillHP);
			infos[slot].refillHP = 0;
			infos[slot].refillTime = -1;
		}
		
		
		// A running conversion is finished at once by taking all remaining pending damage off
		// curHP.
		if (infos[slot].convTime > 0)
		{
			SubHP(slot,infos[slot].waitDamage);			
			infos[slot].waitDamage = 0;
			infos[slot].convTime = -1;
		}
		
		// Caps the hit so pending damage never exceeds curHP; for example curHP 1000, pending 300
		// and damage 900 gives -200, so damage becomes 700 and pending reaches exactly 1000.
		if (infos[slot].curHP - infos[slot].waitDamage - damage < 0)			
			damage -= Mathf.Abs (infos[slot].curHP-infos[slot].waitDamage-damage);
		
		
		infos[slot].waitDamage += damage;		
		infos[slot].damageTime = Time.time;
	}
	
	/// <summary>
	/// Starts draining pending damage into curHP in Update; without pending damage there is nothing
	/// to drain.
	/// </summary>
	public virtual void  ConfirmDamage (int  slot ){	
		if (infos[slot].waitDamage == 0) return;
		infos[slot].convTime = Time.time;
	}
	
	/// <summary>
	/// Refill cannot exceed the pending damage, so it only gives back HP that has not yet been
	/// lost.
	/// </summary>
	public virtual void  RefillHP (int  slot ,int  hp ){	
		if (infos[slot].waitDamage < hp) hp = infos[slot].waitDamage;		
		infos[slot].refillHP = hp;		
		infos[slot].refillTime = Time.time;
	}
	
	/// <summary>
	/// Advances the refill and conversion animations for both slots, then rebuilds the bar
	/// rectangles of any slot still converting.
	/// </summary>
	public virtual void  Update (){	if (!isShow) return;
	for (var  i = 0 ;i < infos.Length ;++i )
	{
		if (infos[i].refillTime > 0)
		{
			var   old = infos[i].refillHP;			
			// Lerps from the current value with a growing factor, so the refill speeds up and
			// reaches 0 once a full second has passed; the amount it drops comes off the pending
			// damage.
			infos[i].refillHP = (int)Mathf.Lerp(infos[i].refillHP,0,Time.time-infos[i].refillTime);
			infos[i].waitDamage -= old - infos[i].refillHP;
			
			if (infos[i].waitDamage<0)
			{
				infos[i].waitDamage = 0;				
				infos[i].refillHP = 0;
			}
			
			// When the refill ends, any damage still pending starts converting.
			if (infos[i].refillHP==0)
			{		
				infos[i].refillTime = -1;		
				ConfirmDamage(i);
			}
		}
		
		if (infos[i].convTime > 0)
		{

			var   old = infos[i].waitDamage;			
			// Same accelerating lerp; the factor reaches 1 after 10 s for slot 0 and 20 s for slot
			// 1, so the opponent's bar drains more slowly. Each drop comes off curHP.
			infos[i].waitDamage = (int)Mathf.Lerp(infos[i].waitDamage,0,(Time.time-infos[i].convTime)*(i==0?0.1f:0.05f));			
			infos[i].curHP -= old - infos[i].waitDamage;		
			
			if (infos[i].waitDamage == 0)
			{			
				infos[i].convTime = -1;
				
				// In versus-computer mode the first side to hit 0 HP ends the game once, passing
				// the index of the other slot.
				if (gi.gameMode == game_info.GAMEMODE_VS_COM && infos[i].curHP <= 0 && isGameOver== false )
				{	
						isGameOver = true;	
						SendMessage("OnVSGameOver",i==0?1:0);
				}
			}
		}
	}
		
	
	if (infos[0].convTime > 0) UpdateLeftBarRect();
		
	
	if (infos[1].convTime > 0) UpdateRightBarRect();

	
	}

	/// <summary>
	/// Splits curHP into 48000-HP layers and sets each layer's full width and pending-damage width;
	/// for example curHP 100000 with nothing pending gives lcnt 3, layers 0 and 1 full and layer 2
	/// at 4000/48000 of hpW.
	/// </summary>
	public virtual void  UpdateLeftBarRect (){	
		lcnt = infos[0].curHP/maxLayerHP;		
		lcnt += (infos[0].curHP%maxLayerHP<=0) ? 0 : 1;				
		for (var  i = 0 ;i < lcnt ;++i )
		{
			// A layer lying wholly below the HP left after pending damage is full and has no
			// damage segment.
			if (i*maxLayerHP+maxLayerHP < infos[0].curHP-infos[0].waitDamage)
			{
				lw[i] = hpW;				
				lwdw[i] = 0;
			}
			else
			{
				lw[i] = (int)Mathf.Min(hpW,hpW*((float)(infos[0].curHP-i*maxLayerHP) / (float)maxLayerHP ) );	
					
				// Layers below the top one take their damage width from how far the post-damage HP
				// falls below the layer's top; the top layer shows the whole pending amount.
				if (i+1<lcnt)
					lwdw[i] = (int)(hpW*((float)((i+1)*maxLayerHP - (infos[0].curHP-infos[0].waitDamage)) / (float)maxLayerHP));	
				else
					lwdw[i] = (int)(hpW*((float)(infos[0].waitDamage) / (float)maxLayerHP));	
			}					
			lwdw[i] = Mathf.Min(lwdw[i], lw[i]);
			// Negative width draws the remaining part leftward from the inner end; the pending
			// segment then continues further left.
			lrc[i] = new Rect(rcBarL.x,rcBarL.y+rcBG.y,-(lw[i]-lwdw[i]),rcBarL.height);			
			if (lwdw[i] > 0)
			{			
				if (infos[0].damageTime > 0)
				{
					// During the first 0.8 s after a hit the segment switches between alpha 0.6
					// and 0.4 by tenths of a second; after that the blink stops and alpha stays
					// 0.6.
					var   t = (Time.time-infos[0].damageTime)%1;					
					if (t < 0.1f || (t>=0.2f && t<0.3f) || (t>=0.5f && t<0.6f) || (t>=0.7f && t<0.8f) || (t>=0.9f && t<1.0f))
						la = 0.6f;						
					else la = 0.4f;
					
					if (Time.time-infos[0].damageTime > 0.8f) infos[0].damageTime = -1;
				}
				else la = 0.6f;
				
				lwrc[i] = new Rect(rcBarL.x-(lw[i]-lwdw[i]),rcBarL.y+rcBG.y,-lwdw[i],rcBarL.height);
			}

		}
	}
	
	/// <summary>
	/// Draws the left bar shifted by y during the slide animation.
	/// </summary>
	public virtual void  DrawBarLeft (int  y ){	
		for (var  i = 0 ;i < lcnt ;++i )
		{
			// Only the top two layers are drawn, the lower full one first and the partial top one
			// over it; at layer index bar.Length - 1 (5) the loop returns, so layers from there up
			// are not drawn.
			if (i >= bar.Length - 1) return;				if (i < lcnt-2) continue;
					
			GUI.DrawTexture(new Rect(lrc[i].x,lrc[i].y+y,lrc[i].width,lrc[i].height),bar[i]);				
			if (lwdw[i] > 0)
			{					
				var   old = GUI.color;					
				old.a = la;					
				GUI.color = old;					
				GUI.DrawTexture(new Rect(lwrc[i].x,lwrc[i].y+y,lwrc[i].width,lwrc[i].height),bar[i]);					
				old.a = 1;					
				GUI.color = old;						}
					
		}
	}
	
	public virtual void  DrawBarLeft (){	
		for (var  i = 0 ;i < lcnt ;++i )
		{
			if (i >= bar.Length - 1) return;				if (i < lcnt-2) continue;					
			GUI.DrawTexture(lrc[i],bar[i]);				
			if (lwdw[i] > 0)
			{								
				var   old = GUI.color;					
				old.a = la;					
				GUI.color = old;					
				GUI.DrawTexture(lwrc[i],bar[i]);					
				old.a = 1;					
				GUI.color = old;			
				}					
		}
	}
	
	/// <summary>
	/// Mirror of UpdateLeftBarRect for slot 1, with positive widths growing rightward.
	/// </summary>
	public virtual void  UpdateRightBarRect (){	rcnt = infos[1].curHP/maxLayerHP;		
		rcnt += (infos[1].curHP%maxLayerHP<=0) ? 0 : 1;				
		for (var  i = 0 ;i < rcnt ;++i )
		{
			if (i*maxLayerHP+maxLayerHP < infos[1].curHP-infos[1].waitDamage)
			{
				rw[i] = hpW;				rwdw[i] = 0;
			}
			else
			{
				rw[i] = (int)Mathf.Min(hpW,hpW*((float)(infos[1].curHP-i*maxLayerHP) / (float)maxLayerHP));					
				if (i+1<rcnt)
					rwdw[i] = (int)(hpW*((float)((i+1)*maxLayerHP - (infos[1].curHP-infos[1].waitDamage)) / (float)maxLayerHP));					
				else
					rwdw[i] = (int)(hpW*((float)(infos[1].waitDamage) / (float)maxLayerHP));
			}					
			rwdw[i] = Mathf.Min(rwdw[i], rw[i]);
			rrc[i] = new Rect(rcBarR.x,rcBarR.y+rcBG.y,rw[i]-rwdw[i],rcBarR.height);			
			if (rwdw[i] > 0)
			{			
				if (infos[1].damageTime > 0)
				{
					var   t = (Time.time-infos[1].damageTime)%1;					
					if (t < 0.1f || (t>=0.2f && t<0.3f) || (t>=0.5f && t<0.6f) || (t>=0.7f && t<0.8f) || (t>=0.9f && t<1.0f))						
						ra = 0.6f;					
					else ra = 0.4f;					
					if (Time.time-infos[1].damageTime > 0.8f) infos[1].damageTime = -1;					
				}				
				else ra = 0.6f;												
				rwrc[i] = new Rect(rcBarR.x+rw[i]-rwdw[i],rcBarR.y+rcBG.y,rwdw[i],rcBarR.height);			
			}		
		}
	}
	
	public virtual void  DrawBarRight (int  y ){	
		for (var  i = 0 ;i < rcnt ;++i )
		{
			if (i >= bar.Length - 1) return;				if (i < rcnt-2) continue;					
			GUI.DrawTexture(new Rect(rrc[i].x,rrc[i].y+y,rrc[i].width,rrc[i].height),bar[i]);				
			if (rwdw[i] > 0)
			{					
				var   old = GUI.color;					
				old.a = ra;					
				GUI.color = old;					
				GUI.DrawTexture(new Rect(rwrc[i].x,rwrc[i].y+y,rwrc[i].width,rwrc[i].height),bar[i]);					
				old.a = 1;					
				GUI.color = old;					
			}					
		}
	}
	
	public virtual void  DrawBarRight (){	
		for (var  i = 0 ;i < rcnt ;++i )
		{
			if (i >= bar.Length - 1) return;				
			if (i < rcnt-2) continue;
						
			GUI.DrawTexture(rrc[i],bar[i]);				
			if (rwdw[i] > 0)
			{					
				var   old = GUI.color;					
				old.a = ra;					
				GUI.color = old;					
				GUI.DrawTexture(rwrc[i],bar[i]);					
				old.a = 1;					
				GUI.color = old;			
			}					
		}
	}
	
	/// <summary>
	/// Per-layer state for the left bar, up to 10 layers: width, pending-damage width, remaining-HP
	/// rect, pending-damage rect, and the blink alpha `la`; the r-prefixed fields below hold the
	/// same for the right bar.
	/// </summary>
	private int  lcnt;
	private int[]  lw = new int[10];
	private int[]  lwdw = new int[10];
	private Rect[]  lrc = new Rect[10];
	private Rect[]  lwrc = new Rect[10];
	private float  la;
	
	private int  rcnt;
	private int[]  rw = new int[10];
	private int[]  rwdw = new int[10];
	private Rect[]  rrc = new Rect[10];
	private Rect[]  rwrc = new Rect[10];
	private float  ra;
	
	private VSInfo[]  infos;
	
	/// <summary>
	/// Variants taking y shift the stored rects by y minus rcBG.y so the text follows the sliding
	/// background.
	/// </summary>
	public virtual void  DrawInfoLeft (int  y ){	
		GUI.DrawTexture(new Rect(rcFlagL.x,y+rcFlagL.y-rcBG.y,rcFlagL.width,rcFlagL.height),infos[0].flag);				
		GUI.Label(new Rect(rcCallL.x,y+rcCallL.y-rcBG.y,rcCallL.width,rcCallL.height),infos[0].callTitle,sbSt);				
		GUI.Label(new Rect(rcNameL.x,y+rcNameL.y-rcBG.y,rcNameL.width,rcNameL.height),infos[0].name,nameSt);
	}
	
	public virtual void  DrawInfoRight (int  y ){	
		GUI.DrawTexture(new Rect(rcFlagR.x,rcFlagR.y-(rcBG.y-y),rcFlagR.width,rcFlagR.height),infos[1].flag);				
		GUI.Label(new Rect(rcCallR.x,rcCallR.y-(rcBG.y-y),rcCallR.width,rcCallR.height),infos[1].callTitle,sbSt);				
		GUI.Label(new Rect(rcNameR.x,rcNameR.y-(rcBG.y-y),rcNameR.width,rcNameR.height),infos[1].name,nameSt);}
	
	public virtual void  DrawInfoLeft (){	
		GUI.DrawTexture(rcFlagL,infos[0].flag);				
		GUI.Label(rcCallL,infos[0].callTitle,sbSt);				
		GUI.Label(rcNameL,infos[0].name,nameSt);
	}
	
	public virtual void  DrawInfoRight (){	
		GUI.DrawTexture(rcFlagR,infos[1].flag);				
		GUI.Label(rcCallR,infos[1].callTitle,sbSt);				
		GUI.Label(rcNameR,infos[1].name,nameSt);		
	}

	/// <summary>
	/// Drawing order is background fill, bars, then the frame image over them, then flags and text,
	/// so the frame sits over the bars and the text over both.
	/// </summary>
	public virtual void  DrawGUI (){	
		if (isShow==false || backBGImg==null) return;		
		// While flipped and slot 0 trails slot 1, green and blue pulse between 0 and 1 about every
		// 2/3 s, tinting the whole HUD red.
		if (isFlip && infos[0].curHP < infos[1].curHP)
		{
			var   sat = Mathf.PingPong((Time.time-flipTime)*3,1);					
			var   old = GUI.color;			
			old.g = sat;			
			old.b = sat;			
			GUI.color = old;		
		}
			
	// While startTime is set the strip is sliding; once the slide ends the fixed rects are used.
	if (startTime > 0)
	{
		var   targety = rcBG.y;			
		if (slideDir==0)

		{

			// Lerps from the previous frame's position with factor elapsed*2, which gives an
			// easing curve that lands exactly on the target at 0.5 s and then clears startTime.
			var   lerpy = Mathf.Lerp(lastY,targety,(Time.time-startTime)*2);			
			if (lerpy == targety) startTime = -1;				
			lastY = (int)(targety = lerpy);

		}
		else 
		{

			var   lerpy = Mathf.Lerp(lastY,(0-gi.height)*0.2f,(Time.time-startTime)*2);			
			if (lerpy == (0-gi.height)*0.1f) startTime = -1;				
			lastY = (int)(targety = lerpy);
		}
		
		
		GUI.DrawTexture(new Rect(rcBG.x,targety,rcBG.width,rcBG.height),backBGImg);
		DrawBarLeft((int)targety);
		DrawBarRight((int)targety);
		GUI.DrawTexture(new Rect(rcBG.x,targety,rcBG.width,rcBG.height),backImg);
		
		DrawInfoLeft((int)targety);
		DrawInfoRight((int)targety);				
	}
	else
	{
		GUI.DrawTexture(rcBG,backBGImg);	
		DrawBarLeft();				
		DrawBarRight();				
		GUI.DrawTexture(rcBG,backImg);		
		DrawInfoLeft();				
		DrawInfoRight();
	}		
	
	// Resets the tint so GUI drawn after this HUD is not coloured.
	GUI.color = Color.white;
}
public virtual void Main (){}
}
