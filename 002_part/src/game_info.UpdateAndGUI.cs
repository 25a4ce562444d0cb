/*
 * Runs the debug hotkeys each frame and draws the shared dialogs plus status overlays. Update
 * toggles a message console and triggers test actions; DrawGUI paints every assigned dialog, then
 * the disconnect icon, then the console.
 */
using UnityEngine;

public partial class game_info : MonoBehaviour
{
	public virtual void Update()
	{
		// Hotkeys respond only in debug builds or the editor.
		if (Debug.isDebugBuild || Application.isEditor) {
			if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.F1)) {
				isConsoleOn = !isConsoleOn;
				if (isConsoleOn) {
					AddConsoleMsg(abm.ToString());
					AddConsoleMsg("timeScale:" + Time.timeScale);
				}
				// Caps the log at its last 10240 characters, so 12000 characters start at 1760.
				if (isConsoleOn && consoleMsg.Length > 1024*10)
					consoleMsg = consoleMsg.Substring(consoleMsg.Length-1024*10, 1024*10);
			}
			if (Input.GetKeyDown(KeyCode.F10)) {
				// Looks up the NetAdaptor on the first F10 press and caches it.
				if (!net)
					net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
				net.ReleaseNetCore();
			}
			if (Input.GetKeyDown(KeyCode.F9))
				dlgLevelup.ShowDlgLevelup();
			if (Input.GetKeyDown(KeyCode.F8))
				dlgTutorial.ShowDlgTutorial();
		}
	}

	public virtual void DrawGUI()
	{
		// Later dialogs draw over earlier ones, so loading ends on top.
		if (dlgNotify)
			dlgNotify.DrawGUI();
		if (dlgChoice)
			dlgChoice.DrawGUI();
		if (dlgGuestChoice)
			dlgGuestChoice.DrawGUI();
		if (dlgText)
			dlgText.DrawGUI();
		if (dlgResume)
			dlgResume.DrawGUI();
		if (dlgLevelup)
			dlgLevelup.DrawGUI();
		if (dlgAgree)
			dlgAgree.DrawGUI();
		if (dlgTutorial)
			dlgTutorial.DrawGUI();
		if (dlgLoading)
			dlgLoading.DrawGUI();

		// PingPong cycles 0 to 0.5 to 0 each second, so the icon blinks on for 0.6 seconds.
		if (!isOnline && Mathf.PingPong(Time.time, 0.5f) > 0.2f) {
			if (Application.loadedLevelName != "patcher" && Application.loadedLevelName != "login") 
				GUI.DrawTexture(rcDisconnect, disconnectImg);
		}

		if (Debug.isDebugBuild) {
			if (isConsoleOn) {
				// Draws a dimmed backdrop at 0.8 alpha, then restores full alpha for the text.
				float opacity = 0.8f;
				Color newAlpha = GUI.color;
				newAlpha.a = opacity;
				GUI.color = newAlpha;
				GUI.DrawTexture(new Rect(0, 0, width, height), black);
				opacity = 1.0f;
				newAlpha = GUI.color;
				newAlpha.a = opacity;
				GUI.color = newAlpha;
				GUI.skin = null;
				scrollPos = GUILayout.BeginScrollView(scrollPos, GUILayout.Width(width*0.95f), GUILayout.Height(height));
				GUILayout.Label(consoleMsg);
				GUILayout.EndScrollView();
			}
		}
	}
}
