/*
 * Queues and animates floating bonus texts, each a bonus label texture followed by a '+score'
 * drawn from digit glyphs, optionally preceded by a combo count. LoadRes must run first: it caches
 * game_info and the scale, loads the labels and cuts two number strips into per-glyph textures.
 * Each ShowBonus method builds a RewardTxtInfo centered on screen and hands it to AddNewItem,
 * which staggers items that start too close together. Update moves each item whose start time has
 * passed through rise, wait and fade and removes it once invisible, while DrawGUI draws those same
 * items.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Per-item animation state; startTime is reused as the start of the current step, and step 0
/// rises, 1 waits, 2 fades.
/// </summary>
[System.Serializable]
public class RewardTxtInfo{

	public int idx;

	public string scoreStr;
	public string comboStr;

	public float startTime;
	public float alpha;

	/// <summary>
	/// Screen y grows downward, so targetY lies above the starting posY.
	/// </summary>
	public int targetY;
	public int posY;	//Y축이동

	/// <summary>
	/// Left x of the combo digits or label, and of the score digits.
	/// </summary>
	public int txtX;
	public int scoreX;

	public int step;	//페이드 처리용
}

[System.Serializable]
public partial class gui_reward_text: MonoBehaviour{

	public static int BONUS_CALLED = 0;
	public static int BONUS_CYCLING = 1;
	public static int BONUS_BOOM = 2;
	public static int BONUS_MAGICBALL = 3;
	public static int BONUS_SPECIALBALL = 4;
	public static int BONUS_COMBO = 5;
	public static int BONUS_MAX = 6;


	/// <summary>
	/// Seconds between a ShowBonus call and the item appearing.
	/// </summary>
	private float SHOW_DELAYED = 0.7f;

	private float ITEM_GAP_TIME = 0.1f;
	/// <summary>
	/// Vertical gaps are fractions of the screen height, e.g. 0.09 of 800 px is 72 px.
	/// </summary>
	private float ITEM_GAP_Y = 0.09f;
	private float ITEM_GAP_COMBO_Y = 0.015f;

	private float START_OFFSET_Y = 0.5f;
	private float MOVING_OFFSET_Y = 0.25f;

	/// <summary>
	/// Glyph advance as a fraction of glyph width, so digits sit closer together than their texture
	/// width.
	/// </summary>
	private float FONT_ADJUST_X = 0.62f;

	

	private game_info gi;

	private Texture2D[] txtBonus = new Texture2D[BONUS_MAX];

	//폰트
	private Texture2D[] fontG;
	private Texture2D[] fontB;

	private float sc;

	private float numWidth;
	private int numAdjustY;

	private float comboNumWidth;
	private int comboNumAdjustY;

	private ArrayList items = new ArrayList();

	public virtual void LoadRes(AssetBundle ab){

		gi = 
			(game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		
		sc = gi.GetScale();

		for(int i=0; i<txtBonus.Length; i++)
			txtBonus[i] = (Texture2D)ab.Load("bonus_txt_"+i,typeof(Texture2D));

		Texture2D ft = (Texture2D)ab.Load("Ingame_Number04",typeof(Texture2D));
		// The strip holds 11 equal-width glyphs: index 10 is drawn for '+' and the others match
		// the character minus 48. A 330 px strip gives 30 px cells, which advance 18.6 px at scale
		// 1.
		int cw = ft.width/11;
		int ch = ft.height;

		fontG = new Texture2D[11];
		for(int i=0; i<fontG.Length;i++){

			Color[] col = ft.GetPixels(i*cw,0,cw,ch);
			fontG[i] = new Texture2D(cw,ch, 
									TextureFormat.RGBA32, false);

			fontG[i].SetPixels(0,0,cw,ch,col);
			fontG[i].Apply();

		}

		numWidth = cw*FONT_ADJUST_X*sc;
		// Half the height difference between label and glyph centers the digits vertically on the
		// label. The combo offset uses the combo label with this strip's glyph height.
		numAdjustY = (int)((float)(txtBonus[0].height-ch)*0.5f*sc);
		comboNumAdjustY = (int)((float)(txtBonus[BONUS_COMBO].height-ch)*0.5f*sc);

		//폰트2
		ft = (Texture2D)ab.Load("Ingame_Number02",typeof(Texture2D));
		cw = ft.width/10;
		ch = ft.height;

		fontB = new Texture2D[10];
		for(int i=0; i<fontB.Length;i++){

			Color[] col = ft.GetPixels(i*cw,0,cw,ch);
			fontB[i] = new Texture2D(cw,ch, 
									TextureFormat.RGBA32, false);

			fontB[i].SetPixels(0,0,cw,ch,col);
			fontB[i].Apply();

		}

		// Combo digits advance by the second strip's cell width, and that strip holds only the ten
		// digits.
		comboNumWidth = cw*FONT_ADJUST_X*sc;
	}

	public virtual void AddNewItem(RewardTxtInfo it){

		// Only the last queued item is compared. A new item starting less than 0.1 s after it is
		// pushed to 0.1 s later and placed one gap lower, a little more below a combo item, so
		// simultaneous rewards stack instead of overlapping.
		if(items.Count > 0){

			RewardTxtInfo prevIt = (RewardTxtInfo)items[items.Count-1];

			float prevStart = prevIt.startTime;

			if(it.startTime - prevStart < ITEM_GAP_TIME){
				it.startTime = prevStart+ ITEM_GAP_TIME;

				float movingY;

				//콤보 이후 아이템은 여백을 조금 더 추가
				if(!string.IsNullOrEmpty(prevIt.comboStr) )
					movingY = gi.height*(ITEM_GAP_Y+ITEM_GAP_COMBO_Y);
				else
					movingY = gi.height*ITEM_GAP_Y;

				it.posY = (int)(prevIt.posY+movingY);
				it.targetY = (int)(prevIt.targetY+movingY);
			}

		}

		items.Add(it);
	}

	public virtual void ShowBonusCalled(int score){

		RewardTxtInfo it = new RewardTxtInfo();
		it.idx = BONUS_CALLED;

		it.scoreStr = "+"+score;
		it.startTime = Time.time+SHOW_DELAYED;
		it.alpha = 1;

		it.posY = (int)(gi.height*START_OFFSET_Y);
		it.targetY = (int)(it.posY - gi.height*MOVING_OFFSET_Y);

		// Label and score are centered together. For example, width 1000, a 200 px label and
		// '+500' at 18.6 px per glyph give totW 274.4, txtX 362 and scoreX 562.
		float totW = txtBonus[it.idx].width*sc + it.scoreStr.Length*numWidth;
		it.txtX = (int)((gi.width - totW)/2);
		it.scoreX = (int)(it.txtX+ txtBonus[it.idx].width*sc);

		it.step = 0;

		AddNewItem(it);

	}

	public virtual void ShowBonusCycling(int score){
		
		RewardTxtInfo it = new RewardTxtInfo();
		it.idx = BONUS_CYCLING;
		
		it.scoreStr = "+"+score;
		it.startTime = Time.time+SHOW_DELAYED;
		it.alpha = 1;
		
		it.posY = (int)(gi.height*START_OFFSET_Y);
		it.targetY = (int)(it.posY - gi.height*MOVING_OFFSET_Y);
		
		float totW = txtBonus[it.idx].width*sc + it.scoreStr.Length*numWidth;
		it.txtX = (int)((gi.width - totW)/2);
		it.scoreX = (int)(it.txtX+ txtBonus[it.idx].width*sc);
		
		it.step = 0;
		
		AddNewItem(it);
		
	}

	public virtual void ShowBonusBoom(int score){
		
		RewardTxtInfo it = new RewardTxtInfo();
		it.idx = BONUS_BOOM;
		
		it.scoreStr = "+"+score;
		it.startTime = Time.time+SHOW_DELAYED;
		it.alpha = 1;
		
		it.posY = (int)(gi.height*START_OFFSET_Y);
		it.targetY = (int)(it.posY - gi.height*MOVING_OFFSET_Y);
		
		float totW = txtBonus[it.idx].width*sc + it.scoreStr.Length*numWidth;
		it.txtX = (int)((gi.width - totW)/2);
		it.scoreX = (int)(it.txtX+ txtBonus[it.idx].width*sc);
		it.step = 0;
		
		AddNewItem(it);
		
	}

	public virtual void ShowBonusSpecialBall(int score){
		
		RewardTxtInfo it = new RewardTxtInfo();
		it.idx = BONUS_SPECIALBALL;
		
		it.scoreStr = "+"+score;
		it.startTime = Time.time+SHOW_DELAYED;
		it.alpha = 1;
		
		it.posY = (int)(gi.height*START_OFFSET_Y);
		it.targetY = (int)(it.posY - gi.height*MOVING_OFFSET_Y);
		
		float totW = txtBonus[it.idx].width*sc + it.scoreStr.Length*numWidth;
		it.txtX = (int)((gi.width - totW)/2);
		it.scoreX = (int)(it.txtX+ txtBonus[it.idx].width*sc);
		
		it.step = 0;
		
		AddNewItem(it);
	}

	public virtual void ShowBonusMagicBall(int score){
		
		RewardTxtInfo it = new RewardTxtInfo();
		it.idx = BONUS_MAGICBALL;
		
		it.scoreStr = "+"+score;
		it.startTime = Time.time+SHOW_DELAYED;
		it.alpha = 1;
		
		it.posY = (int)(gi.height*START_OFFSET_Y);
		it.targetY = (int)(it.posY - gi.height*MOVING_OFFSET_Y);
		
		float totW = txtBonus[it.idx].width*sc + it.scoreStr.Length*numWidth;
		it.txtX = (int)((gi.width - totW)/2);
		it.scoreX = (int)(it.txtX+ txtBonus[it.idx].width*sc);
		
		it.step = 0;
		
		AddNewItem(it);
		
	}

	public virtual void ShowBonusCombo(int score,int combo){
		
		RewardTxtInfo it = new RewardTxtInfo();
		it.idx = BONUS_COMBO;
		
		it.scoreStr = "+"+score;
		// The trailing space widens the combo field by one slot; DrawBonusCombo skips it but still
		// advances x.
		it.comboStr = ""+combo+" ";

		it.startTime = Time.time+SHOW_DELAYED;
		it.alpha = 1;
		
		it.posY = (int)(gi.height*START_OFFSET_Y);
		it.targetY = (int)(it.posY - gi.height*MOVING_OFFSET_Y);
		
		float totW = comboNumWidth*it.comboStr.Length + txtBonus[it.idx].width*sc + it.scoreStr.Length*numWidth;

		it.txtX = (int)((gi.width - totW)/2);
		it.scoreX = (int)(it.txtX+comboNumWidth*it.comboStr.Length + txtBonus[it.idx].width*sc);
		
		it.step = 0;
		
		AddNewItem(it);
		
	}

	public virtual void ClearAll(){
		items.Clear();
	}

	public virtual void Update(){
		
		if(items.Count < 1)
			return;

		for(int i=0; i<items.Count; i++){
			
			RewardTxtInfo it = (RewardTxtInfo)items[i];
			
			if(it.startTime <= Time.time){	//보일때
				
				int s = it.step;
				
				if(s == 0){	//Y로 움직임
					
					// Eases from the current posY. Once elapsed*2 reaches 1 after 0.5 s, the
					// clamped Lerp returns targetY exactly, which the equality check needs.
					it.posY = (int)Mathf.Lerp(it.posY,it.targetY,(Time.time-it.startTime)*2);
					
					if(it.posY == it.targetY){	
						it.step=1;
						it.startTime = Time.time;
					}
					
				} else if(s == 1){	//대기..
					
					if(Time.time-it.startTime > 0.8f){
						it.step=2;
						it.startTime = Time.time;
					}
					
				}else if(s == 2){	//사라짐
					
					// Fades over 0.25 s; alpha reaches exactly 0, and the check below then removes
					// the item.
					it.alpha = Mathf.Lerp(1,0,(Time.time-it.startTime)*4);
				}
				
				if(it.alpha == 0){	//다 사라지면,
					items.RemoveAt(i);
					i = 0;
				}
				
			}
		}

	}

	public virtual void DrawGUI(){
		
		if(items.Count < 1)
			return;
		
		foreach(RewardTxtInfo it in items){
			
			if(it.startTime <= Time.time){	//보일때
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, it.alpha);

				//콤보
				if(!string.IsNullOrEmpty(it.comboStr) && it.comboStr.Length > 0){
					// Combo items draw their digits first, then the label shifted right by the
					// width of the combo field.
					DrawBonusCombo(it);

					GUI.DrawTexture(new Rect(it.txtX+comboNumWidth*it.comboStr.Length,
										it.posY,
										txtBonus[it.idx].width*sc,
										txtBonus[it.idx].height*sc
										),txtBonus[it.idx]);

				}else{					//일반 보상
					GUI.DrawTexture(new Rect(it.txtX,
											it.posY,
											txtBonus[it.idx].width*sc,
											txtBonus[it.idx].height*sc
											),txtBonus[it.idx]);
				}
				DrawBonusScoreTxt(it);
			}
		}

		// Resets alpha so the last item's fade does not carry into other GUI drawing.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		
	}

	// 콤보 숫자 (fontB, 공백은 건너뜀).
	public virtual void DrawBonusCombo(RewardTxtInfo it){

		float x = it.txtX;
		for(int i=0; i<it.comboStr.Length; i++){
			// Subtracting 48 maps '0' to '9' onto glyphs 0 to 9; the space falls outside that
			// range and is not drawn.
			int c = it.comboStr[i]-48;
			if(c >= 0 && c < fontB.Length)
				GUI.DrawTexture(new Rect(x, it.posY+comboNumAdjustY, fontB[c].width*sc, fontB[c].height*sc), fontB[c]);
			x += comboNumWidth;
		}
	}

	// 점수 "+숫자" (fontG, '+'는 마지막 글자 10번).
	public virtual void DrawBonusScoreTxt(RewardTxtInfo it){

		// Combo items align the score with the combo label's vertical offset.
		int adjustY = string.IsNullOrEmpty(it.comboStr) ? numAdjustY : comboNumAdjustY;
		float x = it.scoreX;
		for(int i=0; i<it.scoreStr.Length; i++){
			int c = (it.scoreStr[i] == '+') ? 10 : it.scoreStr[i]-48;
			GUI.DrawTexture(new Rect(x, it.posY+adjustY, fontG[c].width*sc, fontG[c].height*sc), fontG[c]);
			x += numWidth;
		}
	}

	public virtual void Main(){

	}


}
