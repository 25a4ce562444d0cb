/*
 * Fades the brightness of every mesh material under its object, and the skybox tint, toward a
 * target weight. Start caches the materials, and FadeMaterialDarken or FadeMaterialOrigin set the
 * target and start time. Update then moves each material's gray level toward that target until it
 * is reached, and scales the remembered skybox tint by the same factor.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class material_tint : MonoBehaviour
{
	private UnityScript.Lang.Array mts;

	private float darkenWeight;

	/// <summary>
	/// A negative value means no fade is running.
	/// </summary>
	private float startTime;

	private Color skyboxColor;

	private Material indiSkybox;

	private bool isFirstUpdate;

	public material_tint()
	{
		startTime = -1f;
		isFirstUpdate = true;
	}

	public virtual void Start()
	{
		mts = new UnityScript.Lang.Array();
		Component[] componentsInChildren = ((Component)this).GetComponentsInChildren(typeof(MeshRenderer));
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			// Reading .material gives each renderer its own material instance, so fades do not
			// change shared assets.
			Material material = ((MeshRenderer)componentsInChildren[i]).material;
			mts.Add(material);
		}
		isFirstUpdate = true;
	}

	public virtual void FadeMaterialDarken(float wt)
	{
		bool flag = true;
		startTime = Time.time;
		darkenWeight = wt;
		// Only stadiums tagged PIPStadium tint a camera's own skybox; the last enabled camera with
		// a Skybox component is used.
		if (!(((Component)this).gameObject.tag == "PIPStadium"))
		{
			return;
		}
		for (int i = 0; i < Camera.allCameras.Length; i = checked(i + 1))
		{
			if (Camera.allCameras[i].enabled != flag)
			{
				continue;
			}
			Skybox val = (Skybox)Camera.allCameras[i].GetComponent(typeof(Skybox));
			if (val)
			{
				indiSkybox = val.material;
			}
		}
	}

	public virtual void FadeMaterialOrigin()
	{
		startTime = Time.time;
		darkenWeight = 1f;
	}

	public virtual void Update()
	{
		if (!RenderSettings.skybox)
		{
			return;
		}
		if (isFirstUpdate)
		{
			// The skybox tint is captured once and used as the full-brightness baseline.
			skyboxColor = RenderSettings.skybox.GetColor("_Tint");
			isFirstUpdate = false;
		}
		if (!(startTime < 0f))
		{
			float num = 0f;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(mts);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Material))
				{
					current = RuntimeServices.Coerce(current, typeof(Material));
				}
				Material val = (Material)current;
				// The lerp factor is seconds since the fade began, applied to the current red
				// value each frame; for red 1.0, target 0.4 and 0.5 s, gray becomes 0.7, and from
				// one second on it equals the target, which ends the fade.
				num = Mathf.Lerp(val.color.r, darkenWeight, Time.time - startTime);
				UnityRuntimeServices.Update(enumerator, val);
				val.color = new Color(num, num, num);
				UnityRuntimeServices.Update(enumerator, val);
				if (num == darkenWeight)
				{
					startTime = -1f;
				}
			}
			if (indiSkybox)
			{
				indiSkybox.SetColor("_Tint", new Color(skyboxColor.r * num, skyboxColor.g * num, skyboxColor.b * num));
			}
			else
			{
				RenderSettings.skybox.SetColor("_Tint", new Color(skyboxColor.r * num, skyboxColor.g * num, skyboxColor.b * num));
			}
		}
	}

	public new virtual void Main()
	{
	}
}
