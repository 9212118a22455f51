/*
 * Counteracts the global canvas's x scale at Start: a canvas x scale of 0.5 gives this object a
 * uniform scale of 2.
 */
using UnityEngine;

public class AutoSetCanvasScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Canvas canvas = SingletonTemplate<WindowManager>.Singleton.GloabCanvas;
		if(canvas != null)
		{
			transform.localScale = 1 / canvas.transform.localScale.x * Vector3.one;
		}
	}	
}
