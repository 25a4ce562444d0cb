// PIP 캐릭터 관련
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the batter shown in the PIP view. It plays swing, called and idle animations, moves and
/// launches the PIP ball, shows hit particle effects at the ball, and tells the PIP camera which
/// event to play through SendMessage. The effect objects are created in Awake and are kept at y
/// -50000 when not in use.
/// </summary>
[Serializable]
public class pip_char_controller : MonoBehaviour 
{
	// 공격 동작관련 - 모션 <- 서버에서 던지는 방향
	public static string aniSwing = "hit01";
	public static string aniSwingHigh = "hit05";
	public static string aniSwingLow = "hit04";
	public static string aniSwingIdle = "hit02";
	public static string aniSwingEndure = "hit03"; // 몸으로 버티는건 좌우 공용으로 사용한다.
	
	/// <summary>
	/// PlayCalledMotion turns a direction index into one of these clips. For a left-handed hitter
	/// 0, 1 and 2 map to these three in order; for a right-handed hitter the mapping is mirrored.
	/// </summary>
	public static string aniCalledLeft = "hr01"; // =>서버: 왼쪽 방향
	public static string aniCalledCenter = "hr02"; // =>서버: 가운데
	public static string aniCalledRight = "hr03"; // =>서버: 오른쪽
	
	// 상태관련.
	public static string aniStandIdle = "main01";
	public static string aniWatch = "main02";
	public static string aniOpenning = "main05";
	public static string aniIdle = "ready01";
	public static string aniReady = "ready02";
	public static string aniReady2Idle = "ready03";
	public static string aniPrepare = "ready04";
	public static string aniAngry = "ready05";
	/// <summary>
	/// The swing coroutines wait this long after starting the swing clip before they move or launch
	/// the ball. HitMiddleMotion also freezes the swing clip at this time.
	/// </summary>
	public static float SWING_TIME = 0.167f; // 공치는 타이밍 경과시간(스윙모션이 들어가고 번이 뒤로 돌아간 시간 : 17프레임 경과시간)
	
	// VS게임 버전 PIP동작
	private int		state;
	
	// 각종 이펙트 효과들
	public HitEffectSet[] hitEffects;
	
	private game_info gi;
	private char_controller cc;
	
	/// <summary>
	/// Values of state. OnPitching moves it from idle to ready, and OnBallPosShow moves it from
	/// ready back to idle. The swing coroutines set swing, and PlayCalledMotion sets called and
	/// then idle. ResetMotion and ReturnReadyMotion set idle.
	/// </summary>
	public static int CS_IDLE = 0;
	public static int CS_READY = 1;
	public static int CS_SWING = 2;
	public static int CS_CALLED = 3;

	/// <summary>
	/// These levels index hitEffects; HIT_LV_MAX (5) is the array size, so valid levels are 0 to 4.
	/// </summary>
	public static int HIT_LV_GRAZE = 0;
	public static int HIT_LV_LIGHT = 1;
	public static int HIT_LV_NORMAL = 2;
	public static int HIT_LV_GOOD = 3;
	public static int HIT_LV_STRONG = 4;
	public static int HIT_LV_MAX = 5;
	
	public static int BALL_EFFECT_HURRICANE = 0;
	public static int BALL_EFFECT_SNAKE = 1;
	public static int BALL_EFFECT_VVF = 2;
	public static int BALL_EFFECT_MAX = 3;
	
	/// <summary>
	/// Start sets this from gi.pitcherInfo.leftHitter. It decides whether PlayCalledMotion mirrors
	/// the direction.
	/// </summary>
	public bool isLeftHitter = false;
	private GameObject aniObj;
	
	// 스트롱히트 이벤트 관련
	public GameObject ballPosDummy;
	private GameObject curBallObj;
	private GameObject ballMaster;
	/// <summary>
	/// Set to true just before a cut-scene camera message and cleared only by OnCutSceneComplete.
	/// The strong-hit branches of RandomLaunchBall poll it every frame, so if the camera never
	/// calls back, that coroutine never reaches ForcedHit.
	/// </summary>
	private bool isCutScene = false;
	private GameObject mainCameraObj;
	
	// 스트롱히트 긴급 이펙트
	private GameObject effStrongBallTrail;
	
	/// <summary>
	/// Added to ball Y positions in the swing methods. For example, a server beginPos.y of 2
	/// becomes 100002, and a newly created ball starts at 101000.
	/// </summary>
	private int pipY = 100000;

