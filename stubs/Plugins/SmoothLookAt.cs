// Stand-in for the SmoothLookAt camera script (standard assets): keeps the target and smooth flag the scripts set; turns no camera.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public bool smooth = true;
}
