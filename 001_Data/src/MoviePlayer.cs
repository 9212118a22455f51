/*
 * A movie player component exposing OnReady and OnEnd hooks, a resize target, a scale mode and a
 * static Instance accessor; CGView's initWindowsCGSetting assigns the hooks and m_objResize.
 */
using UnityEngine;

public class MoviePlayer : MonoBehaviour
{
    public GameObject m_objResize;
    private float movietime = 0;
    private static MoviePlayer instance;
    public VideoReady OnReady;
    public VideoEnd OnEnd;

    private MediaPlayerCtrl.MEDIAPLAYER_STATE m_CurrentState;

    public MediaPlayerCtrl.MEDIA_SCALE m_ScaleValue;

    public static MoviePlayer Instance
    {
        get
        {
            return instance;
        }
    }
    void Start()
    {
    }

    public void Play()
    {
        
    }

    public void Pause()
    {
      
    }

    public void Stop()
    {
        
    }

    public void Resize()
    {
    }
}
