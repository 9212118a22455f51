/// <summary>
/// 开场动画: 动画界面和播放结束/就绪时的回调
/// </summary>
public class StartCGContrl : Controller<StartCGContrl>
{
    public CGView view;
    private StartCGModel _model;

    /// <summary>
    /// Created on first read. Assigning null makes the next read create a fresh model.
    /// </summary>
    public StartCGModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new StartCGModel();
            }
            return _model;
        }
        set { _model = value; }
    }
}

/// <summary>
/// Holds the callbacks for the opening video's end and ready events.
/// </summary>
public class StartCGModel
{
    public VideoEnd OnEnd;
    public VideoReady OnReady;
}
