/*
 * Animates spectator crowds by swapping textures on child meshes and driving child flash particle
 * emitters. LoadRes sorts child renderers by name into plan, normal and hide groups of up to ten
 * each, with counts marking the filled slots, and adds animation scripts to fire meshes. It then
 * either switches to the no-spectator state for a listed set of story scenes or starts normal mode
 * at crowd level -1. Crowdedness sets how often SwitchSpec flips textures and how strongly the
 * flashes emit, and SpectatorPlanMode chooses which renderer group is visible. Once isNoSpecMode
 * is set, Crowdedness, SpectatorPlanMode, SwitchSpec and FlashWeight return early.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spectator_controller : MonoBehaviour 
{
	private Texture		textureA, textureB, planA, planB, specBg;
	private Material[]	normMt, planMt, hideMt;
	private MeshRenderer[] normRenders, planRenders, hideRenders;
	private ParticleEmitter[] flashEmits;

	private float 		offset;
	private int			crowdedness;
	private bool		isPlanMode, isNoSpecMode;
	private int			planCount, normCount, hideCount, flashCount;

	// smart script functions ...................................
	public virtual void LoadRes ( AssetBundle ab )
	{
		game_info gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info)); 
		planMt 		= new Material[10];
		normMt 		= new Material[10];
		hideMt 		= new Material[10];
		planRenders = new MeshRenderer[planMt.Length];
		normRenders = new MeshRenderer[normMt.Length];
		hideRenders = new MeshRenderer[hideMt.Length];
		flashEmits 	= new ParticleEmitter[10];
		planCount = normCount = hideCount = flashCount = 0;
		
		// Textures are loaded only on the first call, and later calls reuse them.
		if( !textureA ) 
		{
			textureA 	= (Texture)Resources.Load("stage/spectators_tex_a", typeof(Texture));
			textureB 	= (Texture)Resources.Load("stage/spectators_tex_b", typeof(Texture));
			planA   	= (Texture)Resources.Load("stage/spectators_a", typeof(Texture));
			planB   	= (Texture)Resources.Load("stage/spectators_b", typeof(Texture));
			specBg		= (Texture)Resources.Load("stage/spectators_bg", typeof(Texture));
		}
		
		Component[] renders = GetComponentsInChildren( typeof(MeshRenderer) );
		for( int i = 0; i < renders.Length; i++ )
		{
			// The name checks run in order, so a name that matches several patterns goes into the
			// first matching group only, and names that match none are ignored.
			if( renders[i].name.IndexOf("spectators_plan") >= 0 )
			{
				// Plan meshes swap their second material slot, materials[1], which starts on
				// planA.
				planMt[planCount] 			= (renders[i] as MeshRenderer).materials[1];
				planRenders[planCount]		= (renders[i] as MeshRenderer);
				planMt[planCount].mainTexture 		= planA;
				planCount++;
			}
			else 
			if( renders[i].name.IndexOf("spectators_norm") >= 0 )
			{
				normMt[normCount] 			= (renders[i] as MeshRenderer).material; 
				normRenders[normCount]		= (renders[i] as MeshRenderer); 
				normCount++;
			}
			else 
			if( renders[i].name.IndexOf("hide_") >= 0 )
			{
				hideMt[hideCount] 			= (renders[i] as MeshRenderer).material; 
				hideRenders[hideCount]		= (renders[i] as MeshRenderer); 
				hideCount++;
			}
			else 
			if( renders[i].name.IndexOf("fire") >= 0 )
			{ 
				(renders[i] as MeshRenderer).gameObject.AddComponent( typeof(AnimatedTextureUV) );
				(renders[i] as MeshRenderer).gameObject.AddComponent( typeof(LookAtCameraYonly) );
			}
		}
		
		Component[] emits = GetComponentsInChildren( typeof(ParticleEmitter) );
                		
		for( int a = 0; a < emits.Length; a++ )
		{
			if( emits[a].name.IndexOf("flash_particle") >= 0 )
			{
				flashEmits[flashCount] = (emits[a] as ParticleEmitter);
				flashCount++;
			}
		}

		GameObject storyObj = GameObject.Find("Story");
		if( storyObj ) 
		{
			// Story scenes only: the story's teller (the tutorial's Story object has none).
			story_teller teller = (story_teller)storyObj.GetComponent( typeof(story_teller) );
			var scn = teller ? teller.GetCurScene() : null;
			if( scn == "SCENE_01_06_06" || 
				scn == "SCENE_02_02_01" || 
				scn == "SCENE_02_02_02" || 
				scn == "SCENE_02_03_02" || 
				scn == "SCENE_02_04_01" || 
				scn == "SCENE_02_04_02" || 
				scn == "SCENE_02_05_01" || 
				scn == "SCENE_02_05_02" || 
				scn == "SCENE_02_07_01" || 
				scn == "SCENE_02_07_03" )  
			{
				NoSpectators();
				return;
			}
		}
		
		SpectatorPlanMode(false);
		StartCoroutine( Crowdedness(-1) );
	}

	// no spectators
	public virtual void NoSpectators( ) 
	{
		// The group switch and the flash reset run before the flag is set, because both return
		// early once isNoSpecMode is true.
		CancelInvoke("SwitchSpec");
		SpectatorPlanMode(false);
		FlashWeight(0);
		
		// All ten slots are walked with a null check, since the slots past normCount are empty.
		for( int i = 0; i < normMt.Length; i++ ) 
			if( normMt[i] ) normMt[i].mainTexture = specBg;
				
		isNoSpecMode = true;
	}

	// spectator crowdedness
	public virtual IEnumerator  Crowdedness ( int lv ) 
	{
		if( isNoSpecMode ) yield break;
	
		switch( lv )
		{
			case 3: // burning
				CancelInvoke("SwitchSpec");
				InvokeRepeating("SwitchSpec", 0.0f, 0.2f);
				FlashWeight( 60 );
				break;
			case 2: // shouting
				CancelInvoke("SwitchSpec");
				InvokeRepeating("SwitchSpec", 0.0f, 0.4f);
				FlashWeight( 35 );
				break;
			case 1: // excited
				CancelInvoke("SwitchSpec");
				InvokeRepeating("SwitchSpec", 0.0f, 0.5f);	
				FlashWeight( 20 );
				break;
			case 0: // bright
				// Level 0 keeps the previous switching rate for two seconds before it drops to the
				// normal pace.
				yield return new WaitForSeconds( 2.0f );
				CancelInvoke("SwitchSpec");
				InvokeRepeating("SwitchSpec", 0.0f, 0.7f);
				FlashWeight( 5 );
				break;
			case -1:// normal
				CancelInvoke("SwitchSpec");
				InvokeRepeating("SwitchSpec", 0.0f, 0.7f);
				FlashWeight( 5 );
				break;
		}
		
		// The level is stored even for values outside the switch, which leave the invoke and the
		// flashes unchanged. Any level above 2 makes SwitchSpec scroll the plan texture.
		crowdedness = lv;
	}
	
	// spectator mode switch
	public virtual void SpectatorPlanMode ( bool sel ) 
	{
		if( isNoSpecMode ) return;
	
		isPlanMode = sel;

		int i;
		if( sel == true )
		{
			for( i = 0; i < planCount; i++ ) 
				planRenders[i].enabled 	= true;
			for( i = 0; i < normCount; i++ ) 
				normRenders[i].enabled 	= false;
			for( i = 0; i < hideCount; i++ ) 
				hideRenders[i].enabled 	= true;
		}
		else 
		{
			for( i = 0; i < planCount; i++ ) 
				planRenders[i].enabled 	= false;
			for( i = 0; i < normCount; i++ ) 
				normRenders[i].enabled 	= true;
			for( i = 0; i < hideCount; i++ ) 
				hideRenders[i].enabled 	= false;
		}
	}

	// swtich spectator texture
	public virtual void SwitchSpec () 
	{
		if( isNoSpecMode )	return;
		
		// The offset scrolls only at crowdedness 3 or higher, by 0.15 per call, so after seven
		// calls it reaches 1.05 and wraps to 0. It is applied only in plan mode.
		if( crowdedness > 2) offset += 0.15f;
		
		if( offset > 1 ) offset = 0;
			
		if( isPlanMode ) 
		{
			if( planA && planB ) 
			{
				for( int a = 0; a < planCount; a++ ) 
				{
					// A material showing neither planA nor planB is set to planA.
					planMt[a].mainTexture = (planMt[a].mainTexture == planA)? planB : planA;
					planMt[a].SetTextureOffset("_MainTex", new Vector2(offset, 0));
				}
			}
		}
		else 
		if( textureA && textureB ) 
		{
			for( int b = 0; b < normCount; b++ ) 
				normMt[b].mainTexture = (normMt[b].mainTexture == textureA)? textureB : textureA;
		}
	}

	// flash lighting emission
	public virtual void FlashWeight( int wt )
	{
		if( isNoSpecMode ) return;

		for( int a = 0; a < flashCount; a++ ) 
		{
			// Equal minimum and maximum emission fix the particle rate at wt, so a value of 0
			// stops emission.
			flashEmits[a].minEmission = wt;
			flashEmits[a].maxEmission = wt;
		}
	}

	public virtual void Main () {}
}
