/*
 * Lets the Cardboard back button on this object fade the main camera out, turn the back button
 * off, stop the found video surface when a DeviceCheckScript is attached, and then load vr-scene.
 */
using UnityEngine;
using System.Collections;

public class vrScript : MonoBehaviour {

	private GameObject mainCamera;
	private GameObject backButton;
	private GameObject videoSurface;

	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find ("Main Camera");
		backButton = GameObject.Find ("BackButton");
		videoSurface = GameObject.Find ("VideoSurface");

		// Uses += so other back-button handlers on the same Cardboard component keep working.
		gameObject.GetComponent<Cardboard>().OnBackButton += onBack;
	}

	void onBack(){
		StartCoroutine (goToVideoContinueScreen());
	}

	IEnumerator goToVideoContinueScreen() {
		float fadeTime = mainCamera.GetComponent<FadingScript> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);

		gameObject.GetComponent<Cardboard>().BackButtonMode = Cardboard.BackButtonModes.Off;

		if (gameObject.GetComponent<DeviceCheckScript> () != null) {
			if (videoSurface != null) {
				videoSurface.GetComponent<MediaPlayerCtrl> ().Stop ();
			}
		}

		Application.LoadLevel ("vr-scene");
	}
}
