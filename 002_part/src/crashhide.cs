/// <summary>
/// Hides this object's MeshRenderer when a collision starts and shows it again one second later
/// through a delayed TurnEnable call.
/// </summary>
[System.Serializable]
public class crashhide : UnityEngine.MonoBehaviour
{
	public crashhide()
	{
	}
	
	public virtual void  OnCollisionEnter(UnityEngine.Collision collision)
	{
		UnityEngine.MeshRenderer meshrenderer = (UnityEngine.MeshRenderer) ((UnityEngine.Component)this).gameObject.GetComponent(typeof(UnityEngine.MeshRenderer));
		((UnityEngine.Renderer)meshrenderer).enabled = false;
		// Each hit schedules its own call, so after two hits half a second apart the renderer
		// reappears one second after the first hit.
		this.Invoke("TurnEnable", (float) 1);
	}
	
	public virtual void  TurnEnable()
	{
		UnityEngine.MeshRenderer meshrenderer = (UnityEngine.MeshRenderer) ((UnityEngine.Component)this).gameObject.GetComponent(typeof(UnityEngine.MeshRenderer));
		((UnityEngine.Renderer)meshrenderer).enabled = true;
	}
	
	public virtual void  Main()
	{
	}
}
