/*
 * Hands control to the runtime-loaded code: Start keeps the AppStart host in the static App and
 * adds a Main component to its GameObject, logging before and after.
 */
using System.Collections;
using UnityEngine;

public class GameMain{
		public static AppStart App;

		public static void Start(AppStart app)
		{
				App = app;
				Debug.Log ("start game obj:"+app.gameObject);
                App.gameObject.AddComponent<Main>();
				Debug.Log("热更代码加载完成");
		}

	    static IEnumerator Go()
	    {
            Debug.Log("coroutine start");
	        // Go waits until the end of the current frame before adding Main to the same host
	        // GameObject.
	        yield return new WaitForEndOfFrame();
            Debug.Log("coroutine end");
	        if (App == null || App.gameObject == null)
	        {
                Debug.LogError("gameMain obj is null");
	        }
            App.gameObject.AddComponent<Main>();
	   
	    }
}
