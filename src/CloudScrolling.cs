using UnityEngine;

public class CloudScrolling : MonoBehaviour {

   // 'scrollSpeed' affects how fast we want the camera showing new elements to the left.
	public float scrollSpeed = 0.005f;
	public float deltaTime = 0.006f;

	Mesh mesh;

	// Use this for initialization
	void Start () {
		mesh = transform.gameObject.GetComponent<MeshFilter>().mesh;
	}
	
	// Update is called once per frame
	void Update () {
		SwapUVs();
	}

	/// <summary>
	/// Rollover the UVs to simulate a scrolling object
	/// </summary>
	void SwapUVs () {
		Vector2[] uvs = mesh.uv;
		for (int i = 0; i < uvs.Length; i++) {
			uvs[i] += new Vector2 (scrollSpeed * deltaTime, 0);
		}
		mesh.uv = uvs;
	}
}
