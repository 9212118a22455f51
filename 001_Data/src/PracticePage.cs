/*
 * Page tab marker that shows or hides its selection image on request.
 */
using UnityEngine;

public class PracticePage : MonoBehaviour {

    public GameObject mSelectImg;

    public void SetState(bool state) {
        mSelectImg.SetActive(state);
    }
}