	// 기본적인 초기화
	public virtual void Awake()
	{
		// In hidden mode Awake returns before creating any effects and leaves hitEffects null.
		// ParticleEmittersOff and ReleaseRes check for that null.
		pip_controller pc = (pip_controller) GameObject.Find("PIP/PIPCamera").GetComponent(typeof(pip_controller));
		if (pc && pc.IsHiddenMode ()) return;
		// Each of the five entries is built the same way: load the prefab, instantiate it at y
		// -50000, and collect its child ParticleEmitters so ParticleEmitterOn/Off can switch them
		// as a group.
		hitEffects = new HitEffectSet[HIT_LV_MAX];

		// 팅긴 보정 이펙트
		GameObject g = (GameObject) Resources.Load("effect_lo/hit_1_effect", typeof(GameObject));
		hitEffects[HIT_LV_GRAZE] = new HitEffectSet();
		hitEffects[HIT_LV_GRAZE].obj = (GameObject) Instantiate(g, new Vector3(0, -50000, 0), Quaternion.identity);
		Component[] cList = hitEffects[HIT_LV_GRAZE].obj.GetComponentsInChildren(typeof(ParticleEmitter));
		hitEffects[HIT_LV_GRAZE].emitters = new ParticleEmitter[cList.Length];
		for (int i=0; i<cList.Length; i++) hitEffects[HIT_LV_GRAZE].emitters[i] = (ParticleEmitter) cList[i].particleEmitter;
		
		// 일반 타격1 이펙트
		g = (GameObject) Resources.Load("effect_lo/hit_2_effect", typeof(GameObject));
		hitEffects[HIT_LV_LIGHT] = new HitEffectSet();
		hitEffects[HIT_LV_LIGHT].obj = (GameObject) Instantiate(g, new Vector3(0, -50000, 0), Quaternion.identity);
		cList = hitEffects[HIT_LV_LIGHT].obj.GetComponentsInChildren(typeof(ParticleEmitter));
		hitEffects[HIT_LV_LIGHT].emitters = new ParticleEmitter[cList.Length];
		for (int i=0; i<cList.Length; i++) hitEffects[HIT_LV_LIGHT].emitters[i] = (ParticleEmitter) cList[i].particleEmitter;

		// 일반 타격 이펙트
		g = (GameObject) Resources.Load("effect_lo/hit_3_effect", typeof(GameObject));
		hitEffects[HIT_LV_NORMAL] = new HitEffectSet();
		hitEffects[HIT_LV_NORMAL].obj = (GameObject) Instantiate(g, new Vector3(0, -50000, 0), Quaternion.identity);
		cList = hitEffects[HIT_LV_NORMAL].obj.GetComponentsInChildren(typeof(ParticleEmitter));
		hitEffects[HIT_LV_NORMAL].emitters = new ParticleEmitter[cList.Length];
		for (int i=0; i<cList.Length; i++) hitEffects[HIT_LV_NORMAL].emitters[i] = (ParticleEmitter) cList[i].particleEmitter;
	
		// 우수타격 이펙트
		g = (GameObject) Resources.Load("effect_lo/hit_4_effect", typeof(GameObject));
		hitEffects[HIT_LV_GOOD] = new HitEffectSet();
		hitEffects[HIT_LV_GOOD].obj = (GameObject) Instantiate(g, new Vector3(0, -50000, 0), Quaternion.identity);
		cList = hitEffects[HIT_LV_GOOD].obj.GetComponentsInChildren(typeof(ParticleEmitter));
		hitEffects[HIT_LV_GOOD].emitters = new ParticleEmitter[cList.Length];
		for (int i=0; i<cList.Length; i++) hitEffects[HIT_LV_GOOD].emitters[i] = (ParticleEmitter) cList[i].particleEmitter;

		// 강타 이펙트
		g = (GameObject) Resources.Load("effect_lo/hit_4_effect", typeof(GameObject));
		// Uses the same prefab as the good level but is a separate instance, so
		// ShowHitEffectStrong can move it without disturbing the good effect.
		hitEffects[HIT_LV_STRONG] = new HitEffectSet();
		hitEffects[HIT_LV_STRONG].obj = (GameObject) Instantiate(g, new Vector3(0, -50000, 0), Quaternion.identity);
		cList = hitEffects[HIT_LV_STRONG].obj.GetComponentsInChildren(typeof(ParticleEmitter));
		hitEffects[HIT_LV_STRONG].emitters = new ParticleEmitter[cList.Length];
		for (int i=0; i<cList.Length; i++) hitEffects[HIT_LV_STRONG].emitters[i] = (ParticleEmitter) cList[i].particleEmitter;
		
		// 스트롱이벤트 시의 트레일
		effStrongBallTrail = (GameObject) Resources.Load("effect_lo/ball_trail", typeof(GameObject));
		// This instance is never shown itself. StrongBallTrail clones it for each ball.
		effStrongBallTrail = (GameObject) Instantiate(effStrongBallTrail, new Vector3(0, -50000, 0), Quaternion.identity);
	}

