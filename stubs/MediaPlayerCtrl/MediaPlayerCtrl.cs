// Stand-in for the movie player component MediaPlayerCtrl (a plug-in whose scripts Unity compiles into the game; its VideoReady/VideoEnd callbacks are the game's own, in GameDelegates.cs). Nothing is decoded or
// drawn and the game's movies are not shipped: a loaded movie is ready on the next frame (OnReady, then plays if
// m_bAutoPlay), and a movie that plays ends after a placeholder length of game time (OnEnd), unless it loops.
using UnityEngine;



public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        READY,
        PLAYING,
        STOPPED,
        END,
    }

    public enum MEDIA_SCALE
    {
        SCALE_X_TO_Y,
    }

    public bool m_bFullScreen;
    public MEDIA_SCALE m_ScaleValue;
    public bool m_bLoop;
    public bool m_bAutoPlay = true;
    public GameObject m_TargetMaterial;
    public GameObject m_objResize;
    public VideoReady OnReady;
    public VideoEnd OnEnd;

    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    bool readyCalled;
    const float Length = 10f;
    float played;

    public void Load(string strFileName)
    {
        state = MEDIAPLAYER_STATE.READY;
        readyCalled = false;
    }

    public void Play()
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY)
        {
            state = MEDIAPLAYER_STATE.PLAYING;
            played = 0;
        }
    }

    public void Stop()
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY)
        {
            state = MEDIAPLAYER_STATE.STOPPED;
        }
    }

    public void UnLoad()
    {
        state = MEDIAPLAYER_STATE.NOT_READY;
    }

    void Update()
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY && !readyCalled)
        {
            readyCalled = true;
            if (OnReady != null) OnReady();
            if (m_bAutoPlay && state == MEDIAPLAYER_STATE.READY) Play();
        }
        else if (state == MEDIAPLAYER_STATE.PLAYING && !m_bLoop && (played += Time.deltaTime) >= Length)
        {
            state = MEDIAPLAYER_STATE.END;
            if (OnEnd != null) OnEnd();
        }
    }
}
