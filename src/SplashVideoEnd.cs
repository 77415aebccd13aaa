/*
 * Runs the splash video scene in landscape. When the video ends or Escape is pressed, it leaves
 * for menu-scene and switches to portrait.
 */
using UnityEngine;
using System.Collections;

public class SplashVideoEnd : MonoBehaviour {

    GameObject splashPlane;

    GameObject splashButton;

    void Start () {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if(gameObject.GetComponent<MediaPlayerCtrl>() != null)
        {
            gameObject.GetComponent<MediaPlayerCtrl>().OnEnd = onVideoEnd;
        }
        splashPlane = GameObject.Find("SplashPlane");
        splashButton = GameObject.Find("SplashButton");
        StartCoroutine(disableBackButton());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(skipToMainMenu());
        }
    }

    public void onVideoEnd()
    {
        StartCoroutine(skipToMainMenu());
    }

    IEnumerator skipToMainMenu()
    {
        // The whole exit depends on a FadingScript on this object; without one, the coroutine ends
        // at once and the scene stays.
        if (gameObject.GetComponent<FadingScript>() != null)
        {
            var fadetime = gameObject.GetComponent<FadingScript>().BeginFade(1);
            yield return new WaitForSeconds(fadetime);
            splashPlane.GetComponent<MediaPlayerCtrl>().Stop();
            Screen.orientation = ScreenOrientation.Portrait;
            Application.LoadLevel("menu-scene");
        }
    }

    IEnumerator disableBackButton()
    {
        // Waiting 0.1 seconds leaves SplashButton active during the first frame, so other lookups
        // by name in that frame can still find it.
        yield return new WaitForSeconds(.1f);
        splashButton.SetActive(false);
    }
}
