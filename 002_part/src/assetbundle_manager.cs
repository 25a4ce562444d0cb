using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads asset bundles by url for every scene; it sits on the "GameInfo" object. A bundle is loaded
/// once and kept by its url until UnloadAsset, because the same bundle is asked for again while
/// it is still loaded. GetAssetObj gives null when the load failed, and callers retry.
/// </summary>
[Serializable]
public class assetbundle_manager : MonoBehaviour
{
	private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
	private int loadingCount = 0;

	// 로딩 중인 번들이 없으면 true.
	public bool isReady
	{
		get { return loadingCount == 0; }
	}

	public virtual IEnumerator LoadAsset(string url)
	{
		if (bundles.ContainsKey(url))
			yield break;

		loadingCount++;
		WWW www = new WWW(url);
		yield return www;

		// A failed load is only logged; GetAssetObj then gives null.
		if (!string.IsNullOrEmpty(www.error))
			Debug.Log("LoadAsset failed : " + url + " : " + www.error);
		else if (www.assetBundle != null && !bundles.ContainsKey(url))
			bundles[url] = www.assetBundle;

		www.Dispose();
		loadingCount--;
	}

	public virtual AssetBundle GetAssetObj(string url)
	{
		AssetBundle ab = null;
		bundles.TryGetValue(url, out ab);
		return ab;
	}

	// 번들과 번들에서 로딩한 오브젝트까지 해제.
	public virtual void UnloadAsset(AssetBundle ab)
	{
		UnloadAsset(ab, true);
	}

	public virtual void UnloadAsset(AssetBundle ab, bool unloadAllLoadedObjects)
	{
		if (ab == null)
			return;

		foreach (KeyValuePair<string, AssetBundle> kv in bundles)
		{
			if (kv.Value == ab)
			{
				bundles.Remove(kv.Key);
				break;
			}
		}
		ab.Unload(unloadAllLoadedObjects);
	}
}
