using UnityEngine;

// The MonoBehaviour that the game's first scene holds: it starts the game.
public class AppStart : MonoBehaviour
{
    void Start()
    {
        GameMain.Start(this);
    }
}
