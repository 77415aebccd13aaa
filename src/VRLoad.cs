/*
 * Scrolls the material's main texture continuously, adding Scroll per second to its offset each
 * frame.
 */
using UnityEngine;

public class VRLoad : MonoBehaviour {

	public Vector2 Scroll = new Vector2(0,0);
	private Vector2 Offset = new Vector2(0,0);

	void Update () {		
		Offset +=  Scroll * Time.deltaTime;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Offset);
	}
}
