/*
 * Drives the batter character in a batting game. It plays the batter's animation clips, turns a
 * swing's timing and bat position into a hit level and a launch force, and stages the matching
 * effects, sounds and camera events. A swing runs as the coroutine RandomHit, which picks a timing
 * window and a 5x5 bat cell, computes the force, reports it to the network peer in versus mode,
 * waits SWING_TIME and then hands off to RandomLaunchBall. The state field moves between idle,
 * ready, swing and called, and OnPitching and OnBallPosShow only act in the matching state. Cut
 * scenes pause the swing clip until the camera calls OnCutSceneComplete, which clears the shared
 * isCutScene flag. Start must run before any effect or swing method, because it fills hitEffects
 * and looks up the sound, game info, network and strike zone components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class char_controller: MonoBehaviour {
 /// <summary>
 /// Never assigned here, so it holds the C# default of 0. The idle state is therefore 0, which is
 /// also the default of the state field, so the batter begins idle.
 /// </summary>
 public static int CS_IDLE;
 /// <summary>
 /// Also left at its default of 0, so the graze level sits at index 0 of hitEffects, below
 /// HIT_LV_LIGHT (1). The later check hitLv &gt;= HIT_LV_LIGHT therefore excludes grazes.
 /// </summary>
 public static int HIT_LV_GRAZE;
 /// <summary>
 /// Holds one effect set per hit level, indexed by the HIT_LV_ constants 0 to 4. Start fills it and
 /// ReleaseRes destroys it.
 /// </summary>
 public HitEffectSet[] hitEffects;
 public CharInfo ci;
 public bool isLeftHitter;
 public GameObject ballPosDummy;
 public static int BALL_EFFECT_HURRICANE;
 private play_sound sfx;
 /// <summary>
 /// Current batter state, one of CS_IDLE, CS_READY, CS_SWING or CS_CALLED.
 /// </summary>
 private int state;
 private game_info gi;
 private NetAdaptor scNet;
 private gui_strikezone scStrikeZone;
 private GameObject mainCameraObj;
 private GameObject aniObj;
 private GameObject curBallObj;
 private GameObject ballMaster;
 private GameObject effStrongBallTrail;
 private bool isCutScene;
 /// <summary>
 /// The clip the batter ends up in once any queued blend finishes, which is not necessarily the
 /// clip playing now. ResetMotion reads it to choose its transition.
 /// </summary>
 private string lastAniName = string.Empty;
 /// <summary>
 /// The swing clip chosen by PlaySwingMotion. RandomLaunchBall pauses and resumes this clip during
 /// cut scenes.
 /// </summary>
 private string nowSwingName = string.Empty;
 /// <summary>
 /// Event ids of the previous perfect and great hits. They start at -1 so the first random draw is
 /// always accepted.
 /// </summary>
 private int lastPerfectIdx = -1;
 private int lastGreatIdx = -1;
 private bool isSwingPower;
 private bool isSwingContact;
 private bool isTutorial;
 /// <summary>
 /// Debug-only flags, set by number keys in Update.
 /// </summary>
 private bool[] isForcedKey = new bool[4];

 public static string aniSwingHigh = "hit05";
 public static string aniSwingMiddle = "hit01";
 public static string aniSwingLow = "hit04";
 public static string aniSwingIdle = "hit02";
 public static string aniSwingEndure = "hit03";
 public static string aniCalledLeft = "hr01";
 public static string aniCalledCenter = "hr02";
 public static string aniCalledRight = "hr03";
 public static string aniStandIdle = "main01";
 public static string aniWatch = "main02";
 public static string aniTouchBat = "main03";
 public static string aniOpenning = "main05";
 public static string aniIdle = "ready01";
 public static string aniReady = "ready02";
 public static string aniReady2Idle = "ready03";
 public static string aniPrepare = "ready04";
 public static string aniAngry = "ready05";
 public static string aniWin = "win";
 public static string aniLose = "lose";
 public static string aniDraw = "main03";
 /// <summary>
 /// Seconds between the swing input and the ball launch. It is also the look-ahead used to predict
 /// the ball position and the clip time a paused swing resumes from.
 /// </summary>
 public static float SWING_TIME = 0.088f;
 public static int CS_READY = 1;
 public static int CS_SWING = 2;
 public static int CS_CALLED = 3;
 public static int HIT_LV_LIGHT = 1;
 public static int HIT_LV_NORMAL = 2;
 public static int HIT_LV_GOOD = 3;
 public static int HIT_LV_STRONG = 4;
 public static int HIT_LV_MAX = 5;
 public static int BALL_EFFECT_SNAKE = 1;
 public static int BALL_EFFECT_VVF = 2;
 public static int BALL_EFFECT_MAX = 3;

 public virtual void Awake() {
}

public virtual void ReleaseRes() {
  // Destroys the instantiated effect objects, then drops the array so the emitter lists go with
  // it.
  foreach (HitEffectSet hitEffect in hitEffects) Destroy(hitEffect.obj);
  hitEffects = null;
}

 public virtual void Start() {
sfx = GameObject.Find("SFX").GetComponent<play_sound>();
gi = GameObject.Find("GameInfo").GetComponent<game_info>();
ci = gi.curChar;
scNet = GameObject.Find("Network").GetComponent<NetAdaptor>();

//effectobj_effect_i - 어페처 배트당
hitEffects = new HitEffectSet[HIT_LV_MAX];
// Screens 720 pixels high or more load effects from the hi folder; smaller screens load from the
// lo folder.
string effectobj_name = (gi.height >= 720)? "effect_hi/" : "effect_lo/";

Object effect_graze = Resources.Load(effectobj_name + "hit_1_effect", typeof(GameObject));
hitEffects[HIT_LV_GRAZE] = new HitEffectSet();
// Each effect is spawned far below the field at y -50000, so it stays out of sight until
// ShowHitEffect moves it to the ball.
hitEffects[HIT_LV_GRAZE].obj = (GameObject)Instantiate(effect_graze, new Vector3(0, -50000, 0), Quaternion.identity); 
// Caches the emitters of the effect's children so the whole effect can be switched on and off as a
// group.
Component[] o_emitters = hitEffects[HIT_LV_GRAZE].obj.GetComponentsInChildren(typeof(ParticleEmitter));
hitEffects[HIT_LV_GRAZE].emitters =  new ParticleEmitter[o_emitters.Length];
for (int i=0; i<o_emitters.Length; i++) hitEffects[HIT_LV_GRAZE].emitters[i] = o_emitters[i].particleEmitter;

Object effect_light = Resources.Load(effectobj_name + "hit_2_effect", typeof(GameObject));
hitEffects[HIT_LV_LIGHT] = new HitEffectSet();
hitEffects[HIT_LV_LIGHT].obj = (GameObject)Instantiate(effect_light, new Vector3(0, -50000, 0), Quaternion.identity); 
o_emitters = hitEffects[HIT_LV_LIGHT].obj.GetComponentsInChildren(typeof(ParticleEmitter));
hitEffects[HIT_LV_LIGHT].emitters =  new ParticleEmitter[o_emitters.Length];
for (int i=0; i<o_emitters.Length; i++) hitEffects[HIT_LV_LIGHT].emitters[i] = o_emitters[i].particleEmitter;

Object effect_normal = Resources.Load(effectobj_name + "hit_3_effect", typeof(GameObject));
hitEffects[HIT_LV_NORMAL] = new HitEffectSet();
hitEffects[HIT_LV_NORMAL].obj = (GameObject)Instantiate(effect_normal, new Vector3(0, -50000, 0), Quaternion.identity); 
o_emitters = hitEffects[HIT_LV_NORMAL].obj.GetComponentsInChildren(typeof(ParticleEmitter));
hitEffects[HIT_LV_NORMAL].emitters =  new ParticleEmitter[o_emitters.Length];
for (int i=0; i<o_emitters.Length; i++) hitEffects[HIT_LV_NORMAL].emitters[i] = o_emitters[i].particleEmitter;

Object effect_good = Resources.Load(effectobj_name + "hit_4_effect", typeof(GameObject));
hitEffects[HIT_LV_GOOD] = new HitEffectSet();
hitEffects[HIT_LV_GOOD].obj = (GameObject)Instantiate(effect_good, new Vector3(0, -50000, 0), Quaternion.identity); 
o_emitters = hitEffects[HIT_LV_GOOD].obj.GetComponentsInChildren(typeof(ParticleEmitter));
hitEffects[HIT_LV_GOOD].emitters =  new ParticleEmitter[o_emitters.Length];
for (int i=0; i<o_emitters.Length; i++) hitEffects[HIT_LV_GOOD].emitters[i] = o_emitters[i].particleEmitter;

// The strong level loads the same prefab as the good level but gets its own instance, so each
// level keeps independent emitters and position.
Object effect_strong = Resources.Load(effectobj_name + "hit_4_effect", typeof(GameObject));
hitEffects[HIT_LV_STRONG] = new HitEffectSet();
hitEffects[HIT_LV_STRONG].obj = (GameObject)Instantiate(effect_strong, new Vector3(0, -50000, 0), Quaternion.identity); 
o_emitters = hitEffects[HIT_LV_STRONG].obj.GetComponentsInChildren(typeof(ParticleEmitter));
hitEffects[HIT_LV_STRONG].emitters =  new ParticleEmitter[o_emitters.Length];
for (int i=0; i<o_emitters.Length; i++) hitEffects[HIT_LV_STRONG].emitters[i] = o_emitters[i].particleEmitter;

//effect_battrail_i - 특타 잔상 비활성시 위치옮김
effStrongBallTrail = (GameObject)Resources.Load(effectobj_name + "ball_trail", typeof(GameObject));
Vector3 trailPos = effStrongBallTrail.transform.position;
trailPos.y = -50000;
effStrongBallTrail.transform.position = trailPos;

isLeftHitter = ci.leftHitter;

//maincam
mainCameraObj = GameObject.FindWithTag("MainCamera");
scStrikeZone = mainCameraObj.GetComponent<gui_strikezone>();
// Tutorial mode is detected by the presence of an object named Story, and it enables the timing
// hints in RandomHit.
isTutorial = (GameObject.Find("Story") != null);

//ball 220폰 480폰 분류
if (gi.height <= 480 ) ballMaster = GameObject.Find("ball_l");
else ballMaster = GameObject.Find("ball_h");

// Starts with all hit effects silent.
ParticleEmittersOff();
}

/// <summary>
/// Needs Start to have run, since every slot of hitEffects is dereferenced.
/// </summary>
public virtual void ParticleEmittersOff() {
  gi.ParticleEmitterOff(hitEffects[HIT_LV_GRAZE].emitters);
  gi.ParticleEmitterOff(hitEffects[HIT_LV_LIGHT].emitters);
  gi.ParticleEmitterOff(hitEffects[HIT_LV_NORMAL].emitters);
  gi.ParticleEmitterOff(hitEffects[HIT_LV_GOOD].emitters);
  gi.ParticleEmitterOff(hitEffects[HIT_LV_STRONG].emitters);
}

//애니 오브젝트에 애니메이션 컴포넌트가 달려있지 않기 때문에 이걸 countchar로 관리함.
 public virtual void SetAniObj(GameObject obj) {
 aniObj = obj;
 // Keeps the first descendant whose name contains Ball_Dummy. If none exists, ballPosDummy keeps
 // its previous value.
 Component[] tfsFloor = obj.GetComponentsInChildren(typeof(Transform));
   foreach (Component tf in tfsFloor) {
     if (tf.name.IndexOf("Ball_Dummy") >= 0) {
       ballPosDummy = tf.gameObject;
       break;
     }
   }

}

 public virtual void PlaySwingMotion() {
//스윙높이값변경
int swingType = scStrikeZone.GetSwingHeight();
// Height code from the strike zone: 0 is high, 1 middle and 2 low. Any other value falls back to
// the middle swing.
if (swingType == 0) nowSwingName = aniSwingHigh;
else if (swingType == 1) nowSwingName = aniSwingMiddle;
else if (swingType == 2) nowSwingName = aniSwingLow;
else nowSwingName = aniSwingMiddle;

   // Stopping first restarts the swing from frame 0 even if a swing clip is still playing. The
   // swing idle clip is queued to follow it.
   aniObj.animation.Stop();
   aniObj.animation.Play(nowSwingName);
   aniObj.animation.CrossFadeQueued(aniSwingIdle, 0.5f);
   lastAniName = aniSwingIdle;
}

public virtual void PlayEndureSwingMotion() {
   aniObj.animation.Stop();
   aniObj.animation.Play(aniSwingEndure);
   aniObj.animation.CrossFadeQueued(aniSwingIdle, 0.5f);
   lastAniName = aniSwingIdle;
}

 public virtual void PlayPracticeSwingMotion() {
   aniObj.animation.Play(aniPrepare);
   // Unlike the real swing, this leaves the batter idle, so the next pitch can move it to ready.
   aniObj.animation.CrossFadeQueued(aniIdle, 0.5f);
   lastAniName = aniIdle;
 //End Swing Motion
 state = CS_IDLE;
}

 public virtual void PlayWinMotion() {
   aniObj.animation.Play(aniWin);
   aniObj.animation.CrossFadeQueued(aniStandIdle, 0.5f);
   lastAniName = aniStandIdle;
}


 public virtual void PlayLoseMotion() {
   aniObj.animation.Play(aniLose);
   aniObj.animation.CrossFadeQueued(aniStandIdle, 0.5f);
   lastAniName = aniStandIdle;
}

 public virtual void PlayDrawMotion() {
   aniObj.animation.Play(aniDraw);
   aniObj.animation.CrossFadeQueued(aniStandIdle, 0.5f);
   lastAniName = aniStandIdle;
}

 public virtual IEnumerator PlayCalledMotion(int dir) {
   // CS_CALLED keeps OnPitching from switching to the ready pose while the called motion plays.
   state = CS_CALLED;
   string aniName = string.Empty;

   // For this character left and right are swapped: 0 and 2 trade places and 1 stays.
   if (gi.curChar.charName == "Johnson") //조니모션변경좌우
   {
     if (dir == 0) dir = 2;
     else if (dir == 2) dir = 0;
   }

   // Left-handed batters mirror the direction again, so a left-handed Johnson called with dir 0
   // ends on aniCalledLeft. A dir outside 0 to 2 leaves aniName empty.
   if (!isLeftHitter) {
     switch (dir) {
       case 0: aniName = aniCalledLeft;  break;
       case 1: aniName = aniCalledCenter;  break;
       case 2: aniName = aniCalledRight;  break;
     }
   }
   else {
     switch (dir) {
       case 0: aniName = aniCalledRight;  break;
       case 1: aniName = aniCalledCenter;  break;
       case 2: aniName = aniCalledLeft;  break;
     }
   }

   aniObj.animation.Play(aniName);
   // Polls once per frame until the clip ends, then returns to idle and notifies the main camera.
   while (aniObj.animation.IsPlaying(aniName))
     yield return null;

   state = CS_IDLE;
   aniObj.animation.CrossFade(aniIdle);
   lastAniName = aniIdle;

 //char monster를 call한다.
 Camera.main.SendMessage("OnCalledMotionComplete");
}

 public virtual void PlayWatchMotion() {
   aniObj.animation.CrossFade(aniWatch,0.3f);
   aniObj.animation.CrossFadeQueued(aniStandIdle, 0.5f);
   lastAniName = aniStandIdle;
}

 public virtual void PlayTouchBatMotion() {
   aniObj.animation.CrossFade(aniTouchBat,0.3f);
   aniObj.animation.CrossFadeQueued(aniStandIdle, 0.5f);
   lastAniName = aniStandIdle;
}

 public virtual void SetSwingPower(bool sel) { isSwingPower = sel;}
 public virtual void SetSwingContact(bool sel) { isSwingContact = sel;}

 public virtual void Update() {
  // Only debug builds read these keys, and the else-if chain sets at most one flag per frame.
  if (!Debug.isDebugBuild) return;

  if (Input.GetKeyDown("7")) isForcedKey[0] = true;
  else if (Input.GetKeyDown("8")) isForcedKey[1] = true;
  else if (Input.GetKeyDown("9")) isForcedKey[2] = true;
  else if (Input.GetKeyDown("0")) isForcedKey[3] = true;
}

//공과 맞는 모션동영상을 무작위로 재생해주며 동시에 스윙도 익스턴을 호출하여 수행한다.

 public virtual IEnumerator RandomHit(GameObject ballObj) {

// The animation and the swing sound start even when there is no ball to hit.
PlaySwingMotion();

curBallObj = ballObj;
state = CS_SWING;

//sound - swing
sfx.Play(play_sound.SFX_SWING);

// With no ball the swing is a miss. In versus mode the peer receives hit level -1 with zero
// vectors.
if (!curBallObj) {
  Camera.main.SendMessage("OnSwingMiss");
  if (gi.gameMode == game_info.GAMEMODE_VS_USER)
    scNet.SendVSSwing(-1, new Vector3(0, 0,0), new Vector3(0, 0,0), -1);
  yield break;
}

int hitLv = -1;
int evtID = -1;
Vector3 launchForce = new Vector3(0, 0,0);

BallPosParam ballCtrl = new BallPosParam();

Vector3 ballPos = default(Vector3);
pitch_movement bmoveScript = curBallObj.GetComponent<pitch_movement>();
magicball_movement mbmoveScript = curBallObj.GetComponent<magicball_movement>();
// Takes the strike-zone crossing point and the position SWING_TIME ahead from whichever movement
// script is moving. If neither is moving, both stay at their zero defaults.
if (bmoveScript.isMoving) {
  ballCtrl.ballPos = bmoveScript.GetStrikeBallPos();
  ballPos = bmoveScript.GetFuturePos(SWING_TIME);

} else if (mbmoveScript.isMoving) {
    ballCtrl.ballPos = mbmoveScript.GetStrikeBallPos();
    ballPos = mbmoveScript.GetFuturePos(SWING_TIME);
}

if (!scStrikeZone.isAutoTarget) {
  // Manual aiming uses the midpoint between the ball's current x and y and the crossing point,
  // keeping the crossing point's z. For example, crossing (0, 0) and current (2, 4) give (1, 2).
  Vector3 z = curBallObj.transform.position - ballCtrl.ballPos;        //직교시 Z있음 무시 x y
  Vector3 p2 = new Vector3(ballCtrl.ballPos.x + z.x * 0.5f, ballCtrl.ballPos.y + z.y * 0.5f, ballCtrl.ballPos.z);
  ballCtrl.ballPos = p2;
}

// Converts the ball position into the same coordinates that GetBatRect uses, so the two can be
// compared.
Vector2 ballPosRel = scStrikeZone.ConvPosToBallPos(ballCtrl);

Rect strikeRect = scStrikeZone.GetBatRect();
float stepRangeH = strikeRect.height / 3;
float stepRangeW = strikeRect.width / 3;
int posPowerIdx = -1;
int posHeightIdx = -1;
// Scans a 5x5 grid of cells, each a third of the bat rectangle, starting one cell before the
// rectangle's x and y origin. Indices 1 to 3 cover the rectangle and 0 and 4 form the ring around
// it; a point outside the grid leaves both indices at -1. The break leaves only the inner loop,
// but Rect.Contains excludes the max edges, so no second cell can match.
for (int pj= 0; pj < 5; pj++){
  for (int pi= 0; pi < 5; pi++){
    if (new Rect(strikeRect.x - stepRangeW + (stepRangeW * pi), strikeRect.y - stepRangeH + (stepRangeH * pj), stepRangeW, stepRangeH).Contains(ballPosRel)) {
      posPowerIdx = pi;
      posHeightIdx = pj;
    break;
    } 
  }
}

int swingIdx = -1;
float ballDist = ballPos.z;
var pCurContactSum = gi.GetCurContactSum();
int[] swingRange;

//camera - swingtype = contact
if (isSwingContact) {
 // Seven timing windows, measured along the z coordinate of the predicted ball. A contact swing
 // widens the middle five.
 swingRange = new int[] {70, 87, 87, 87, 87, 87, 70};
  isSwingContact = false;

  Camera.main.SendMessage("SetHitSwingType",game_controller.SWING_CONTACT);
}
else
  swingRange = new int[] {70, 65, 65, 65, 65, 65, 70};

// The contact stat widens the inner windows. For example, a normal swing with contact sum 100
// gives {70, 120, 110, 110, 110, 120, 70}.
swingRange[1] = (int)(swingRange[1] + pCurContactSum * 0.55f);
swingRange[2] = (int)(swingRange[2] + pCurContactSum * 0.45f);
swingRange[3] = (int)(swingRange[3] + pCurContactSum * 0.45f);
swingRange[4] = (int)(swingRange[4] + pCurContactSum * 0.45f);
swingRange[5] = (int)(swingRange[5] + pCurContactSum * 0.55f);

// Placed so that z 0 falls 20% into the middle window. With the widths above, the first window
// starts at -(70+120+110+22) = -322.
float accuBallDist = -(swingRange[0] + swingRange[1] + swingRange[2] + swingRange[3] * 0.2f);
// These hold the start of the earliest window and its mirror, +322 in the example, for the
// tutorial hints.
float accuBallDist2 = accuBallDist;//일단스레숄드
float accuBallDist3 = -accuBallDist;//일단스레숄드

// The increment runs after each skipped window, so on a match accuBallDist is the matched window's
// start. Starting at -322, the windows are -322..-252, -252..-132, -132..-22, -22..88, 88..198,
// 198..318 and 318..388, so a predicted z of 0 gives index 3. A z outside all of them leaves
// swingIdx at -1.
for (int i = 0; i < swingRange.Length; accuBallDist += swingRange[i], i++) {
  if (ballDist < accuBallDist) continue;
  if (ballDist >= accuBallDist + swingRange[i]) continue;
  swingIdx = i;
  // Left-handed batters mirror the index around 3, so index 0 for them means the same as 6 for a
  // right-handed batter.
  if (isLeftHitter) {
   if (swingIdx == 0) swingIdx = 6;
   else if (swingIdx == 1) swingIdx = 5;
   else if (swingIdx == 2) swingIdx = 4;
   else if (swingIdx == 4) swingIdx = 2;
   else if (swingIdx == 5) swingIdx = 1;
   else if (swingIdx == 6) swingIdx = 0;
  }
  break;
 }

//튜토리얼의 경우 조금 보여준다.
if (isTutorial) {
  // Shows the early hint when the swing landed in the earliest window for this hand or came before
  // any window. Shows the late hint for the latest window or a z at or past accuBallDist3.
  // Otherwise shows the off-center hint when either grid index is on the border ring or -1.
  if ((isLeftHitter ? swingIdx == 6 : swingIdx == 0) || ballDist < accuBallDist2) mainCameraObj.SendMessage("ShowBottomText", "스윙 타이밍이 너무 빠릅니다.\n스윙 버튼을 조금만 늦게 눌러보세요.");
  else if ((isLeftHitter ? swingIdx == 0 : swingIdx == 6) || ballDist >= accuBallDist3) mainCameraObj.SendMessage("ShowBottomText", "스윙 타이밍이 너무 느립니다.\n스윙 버튼을 조금만 빨리 눌러보세요.");
  else if (posPowerIdx <= 0 || posPowerIdx == 4 || posHeightIdx <= 0 || posHeightIdx == 4) mainCameraObj.SendMessage("ShowBottomText", "공을 배트 중심에 맞추세요. 타이밍은 좋습니다.");
  else if (posPowerIdx == -1 || posHeightIdx == -1) {
    if (swingIdx == 0 || ballDist < accuBallDist2) {
      if (swingIdx == 6 || ballDist >= accuBallDist) mainCameraObj.SendMessage("ShowBottomText", "스윙 타이밍과 배트 위치 모두 엉망입니다.");
    }
  }
}

//hit 결정사항
//posPowerIdx : 0~4
//posHeightIdx ; 0~4
//swingIdx: 0~6
if (posPowerIdx >= 0 && posHeightIdx >= 0 && swingIdx >= 0) {
  // A hit needs both a timing window and a grid cell. Launch forces of real hits have negative z,
  // and a launchZ of 0 or more is later graded as a graze. The power stat scales the base by
  // 0.2/60 per point, so a sum of 60 gives -208000 * 1.2 = -249600.
  float standardPower = -208000;
  float ballVelrate = 0.5f;         //초구바빼기마구리
  float heightrate = 0.2f;         //상(1.2)~하(5.2)까지 각도
  float powerOver = 0.23f;          //스윙알파

  //배트의 파워에 따라 달라짐 ( 100=100% )
  standardPower = standardPower + (standardPower * heightrate / 60 * gi.GetCurPowerSum());

  // relative pow idx
  float relPowIdx = 1;
  // The center column 2 multiplies the force by 1.3, the edge columns 0 and 4 by 0.7, and columns
  // 1 and 3 keep 1.
  if (posPowerIdx == 0) relPowIdx += (0 - 0.3f) / 1;
  else if ( posPowerIdx == 2 ) relPowIdx += (0 + 0.3f) / 1;
  else if (posPowerIdx == 4) relPowIdx += (0 - 0.3f) / 1;

  float launchZ = standardPower * relPowIdx;

  // Upward force starts at half the forward force. Row 1 lifts it by 20% and trims forward force
  // to 85%, row 3 keeps 60%, row 4 keeps 20%, and rows 0 and 2 leave it unchanged; it then varies
  // by ±10%.
  float yaxis = Mathf.Abs(launchZ) * ballVelrate;
  if (posHeightIdx == 1) {
    yaxis *= 1.2f;
    launchZ *= 0.85f;
  } else if (posHeightIdx == 3) yaxis *= 0.6f;
  else if (posHeightIdx == 4) yaxis *= 0.2f;
  yaxis = Random.Range(yaxis * 0.9f, yaxis * 1.1f);

  // Because standardPower is negative, windows 0 to 2 give positive x, windows 4 to 6 negative x,
  // and window 3 spreads evenly around zero.
  float launchX = 0;

  if (swingIdx == 0) {
    launchX = Random.Range((0 - standardPower) * 0.3f, (0 - standardPower) * 0.7f);
    // In the two outer windows the upward force is redrawn as 5% to 60% of itself, and the forward
    // force becomes its negative, giving a weak, short hit.
    launchZ = yaxis = Random.Range(yaxis * 0.05f, yaxis * 0.6f);
    launchZ = 0 - yaxis;
  }
  else if (swingIdx == 1) launchX = Random.Range((0 - standardPower) * 0.8f, (0 - standardPower) * 1.2f);
  else if (swingIdx == 2) launchX = Random.Range((0 - standardPower) * 0.2f, (0 - standardPower) * 0.8f);
  else if (swingIdx == 3) launchX = Random.Range((0 - standardPower) * 0.35f, standardPower * 0.35f);
  else if (swingIdx == 4) launchX = Random.Range(standardPower * 0.2f, standardPower * 0.8f);
  else if (swingIdx == 5) launchX = Random.Range(standardPower * 0.8f, standardPower * 1.2f);
  else if (swingIdx == 6) {
    launchX = Random.Range(standardPower * 0.3f, standardPower * 0.7f);
    launchZ = yaxis = Random.Range(yaxis * 0.05f, yaxis * 0.6f);
    launchZ = 0 - yaxis;
  }

  //center에 맞으면서 정확도 ok, 강도 bad시 약간손해보게설정
  if (posHeightIdx == 0) {
    // Row 0, half of the time, swaps in small fixed forces with positive z, which is graded as a
    // graze below. Otherwise it keeps the direction at reduced strength.
    if (Random.Range(0, 2) == 0) {
      launchX = Random.Range(-5000, 5000);
      yaxis = Random.Range(10000, 12000);
      launchZ = Random.Range(30000, 32000);
    }
    else {
      launchX *= 0.5f;
      yaxis *= 0.6f;
      launchZ *= 0.35f;
    }
  }

 // The order of these checks decides the level. Graze comes first, then light for row 0 or an
 // outer window, normal for row 4 or an edge column, good for row 3 off center, and perfect for
 // the center cell. Everything left is strong: row 1, row 2 columns 1 and 3, and row 3 column 2.
 if (launchZ >= 0) hitLv = HIT_LV_GRAZE;
 else if (posHeightIdx == 0 || swingIdx == 0 || swingIdx == 6) hitLv = HIT_LV_LIGHT;
 else if (posHeightIdx == 4 || posPowerIdx == 0 || posPowerIdx == 4) hitLv = HIT_LV_NORMAL;
 else if (posHeightIdx == 3 && (posPowerIdx == 1 || posPowerIdx == 3)) hitLv = HIT_LV_GOOD;
 else if (posHeightIdx == 2 && posPowerIdx == 2) {
    hitLv = HIT_LV_MAX;
    while (true){
      // Redraws until the id differs from the previous perfect event, so the same one of the five
      // never plays twice in a row.
      evtID = Random.Range(0, 0 + 5);
      if (evtID != lastPerfectIdx) break ;
    }
    lastPerfectIdx = evtID;
 } else {
    hitLv = HIT_LV_STRONG;
    while (true){
      evtID = Random.Range(0, 0 + 3);
      if (evtID != lastGreatIdx) break ;
    }
    lastGreatIdx = evtID;

 }

// A power swing scales a non-graze hit by 1.23 on x and z and by 1.184 on y.
if (isSwingPower && hitLv >= HIT_LV_LIGHT ) {
   launchZ *= 1 + powerOver;
   launchX *= 1 + powerOver;
   yaxis *= 1 + powerOver * 0.8f;
}

launchForce = new Vector3(launchX , yaxis, launchZ); 

} else hitLv = -1;

// The power flag, like the contact flag above, lasts for one swing only.
if (isSwingPower) {
  Debug.Log("isSwingPower");
  isSwingPower = false;

  //camera - swingpower
  Camera.main.SendMessage("SetHitSwingType",game_controller.SWING_POWER);
}

// The angle exceeds 45 exactly when |x| > |z|, so wide hits are capped at good. On a miss the
// force is zero, the ratio is NaN and the comparison fails.
float realangle = 45 * (Mathf.Abs(launchForce.x) / Mathf.Abs(launchForce.z));
if (realangle > 45 && hitLv > HIT_LV_GOOD) hitLv = HIT_LV_GOOD;

//vs - send d:!
if (gi.gameMode == game_info.GAMEMODE_VS_USER)
  scNet.SendVSSwing(hitLv, ballPos, launchForce, evtID);

//스윙모션스피드 2배로줨 20프레임스윙 20 / 60 / 2
yield return new WaitForSeconds(SWING_TIME);
// Waits for the launch to finish, including any cut scene, before the swing coroutine ends.
yield return StartCoroutine(RandomLaunchBall(hitLv, evtID, launchForce));
}


//이펙트를 소환하고 볼에 임펄스를 준다.(force)
 public virtual IEnumerator RandomLaunchBall(int hitLv, int evtID, Vector3 force) {
 //miss
 if (hitLv == -1) {
  Camera.main.SendMessage("OnSwingMiss");
  yield break;
 }



 // The camera receives the ball before OnHit.
 Camera.main.SendMessage("SetBallObj", curBallObj);
 Camera.main.SendMessage("OnHit");

// Each level shows the effect one step below its own index, with light and graze both using the
// graze effect. Each also plays a sound and starts a camera event that receives the force.
if (hitLv == HIT_LV_GRAZE) {
 //sound - hit / 1
 sfx.Play(play_sound.SFX_HIT_01);
 //ball effect
 SendMessage("ShowHitEffect", HIT_LV_GRAZE);
 //camera - ball distance
 Camera.main.SendMessage("BeginEventReactionless", force);
}
else if (hitLv == HIT_LV_LIGHT) {
 //sound - hit / 1
 sfx.Play(play_sound.SFX_HIT_01);
 //ball effect
 SendMessage("ShowHitEffect", HIT_LV_GRAZE);
 //camera - ball distance
 Camera.main.SendMessage("BeginEventFixedView", force);
}
else if (hitLv == HIT_LV_NORMAL) {
 //sound - hit / 2
 sfx.Play(play_sound.SFX_HIT_02); 
 //ball effect
 SendMessage("ShowHitEffect", HIT_LV_LIGHT);
 //camera - ball distance
 Camera.main.SendMessage("BeginEventLight", force);
}
else if (hitLv == HIT_LV_GOOD) {
 //sound - hit / 3
 sfx.Play(play_sound.SFX_HIT_03); 
 //ball effect
 SendMessage("ShowHitEffect", HIT_LV_NORMAL);
 //camera - ball distance
 Camera.main.SendMessage("BeginEventRandom", force);
}
else if (hitLv == HIT_LV_MAX) {

  switch (evtID) {

  // Cut-scene pattern: freeze the swing clip, start the camera sequence, and wait until
  // OnCutSceneComplete clears isCutScene. Then resume the clip at SWING_TIME and show the strong
  // effect and ball trail.
  case 0: //kkang-sum //note evt line - 1
  isCutScene = true;
  //스윙 일시정지
  aniObj.animation[nowSwingName].speed = 0.0f;
  //camera - put esc
  Camera.main.SendMessage("SpinningSwing", force);

  while (isCutScene) yield return null;

  //스윙 재시작
  aniObj.animation[nowSwingName].time = SWING_TIME;
  aniObj.animation[nowSwingName].speed = 1.0f;
  //ball effect
  SendMessage("ShowHitEffect", HIT_LV_STRONG);
  //battrail
  StrongBallTrail();
  break;

  case 1: //kkang-hap //note evt line - 2,3,4
  isCutScene = true;
  //스윙 일시정지
  aniObj.animation[nowSwingName].speed = 0.0f;
  //camera - esc
  Camera.main.SendMessage("ZoomingSwing", force);

  while (isCutScene) yield return null;

  //스윙 재시작
  aniObj.animation[nowSwingName].time = SWING_TIME;
  aniObj.animation[nowSwingName].speed = 1.0f;
  //ball effect
  SendMessage("ShowHitEffect", HIT_LV_STRONG);
  //battrail
  StrongBallTrail();
  break;

  // Unlike the other cut scenes, this one leaves the swing clip running.
  case 2: //stop swing //note evt line - 5
  //sound - kkang
  sfx.Play(play_sound.SFX_EVENT_KKANG);
  isCutScene = true;
  //camera - End Swing Motion
  Camera.main.SendMessage("EndureSwing", force);

  while (isCutScene) yield return null;

  //battrail
  StrongBallTrail();
  break;

  // The only perfect event without a cut scene.
  case 3: //creative //note evt 
  //sound - hit / 4
  sfx.Play(play_sound.SFX_HIT_04);
  //ball effect
  SendMessage("ShowHitEffect", HIT_LV_STRONG);
  //camera - chase ball
  Camera.main.SendMessage("BeginEvent",100);
  break;

  case 4://camera zoom
  isCutScene = true;

  //스윙 일시정지
  aniObj.animation[nowSwingName].speed = 0.0f;
  //camera - esc
  Camera.main.SendMessage("ZoomingSwing03", force);

  while (isCutScene) yield return null;

  //스윙 재시작
  aniObj.animation[nowSwingName].time = SWING_TIME;
  aniObj.animation[nowSwingName].speed = 1.0f;
  //ball effect
  SendMessage("ShowHitEffect", HIT_LV_STRONG);
  //battrail
  StrongBallTrail();
  break;

  }
 
}
else if (hitLv == HIT_LV_STRONG) {

 switch (evtID) {

  case 0: //creative //note evt 
   //sound - hit / 3
   sfx.Play(play_sound.SFX_HIT_03);
   //ball effect
   SendMessage("ShowHitEffect", HIT_LV_GOOD);
   //camera - chase ball 
   Camera.main.SendMessage("BeginEventStrong", force);
   break;

   case 1: //camera close up swing
   //sound - hit / 3
   sfx.Play(play_sound.SFX_HIT_03);
   // These two strong events set isCutScene without waiting on it here, so the flag stays set
   // until OnCutSceneComplete.
   isCutScene = true;
   Camera.main.SendMessage("CloseUpSwing", force);
   break;

   case 2: //camera close up swing array
   isCutScene = true;
   Camera.main.SendMessage("CloseUpSwingArray", force);
   break;

  }

}

  // 공이 막 맞아서 스피드가 증가되었을 때 쯤 공에 힘을 가한다.
  curBallObj.SendMessage("ForcedHit", force);
  // The ForcedHit above reaches the ball only after any cut-scene wait has ended. Perfect hits
  // also play the chase sound.
  if (hitLv == HIT_LV_MAX)
    sfx.PlayDouble(play_sound.SFX_EVENT_CHASE);

}

 public virtual void StrongBallTrail() {

  // Silences the ball's existing particle emitters before attaching the strong trail.
  Component[] effTrails = curBallObj.GetComponentsInChildren(typeof(ParticleEmitter));
  gi.ParticleEmitterOff(effTrails);

//생성형OOO
  GameObject battrailObj = (GameObject)Instantiate(effStrongBallTrail, curBallObj.transform.position, Quaternion.identity);
  // Parenting the trail to the ball makes it follow the ball.
  battrailObj.transform.parent = curBallObj.transform;
}

//공과 충돌하는 Effect셋을 소환환다.
 public virtual IEnumerator ShowHitEffect(int lv) {
  // Moves the shared effect of this level to the ball and plays it. A second call for the same
  // level before the wait ends moves the same object.
  hitEffects[lv].obj.transform.position = curBallObj.transform.position;
  gi.ParticleEmitterOn(hitEffects[lv].emitters);

//언로드시 스트로크 연기때매
  if (lv == HIT_LV_GRAZE) yield return new WaitForSeconds(0.7f);
  else if (lv == HIT_LV_LIGHT) yield return new WaitForSeconds(2.0f/10);
  else yield return new WaitForSeconds(0.3f); //3~5

// After the wait, the effect is parked back at y -50000, keeping its x and z, and its emitters
// stop.
Vector3 estPos = hitEffects[lv].obj.transform.position;
hitEffects[lv].obj.transform.position = new Vector3(estPos.x, -50000, estPos.z);
gi.ParticleEmitterOff(hitEffects[lv].emitters);

}

 public virtual IEnumerator ShowHitEffectStrong(Vector3 pos) {

  int lv = HIT_LV_STRONG;

  // Works like ShowHitEffect, but for the strong effect at a given position and with a fixed 0.2
  // second life.
  hitEffects[lv].obj.transform.position = pos;
  gi.ParticleEmitterOn(hitEffects[lv].emitters);

 //언로드시 스트로크 연기때매 
  yield return new WaitForSeconds(2.0f/10);

  Vector3 estPos = hitEffects[lv].obj.transform.position;
  hitEffects[lv].obj.transform.position = new Vector3(estPos.x, -50000, estPos.z);
  gi.ParticleEmitterOff(hitEffects[lv].emitters);
}


public virtual void OnCutSceneComplete() {
  // Called by the camera side when a cut scene ends; this releases the wait loops in
  // RandomLaunchBall.
  isCutScene = false;
}
   
 public virtual void PlayAni(string aniName) {
   aniObj.animation.Play(aniName);
   lastAniName = aniName;
}

 public virtual void PlayBlendAni(string aniName) {
   aniObj.animation.CrossFade(aniName,0.3f);
   lastAniName = aniName;
}


 public virtual void ResetMotion() {
  // From the ready pose the batter blends back through the ready-to-idle clip; any other pose
  // snaps straight to idle.
  if (lastAniName == aniReady) PlayReady2Idle();
  else {
   aniObj.animation.Play(aniIdle);
   lastAniName = aniIdle;
  state = CS_IDLE;
 }

}

 /// <summary>
 /// Waits until the swing idle clip queued by a swing is playing, then blends to idle and frees the
 /// state for the next pitch.
 /// </summary>
 public virtual IEnumerator ReturnReadyMotion() {
  while (!aniObj.animation.IsPlaying(aniSwingIdle)) yield return null;
    aniObj.animation.CrossFade(aniIdle);
    lastAniName = aniIdle;
    state = CS_IDLE;
}

 public virtual void PlayReady2Idle() {
  aniObj.animation.Play(aniReady2Idle);
  aniObj.animation.CrossFadeQueued(aniIdle, 0.5f);
  lastAniName = aniIdle;
  state = CS_IDLE;

}

 public virtual void PlayAngryMotion() {
  aniObj.animation.Play(aniAngry);
  aniObj.animation.CrossFadeQueued(aniIdle, 0.5f);
  lastAniName = aniIdle;
}


//pitch를 시작하면 투구준비 애니를 수행한다.
//어쨌든 스윙이나 mention중이 아니라면..
 public virtual void OnPitching() {

// Only an idle batter takes the ready pose, so a pitch during a swing or a called motion is
// ignored here.
if (state == CS_IDLE) {
  //ready to swing
  aniObj.animation.CrossFade(aniReady);
  lastAniName = aniReady;
  state = CS_READY;

  }
}

//1초전미리보여주기
 public virtual void OnBallPosShow() {
// If the batter is still in the ready pose, it drops back to idle; in any other state nothing
// happens.
if (CS_READY == state) {
  aniObj.animation.Play(aniReady2Idle);
  lastAniName = aniReady2Idle;
  state = CS_IDLE;
 } 
}


 public virtual void Main() {
}
 //end script
}
