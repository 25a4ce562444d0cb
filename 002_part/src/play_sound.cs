/*
 * Plays short sound effects from a table of clips indexed by integer id, using two AudioSources on
 * one object that persists across scene loads. The constructor sizes the table to SFX_MAX, and
 * Awake keeps only the first instance and fills the table from Resources. Start takes the object's
 * own AudioSource and adds a second one with the same volume. Play and Stop use the first source,
 * while PlayDouble, Play2 and the character voice methods use the second. The play methods rely on
 * Start having run, since both source fields are null until then.
 */
using UnityEngine;

[System.Serializable]
public class play_sound : MonoBehaviour {

	/// <summary>
	/// Ids are indices into audios, so each must stay below SFX_MAX. They are not contiguous: 15 to
	/// 19 and 58 to 61 have no constant. The HAHA and HAP ids interleave, e.g. E1_HAHA is 48 and
	/// E1_HAP is 49.
	/// </summary>
	public static int SFX_BUTTON_01 = 0;
	public static int SFX_BUTTON_02 = 1;
	public static int SFX_BUTTON_03 = 2;
	public static int SFX_BUZZER_01 = 3;
	public static int SFX_BUZZER_02 = 4;
	public static int SFX_CRASH_01 = 5;
	public static int SFX_CRASH_02 = 6;
	public static int SFX_CRASH_03 = 7;
	public static int SFX_SLIDE_01 = 8;
	public static int SFX_SLIDE_02 = 9;
	public static int SFX_SLIDE_03 = 10;
	public static int SFX_TICK_01 = 11;
	public static int SFX_TICK_02 = 12;
	public static int SFX_TOUCH = 13;
	public static int SFX_BINGO = 14;
	public static int SFX_CALLED = 20;
	public static int SFX_CATCH = 21;
	public static int SFX_ENTRANCE_01 = 22;
	public static int SFX_ENTRANCE_02 = 23;
	public static int SFX_ENTRANCE_03 = 24;
	public static int SFX_EVENT_CHASE = 25;
	public static int SFX_EVENT_DRILL = 26;
	public static int SFX_EVENT_ROCKET = 27;
	public static int SFX_EVENT_KKANG = 28;
	public static int SFX_EVENT_SPIN = 29;
	public static int SFX_GO = 30;
	public static int SFX_HIT_01 = 31;
	public static int SFX_HIT_02 = 32;
	public static int SFX_HIT_03 = 33;
	public static int SFX_HIT_04 = 34;
	public static int SFX_HOMERUN_01 = 35;
	public static int SFX_HOMERUN_02 = 36;
	public static int SFX_HOMERUN_03 = 37;
	public static int SFX_MAGIC_01 = 38;
	public static int SFX_MAGIC_02 = 39;
	public static int SFX_PITCH = 40;
	public static int SFX_POLE = 41;
	public static int SFX_SPEC_WOO_01 = 42;
	public static int SFX_SPEC_WOO_02 = 43;
	public static int SFX_SPEC_WOW = 44;
	public static int SFX_SPECIALBALL = 45;
	public static int SFX_STRIKE = 46;
	public static int SFX_SWING = 47;
	public static int SFX_E1_HAHA = 48;
	public static int SFX_E2_HAHA = 50;
	public static int SFX_E3_HAHA = 52;
	public static int SFX_E4_HAHA = 54;
	public static int SFX_E5_HAHA = 56;
	public static int SFX_E1_HAP = 49;
	public static int SFX_E2_HAP = 51;
	public static int SFX_E3_HAP = 53;
	public static int SFX_E4_HAP = 55;
	public static int SFX_E5_HAP = 57;
	public static int SFX_SPEC_EXPECT = 62;
	public static int SFX_CAR_CRASH = 63;
	public static int SFX_FRUSTRATION = 64;
	public static int SFX_SHUTTER = 65;
	public static int SFX_KNOCK = 66;
	public static int SFX_WDC_WELCOME = 67;
	public static int SFX_FIREWORKS_SHOO = 68;
	public static int SFX_FIREWORKS_PANG = 69;
	public static int SFX_HOMERUN_04 = 70;
	public static int SFX_HOMERUN_05 = 71;
	public static int SFX_HOMERUN_06 = 72;
	/// <summary>
	/// This is the array length, one past the highest id (HOMERUN_06 is 72). A sound with a higher
	/// id needs this raised too, or its store in Awake throws IndexOutOfRangeException.
	/// </summary>
	public static int SFX_MAX = 73;
	