	/// <summary>
	/// Destroys every effect object and then nulls the array, so the null checks in
	/// ParticleEmittersOff skip the effects after release.
	/// </summary>
	public virtual void ReleaseRes(){
		if (hitEffects != null) {
			foreach (var hhe in hitEffects) Destroy (hhe.obj);

		}
		hitEffects = null;

	}

	// Use this for initialization
	public virtual void Start ()
	{
		mainCameraObj = GameObject.FindWithTag("PIPCamera");
		// gi is first set here, so ParticleEmittersOff can only run after Start. Calling it from
		// Awake would dereference a null gi.
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		// ballMaster is the template cloned when no tagged PIP ball exists at swing time.
		ballMaster = GameObject.Find("ball_l");

		// 좌타자
		isLeftHitter = gi.pitcherInfo.leftHitter;
		mainCameraObj.SendMessage ("OnLeftHitter", isLeftHitter);
		
		ParticleEmittersOff();
	}
	
	// 버텍스 이펙트를 꺼버린다.
	public virtual void ParticleEmittersOff()
	{
		if (hitEffects == null) return;
		gi.ParticleEmitterOff(hitEffects[HIT_LV_GRAZE].emitters);
		gi.ParticleEmitterOff(hitEffects[HIT_LV_LIGHT].emitters);
		gi.ParticleEmitterOff(hitEffects[HIT_LV_NORMAL].emitters);
		gi.ParticleEmitterOff(hitEffects[HIT_LV_GOOD].emitters);
		gi.ParticleEmitterOff(hitEffects[HIT_LV_STRONG].emitters);
	}
	
	// 애니메이션 오브젝트
	public virtual void SetAniObj(GameObject obj)
	{
		// Must be called before any animation method, because they all use aniObj. ballPosDummy
		// becomes the first child Transform whose name contains "Ball_Dummy"; if no child matches,
		// it keeps its old value.
		aniObj = obj;
		
		// 공 더미 위치 포착
		Component[] cList = obj.GetComponentsInChildren(typeof(Transform));
		foreach(Component c in cList) {
			if(c.name.IndexOf("Ball_Dummy") >= 0) {
				ballPosDummy = c.gameObject;
				break;
			}
		}
	}
	
	// 스트롱히트
	public virtual IEnumerator PIPRandomHit(Vector3 fh) {
		// 스윙 애니메이션
		PlaySwingMotion();
		// The ball is looked up before the wait, so a ball tagged PIPBall during the wait is not
		// seen.
		curBallObj = GameObject.FindWithTag("PIPBall");
		state = CS_SWING;
		yield return new WaitForSeconds(SWING_TIME);
		
		mainCameraObj.SendMessage("SetBallObj", curBallObj);
		// The integer Random.Range excludes its upper bound, so rndNum is 0 or 1, and exactly one
		// of the two camera events runs.
		int rndNum = UnityEngine.Random.Range(0, 2);
		
		if(rndNum == 0) {
			// 카메라 리드샷
			SendMessage("ShowHitEffect", HIT_LV_GOOD);
			mainCameraObj.SendMessage("BeginEventStrong", fh);
		}
		else if(rndNum == 1) {
			// 컷씬으로 뒤로가는 스윙
			isCutScene = true;
			mainCameraObj.SendMessage("CloseUpSwing", fh);
		}
		
		// With a ball present, the ball is placed at y pipY+150 and forced along fh. Without one,
		// no hit happens and the camera is told to restore itself instead.
		if(curBallObj) {
			curBallObj.transform.position = new Vector3(0, pipY + 150, 0);
			curBallObj.SendMessage("ForcedHit", fh);
		}
		else {
			mainCameraObj.SendMessage("RestoreCamera");		
		}
	}
	
