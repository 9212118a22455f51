/*
 * Instantiates a named effect through Res as a child of this object and puts it and all its
 * descendants, inactive ones included, on LayerName. Awake loads the inspector-set EffectName.
 * LoadNow sets a new name and layer, replaces any previous effect and returns the new instance, or
 * null if loading failed; with an empty name nothing changes and the old effect is returned.
 */
using UnityEngine;

public class EffectLoader : MonoBehaviour {

    public string EffectName = string.Empty;
	GameObject effectObj;
	public string LayerName = "UIMode";
	
	void Awake () 
	{
		loadEffect();
	}
	
	private void loadEffect()
	{
        if (string.IsNullOrEmpty(EffectName))
        {
            return;
        }
		if (effectObj != null)
		{
			Destroy(effectObj);
		}
        effectObj = SingletonTemplate<Res>.Singleton.InstantiateCEffect(EffectName);
		
		if(null == effectObj)
		{ 
            Debug.LogError(" Can't Load the effect! name is " + EffectName);
			return;
		}
		
		// Passing false keeps the effect's local transform values instead of preserving its world
		// position.
		effectObj.transform.SetParent(this.transform,false);
		if (!string.IsNullOrEmpty(LayerName))
		{
            Transform[] ts = effectObj.transform.GetComponentsInChildren<Transform>(true);
			foreach (Transform _t in ts)
			{
				_t.gameObject.layer = LayerMask.NameToLayer(LayerName);
			}
		}
	}

    public GameObject LoadNow(string effect, string layer) 
    {
        EffectName = effect;
        LayerName = layer;
        loadEffect();

        return effectObj;
    }

}
