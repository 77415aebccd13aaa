/*
 * At start, plays this object's media player, seeks it to 3 and pauses it there.
 */
using UnityEngine;

public class SeekToScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<MediaPlayerCtrl>().Play();
        gameObject.GetComponent<MediaPlayerCtrl>().SeekTo(3);
        gameObject.GetComponent<MediaPlayerCtrl>().Pause();
	}	
}
