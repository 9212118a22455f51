// Stand-in for the movie player's MediaPlayerFullScreenCtrl: holds the object that shows the movie; nothing is drawn.
using UnityEngine;

public class MediaPlayerFullScreenCtrl : MonoBehaviour
{
    public GameObject m_objVideo;
}
