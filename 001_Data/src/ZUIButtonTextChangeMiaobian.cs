/*
 * Greys a button by toggling the parent Image through ToolsExEVDATO.ImageGreyToggle and setting
 * this object's Outline colour to opaque black. The original colour is saved first so revertColor
 * can restore it. Needs an Outline here and an Image on the parent.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Z Button text change miaobian.
/// </summary>
public class ZUIButtonTextChangeMiaobian : MonoBehaviour {

	private bool isInit = false;

	private Color mSavedColor = new Color();
    
	/// <summary>
	/// Changes the to grey.
	/// </summary>
	public void changeToGrey()
	{
		// The flag makes repeated calls do nothing and keeps the first saved colour. revertColor
		// acts only after this has run.
		if (isInit) {
			return;
		}
		isInit = true;
		
		mSavedColor.r = transform.GetComponent<Outline> ().effectColor.r;
		
		mSavedColor.g = transform.GetComponent<Outline> ().effectColor.g;
		
		mSavedColor.b = transform.GetComponent<Outline> ().effectColor.b;
		
		mSavedColor.a = transform.GetComponent<Outline> ().effectColor.a;

		ToolsExEVDATO.ImageGreyToggle (transform.parent.GetComponent<Image> (), true);

		Color savedcolor = new Color (0f, 0f, 0f, 1);
		transform.GetComponent<Outline> ().effectColor = savedcolor;
	}
    
	/// <summary>
	/// Reverts the color.
	/// </summary>
	public void revertColor()
	{
		if (isInit) {
            
			ToolsExEVDATO.ImageGreyToggle (transform.parent.GetComponent<Image> (), false);

			transform.GetComponent<Outline> ().effectColor = mSavedColor;
			isInit = false;
		}
	}
}
