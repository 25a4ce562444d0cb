/// <summary>
/// Awake tags every MeshCollider under this object by a substring of its name. Scoring colliders
/// get a shared physic material loaded from Resources, and "outside" colliders become triggers. It
/// then turns off every child MeshRenderer, so these meshes collide but are not drawn.
/// GetColliderType supplies the category number that the loop branches on.
/// </summary>
[System.Serializable]
public class collision_setup : UnityEngine.MonoBehaviour
{
	public collision_setup()
	{
	}

	public virtual void  Awake()
	{
		UnityEngine.PhysicMaterial physicmaterial = (UnityEngine.PhysicMaterial) UnityEngine.Resources.Load("stage/physic/fence", typeof(UnityEngine.PhysicMaterial));
		UnityEngine.Component[] meshcollider = ((UnityEngine.Component)this).GetComponentsInChildren(typeof(UnityEngine.MeshCollider));
		
		int i = 0;
		UnityEngine.Component[] components = meshcollider;
		for (int j = ((System.Array)components).Length; i < j; i++)
		{
			// Type 0 means the name matched none of the substrings. It falls through every branch
			// and keeps its existing tag, material and trigger setting.
			int hitType = GetColliderType((UnityEngine.MeshCollider)components[i]);
			
			if (hitType == 1)
			{
				components[i].tag = "homerun";
				components[i].collider.material = physicmaterial;
			}
			else if (hitType == 2)
			{
				components[i].tag = "hit";
				components[i].collider.material = physicmaterial;
			}
			else if (hitType == 3) components[i].tag = "out";
			else if (hitType == 4)
			{
				components[i].tag = "outside";
				components[i].collider.isTrigger = true;
			}
		}
		
		
		meshcollider = ((UnityEngine.Component)this).GetComponentsInChildren(typeof(UnityEngine.MeshRenderer));
		int k = 0;
		UnityEngine.Component[] meshcomponents = meshcollider;
		for (int l = ((System.Array)meshcomponents).Length; k < l; k++) ((UnityEngine.Renderer)(UnityEngine.MeshRenderer)meshcomponents[k]).enabled = false;
	}
	
	public virtual int GetColliderType(UnityEngine.MeshCollider o)
	{
		// The checks run in a fixed order and the first match wins, so "homerun_hit" gives 1.
		// "outside" contains no "out_", so it reaches the last check and gives 4.
		int r = ((UnityEngine.Object)o).name.IndexOf("homerun");
		int type;
		if (r >= 0) type = 1;
		else
		{
			r = ((UnityEngine.Object)o).name.IndexOf("hit");
			if (r >= 0) type = 2;
			else
			{
				r = ((UnityEngine.Object)o).name.IndexOf("out_");
				if (r >= 0) type = 3;
				else
				{
					r = ((UnityEngine.Object)o).name.IndexOf("outside");
					type = r < 0 ? 0 : 4;
				}
			}
		}
		return type;
	}
	
	public virtual void  Main()
	{
	}
}
