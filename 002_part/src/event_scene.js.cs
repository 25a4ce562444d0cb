/*
 * Runs short camera cut-ins that follow a ball object. Each BeginEvent* entry point picks an event
 * ID at random, usually choosing the left or right variant from the sign of the given position's
 * x. It routes that ID through SendMessage to BeginEvent, which records it in nowEvent and for
 * most IDs hides this object's camera by zeroing its viewport width, then enables one scene camera
 * aimed at the ball. Update moves the chase camera each frame during chase events, and EndEvent
 * undoes what BeginEvent did for the recorded ID and then resets nowEvent. Start must run and
 * SetBallObj must supply the ball before any event begins, and LoadRes must supply the two overlay
 * textures that DrawGUI alternates.
 */
using UnityEngine;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
	
[System.Serializable]
public class event_scene : MonoBehaviour {
	/// <summary>
	/// IDs 1 through 10 form the pool BeginEventRandom draws from, and ES_MAX is its exclusive
	/// upper bound, so a new ID inserted below ES_MAX joins that random pool.
	/// </summary>
	public static int ES_NONE = 0;
	public static int ES_CATCHER_VIEW = 1;
	public static int ES_FENCE_VIEW_LEFT = 2;
	public static int ES_FENCE_VIEW_RIGHT = 3;
	public static int ES_PITCHER_VIEW = 4;
	public static int ES_CHASE_SIDE_LEFT = 5;
	public static int ES_CHASE_SIDE_RIGHT = 6;
	public static int ES_BACK_LEFT = 7;
	public static int ES_BACK_RIGHT = 8;
	public static int ES_MID_LEFT = 9;
	public static int ES_MID_RIGHT = 10;
	public static int ES_MAX = 11;
	
	/// <summary>
	/// These two IDs lie outside the random pool and are reached only by explicit calls,
	/// ES_REACTIONLESS through BeginEventReactionless.
	/// </summary>
	public static int ES_CHASE_VIEW = 100;
	public static int ES_REACTIONLESS = 101;
	
	private Camera cameraFenceLeft;
	private Camera cameraFenceRight;
	private Camera cameraBackLeft;
	private Camera cameraBackRight;
	private Camera cameraMidLeft;
	private Camera cameraMidRight;
	private Camera cameraChase;
	private Camera cameraPitcher;
	private game_info gi;
	/// <summary>
	/// Set first in BeginEvent so that EndEvent and Update know which camera to drive or restore,
	/// and reset to ES_NONE when the event ends.
	/// </summary>
	private int nowEvent = ES_NONE;
	private GameObject ballObj;
	/// <summary>
	/// Index 0 and 1 are filled by LoadRes, and focusSel picks which one DrawGUI draws.
	/// </summary>
	private Texture2D[] focusImg = new Texture2D[2];
	/// <summary>
	/// A single backup shared by all the fixed cameras, so it holds only while one event runs at a
	/// time.
	/// </summary>
	private Vector3 cameraAngleBackup;
	/// <summary>
	/// Captured once in Start, so the catcher view always returns the main camera to its starting
	/// orientation rather than to its orientation when the event began.
	/// </summary>
	private Vector3 mainCameraAngleBackup;
	private float fovBackup;
	/// <summary>
	/// Ball position from an earlier frame. The chase modes use it both as the next camera position
	/// and as the anchor for the out-of-range drift.
	/// </summary>
	private Vector3 lastBallPos;
	private bool focusShow = false;
	private int focusSel = 0;
	
