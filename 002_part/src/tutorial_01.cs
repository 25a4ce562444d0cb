/*
 * Runs a three-stage batting tutorial as coroutines that drive a tutorial_teller component on the
 * same object. TUTORIAL_START sets up the opposing pitcher, stores the begin and end scene names
 * on the teller, loads a story bundle and switches to the "single" level. The scene names match
 * coroutines in this class: TUTORIAL_HIT3 and then TUTORIAL_HIT3_RESULT, TUTORIAL_COMBO3_RESULT
 * and TUTORIAL_CRASH_RESULT. Each result coroutine takes a win level: 0 offers a retry of the same
 * stage, and 1 to 4 move on to the next stage or finish. gi.reloadTutorial is rewritten at each
 * step as a progress marker kept in the shared game_info.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorial_01 : MonoBehaviour {
	/// <summary>
	/// These references are looked up in both Start and TUTORIAL_START, so TUTORIAL_START does not
	/// rely on Start having run first.
	/// </summary>
	private tutorial_teller scTel;
	private game_info gi;
	private NetAdaptor net;
	private play_sound sfx;
	private play_bgm bgm;
	
	public void Start () {
		scTel = gameObject.GetComponent<tutorial_teller>();
		
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		bgm = GameObject.Find("BGM").GetComponent<play_bgm>();
	}
	
	public IEnumerator TUTORIAL_START() {
		scTel = gameObject.GetComponent<tutorial_teller>();
		
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		
		bgm = GameObject.Find("BGM").GetComponent<play_bgm>();
		
		scTel.SetSecondScale(1f);
		bgm.StopBGM();

		scTel.SetBeginScene("TUTORIAL_HIT3");
		scTel.SetEndScene("TUTORIAL_HIT3_RESULT");

		// Picks the pitcher opposite to the player's character: a player named "Anderson" faces
		// Johnson, and any other name faces Anderson.
		if(gi.curChar.charName == "Anderson")
			gi.pitcherInfo = gi.originChars[tutorial_teller.Johnson].Clone();
		else
			gi.pitcherInfo = gi.originChars[tutorial_teller.Anderson].Clone();

		gi.pitcherName = gi.pitcherInfo.charName;
		gi.defaultStageName = "stage_z";
		// Replaces the pitcher's pitch list with one level-0 "Four Seam" pitch, and the next
		// statement clears magicBalls.
		gi.pitcherInfo.pitchings = new Pitching[1];
		gi.pitcherInfo.pitchings[0] = new Pitching();
		gi.pitcherInfo.pitchings[0].lv = 0;
		gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");

		gi.pitcherInfo.magicBalls = null;

		gi.gameMode = game_info.GAMEMODE_SINGLE;
		// Waiting for the bundle load to finish means the level switch only starts once
		// story_1_1b.ab is loaded.
		yield return scTel.StartCoroutine_Auto(scTel.LoadRes("story_1_1b.ab"));
		Application.LoadLevel("single");
	}

	public IEnumerator TUTORIAL_HIT3() {
		gi.reloadTutorial = 1;
		scTel.ShowStory();
		// Explain is started without a yield so its text is shown while WaitForTouch waits.
		scTel.StartCoroutine_Auto(scTel.Explain("Learn how to play by viewing the following tips."));
		yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
		yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
		
		yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("TUTORIAL_HIT3"));
		scTel.SetCurScene("TUTORIAL_HIT3");
		scTel.HideStory();
		gi.reloadTutorial = 2;

		// The goal text is Korean or English when those languages are set, and Japanese otherwise.
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 홈런 3개" : (gi.IsLangEn() ? "3 hits or homeruns" : "ヒットかホームラン3本"), 10);
		Camera.main.SendMessage("StartGame");
	}
	
	/// <summary>
	/// winLevel 0 leads to the retry choice and 1 to 4 advance to the combo stage. Any other value
	/// skips the switch, so only HideStory runs.
	/// </summary>
	public IEnumerator TUTORIAL_HIT3_RESULT(int winLevel) {
		Camera.main.SendMessage("ShowHUDSlideOut");
		scTel.GetTrip().HideGoalTip();
		scTel.ShowStory();
		
		switch(winLevel) {
		case 0:
			scTel.StartCoroutine_Auto(scTel.Explain("Hmm...Not too bad, but not too good either. Practice some more."));
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
			
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1) {
				gi.reloadTutorial = 2;
				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("TUTORIAL_HIT3"));
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 홈런 3개" : (gi.IsLangEn() ? "3 hits or homeruns" : "ヒットかホームラン3本"), 10);
				// The current scene is left as TUTORIAL_HIT3, so the rematch replays the same
				// stage.
				Camera.main.SendMessage("GoRematch");
			} else {
				Camera.main.SendMessage("StartFadeOut", "Main");
			}
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			gi.reloadTutorial = 3;
			scTel.StartCoroutine_Auto(scTel.Explain("WoW...That's pretty impressive, much better than I expected."));
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
			yield return scTel.StartCoroutine_Auto(scTel.LoadRes("story_1_2.ab"));

			scTel.SetSecondScale(1f);
			yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("TUTORIAL_COMBO3"));
			gi.reloadTutorial = 4;
			scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "3연속 홈런 콤보" : (gi.IsLangEn() ? "3 homerun combo" : "3連続ホームランコンボ"), 9);
			
			// The current and end scenes now name the combo stage and TUTORIAL_COMBO3_RESULT, the
			// next coroutine in this chain.
			scTel.SetCurScene("TUTORIAL_COMBO3");
			scTel.SetEndScene("TUTORIAL_COMBO3_RESULT");
			Camera.main.SendMessage("GoRematch");
			break;
		}

		scTel.HideStory();
	}

	public IEnumerator TUTORIAL_COMBO3_RESULT(int winLevel) {
		Camera.main.SendMessage("ShowHUDSlideOut");
		scTel.GetTrip().HideGoalTip();
		scTel.ShowStory();
		
		switch(winLevel) {
		case 0:
			scTel.StartCoroutine_Auto(scTel.Explain("Since your just a rookie, we'll give you a few more tries."));
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
			
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1) {
				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("TUTORIAL_COMBO3"));
				gi.reloadTutorial = 4;
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "3연속 홈런 콤보" : (gi.IsLangEn() ? "3 homerun combo" : "3連続ホームランコンボ"), 9);
				Camera.main.SendMessage("GoRematch");
			} else {
				Camera.main.SendMessage("StartFadeOut", "Main");
			}
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// reloadTutorial goes to 5 while the success text is shown and to 6 once the crash
			// stage is set up.
			gi.reloadTutorial = 5;
			scTel.StartCoroutine_Auto(scTel.Explain("Whoa... I didn't think you would be making it this far. You are almost done with the tutorial, good luck."));
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			yield return scTel.StartCoroutine_Auto(scTel.HideExplain());

			yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("TUTORIAL_CRASH"));
			gi.reloadTutorial = 6;
			scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "크래쉬 홈런 1개" : (gi.IsLangEn() ? "1 crash homeruns" : "クラッシュホームラン2本以上"), 9);
			
			scTel.SetCurScene("TUTORIAL_CRASH");
			scTel.SetEndScene("TUTORIAL_CRASH_RESULT");
			Camera.main.SendMessage("GoRematch");
			break;
		}

		scTel.HideStory();
	}
	
	/// <summary>
	/// Unlike the other result coroutines, this one does not send ShowHUDSlideOut.
	/// </summary>
	public IEnumerator TUTORIAL_CRASH_RESULT(int winLevel) {
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		
		switch(winLevel) {
		case 0:
			// Set to 7 before the retry choice. It is set back to 6 only if the player picks a
			// retry.
			gi.reloadTutorial = 7;
			scTel.StartCoroutine_Auto(scTel.Explain("Hitting towards the bottom of the ball will make it easier to launch it higher into the air."));
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
			
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1) {
				yield return scTel.StartCoroutine_Auto(scTel.ShowDlgTip("TUTORIAL_CRASH"));
				gi.reloadTutorial = 6;
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "크래쉬 홈런 1개" : (gi.IsLangEn() ? "1 crash homeruns" : "クラッシュホームラン2本以上"), 9);
				Camera.main.SendMessage("GoRematch");
			} else {
				Camera.main.SendMessage("StartFadeOut", "Main");
			}
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// The story record and clear flag are only updated when online. storyClearFlags[0] is
			// raised to at least 1, and a higher value is left as it is.
			if(gi.isOnline) {
				net.StartCoroutine_Auto(net.SendStoryRecord(1,1,2));
				if(gi.storyClearFlags[0] < 1 ) 	gi.storyClearFlags[0] = 1;
				gi.SaveStoryInfo();
			}

			gi.reloadTutorial = 8;
			scTel.StartCoroutine_Auto(scTel.Explain("Good job ROOKIE!, You have successfully completed the tutorial."));
			yield return scTel.StartCoroutine_Auto(scTel.WaitForTouch());
			yield return scTel.StartCoroutine_Auto(scTel.HideExplain());
			
			sfx.Play(play_sound.SFX_SPEC_WOW);
			gi.dlgNotify.ShowDlgNotifyLarge("Bonus for clearing the tutorial +1,000 TOKENS!", "Enhance your character's stats by gaining EXP and TOKENS in ARCADE MODE where players vie to get the highest score.");
			while(!gi.isInputAvail) yield return null;
			// The progress marker is reset to 0 only after the bonus notice is dismissed and just
			// before fading out to "Main".
			gi.reloadTutorial = 0;
			Camera.main.SendMessage("StartFadeOut", "Main");
			break;
		}

		scTel.HideStory();
	}
	/// <summary>
	/// Empty method.
	/// </summary>
	public void Main () {}
}
