/*
 * Plays the intro movie, which a touch can cancel, and then loads the "login" scene.
 */
using UnityEngine;

public class intro : MonoBehaviour {
    public virtual void Awake()
    {
        Application.runInBackground = false;
    }

    public virtual void Start()
    {
        iPhoneUtils.PlayMovie("ggg_intro.mp4",Color.black,iPhoneMovieControlMode.CancelOnTouch);
		// NextLevel is invoked by message on this object, so it runs after the movie call returns.
		SendMessage("NextLevel");
    }
	
	public virtual void NextLevel() {
        Application.LoadLevel("login");
    }
	
	public virtual void Main() {
		
	}
}
