/*
 * Plays background music through the one AudioSource on its object, and the object persists across
 * scene loads. Awake keeps only the first instance and loads thirteen clips from Resources.
 * PlayBGM then swaps the source's clip by a string key, setting loop before each Play. Stop and
 * the volume calls act on that same source, so they affect whatever track is current.
 */
using UnityEngine;

[System.Serializable]
public class play_bgm : MonoBehaviour {

	/// <summary>
	/// Static, so it counts across every instance and scene; once the first instance has woken, it
	/// stays at 1.
	/// </summary>
	private static int awakeCount = 0;

	public AudioClip acSpecAmbient;
	public AudioClip acOpenning;
	public AudioClip acMain;
	public AudioClip acResult;
	public AudioClip acSub01;
	public AudioClip acSub02;
	public AudioClip acSub03;
	public AudioClip acEnding;
	public AudioClip acWdcAmbient;
	public AudioClip acPressAmbient;
	public AudioClip acTickTok;
	public AudioClip acBoo;
	public AudioClip acDepartment;

	public virtual void Awake () {
		// Any later copy destroys its whole GameObject at once and skips loading, which leaves the
		// first instance as the only music player.
		if(awakeCount > 0) {
			DestroyImmediate(this.gameObject);
			return;
		}
		awakeCount++;
		
		DontDestroyOnLoad(this);
	
		// Paths are relative to a Resources folder. A missing asset yields null rather than an
		// error, and its key then has no clip to play.
		acSpecAmbient = Resources.Load("bgm/spec_ambient", typeof(AudioClip)) as AudioClip;
		acOpenning = Resources.Load("bgm/openning", typeof(AudioClip)) as AudioClip;
		acMain = Resources.Load("bgm/main", typeof(AudioClip)) as AudioClip;
		acResult = Resources.Load("bgm/result", typeof(AudioClip)) as AudioClip;
		acSub01 = Resources.Load("bgm/sub01", typeof(AudioClip)) as AudioClip;
		acSub02 = Resources.Load("bgm/sub02", typeof(AudioClip)) as AudioClip;
		acSub03 = Resources.Load("bgm/sub03", typeof(AudioClip)) as AudioClip;
		acEnding = Resources.Load("bgm/ending", typeof(AudioClip)) as AudioClip;
		acWdcAmbient = Resources.Load("bgm/wdc_ambient", typeof(AudioClip)) as AudioClip;
		acPressAmbient = Resources.Load("bgm/press_ambient", typeof(AudioClip)) as AudioClip;
		acTickTok = Resources.Load("bgm/ticktok", typeof(AudioClip)) as AudioClip;
		acBoo = Resources.Load("bgm/boo", typeof(AudioClip)) as AudioClip;
		acDepartment = Resources.Load("bgm/department_ambient", typeof(AudioClip)) as AudioClip;

	}
	
	
	public virtual void StopBGM() {
		audio.Stop();	
	}
	
	public virtual void PlayBGM(string n) {
		// Only "openning" and "result" play once; every other key loops. An unknown key matches no
		// case, so the current track keeps playing unchanged.
		switch(n) {
		case "spec_ambient":
			audio.loop = true;
			audio.clip = acSpecAmbient;
			audio.Play();
			
			break;
		case "openning":
			audio.loop = false;
			audio.clip = acOpenning;
			audio.Play();
			
			break;
		case "main":
			audio.loop = true;
			audio.clip = acMain;
			audio.Play();
			
			break;
		case "result":
			audio.loop = false;
			audio.clip = acResult;
			audio.Play();
			
			break;
		case "sub01":
			audio.loop = true;
			audio.clip = acSub01;
			audio.Play();
			
			break;
		case "sub02":
			audio.loop = true;
			audio.clip = acSub02;
			audio.Play();
			
			break;
		case "sub03":
			audio.loop = true;
			audio.clip = acSub03;
			audio.Play();
			
			break;
		case "ending":
			audio.loop = true;
			audio.clip = acEnding;
			audio.Play();
			
			break;
		case "wdc_ambient":
			audio.loop = true;
			audio.clip = acWdcAmbient;
			audio.Play();
			
			break;
		case "press_ambient":
			audio.loop = true;
			audio.clip = acPressAmbient;
			audio.Play();
			break;
		
		case "ticktok":
			audio.loop = true;
			audio.clip = acTickTok;
			audio.Play();
			break;
		
		case "boo":
			audio.loop = true;
			audio.clip = acBoo;
			audio.Play();
			break;
		
		case "department":
			audio.loop = true;
			audio.clip = acDepartment;
			audio.Play();
			break;
				
			
		}
	}
	
	public virtual float GetBGMVolume() {
		return audio.volume;
	}
	
	/// <summary>
	/// Takes effect immediately on whatever is playing; AudioSource volume runs from 0 to 1.
	/// </summary>
	public virtual void SetBGMVolume(float volume) {
		audio.volume = volume;	
	}
	
	
	public virtual void Main(){}
}
