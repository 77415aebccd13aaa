// Stand-in for the VR SDK, which is not here: no split screen and no head tracking, only its VR
// mode, its back button and the event that the back button raises.
using UnityEngine;

public class Cardboard : MonoBehaviour {

    public enum BackButtonModes { Off, On }

    public event System.Action OnBackButton;
    bool mVRModeEnabled = true;
    BackButtonModes mBackButtonMode = BackButtonModes.On;

    public bool VRModeEnabled {
        get { return mVRModeEnabled; }
        set {
            mVRModeEnabled = value;
            Engine.print("VR mode " + (value ? "on" : "off"));
        }
    }

    public BackButtonModes BackButtonMode {
        get { return mBackButtonMode; }
        set {
            mBackButtonMode = value;
            Engine.print("back button " + value);
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && mBackButtonMode != BackButtonModes.Off && OnBackButton != null) {
            OnBackButton();
        }
    }
}
