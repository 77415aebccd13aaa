/*
 * Serves both instruction scenes. Start hides the on-screen back buttons and caches the tablet
 * check. Whether InstructionsContinueButton exists tells the two scenes apart, so Escape leaves
 * the first scene for the menu and the second scene for the first. onClick does the same for the
 * two back buttons, choosing by this object's name, and each move fades through the main camera's
 * FadingScript before loading.
 */
using UnityEngine;
using System.Collections;

public class InstructionsScript : MonoBehaviour {

    GameObject instructionsButton;
    GameObject mainCamera;
    GameObject instructionsBackButton;
    GameObject instructionsTwoBackButton;
    bool mIsTablet;

	// Use this for initialization
	void Start () {
        instructionsBackButton = GameObject.Find("InstructionsBackButton");
        instructionsTwoBackButton = GameObject.Find("InstructionsTwoBackButton");
        if (instructionsBackButton != null)
        {
            instructionsBackButton.SetActive(false);
        }
        if (instructionsTwoBackButton != null)
        {
            instructionsTwoBackButton.SetActive(false);
        }
        instructionsButton = GameObject.Find("InstructionsContinueButton");
        mainCamera = GameObject.Find("Main Camera");
        if (mainCamera != null) {
            mIsTablet = mainCamera.GetComponent<DeviceCheckScript>().isTablet();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // If the button was found, this is the first instruction scene and Escape returns to
            // the menu; if it is absent, this is the second scene and Escape steps back to the
            // first.
            if (instructionsButton != null)
            {
                StartCoroutine(goToMenuScene());
            }
            else
            {
                StartCoroutine(goToInstructionsScene());
            }
        }
    }

    IEnumerator goToMenuScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        // Portrait is set again because the menu's instructions path switched phones to landscape.
        Screen.orientation = ScreenOrientation.Portrait;
        Application.LoadLevel("menu-scene");
    }

    IEnumerator goToInstructionsScene()
    {
        var fadetime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadetime);
        Application.LoadLevel("instructions-scene");
    }

    public void onClick() {
        if (gameObject.name == "InstructionsBackButton")
        {
            StartCoroutine(goToMenuScene());
        } else if (gameObject.name == "InstructionsTwoBackButton")
        {
            StartCoroutine(goToInstructionsScene());
        }
    }
}
