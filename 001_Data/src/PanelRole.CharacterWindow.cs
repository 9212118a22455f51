/*
 * A named window that only passes unloadRes through to BaseWindow.
 */
using UnityEngine;

internal class CharacterWindow : BaseWindow
{
    public CharacterWindow(string name) : base(name)
    {
    }

    protected override void unloadRes()
    {
       base.unloadRes();

    }
}
