/*
 * Moves a pitched ball along a point path over a fixed flight time while spinning it, and reports
 * to the camera, strike zone and player through SendMessage. One of the two Init methods must run
 * first to pick the target camera. StartMagicBall then sets up a pitch, and Update advances it
 * each frame. The pitch ends as a strike when the path runs out, or stops early through Hit or
 * ClearPitchMoving. The strike index found at start decides when the position and the pitch info
 * are sent, each once per pitch.
 */
using UnityEngine;

[System.Serializable]
public class magicball_movement : MonoBehaviour
{
	

/// <summary>
/// Z depth the path must reach to count as the strike point; StartMagicBall compares each point's z
/// against it.
/// </summary>
private float strikeZ;
public Vector3 rotateWeight;
public bool isMoving = false;
private float strikeWt;
private Vector3 strikePos;




private float startTime = 0;
/// <summary>
/// Per-pitch copy of the path with the aim offset applied, so the Pitching points themselves are
/// left unchanged.
/// </summary>
private Vector3[] thisMovement = null;

private float pitchSpeed;
private bool isBallPosSended = false;
private Vector3 lastPos;
/// <summary>
/// Float index of the first point at or past strikeZ, -1 until found; it is cast to int wherever it
/// is used as an index.
/// </summary>
private float strikeIdx;
private Pitching thisPitchData = null;
private bool isRotation = true;

private GameObject mainCameraObj;
private gui_strikezone scStrikezone = null;
private play_sound sfx;
private bool isBallInfoSended;
private bool isPIP;
/// <summary>
/// Vertical offset added at pitch start; InitPIPMode replaces it with the PIP object's height.
/// </summary>
private int pipY = 100000;

public void Main(){}


public void InitPlayerMode() //플레이어모드에선 이 함수대신, strikezone->initPlayerMode()
{
	mainCameraObj = GameObject.FindWithTag("MainCamera");	
	scStrikezone = (gui_strikezone)mainCameraObj.GetComponent(typeof(gui_strikezone));
	sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
}

public void InitPIPMode() //플레이어모드가 아닌 일반웨이브에서는 이 함수를 초기화로 사용
{
	mainCameraObj = GameObject.FindWithTag("PIPCamera");
	isPIP = true;
	GameObject pipObj = GameObject.Find("PIP");
	pipY = (int)(pipObj.transform.position.y);
}


public void StartMagicBall(Pitching pitchData, float speed, int x, int y)
{
	isBallPosSended = false;
	isBallInfoSended = false;
	pitchSpeed = speed;
	thisPitchData = pitchData;
	startTime = Time.time;
	isMoving = true;
	thisMovement = new Vector3[pitchData.pts.Length];
	strikeIdx = -1;
	for(int i = 0 ; i < thisMovement.Length ; i++)
	{
		thisMovement[i] = pitchData.pts[i];
		if(strikeIdx == -1 && pitchData.pts[i].z >= strikeZ)
		{
			strikeIdx = i;
		}
	}
	// The offset grows along the path by (i+1)/Length: with 4 points and x=8, point 1 moves 4 and
	// point 3 moves the full 8, while point 0 stays put.
	for(int i = 1 ; i < thisMovement.Length ; i++)
	{
		var wt = UnityScript.Lang.UnityBuiltins.parseFloat(i + 1) / UnityScript.Lang.UnityBuiltins.parseFloat(thisMovement.Length);
		thisMovement[i].x += x * wt;
		thisMovement[i].y += y * wt;
	}
	transform.position = thisMovement[0];

	var newY = transform.position.y + pipY;
	Vector3 newPos = transform.position;
	newPos.y = newY;
	transform.position = newPos;
	lastPos = thisMovement[0];
	rotateWeight = new Vector3(Random.Range(10,1000),Random.Range(10,1000),Random.Range(10,1000));
	isRotation = true;
	strikePos = GetStrikeBallPos();
	// strikeIdx is a float, so this is a real fraction; for example, index 30 of 60 points gives
	// 0.5.
	strikeWt = strikeIdx / thisMovement.Length;
}

public void Update()
{

	if(isMoving)
	{	
		// pitchSpeed is the flight duration in seconds, so wt runs from 0 to 1 over the flight;
		// with 50 points, wt 0.5 gives idx 24.
		var wt = (Time.time - startTime) / pitchSpeed;
		var idx = (int)(wt * thisMovement.Length - 1);
		
		
		// Reaching the end of the path without a hit counts as a called strike.
		if(wt >= 1)
		{
			
			isMoving = false;
			//기본 스트라이크처리	
			SendMessage("DestroyBall");
			mainCameraObj.SendMessage("OnResult", "strike"); //기본스트라이크가 되면 결과창 결과를 스트라이크로..			

			mainCameraObj.SendMessage("ShakeCamera", 2);  //카메라 쉐이킹
			
			 //결과창 발동 및 스트라이크로 처리
			if(isPIP == false)
			{
				sfx.Play(play_sound.SFX_CATCH);  //포수 캐칭사운드
				sfx.PlayDouble(play_sound.SFX_STRIKE);  //심판 스트라이크 사운드
			}
			
		
		}
		else
		{
			
			//보정
			Vector3 curPos = thisMovement[idx];
			// PIP balls are shifted up by a fixed 100000 here, not by pipY.
			if(isPIP) curPos.y += 100000;
			transform.position = curPos;
			// Position and info go out once, on the first frame the ball reaches the strike point.
			if(isBallPosSended == false && idx >= strikeIdx )			
			{
				SendBallPos();
				SendBallInfo();
			}
			lastPos = thisMovement[idx];
			// Feeds the auto-target only until the ball passes the strike point, passing the
			// strike fraction and the current progress.
			if(scStrikezone && scStrikezone.isAutoTarget && idx <= strikeIdx)
			{
				scStrikezone.SetBallPosForAutoTarget(strikePos ,strikeWt, wt);
			}
						
			
		}
		
		if(isRotation) transform.Rotate( rotateWeight * Time.deltaTime * 2);
	}
}

public void RewindMovingTime(float t)
{
	if(thisMovement == null) {
		print("isMoving:" + isMoving 
		+ ", startTime:" + startTime
		+ ", Time:" + Time.time 
		+ ", wt:" + ((Time.time - startTime) / pitchSpeed)
		+ ", isBallPosSended:" + isBallPosSended );
		return;
	}
	
	// A larger startTime shortens the elapsed time, so a positive t moves the ball back along its
	// path by t seconds.
	startTime += t;
	
		
	var wt = (Time.time - startTime) / pitchSpeed;
	var idx = (int)(thisMovement.Length * wt -1);
	transform.position = thisMovement[idx];
	lastPos = thisMovement[idx];
}



public Vector3 GetFuturePos(float t)
{
		
		// Samples the path t seconds ahead; unlike Update, there is no -1 on the index, and
		// (0,0,5000) marks a time outside the flight.
		var wt = (Time.time - startTime + t) / pitchSpeed;		
		var idx = (int)(thisMovement.Length * wt);
		
		if(wt >= 1 || idx < 0 || idx >= thisMovement.Length) {
			return new Vector3(0,0,5000);
		}
		else {
			return new Vector3(thisMovement[idx].x, thisMovement[idx].y, thisMovement[idx].z);
		}

}

public void SendBallPos()
{
	// Runs only once per pitch and only while in flight, so calls after Hit or after the path ends
	// do nothing.
	if(isBallPosSended || isMoving == false) return;
	isBallPosSended = true;
	
	var ballPos = thisMovement[(int)strikeIdx];
	
	
	var param = new BallPosParam();
	param.ballPos = ballPos;
	param.pitchData = thisPitchData;
	
	// In PIP mode the position goes to its camera by message; otherwise the strike zone's
	// coroutine shows it.
	if(isPIP) {
		mainCameraObj.SendMessage("SetBallPos", param);
	}
	else {
		scStrikezone.StartCoroutine_Auto(scStrikezone.SetBallPos(param));
	}

	//히트임팩트 및 스트라이크존에서의 표시

	GameObject playerObj;
	if(isPIP) {
		playerObj = GameObject.FindWithTag("PIPPlayer");
	}
	else {
		playerObj = GameObject.FindWithTag("Player");
	}
	
	//PIP 플레이어, 메인 플레이어에 BallPos가 보여짐을 전달합니다
	//이로써 플레이어는 OnBallPosShow 펑션을 가지게 되었습니다.
	if(playerObj)playerObj.SendMessage("OnBallPosShow");
	
}

public Vector3 GetStrikeBallPos(){return thisMovement[(int)strikeIdx];}



public void SendBallInfo()
{
	if(isBallInfoSended || thisPitchData == null || isMoving == false) return;
	
	var fSpeed = pitchSpeed;
	// Halving or quartering the duration doubles or quadruples the speed shown for these named
	// pitches.
	if(thisPitchData.name == "Snake") fSpeed = fSpeed * 0.5f;
	else if(thisPitchData.name == "Golden Hawk") fSpeed = fSpeed * 0.25f;

	// The expression reduces to 1.1 / fSpeed * 98.75, so a 1.1 second flight shows about 98 mph
	// and shorter flights show more.
	mainCameraObj.SendMessage("SetBallSpeed", UnityScript.Lang.UnityBuiltins.parseInt( (1.0f - (1.0f - (1.1f/fSpeed)) / 1.0f) * 158 / 1.6f) +" mph");
	mainCameraObj.SendMessage("SetBallType", thisPitchData.name);
	mainCameraObj.SendMessage("ShowBallInfo", thisPitchData.name);
	isBallInfoSended = true;
}


/// <summary>
/// Pitch info is still shown when a hit comes before the strike point, and clearing isMoving halts
/// Update's movement.
/// </summary>
public void Hit()
{
	SendBallInfo();
	isMoving = false;
}

public void ClearPitchMoving()
{
	// Stops movement without sending any pitch info.
	isMoving = false;
}

public void ForcedHit()
{
	Hit();
}

public void StopRotation()
{
	isRotation = false;
}

public void ContinueRotation()
{
	isRotation = true;
}


}
