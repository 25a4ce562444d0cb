/*
 * Sorts a character model's child renderers into equipment slots (shoes, helmet, uniform, left and
 * right gloves, bats) by substrings of their names, then switches which renderer in each slot is
 * visible and which texture it shows. Extract fills the slots and texture list from a GameObject
 * and an optional AssetBundle, and EquipRandom, BatOn, PitcherGloveOn/Off and the Change methods
 * then toggle the renderers held there. CleanUpUnnecessary destroys every hidden renderer and sets
 * isCleanUp, after which the Change methods do nothing, except ChangeBat, which only re-shows the
 * remembered bat. RestoreTexture clears that flag and reloads the texture list.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CostumeMap
{
	/// <summary>
	/// Each slot Array holds Renderer references taken from the model; textures holds Texture
	/// objects, used before falling back to Resources.
	/// </summary>
	public Array shoes;
	public Array helmet;
	public Array uniform;
	public Array gloveL;
	public Array gloveR;
	public Array bat;
	public Array textures;
	
	/// <summary>
	/// Kept apart from gloveL so it can be shown or hidden on its own when a player switches to
	/// pitching.
	/// </summary>
	public Renderer pitcherGlove;
	/// <summary>
	/// The bat last made visible; PitcherGloveOff and ChangeBat use it to bring that bat back.
	/// </summary>
	public Renderer hitterBat;
	
	public string objName;
	/// <summary>
	/// Shared by every Change method, so it holds the arguments of whichever one ran last, whatever
	/// its slot.
	/// </summary>
	public string lastMesh;
	public string lastTex;
	/// <summary>
	/// Set once hidden renderers have been destroyed; while true, the Change methods other than
	/// ChangeBat return at once.
	/// </summary>
	public bool isCleanUp;
	
	public CostumeMap()
	{
		shoes = new Array();
		helmet = new Array();
		uniform = new Array();
		gloveL = new Array();
		gloveR = new Array();
		bat = new Array();
		textures = new Array();
		lastMesh = string.Empty;
		lastTex = string.Empty;
	}
	
	public virtual void Release()
	{
		shoes.Clear();
		helmet.Clear();
		uniform.Clear();
		gloveL.Clear();
		gloveR.Clear();
		textures.Clear();
		bat.Clear();
		pitcherGlove = null;
		hitterBat = null;
		lastMesh = string.Empty;
		lastTex = string.Empty;
		isCleanUp = false;
	}

	/// <summary>
	/// The target receives the same Renderer and Texture references, not new objects, so toggling
	/// either map affects the same renderers.
	/// </summary>
	public virtual void CopyTo(CostumeMap cm)
	{
		// Release empties the target first, so its lists end up matching this map's instead of
		// having items appended to them.
		cm.Release();
		
		for (int i = 0; i < shoes.length; ++i)
			cm.shoes.Add(shoes[i]);
		
		for (int i = 0; i < helmet.length; ++i)
			cm.helmet.Add(helmet[i]);
			
		for (int i = 0; i < uniform.length; ++i)
			cm.uniform.Add(uniform[i]);
			
		for (int i = 0; i < gloveL.length; ++i)
			cm.gloveL.Add(gloveL[i]);
			
		for (int i = 0; i < gloveR.length; ++i)
			cm.gloveR.Add(gloveR[i]);
			
		for (int i = 0; i < bat.length; ++i)
			cm.bat.Add(bat[i]);
		
		for (int i = 0; i < textures.length; ++i)
			cm.textures.Add(textures[i]);
			
		cm.pitcherGlove = pitcherGlove;
		cm.hitterBat = hitterBat;
		cm.lastMesh = lastMesh;
		cm.lastTex = lastTex;
		cm.isCleanUp = isCleanUp;
	}
	
	public virtual void Extract(GameObject obj, AssetBundle ab)
	{
		shoes.Clear();
		helmet.Clear();
		uniform.Clear();
		gloveL.Clear();
		gloveR.Clear();
		textures.Clear();
		bat.Clear();
		
		objName = obj.name;
		
		// Names are tested in order and the first match wins, so a name holding both "_s" and "_b"
		// goes only to shoes.
		Component[] objs = obj.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		foreach (Component o in objs)
		{
			if (o.name.IndexOf("_s") >= 0)
				shoes.Add(o.renderer);
			else if (o.name.IndexOf("_h") >= 0)
				helmet.Add(o.renderer);
			else if (o.name.IndexOf("_u") >= 0)
				uniform.Add(o.renderer);
			else if (o.name.IndexOf("0_lg") >= 0)
				pitcherGlove = o.renderer;
			else if (o.name.IndexOf("_lg") >= 0)
				gloveL.Add(o.renderer);
			else if (o.name.IndexOf("_rg") >= 0)
				gloveR.Add(o.renderer);
			else if (o.name.IndexOf("_b") >= 0)
				bat.Add(o.renderer);
		}
		
		// Plain MeshRenderers are checked only for the bat pattern, so rigid bat meshes join the
		// skinned ones in the bat list.
		objs = obj.GetComponentsInChildren(typeof(MeshRenderer));
		foreach (Component o in objs)
		{
			if (o.name.IndexOf("_b") >= 0)
				bat.Add(o.renderer);
		}
		
		// Without a bundle the texture list stays empty, and the Change methods then load textures
		// from Resources instead.
		if (ab)
		{
			Object[] texs = ab.LoadAll(typeof(Texture));
			foreach (Object t in texs)
				textures.Add((Texture)t);
		}
		
		isCleanUp = false;
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so each pick is a valid index from
	/// 0 to length-1.
	/// </summary>
	public virtual void EquipRandom()
	{
		Renderer rShoes = (Renderer)shoes[Random.Range(0, shoes.length)];
		Renderer rHelmet = (Renderer)helmet[Random.Range(0, helmet.length)];
		Renderer rUniform = (Renderer)uniform[Random.Range(0, uniform.length)];
		Renderer rGloveL = (Renderer)gloveL[Random.Range(0, gloveL.length)];
		Renderer rGloveR = (Renderer)gloveR[Random.Range(0, gloveR.length)];
		Renderer rBat = (Renderer)bat[Random.Range(0, bat.length)];
		
		// Every renderer in the six slots is hidden first, so exactly the chosen one per slot is
		// visible at the end.
		Renderer rt = null;
		foreach (object o in shoes)
		{
			rt = (Renderer)o;
			rt.enabled = false;
		}
		foreach (object o in helmet)
		{	
			rt = (Renderer)o;
			rt.enabled = false;
		}
		foreach (object o in uniform)
		{
			rt = (Renderer)o;
			rt.enabled = false;
		}
		foreach (object o in gloveL)
		{
			rt = (Renderer)o;
			rt.enabled = false;
		}
		foreach (object o in gloveR)
		{
			rt = (Renderer)o;
			rt.enabled = false;
		}
		foreach (object o in bat)
		{		
			rt = (Renderer)o;
			rt.enabled = false;
		}
		
		rShoes.enabled = true;
		rHelmet.enabled = true;
		rUniform.enabled = true;
		rGloveL.enabled = true;
		rGloveR.enabled = true;
		rBat.enabled = true;
	}
	
	public virtual void PitcherGloveOn()
	{
		// While hiding every bat, the bat that is visible now is saved in hitterBat; if more than
		// one is visible, the last in the list wins.
		bool flag = true;
		
		if (pitcherGlove)
			pitcherGlove.enabled = true;
			
		for (int i = 0; i < bat.length; ++i)
		{			
			Renderer r = (Renderer)bat[i];
			if (r)
			{
				if (r.enabled == flag)
					hitterBat = r;
				r.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Reverses PitcherGloveOn: hides the pitcher glove and shows the bat it saved.
	/// </summary>
	public virtual void PitcherGloveOff()
	{
		if (pitcherGlove)
			pitcherGlove.enabled = false;
			
		if (hitterBat)
			hitterBat.enabled = true;
	}
	
	/// <summary>
	/// onIdx counts from 1: onIdx 2 shows bat[1] and hides the rest, while 0 or a value past the
	/// end hides every bat.
	/// </summary>
	public virtual void BatOn(int onIdx)
	{
		if (pitcherGlove)
			pitcherGlove.enabled = false;
			
		for (int i = 0; i < bat.length; ++i)
		{
			Renderer r;
			if (i == onIdx - 1)
			{
				r = (Renderer)bat[i];
				if (r)
				{
					r.enabled = true;
					hitterBat = r;
				}
			}
			else
			{
				r = (Renderer)bat[i];
				if (r)
					r.enabled = false;
			}
		}
	}
	
	public virtual void BatOnRandom()
	{
		// Adding 1 turns the 0-based pick into BatOn's 1-based index; with three bats the call
		// gets 1, 2 or 3.
		BatOn(Random.Range(0, bat.length) + 1);
	}
	
	/// <summary>
	/// Shows only the helmet renderer whose name equals mesh; the others in the slot are hidden but
	/// still receive the texture.
	/// </summary>
	public virtual void ChangeHelmet(string mesh, string tex)
	{
		if (isCleanUp)
			return;
			
		lastMesh = mesh;
		lastTex = tex;
			
		foreach (object o in helmet)
		{
			Renderer r = (Renderer)o;
			
			if (r.name == mesh)
				r.enabled = true;
			else
				r.enabled = false;
			
			// Every texture named tex is assigned, so the last match wins; if none matches, the
			// renderer keeps its current texture.
			if (textures.length != 0)
			{
				foreach (object t in textures)
				{
					Texture te = (Texture)t;
					if (te.name == tex)
					{
						r.material.mainTexture = te;
					}
				}
			}
			else
			{
				// Builds a path from the model name and texture name, e.g. objName "p1", tex "h2"
				// gives "char/p1/h2".
				r.material.mainTexture = Resources.Load("char/" + objName + "/" + tex, typeof(Texture)) as Texture;
			}
		}
	}
	
	public virtual void ChangeUniform(string mesh, string tex)
	{
		if (isCleanUp)
			return;
			
		lastMesh = mesh;
		lastTex = tex;
			
		foreach (object o in uniform)
		{
			Renderer r = (Renderer)o;
			
			if (r.name == mesh)
				r.enabled = true;
			else
				r.enabled = false;
			
			if (textures.length != 0)
			{
				foreach (object t in textures)
				{
					Texture te = (Texture)t;
					if (te.name == tex)
					{
						r.material.mainTexture = te;
					}
				}
			}
			else
			{
				r.material.mainTexture = Resources.Load("char/" + objName + "/" + tex, typeof(Texture)) as Texture;
			}
		}
	}
	
	public virtual void ChangeBat(string mesh, string tex)
	{
		// After cleanup only the saved bat is re-shown; neither mesh nor texture changes.
		if (isCleanUp)
		{
			if (hitterBat)
				hitterBat.enabled = true;
		}
		else
		{
			if (pitcherGlove)
				pitcherGlove.enabled = false;
			
			lastMesh = mesh;
			lastTex = tex;
				
			foreach (object o in bat)
			{
				Renderer r = (Renderer)o;
				
				if (r.name == mesh)
				{
					r.enabled = true;
					hitterBat = r;
				}
				else
				{
					r.enabled = false;
				}
				
				if (textures.length != 0)
				{
					foreach (object t in textures)
					{
						Texture te = (Texture)t;
						if (te.name == tex)
						{
							r.material.mainTexture = te;
						}
					}
				}
				else
				{
					r.material.mainTexture = Resources.Load("char/" + objName + "/" + tex, typeof(Texture)) as Texture;
				}
			}
		}
	}
	
	public virtual void ChangeGlove(string mesh, string tex)
	{
		if (isCleanUp)
			return;
			
		// Both names come from one argument: "x_lg" yields meshr "x_rg" and meshl "x_lg". Every
		// 'l' or 'r' in the string is replaced, not only the one in the suffix.
		string meshr = mesh.Replace("l", "r");
		string meshl = mesh.Replace("r", "l");
		
		lastMesh = mesh;
		lastTex = tex;
		
		Renderer r;
		Texture te;
			
		foreach (object o in gloveL)
		{
			r = (Renderer)o;
			
			if (r.name == meshl)
				r.enabled = true;
			else
				r.enabled = false;
			
			if (textures.length != 0)
			{
				foreach (object t in textures)
				{
					te = (Texture)t;
					if (te.name == tex)
					{
						r.material.mainTexture = te;
					}
				}
			}
			else
			{
				r.material.mainTexture = Resources.Load("char/" + objName + "/" + tex, typeof(Texture)) as Texture;
			}
		}
		
		foreach (object o in gloveR)
		{
			r = (Renderer)o;
			
			if (r.name == meshr)
				r.enabled = true;
			else
				r.enabled = false;
			
			if (textures.length != 0)
			{
				foreach (object t in textures)
				{
					te = (Texture)t;
					if (te.name == tex)
					{
						r.material.mainTexture = te;
					}
				}
			}
			else
			{
				r.material.mainTexture = Resources.Load("char/" + objName + "/" + tex, typeof(Texture)) as Texture;
			}
		}
	}
	
	public virtual void ChangeShoes(string mesh, string tex)
	{
		if (isCleanUp)
			return;
			
		lastMesh = mesh;
		lastTex = tex;
			
		foreach (object o in shoes)
		{
			Renderer r = (Renderer)o;
			
			if (r.name == mesh)
				r.enabled = true;
			else
				r.enabled = false;
			
			if (textures.length != 0)
			{
				foreach (object t in textures)
				{
					Texture te = (Texture)t;
					if (te.name == tex)
					{
						r.material.mainTexture = te;
					}
				}
			}
			else
			{
				r.material.mainTexture = Resources.Load("char/" + objName + "/" + tex, typeof(Texture)) as Texture;
			}
		}
	}

	/// <summary>
	/// Runs once per cleanup: the isCleanUp check stops repeat calls until RestoreTexture or
	/// Extract clears the flag.
	/// </summary>
	public virtual void CleanUpUnnecessary()
	{
		if (isCleanUp)
			return;
		
		Array delTex = new Array();
		Array unuseTex = new Array();
		
		foreach (object o in shoes)
		{
			Renderer r = (Renderer)o;
			// Object.Destroy takes effect later in the frame, so the renderers can still be read
			// here and by RemoveHidden below.
			if (r.enabled == false)
				Object.Destroy(r.gameObject);
			else
				unuseTex.Add(r.material.mainTexture);
		}
		
		foreach (object o in helmet)
		{
			Renderer r = (Renderer)o;
			if (r.enabled == false)
				Object.Destroy(r.gameObject);
			else
				unuseTex.Add(r.material.mainTexture);
		}
		
		foreach (object o in uniform)
		{
			Renderer r = (Renderer)o;
			if (r.enabled == false)
				Object.Destroy(r.gameObject);
			else
				unuseTex.Add(r.material.mainTexture);
		}
		
		foreach (object o in gloveL)
		{
			Renderer r = (Renderer)o;
			if (r.enabled == false)
				Object.Destroy(r.gameObject);
			else
				unuseTex.Add(r.material.mainTexture);
		}
		
		foreach (object o in gloveR)
		{
			Renderer r = (Renderer)o;
			if (r.enabled == false)
				Object.Destroy(r.gameObject);
			else
				unuseTex.Add(r.material.mainTexture);
		}
		
		foreach (object o in bat)
		{
			Renderer r = (Renderer)o;
			if (r.enabled == false)
				Object.Destroy(r.gameObject);
			else
				unuseTex.Add(r.material.mainTexture);
		}
			
		// Drops the hidden entries so the slot lists hold only renderers whose GameObjects were
		// kept.
		RemoveHidden(shoes);
		RemoveHidden(helmet);
		RemoveHidden(uniform);
		RemoveHidden(gloveL);
		RemoveHidden(gloveR);
		RemoveHidden(bat);
			
		if (pitcherGlove)
			unuseTex.Add(pitcherGlove.material.mainTexture);
			
		for (int i = 0; i < delTex.length; ++i)
		{			
			Texture t = (Texture)delTex[i];
			bool del = false;
			foreach (object o2 in unuseTex)
			{
				Texture t2 = (Texture)o2;
				if (t2 == t)
				{
					del = true;
					break;
				}
			}
			
			if (!del)
			{
				delTex.RemoveAt(i);
				Object.Destroy(t);
			}
		}

		isCleanUp = true;
	}
	
	/// <summary>
	/// Only the texture list is reloaded; renderers removed by cleanup stay out of the slot lists.
	/// </summary>
	public virtual void RestoreTexture(AssetBundle ab)
	{
		isCleanUp = false;
		textures.Clear();
		Object[] texs = ab.LoadAll(typeof(Texture));

		foreach (Texture t in texs)
			textures.Add(t);
	}
	
	private static void RemoveHidden(Array list)
	{
		// Walking backwards keeps RemoveAt from shifting entries that have not been checked yet.
		for (int i = list.length - 1; i >= 0; --i)
		{
			Renderer r = (Renderer)list[i];
			if (r.enabled == false)
				list.RemoveAt(i);
		}
	}
}
