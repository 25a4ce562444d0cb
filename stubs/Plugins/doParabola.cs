// Stand-in for the doParabola ball-flight script (reached only from the debug AutoPitch): keeps the start point and flight the scripts set; moves nothing.
using UnityEngine;

public class doParabola : MonoBehaviour
{
	public Vector3 startPosition;
	public float flyTime;
	public GameObject flyObject;

	public void ResetPosition(Vector3 pos) { startPosition = pos; }
	public void BeginFly(float time, GameObject obj) { flyTime = time; flyObject = obj; }
}
