/*
 * Plays the opposing side of a single-player versus match through a timed state machine run from
 * FixedUpdate. After StartVSAI, ProcPitch picks a pitch and reports it to NetAdaptor, ProcSwing
 * rolls a simulated swing and reports it, and OnResult scores the hit and schedules the next step.
 * nextTime gates every step, and AI_STATE_NONE pauses the loop until OnResult sets a new state.
 * Homerun directions collect in cycling, and once all three are set the next step is ProcCalled.
 * Some story_teller scenes override hit rates and scores.
 */
using UnityEngine;

[System.Serializable]
public class vs_single_ai : MonoBehaviour
{
	private int pipY = 100000;
	
	private GameObject charObj;
	private GameObject pitcherObj;
	private GameObject stageObj;
	
	private pitcher_controller pc;
	private char_controller cc;
	private game_info gi;
	private game_controller gc;
	private NetAdaptor scNet;
	private story_teller scStory;
	private pip_controller scPip;
	
	/// <summary>
	/// x, y and z are set to 1 for homerun directions 0, 1 and 2; ProcCalled clears them.
	/// </summary>
	private Vector3 cycling = Vector3.zero;
	
	/// <summary>
	/// -1 means no direction is called; ProcCalled sets 0 to 2, and OnResult resets it.
	/// </summary>
	private int calledDir = -1;
	
	private bool isPlay;
	
	private bool isResult;
	
	private bool isBoomHomerun;
	
	private bool isMagicball;
	
	private bool magicBallAttack;
	
	private int pitchCount = 0;
	
	private int hitResult = 0;
	
	private int comboCount = 0;
	
	private int homerunDir = -1;
	
	public static int AI_STATE_NONE = 0;
	public static int AI_STATE_PITCH = 1;
	public static int AI_STATE_SWING = 2;
	public static int AI_STATE_CALLED = 3;
	
	private int aiState = AI_STATE_NONE;
	
	private float nextTime = 0;
	private float pitchTime = 0;
	private float pitchSpeed = 0;
	private float hitRate = 0;
	private float swingTime = 0;
	
	private float calcFt;
	
	public void StartVSAI(GameObject co, GameObject po, GameObject so)
	{
		charObj	 = co;
		pitcherObj = po;
		stageObj = so;
		
		pc = pitcherObj.GetComponent<pitcher_controller>();
		cc = charObj.GetComponent<char_controller>();
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		gc = GameObject.FindWithTag("MainCamera").GetComponent<game_controller>();
		scNet = GameObject.Find("Network").GetComponent<NetAdaptor>();
		scPip = GameObject.Find("PIP/PIPCamera").GetComponent<pip_controller>();
		
		GameObject obj = GameObject.Find("Story");
		if( obj ) scStory = obj.GetComponent<story_teller>();
		
		isPlay = true;
		
		pitchCount = 0;
		
		cycling.Set(0,0,0);
		
		aiState = AI_STATE_PITCH;
		// The first pitch comes three seconds after the start.
		nextTime = Time.time+3.0f;
	}
	
	public void StopVSAI()
	{
		charObj = null;
		pitcherObj = null;
		stageObj = null;
		
		isPlay = false;
		
		aiState = AI_STATE_NONE;
		
		pitchCount = 0;
	}
	
	public void FixedUpdate()
	{
		if( !isPlay ) return;
		
		// This runs before the time gate, so calcFt keeps tracking the ball while the AI waits;
		// OnResult uses the last value measured.
		if( scPip.ballObj ) calcFt = Vector3.Distance(new Vector3(0,pipY,0), scPip.ballObj.transform.position)/32.8084f;
		
		if( nextTime>Time.time || aiState==vs_single_ai.AI_STATE_NONE ) return;
			
		if( aiState==vs_single_ai.AI_STATE_PITCH ) ProcPitch();
		else if( aiState==vs_single_ai.AI_STATE_SWING ) ProcSwing();
		else if( aiState==vs_single_ai.AI_STATE_CALLED ) ProcCalled();
	}
	
