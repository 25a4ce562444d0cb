/*
 * Draws a "B" label at the ball's screen position from this object's camera, as a minimap marker.
 */
using UnityEngine;





[System.Serializable]
public class minimap_controller : MonoBehaviour
{
	
public GameObject ballObj = null;
public game_info gi;


public void Main(){}



public void Start () {
	gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
}

// Update is called once per frame
public void Update () {
	
	
}



public void SetBallObj(GameObject obj)
{
	ballObj = obj;
}


public void DrawGUI()
{
		if(ballObj) {
			var p = camera.WorldToScreenPoint(ballObj.transform.position);
			// GUI y runs downward, so the screen y is flipped using gi.height.
			GUI.Label(new Rect(p.x - 8 , gi.height - p.y - 8, 20f, 20f), "B");
		}
		
}
	
}
