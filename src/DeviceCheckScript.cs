/*
 * Classifies the device as a tablet when its screen diagonal is seven inches or more.
 */
using UnityEngine;

public class DeviceCheckScript : MonoBehaviour {

    public bool isTablet() {
        float d = Mathf.Sqrt((Screen.width * Screen.width) + (Screen.height * Screen.height));
        d /= Screen.dpi;
        return d >= 7f;
    }
}
