/*
 * On Awake, stretches the y scale by screen width over height; at 1920x1080, y becomes about 1.78
 * times x.
 */
using UnityEngine;

public class HitEffectAspect : MonoBehaviour
{
	void Awake()
	{
		Vector3 sc1 = transform.localScale;
		float sc2 = 1f * Screen.width / Screen.height;
		transform.localScale = new Vector3(sc1.x, sc1.x * sc2, 1f);
	}
}
