/*
 * Keeps Scene hidden until the network is connected or event 101198 arrives, and removes that
 * listener on destroy.
 */
using UnityEngine;
public class LoginScene : MonoBehaviour {

    public GameObject Scene;

	// Use this for initialization
	void Awake () {
        Scene.SetActive(NetworkManager.Singleton.isConnected());

        GlobalED.Singleton.ED.addListener(101198, openScene);
	}

    void openScene(BaseEvent evt)
    {
        Scene.SetActive(true);
    }
    void OnDestroy()
    {
        GlobalED.Singleton.ED.removeListener(101198, openScene);

    }
}