	/// <summary>
	/// The asset names must resolve to textures, or the cast yields null and DrawGUI has nothing to
	/// draw.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab) {
		focusImg[0] = (Texture2D)ab.Load("shomerun_effect_focus_A",typeof(Texture2D));
		focusImg[1] = (Texture2D)ab.Load("shomerun_effect_focus_B",typeof(Texture2D));
	}
	
	/// <summary>
	/// Each event camera is located by its path under a "Cameras" object. A missing object makes
	/// that lookup fail at load time rather than later when an event starts.
	/// </summary>
	public virtual void Start() {
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		cameraFenceLeft = GameObject.Find("Cameras/FenceLeft").camera;
		cameraFenceRight = GameObject.Find("Cameras/FenceRight").camera;
		cameraBackLeft = GameObject.Find("Cameras/BackLeft").camera;
		cameraBackRight = GameObject.Find("Cameras/BackRight").camera;
		cameraMidLeft = GameObject.Find("Cameras/MiddleLeft").camera;
		cameraMidRight = GameObject.Find("Cameras/MiddleRight").camera;
		cameraChase = GameObject.Find("Cameras/ChaseCamera").camera;
		cameraPitcher = GameObject.Find("Cameras/PitcherView").camera;
		mainCameraAngleBackup = GameObject.FindWithTag("MainCamera").transform.eulerAngles;
	}
	
	/// <summary>
	/// Switches off all eight event cameras.
	/// </summary>
	public virtual void ClearEventCamera() {
		if (cameraFenceLeft.enabled) cameraFenceLeft.enabled = false;
		if (cameraFenceRight) cameraFenceRight.enabled = false;
		if (cameraBackLeft) cameraBackLeft.enabled = false;
		if (cameraBackRight) cameraBackRight.enabled = false;
		if (cameraMidLeft) cameraMidLeft.enabled = false;
		if (cameraMidRight) cameraMidRight.enabled = false;
		if (cameraChase) cameraChase.enabled = false;
		if (cameraPitcher) cameraPitcher.enabled = false;
	}
	
	/// <summary>
	/// Every event reads this ball, and EndEvent(GameObject) compares against it, so it must be set
	/// before any BeginEvent call.
	/// </summary>
	public virtual void SetBallObj(GameObject obj) {
		ballObj = obj;
	}
	
	/// <summary>
	/// The integer Random.Range excludes its max, so ed is 1..10. Catcher and pitcher views pass
	/// through unchanged, and each paired ID is replaced by its side from p.x. For example, a roll
	/// of 3 with p.x = -20 becomes ES_FENCE_VIEW_LEFT (2). A roll of 3 or 2 therefore yields the
	/// same view, making paired views twice as likely as single ones.
	/// </summary>
	public virtual void BeginEventRandom(Vector3 p) {
		int ed = Random.Range(1,ES_MAX);
		if(ed == ES_FENCE_VIEW_LEFT || ed == ES_FENCE_VIEW_RIGHT) {
			if(p.x > 0) {
				ed = ES_FENCE_VIEW_RIGHT;
			} else {
				ed = ES_FENCE_VIEW_LEFT;
			}
		} else if(ed == ES_CHASE_SIDE_LEFT || ed == ES_CHASE_SIDE_RIGHT) {
			if(p.x > 0) {
				ed = ES_CHASE_SIDE_RIGHT;
			} else {
				ed = ES_CHASE_SIDE_LEFT;
			}
		} else if(ed == ES_BACK_LEFT || ed == ES_BACK_RIGHT) {
			if(p.x > 0) {
				ed = ES_BACK_RIGHT;
			} else {
				ed = ES_BACK_LEFT;
			}
		} else if(ed == ES_MID_LEFT || ed == ES_MID_RIGHT) {
			if(p.x > 0) {
				ed = ES_MID_RIGHT;
			} else {
				ed = ES_MID_LEFT;
			}
		}
		SendMessage("BeginEvent",ed);
	}

	/// <summary>
	/// Picks one of five buckets (0..4) with equal odds. The bucket number is then overwritten by
	/// the real event ID, so the value 1 becomes ES_PITCHER_VIEW (4), the only side-independent
	/// choice here.
	/// </summary>
	public virtual void BeginEventStrong(Vector3 p) {
		int ed = Random.Range(0,5);
		switch(ed) {
		case 0:
			if(p.x > 0) {
				ed = ES_CHASE_SIDE_RIGHT;
			} else {
				ed = ES_CHASE_SIDE_LEFT;
			}
			break;
		case 1:
			ed = ES_PITCHER_VIEW;
			break;
		case 2:
			if(p.x > 0) {
				ed = ES_FENCE_VIEW_RIGHT;
			} else {
				ed = ES_FENCE_VIEW_LEFT;
			}
			break;
		case 3:
			if(p.x > 0) {
				ed = ES_BACK_RIGHT;
			} else {
				ed = ES_BACK_LEFT;
			}
			break;
		case 4:
			if(p.x > 0) {
				ed = ES_MID_RIGHT;
			} else {
				ed = ES_MID_LEFT;
			}
			break;
		default: break;
		}
		SendMessage("BeginEvent",ed);
	}
	
	/// <summary>
	/// The left or right chase-side view is chosen from the sign of p.x, with x of exactly 0
	/// counted as left.
	/// </summary>
	public virtual void BeginEventChase(Vector3 p) {
		int ed = Random.Range(0,1);
		switch (ed) {
		case 0: {
			if(p.x > 0) {
				ed = ES_CHASE_SIDE_RIGHT;
			} else {
				ed = ES_CHASE_SIDE_LEFT;
			}
			break; }
		case 1:
			break;
		default: break;
		}
		SendMessage("BeginEvent",ed);
	}
	
	/// <summary>
	/// Splits evenly between a fence view on the ball's side and the catcher view.
	/// </summary>
	public virtual void BeginEventFixedView(Vector3 p) {
		int ed = Random.Range(0,2);
		switch (ed) {
		case 0: {
			if(p.x > 0) {
				ed = ES_FENCE_VIEW_RIGHT;
			} else {
				ed = ES_FENCE_VIEW_LEFT;
			}
			break; }
		case 1: {
			ed = ES_CATCHER_VIEW;
			break; }
		default: break;
		}
		SendMessage("BeginEvent",ed);
	}
	
	/// <summary>
	/// Calls BeginEvent directly instead of through SendMessage. The position is ignored.
	/// </summary>
	public virtual void BeginEventReactionless(Vector3 p) {
		BeginEvent(ES_REACTIONLESS);
	}
	
	/// <summary>
	/// Picks among four buckets, then waits 0.1 seconds before dispatching, so as an IEnumerator it
	/// runs its body only when driven as a coroutine.
	/// </summary>
	public virtual IEnumerator BeginEventLight(Vector3 p) {
		int ed = Random.Range(0,4);
		switch (ed) {
		case 0: {
			if(p.x > 0) {
				ed = ES_FENCE_VIEW_RIGHT;
			} else {
				ed = ES_FENCE_VIEW_LEFT;
			}
			break; }
		case 1:
			ed = ES_CATCHER_VIEW;
			break;
		case 2:
			ed = ES_PITCHER_VIEW;
			break;
		case 3:
			if (p.x > 0) {
				ed = ES_BACK_RIGHT;
			} else {
				ed = ES_BACK_LEFT;
			}
			break;
		default: break;
		}
		yield return new WaitForSeconds(0.1f);
		SendMessage("BeginEvent",ed);
	}
	
	/// <summary>
	/// Every branch except the catcher and reactionless views follows the same steps. It collapses
	/// this object's camera viewport to zero width, enables the event camera, and passes that
	/// camera to ShowBallFT. It also backs up the camera's angles for EndEvent and tells the camera
	/// to target the ball.
	/// </summary>
	public virtual void BeginEvent(int eventID) {
		nowEvent = eventID;
		// Spectator plan mode is turned on for every event. The reactionless branch switches it
		// straight back off.
		gi.curStage.SendMessage("SpectatorPlanMode",true);
		// The catcher view reuses the main camera instead of a scene camera, so only its field of
		// view is saved here. EndEvent restores its angles from the Start backup.
		if(eventID == ES_CATCHER_VIEW) {
			fovBackup = Camera.main.fov;
			Camera.main.SendMessage("SetTargetObj",ballObj);
			return;
		} else if(eventID == ES_REACTIONLESS) {
			gi.curStage.SendMessage("SpectatorPlanMode",false);
			return;
		} else if(eventID == ES_FENCE_VIEW_LEFT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraFenceLeft.enabled = true;
			SendMessage("ShowBallFT",cameraFenceLeft);
			cameraAngleBackup = cameraFenceLeft.transform.eulerAngles;
			cameraFenceLeft.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_FENCE_VIEW_RIGHT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraFenceRight.enabled = true;
			SendMessage("ShowBallFT",cameraFenceRight);
			cameraAngleBackup = cameraFenceRight.transform.eulerAngles;
			cameraFenceRight.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_BACK_LEFT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraBackLeft.enabled = true;
			SendMessage("ShowBallFT",cameraBackLeft);
			cameraAngleBackup = cameraBackLeft.transform.eulerAngles;
			cameraBackLeft.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_BACK_RIGHT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraBackRight.enabled = true;
			SendMessage("ShowBallFT",cameraBackRight);
			cameraAngleBackup = cameraBackRight.transform.eulerAngles;
			cameraBackRight.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_MID_LEFT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraMidLeft.enabled = true;
			SendMessage("ShowBallFT",cameraMidLeft);
			cameraAngleBackup = cameraMidLeft.transform.eulerAngles;
			cameraMidLeft.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_MID_RIGHT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraMidRight.enabled = true;
			SendMessage("ShowBallFT",cameraMidRight);
			cameraAngleBackup = cameraMidRight.transform.eulerAngles;
			cameraMidRight.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_PITCHER_VIEW) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraPitcher.enabled = true;
			SendMessage("ShowBallFT",cameraPitcher);
			cameraAngleBackup = cameraPitcher.transform.eulerAngles;
			cameraPitcher.SendMessage("SetTargetObj",ballObj);
		} else if(eventID == ES_CHASE_SIDE_LEFT || eventID == ES_CHASE_SIDE_RIGHT) {
			float w = 0f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraChase.enabled = true;
			SendMessage("ShowBallFT",cameraChase);
			cameraChase.SendMessage("SetTargetObj",ballObj);
			lastBallPos = ballObj.transform.position;
			cameraChase.transform.position = ballObj.transform.position;
			if(cameraChase.transform.position.z < -7000) {
				int n = -7000;
				Vector3 nn = cameraChase.transform.position;
				float nv = n;
				nn.z = nv;
				cameraChase.transform.position = nn;
			}
			if(cameraChase.transform.position.x > 5000) {
				int x = 5000;
				Vector3 xn = cameraChase.transform.position;
				float xv = x;
				xn.x = xv;
				cameraChase.transform.position = xn;
			}
			if(cameraChase.transform.position.x < -5000) {
				int x = -5000;
				Vector3 xn = cameraChase.transform.position;
				float xv = x;
				xn.x = xv;
				cameraChase.transform.position = xn;
			}
			if(cameraChase.transform.position.y > 4250) {
				int y = 4250;
				Vector3 yn = cameraChase.transform.position;
				float yv = y;
				yn.y = yv;
				cameraChase.transform.position = yn;
			}
		} else if(eventID == ES_CHASE_VIEW) {
			lastBallPos = ballObj.transform.position;
			int s = 5;
			Vector3 sn = ballObj.transform.localScale;
			float sv = s;
			sn.x = sv;
			ballObj.transform.localScale = sn;
		}
	}
	
	/// <summary>
	/// There is no lower bound on y and no upper bound on z.
	/// </summary>
	public virtual bool IsValidCameraPosition(Vector3 pos) {
		return pos.z >= -7000 && pos.x <= 5000 && pos.x >= -5000 && pos.y <= 4250;
	}
	
	/// <summary>
	/// Ignores end requests for any ball other than the one given to SetBallObj.
	/// </summary>
	public virtual void EndEvent(GameObject ball) {
		if(ball != ballObj) return;
		EndEvent();
	}
	
	/// <summary>
	/// Branches on nowEvent, so it undoes only what BeginEvent did for that ID. A viewport width of
	/// 1 gives this object's camera its full width back. The fixed cameras get their backed-up
	/// angles, and their SmoothLookAt target is cleared directly.
	/// </summary>
	public virtual void EndEvent() {
		SendMessage ("HideBallFT");
		game_info gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		gi.curStage.SendMessage("SpectatorPlanMode",false);
		if(nowEvent == ES_CATCHER_VIEW) {
			Camera.main.transform.eulerAngles = mainCameraAngleBackup;
			Camera.main.fov = fovBackup;
			Camera.main.SendMessage("ClearTargetObj");
		} else if(nowEvent == ES_REACTIONLESS) {
		} else if(nowEvent == ES_FENCE_VIEW_LEFT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraFenceLeft.enabled = false;
			cameraFenceLeft.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraFenceLeft.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_FENCE_VIEW_RIGHT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraFenceRight.enabled = false;
			cameraFenceRight.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraFenceRight.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_BACK_LEFT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraBackLeft.enabled = false;
			cameraBackLeft.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraBackLeft.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_BACK_RIGHT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraBackRight.enabled = false;
			cameraBackRight.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraBackRight.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_MID_LEFT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraMidLeft.enabled = false;
			cameraMidLeft.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraMidLeft.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_MID_RIGHT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraMidRight.enabled = false;
			cameraMidRight.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraMidRight.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_PITCHER_VIEW) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraPitcher.enabled = false;
			cameraPitcher.transform.eulerAngles = cameraAngleBackup;
			SmoothLookAt smooth = (SmoothLookAt)cameraPitcher.GetComponent(typeof(SmoothLookAt));
			smooth.target = null;
		} else if(nowEvent == ES_CHASE_SIDE_LEFT || nowEvent == ES_CHASE_SIDE_RIGHT) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraChase.enabled = false;
			cameraChase.SendMessage("ClearTargetObj");
		} else if(nowEvent == ES_CHASE_VIEW) {
			float w = 1f;
			Rect rect = camera.rect;
			rect.width = w;
			camera.rect = rect;
			cameraChase.enabled = false;
			focusShow = false;
		}
		// Resetting here stops Update from moving the chase camera on later frames.
		nowEvent = ES_NONE;
	}

	/// <summary>
	/// Runs every frame. Only the three chase IDs do any work, and each reads ballObj, so the ball
	/// must stay assigned while such an event is active.
	/// </summary>
	public virtual void Update() {
		if(nowEvent == ES_CHASE_VIEW) {
			// First phase of the chase view: once the ball is more than 300 units from its
			// recorded start, the chase camera takes over at that start point, facing the ball,
			// with the focus overlay shown.
			if(!cameraChase.camera.enabled && Vector3.Distance(lastBallPos,ballObj.transform.position) > 300) {
				float w = 0f;
				Rect rect = camera.rect;
				rect.width = w;
				camera.rect = rect;
				cameraChase.camera.enabled = true;
				SendMessage("ShowBallFT",cameraChase.camera);
				cameraChase.transform.position = lastBallPos;
				cameraChase.transform.LookAt(ballObj.transform);
				lastBallPos = ballObj.transform.position;
				focusShow = true;
			} else if(cameraChase.camera.enabled && Vector3.Distance(new Vector3(0,0,0),ballObj.transform.position) < 7000) {
				cameraChase.transform.position = lastBallPos;
				cameraChase.transform.LookAt(ballObj.transform);
				lastBallPos = ballObj.transform.position;
				focusSel = (focusSel == 1) ? 0 : 1;
			} else if(cameraChase.camera.enabled) {
				focusShow = false;
				cameraChase.transform.LookAt(ballObj.transform);
				lastBallPos = ballObj.transform.position;
			}
		} else if(nowEvent == ES_CHASE_SIDE_LEFT) {
			// In range, the camera sits at the ball offset by (+100, +100, -100). The three
			// per-axis writes add up to that single offset.
			if(cameraChase.camera.enabled && Vector3.Distance(new Vector3(0,0,0),ballObj.transform.position) < 7000) {
				cameraChase.transform.position = ballObj.transform.position;
				float x = cameraChase.transform.position.x+100;
				Vector3 xn = cameraChase.transform.position;
				float xv = x;
				xn.x = xv;
				cameraChase.transform.position = xn;
				float y = cameraChase.transform.position.y+100;
				Vector3 yn = cameraChase.transform.position;
				float yv = y;
				yn.y = yv;
				cameraChase.transform.position = yn;
				float z = cameraChase.transform.position.z-100;
				Vector3 zn = cameraChase.transform.position;
				float zv = z;
				zn.z = zv;
				cameraChase.transform.position = zn;
				cameraChase.transform.LookAt(ballObj.transform);
				lastBallPos = ballObj.transform.position;
			} else if(cameraChase.camera.enabled && IsValidCameraPosition(cameraChase.transform.position)) {
				float z = lastBallPos.z-(lastBallPos.z-ballObj.transform.position.z)*0.3f;
				Vector3 zn = cameraChase.transform.position;
				float zv = z;
				zn.z = zv;
				cameraChase.transform.position = zn;
			}
		} else if(nowEvent == ES_CHASE_SIDE_RIGHT) {
			// Mirror of the left side: the x offset is -100 instead of +100.
			if(cameraChase.camera.enabled && Vector3.Distance(new Vector3(0,0,0),ballObj.transform.position) < 7000) {
				cameraChase.transform.position = ballObj.transform.position;
				float x = cameraChase.transform.position.x-100;
				Vector3 xn = cameraChase.transform.position;
				float xv = x;
				xn.x = xv;
				cameraChase.transform.position = xn;
				float y = cameraChase.transform.position.y+100;
				Vector3 yn = cameraChase.transform.position;
				float yv = y;
				yn.y = yv;
				cameraChase.transform.position = yn;
				float z = cameraChase.transform.position.z-100;
				Vector3 zn = cameraChase.transform.position;
				float zv = z;
				zn.z = zv;
				cameraChase.transform.position = zn;
				cameraChase.transform.LookAt(ballObj.transform);
				lastBallPos = ballObj.transform.position;
			} else if(cameraChase.camera.enabled && IsValidCameraPosition(cameraChase.transform.position)) {
				float z = lastBallPos.z-(lastBallPos.z-ballObj.transform.position.z)*0.3f;
				Vector3 zn = cameraChase.transform.position;
				float zv = z;
				zn.z = zv;
				cameraChase.transform.position = zn;
			}
		}
	}
	
	/// <summary>
	/// Draws the chosen focus texture over the whole gi.width by gi.height area. Since DrawGUI is
	/// not a Unity callback name, it draws only when another component calls it during a GUI pass.
	/// </summary>
	public virtual void DrawGUI() {
		if(focusShow) GUI.DrawTexture(new Rect(0,0,gi.width,gi.height),focusImg[focusSel]);
	}
	
	public virtual void Main() {
	}
}