	/// <summary>
	/// Kept separate from the counter in play_bgm, so each class keeps its own single instance.
	/// </summary>
	private static int awakeCount = 0;

	/// <summary>
	/// Allocates the table when the component is created, before Awake fills it; every slot starts
	/// as null.
	/// </summary>
	public play_sound() {
		audios = new AudioClip[SFX_MAX];
	}
	
	public virtual void Awake () {
		// A later instance destroys its own GameObject immediately and returns, so only the first
		// instance loads clips.
		if(awakeCount > 0) {
			DestroyImmediate(this.gameObject);
			return;
		}
		
		awakeCount++;
		
		// DontDestroyOnLoad on the component keeps its whole GameObject alive through scene
		// changes, and with it both AudioSources.
		DontDestroyOnLoad(this);

		// Each load stores one clip at its id's index, so the order of these lines does not
		// matter. Any slot not loaded here, or whose asset is missing, stays null.
		audios[SFX_BUTTON_01] = Resources.Load("sfx/ui/button01", typeof(AudioClip)) as AudioClip;
		audios[SFX_BUTTON_02] = Resources.Load("sfx/ui/button02", typeof(AudioClip)) as AudioClip;
		audios[SFX_BUTTON_03] = Resources.Load("sfx/ui/button03", typeof(AudioClip)) as AudioClip;
		audios[SFX_BUZZER_01] = Resources.Load("sfx/ui/buzzer01", typeof(AudioClip)) as AudioClip;
		audios[SFX_BUZZER_02] = Resources.Load("sfx/ui/buzzer02", typeof(AudioClip)) as AudioClip;
		audios[SFX_CRASH_01] = Resources.Load("sfx/ui/crash01", typeof(AudioClip)) as AudioClip;
		audios[SFX_CRASH_02] = Resources.Load("sfx/ui/crash02", typeof(AudioClip)) as AudioClip;
		audios[SFX_CRASH_03] = Resources.Load("sfx/ui/crash03", typeof(AudioClip)) as AudioClip;
		audios[SFX_SLIDE_01] = Resources.Load("sfx/ui/slide01", typeof(AudioClip)) as AudioClip;
		audios[SFX_SLIDE_02] = Resources.Load("sfx/ui/slide02", typeof(AudioClip)) as AudioClip;
		audios[SFX_SLIDE_03] = Resources.Load("sfx/ui/slide03", typeof(AudioClip)) as AudioClip;
		audios[SFX_TICK_02] = Resources.Load("sfx/ui/tick02", typeof(AudioClip)) as AudioClip;
		audios[SFX_TOUCH] = Resources.Load("sfx/ui/touch", typeof(AudioClip)) as AudioClip;
		audios[SFX_BINGO] = Resources.Load("sfx/ui/bingo", typeof(AudioClip)) as AudioClip;
		audios[SFX_CALLED] = Resources.Load("sfx/game/called", typeof(AudioClip)) as AudioClip;
		audios[SFX_CATCH] = Resources.Load("sfx/game/catch", typeof(AudioClip)) as AudioClip;
		audios[SFX_ENTRANCE_01] = Resources.Load("sfx/game/entrance01", typeof(AudioClip)) as AudioClip;
		audios[SFX_ENTRANCE_02] = Resources.Load("sfx/game/entrance02", typeof(AudioClip)) as AudioClip;
		audios[SFX_ENTRANCE_03] = Resources.Load("sfx/game/entrance03", typeof(AudioClip)) as AudioClip;
		audios[SFX_EVENT_CHASE] = Resources.Load("sfx/game/event_chase", typeof(AudioClip)) as AudioClip;
		audios[SFX_EVENT_DRILL] = Resources.Load("sfx/game/event_dill", typeof(AudioClip)) as AudioClip;
		audios[SFX_EVENT_ROCKET] = Resources.Load("sfx/game/event_rocket", typeof(AudioClip)) as AudioClip;
		audios[SFX_EVENT_KKANG] = Resources.Load("sfx/game/event_kkang", typeof(AudioClip)) as AudioClip;
		audios[SFX_EVENT_SPIN] = Resources.Load("sfx/game/event_spin", typeof(AudioClip)) as AudioClip;
		audios[SFX_GO] = Resources.Load("sfx/game/go", typeof(AudioClip)) as AudioClip;
		audios[SFX_HIT_01] = Resources.Load("sfx/game/hit01", typeof(AudioClip)) as AudioClip;
		audios[SFX_HIT_02] = Resources.Load("sfx/game/hit02", typeof(AudioClip)) as AudioClip;
		audios[SFX_HIT_03] = Resources.Load("sfx/game/hit03", typeof(AudioClip)) as AudioClip;
		audios[SFX_HIT_04] = Resources.Load("sfx/game/hit04", typeof(AudioClip)) as AudioClip;
		audios[SFX_HOMERUN_01] = Resources.Load("sfx/game/hr01", typeof(AudioClip)) as AudioClip;
		audios[SFX_HOMERUN_02] = Resources.Load("sfx/game/hr02", typeof(AudioClip)) as AudioClip;
		audios[SFX_HOMERUN_03] = Resources.Load("sfx/game/hr03", typeof(AudioClip)) as AudioClip;
		audios[SFX_HOMERUN_04] = Resources.Load("sfx/game/hr04", typeof(AudioClip)) as AudioClip;
		audios[SFX_HOMERUN_05] = Resources.Load("sfx/game/hr05", typeof(AudioClip)) as AudioClip;
		audios[SFX_HOMERUN_06] = Resources.Load("sfx/game/hr06", typeof(AudioClip)) as AudioClip;	
		audios[SFX_MAGIC_01] = Resources.Load("sfx/game/magic01", typeof(AudioClip)) as AudioClip;
		audios[SFX_MAGIC_02] = Resources.Load("sfx/game/magic02", typeof(AudioClip)) as AudioClip;
		audios[SFX_PITCH] = Resources.Load("sfx/game/pitch", typeof(AudioClip)) as AudioClip;
		audios[SFX_SPEC_WOO_01] = Resources.Load("sfx/game/spec_woo01", typeof(AudioClip)) as AudioClip;
		audios[SFX_SPEC_WOO_02] = Resources.Load("sfx/game/spec_woo02", typeof(AudioClip)) as AudioClip;
		audios[SFX_SPEC_WOW] = Resources.Load("sfx/game/spec_wow", typeof(AudioClip)) as AudioClip;
		audios[SFX_SPECIALBALL] = Resources.Load("sfx/game/specialball", typeof(AudioClip)) as AudioClip;
		
		audios[SFX_STRIKE] = Resources.Load("sfx/game/strike", typeof(AudioClip)) as AudioClip;
		audios[SFX_SWING] = Resources.Load("sfx/game/swing", typeof(AudioClip)) as AudioClip;
		audios[SFX_E1_HAHA] = Resources.Load("sfx/game/c1_haha", typeof(AudioClip)) as AudioClip;
		audios[SFX_E2_HAHA] = Resources.Load("sfx/game/c2_haha", typeof(AudioClip)) as AudioClip;
		audios[SFX_E3_HAHA] = Resources.Load("sfx/game/c8_haha", typeof(AudioClip)) as AudioClip;
		audios[SFX_E4_HAHA] = Resources.Load("sfx/game/c5_haha", typeof(AudioClip)) as AudioClip;
		audios[SFX_E5_HAHA] = Resources.Load("sfx/game/c7_haha", typeof(AudioClip)) as AudioClip;

		audios[SFX_SPEC_EXPECT] = Resources.Load("sfx/game/spec_expect", typeof(AudioClip)) as AudioClip;
		audios[SFX_CAR_CRASH] = Resources.Load("sfx/game/car_crash", typeof(AudioClip)) as AudioClip;
		audios[SFX_FRUSTRATION] = Resources.Load("sfx/game/frustration", typeof(AudioClip)) as AudioClip;
		audios[SFX_SHUTTER] = Resources.Load("sfx/game/shutter", typeof(AudioClip)) as AudioClip;
		audios[SFX_KNOCK] = Resources.Load("sfx/game/knock", typeof(AudioClip)) as AudioClip;
		audios[SFX_WDC_WELCOME] = Resources.Load("sfx/game/wdc_welcome", typeof(AudioClip)) as AudioClip;
		audios[SFX_FIREWORKS_SHOO] = Resources.Load("sfx/game/fireworks_shoo", typeof(AudioClip)) as AudioClip;
		audios[SFX_FIREWORKS_PANG] = Resources.Load("sfx/game/fireworks_pang", typeof(AudioClip)) as AudioClip;
	}
	
