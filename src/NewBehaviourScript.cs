/*
 * Jitters the object sideways around its starting x, moving it to a new random spot on a timer
 * while y and z stay put.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	public Vector2 Scroll = new Vector2(0,0);

	private Vector2 Offset = new Vector2 (0, 0);

	private float mOffsetX = 0.0f;
	private float mOffsetY = 0.0f;
	private float mCurrentOffsetX = 0.0f;
	private float mMaxOffset = 0.5f;
	private float mMinOffset = -0.5f;

	/// <summary>
	/// Read once in Start, so each jump is measured from the starting spot and never drifts; with x
	/// at 2 the object lands between 1.5 and 2.5.
	/// </summary>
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
		if (Time.time >= mCurrentTime) {
			mCurrentOffsetX =  Random.Range(mMinOffset, mMaxOffset);

			Offset [0] = mOriginalPosX + mCurrentOffsetX;
			Offset [1] = mOriginalPosY;
			gameObject.transform.position = new Vector3 (Offset [0], Offset [1], gameObject.transform.position.z);
			// The object jumps once per second.
			mCurrentTime = Time.time + 1.0f;
		}
	}
}
