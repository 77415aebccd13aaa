/*
 * Fades this UI image toward black and down to 10% alpha over two seconds, then deactivates its
 * object once more than two seconds of frame time have passed.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour {

    bool mDisable;
    float mSecondsElapsed;

	// Use this for initialization
	void Start () {
        GetComponent<UnityEngine.UI.Image>().CrossFadeColor(Color.black, 2, false, true);
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(.1f, 2, false);      
    }
	
	// Update is called once per frame
	void Update () {
        if(!mDisable)
        {
            mSecondsElapsed += Time.deltaTime;
            if(mSecondsElapsed > 2)
            {
                mDisable = true;
                gameObject.SetActive(false);
            }
        }
	}
}