	public virtual IEnumerator OnRecvSwing(VSSwingInfo si) {
		
		// 스윙 애니메이션
		PlaySwingMotion();
		curBallObj = GameObject.FindWithTag("PIPBall");
		state = CS_SWING;
		yield return new WaitForSeconds(SWING_TIME);
		
		// 없으면 만들어준다.
		if(!curBallObj) {
			// Creates a ball from ballMaster: drops its shadow component, switches it to PIP mode,
			// then names and tags it so that later FindWithTag("PIPBall") calls find it.
			curBallObj = (GameObject) Instantiate(ballMaster, new Vector3(0, pipY + 1000, 0), Quaternion.identity);
			Destroy(curBallObj.GetComponent(typeof(ball_shadow)));
			curBallObj.SendMessage("InitPIPMode");
			curBallObj.name = "ball PIP";
			curBallObj.tag = "PIPBall";
		}
		
		// 공 날린다 : 서버로부터 받은 정보로
		si.beginPos.y = si.beginPos.y + pipY;
		// The ball starts at the server position, shifted up by pipY.
		curBallObj.transform.position = si.beginPos;
		
		
		// 이게 multithread 프로그래밍과 다를 바 없다.. 물론 이게 더 쉬워서 좋긴 하지만.
		yield return StartCoroutine(RandomLaunchBall(si.result, si.eventID, si.force)); 
	
	}
	

	/// <summary>
	/// Hidden-mode variant of OnRecvSwing. It plays no animation, sends no camera event and shows
	/// no effect; after the same delay it only places the ball and calls ForcedHit.
	/// </summary>
	public virtual IEnumerator OnRecvSwingHidden(VSSwingInfo si) {
		
		// PIP가 은폐모드인 경우는 스윙을 하지 않는다.
		curBallObj = GameObject.FindWithTag("PIPBall");
		state = CS_SWING;
		yield return new WaitForSeconds(SWING_TIME);
		
		// 없으면 만들어준다.
		if(!curBallObj) {
			curBallObj = (GameObject)Instantiate(ballMaster, new Vector3(0, pipY + 1000, 0), Quaternion.identity);
			Destroy(curBallObj.GetComponent(typeof(ball_shadow)));
			curBallObj.SendMessage("InitPIPMode");
			curBallObj.name = "ball PIP";
			curBallObj.tag = "PIPBall";
		Debug.Log ("PIP OnRecvSwing : !curBallObj");
		}
		
		// 공 날린다 : 서버로부터 받은 정보로
		si.beginPos.y = si.beginPos.y + pipY;
		curBallObj.transform.position = si.beginPos;
		curBallObj.SendMessage("ForcedHit", si.force);
	}
	
