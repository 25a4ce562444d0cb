/// <summary>
/// Turns this object toward target every LateUpdate. In smooth mode it also raises the object's
/// height toward 300 while the turning speed eases from a start value toward damping. SetTargetObj
/// restarts that easing from the current height, and ClearTargetObj drops the target and puts the
/// height back.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Dynamic Look At")]
public class dynamic_lookat : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform target;
	
	public float damping;
	
	public bool smooth;
	
	private float startTime;
	
	private float realDamping;
	
	private float y;
	
	private float homeY;
	
	private bool hasHomeY;
	
	private UnityEngine.Quaternion rotation;
	
	public dynamic_lookat()
	{
		damping = 6f;
		smooth = true;
		realDamping = 60f;
	}
	
	public virtual void LateUpdate()
	{
		if (target)
		{
			if (smooth)
			{
				rotation = UnityEngine.Quaternion.LookRotation(target.position-transform.position);
				transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, rotation, UnityEngine.Time.deltaTime*realDamping);
				// Both blend factors grow with time since SetTargetObj. On a frame 0.5 s after it,
				// with realDamping at 1, realDamping becomes 1.25 and the height factor is
				// 0.5*1.25*0.2=0.125. The height reaches 300 once that factor passes 1.
				realDamping = UnityEngine.Mathf.Lerp(realDamping, damping, (UnityEngine.Time.time-startTime)*realDamping*0.1f);
				float z = UnityEngine.Mathf.Lerp(y, 300f, (UnityEngine.Time.time-startTime)*realDamping*0.2f);
				UnityEngine.Vector3 pos = transform.position;
				pos.y = z;
				transform.position = pos;
			}
			else
			{
				transform.LookAt(target);
			}
		}
	}

	public virtual void Start()
	{
		// Frozen rotation stops physics from turning the body against the look rotation set in
		// LateUpdate.
		if (rigidbody) rigidbody.freezeRotation = true;
	}
	
	public virtual void SetTargetObj(UnityEngine.GameObject obj)
	{
		if (obj == null)
			target = null;
		else
			target = obj.transform;
		startTime = UnityEngine.Time.time;
		realDamping = 1f;
		// This keeps the height the tracking climbs from, and the first one is kept for ClearTargetObj.
		y = transform.position.y;
		if (!hasHomeY) { homeY = y; hasHomeY = true; }
	}
	
	public virtual void ClearTargetObj()
	{
		target = null;
		if (!hasHomeY) return;
		hasHomeY = false;
		float z = homeY;
		UnityEngine.Vector3 pos = transform.position;
		pos.y = z;
		transform.position = pos;
	}
	
	public virtual void Main()
	{
	}
}
