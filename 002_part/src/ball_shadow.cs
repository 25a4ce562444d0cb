/*
 * Keeps a flat shadow under the ball while it is above the ground, picking one of six shadow
 * objects by the ball's height. InitPlayerMode finds the shadows by scene path and starts
 * ShadowScale on a timer. ShadowScale swaps in the shadow for the current height, and Update then
 * moves that shadow under the ball each frame. ReleaseShadow sinks every shadow to y -5000 and
 * clears the state.
 */
using UnityEngine;

[System.Serializable]
public class ball_shadow : MonoBehaviour {

	public GameObject[] shadowObjs;
	public GameObject curObj;
	
	private bool isShadow = false;
	public void Start () {

		
	}

	public void InitPlayerMode() {
		shadowObjs = new GameObject[6];
		for( int i=0; i<shadowObjs.Length; i++ )
			shadowObjs[i] = GameObject.Find("/MasterObjs/BallShadow_"+i);
		
		isShadow = true;
		// ShadowScale first runs after 0.1 s and then every 0.2 s, so the shadow's size lags
		// behind the ball's height by up to 0.2 s.
		InvokeRepeating("ShadowScale", 0.1f, 0.2f);
	}
	
	public void InitPIPMode() {
		isShadow = false;
	}
	
	public void ReleaseShadow() {
		if( shadowObjs != null )
		{
			for( int i=0; i<shadowObjs.Length; i++ )
			{
				Vector3 pos = shadowObjs[i].transform.position;
				pos.y = -5000;
				shadowObjs[i].transform.position = pos;
			}
		}
		
		curObj = null;
		shadowObjs = null;
		isShadow = false;
	}
	
	public void Update () {
		if( !isShadow ) return;
		// While the ball is at or below y 0, the current shadow stays where it last was.
		if( transform.position.y <= 0 )
			return;
		if( !curObj ) return;
		curObj.transform.position = transform.position;
		Vector3 pos = curObj.transform.position;
		pos.y = 1;
		curObj.transform.position = pos;
	}
	
	public void ShadowScale() {
		if( !isShadow ) return;
		if( transform.position.y <= 0 )
			return;
		
		if( curObj )
		{
			Vector3 hidePos = curObj.transform.position;
			hidePos.y = -5000;
			curObj.transform.position = hidePos;
		}
		
		// The height is scaled by 0.02 and put in bands of 4. For example, y 300 gives 6, which
		// picks shadowObjs[1], and y 1000 or more gives 20 or more, which picks the last shadow.
		float scale = transform.position.y * 0.02f;
		if( scale < 4 ) curObj = shadowObjs[0];
		else if( scale < 8 ) curObj = shadowObjs[1];
		else if( scale < 12 ) curObj = shadowObjs[2];
		else if( scale < 16 ) curObj = shadowObjs[3];
		else if( scale < 20 ) curObj = shadowObjs[4];
		else curObj = shadowObjs[5];
		
		Vector3 pos = curObj.transform.position;
		pos.y = 1;
		curObj.transform.position = pos;
	}
}
