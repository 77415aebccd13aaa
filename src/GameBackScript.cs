/*
 * Runs the playback scenes' exit path back to the menu. Start hides the on-screen back button,
 * subscribes to the Cardboard back event and to the video's end event, and sets the orientation by
 * device type when a DeviceCheckScript is attached. Escape, the Cardboard back event, the end of
 * the video and onBackClick all start goToMainScene. That coroutine fades the screen, stops the
 * video and unsubscribes from the back event. It then turns off Cardboard's back-button mode and
 * VR mode, deactivates Head and loads menu-scene.
 */
using UnityEngine;
using System.Collections;

public class GameBackScript : MonoBehaviour {

    GameObject mainCamera;
    GameObject backButton;
    GameObject videoSurface;

	void Start () {
        mainCamera = GameObject.Find("Main Camera");
        backButton = GameObject.Find("BackButton");
        videoSurface = GameObject.Find("VideoSurface");
        GameObject.Find("CardboardMain").GetComponent<Cardboard>().OnBackButton += onBack;
        if (backButton != null)
        {
            backButton.SetActive(false);
        }
        // OnEnd is assigned rather than added to, so this replaces any handler set earlier on that
        // player.
        if(videoSurface.GetComponent<MediaPlayerCtrl>() != null)
        {
            videoSurface.GetComponent<MediaPlayerCtrl>().OnEnd = onVideoEnd;
        }
        if(gameObject.GetComponent<DeviceCheckScript>() != null)
        {
            if (gameObject.GetComponent<DeviceCheckScript>().isTablet()) {
                // Same rule as ClickScript's VR trailer path: tablets use upside-down portrait
                // except for models whose string contains SGP611.
                if (SystemInfo.deviceModel.Contains("SGP611")) {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                }
                else {
                    Screen.orientation = ScreenOrientation.PortraitUpsideDown;                
                }
            }
            else
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
        }
    }
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {         
            StartCoroutine(goToMainScene());
        }
    }

    IEnumerator goToMainScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        if (videoSurface != null && videoSurface.GetComponent<MediaPlayerCtrl>() != null) {
            videoSurface.GetComponent<MediaPlayerCtrl>().Stop();
        }
        GameObject.Find("CardboardMain").GetComponent<Cardboard>().OnBackButton -= onBack;
        GameObject.Find("CardboardMain").GetComponent<Cardboard>().BackButtonMode = Cardboard.BackButtonModes.Off;
        GameObject.Find("CardboardMain").GetComponent<Cardboard>().VRModeEnabled = false;
        GameObject.Find("Head").SetActive(false);
        // Portrait is restored only when DeviceCheckScript is present, matching Start, which set
        // the orientation only in that case.
        if (gameObject.GetComponent<DeviceCheckScript>() != null) {
            Screen.orientation = ScreenOrientation.Portrait;
        }
        Application.LoadLevel("menu-scene");
    }

    void onBack()
    {
        StartCoroutine(goToMainScene());
    }

    void onVideoEnd()
    {
        StartCoroutine(goToMainScene());
    }

    public void onBackClick()
    {
        StartCoroutine(goToMainScene());
    }

}
