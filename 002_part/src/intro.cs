using UnityEngine;

public class intro : MonoBehaviour {
    public override void Awake()
    {
        Application.runInBackground = false;
    }

    public override void Start()
    {
        // The movie plays before the level switch is requested, and NextLevel then loads the login
        // scene.
        iPhoneUtils.PlayMovie("ggg_intro.mp4",Color.black,iPhoneMovieControlMode.CancelOnTouch);
		SendMessage("NextLevel");
    }
	
	public override void NextLevel() {
        Application.LoadLevel("login");
    }
	
	public override void Main() {
		
	}
}
