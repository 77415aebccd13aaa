/*
 * Drives the menu and instruction buttons. One onClick method is attached to many buttons and
 * picks its action from the name of the object it sits on: it opens an external link, toggles the
 * menu panel or starts a scene change. Each scene change is a coroutine that starts a fade on the
 * main camera's FadingScript and waits the time that call returns. Some of these coroutines also
 * stop the five ambient audio sources or set the screen orientation, and each then loads the next
 * scene. The PlayerPrefs key RETURN_TO records which entry point was chosen.
 */
using UnityEngine;
using System.Collections;

public class ClickScript : MonoBehaviour {

    public string mGoTo = string.Empty;

    Vector2 Offset = new Vector2(0, 0);
    float mCurrentOffsetX, mOriginalPosX, mOriginalPosY, mCurrentTime;
    float mMaxOffset = 1;
    float mMinOffset = -1;
    bool mShouldWiggle;
    bool mLargeTrailer;
    bool mIsTablet;
    GameObject wire;
    GameObject trailer;
    GameObject trailerButton;
    GameObject theWalkImage;
    GameObject ownText;
    GameObject circleButton;
    GameObject vrButton;
    GameObject ownButton;
    GameObject getHeadsetButton;
    GameObject menuMusicBirds;
    GameObject menuMusicCity;
    GameObject menuMusicDrone;
    GameObject menuMusicWind;
    GameObject menuMusicWire;
    GameObject lastMenuPlayed;
    GameObject menuPanel;
    GameObject menuButton;
    GameObject backButton;
    GameObject officialSiteButton;
    GameObject helpButton;
    GameObject supportLinkButton;
    GameObject getTheWalkButton;
    GameObject fadePanel;
    GameObject circlePanel;
    GameObject vrPanel;
    GameObject blurayUnderline;
    GameObject blurayUnderlineiPad;
    GameObject blurayMenuButton;
    GameObject blurayMenuButtonDivider;
    GameObject dpiText;
    GameObject normalLayout;
    GameObject iPadLayout;
    GameObject mainCamera;
    GameObject birdsSource;
    GameObject citySource;
    GameObject droneSource;
    GameObject windSource;
    GameObject wireSource;

    // Use this for initialization
    void Start () {
        // MenuPanel is found while it is still active. hideMenu deactivates it after a short wait,
        // so GameObject.Find calls in this and other scripts' Start methods, which skip inactive
        // objects, can still resolve it.
        menuPanel = GameObject.Find("MenuPanel");
        StartCoroutine(hideMenu());

        trailer = GameObject.Find("TrailerPlane");
        trailerButton = GameObject.Find("TrailerButton");
        wire = GameObject.Find("WirePlane");
        theWalkImage = GameObject.Find("TheWalkImage");
        ownText = GameObject.Find("OwnText");
        circleButton = GameObject.Find("360Button");
        vrButton = GameObject.Find("VRButton");
        ownButton = GameObject.Find("OwnButton");
        getHeadsetButton = GameObject.Find("GetHeadsetButton");
        menuMusicBirds = GameObject.Find("MenuMusicBirds");
        menuMusicCity = GameObject.Find("MenuMusicCity");
        menuMusicDrone = GameObject.Find("MenuMusicDrone");
        menuMusicWind = GameObject.Find("MenuMusicWind");
        menuMusicWire = GameObject.Find("MenuMusicWire");
        menuButton = GameObject.Find("MenuButton");
        backButton = GameObject.Find("BackButton");
        officialSiteButton = GameObject.Find("OfficialSiteButton");
        helpButton = GameObject.Find("HelpButton");
        supportLinkButton = GameObject.Find("SupportLinkButton");
        getTheWalkButton = GameObject.Find("GetTheWalkButton");
        fadePanel = GameObject.Find("FadePanel");
        circlePanel = GameObject.Find("360ButtonPanel");
        vrPanel = GameObject.Find("VRButtonPanel");
        normalLayout = GameObject.Find("normalLayout");
        iPadLayout = GameObject.Find("iPadLayout");
        blurayUnderline = GameObject.Find("BlurayUnderline");
        blurayUnderlineiPad = GameObject.Find("BlurayUnderlineiPad");
        blurayMenuButton = GameObject.Find("BlurayMenuButton");
        blurayMenuButtonDivider = GameObject.Find("BlurayDivider");

        // Keeps one layout: a phone hides iPadLayout and a tablet hides normalLayout. If the
        // layout to hide was not found, both layouts stay as they are.
        if(iPadLayout != null && !isTablet())
        {
            iPadLayout.SetActive(false);
        }
        else if(normalLayout != null && isTablet())
        {
            normalLayout.SetActive(false);
        }

        mainCamera = GameObject.Find("Main Camera");
        if (mainCamera != null) {
            // Uses DeviceCheckScript's identical diagonal test. If Main Camera is missing,
            // mIsTablet stays false and the orientation choices below treat the device as a phone.
            mIsTablet = mainCamera.GetComponent<DeviceCheckScript>().isTablet();
        }

        birdsSource = GameObject.Find("AudioSourceBirds");
        citySource = GameObject.Find("AudioSourceCity");
        droneSource = GameObject.Find("AudioSourceDrone");
        windSource = GameObject.Find("AudioSourceWind");
        wireSource = GameObject.Find("AudioSourceWire");

    }

