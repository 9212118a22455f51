/*
 * A BaseWindow whose open and close sound hooks are overridden to play nothing.
 */
using UnityEngine;

public class GuideWindow : BaseWindow
{
    public GuideWindow(string name, string prefabPath) : base(name)
	{
	}

	protected override void PlayOpenMusic()
	{

	}

	protected override void PlayCloseMusic()
	{

	}
}
