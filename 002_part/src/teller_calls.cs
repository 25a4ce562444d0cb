using System.Collections;
using UnityEngine;

// The members the match (game_controller) calls on the teller of the "Story" object: story_teller in story mode,
// tutorial_teller in the tutorial. The two classes have the same members; each call goes to the one the object carries.
public static class teller_calls
{
	public static string GetCurScene(this MonoBehaviour tel) { return tel is story_teller ? ((story_teller)tel).GetCurScene() : ((tutorial_teller)tel).GetCurScene(); }

	public static IEnumerator ReloadRes(this MonoBehaviour tel) { return tel is story_teller ? ((story_teller)tel).ReloadRes() : ((tutorial_teller)tel).ReloadRes(); }

	public static MonoBehaviour GetTrip(this MonoBehaviour tel) { return tel is story_teller ? (MonoBehaviour)((story_teller)tel).GetTrip() : ((tutorial_teller)tel).GetTrip(); }

	public static void ShowStoryBeginning(this MonoBehaviour tel)
	{
		if (tel is story_teller) ((story_teller)tel).ShowStoryBeginning(); else ((tutorial_teller)tel).ShowStoryBeginning();
	}

	public static void DrawGUI(this MonoBehaviour tel)
	{
		if (tel is story_teller) ((story_teller)tel).DrawGUI(); else ((tutorial_teller)tel).DrawGUI();
	}

	public static void SetGoalIndicate(this MonoBehaviour trip, int idx, int t)
	{
		if (trip is story_goal_trip) ((story_goal_trip)trip).SetGoalIndicate(idx, t); else ((tutorial_goal_trip)trip).SetGoalIndicate(idx, t);
	}
}