	public void ProcPitch()
	{
		// A magic ball needs both a request from SetMagicBallAttackAI and pitcherInfo allowing it;
		// the request is cleared below either way.
		int pitchType = (magicBallAttack && gi.pitcherInfo.IsValidMagicBall()) ? 1 : 0;
		int pitchIdx;
		float lv = gi.pitcherInfo.lv;
		
		magicBallAttack = false;
		isMagicball = false;
		
		if( scStory ) {
			string cs = scStory.GetCurScene();
			// In these scenes the AI throws a plain first pitch at its base speed with hitRate
			// 0.95.
			if( cs=="SCENE_01_04_02" || cs=="SCENE_02_04_02" || cs=="SCENE_02_07_03" ) {
				pitchType = 0;
				pitchIdx = 0;
				
				pitchSpeed = pc.ci.pitchings[pitchIdx].speed;
				hitRate = 0.95f;
				
				
			} else if( pitchType==0 ) {
				pitchIdx = Random.Range(0, pc.ci.pitchings.Length);
				
				pitchSpeed = pc.ci.pitchings[pitchIdx].speed;
				hitRate = (0.55f+lv/50*0.5f);
			} else {
				pitchIdx = Random.Range(0, pc.ci.magicBalls.Length);
				
				pitchSpeed = pc.ci.magicBalls[pitchIdx].speed;
				hitRate = (0.2f+lv/50*0.5f);
			}
			
		} else if( pitchType==0 ) {
			pitchIdx = Random.Range(0, pc.ci.pitchings.Length);
			
			pitchSpeed = pc.ci.pitchings[pitchIdx].speed+Random.Range(0f, pc.ci.pitchings[pitchIdx].speedRandom);
			// Example: lv 20 gives 0.4+20/50*0.5 = 0.6.
			hitRate = (0.4f+lv/50*0.5f);
		} else {
			pitchIdx = Random.Range(0, pc.ci.magicBalls.Length);
			
			pitchSpeed = pc.ci.magicBalls[pitchIdx].speed+Random.Range(0f, pc.ci.magicBalls[pitchIdx].speedRandom);
			hitRate = (0.3f+lv/50*0.3f);
		}
		
		pitchCount++;
		
		scNet.OnRecvVSPitch(pitchType, pitchIdx, pitchSpeed, 0, 0);
		
		aiState = AI_STATE_SWING;
		// The swing is timed from the release time plus a term proportional to pitchSpeed, minus
		// SWING_TIME so it starts that much earlier.
		nextTime = Time.time+(gi.curChar.pitchReleaseTime+pitchSpeed*0.791f-char_controller.SWING_TIME);
		
		if( pitchType==1 ) {
			isMagicball = true;
			
			string mbName = pc.ci.magicBalls[pitchIdx].name;
			
			if( mbName=="VV Fast" ) nextTime += 2.3f;
			else if( mbName=="Hurricane" ) nextTime += 2.3f;
			else if( mbName=="Snake" ) nextTime += 2.3f;
			else if( mbName=="Ghost" ) nextTime += 2.3f;
			else if( mbName=="Golden Hawk" ) nextTime += 2.3f;
			else nextTime+=2.3f;
		}
	}
	
	public void ProcSwing()
	{
		VSSwingInfo si = new VSSwingInfo();
		int rand = Random.Range(0,100);
		
		// Example: with hitRate 0.6, a roll under 60 draws from 40..99, which gives result 3 or
		// better; any other roll draws from 0..39.
		if( rand < hitRate*100 ) rand=Random.Range(40, 100);
		else rand=Random.Range(0, 40);
		
		// Bands: 0-9 is a miss (-1), then tens for results 0 to 3, 50-79 for result 4 and 80-99
		// for result 5.
		if( rand < 10 ) si.result = -1;
		else if( rand < 20 ) {
			si.result = 0;
			si.force = new Vector3(-1379,10376,31906);
		} else if( rand < 30 ) {
			si.result = 1;
			
			if( Random.Range(0,2)==0 ) si.force = new Vector3(Random.Range(300,400), Random.Range(200,300), 55);
			else si.force = new Vector3(Random.Range(-300,-400), Random.Range(200,300), 55);
			
		} else if( rand < 40 ) {
			si.result = 2;
			si.force = new Vector3(Random.Range(250000,-250000), Random.Range(10000,50000), -290000);
		} else if( rand < 50 ) {
			si.result = 3;
			si.force = new Vector3(Random.Range(150000,-150000), Random.Range(70000,100000), -250000);
		} else if( rand < 80 ) {
			si.result = 4;
			si.force = new Vector3(Random.Range(250000,-250000), Random.Range(110000,150000), -224000);
			si.eventID = Random.Range(0,3);
		} else {
			si.result = 5;
			si.force = new Vector3(Random.Range(250000,-250000), Random.Range(140000,180000), -290000);
			si.eventID = Random.Range(0,5);
		}
		
		// x and z grow by power/120*0.3; at power 120 that is 30%, and y stays unchanged.
		si.force.z = si.force.z+si.force.z*(gi.pitcherInfo.GetPower()/120.0f)*0.3f;
		si.force.x = si.force.x+si.force.x*(gi.pitcherInfo.GetPower()/120.0f)*0.3f;
		
		if( scStory ) if( scStory.GetCurScene()=="SCENE_03_01_01" || scStory.GetCurScene()=="SCENE_03_01_03" ) {
			// pitchCount already counts this pitch, so pitches 1 to 8 get no swing and the ninth
			// is forced to result 5.
			if( pitchCount<9 ) {
				aiState = vs_single_ai.AI_STATE_PITCH;
				nextTime = Time.time+2.0f;
			
				return;
			} else {
				si.result = 5;
				si.force = new Vector3(0,180000,-290000);
				si.eventID = Random.Range(0,5);
			}
		}
		
		scNet.OnRecvVSSwing(si.result, new Vector3(0,100,0), si.force, si.eventID);
		
		// On a miss the AI pitches again after two seconds; otherwise it waits in NONE for
		// OnResult.
		if( si.result<0 ) {
			aiState = AI_STATE_PITCH;
			nextTime = Time.time+2.0f;
		} else aiState = AI_STATE_NONE;
	}
	
