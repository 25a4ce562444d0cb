/*
 * Plays a background slide animation on a dedicated background camera, then fires a short
 * flash-and-particle burst. LoadRes must run first, because the coroutines use the camera, the
 * animated object and both effect instances it sets up. VSBackSlideIn enables the camera, waits
 * for the in-animation to end and then sends the SlideInEffect message. VSBackSlideOut plays the
 * out-animation and disables the camera once it ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_back_slide : MonoBehaviour 
{
	private Camera 		cameraObj;
	private GameObject	aniObj, fx01, fx02;

	// loading resources
	public virtual void LoadRes () 
	{ 
		cameraObj 		= GameObject.Find("VS/VSBgCamera").camera;
		aniObj			= GameObject.Find("VS/VSBgAniObj");
		// The loaded prefabs are replaced below by their instances, so these fields end up holding
		// scene objects placed at the animated object's position and rotation.
		fx01			= (GameObject)Resources.Load("sub_room_bg_fx01", typeof(GameObject));
		fx02			= (GameObject)Resources.Load("sub_room_bg_fx02", typeof(GameObject));
	 
		fx01			= (GameObject)Instantiate( fx01, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity );	
	 	fx01.transform.position 	= aniObj.transform.position;
		fx01.transform.eulerAngles 	= aniObj.transform.eulerAngles;
		
		fx02 			= (GameObject)Instantiate( fx02, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity );	
		fx02.transform.position 	= aniObj.transform.position;
		fx02.transform.eulerAngles 	= aniObj.transform.eulerAngles;
	}

	// show background sliding in effect 
	public virtual IEnumerator  VSBackSlideIn ( bool clear ) 
	{
		aniObj.animation.Play("sub_room_bg_ani");
		
		// SolidColor wipes whatever earlier cameras drew behind the background, while Depth keeps
		// it and clears only the depth buffer.
		if( clear )
			cameraObj.clearFlags = CameraClearFlags.SolidColor;
		else 
			cameraObj.clearFlags = CameraClearFlags.Depth;
		
		cameraObj.enabled = true;
		while( aniObj.animation.isPlaying ) yield return null;
		
		SendMessage("SlideInEffect");
	}
		
	// special effects for background sliding in
	public virtual IEnumerator  SlideInEffect () 
	{
		MeshRenderer render01 		= (MeshRenderer)fx01.GetComponentInChildren( typeof(MeshRenderer) );
		Animation ani01 			= (Animation)fx01.GetComponentInChildren( typeof(Animation) );
		Component[] emts 			= fx02.GetComponentsInChildren( typeof(ParticleEmitter) );
		int a;
		
		render01.enabled = true;
		ani01.Play();
		
		for( a = 0; a < emts.Length; a++ )
			(emts[a] as ParticleEmitter).emit = true;
		
		// The mesh flash is visible for 0.1 s, and the particles keep emitting 0.5 s longer, 0.6 s
		// in total.
		yield return new WaitForSeconds( 0.1f );
		
		render01.enabled = false;
		ani01.Stop();
	
		yield return new WaitForSeconds( 0.5f );
	
		for( a = 0; a < emts.Length; a++ )
			(emts[a] as ParticleEmitter).emit = false;
	}

	// out background sliding
	public virtual IEnumerator  VSBackSlideOut ( bool clear )
	{
		aniObj.animation.Play("sub_room_bg_ani_out");
		
		if( clear )
			cameraObj.clearFlags = CameraClearFlags.SolidColor;
		else 
			cameraObj.clearFlags = CameraClearFlags.Depth;
	
		while( aniObj.animation.isPlaying ) yield return null;
			
		// The camera is disabled only after the out-animation finishes, so the slide stays visible
		// through its last frame.
		cameraObj.enabled = false;
	}

	public virtual void Main () {}
}
