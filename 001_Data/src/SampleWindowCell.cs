/// <summary>
/// Binds a SampleCell to a BaseWindow owner and forwards index and display-state queries to it.
/// create&lt;T&gt; sets both fields, and onDestroy drops the cell.
/// </summary>
public class SampleWindowCell : BaseWindowCell
{
    private SampleCell mSampleCell;

    /// <summary>
    /// 获取Cell的显示用状态
    /// </summary>
    /// <returns></returns>
    public bool getDisplayState()
    {
        return mSampleCell.getDisplayState();
    }

    public int getIndex()
    {
        return mSampleCell.getIndex();
    }

    public static T create<T>(BaseWindow window, SampleCell cell) where T : SampleWindowCell, new()
    {
        var com = new T();
        com.mOwner = window;
        com.mSampleCell = cell;
        return com;
    }

    public override void onDestroy()
    {
        base.onDestroy();
        mSampleCell = null;
    }
}
