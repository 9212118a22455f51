/*
 * Plays the sound named in audioName through AudioAssetManager when this UI element is clicked; an
 * empty name logs an error and plays nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIAudioPlayer : MonoBehaviour, IPointerClickHandler {
    public string audioName;

    public void OnPointerClick(PointerEventData eventData) {
        if (audioName == string.Empty) {
            Logger.err("UI audio has not wrote but used !");
            return;
        }
        AudioAssetManager.Singleton.PlaySound(audioName);
    }
}
