/*
 * Closes the march item info when a click or key press lands outside the troop list or a popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TroopTouchHandle : MonoBehaviour {
    void Start()
    {

    }

    void Update()
    {
        // anyKeyDown includes mouse buttons, so this runs on the frame a press begins.
        if(Input.anyKeyDown) {
            Vector3 mousePos = Input.mousePosition;
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(mousePos.x, mousePos.y);
            List<RaycastResult> results = new List<RaycastResult>();
            // Collects every UI element under the pointer, not only the topmost one.
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            bool isTroop = false;
            foreach(RaycastResult r in results) {
                // A hit named exactly "TroopScrollview", or any name containing "thirdPopView",
                // keeps the info open; for example, a press on a button inside a popup is ignored.
                if(r.gameObject.name.Equals("TroopScrollview") ||r.gameObject.name.Contains("thirdPopView")) { 
                    isTroop = true;
                    break;
                }
            }
            if(!isTroop) {
                SingletonTemplate<MarchPathMgr>.Singleton.hideMarchItemInfo();
            }
        }
    }
}
