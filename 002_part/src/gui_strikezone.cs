/*
 * Draws a strike-zone overlay on Unity's immediate-mode GUI: the zone image, a red pitch marker
 * and a bat cursor, all laid out in a widthStrike × heightStrike coordinate space. LoadRes must
 * run before anything else, because it loads the textures, looks up the strike camera and
 * game_info, and fixes the zone rectangle that every other method measures from. ShowStrikeZone
 * centres the bat, and SetBatPos then moves it by offsets from that rest position. The ExpandBat,
 * NormalBat and PowerBat coroutines animate the bat's size or crossfade it, and they use batState
 * to refuse overlapping runs. DrawGUI reads all of this shared state to draw, swapping its own GUI
 * matrix with game_info's.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_strikezone : MonoBehaviour{
	private Texture2D zoneImg;		//ストライクゾーンの画像
	private Texture2D ballImg;		//投げられたボールの位置を示す画像
	private Texture2D powerBatImg;		//必殺チェンジ時のバットの画像
	private Texture2D batImg;		//右バッターのバットの画像
	private Texture2D batLeftImg;		//左バッターのバットの画像
	public	bool	isShow;		//このスクリプトの表示
	private	bool	isBallShow;		//ボールの表示
	private Vector2 ballPos;		//投げられたボールの画面位置
	private Rect rcBall;		//ボールの画面矩形
	private	Camera	strikeCamera;		//ストライク系のカメラ
	private	float	scale;		//GUIの拡大率
	private	float	w;		//ストライクゾーンの横幅
	private	float	h;		//ストライクゾーンの高さ
	private	float	pow;		//選手の打撃パワー
	private	Rect	rc;		//ストライクゾーンの矩形
	private	Vector2	batPos;		//バットの位置
	private	Rect	batRc;		//バットの矩形
		private	Rect	powerBatRc;		//必殺チェンジ時のバットの矩形
	private	bool	isLeftHitter;		//左打者なら真
	private game_info gi;
	private bool isFirst = true;
	public	bool	isAutoTarget;		//auotTargetモードなら真
	public int widthStrike;			//ストライクゾーンを表示するWidth
	public int heightStrike;		//ストライクゾーンを表示するHeight
		private	float	alphaNormal = 1.0f;		//通常バットの透明度
		private	float	alphaPower = 0.0f;		//必殺バットの透明度
	private	float	expandBatWeight = 1.4f;		//バットを拡大表示する時の比率
	/// <summary>
	/// batState holds one of these five values. BAT_WAIT and BAT_WAIT_POWER mark an animation in
	/// progress, so a second ExpandBat or PowerBat call returns at once.
	/// </summary>
	public	static	int	BAT_NORMAL = 0;		//バットの表示が通常の状態
		public	static	int	BAT_EXPAND = 1;		//バットの表示が拡大する予兆の状態
		public	static int	BAT_POWER = 2;		//バットの表示が必殺でバットが確定した状態
		public	static	int	BAT_WAIT = 3;		//バットの表示が拡大又は縮小しようと補完中の状態
		public	static	int	BAT_WAIT_POWER = 4;		//バットの表示が必殺チェンジする予兆の状態
		public	int	batState = BAT_NORMAL;		//バットの表示状態用のステータス
	private	Vector3	scp;		//投球位置のスクリーン座標
	private	Vector2	bp;		//赤マークの表示座標
	private	float	ww;		//ストライクゾーンのピッチャーから見た横幅
	private	float	vw;		//投球位置の横軸の座標
	/// <summary>
	/// autoTargetPos only moves in whole pixels, so the fractional part of each step is carried
	/// here until it adds up to at least one pixel.
	/// </summary>
	private	Vector2	autoTargetBuf = new Vector2(0, 0);		//オートターゲットの移動量の端数
	private	float	mvDot;		//オートターゲットの移動量
	private	float	tempVal;		//オートターゲットの移動量の整数部
	private	Vector2	autoTargetPos;		//オートターゲットの赤マークの位置
	private	Vector3	strikePos;		//前回のボールの目標位置
	private	Vector3	scpAuto;		//オートターゲットの目標画面位置
	private	Vector3	vec3Pos = Vector3.zero;		//GUI変換の位置
	private	Quaternion	q = Quaternion.identity;		//GUI変換の回転
	private	Vector3	vec3Screen;		//GUI変換の拡大率
	public	static	float	mvDotConst = 0.02f;		//オートターゲットの移動係数
	
		public virtual	void	LoadRes(AssetBundle ab){
		zoneImg = (Texture2D)ab.Load("strikezone", typeof(Texture2D));		//ボールの座標を示す画像
		ballImg = (Texture2D)ab.Load("ballpos", typeof(Texture2D));		//ボールの座標を示す画像
		batImg = (Texture2D)ab.Load("bat", typeof(Texture2D));		//バット右打者の画像
		batLeftImg = (Texture2D)ab.Load("bat_left", typeof(Texture2D));		//バット左打者の画像
		powerBatImg = (Texture2D)ab.Load("bat_power", typeof(Texture2D));		//必殺発動時のバットの画像
		// gi is set only inside this branch, so the layout below is computed on the first LoadRes
		// only. Later calls just reload the textures.
		if (!gi){
			GameObject	obj = GameObject.Find("StrikeCamera");		//ストライクカメラの要素を参照
			strikeCamera	= (Camera)obj.GetComponent( typeof(Camera) );		//同上
			gi = (game_info)GameObject.Find("GameInfo").GetComponent( typeof(game_info) );
			scale = gi.GetScale();		//スケールを取得
		
			// With letterboxing on a screen wider than 1024, the layout uses a fixed 1024x768
			// space. SetGUIMatrix later scales that space up to the real screen.
			if (gi.IsLetterBox() && Screen.width > 1024){
				widthStrike = 1024;		//ストライクゾーンを表示するWidth
				heightStrike = 768;		//ストライクゾーンを表示するHeight
			}else{
				widthStrike = gi.widthRaw;
				heightStrike = gi.heightRaw;
			}
		
			// Both sizes are taken from the height so the zone keeps its shape. Example: with
			// 1024x768, w=184.32, h=199.68, rc.x=512-92.16=419.84 and rc.y=341.76.
			w = rc.width = heightStrike * 0.24f;		//ストライクゾーンの横幅をGUIの横幅の24%にする
			h = rc.height = heightStrike * 0.26f;		//ストライクゾーンの高さをGUIの高さの26%にする
			rc.x = widthStrike/2 - w/2;		//ストライクゾーンをGUIの中央に配置
			rc.y = heightStrike * 0.445f;		//ストライクゾーンの位置に合わせて矩形のy座標を調整
	
			// Only the width and height of rcBall are used. They offset the auto-target marker and
			// size it when it is drawn.
			rcBall = new Rect(0, 0, ballImg.width * scale, ballImg.height * scale);		//ボールの矩形の大きさは画像の大きさにGUIのスケールをかける
		
			// pow is assigned only here, so the bat tint in DrawGUI uses the value from the first
			// load.
			pow = gi.curChar.GetPower() + gi.curUser.GetPlusPow();		//パワーに合わせてスタミナが変わりかみ合わない場合があるのでストライクゾーンの表示時に保存しておく
		}
	}
	
		public	virtual	void	Start () {
			batState = BAT_NORMAL;		//バットを通常状態にする
			isFirst = true;		//フラグを立てる
		}
	
		//ストライクゾーンを表示状態に設定する
		public	virtual	void	ShowStrikeZone(){
			// Until this first call, batRc is still an empty rectangle. The check also re-centres
			// the bat whenever the current character bats from the other side.
			if (isFirst || isLeftHitter != gi.curChar.leftHitter){		//フラグが立っていたら
				isFirst = false;		//フラグを下ろす
				OnLeftHitter(gi.curChar.leftHitter);		//右打者、左打者をセットする
			}
			isShow = true;
			// The marker stays hidden until the SetBallPos coroutine places it.
			isBallShow = false;
		}
	
		//dummy バッティングカーソルを表示する
		public	virtual	void	ShowBatCursor(){
			isBallShow = false;
		}
	
		//指定した座標にバットを移動させる
		public	virtual	void	SetBatPos(Vector2 pos){
			// pos is an offset from the centred rest rectangle batRc, not an absolute position.
			// Passing (0,0) puts the bat back at the centre.
			batPos.x = batRc.x + pos.x;
			batPos.y = batRc.y + pos.y;
			// During power mode the power bat is re-centred on the normal bat's area so that both
			// move together.
			if (batState == BAT_POWER || batState == BAT_WAIT_POWER)	//必殺発動状態だったら
				powerBatRc = new Rect(batPos.x + ((batRc.width - powerBatImg.width * scale) / 2),  batPos.y +((batRc.height  - powerBatImg.height * scale) / 2),  powerBatImg.width * scale, powerBatImg.height * scale);		//必殺バットの位置も通常のバット位置に合わせる
		}
	
		//Coroutine ボールの座標を指定した場所に設定する
		public	virtual	IEnumerator	SetBallPos(BallPosParam pos){
			// If the zone was hidden during the 0.3 s wait, the marker is not shown.
			yield return new WaitForSeconds(0.3f);		//補間表示している間は待つ
			
			if (!isShow)	//ストライクゾーン閉じ中だったら赤マークを表示しない
				yield break;
		
			ballPos = ConvPosToBallPos(pos);		//ボールの位置を設定
			isBallShow = true;		//ボールを表示状態にする
		}
	
		//指定された座標から赤マークを表示する座標を返す
		public	virtual	Vector2	ConvPosToBallPos(BallPosParam pos){
			// The pitch is flipped to top-down y and scaled to the strike layout. Then its offset
			// from the layout centre is shrunk by h/heightStrike. Example: 1024x768 gives a ratio
			// of 0.26, so x=612 gives ww=133.12 and vw=159.12, and bp.x=512+26=538. The full
			// layout height likewise maps onto rc.y..rc.y+h.
			scp = strikeCamera.WorldToScreenPoint(pos.ballPos);		//投球位置をスクリーン座標に
			bp = new Vector2(scp.x, gi.heightRaw - scp.y);		//yの向きを設定し直す
			bp.x = bp.x*(widthStrike/(float)gi.widthRaw);		//ストライクゾーンの縮尺情報を設定
			bp.y = bp.y*(heightStrike/(float)gi.heightRaw);		//ストライクゾーンの縮尺情報を設定
			ww = h / (float)heightStrike * (float)widthStrike/2;		//ストライクゾーンのピッチャーから見た横幅
			vw = h / (float)heightStrike * bp.x;		//投球位置の横軸の座標
			bp.x = widthStrike/2 - (ww - vw);		//投球位置にストライクゾーンの中心位置と幅に合わせて主人公視点の座標に
			bp.y = rc.y + ( h*(bp.y/(float)heightStrike) );		//ストライクゾーンに合わせて位置調整
			// Any per-pitch adjustment is added after the mapping, in strike-layout pixels.
			if (pos.pitchData != null){
				bp.x = bp.x + pos.pitchData.adjustPos.x;
				bp.y = bp.y + pos.pitchData.adjustPos.y;
			}
			
			return bp;
		}

		//オートターゲット時の赤マークは直線移動なので毎フレーム呼ぶ
		public	virtual	void	SetBallPosForAutoTarget(Vector3 pos, float strikeWt, float wt){
			// ボールの目標位置は変動がなければ毎回の計算不要（ベクトルの時は比較不要だが、ここは　計算対象にしても支障は無い）
			if (pos != strikePos){
				// The target is converted with this object's own camera and is only recomputed
				// when it changes. It is then shifted by half the marker size so it matches the
				// top-left corner that DrawGUI draws at autoTargetPos.
				scpAuto = camera.WorldToScreenPoint(pos);
				scpAuto.y = gi.heightRaw -scpAuto.y;	// yの向きを、screenpoyintででのy の向きに合わせる 
				scpAuto.x = scpAuto.x*(widthStrike/(float)gi.widthRaw);
				scpAuto.y = scpAuto.y*(heightStrike/(float)gi.heightRaw);
			
				// zにはカメラからの距離が入っているだけなので、不要さんです。　　　
				scpAuto.x -= rcBall.width*0.5f;		//ボールの位置に合わせて画面の位置を調整
				scpAuto.y -= rcBall.height*0.5f;
				strikePos = pos;		//ストライクの位置を記録
			}	
		
			mvDot = Time.deltaTime * heightStrike * mvDotConst;		//１秒あたりのdot数
			
			// Each axis closes 2% of the remaining gap per call, so the motion eases out and
			// depends on how often it is called. Example: a gap of 120 gives 2.4, so 2 px are
			// moved and 0.4 is kept. Gaps under 50 px need several calls per pixel.
			if (autoTargetPos.x < scpAuto.x){
				mvDot = (scpAuto.x - autoTargetPos.x) * mvDotConst;
				autoTargetBuf.x += mvDot;
				if (autoTargetBuf.x > 1.0f){
					tempVal = autoTargetBuf.x - autoTargetBuf.x % 1.0f;
					autoTargetPos.x += tempVal;
					autoTargetBuf.x -= tempVal;
				}
			}else if (autoTargetPos.x > scpAuto.x ){
				mvDot = (autoTargetPos.x - scpAuto.x) * mvDotConst;
				autoTargetBuf.x -= mvDot;
				if (autoTargetBuf.x < -1.0f){
					// C#'s % keeps the sign of the dividend. So -2.3 % 1 = -0.3, tempVal = -2, the
					// marker moves -2 px and -0.3 is kept.
					tempVal = autoTargetBuf.x - autoTargetBuf.x % 1.0f;
					autoTargetPos.x += tempVal;
					autoTargetBuf.x -= tempVal;
				}
			}
	
			// The vertical axis follows the same stepping as the horizontal one.
			if (autoTargetPos.y < scpAuto.y){
				mvDot = (scpAuto.y - autoTargetPos.y) * mvDotConst;
				autoTargetBuf.y += mvDot;
				if (autoTargetBuf.y > 1.0f){
					tempVal = autoTargetBuf.y - autoTargetBuf.y % 1.0f;
					autoTargetPos.y += tempVal;
					autoTargetBuf.y -= tempVal;
				}
			}else if (autoTargetPos.y > scpAuto.y){
				mvDot = (autoTargetPos.y - scpAuto.y) * mvDotConst;
				autoTargetBuf.y -= mvDot;
				if (autoTargetBuf.y < -1.0f){
					tempVal = autoTargetBuf.y - autoTargetBuf.y % 1.0f;
					autoTargetPos.y += tempVal;
					autoTargetBuf.y -= tempVal;
				}
			}
		}
	
		//バットの矩形を取得
		public	virtual	Rect	GetBatRect(){
			// Outside power mode, the bat rectangle is grown by half the marker height above and
			// below.
			return (batState == BAT_POWER || batState == BAT_WAIT_POWER) ? 
				powerBatRc :
				new Rect(batPos.x, batPos.y - ballImg.height * scale * 0.5f, batRc.width, batRc.height + ballImg.height * scale);		//バットとボールを合体させた矩形を返す
		}
	
		//バットのy座標から振る高さを取得する
		public	virtual	int	GetSwingHeight(){
			// Screen y grows downward, so 0 is the top quarter of the zone, 1 the middle half and
			// 2 the bottom quarter. Example: with rc.y=341.76 and height 199.68, the limits are
			// 391.68 and 491.52, and a centre exactly on 491.52 still gives 1.
			float	st = batPos.y + batRc.height/2;		//バットの中心位置のy座標を取得しておく
			return st < rc.y + (rc.height * 0.25f) ? 0 : st <= rc.y + (rc.height * 0.75f) ? 1 : 2;		//バットの中心位置がストライクゾーンの何処にあるかで、高さの情報を返す
		}
		
		//赤マークの座標を返す
		public	virtual	Vector2	GetBallPos(){
			return ballPos;
		}
	
		//ストライクゾーンの矩形を返す
		public	virtual	Rect GetRect(){
			return rc;
		}
	
		//ストライク・ボールの座標系の表示を終了
		public	virtual	IEnumerator	HideStrikeZone(){
			// HideStrikeZoneImmediately and OnHit clear the same flag without this 0.5 s delay.
			yield return new WaitForSeconds(0.5f);		//必要あるか謎だが
			isShow = false;
		}
	
		//ストライクゾーンを消す、遅延不要なら
		public	virtual	void	HideStrikeZoneImmediately(){
			isShow = false;
		}
	
		//バットを振った時に対する処理
		public	virtual	void	OnHit(){
			isShow = false;
		}
	
		//オートターゲット時の設定を行う
		public	virtual	void	SetAutoTarget (bool sel){
			isAutoTarget = sel;		//true=オートターゲットフラグON
		}

		//バット矩形の大きさの取得
		public	virtual	Rect	GetDefaultBatSize(){
			Rect	rc = new Rect();
			// The size grows linearly with the contact sum and is not clamped here. Example:
			// hp=125 gives 0.85+2×0.5 = 1.85 × the texture size × scale, and hp=250 gives 2.85×.
			int 	hp = gi.GetCurContactSum();
			rc.width = batImg.width * scale * 0.85f;			//80%の0.85は我ながら段差にワンクッション位　置くのが見栄え良くて通した調整
			rc.height = batImg.height * scale * 0.85f;
			rc.width += batImg.width * scale * 2 * (hp / 250f) ;		//コンタクトのパラメータをぬり合成する。
			rc.height += batImg.height * scale * 2 * (hp / 250f) ;		//最大2倍くらいの拡大率に
			return rc;
		}
	
		//左打者状態を切り替えた時に左右位置情報をセットする
		public	virtual	void	OnLeftHitter(bool h){
			isLeftHitter = h;
			ResetBatPos();
		}

		//左右変更時や表示時
		public	virtual	void	ResetBatPos(){
			// Both branches compute the same rectangle. The batting side only changes which
			// texture DrawGUI picks.
			if (isLeftHitter){		//左バッターの場合は、画像の左右を反転
				batRc = GetDefaultBatSize();
				batRc.x = rc.x + (rc.width/2) - (batRc.width/2);
				batRc.y = rc.y + (rc.height/2) - (batRc.height/2);
			}else{		//右バッターの場合は、反転を元に戻し出力
				batRc = GetDefaultBatSize();
				batRc.x = rc.x + (rc.width/2) - (batRc.width/2);
				batRc.y = rc.y + (rc.height/2) - (batRc.height/2);
			}
		
			batPos.x = batRc.x;
			batPos.y = batRc.y;
		
			// The auto-target marker restarts at the zone centre, stored as its top-left corner.
			autoTargetPos.x = rc.x + (rc.width/2) - (rcBall.width/2);
			autoTargetPos.y = rc.y + (rc.height/2) - (rcBall.height/2);
		}
	
		//Coroutine バットを拡大
		public	virtual	IEnumerator	ExpandBat(){
			// Lerp with t=elapsed×2.5 reaches its end at 0.4 s and clamps there, so the width
			// meets the target exactly and the loop ends. Each frame re-centres the bat, which
			// discards any SetBatPos offset.
			if (batState == BAT_EXPAND || batState == BAT_WAIT || batState == BAT_WAIT_POWER)
				yield break;
			
			batState = BAT_WAIT;
			float	st = Time.time;
			Rect	sz = GetDefaultBatSize();
			Vector2	targetBatSize = new Vector2(sz.width * expandBatWeight, sz.height * expandBatWeight);
			while (batRc.width < targetBatSize.x){
				batRc.width = Mathf.Lerp(sz.width, targetBatSize.x, (Time.time - st) * 2.5f);
				batRc.height = Mathf.Lerp(sz.height, targetBatSize.y, (Time.time - st) * 2.5f);
				batRc.x = rc.x + (rc.width/2) - (batRc.width/2);
				batRc.y = rc.y + (rc.height/2) - (batRc.height/2);
				batPos.x = batRc.x;
				batPos.y = batRc.y;
				yield return null;
			}
			batState = BAT_EXPAND;
		}
	
		//Coroutine バットを元の大きさに戻す
		public	virtual	IEnumerator	NormalBat(){
			// Only BAT_EXPAND and BAT_POWER change anything here; other states leave the bat as it
			// is. Shrinking mirrors ExpandBat over 0.4 s.
			if (batState == BAT_EXPAND){		//拡大している時
				batState = BAT_WAIT;
				float	st = Time.time;
				Rect	sz = GetDefaultBatSize();
				Vector2	targetBatSize = new Vector2(sz.width, sz.height);
				while (batRc.width > targetBatSize.x){
					batRc.width = Mathf.Lerp(sz.width * expandBatWeight, targetBatSize.x, (Time.time - st) * 2.5f);
					batRc.height = Mathf.Lerp(sz.height * expandBatWeight, targetBatSize.y, (Time.time - st) * 2.5f);
					batRc.x = rc.x + (rc.width/2) - (batRc.width/2);
					batRc.y = rc.y + (rc.height/2) - (batRc.height/2);
					batPos.x = batRc.x;
					batPos.y = batRc.y;
					yield return null;
				}
				batState = BAT_NORMAL;
			
			}else if (batState == BAT_POWER){		//必殺バットを出力中だったら
				// This crossfades back to the normal bat over 0.5 s (t=elapsed×2). powerBatRc is
				// left as it is.
				batState = BAT_WAIT_POWER;
				float	st = Time.time;
				alphaPower = 1.0f;
				alphaNormal = 0.0f;
				while (alphaNormal < 1.0f){
					alphaPower = Mathf.Lerp(1f, 0f, (Time.time - st) * 2);
					alphaNormal = Mathf.Lerp(0f, 1f, (Time.time - st) * 2);
					yield return null;
				}
				batState = BAT_NORMAL;
			}
		}
	
		//Coroutine 必殺時のバットに置き換え
		public	virtual	IEnumerator	PowerBat(){
			// The fade lasts 0.5 s. While batState is BAT_WAIT_POWER, SetBatPos keeps powerBatRc
			// updated, and the final rectangle is set from batPos once the fade ends.
			if (batState == BAT_POWER || batState == BAT_WAIT || batState == BAT_WAIT_POWER)		//毎フレームで呼ばれると処理が重いので制御のためにちょっと小細工
				yield break;
		
			batState = BAT_WAIT_POWER;
			float	st = Time.time;
			alphaPower = 0f;
			alphaNormal = 1f;
			while (alphaPower < 1f){
				alphaPower = Mathf.Lerp(0f, 1f, (Time.time - st) * 2);
				alphaNormal = Mathf.Lerp(1f, 0f, (Time.time - st) * 2);
				yield return null;
			}
			
			powerBatRc = new Rect(batPos.x + ((batRc.width - powerBatImg.width * scale) / 2),  batPos.y +((batRc.height  - powerBatImg.height * scale) / 2),  powerBatImg.width * scale, powerBatImg.height * scale);
		
			batState = BAT_POWER;
		}
	
		//カーソルを配置するGUIの変換処理
		public	virtual	void	SetGUIMatrix(){
			if (!gi.IsLetterBox())
				return;		//Letterboxを使用していなかったら通常のGUI表示
		
			if (Screen.width <= 1024)		//1024以下の場合は通常のGUI設定
				return;
		
			//Letterboxの場合は1024x768規格なので、1024x768に対応した大きさにGUIを変更する
			vec3Screen.x = (float)Screen.width / 1024;
			vec3Screen.y = (float)Screen.height / 768;
			vec3Screen.z = 1;
			GUI.matrix = Matrix4x4.TRS(vec3Pos, q, vec3Screen);
		}
	
		//GUIの拡大処理を解除
		public	virtual	void	SetGUIMatrixRestore(){
			if (!gi.IsLetterBox())
				return;
		
			if (Screen.width <= 1024)
				return;
		
			// The identity matrix puts GUI coordinates back to raw screen pixels.
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		}
	
		//設定を反映させてGUIを出力する
		public	virtual	void	DrawGUI(){
			if (isShow){		//表示中だったら
				// game_info's matrix is undone first so this layout's matrix applies alone. The
				// end of the method reverses this, even when the zone is hidden.
				gi.SetGUIMatrixRestore();
				SetGUIMatrix();
				GUI.DrawTexture(rc, zoneImg);		//ストライクゾーンを出力
		
				// In auto-target mode the fixed marker is never drawn. The moving marker is drawn
				// together with the bat instead.
				if (isBallShow && !isAutoTarget){		//投球の赤マーク表示中だったら
					GUI.DrawTexture(new Rect(ballPos.x-(ballImg.width * scale / 2), ballPos.y-(ballImg.height * scale / 2), ballImg.width * scale, ballImg.height * scale), ballImg);		//赤マーク出力
				}else{
					if (isAutoTarget)		//オートターゲットの時
						GUI.DrawTexture(new Rect(autoTargetPos.x, autoTargetPos.y, rcBall.width, rcBall.height), ballImg);
					if (batState == BAT_EXPAND)
						GUI.color = new Color(0.7f, 0.7f, 1f);		//拡大予兆の時は淡青色
					else if (batState == BAT_WAIT_POWER){		//必殺が入れ替わっている最中は通常バットと必殺バットのalpha値をずらして同時表示に見せる
						Color	col = GUI.color;
						col.a = alphaPower;		//必殺バットを出力
						GUI.color = col;
						GUI.DrawTexture(powerBatRc, powerBatImg);
						col = GUI.color;
						col.a = alphaNormal;
						GUI.color = col;
					}else if (batState == BAT_POWER){		//必殺バット中だったら
						Color	col = GUI.color;
						col.a = alphaPower;		//必殺バットを表示
						GUI.color = col;
						GUI.DrawTexture(powerBatRc, powerBatImg);
					}
			
					if (batState != BAT_POWER){		//必殺バットを出力中じゃなかったら
						// pow=0 keeps the texture's own colours, pow=30 halves green and blue, and
						// pow=60 leaves only the red channel.
						float	st = 1f - (pow / 60.0f);		//パワーに合わせて、黄色→赤にバットを染める
						Color	col = GUI.color;
						col.g = st;		//パワーが50の時 st=0.1666667→赤度6割(設定の差による)
						col.b = st;
						GUI.color = col;
						if (isLeftHitter)		//左バッターの時は展開場所を反転
							GUI.DrawTexture(new Rect(batPos.x, batPos.y, batRc.width, batRc.height), batLeftImg);
						else
							GUI.DrawTexture(new Rect(batPos.x, batPos.y, batRc.width, batRc.height), batImg);
					}
				}
		
				// The colour is reset so later GUI drawing is neither tinted nor faded.
				GUI.color = Color.white;
			}
		
			SetGUIMatrixRestore();
			gi.SetGUIMatrix();
		
		}
	
	public	virtual	void	Main () {
	}
}