    /// <summary>
    /// The action is chosen by gameObject.name, so renaming a button in the scene changes or
    /// removes its action. Names with an iPad suffix share the phone button's branch, and a name
    /// that matches no branch does nothing.
    /// </summary>
    public void onClick() {
        if (gameObject.name == "360Button" ||
            gameObject.name == "360ButtoniPad")
        {
            // RETURN_TO is stored before the menu is left: 1 for the 360 button, 2 for the VR
            // button, and trailerClicked stores 0.
            PlayerPrefs.SetInt("RETURN_TO", 1);
            StartCoroutine(goToVRTrailerScene());
        } else if (gameObject.name == "VRButton") {
            PlayerPrefs.SetInt("RETURN_TO", 2);
            // The VR path runs instructions-scene, then instructions-two-scene through
            // InstructionsContinueButton, then vr-trailer-scene through
            // InstructionsTwoContinueButton.
            StartCoroutine(goToInstructionsScene());
        } else if (gameObject.name == "InstructionsContinueButton") {
            StartCoroutine(goToInstructionsTwo());        
        } else if (gameObject.name == "InstructionsTwoContinueButton") {
            StartCoroutine(goToVRTrailerScene());
        }else if (gameObject.name == "GetHeadsetButton" ||
            gameObject.name == "GetHeadsetButtoniPad") {
            Application.OpenURL("https://headsets.example/goggles-checkout?apply_coupon=walkvr");

        } else if (gameObject.name == "MenuButton") {
            
            // Hides the menu button while the panel is open; BackButton, closeMenu and
            // BackScript's Escape handling show it again.
            menuButton.SetActive(false);
            if (menuPanel != null) {
                menuPanel.SetActive(true);
            }

        } else if (gameObject.name == "BackButton") {
           
            menuButton.SetActive(true);
            if (menuPanel != null) {
                menuPanel.SetActive(false);
            }                  
            
        } else if (gameObject.name == "OfficialSiteButton") {
            
            Application.OpenURL("http://www.studio.example/movies/thewalk/");

        } else if (gameObject.name == "SupportLinkButton") {
            
            // A mailto address makes the operating system open a mail composer rather than a
            // browser.
            Application.OpenURL("mailto:app_support@studio.example");

        } else if (gameObject.name == "GetTheWalkButton") {
            
            Application.OpenURL("http://google.com");
            
        } else if (gameObject.name == "BlurayMainButton" ||
                   gameObject.name == "BlurayMenuButton" ||
                   gameObject.name == "BlurayMainButtoniPad") {
            
            Application.OpenURL("http://www.amazon.com/Walk-Blu-ray-UltraViolet-Benedict-Samuel/dp/B01603ANBQ/?tag=YOUR_AFFILIATE_TAG");
            
        } else if (gameObject.name == "DigitalHDMainButton" ||
                   gameObject.name == "DigitalHDMenuButton" ||
                   gameObject.name == "DigitalHDMainButtoniPad") {

            Application.OpenURL("https://play.google.com/store/movies/details/The_Walk?id=dTY_5emulvQ&hl=en");

        }
    }