	// 결과에 따른 공 처리
	public virtual IEnumerator RandomLaunchBall(int hitLv, int evtID, Vector3 force)
	{
		// hitLv selects the reaction. -1 is a miss and returns before ForcedHit. 0 shows the
		// normal effect, 1 the graze effect, 2 the light effect, 3 the normal effect, and each of
		// these starts its own camera event. 4 and 5 branch further on evtID. Any other level
		// skips effects and camera events but still launches the ball.
		mainCameraObj.SendMessage("SetBallObj", curBallObj);
		
		// 루즈
		if(hitLv == -1)
		{
			mainCameraObj.SendMessage("OnSwingMiss");
			yield break;
		}
		// 그레이즈
		else if(hitLv == 0)
		{
			SendMessage("ShowHitEffect", HIT_LV_NORMAL);
			// 뒤로 가는 스윙
			mainCameraObj.SendMessage("BeginEventReactionless", force);
		}
		// 팅김
		else if(hitLv == 1)
		{
			SendMessage("ShowHitEffect", HIT_LV_GRAZE);
			// 포착
			mainCameraObj.SendMessage("BeginEventFixedView", force);
		}
		// 팅김
		else if(hitLv == 2)
		{
			SendMessage("ShowHitEffect", HIT_LV_LIGHT);
			// 약간 느려지는 감
			mainCameraObj.SendMessage("BeginEventLight", force);
		}
		// 노멀 : 이건 노멀 스윙에 따라 변경이 될 수 있음
		else if(hitLv == 3)
		{
			SendMessage("ShowHitEffect", HIT_LV_NORMAL);
			
			mainCameraObj.SendMessage("BeginEventRandom", force);
		}
		// 강
		else if(hitLv == 5)
		{
			// For level 5, evtID 0 to 2 choose a cut-scene swing that is waited out before the
			// trail is added, and 3 shows the strong effect and starts a plain camera event. Other
			// values only launch the ball.
			int rndNum = evtID;
			
			if(rndNum == 0) {
				isCutScene = true;
				mainCameraObj.SendMessage("SpinningSwing", force);
				while(isCutScene) yield return null;
				// The trail is added after the cut scene ends and before the ForcedHit call at the
				// end of this method.
				StrongBallTrail();
			}
			else if(rndNum == 1)
			{
				isCutScene = true;
				// 일반 호출의 경우
				mainCameraObj.SendMessage("ZoomingSwing", force);
				while(isCutScene) yield return null;
				StrongBallTrail();
			}
			else if(rndNum == 2)
			{
				isCutScene = true;
				// 일반 호출의 경우
				mainCameraObj.SendMessage("EndureSwing", force);
				while(isCutScene) yield return null;
				StrongBallTrail();
			}
			else if(rndNum == 3)
			{
				SendMessage("ShowHitEffect", HIT_LV_STRONG);
				mainCameraObj.SendMessage("BeginEvent", 100);				
			}
		}
		// 우수한 타격
		else if(hitLv == 4)
		{
			// For level 4, evtID 0 shows the good effect with the strong camera event. Values 1
			// and 2 start close-up cut scenes but do not wait for them here.
			int rndNum = evtID;
			if(rndNum == 0) {
				SendMessage("ShowHitEffect", HIT_LV_GOOD);
				mainCameraObj.SendMessage("BeginEventStrong", force);
			}
			else if(rndNum == 1) {
				isCutScene = true;
				mainCameraObj.SendMessage("CloseUpSwing", force);
			}
			else if(rndNum == 2) {
				isCutScene = true;
				mainCameraObj.SendMessage("CloseUpSwingArray", force);
			}
		}
		
		// Reached by every hitLv except -1, so the ball is always launched once the reaction has
		// been chosen.
		curBallObj.SendMessage("ForcedHit", force);
	}

	// 애니메이션 플레이
	public virtual void PlaySwingMotion()
	{
		// Stop clears any clip still playing, such as ready, so the swing restarts from frame 0.
		// The queued crossfade then moves to the post-swing idle after the swing ends.
		aniObj.animation.Stop();
		aniObj.animation.Play(aniSwing);
		aniObj.animation.CrossFadeQueued(aniSwingIdle, 0.5f);
	}
	
	public virtual void PlayEndureSwingMotion()
	{
		aniObj.animation.Stop();
		aniObj.animation.Play(aniSwingEndure);
		aniObj.animation.CrossFadeQueued(aniSwingIdle, 0.5f);
	}
	
	public virtual IEnumerator PlayCalledMotion(int dir)
	{
		state = CS_CALLED;
		
		// If dir is not 0, 1 or 2, aniName stays empty.
		string aniName = string.Empty;
		
		if(isLeftHitter) { //	좌타자 일 경우.
			switch(dir)
			{
				case 0 : aniName = aniCalledLeft; break;
				case 1 : aniName = aniCalledCenter; break;
				case 2 : aniName = aniCalledRight; break;
			}
		}
		else { // 우타자일 경우 
			switch(dir)
			{
				case 0 : aniName = aniCalledRight; break;
				case 1 : aniName = aniCalledCenter; break;
				case 2 : aniName = aniCalledLeft; break;
			}
		}
		
		aniObj.animation.Play(aniName);
		while(aniObj.animation.IsPlaying(aniName)) yield return null;
		
		state = CS_IDLE;
		aniObj.animation.CrossFade(aniIdle);
	}
	
	public virtual void PlayAngryMotion()
	{
		// The angry clip blends in, and the idle clip is queued to blend in after it.
		aniObj.animation.CrossFade(aniAngry, 0.5f);
		aniObj.animation.CrossFadeQueued(aniIdle, 0.5f);
	}
	
