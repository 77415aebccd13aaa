// Stand-in for the video player plug-in, which is not here: it decodes nothing and shows no
// picture. A video has a length; while it plays its position moves on with the frames, and at the
// length it stops and calls OnEnd once.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour {

    public delegate void VideoEnd();

    public VideoEnd OnEnd;
    public bool mPlayOnLoad;
    public float mLength = 10;
    public float mPosition;
    public string mState = "stopped";

    void Start() {
        if (mPlayOnLoad) {
            Play();
        }
    }

    void Update() {
        if (mState == "playing") {
            mPosition += Time.deltaTime;
            if (mPosition >= mLength) {
                Stop();
                if (OnEnd != null) {
                    OnEnd();
                }
            }
        }
    }

    void setState(string state) {
        mState = state;
        Engine.print(gameObject.name + " video " + state + " at " + mPosition + " s");
    }

    public void Play() {
        setState("playing");
    }

    public void Pause() {
        setState("paused");
    }

    public void Stop() {
        mPosition = 0;
        setState("stopped");
    }

    public void SeekTo(int position) {
        mPosition = position;
        Engine.print(gameObject.name + " video sought to " + position + " s");
    }
}