	AudioClip[] audios;
	/// <summary>
	/// Runs after Awake on the surviving instance. this.audio is the AudioSource already on the
	/// object, and the second source is created here. Copying the volume makes both sources start
	/// at the same level.
	/// </summary>
	public virtual void Start (){
		audioSource	= this.audio;
		audioSource2 = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		audioSource2.volume = audioSource.volume;
	}
	AudioSource audioSource;
	AudioSource audioSource2;
	
	public virtual void Play(int id) {
		// PlayOneShot plays over clips already sounding on this source instead of replacing them;
		// an id outside 0 to 72 throws.
		audioSource.PlayOneShot(audios[id]);
	}
	
	public virtual void Stop() {
		// Stops the first source only, so one-shots started through PlayDouble keep playing on the
		// second.
		audioSource.Stop();
	}

	/// <summary>
	/// Uses the second source, so these sounds have their own channel and Stop does not cut them
	/// off.
	/// </summary>
	public virtual void PlayDouble(int id){
		audioSource2.PlayOneShot(audios[id]);
	}

	public virtual void Play2(int id){		// 보통 파울볼 칠때 사용
		PlayDouble(id);
	}
	
	public virtual void PlayEntranceRandom() {
		// Integer Random.Range excludes the upper bound, so i is 0, 1 or 2. Each value picks one
		// of the three entrance clips with equal chance.
		int	i = Random.Range(0, 3);
		if(i == 0)
			audioSource.PlayOneShot(audios[SFX_ENTRANCE_01]);
		else if(i == 1)
			audioSource.PlayOneShot(audios[SFX_ENTRANCE_02]);
		else if(i == 2)
			audioSource.PlayOneShot(audios[SFX_ENTRANCE_03]);
	}
	
