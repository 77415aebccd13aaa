/*
 * Plays a trailer in landscape and, when the video ends or Escape is pressed, fades the trailer
 * plane out and loads a scene picked by the stored RETURN_TO value: 0 the menu, 1 the 360 scene, 2
 * instructions, anything else nothing.
 */
using UnityEngine;
using System.Collections;

public class TrailerVideoEnd : MonoBehaviour {

	private GameObject trailerPlane;
	private GameObject trailerButton;


	// Use this for initialization
	void Start () {
		Screen.orientation =  ScreenOrientation.Landscape;
		if(gameObject.GetComponent<MediaPlayerCtrl>() != null){
			gameObject.GetComponent<MediaPlayerCtrl>().OnEnd = onVideoEnd;
		}

		trailerPlane = GameObject.Find ("TrailerPlane");
		trailerButton = GameObject.Find ("TrailerButton");
		if (trailerButton != null) {
			// The button is hidden while the trailer plays; if no object has that name, nothing is
			// hidden.
			trailerButton.SetActive (false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			// GetInt returns 0 when the key is absent, so with nothing stored the menu is loaded.
			int nextScene = PlayerPrefs.GetInt ("RETURN_TO");
			switch (nextScene) {
			case 0:
				StartCoroutine (skipToMainMenu ());
				break;
			case 1:
				StartCoroutine (skipTo360Scene ());
				break;
			case 2:
				StartCoroutine (skipToInstructions ());
				break;
			default:
				break;
			}

		}
	}

	public void onVideoEnd(){

		int nextScene = PlayerPrefs.GetInt ("RETURN_TO");
		switch (nextScene) {
		case 0:
			StartCoroutine (skipToMainMenu ());
			break;
		case 1:
			StartCoroutine (skipTo360Scene ());
			break;
		case 2:
			StartCoroutine (skipToInstructions ());
			break;
		default:
			break;
		}

	}

	IEnumerator skipToMainMenu() {
		// If the plane lacks a FadingScript, the coroutine ends at once and no scene is loaded;
		// only this route sets portrait orientation before loading.
		if (trailerPlane.GetComponent<FadingScript> () != null) {
			float fadeTime = trailerPlane.GetComponent<FadingScript> ().BeginFade (1);
			yield return new WaitForSeconds (fadeTime);
			trailerPlane.GetComponent<MediaPlayerCtrl> ().Stop ();
			Screen.orientation =  ScreenOrientation.Portrait;

			Application.LoadLevel ("menu-scene");
		}
	}

	IEnumerator skipTo360Scene() {
		if (trailerPlane.GetComponent<FadingScript> () != null) {
			float fadeTime = trailerPlane.GetComponent<FadingScript> ().BeginFade (1);
			yield return new WaitForSeconds (fadeTime);
			trailerPlane.GetComponent<MediaPlayerCtrl> ().Stop ();

			Application.LoadLevel ("360-scene");
		}
	}

	IEnumerator skipToInstructions() {
		if (trailerPlane.GetComponent<FadingScript> () != null) {
			float fadeTime = trailerPlane.GetComponent<FadingScript> ().BeginFade (1);
			yield return new WaitForSeconds (fadeTime);
			trailerPlane.GetComponent<MediaPlayerCtrl> ().Stop ();

			Application.LoadLevel ("instructions-scene");
		}
	}

}
