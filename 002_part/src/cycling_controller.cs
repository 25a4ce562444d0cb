/// <summary>
/// Drives three board materials, left, centre and right, found by renderer name inside a stage
/// object, by moving their main texture's vertical offset between 0 and 0.5. SetupCyclingObj must
/// run first: it collects the materials and resets every board to unflipped and hidden. The Show
/// methods set a steady state that is remembered. The Flip methods start a blink that Update
/// applies every frame over that state. The ClearFlip methods stop the blink and restore the
/// remembered state.
/// </summary>
[System.Serializable]
public class cycling_controller : UnityEngine.MonoBehaviour
{
	private UnityEngine.Material left;
	
	private UnityEngine.Material center;
	
	private UnityEngine.Material right;
	
	private bool showLeft;
	
	private bool showCenter;
	
	private bool showRight;
	
	private bool flipLeft;
	
	private bool flipCenter;
	
	private bool flipRight;
	
	private float ms;
	
	public cycling_controller()
	{
	}
	
	public virtual void  SetupCyclingObj(UnityEngine.GameObject stageObj)
	{
		left = null;
		center = null;
		right = null;
		
		UnityEngine.Component[] meshCompo = stageObj.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer));
		
		int i = 0;
		UnityEngine.Component[] components = meshCompo;
		// The else branches bind to the inner if. Among names containing "board_", the first of l,
		// c, r that matches wins, and a later renderer with the same letter replaces an earlier
		// one. Reading material gives this renderer its own material instance.
		for (int j = ((System.Array)components).Length; i < j; i++) if (((UnityEngine.Object)(UnityEngine.MeshRenderer)components[i]).name.IndexOf("board_") >= 0) if (((UnityEngine.Object)(UnityEngine.MeshRenderer)components[i]).name.IndexOf("board_l") >= 0) left = ((UnityEngine.Renderer)(UnityEngine.MeshRenderer)components[i]).material;
		else if (((UnityEngine.Object)(UnityEngine.MeshRenderer)components[i]).name.IndexOf("board_c") >= 0) center = ((UnityEngine.Renderer)(UnityEngine.MeshRenderer)components[i]).material;
		else if (((UnityEngine.Object)(UnityEngine.MeshRenderer)components[i]).name.IndexOf("board_r") >= 0) right = ((UnityEngine.Renderer)(UnityEngine.MeshRenderer)components[i]).material;
		
		ClearFlipCycling();
		ClearCyclingObj();
	}
	
	public virtual void  ClearCyclingObj()
	{
		ShowCyclingLeft(false);
		ShowCyclingCenter(false);
		ShowCyclingRight(false);
	}
	
	public virtual void  ShowCyclingLeft(bool s)
	{
		bool flag = true;
		// With no material found, the remembered show state is not updated either, so a later
		// ClearFlip restores the old value.
		if (left)
		{
			left.SetTextureOffset("_MainTex", s != flag ? new UnityEngine.Vector2(0, 0) : new UnityEngine.Vector2(0, 0.5f));
			showLeft = s;
		}
	}
	
	public virtual void  ShowCyclingCenter(bool s)
	{
		bool flag = true;
		if (center)
		{
			center.SetTextureOffset("_MainTex", s != flag ? new UnityEngine.Vector2(0, 0) : new UnityEngine.Vector2(0, 0.5f));
			showCenter = s;
		}
	}
	
	public virtual void  ShowCyclingRight(bool s)
	{
		bool flag = true;
		if (right)
		{
			right.SetTextureOffset("_MainTex", s != flag ? new UnityEngine.Vector2(0, 0) : new UnityEngine.Vector2(0, 0.5f));
			showRight = s;
		}
	}
	
	public virtual void  FlipCyclingAll()
	{
		FlipCyclingLeft();
		FlipCyclingCenter();
		FlipCyclingRight();
	}
	
	public virtual void  FlipCyclingLeft()
	{
		flipLeft = true;
	}
	
	public virtual void  FlipCyclingCenter()
	{
		flipCenter = true;
	}
	
	public virtual void  FlipCyclingRight()
	{
		flipRight = true;
	}
	
	public virtual void  ClearFlipCyclingLeft()
	{
		flipLeft = false;
		ShowCyclingLeft(showLeft);
	}
	
	public virtual void  ClearFlipCyclingCenter()
	{
		flipCenter = false;
		ShowCyclingCenter(showCenter);
	}
	
	public virtual void  ClearFlipCyclingRight()
	{
		flipRight = false;
		ShowCyclingRight(showRight);
	}
	
	public virtual void  ClearFlipCycling()
	{
		ClearFlipCyclingLeft();
		ClearFlipCyclingCenter();
		ClearFlipCyclingRight();
	}
	
	public virtual void  Update()
	{
		if (!flipLeft && !flipCenter && !flipRight) return;
		ms = UnityEngine.Time.time%1.0f;
		// Within each second the offset is 0.5 when the fraction is below 0.2 or from 0.5 up to
		// 0.8, and 0 otherwise. For example, a time of 3.6 gives 0.6 and so 0.5, while 3.3 gives
		// 0. That makes two blinks per second.
		if (ms < 0.2f || !(ms < 0.5f) && !(ms >= 0.8f))
		{
			if (flipLeft && left) left.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, 0.5f));
			if (flipCenter && center) center.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, 0.5f));
			if (flipRight && right) right.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, 0.5f));
		}
		else
		{
			if (flipLeft && left) left.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, 0));
			if (flipCenter && center) center.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, 0));
			if (flipRight && right) right.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, 0));
		}
	}
	
	public virtual void  Main()
	{
	}
}