	public virtual void PlayCharHaha(string charObjName) {
		// Maps a character object name to its laugh id and plays it on the second source. Any name
		// other than e1 to e5 plays nothing.
		switch(charObjName) {
		case "e1":
			PlayDouble(SFX_E1_HAHA);
			break;
		case "e2":
			PlayDouble(SFX_E2_HAHA);
			break;
		case "e3":
			PlayDouble(SFX_E3_HAHA);
			break;
		case "e4":
			PlayDouble(SFX_E4_HAHA);
			break;
		case "e5":
			PlayDouble(SFX_E5_HAHA);
			break;
		}
	}

	public virtual void PlayCharHap(string charObjName) {
		// Uses the same name mapping as PlayCharHaha but selects the odd HAP ids 49 to 57.
		switch(charObjName) {
		case "e1":
			PlayDouble(SFX_E1_HAP);
			break;
		case "e2":
			PlayDouble(SFX_E2_HAP);
			break;
		case "e3":
			PlayDouble(SFX_E3_HAP);
			break;
		case "e4":
			PlayDouble(SFX_E4_HAP);
			break;
		case "e5":
			PlayDouble(SFX_E5_HAP);
			break;
		}
	}

	public virtual float GetSFXVolume() {
		return audioSource.volume;
	}
	
	/// <summary>
	/// Reads the second source, which SetSFXVolume keeps equal to the first.
	/// </summary>
	public virtual float GetSFXDubleVolume() {
		return audioSource2.volume;
	}	

	/// <summary>
	/// Sets both sources together so they stay at one level.
	/// </summary>
	public virtual void SetSFXVolume(float volume) {
		audioSource.volume = volume;
		audioSource2.volume = volume;
	}

	public virtual void Main(){}
}
