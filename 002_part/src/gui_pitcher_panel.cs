/*
 * Shows a 2×3 grid of pitcher portraits and records the picked one in the shared game info. After
 * the LoadRes coroutine finishes, ShowPitcherPanel lays out the slots and starts a reveal, and
 * HidePitcherPanel starts the reverse. Update advances these animations through dirSeq and nowSeq
 * and handles clicks once the panel is idle. DrawGUI draws only the slots that nowSeq has reached,
 * in showSeq order, along with the selection frame and a click pulse. Slot 0 is the random pick
 * and slots 1 to 5 map to originChars entries.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System.Collections;

[System.Serializable]
public class gui_pitcher_panel : MonoBehaviour
{
	private Texture2D[] faces;

	private Texture2D btSel;

	private Texture2D btEff;

	private bool isShow;

	private game_info gi;

	private assetbundle_manager abm;

	private AssetBundle abObj;

	private play_sound sfx;

	private float sc;

	private int[] showSeq;

	private Rect[] rcSeq;

	private int nowSeq;

	private int gap;

	private float startTime;

	private float effTime;

	private Rect effRc;

	private int selIdx;

	private int dirSeq;

	public gui_pitcher_panel()
	{
		// Order in which slots appear during the reveal. A dirSeq of -1 means idle, with no reveal
		// or hide running.
		showSeq = new int[6]{0, 4, 2, 5, 1, 3};
		dirSeq = -1;
	}

	public virtual IEnumerator LoadRes(AssetBundle ab)
	{
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		sc = gi.GetScale();
		string abPath = gi.GetAssetBundlePath() + "faces.ab";
		yield return abm.StartCoroutine_Auto(abm.LoadAsset(abPath));
		abObj = abm.GetAssetObj(abPath);
		faces = new Texture2D[6];
		for (int i = 0; i < Extensions.get_length(gi.originChars); i = checked(i + 1))
		{
			// Portrait i goes in slot i + 1 because slot 0 holds the random face, so originChars
			// can have at most five entries before this index goes out of range.
			faces[checked(i + 1)] = (Texture2D)abObj.Load(gi.originChars[i].charName + "_s", typeof(Texture2D));
		}
		faces[0] = (Texture2D)abObj.Load("Random_s", typeof(Texture2D));
		btSel = (Texture2D)ab.Load("Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
		btEff = (Texture2D)ab.Load("button_effect", typeof(Texture2D));
		// The gap between slots is 12% of the scaled face height, and every slot uses face 0's
		// size.
		gap = checked((int)((float)((Texture)faces[0]).height * sc * 0.12f));
	}

	public virtual void ReleaseRes()
	{
		abm.UnloadAsset(abObj);
	}

	public virtual float GetWidth()
	{
		// Three columns plus two gaps, e.g. 100px faces with a 12px gap give 324.
		return ((Texture)faces[0]).width * sc * 3f + (float)gap * 2f;
	}

	public virtual void ShowPitcherPanel(int posX, int posY, int defaultSel)
	{
		checked
		{
			rcSeq = new Rect[6];
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					// Slots fill row by row: row 0 holds 0–2 and row 1 holds 3–5. With 100px faces
					// and a 12px gap, column 2 sits at posX + 224.
					int num = i * 3 + j;
					ref Rect reference = ref rcSeq[num];
					float num2 = posY + i * (((Texture)faces[0]).height * sc + (float)gap);
					int width = ((Texture)faces[0]).width;
					reference = new Rect(posX + (float)j * ((float)width * sc + (float)gap), num2, (float)width * sc, (float)((Texture)faces[0]).height * sc);
				}
			}
			startTime = Time.time;
			isShow = true;
			nowSeq = 0;
			dirSeq = 0;
			effTime = -1f;
			selIdx = defaultSel;
			SetupPitcher();
		}
	}

	public virtual void HidePitcherPanel()
	{
		startTime = Time.time;
		nowSeq = 0;
		dirSeq = 1;
	}

	public virtual void SetupPitcher()
	{
		if (selIdx == 0)
		{
			// Each call picks a fresh random character, including every click on slot 0.
			gi.pitcherName = gi.originChars[UnityEngine.Random.Range(0, Extensions.get_length(gi.originChars))].charName;
		}
		else if (selIdx < 6)
		{
			gi.pitcherName = gi.originChars[checked(selIdx - 1)].charName;
		}
		// Sent even when selIdx is 6 or more and pitcherName is left unchanged.
		SendMessage("OnSelectedPitcher", selIdx);
	}

	public virtual void Update()
	{
		if (!isShow)
		{
			return;
		}
		checked
		{
			if (dirSeq == 0)
			{
				if (nowSeq >= Extensions.get_length(faces))
				{
					return;
				}
				// Lerp clamps its factor, so nowSeq reaches 6 after 1/15 s and the reveal ends
				// there.
				nowSeq = (int)Mathf.Lerp(0f, Extensions.get_length(faces), (Time.time - startTime) * 15f);
				if (nowSeq != Extensions.get_length(faces))
				{
					return;
				}
				startTime = -1f;
				dirSeq = -1;
			}
			else if (dirSeq == 1)
			{
				if (nowSeq < 0)
				{
					return;
				}
				// The hide takes 1/3 s and drops from 6 to -1. Slots vanish in reverse showSeq
				// order because DrawGUI only draws indexes up to nowSeq.
				nowSeq = (int)Mathf.Lerp(Extensions.get_length(faces), -1f, (Time.time - startTime) * 3f);
				if (nowSeq != -1)
				{
					return;
				}
				startTime = -1f;
				dirSeq = -1;
				isShow = false;
			}
			else
			{
				if (!gi.isInputAvail)
				{
					return;
				}
				Vector2 mousePos = gi.GetMousePos();
				if (!Input.GetMouseButtonDown(0))
				{
					return;
				}
				for (int i = 0; i < Extensions.get_length(rcSeq); i++)
				{
					// Clicking the slot that is already selected does nothing, so the sound and
					// SetupPitcher run only on a change.
					if (selIdx == i || !rcSeq[i].Contains(mousePos))
					{
						continue;
					}
					selIdx = i;
					effRc = rcSeq[i];
					effTime = Time.time;
					sfx.Play(play_sound.SFX_BUTTON_01);
					SetupPitcher();
				}
			}
		}
	}

	public virtual void DrawGUI(Vector2 ap)
	{
		if (!isShow)
		{
			return;
		}
		checked
		{
			int num = 0;
			while (true)
			{
				if (num < Extensions.get_length(faces))
				{
					if (num > nowSeq)
					{
						break;
					}
					GUI.DrawTexture(rcSeq[showSeq[num]], faces[showSeq[num]]);
					if (showSeq[num] == selIdx)
					{
						// The frame is 14% larger than the slot and is offset by 7% on each side
						// so it stays centered.
						Rect position = new Rect(rcSeq[showSeq[num]].x - rcSeq[showSeq[num]].width * 0.07f, rcSeq[showSeq[num]].y - rcSeq[showSeq[num]].height * 0.07f, rcSeq[showSeq[num]].width * 1.14f, rcSeq[showSeq[num]].height * 1.14f);
						GUI.DrawTexture(position, btSel);
					}
					if (!(effTime <= 0f) && showSeq[num] == selIdx)
					{
						// Over 1/8 s the pulse doubles in size while fading to transparent. Once
						// the clamped scale reaches 2, effTime resets and the pulse stops.
						float num2 = Mathf.Lerp(1f, 2f, (Time.time - effTime) * 8f);
						float num3 = Mathf.Lerp(1f, 0f, (Time.time - effTime) * 8f);
						Color color = GUI.color;
						color.a = num3;
						GUI.color = color;
						GUI.DrawTexture(new Rect(effRc.x - (effRc.width * num2 - effRc.width) / 2f, effRc.y - (effRc.height * num2 - effRc.height) / 2f, effRc.width * num2, effRc.height * num2), btEff);
						Color color2 = GUI.color;
						// Alpha is reset to 1 so later GUI drawing is not faded.
						color2.a = 1f;
						GUI.color = color2;
						if (num2 == 2f)
						{
							effTime = -1f;
						}
					}
					num++;
					continue;
				}
				break;
			}
		}
	}
}
