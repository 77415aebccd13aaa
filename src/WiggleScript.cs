/*
 * Shakes the object sideways around its starting x by a random amount of up to 0.4 either way,
 * jumping to a new spot about every 0.3 seconds with y and z unchanged.
 */
using UnityEngine;

public class WiggleScript : MonoBehaviour {

	private Vector2 Offset = new Vector2 (0, 0);

	private float mCurrentOffsetX = 0.0f;
	private float mMaxOffset = 0.4f;
	private float mMinOffset = -0.4f;

	private float mOriginalPosX = 0.0f;
	private float mOriginalPosY = 0.0f;


	private float mCurrentTime = 0f;

	// Use this for initialization
	void Start () {
		mOriginalPosX = gameObject.transform.position.x;
		mOriginalPosY = gameObject.transform.position.y;	

		mCurrentOffsetX =  Random.Range(mMinOffset, mMaxOffset);
		Offset [0] = mCurrentOffsetX;
	}
	
	// Update is called once per frame
	void Update () {
		// mCurrentTime starts at 0, so the first frame jumps at once.
		if (Time.time >= mCurrentTime) {
			mCurrentOffsetX =  Random.Range(mMinOffset, mMaxOffset);
			Offset [0] = mOriginalPosX + mCurrentOffsetX;
			Offset [1] = mOriginalPosY;
			gameObject.transform.position = new Vector3 (Offset [0], Offset [1], gameObject.transform.position.z);
			mCurrentTime = Time.time + 0.3f;
		}
	}
}
