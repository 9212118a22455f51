/// <summary>
/// Tab title that, on select and unselect, recolours a label, swaps a background sprite by name and
/// tints an icon. Each part is optional and skipped when null.
/// </summary>
public class ZUITitleChangeTextByName : ZUITableTitle
{
	// 待替换的属性值
	public UnityEngine.UI.Text Label = null;

	// 未选中时属性值的颜色
	public UnityEngine.Color NormalColor = UnityEngine.Color.white;

	// 选中时属性值的颜色
	public UnityEngine.Color SelectedColor = UnityEngine.Color.yellow;

	// 背景
	public UnityEngine.UI.Image Back = null;

	public string NormalSpriteName = "EVDATO_TY_donglong";

	public string SelectedSpriteName = "EVDATO_TY_liangdonglong";


	//替换图标
	public UnityEngine.UI.Image ChangeImg = null;
	//替换图标颜色
	public UnityEngine.Color ChangeColor;

    public override void Select()
    {
        base.Select ();

		if (null != Label)
		{
			Label.color = SelectedColor;
		}

		if (null != Back) {
			// The background is set by sprite name alone, with no set name given.
			SingletonTemplate<Res>.Singleton.SetImageSprite (Back, SelectedSpriteName);
		}
        
		if (null != ChangeImg)
		{
           // Selected icons use white, which shows the sprite in its own colours.
           ChangeImg.color = UnityEngine.Color.white;
		}
    }

    public override void UnSelect()
    {
        base.UnSelect ();

		if (null != Label)
		{
			Label.color = NormalColor;
		}

		if (null != Back) {
			SingletonTemplate<Res>.Singleton.SetImageSprite (Back, NormalSpriteName);
		}

		if (null != ChangeImg)
		{
			// Unselected icons use ChangeColor; if it is not set, it keeps the struct default
			// (0,0,0,0), which is fully transparent.
			ChangeImg.color = ChangeColor;
		}
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
		// References are cleared after base teardown.
		if (null != Label)
		{
			Label = null;
		}

		if(null != Back)
		{
			Back = null;
		}

		if (null != ChangeImg)
		{
            ChangeImg = null;
		}
    }
}
