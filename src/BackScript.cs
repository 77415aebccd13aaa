/*
 * Handles the Escape key in the menu scene: a press with the menu panel open closes it and shows
 * the menu button again, and a press with the panel closed quits the application. Start resolves
 * scene objects by name with GameObject.Find, which returns null for objects that are missing or
 * inactive. Of those objects, Update reads only menuPanel and menuButton, so both must be found at
 * start. ClickScript hides MenuPanel only after a short delay, which leaves it active and findable
 * while this Start runs.
 */
using UnityEngine;

public class BackScript : MonoBehaviour {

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
    GameObject birdsSource;
    GameObject citySource;
    GameObject droneSource;
    GameObject windSource;
    GameObject wireSource;

    void Start() {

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
        menuPanel = GameObject.Find("MenuPanel");
        menuButton = GameObject.Find("MenuButton");
        backButton = GameObject.Find("BackButton");
        officialSiteButton = GameObject.Find("OfficialSiteButton");
        helpButton = GameObject.Find("HelpButton");
        supportLinkButton = GameObject.Find("SupportLinkButton");
        getTheWalkButton = GameObject.Find("GetTheWalkButton");
        fadePanel = GameObject.Find("FadePanel");
        circlePanel = GameObject.Find("360ButtonPanel");
        vrPanel = GameObject.Find("VRButtonPanel");
        birdsSource = GameObject.Find("AudioSourceBirds");
        citySource = GameObject.Find("AudioSourceCity");
        droneSource = GameObject.Find("AudioSourceDrone");
        windSource = GameObject.Find("AudioSourceWind");
        wireSource = GameObject.Find("AudioSourceWire");

    }

    void Update ()
    {
	    
        if ( Input.GetKeyDown(KeyCode.Escape) ) {
            // The panel's state decides the outcome: Escape does not quit while the menu is open,
            // so closing the menu takes one press and quitting takes a second.
            if(menuPanel.active)
            {                
                menuPanel.SetActive(false);
                // Restores the button that reopens the panel, as ClickScript's closeMenu does.
                menuButton.SetActive(true);
            }
            else
            {
                Application.Quit();
            }
        }

    }
}
