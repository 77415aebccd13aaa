using UnityEngine;

/// <summary>
/// Draws a black overlay over the whole screen. It starts clear; BeginFade fades it toward opaque
/// (1) or clear (-1) and returns the seconds that the fade takes, so a caller can wait that long
/// before it loads the next scene.
/// </summary>
public class FadingScript : MonoBehaviour {

    public float mFadeSeconds = 1f;

    float mAlpha;
    int mFadeDirection = -1;

    void OnGUI () {
        mAlpha = Mathf.Clamp01(mAlpha + mFadeDirection * Time.deltaTime / mFadeSeconds);
        GUI.color = new Color(0, 0, 0, mAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
    }

    public float BeginFade (int direction) {
        mFadeDirection = direction;
        return mFadeSeconds;
    }
}
