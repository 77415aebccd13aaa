/*
 * Finds the five ambient audio objects by name when the scene starts and stores them;
 * GameObject.Find leaves a field null when its object is missing or inactive.
 */
using UnityEngine;

public class MainScreenScript : MonoBehaviour {

    GameObject birdsSource;
    GameObject citySource;
    GameObject droneSource;
    GameObject windSource;
    GameObject wireSource;

	// Use this for initialization
	void Start () {
        birdsSource = GameObject.Find("AudioSourceBirds");
        citySource = GameObject.Find("AudioSourceCity");
        droneSource = GameObject.Find("AudioSourceDrone");
        windSource = GameObject.Find("AudioSourceWind");
        wireSource = GameObject.Find("AudioSourceWire");
    }	
}
