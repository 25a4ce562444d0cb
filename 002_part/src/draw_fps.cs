/// <summary>
/// Update counts frames, and once per updateInterval InvokeRepeating calls UpdateFPS to turn the
/// count into a text label. DrawGUI shows that label at 90% of the game_info width while bShow is
/// on. In debug builds the F key toggles bShow.
/// </summary>
[System.Serializable]
public class draw_fps : UnityEngine.MonoBehaviour
{
	public bool bShow;
	
	private float updateInterval;
	
	private int count;
	
	private float fps;
	
	private string fpsStr;
	
	private game_info gi;
	
	public draw_fps()
	{
		updateInterval = 1f;
		fpsStr = "0fps";
	}
	
	
	public virtual void  Start()
	{
		gi = (game_info) UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		InvokeRepeating("UpdateFPS", updateInterval, updateInterval);
	}
	
	
	public virtual void  Update()
	{
		if (UnityEngine.Debug.isDebugBuild && UnityEngine.Input.GetKeyDown("f"))
		{
			this.bShow = !bShow;
			UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("show FPS : ", (object) bShow));
		}
		count = checked(count + 1);
	}
	
	
	public virtual void  UpdateFPS()
	{
		// The count is the number of frames since the last call, which equals frames per second
		// only while updateInterval stays 1.
		fps = (float) count;
		count = 0;
		
		fpsStr = Boo.Lang.Runtime.RuntimeServices.op_Addition((object) UnityScript.Lang.UnityBuiltins.parseInt(fps), "fps");
	}
	
	
	public virtual void  DrawGUI()
	{
		if (bShow)
		{
			// The black label drawn one pixel above the white one acts as a shadow behind the
			// text.
			UnityEngine.GUI.color = UnityEngine.Color.black;
			UnityEngine.GUI.Label(new UnityEngine.Rect(gi.width*0.9f, 5, 100, 20), fpsStr);
			UnityEngine.GUI.color = UnityEngine.Color.white;
			UnityEngine.GUI.Label(new UnityEngine.Rect(gi.width*0.9f, 6, 100, 20), fpsStr);
		}
	}
	
	public virtual void  Main()
	{
	}
}