    IEnumerator goToInstructionsTwo()
    {
        // The value that BeginFade(1) returns is used as the wait in seconds, so the scene loads
        // only after that delay.
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        Application.LoadLevel("instructions-two-scene");
    }

    IEnumerator goTo360Scene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        // The ambient sources are stopped after the fade rather than before it, so sound keeps
        // playing while the screen darkens.
        birdsSource.GetComponent<AudioSource>().Stop();
        citySource.GetComponent<AudioSource>().Stop();
        droneSource.GetComponent<AudioSource>().Stop();
        windSource.GetComponent<AudioSource>().Stop();
        wireSource.GetComponent<AudioSource>().Stop();
        // Phones switch to landscape for the next scene; tablets keep their current orientation on
        // this path.
        if (!mIsTablet) {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        Application.LoadLevel("360-scene");
    }

    IEnumerator goToVRScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        Application.LoadLevel("vr-scene");        
    }

    IEnumerator goToVRTrailerScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        // Tablets rotate to upside-down portrait unless the device model string contains SGP611,
        // in which case they get landscape; phones get landscape. Audio is not stopped on this
        // path.
        if (mIsTablet) {
            if (SystemInfo.deviceModel.Contains("SGP611")) {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            } else {
                Screen.orientation = ScreenOrientation.PortraitUpsideDown;
            }
        }
        else {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        Application.LoadLevel("vr-trailer-scene");
    }

    IEnumerator goToInstructionsScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        birdsSource.GetComponent<AudioSource>().Stop();
        citySource.GetComponent<AudioSource>().Stop();
        droneSource.GetComponent<AudioSource>().Stop();
        windSource.GetComponent<AudioSource>().Stop();
        wireSource.GetComponent<AudioSource>().Stop();
        if (!mIsTablet) {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        Application.LoadLevel("instructions-scene");
    }

    /// <summary>
    /// Public counterpart of the BackButton branch that closes the menu without going through
    /// onClick.
    /// </summary>
    public void closeMenu() {
        menuButton.SetActive(true);
        if(menuPanel != null)
        {
            menuPanel.SetActive(false);
        }
    }

    public void trailerClicked()
    {
        // Records 0 in RETURN_TO, the value for the trailer path, before the fade starts.
        PlayerPrefs.SetInt("RETURN_TO", 0);
        StartCoroutine(goToTrailerScene());
    }

    IEnumerator goToTrailerScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        birdsSource.GetComponent<AudioSource>().Stop();
        citySource.GetComponent<AudioSource>().Stop();
        droneSource.GetComponent<AudioSource>().Stop();
        windSource.GetComponent<AudioSource>().Stop();
        wireSource.GetComponent<AudioSource>().Stop();
        // Unlike the other paths, the trailer scene forces landscape on tablets as well as phones.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Application.LoadLevel("trailer-scene");
    }

    IEnumerator hideMenu()
    {
        // The 0.01 second wait defers hiding to a later frame, after the first frame's Start calls
        // have run.
        yield return new WaitForSeconds(.01f);
        menuPanel.SetActive(false);
    }

    public bool isTablet() {
        // Converts the pixel diagonal to inches with Screen.dpi and counts seven inches or more as
        // a tablet. For example, 2560x1600 at 300 dpi gives about 3019 / 300 = 10.1 (tablet), and
        // 1920x1080 at 320 dpi gives about 2203 / 320 = 6.9 (phone). A reported dpi of 0 makes the
        // float division infinite, which counts as a tablet.
        float d = Mathf.Sqrt((Screen.width * Screen.width) + (Screen.height * Screen.height));
        d /= Screen.dpi;
        return d >= 7f;
    }
}
