/*
 * Displays the selected character's 3D model through a separate camera and frames it for each
 * equipment slot. ShowChar enables the camera, aims it at the default framing and places the
 * model. Each Focus method picks a per-character camera position, angle and field of view, records
 * the camera's current values as the start and resets fTime. FixedUpdate then eases the camera
 * toward that target and keeps the model in position. DrawGUI runs a small state machine for
 * fade-in and fade-out and shows a loading image while the model is absent; HideChar waits for
 * that fade-out to clear isShow before turning the camera off.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_dugout_char_render : MonoBehaviour
{
	private Camera charCamera;
	private Texture2D loading;
	private bool isShow;
	/// <summary>
	/// 0 idle, 1 fading in, 2 fading out, 3 shown; changed only by ShowChar, HideChar and DrawGUI.
	/// </summary>
	private int state;
	private float startTime;
	/// <summary>
	/// Fade fraction: starts at 0.2 on show and at 1 on hide.
	/// </summary>
	private float per;
	private float sc;
	private game_info gi;
	private bool isLoading;
	/// <summary>
	/// Fixed spot and yaw (330°) where UpdateCharObj places the model.
	/// </summary>
	public static Vector3 YOU_POS = new Vector3((float) 120, (float) 0, (float) 49950);
	public static float YOU_ANGLE = 330f;
	/// <summary>
	/// Camera pose at the moment a Focus call began; the tween interpolates from these src values,
	/// not from the live camera, to the tar values.
	/// </summary>
	private Vector3 srcPos;
	private Vector3 srcAng;
	private float srcFov;
	private Vector3 tarPos;
	private Vector3 tarAng;
	private float tarFov;
	/// <summary>
	/// Time the current focus tween started.
	/// </summary>
	private float fTime;

	public virtual void LoadRes(AssetBundle ab)
	{
		this.gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		this.sc = this.gi.GetScale();
		this.loading = (Texture2D) ab.Load("vs_loading", typeof(Texture2D));
	}

	public virtual void ShowChar()
	{
		this.isShow = true;
		this.state = 1;
		this.per = 0.2f;
		this.startTime = Time.time;
		this.charCamera = GameObject.Find("CharCamera").camera;
		this.charCamera.enabled = true;
		// FocusDefault runs before UpdateCharObj so the tween starts from the camera's current
		// pose.
		this.FocusDefault();
		this.UpdateCharObj();
	}

	public virtual System.Collections.IEnumerator HideChar()
	{
		this.state = 2;
		this.per = 1f;
		this.startTime = Time.time;
		// Polls each frame until DrawGUI finishes the fade-out and clears isShow; DrawGUI must
		// keep being called or the camera stays enabled.
		while (this.isShow)
		{
			yield return null;
		}
		this.charCamera.enabled = false;
		yield break;
	}

	public virtual void FocusDefault()
	{
		string charName = this.gi.curChar.charName;

		// One character gets a 15-unit x offset and a narrower 33° view; every other character
		// shares x 0 and 37°.
		if (charName == "Alvarez")
		{
			this.tarPos = new Vector3((float) 15, 120f, 50400f);
			this.tarAng = new Vector3((float) 0, 180f, (float) 0);
			this.tarFov = 33;
		}
		else
		{
			this.tarPos = new Vector3((float) 0, 120f, 50400f);
			this.tarAng = new Vector3((float) 0, 180f, (float) 0);
			this.tarFov = 37f;
		}
		// The current camera pose becomes the tween's start and fTime its clock; every Focus
		// method ends this way except where it delegates.
		this.srcPos = this.charCamera.transform.position;
		this.srcAng = this.charCamera.transform.eulerAngles;
		this.srcFov = this.charCamera.camera.fov;
		this.fTime = Time.time;
	}

	public virtual void FocusUniform()
	{
		this.SendMessage("FocusDefault");
	}

	public virtual void FocusBat()
	{
		// Every branch keeps the same height and depth and tilts the camera down by 8° to 11°;
		// only x, the tilt and the fov vary per character.
		string charName = this.gi.curChar.charName;

		if (charName == "Johnson")
		{
			this.tarPos = new Vector3((float) 10, 120f, 50400f);
			this.tarAng = new Vector3(10f, 180f, (float) 0);
			this.tarFov = 35f;
		}
		else if (charName == "Alvarez")
		{
			this.tarPos = new Vector3((float) 50, 120f, 50400f);
			this.tarAng = new Vector3(11f, 180f, (float) 0);
			this.tarFov = 33f;
		}
		else if (charName == "Willis")
		{
			this.tarPos = new Vector3((float) 10, 120f, 50400f);
			this.tarAng = new Vector3(10f, 180f, (float) 0);
			this.tarFov = 35f;
		}
		else if (charName == "Yang")
		{
			this.tarPos = new Vector3((float) 10, 120f, 50400f);
			this.tarAng = new Vector3(10f, 180f, (float) 0);
			this.tarFov = 35f;
		}
		else
		{
			this.tarPos = new Vector3((float) 0, 120f, 50400f);
			this.tarAng = new Vector3(8f, 180f, (float) 0);
			this.tarFov = 37f;
		}
		this.srcPos = this.charCamera.transform.position;
		this.srcAng = this.charCamera.transform.eulerAngles;
		this.srcFov = this.charCamera.camera.fov;
		this.fTime = Time.time;
	}

	public virtual void FocusGlove()
	{
		string charName = this.gi.curChar.charName;

		if (charName == "Anderson")
		{
			this.tarPos = new Vector3((float) 15, 120f, 50400f);
			this.tarAng = new Vector3(5f, 180f, (float) 0);
			this.tarFov = 30f;
		}
		else if (charName == "Johnson")
		{
			this.tarPos = new Vector3((float) 10, 120f, 50400f);
			this.tarAng = new Vector3(5f, 180f, (float) 0);
			this.tarFov = 33f;
		}
		else if (charName == "Alvarez")
		{
			this.tarPos = new Vector3((float) 25, 120f, 50400f);
			this.tarAng = new Vector3(2f, 180f, (float) 0);
			this.tarFov = 30f;
		}
		else if (charName == "Willis")
		{
			this.tarPos = new Vector3((float) 0, 120f, 50400f);
			this.tarAng = new Vector3(8f, 180f, (float) 0);
			this.tarFov = 37f;
		}
		else if (charName == "Yang")
		{
			this.tarPos = new Vector3((float) 0, 120f, 50400f);
			this.tarAng = new Vector3(8f, 180f, (float) 0);
			this.tarFov = 37f;
		}
		else
		{
			this.tarPos = new Vector3((float) 0, 120f, 50400f);
			this.tarAng = new Vector3(5f, 180f, (float) 0);
			this.tarFov = 33f;
		}
		this.srcPos = this.charCamera.transform.position;
		this.srcAng = this.charCamera.transform.eulerAngles;
		this.srcFov = this.charCamera.camera.fov;
		this.fTime = Time.time;
	}

	public virtual void FocusHelmet()
	{
		string charName = this.gi.curChar.charName;
		if (charName == "Anderson")
		{
			// 0x23 is 35, the widest x offset among the helmet framings; negative x angles tilt
			// the camera up toward the head.
			this.tarPos = new Vector3((float) 0x23, 120f, 50400f);
			this.tarAng = new Vector3((float) -3, 180f, (float) 0);
			this.tarFov = 25f;
		}
		else if (charName == "Johnson")
		{
			this.tarPos = new Vector3((float) 15, 120f, 50400f);
			this.tarAng = new Vector3((float) -5, 180f, (float) 0);
			this.tarFov = 30;
		}
		else if (charName == "Alvarez")
		{
			this.tarPos = new Vector3((float) 20, 120f, 50400f);
			this.tarAng = new Vector3((float) -3, 180f, (float) 0);
			this.tarFov = 28;
		}
		else if (charName == "Willis")
		{
			this.tarPos = new Vector3((float) 15, 120f, 50400f);
			this.tarAng = new Vector3((float) -5, 180f, (float) 0);
			this.tarFov = 30;
		}
		else if (charName == "Yang")
		{
			this.tarPos = new Vector3((float) 15, 120f, 50400f);
			this.tarAng = new Vector3((float) -5, 180f, (float) 0);
			this.tarFov = 30;
		}
		else
		{
			// Unlisted characters fall back to FocusDefault, which records its own start pose, so
			// this returns before the shared snapshot.
			this.SendMessage("FocusDefault");
			return;
		}
		this.srcPos = this.charCamera.transform.position;
		this.srcAng = this.charCamera.transform.eulerAngles;
		this.srcFov = this.charCamera.camera.fov;
		this.fTime = Time.time;
	}

	public virtual void FocusShoes()
	{
		// This framing is the same for every character; here the start pose is captured before the
		// targets are set.
		this.srcPos = this.charCamera.transform.position;
		this.srcAng = this.charCamera.transform.eulerAngles;
		this.srcFov = this.charCamera.camera.fov;
		this.tarPos = new Vector3((float) 0, 120f, 50400f);
		this.tarAng = new Vector3(12.32868f, 180f, (float) 0);
		this.tarFov = 30f;
		this.fTime = Time.time;
	}
	
	public virtual void FixedUpdate()
	{
		if (this.isShow)
		{
			this.UpdateCharObj();
			this.CheckLoading();
			// A new coroutine starts every fixed step. UpdateCameraFocus applies at most one
			// easing step, yields once and ends, so FixedUpdate drives the stepping rather than a
			// loop.
			this.StartCoroutine( this.UpdateCameraFocus() );
		}
	}

	public virtual System.Collections.IEnumerator UpdateCameraFocus()
	{
		// Skips the step once position and Euler angles are both within 1 unit of target and the
		// whole-degree part of the fov matches.
		if ((((Vector3.Distance(this.charCamera.transform.position, this.tarPos) > 1) || (Vector3.Distance(this.charCamera.transform.eulerAngles, this.tarAng) > 1)) || (UnityEngine.Mathf.Floor(this.charCamera.camera.fov) != UnityEngine.Mathf.Floor(this.tarFov))))
		{
			Vector3 position = this.charCamera.transform.position;
			// All seven channels use t = (now − fTime) × 3, so each reaches its target within 1/3
			// s of the Focus call; e.g. 0.1 s in, x has covered 30% of the way from srcPos.x.
			float num1 = Mathf.Lerp(this.srcPos.x, this.tarPos.x, (Time.time - this.fTime) * 3);
			float num2= position.x = num1;
			Vector3 vector2 = this.charCamera.transform.position = position;
			Vector3 vector3 = this.charCamera.transform.position;
			float num3 = Mathf.Lerp(this.srcPos.y, this.tarPos.y, (Time.time - this.fTime) * 3);
			float num5 = vector3.y = num3;
			Vector3 vector4 = this.charCamera.transform.position = vector3;
			Vector3 vector5 = this.charCamera.transform.position;
			float num6 = Mathf.Lerp(this.srcPos.z, this.tarPos.z, (Time.time - this.fTime) * 3);
			float num8 = vector5.z = num6;
			Vector3 vector6 = this.charCamera.transform.position = vector5;
			Vector3 vector7 = this.charCamera.transform.eulerAngles;
			// Angles use LerpAngle so a turn takes the shorter way around 360°.
			float num9 = Mathf.LerpAngle(this.srcAng.x, this.tarAng.x, (Time.time - this.fTime) * 3);
			float num11 = vector7.x = num9;
			Vector3 vector8 = this.charCamera.transform.eulerAngles = vector7;
			Vector3 vector9 = this.charCamera.transform.eulerAngles;
			float num12 = Mathf.LerpAngle(this.srcAng.y, this.tarAng.y, (Time.time - this.fTime) * 3);
			float num14=vector9.y= num12;
			Vector3 vector10 = this.charCamera.transform.eulerAngles = vector9;
			Vector3 vector11 = this.charCamera.transform.eulerAngles;
			float num15 = Mathf.LerpAngle(this.srcAng.z, this.tarAng.z, (Time.time - this.fTime) * 3);
			float num17 = vector11.z = num15;
			Vector3 vector12 = this.charCamera.transform.eulerAngles = vector11;
			this.charCamera.camera.fov = Mathf.Lerp((float) this.srcFov, (float) this.tarFov, (Time.time - this.fTime) * 3);
			yield return null;
		}
		yield break;
	}
	public virtual void UpdateCharObj()
	{
		// The model is moved only when it is more than 1 unit from YOU_POS. A newly loaded model
		// is therefore snapped into place once, turned to YOU_ANGLE, stripped of its pitcher glove
		// and started on its idle motion; later steps skip it.
		if (((bool) this.gi.curChar.obj) && (Vector3.Distance(this.gi.curChar.obj.transform.position, YOU_POS) > 1))
		{
			this.gi.curChar.obj.transform.position = YOU_POS;
			float num1 = YOU_ANGLE;
			Vector3 eulerAngles = this.gi.curChar.obj.transform.eulerAngles;
			float num2 = eulerAngles.y = num1;
			Vector3 vector2 = this.gi.curChar.obj.transform.eulerAngles = eulerAngles;
			this.gi.curChar.costume.PitcherGloveOff();
			this.PlayCharIdleMotion();
		}
	}
	public virtual void CheckLoading()
	{
		// Uses Unity's object truth test, so a model that is not loaded or has been destroyed
		// counts as loading.
		if (this.gi.curChar.obj)
		{
			this.isLoading = false;
		}
		else
		{
			this.isLoading = true;
		}
	}

	public virtual void PlayCharIdleMotion()
	{
		if ((bool) this.gi.curChar.obj)
		{
			this.gi.curChar.obj.animation.Play("main01");
		}
	}

	public virtual void DrawGUI(Vector2 ap)
	{
		if (this.isShow)
		{
			int num1 = this.state;
			if (num1 != 0)
			{
				float a = 0;
				Color color=default(Color);
				float num4;
				Color color2;
				if (num1 == 1)
				{
					// Eases from the current per toward 1 with t = elapsed × 0.7. Lerp clamps at t
					// = 1, so after about 1.43 s per is exactly 1 and the state moves to 3.
					this.per = Mathf.Lerp(this.per, (float) 1, (Time.time - this.startTime) * 0.7f);
					if (this.per >= 1f)
					{
						this.state = 3;
					}
					a = this.per;
					Color color1 = GUI.color;
					float num3 = a;
					color1.a = num3;
					color = color1;
					GUI.color = color;
					num4 = 1f;
					color2 = GUI.color;
					float num5 = num4;
					color2.a = num5;
					GUI.color = color2;
				}
				else if (num1 != 2)
				{
					// Once shown, the loading image appears only while the model is missing.
					if ((num1 == 3) && this.isLoading)
					{
						float num7 = (float) 0.5;
						Color color7 = GUI.color;
						Color color8 = default(Color);
						float num9 =  num7;
						color7.a = num9;
						color8 = color7;
						GUI.color = color8;
						// Drawn at half alpha and centred at 25% of screen width and 50% of
						// height, e.g. x 320 on a 1280-wide screen; alpha is then restored to 1.
						GUI.DrawTexture(new Rect((this.gi.width * 0.25f) - ((this.loading.width * this.sc) * 0.5f), (this.gi.height * 0.5f) - ((this.loading.height * this.sc) * 0.5f), this.loading.width * this.sc, this.loading.height * this.sc), this.loading);
						num4 = 1f;
						color2 = GUI.color;
						Color color9 = default(Color);
						float num10 = num4;
						color2.a = num10;
						color9 = color2;
						GUI.color = color9;
					}
				}
				else
				{
					// Unlike the fade-in, this lerps from a fixed 1 to 0, so it hits 0 exactly 0.5
					// s after HideChar. Clearing isShow then lets HideChar disable the camera.
					this.per = Mathf.Lerp((float) 1, (float) 0, (Time.time - this.startTime) * 2);
					if (this.per == 0)
					{
						this.state = 0;
						this.isShow = false;
					}
					a = this.per;
					Color color3 = GUI.color;
					Color color4 = default(Color);
					float num6 = a;
					color3.a = num6;
					color4 = color3;
					GUI.color = color4;
					num4 = 1f;
					color2 = GUI.color;
					float num7 = num4;
					color2.a = num7;
					GUI.color = color2;
				}
			}
		}
	}
	public virtual void Main()
	{
	}
}
