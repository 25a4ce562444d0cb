/*
 * Switches the view of a tracked ball between this object's own camera and eight
 * picture-in-picture cameras found under "PIP", and steers those cameras while an event runs. Each
 * BeginEvent* entry point picks an event id from a random roll and the sign of the ball's x.
 * BeginEvent then enables the chosen camera, backs up its angles and records the id in nowEvent.
 * Update moves the chase camera each frame for the chase ids, and DrawGUI overlays a focus image
 * while focusShow is set. EndEvent or RestoreCamera undo whatever nowEvent names, and SetBallObj
 * must run before BeginEvent has any effect.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class pip_event_scene : MonoBehaviour
{
    /// <summary>
    /// ES_NONE keeps its default of 0 and means no event is active. BeginEventRandom rolls ids 1 to
    /// 10, with ES_MAX as the exclusive upper bound, and no roll here reaches 100 or 101.
    /// </summary>
    public static int ES_NONE;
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
	public static int ES_CHASE_VIEW = 100;
	public static int ES_REACTIONLESS = 101;
	/// <summary>
	/// Start looks these up by path and SetupEventCameras gives them one shared viewport. During an
	/// event at most one of them is enabled in place of this object's camera.
	/// </summary>
	private Camera cameraFenceLeft;
	private Camera cameraFenceRight;
	private Camera cameraBackLeft;
	private Camera cameraBackRight;
	private Camera cameraMidLeft;
	private Camera cameraMidRight;
	private Camera cameraChase;
	private Camera cameraPitcher;
	/// <summary>
	/// Id of the running event. EndEvent and Update branch on it, and EndEvent sets it back to
	/// ES_NONE.
	/// </summary>
	private int nowEvent = ES_NONE;
	private GameObject ballObj;
	/// <summary>
	/// Indexed by focusSel, which Update flips between 0 and 1 on every frame of the near chase
	/// phase.
	/// </summary>
	private Texture2D[] focusImg = new Texture2D[2];
	/// <summary>
	/// A single slot shared by all PIP cameras: Euler angles saved when an event starts and written
	/// back in EndEvent. Starting a second event without EndEvent overwrites it.
	/// </summary>
	private Vector3 cameraAngleBackup;
	/// <summary>
	/// Used only by the catcher view, which restores to this startup angle rather than to the angle
	/// at event start.
	/// </summary>
	private Vector3 mainCameraAngleBackup;
	private float fovBackup;
	/// <summary>
	/// Ball position remembered for the chase logic. Update measures the ball's travel against it,
	/// and the side chase eases its z from it.
	/// </summary>
	private Vector3 lastBallPos;
	private bool focusShow;
	private int focusSel;
	private pip_controller pc;
	private game_info gi;
	/// <summary>
	/// Acts as the centre (0, pipY, 0) for the distance checks and as the base of the chase
	/// camera's height limit.
	/// </summary>
	private int pipY = 100000;

    public void Awake()
    {
        // Loaded in Awake so both images are in place before any DrawGUI call.
        focusImg[0] = ((Texture2D)(Resources.Load("gui/shomerun_effect_focus_A", typeof(Texture2D))));
        focusImg[1] = ((Texture2D)(Resources.Load("gui/shomerun_effect_focus_B", typeof(Texture2D))));
    }

	public void Start ()
	{
		// Each path must name an existing, active object when Start runs. Otherwise Find returns
		// null and the .camera access throws.
		cameraFenceLeft = GameObject.Find("PIP/PIPCameraFenceLeft").camera;
		cameraFenceRight = GameObject.Find("PIP/PIPCameraFenceRight").camera;
		cameraBackLeft = GameObject.Find("PIP/PIPCameraBackLeft").camera;
		cameraBackRight = GameObject.Find("PIP/PIPCameraBackRight").camera;
		cameraMidLeft = GameObject.Find("PIP/PIPCameraMiddleLeft").camera;
		cameraMidRight = GameObject.Find("PIP/PIPCameraMiddleRight").camera;
		cameraChase = GameObject.Find("PIP/PIPCameraChaseCamera").camera;
		cameraPitcher = GameObject.Find("PIP/PIPCameraPitcherView").camera;
		gi = ((game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info))));
		pc = ((pip_controller)(GetComponent(typeof(pip_controller))));
		// Captured once here, so the catcher view always returns to the angle the camera had at
		// startup.
		mainCameraAngleBackup = transform.eulerAngles;
	}

	/// <summary>
	/// All eight PIP cameras get the same normalized viewport rect, so whichever one an event
	/// enables draws into the same screen region.
	/// </summary>
	public void SetupEventCameras (Rect rc)
	{
		(cameraFenceLeft.camera).rect = rc;
		(cameraFenceRight.camera).rect = rc;
		(cameraBackLeft.camera).rect = rc;
		(cameraBackRight.camera).rect = rc;
		(cameraMidLeft.camera).rect = rc;
		(cameraMidRight.camera).rect = rc;
		(cameraChase.camera).rect = rc;
		(cameraPitcher.camera).rect = rc;
	}

	/// <summary>
	/// Ends any active event first so its backups are applied. It then forces every PIP camera off
	/// and this camera on, whatever EndEvent did.
	/// </summary>
	public void RestoreCamera ()
	{
		if(nowEvent != ES_NONE)
		{
			EndEvent();
		}
		(cameraFenceLeft.camera).enabled = false;
		(cameraFenceRight.camera).enabled = false;
		(cameraBackLeft.camera).enabled = false;
		(cameraBackRight.camera).enabled = false;
		(cameraMidLeft.camera).enabled = false;
		(cameraMidRight.camera).enabled = false;
		(cameraChase.camera).enabled = false;
		(cameraPitcher.camera).enabled = false;
		(camera).enabled = true;
	}

	/// <summary>
	/// Only this object is tracked. BeginEvent does nothing while it is null or destroyed, and
	/// EndEvent(GameObject) ignores any other ball.
	/// </summary>
	public void SetBallObj (GameObject obj)
	{
        ballObj = obj;
	}

	public void BeginEventRandom (Vector3 p)
	{
		// Rolls 1 to 10, then collapses each left/right pair by side. For example, a roll of 3
		// with p.x = -20 becomes ES_FENCE_VIEW_LEFT. Each paired view therefore has a 2 in 10
		// chance, while catcher and pitcher have 1 in 10 each.
		int eventID = UnityEngine.Random.Range(1, ES_MAX);
		// In every picker, p.x of exactly 0 counts as the left side.
		if(eventID == ES_FENCE_VIEW_LEFT || eventID == ES_FENCE_VIEW_RIGHT)
		{
			if(p.x <= 0)
			{
				eventID = ES_FENCE_VIEW_LEFT;
			}
			else
			{
				eventID = ES_FENCE_VIEW_RIGHT;
			}
		}
		else if(eventID == ES_CHASE_SIDE_LEFT || eventID == ES_CHASE_SIDE_RIGHT)
		{
			if(p.x <= 0)
			{
				eventID = ES_CHASE_SIDE_LEFT;
			}
			else
			{
				eventID = ES_CHASE_SIDE_RIGHT;
			}
		}
		else if(eventID == ES_BACK_LEFT || eventID == ES_BACK_RIGHT)
		{
			if(p.x <= 0)
			{
				eventID = ES_BACK_LEFT;
			}
			else
			{
				eventID = ES_BACK_RIGHT;
			}
		}
		else if(eventID == ES_MID_LEFT || eventID == ES_MID_RIGHT)
		{
			if(p.x <= 0)
			{
				eventID = ES_MID_LEFT;
			}
			else
			{
				eventID = ES_MID_RIGHT;
			}
		}
		// SendMessage reaches a BeginEvent method on every component of this GameObject, not only
		// on this one.
		SendMessage("BeginEvent", eventID);
	}

	public void BeginEventStrong (Vector3 p)
	{
		// Five equally likely views, 0 to 4. The pitcher view has no side variant.
		int eventID = UnityEngine.Random.Range(0, 5);
		switch(eventID)
		{
		case 0:
			if(p.x <= 0)
			{
				eventID = ES_CHASE_SIDE_LEFT;
			}
			else
			{
				eventID = ES_CHASE_SIDE_RIGHT;
			}
			break;
		case 1:
			eventID = ES_PITCHER_VIEW;
			break;
		case 2:
			if(p.x <= 0)
			{
				eventID = ES_FENCE_VIEW_LEFT;
			}
			else
			{
				eventID = ES_FENCE_VIEW_RIGHT;
			}
			break;
		case 3:
			if(p.x <= 0)
			{
				eventID = ES_BACK_LEFT;
			}
			else
			{
				eventID = ES_BACK_RIGHT;
			}
			break;
		case 4:
			if(p.x <= 0)
			{
				eventID = ES_MID_LEFT;
			}
			else
			{
				eventID = ES_MID_RIGHT;
			}
		break;
		}
		SendMessage("BeginEvent", eventID);
	}

	public void BeginEventChase (Vector3 p)
	{
		// Integer Range(0, 1) always returns 0, so this always picks a chase side view by p.x.
		int eventID = UnityEngine.Random.Range(0, 1);
		switch(eventID)
		{
		case 0:
			if(p.x <= 0)
			{
				eventID = ES_CHASE_SIDE_LEFT;
			}
			else
			{
				eventID = ES_CHASE_SIDE_RIGHT;
			}
			break;
		}
		SendMessage("BeginEvent", eventID);
	}

	public void BeginEventFixedView (Vector3 p)
	{
		// Half of the rolls give the fence view on the ball's side and half give the catcher view.
		int eventID = UnityEngine.Random.Range(0, 2);
		switch(eventID)
		{
		case 0:
			if(p.x <= 0)
			{
				eventID = ES_FENCE_VIEW_LEFT;
			}
			else
			{
				eventID = ES_FENCE_VIEW_RIGHT;
			}
			break;
		case 1:
			eventID = ES_CATCHER_VIEW;
			break;
		}
		SendMessage("BeginEvent", eventID);
	}

	public void BeginEventReactionless (Vector3 p)
	{
		// Calls this component's BeginEvent directly instead of through SendMessage. Id 101
		// matches no case there, so the event only renames the ball, sends ShowBallFT and sets
		// nowEvent.
		BeginEvent(ES_REACTIONLESS);
	}

	public void BeginEventLight (Vector3 p)
	{
		// Four equally likely views: fence or back by side, catcher, or pitcher.
		int eventID = UnityEngine.Random.Range(0, 4);
		switch(eventID)
		{
		case 0:
			if(p.x <= 0)
			{
				eventID = ES_FENCE_VIEW_LEFT;
			}
			else
			{
				eventID = ES_FENCE_VIEW_RIGHT;
			}
			break;
		case 1:
			eventID = ES_CATCHER_VIEW;
			break;
		case 2:
			eventID = ES_PITCHER_VIEW;
			break;
		case 3:
			if(p.x <= 0)
			{
				eventID = ES_BACK_LEFT;
			}
			else
			{
				eventID = ES_BACK_RIGHT;
			}
			break;
		}
		SendMessage("BeginEvent", eventID);
	}

	public void BeginEvent (int eventID)
	{
		// With no ball nothing is recorded, so nowEvent keeps its previous value.
		if(!ballObj)
		{
			return;
		}
		ballObj.name = "ball PIP!!!!";
		nowEvent = eventID;
		SendMessage("ShowBallFT");
		switch(eventID)
		{
		// The catcher view keeps this camera on. It saves the field of view and targets the ball
		// from this object; EndEvent restores the fov and the startup angles.
		case 1:
			fovBackup = (Camera.main.fov);
			SendMessage("SetTargetObj", ballObj);
			break;
		// For each fixed view, this camera goes off and the PIP camera comes on. Its angles are
		// saved before it is given the ball as a target, so EndEvent can undo the turn.
		case 2:
			(camera).enabled = false;
			(cameraFenceLeft.camera).enabled = true;
			cameraAngleBackup = (cameraFenceLeft.transform.eulerAngles);
			(cameraFenceLeft).SendMessage("SetTargetObj", ballObj);
			break;
		case 3:
			(camera).enabled = false;
			(cameraFenceRight.camera).enabled = true;
			cameraAngleBackup = (cameraFenceRight.transform.eulerAngles);
			(cameraFenceRight).SendMessage("SetTargetObj", ballObj);
			break;
		case 7:
			(camera).enabled = false;
			(cameraBackLeft.camera).enabled = true;
			cameraAngleBackup = (cameraBackLeft.transform.eulerAngles);
			(cameraBackLeft).SendMessage("SetTargetObj", ballObj);
			break;
		case 8:
			(camera).enabled = false;
			(cameraBackRight.camera).enabled = true;
			cameraAngleBackup = (cameraBackRight.transform.eulerAngles);
			(cameraBackRight).SendMessage("SetTargetObj", ballObj);
			break;
		case 9:
			(camera).enabled = false;
			(cameraMidLeft.camera).enabled = true;
			cameraAngleBackup = (cameraMidLeft.transform.eulerAngles);
			(cameraMidLeft).SendMessage("SetTargetObj", ballObj);
			break;
		case 10:
			(camera).enabled = false;
			(cameraMidRight.camera).enabled = true;
			cameraAngleBackup = (cameraMidRight.transform.eulerAngles);
			(cameraMidRight).SendMessage("SetTargetObj", ballObj);
			break;
		case 4:
			(camera).enabled = false;
			(cameraPitcher.camera).enabled = true;
			cameraAngleBackup = (cameraPitcher.transform.eulerAngles);
			(cameraPitcher).SendMessage("SetTargetObj", ballObj);
			break;
		// Both chase sides share one chase camera. The side only changes the x offset applied in
		// Update.
		case 5:
		case 6:
			(camera).enabled = false;
			(cameraChase.camera).enabled = true;
			(cameraChase).SendMessage("SetTargetObj", ballObj);
			lastBallPos = (ballObj.transform).position;
			// The camera starts on the ball and is clamped into the bounds IsValidCameraPosition
			// checks. For example, a ball at (5000, pipY + 4000, -7000) puts the camera at (4000,
			// pipY + 3250, -6000).
			cameraChase.transform.position = ballObj.transform.position;
			if(!(cameraChase.transform.position.z >= -6000))
			{
				Vector3 clampedZ = cameraChase.transform.position;
				clampedZ.z = -6000;
				cameraChase.transform.position = clampedZ;
			}
			if(!(cameraChase.transform.position.x <= 4000))
			{
				Vector3 clampedMaxX = cameraChase.transform.position;
				clampedMaxX.x = 4000;
				cameraChase.transform.position = clampedMaxX;
			}
			if(!(cameraChase.transform.position.x >= -4000))
			{
				Vector3 clampedMinX = cameraChase.transform.position;
				clampedMinX.x = -4000;
				cameraChase.transform.position = clampedMinX;
			}
			if(!(cameraChase.transform.position.y <= pipY + 3250))
			{
				Vector3 clampedY = cameraChase.transform.position;
				clampedY.y = pipY + 3250;
				cameraChase.transform.position = clampedY;
			}
			break;
		// The chase view starts with this camera still on. Update switches to the chase camera
		// later. Meanwhile the ball is stretched along x to a scale of 5.
		case 100:
			lastBallPos = (ballObj.transform).position;
			Vector3 ballScale = ballObj.transform.localScale;
			ballScale.x = 5;
			ballObj.transform.localScale = ballScale;
			break;
		}
	}

	/// <summary>
	/// Ignores end requests for any ball other than the tracked one, whatever nowEvent is.
	/// </summary>
	public void EndEvent (GameObject ball)
	{
		if(ballObj != ball)
		{
			return;
		}
		EndEvent();
	}

	/// <summary>
	/// Undoes the event named by nowEvent. With ES_NONE or 101, only HideBallFT is sent before the
	/// reset.
	/// </summary>
	public void EndEvent ()
	{
		SendMessage("HideBallFT");
		switch(nowEvent)
		{
		case 1:
			transform.eulerAngles = mainCameraAngleBackup;
			(camera).fov = fovBackup;
			SendMessage("ClearTargetObj");
			break;
		// For fixed views, this restores the saved angles and clears the camera's SmoothLookAt
		// target so it stops turning toward the ball.
		case 2:
			(camera).enabled = true;
			(cameraFenceLeft.camera).enabled = false;
			(cameraFenceLeft.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraFenceLeft.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 3:
			(camera).enabled = true;
			(cameraFenceRight.camera).enabled = false;
			(cameraFenceRight.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraFenceRight.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 7:
			(camera).enabled = true;
			(cameraBackLeft.camera).enabled = false;
			(cameraBackLeft.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraBackLeft.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 8:
			(camera).enabled = true;
			(cameraBackRight.camera).enabled = false;
			(cameraBackRight.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraBackRight.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 9:
			(camera).enabled = true;
			(cameraMidLeft.camera).enabled = false;
			(cameraMidLeft.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraMidLeft.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 10:
			(camera).enabled = true;
			(cameraMidRight.camera).enabled = false;
			(cameraMidRight.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraMidRight.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 4:
			(camera).enabled = true;
			(cameraPitcher.camera).enabled = false;
			(cameraPitcher.transform).eulerAngles = cameraAngleBackup;
			((SmoothLookAt)(cameraPitcher.GetComponent(typeof(SmoothLookAt)))).target = null;
			break;
		case 5:
		case 6:
			(camera).enabled = true;
			(cameraChase.camera).enabled = false;
			(cameraChase).SendMessage("ClearTargetObj");
			break;
		// Also hides the focus overlay that Update turned on during the chase view.
		case 100:
			(camera).enabled = true;
			(cameraChase.camera).enabled = false;
			focusShow = false;
			break;
		}
		// After this reset, a repeated EndEvent only sends HideBallFT.
		nowEvent = ES_NONE;
	}

	/// <summary>
	/// The same bounds the chase camera is clamped to in BeginEvent. The side chase stops following
	/// once the camera is outside them.
	/// </summary>
	public bool IsValidCameraPosition (Vector3 pos)
	{
		return (pos.z >= -6000) && (pos.x <= 4000) && (pos.x >= -4000) && (pos.y <= pipY + 3250);
	}

    public void Update ()
	{
		if(nowEvent == ES_CHASE_VIEW)
		{
			// In the first phase, this camera stays on until the ball is more than 300 away from
			// lastBallPos. The chase camera is then placed at that earlier spot, aimed at the
			// ball, and the overlay is shown.
			if(!(cameraChase.camera).enabled && Vector3.Distance(lastBallPos, ballObj.transform.position) > 300)
			{
				(camera).enabled = false;
				(cameraChase.camera).enabled = true;
				cameraChase.transform.position = lastBallPos;
				cameraChase.transform.LookAt(ballObj.transform);
				lastBallPos = (ballObj.transform).position;
				focusShow = true;
			}
			else
			{
				// In the near phase, within 5000 of (0, pipY, 0), the camera hops each frame to
				// the ball's previous-frame position, so it trails one frame behind. Flipping
				// focusSel alternates the two overlay images.
				if((cameraChase.camera).enabled && Vector3.Distance(new Vector3(0, pipY, 0), ballObj.transform.position) < 5000)
				{
					cameraChase.transform.position = lastBallPos;
					cameraChase.transform.LookAt(ballObj.transform);
					lastBallPos = (ballObj.transform).position;
					focusSel = (focusSel == 1)?0:1;
				}
				else
				{
					// In the far phase, the camera stays in place and only turns toward the ball,
					// with the overlay hidden.
					if((cameraChase.camera).enabled)
					{
						focusShow = false;
						cameraChase.transform.LookAt(ballObj.transform);
						lastBallPos = (ballObj.transform).position;
					}
				}
			}
		}
		else
		{
			if(nowEvent == ES_CHASE_SIDE_LEFT)
			{
				// While near, the camera sits at the ball plus (100, 100, -100) and looks at it.
				if((cameraChase.camera).enabled && Vector3.Distance(new Vector3((float)0, (float)pipY, (float)0), ballObj.transform.position) < 5000)
				{
					cameraChase.transform.position = (ballObj.transform).position;
					Vector3 offsetX = cameraChase.transform.position;
					offsetX.x = offsetX.x + 100;
					cameraChase.transform.position = offsetX;
					Vector3 offsetY = cameraChase.transform.position;
					offsetY.y = offsetY.y + 100;
					cameraChase.transform.position = offsetY;
					Vector3 offsetZ = cameraChase.transform.position;
					offsetZ.z = offsetZ.z - 100;
					cameraChase.transform.position = offsetZ;
					cameraChase.transform.LookAt(ballObj.transform);
					lastBallPos = (ballObj.transform).position;
				}
				else
				{
					// While far, the camera slides only along z, moving 30% of the way from
					// lastBallPos.z toward the ball's z. lastBallPos is not updated here, so with
					// lastBallPos.z = 1000 and ball z = 2000 it stays at 1300.
					if((cameraChase.camera).enabled && IsValidCameraPosition(cameraChase.transform.position))
					{
						float z = lastBallPos.z - (lastBallPos.z - ballObj.transform.position.z) * 0.3f;
						Vector3 followPos = cameraChase.transform.position;
						followPos.z = z;
						cameraChase.transform.position = followPos;
					}
				}
			}
			else
			{
				// Mirrors the left side, except that the near offset on x is -100.
				if(nowEvent == ES_CHASE_SIDE_RIGHT)
				{
					if((cameraChase.camera).enabled && Vector3.Distance(new Vector3((float)0, (float)pipY, (float)0), ballObj.transform.position) < 5000)
					{
						cameraChase.transform.position = (ballObj.transform).position;
						Vector3 offsetX = cameraChase.transform.position;
						offsetX.x = offsetX.x - 100;
						cameraChase.transform.position = offsetX;
						Vector3 offsetY = cameraChase.transform.position;
						offsetY.y = offsetY.y + 100;
						cameraChase.transform.position = offsetY;
						Vector3 offsetZ = cameraChase.transform.position;
						offsetZ.z = offsetZ.z - 100;
						cameraChase.transform.position = offsetZ;
						cameraChase.transform.LookAt(ballObj.transform);
						lastBallPos = (ballObj.transform).position;
					}
					else
					{
						if((cameraChase.camera).enabled && IsValidCameraPosition(cameraChase.transform.position))
						{
							float z2 = lastBallPos.z - (lastBallPos.z - ballObj.transform.position.z) * 0.3f;
							Vector3 followPos = cameraChase.transform.position;
							followPos.z = z2;
							cameraChase.transform.position = followPos;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// GUI.DrawTexture only works during GUI events, so this must be called from an OnGUI pass. The
	/// rect is the pip_controller fractions scaled by gi.width and gi.height.
	/// </summary>
	public void DrawGUI ()
	{
		if(focusShow)
		{
			GUI.DrawTexture(new Rect(gi.width * pip_controller.PIP_X, gi.height * pip_controller.PIP_Y, gi.width * pip_controller.PIP_W, gi.height * pip_controller.PIP_H), focusImg[focusSel]);
		}
	}

	public void Main ()
	{
	}

}
