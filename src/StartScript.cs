/*
 * Implements a gaze countdown: while the pointer stays on this object, StartText counts 3, 2, 1
 * over three seconds and then the video starts. Moving away resets the text to Continue and the
 * timer to zero.
 */
using UnityEngine;
using System.Collections;

public class StartScript : MonoBehaviour {

    bool mIsPointedAt;
    float mTimeElapsed;

	// Use this for initialization
    public void Start()
    {
        mTimeElapsed = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (mIsPointedAt)
        {
            mTimeElapsed += Time.deltaTime;
            // The tests run from the largest threshold to the smallest: at 2.5 seconds the first
            // test fails and the second matches, so the text shows 1.
            if (mTimeElapsed > 3)
            {
                // Clearing the flag stops the timer, so startVideo is started only once per gaze.
                mIsPointedAt = false;
                StartCoroutine(startVideo());
            } else if(mTimeElapsed > 2)
            {
                GameObject.Find("StartText").GetComponent<TextMesh>().text = "1";
            } else if(mTimeElapsed > 1)
            {
                GameObject.Find("StartText").GetComponent<TextMesh>().text = "2";
            }
        }
    }

    public void onPointerEnter()
    {
        mIsPointedAt = true;
        GameObject.Find("StartText").GetComponent<TextMesh>().text = "3";
    }

    public void onPointerExit()
    {
        mIsPointedAt = false;
        GameObject.Find("StartText").GetComponent<TextMesh>().text = "Continue";
        mTimeElapsed = 0;
    }

    IEnumerator startVideo()
    {
        GameObject.Find("VideoSurface").GetComponent<MediaPlayerCtrl>().Play();
        // The overlay objects are removed half a second after playback starts.
        yield return new WaitForSeconds(.5f);
        GameObject.Find("vrInnerSphere").SetActive(false);
        GameObject.Find("StartButtonBox").SetActive(false);
        GameObject.Find("ReticlePlane").SetActive(false);
        GameObject.Find("StartText").SetActive(false);        
    }
}
