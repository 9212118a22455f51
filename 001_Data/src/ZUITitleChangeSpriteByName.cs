/// <summary>
/// Tab title that switches an image's sprite between a selected name and an unselected name. Select
/// and UnSelect first make sure an Image exists, then try sprite sets in a fixed order and stop at
/// the first one that assigns the sprite.
/// </summary>
public class ZUITitleChangeSpriteByName : ZUITableTitle
{
	/**要变的图片*/
	public UnityEngine.UI.Image sourceImage = null;

	/**选择时使用的Sprite*/
	public string SelectedSpriteName = "EVDATO_TY_liangdonglong";

	/**非选时使用的Sprite*/
	public string UnSelectSpriteName = "EVDATO_TY_donglong";

    // Use this for initialization
    void Start()
    {
        // Falls back to an Image on the same object, adding one if needed. Select and UnSelect
        // repeat this check because they may run before Start.
        if (null == sourceImage)
        {
            sourceImage = this.gameObject.getOrAddComponent<UnityEngine.UI.Image>();
        }
    }

    public override void Select()
    {
        base.Select();

		if(null == sourceImage)
		{
            sourceImage = this.gameObject.getOrAddComponent<UnityEngine.UI.Image>();
		}
		
		// One specific name goes straight to "EVDATO_Daoju". Any other name tries
		// "EVDATO_TongYong", then "EVDATO_Menpai", then "EVDATO_Daoju", using SetImageSprite's
		// bool result to decide whether to go on. The last attempt's result is not checked.
		if(SelectedSpriteName == "EVDATO_DJ_daojukuang")
		{
	        SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_Daoju", SelectedSpriteName);
		}else{
			if(!SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_TongYong", SelectedSpriteName))
			{
				if(!SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_Menpai", SelectedSpriteName))
				{
					SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_Daoju", SelectedSpriteName);
				}
			}
		}
    }

    public override void UnSelect()
    {
        base.UnSelect();

		if(null == sourceImage)
		{
            sourceImage = this.gameObject.getOrAddComponent<UnityEngine.UI.Image>();
		}

		// Same fallback chain for the unselected sprite; the name that skips straight to
		// "EVDATO_Daoju" differs from the one in Select.
		if(UnSelectSpriteName == "EVDATO_TY_qitakuang")
		{
	        SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_Daoju", UnSelectSpriteName);
		}else{
			if(!SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_TongYong", UnSelectSpriteName))
			{
				if(!SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_Menpai", UnSelectSpriteName))
				{
					SingletonTemplate<Res>.Singleton.SetImageSprite(sourceImage, "EVDATO_Daoju", UnSelectSpriteName);
				}
			}
		}
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The reference is cleared after base teardown.
        sourceImage = null;
    }
}
