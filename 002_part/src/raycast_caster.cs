/*
 * Casts a ray from the main camera through the cursor each frame and turns mouse input into hover,
 * press and release messages for a list of receiver objects. Between a press and the next release,
 * it only waits for the button to come up.
 */
using UnityEngine;

[System.Serializable]
public class raycast_caster : MonoBehaviour {

	public GameObject[] objs;
	
	private bool pushed = false;
	private GameObject pushedObj = null;
	private bool lastOver = false;
	private GameObject lastOverObj = null;
	
	public virtual void Start () {
		print("caster start");
	}
	
	
	public virtual void SetRayReceivers(GameObject[] recvs) {
		objs = recvs;	
	}

	public virtual void Update () {
		bool isChecked = true;
		if(pushed) {
			if(Input.GetMouseButtonUp(0)) {
				pushedObj.SendMessage("OnRayMouseUp");
				pushed = false;
				pushedObj = null;
				lastOverObj = null;
				lastOver = false;
			}
	
			return;
		}

		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rh_t = new RaycastHit();
		bool isCheck = false;
		for(int i = 0; i < objs.Length; i++){

			// The ray reaches only as far as the receiver is from the camera. A hit counts only if
			// the struck transform sits exactly at the receiver's position, and the first receiver
			// in array order that matches wins.
			if (Physics.Raycast (r, out rh_t, Vector3.Distance(objs[i].transform.position, Camera.main.transform.position))){
				if(objs[i].transform.position == rh_t.transform.position) {
					if(Input.GetMouseButtonDown(0)) {
						if(lastOver && lastOverObj != objs[i])
							lastOverObj.SendMessage("OnRayMouseOut");
						objs[i].SendMessage("OnRayMouseDown");
						pushed = true;
						pushedObj = objs[i];
					}
	
					else if(!lastOver) 
						objs[i].SendMessage("OnRayMouseOver");
					
					else if(lastOver && lastOverObj != objs[i]){
						lastOverObj.SendMessage("OnRayMouseOut");
						objs[i].SendMessage("OnRayMouseOver");
					}
					
					lastOverObj = objs[i];
					
					isCheck = true;
	
					break;
				}
			}
		}

		// isChecked is always true, so this sends OnRayMouseOut when something was hovered last
		// frame and nothing is now.
		if(lastOver == isChecked && !isCheck)
			lastOverObj.SendMessage("OnRayMouseOut");
		
		lastOver = isCheck;
	}

	public virtual void Main(){}
}
