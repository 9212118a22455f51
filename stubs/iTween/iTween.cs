// Stand-in for iTween: RotateBy and MoveTo add an iTween component to the GameObject, which moves it in its Update
// (linear, the one ease the game asks for) and removes itself at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    bool rotate;
    bool isLocal;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // amount is in whole turns on each axis.
    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = true;
        tween.from = target.transform.localEulerAngles;
        tween.to = tween.from + amount * 360f;
        tween.time = time;
    }

    // Reads "position", "islocal" and "time" from args.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        Vector3 value = from + (to - from) * k;
        if (rotate)
        {
            transform.localEulerAngles = value;
        }
        else if (isLocal)
        {
            transform.localPosition = value;
        }
        else
        {
            transform.position = value;
        }
        if (k >= 1f)
        {
            Destroy(this);
        }
    }
}