	// 스트롱 히트 시의 트레일
	public virtual void StrongBallTrail()
	{
		if(!curBallObj) return;
		
		Component[] cList = curBallObj.GetComponentsInChildren(typeof(ParticleEmitter));
		// The ball's own emitters are switched off so that only the strong trail shows.
		foreach(Component c in cList) c.particleEmitter.enabled = false;
		
		GameObject eff = (GameObject) Instantiate(effStrongBallTrail, curBallObj.transform.position, Quaternion.identity);
		// Parenting makes the trail clone follow the ball, and it is destroyed together with the
		// ball.
		eff.transform.parent = curBallObj.transform;
	}
	
	////////////////////////////////////////////////////////////////////////////////////
	// lv : 표시할 히트 이펙트 레벨 (HIT_LV_*)
	public virtual IEnumerator ShowHitEffect(int lv) {
		// Without a ball there is no position to show the effect at, so nothing plays.
		if(!curBallObj) yield break;
		
		hitEffects[lv].obj.transform.position = curBallObj.transform.position;
		gi.ParticleEmitterOn(hitEffects[lv].emitters);
		
		// Effects stay visible for 0.7 s at graze level, 0.2 s at light level and 0.3 s at the
		// other levels, then move back to y -50000 with their emitters off.
		if (lv == HIT_LV_GRAZE) yield return new WaitForSeconds(0.7f);
		else if (lv == HIT_LV_LIGHT) yield return new WaitForSeconds(0.2f);
		else yield return new WaitForSeconds(0.3f);
		
		Vector3 pos = hitEffects[lv].obj.transform.position;
		pos.y = -50000;
		hitEffects[lv].obj.transform.position = pos;
		
		gi.ParticleEmitterOff(hitEffects[lv].emitters);
	}
	
	
	// 메이져 이벤트시는 독립적으로 처리
	public virtual IEnumerator ShowHitEffectStrong(Vector3 pos) {
		// Takes its position from the caller instead of the ball, and shows for a fixed 0.2 s. It
		// shares the strong-level instance with ShowHitEffect, so overlapping calls move the same
		// object.
		int lv = HIT_LV_STRONG; 
		hitEffects[lv].obj.transform.position = pos;
		gi.ParticleEmitterOn(hitEffects[lv].emitters);
		yield return new WaitForSeconds(0.2f);
		Vector3 p = hitEffects[lv].obj.transform.position;
		p.y = -50000;
		hitEffects[lv].obj.transform.position = p;
		gi.ParticleEmitterOff(hitEffects[lv].emitters);
	}
	
	// 컷신 처리 관련된 부분
	public virtual void OnCutSceneComplete() { isCutScene = false; }	
	public virtual void PlayAni(string aniName) { aniObj.animation.Play(aniName); }
	public virtual void PlayBlendAni(string aniName) { aniObj.animation.CrossFade(aniName, 0.3f); }
	
	public virtual void ResetMotion() {
		aniObj.animation.Play(aniIdle);
		state = CS_IDLE;
	}
	
	/// <summary>
	/// Waits for the post-swing idle clip that PlaySwingMotion queues, then blends to the ready
	/// idle. If that clip never starts, the coroutine keeps waiting.
	/// </summary>
	public virtual IEnumerator ReturnReadyMotion() {
		while(!aniObj.animation.IsPlaying(aniSwingIdle)) yield return null;
		aniObj.animation.CrossFade(aniIdle);
		state = CS_IDLE;
	}
	
	public virtual void HitMiddleMotion() {
		aniObj.animation.Play(aniSwing);
		// Sets the swing clip to the contact time with speed 0, so the pose holds at contact until
		// HitMiddleMotionClear is called.
		aniObj.animation[aniSwing].time = SWING_TIME;
		aniObj.animation[aniSwing].speed = 0;
	}
	
	public virtual void HitMiddleMotionClear()	
	{
		// Resets the clip time and speed only; the clip is not played again.
		aniObj.animation[aniSwing].time = 0;
		aniObj.animation[aniSwing].speed = 1;
	}
	
	// 각종 이벤트 후킹
	public virtual void OnPitching() {
		// A pitch only raises the bat from idle. In swing or called state it is ignored.
		if(state == CS_IDLE) {
			aniObj.animation.CrossFade(aniReady);
			state = CS_READY;
		}
	}
	
	public virtual void OnBallPosShow() {
		// Only a character still in ready state drops back to idle here.
		if(CS_READY == state) {
			aniObj.animation.Play(aniReady2Idle);
			state = CS_IDLE;
		}
	}
	
	public virtual void Main()
	{
	}
}
