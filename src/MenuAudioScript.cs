/*
 * Plays two music tracks in turn. When either track ends, its handler starts the other player,
 * chosen by this object's name, so the pair alternates.
 */
using UnityEngine;

public class MenuAudioScript : MonoBehaviour {

    GameObject musicMenu;
    GameObject musicMenuTwo;

    // Use this for initialization
    void Start () {
        gameObject.GetComponent<MediaPlayerCtrl>().OnEnd = audioEnded;
        musicMenu = GameObject.Find("MenuMusic");
        musicMenuTwo = GameObject.Find("MenuMusicTwo");
    }
	
    void audioEnded()
    {
        if(gameObject.name == "MenuMusic")
        {
            musicMenuTwo.GetComponent<MediaPlayerCtrl>().Play();
        }
        else
        {
            musicMenu.GetComponent<MediaPlayerCtrl>().Play();
        }
    }
}
