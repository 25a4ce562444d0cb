/*
 * Holds the data for one pitch type: its level requirement, speed and random spread, curve and
 * shape points, size values, and scene and particle names. Clone builds an independent copy. Plain
 * fields are copied directly, while the two point arrays are rebuilt so the copy owns its own
 * arrays.
 */
using UnityEngine;

[System.Serializable]
public class Pitching
{
	public int itemCode;
	public int idx;	//ID
 	public string name; //name
	public int lv;  //Level required
	public float speed;	//speed
	public float speedRandom;
	
	public Vector3[] curvs;
	
	public Vector2 wh;
	public Vector2 nwh;
	public Vector2 adjustPos;
	
	//shape
	public int degree;
	public Vector3[] pts;
	
	
	public string preludeSceneName; 
	public string cutSceneName;
	
	public string particleName;
	public GameObject particleObj;
	
	public virtual Pitching Clone()
	{
		Pitching cloned = new Pitching();

		cloned.itemCode 		= itemCode;	
		cloned.idx = idx;
		cloned.name = name;
		cloned.lv = lv;
		cloned.speed = speed;
		cloned.speedRandom = speedRandom;
		cloned.wh = wh;
		cloned.nwh = nwh;
		cloned.adjustPos = adjustPos;
		cloned.degree = degree;
		cloned.preludeSceneName = preludeSceneName;
		cloned.cutSceneName = cutSceneName;
		cloned.particleName = particleName;
		// The particle GameObject is a reference, so the original and the clone point to the same
		// object.
		cloned.particleObj = particleObj;
		
		//curve positions
		if(curvs != null)
		{
			// A null source array leaves the clone's array null as well.
			cloned.curvs = new Vector3[curvs.Length];
			for(int i=0; i<curvs.Length; i++)
			{
				cloned.curvs[i] = new Vector3(curvs[i].x,  curvs[i].y, curvs[i].z);
			}
		}
		
		//shape points
		if(pts != null)
		{
			cloned.pts = new Vector3[pts.Length];
			for(int i=0; i<pts.Length; i++)
			{
				cloned.pts[i] = new Vector3(pts[i].x,  pts[i].y, pts[i].z);
			}
		}
			
		return cloned;
	}
}