	public void ProcCalled()
	{
		// Random.Range with int bounds excludes the maximum, so the direction is 0, 1 or 2.
		calledDir = Random.Range(0,3);
		
		aiState = AI_STATE_PITCH;
		nextTime = Time.time+1.0f;
		
		cycling.Set(0,0,0);
		
		scNet.OnRecvVSCalled(calledDir);
	}
	
	public void OnBoomHomerun()
	{
		if( !isPlay || aiState==AI_STATE_NONE ) return;
		
		isBoomHomerun = true;
	}
	
	public void OnHomerunDir(int dir)
	{
		if( !isPlay || aiState==AI_STATE_NONE ) return;
		
		homerunDir = dir;
		
		// Any dir outside 0 to 2 is still stored but sets no cycling flag.
		switch( dir ) {
			case 0:
				cycling.x = 1;
				break;
				
			case 1:
				cycling.y = 1;
				break;
				
			case 2:
				cycling.z = 1;
				break;
		}
	}
	
	public void SetMagicBallAttackAI()
	{
		magicBallAttack = true;
	}
	
	public void OnResult(string r)
	{
		if( !isPlay ) return;
		
		VSHitResultInfo hri = new VSHitResultInfo();
		
		switch( r ) {
		case "homerun":
			hitResult = 2;
			
			// comboCount is read before it is incremented. Example: calcFt 400, lv 20, combo 1 and
			// a crash give 4800+2000+3000 = 9800.
			hri.totalScore = (uint)(calcFt*12*(gi.pitcherInfo.lv/20.0f)+comboCount*2000+(isBoomHomerun?3000:0));
			
			comboCount++;
			
			if( calledDir>=0 && calledDir==homerunDir ) hri.totalScore += 5000;
			if( cycling.x>0 && cycling.y>0 && cycling.z>0 ) hri.totalScore += 5000;
			// The flat bonuses are added first, so doubling and the 8% tripling chance below scale
			// them too.
			if( isMagicball ) hri.totalScore *= 2;
			if( gi.pitcherInfo.charName=="Twelve" && Random.Range(0,100)<8 ) {
				hri.totalScore *= 3;
			}
			
			// These scenes replace the whole score with 100000.
			if( scStory ) if( scStory.GetCurScene()=="SCENE_03_01_01" || scStory.GetCurScene()=="SCENE_03_01_03" ) hri.totalScore = 100000;
			
			Debug.Log("ai damage : "+hri.totalScore+", crash="+isBoomHomerun+", combo="+comboCount+", ft="+calcFt+", isMagicball="+isMagicball);
			
			break;
		
		case "hit":
			hitResult = 1;
			comboCount = 0;
			
			// A hit earns seven points per calcFt unit and breaks the combo.
			hri.totalScore = (uint)(calcFt*7);
			
			if( gi.pitcherInfo.charName=="Sunny" ) hri.totalScore += 2000;
			
			break;
		
		case "foul":
			hitResult = 0;
			comboCount = 0;
			
			hri.totalScore = 0;
			break;
		
		case "strike":
			hitResult = 3;
			comboCount = 0;
			
			hri.totalScore = 0;
			break;
		}
		
		hri.timeStamp = Time.time;
		hri.result = (byte)hitResult;
		hri.cycleLeft = (cycling.x==1)?true:false;
		hri.cycleCenter = (cycling.y==1)?true:false;
		hri.cycleRight = (cycling.z==1)?true:false;
		hri.specialBallIdx = -1;
		hri.combo = comboCount;
		hri.crashed = isBoomHomerun;
		hri.outside = false;
		hri.pole = false;
		hri.called = false;
		// specialBallIdx, called and magicBall are always reported as unset, even for a magic-ball
		// pitch.
		hri.magicBall = false;
		
		scNet.OnRecvVSHitResult(hri);
		
		// calledDir and the crash flag reset after every result, while cycling carries over until
		// ProcCalled.
		calledDir = -1;
		isBoomHomerun = false;
		
		// With all three directions hit, a direction call follows in one second; otherwise the
		// next pitch comes in 2.5 seconds.
		if( cycling.x>0 && cycling.y>0 && cycling.z>0 ) {
			aiState = AI_STATE_CALLED;
			nextTime = Time.time+1.0f;
		} else {
			aiState = AI_STATE_PITCH;
			nextTime = Time.time+2.5f;
		}
	}
}
