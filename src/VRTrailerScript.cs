/*
 * Plays a trailer on the trailerSurface object and, when it ends or the user backs out with Escape
 * or the Cardboard back button, fades the main camera out, stops the video and loads either the VR
 * scene or the 360 scene. The choice rests on whether RETURN_TO was stored as 2, read once in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class VRTrailerScript : MonoBehaviour {

	private GameObject mainCamera;
	private GameObject trailerSurface;

	public bool isVR;

	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find ("Main Camera");
		trailerSurface = GameObject.Find ("trailerSurface");
		trailerSurface.GetComponent<MediaPlayerCtrl> ().OnEnd = onVideoEnd;

		isVR = PlayerPrefs.GetInt ("RETURN_TO") == 2;
		// Cardboard's VR mode is turned off only when RETURN_TO is not 2; otherwise it keeps
		// whatever mode it already has.
		if(!isVR) {
			GameObject.Find("CardboardMain").GetComponent<Cardboard>().VRModeEnabled = false;
		}
		GameObject.Find("CardboardMain").GetComponent<Cardboard>().OnBackButton += onVideoEnd;
	}

	void onVideoEnd(){
		if (isVR) {
			StartCoroutine (goToVRScene ());
		} else {
			StartCoroutine (goTo360Scene ());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if (isVR) {
				StartCoroutine (goToVRScene ());
			} else {
				StartCoroutine (goTo360Scene ());
			}
		}
	}

	IEnumerator goToVRScene() {
		float fadeTime = mainCamera.GetComponent<FadingScript> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);

		if (trailerSurface != null) {
			trailerSurface.GetComponent<MediaPlayerCtrl> ().Stop ();
		}

		Application.LoadLevel ("vr-scene");
	}

	IEnumerator goTo360Scene() {
		float fadeTime = mainCamera.GetComponent<FadingScript> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);

		if (trailerSurface != null) {
			trailerSurface.GetComponent<MediaPlayerCtrl> ().Stop ();
		}

		Application.LoadLevel ("360-scene");
	}

	/// <summary>
	/// The parameter is true when focus is gained, so this plays on gaining focus and pauses on
	/// losing it.
	/// </summary>
	void OnApplicationFocus( bool hasFocus) {
		// Acts only when a video player sits on this same object, not on the trailerSurface found
		// by name in Start.
		if(gameObject.GetComponent<MediaPlayerCtrl>() != null){
			if(!hasFocus){
				gameObject.GetComponent<MediaPlayerCtrl>().Pause();
			} else {
				gameObject.GetComponent<MediaPlayerCtrl>().Play();
			}
		}
	}
}
