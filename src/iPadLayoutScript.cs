using UnityEngine;

/// <summary>
/// Start is empty, so this component has no effect yet.
/// </summary>
public class iPadLayoutScript : MonoBehaviour {

	private GameObject backButton;

	// Use this for initialization
	void Start () {
		
	}
}
