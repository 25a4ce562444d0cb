/*
 * Shows a timed level-up banner through Unity's immediate-mode GUI. LoadRes must run first,
 * because it caches game_info, the sound player, both textures, the layout rects and a font chosen
 * by language. ShowDlgLevelup builds the message from the selected slot's level and starts an
 * animation that DrawGUI, called on every GUI pass, advances through state and startTime. A black
 * band sweeps in, the icon and text fade in and hold, then everything fades out and the dialog
 * hides itself, while HideDlgLevelup stops it at once.
 */
using UnityEngine;

[System.Serializable]
public class dialog_levelup : MonoBehaviour
{
	private Texture2D levelup;
	private Texture2D black;
	private float sc;
	private bool isShow;
	private string showTxt;
	
	private Rect rcLevelup;
	private Rect rcMsg;
	private Rect rcBt;
	
	private GUIStyle stLabel;
	
	private game_info gi;
	private play_sound sfx;
	
	/// <summary>
	/// Animation stage: 0 idle, 1 band sweeping in, 2 icon fading in and holding, 3 fading out.
	/// </summary>
	private int state;
	private float startTime;

	public virtual void LoadRes()
	{
		gi = (game_info)gameObject.GetComponent(typeof(game_info));
		font_list fl = (font_list)gameObject.GetComponent(typeof(font_list));
		sc = gi.GetResourcesScale();
		
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		
		levelup = (Texture2D)Resources.Load("gui/levelup", typeof(Texture2D));
		black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		
		// The icon is drawn at 1.25 times its resource-scaled size and centred horizontally; e.g.
		// a 200 px texture with sc 1 on an 800 px screen is 250 px wide at x = 400 - 125 = 275.
		rcLevelup = new Rect(gi.width * 0.5f - levelup.width * sc * 1.25f * 0.5f, gi.height * 0.4f, levelup.width * sc * 1.25f, levelup.height * sc * 1.25f);
		rcMsg = new Rect(0, gi.height * 0.5f, gi.width, gi.height * 0.15f);
		
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		stLabel.wordWrap = true;
		
		// Fonts differ by language and switch to the larger size when the screen is taller than
		// 320 px.
		if (gi.IsLangKr()) stLabel.font = gi.height > 320 ? fl.han24 : fl.han19;
		else if (gi.IsLangEn()) stLabel.font = gi.height > 320 ? fl.font24 : fl.font16;
		else stLabel.font = gi.height > 320 ? fl.japan24 : fl.japan19;
	}

	public virtual void ShowDlgLevelup()
	{
		state = 1;
		startTime = Time.time;
		isShow = true;
		
		byte v = gi.slots[gi.selectedSlot].lv;
		
		// Any language that is neither Korean nor English gets the Japanese text.
		showTxt = (!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "レベル" + v + "達成! " : "Achieved Level " + v + "! ") : "레벨 " + v + " 달성! ";
		
		// Only levels 2, 3 and 5 add a second sentence; other levels show just the achievement
		// line.
		switch (v)
		{
			case 2:
				showTxt += (!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "レベルアップ初達成おめでとうございます。" : "Congratulations. It's your first time reaching a higher level.") : " 최초 레벨업 달성을 축하합니다.";
				break;
				
			case 3:
				showTxt += (!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "ショップとダグアウトをご利用下さい。" : "try upgrading your stats at the dugout.") : " 샵과 덕아웃을 이용해 보세요.";
				break;

			case 5:
				showTxt += (!gi.IsLangKr()) ? ((!gi.IsLangEn()) ? "新しいユニフォームが購入できます。" : "You can buy a new uniform.") : " 새로운 유니폼을 구매하실 수 있습니다.";
				break;
		}
	}

	public virtual void HideDlgLevelup()
	{
		isShow = false;
		state = 0;
	}

	public virtual void DrawGUI()
	{
		if (!isShow)
			return;

		float o;
		Color c;
		
		switch (state)
		{
			case 1:
				// Lerp clamps its factor to 0..1, so the band reaches full width after 0.25 s and
				// o then equals gi.width exactly, which the check below relies on.
				o = Mathf.Lerp(0, gi.width, (Time.time - startTime) * 4);
				c = GUI.color;
				c.a = 0.7f;
				GUI.color = c;
				GUI.DrawTexture(new Rect(0, gi.height * 0.35f, o, gi.height * 0.3f), black);
				c.a = 1;
				GUI.color = c;
				
				if (o == gi.width)
				{
					sfx.Play(play_sound.SFX_BINGO);
					// Restarting the clock makes stage 2 time its fade and hold from the moment
					// the sweep ends.
					startTime = Time.time;
					state = 2;
				}
				break;
				
			case 2:
				c = GUI.color;
				c.a = 0.7f;
				GUI.color = c;
				GUI.DrawTexture(new Rect(0, gi.height * 0.35f, gi.width, gi.height * 0.3f), black);
				
				// Icon and text reach full opacity after about 0.33 s; the whole stage lasts 2.5
				// s.
				float a = Mathf.Lerp(0, 1, (Time.time - startTime) * 3);
				c.a = a;
				GUI.color = c;
				GUI.DrawTexture(rcLevelup, levelup);
				GUI.Label(rcMsg, showTxt, stLabel);
				c.a = 1;
				GUI.color = c;
				
				if (Time.time - startTime > 2.5f)
				{
					startTime = Time.time;
					state = 3;
				}
				break;
				
			case 3:
				a = Mathf.Lerp(1, 0, (Time.time - startTime) * 3);
				c = GUI.color;
				// The band's alpha is capped at 0.7 so it fades from its earlier level instead of
				// jumping to opaque.
				c.a = Mathf.Min(a, 0.7f);
				GUI.color = c;
				GUI.DrawTexture(new Rect(0, gi.height * 0.35f, gi.width, gi.height * 0.3f), black);
				
				c.a = a;
				GUI.color = c;
				GUI.DrawTexture(rcLevelup, levelup);
				GUI.Label(rcMsg, showTxt, stLabel);
				c.a = 1;
				GUI.color = c;
				
				// The clamped Lerp reaches exactly 0 about 0.33 s into this stage, which ends the
				// dialog.
				if (a == 0)
				{
					isShow = false;
					state = 0;
				}
				break;
		}
	}
}
