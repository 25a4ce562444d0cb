/*
 * Widens the camera's field of view with distance to a target, moving from the Start value toward
 * maxFov.
 */
using UnityEngine;

[System.Serializable]
public class smooth_fov : MonoBehaviour 
{
	public GameObject 	targetObj;
	public float		maxFov = 33, weight = 0.00005f;

	private float		defaultFov, dst;
	
	public virtual void Start () 
	{
		defaultFov = camera.fieldOfView;
	}

	public virtual void SetTargetObj ( GameObject obj )
	{
		targetObj = obj;
	}
	
	public virtual void ClearTargetObj ( )
	{
		targetObj = null;
	}
	
	//  every frame
	public virtual void Update () 
	{
		if( targetObj ) 
		{       
			dst 				= Vector3.Distance( transform.position, targetObj.transform.position );
			// Lerp clamps dst*weight to 0–1. With weight 0.00005, a target 2000 units away gives
			// 10% of the way, and one 20000 units away reaches maxFov.
			camera.fieldOfView 	= Mathf.Lerp( defaultFov, maxFov, dst * weight );
		}

		// Disabling the camera drops its target, and the field of view keeps its last value.
		if( camera.enabled == false && targetObj ) 
		    targetObj = null;
	}

	public virtual void Main () {}
}
